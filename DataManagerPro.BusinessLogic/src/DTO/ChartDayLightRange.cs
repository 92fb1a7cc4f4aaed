/*
 * Two public flags, both false on construction, with no behavior.
 */
namespace DataManagerPro.BusinessLogic.DTO
{
    public class ChartDayLightRange
    {
        public bool isChartMaxDayLightRange = false;
        public bool isChartMinDayLightRange = false;
    }
}
