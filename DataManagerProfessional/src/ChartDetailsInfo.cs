using System;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;
namespace DataManagerProfessional
{
    /// <summary>
    /// This class is used to store the information on chart min. chart max, and chart type 
    /// so that the chart values does not change during the application launch
    /// </summary>
    public class ChartDetailsInfo
    {
        /// <summary>
        /// Both limits start at the construction time, so the range is empty until they are set.
        /// </summary>
        public double chartMin = (double)new XDate(DateTime.Now);
        public double chartMax = (double)new XDate(DateTime.Now);
        public double chartStartDate = 10000;
        public double chartEndDate = 10020;
        /// <summary>
        /// 1000 * 60 * 60 * 24 = 86,400,000 milliseconds, which is one day.
        /// </summary>
        public int slowestSampleRate = 1000 * 60 * 60 * 24;
        public int MaximumRecordsRead = 0;
        public int selectedChartType = 0;
        public ChartType chartType;
    }

}
