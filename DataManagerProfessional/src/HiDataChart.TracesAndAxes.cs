/*
 * Builds the chart form's panes, axes and traces. AddChart styles and titles the first pane and
 * adds more panes until there is one per entry in chartList, lays them out in one column, then
 * hands the list to AddTrace. AddTrace walks every selected channel of each loaded trace file,
 * gives it its own Y axis, plots it through a min/max or plain routine, and shows a data-integrity
 * mark before deciding which Y axes stay visible. SetAxis pins the X axis to chartDetailsInfo's
 * start and end dates, which DoPadding widens around a batch by a percentage setting.
 * GetChannelColor reads the list that AddTraceColors fills, so that list must be filled first.
 */
using DataManagerPro.BusinessLogic.DTO;

using DataManagerProfessional.Classes;

using LightGraph;
using ZedGraph;

using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional
{
    /// <summary>
    /// Hidata chart tool for user to view the chart.
    /// </summary>
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Adds the default trace colors read from the application settings.
        /// </summary>
        internal void AddTraceColors()
        {
            // Each setting is parsed as a signed decimal ARGB integer, for example -65536 is
            // 0xFFFF0000, which is opaque red. A missing key reaches Convert.ToInt32 as null,
            // which gives 0, a fully transparent black. Text that is not a number throws
            // FormatException. Every call appends all 24 colours again and never clears the list,
            // so GetChannelColor only ever reaches the first entries.
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace1color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace2color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace3color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace4color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace5color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace6color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace7color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace8color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace9color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace10color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace11color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace12color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace13color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace14color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace15color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace16color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace17color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace18color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace19color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace20color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace21color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace22color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace23color_Default"], CultureInfo.InvariantCulture)));
            traceColor.Add(Color.FromArgb(Convert.ToInt32(ConfigurationManager.AppSettings["trace24color_Default"], CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Method to set the axis scale, scale divisions, chart divisions.
        /// </summary>
        /// <param name="graphPane"> graph pane </param>
        public void SetAxis(GraphPane graphPane)
        {
            // MinAuto and MaxAuto are switched on and then overridden by the explicit Min and Max
            // below. With both grace values at 0, no margin is added beyond the chart start and
            // end dates.
            graphPane.XAxis.Type = AxisType.Date;
            graphPane.XAxis.Scale.MinAuto = true;
            graphPane.XAxis.Scale.MaxAuto = true;
            graphPane.XAxis.Scale.MaxGrace = 0;
            graphPane.XAxis.Scale.MinGrace = 0;
            // chartStartDate and chartEndDate are XDate doubles. DoPadding may already have
            // widened them around a batch's start and end.
            graphPane.XAxis.Scale.Min = this.chartDetailsInfo.chartStartDate;
            graphPane.XAxis.Scale.Max = this.chartDetailsInfo.chartEndDate;
            this.SetChartDivisions(graphPane);
            // The label format is chosen only after SetChartDivisions has set the divisions for
            // this pane.
            graphPane.XAxis.Scale.Format = FormatXAxisTitle(graphPane);
            // This recalculates every pane of the control, not just graphPane. AddTrace calls this
            // method once for every selected channel, so the recalculation repeats that often.
            this.lightGraph1.AxisChange();
        }

        /// <summary>
        /// Method to set the default axis
        /// </summary>
        public void SetDefaultAxis()
        {
            // This only configures the first pane, so at least one pane must already be in the
            // master pane.
            GraphPane dataPane1 = (GraphPane)this.lightGraph1.MasterPane.PaneList[0];
            dataPane1.XAxis.Type = AxisType.Date;
            dataPane1.XAxis.Scale.MinAuto = true;
            DateTime dateTime = DateTime.Now;
            // AddMonths clamps to the last valid day. For example, 31 March becomes 28 or 29
            // February.
            DateTime fromdt = dateTime.AddMonths(-1);

            // Building XDate from its date and time parts drops the milliseconds. For example,
            // 10:30:45.678 becomes 10:30:45.
            XDate xDate = new XDate(fromdt.Year, fromdt.Month, fromdt.Day, fromdt.Hour, fromdt.Minute, fromdt.Second);

            dataPane1.XAxis.Scale.Min = xDate;
            dataPane1.XAxis.Scale.Max = new XDate(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
            dataPane1.XAxis.Scale.MajorStepAuto = true;
            dataPane1.XAxis.Scale.MinorStepAuto = true;
            // The fixed -100 to 100 range is a placeholder span until traces are added. The major
            // and minor steps are left to auto-scaling.
            dataPane1.YAxis.Scale.Min = -100;
            dataPane1.YAxis.Scale.Max = 100;
            dataPane1.YAxis.Scale.MajorStepAuto = true;
            dataPane1.YAxis.Scale.MinorStepAuto = true;
            dataPane1.YAxis.Scale.FontSpec.Size = 8;
            dataPane1.XAxis.Title.Text = "Date/Time";
            dataPane1.XAxis.Scale.FontSpec.Size = 10;
            dataPane1.XAxis.Title.FontSpec.Size = 8;
            dataPane1.YAxis.Title.FontSpec.Size = 8;
            dataPane1.Title.FontSpec.Size = 8;
            dataPane1.Title.Text = "<Chart Title>";
            dataPane1.XAxis.MajorGrid.IsVisible = true;
            dataPane1.XAxis.MajorGrid.DashOff = 0;
            dataPane1.XAxis.MajorGrid.Color = Color.LightGray;
            dataPane1.YAxis.MajorGrid.IsVisible = true;
            dataPane1.YAxis.MajorGrid.DashOff = 0;
            dataPane1.YAxis.MajorGrid.Color = Color.LightGray;
            this.lightGraph1.AxisChange();
        }

        /// <summary>
        /// Method to phisically add the chart to the light graph control and refresh the charts.
        /// </summary>
        /// <param name="chartList"> chartList trace data items. </param>
        public void AddChart(ArrayList chartList)
        {
            // This field stores the target pane count. The creation loop below compares against
            // it.
            this.chartCount = chartList.Count;
            // The existing first pane is reused and only restyled. An empty master pane skips this
            // block, so SetAxis never runs for it here.
            if (this.lightGraph1.MasterPane.PaneList.Count > 0)
            {
                GraphPane dataPane = (GraphPane)this.lightGraph1.MasterPane.PaneList[0];

                dataPane.XAxis.MajorGrid.IsVisible = true;                
                dataPane.YAxis.MajorGrid.IsVisible = true;
                dataPane.XAxis.MajorGrid.DashOff = 0;                
                dataPane.YAxis.MajorGrid.DashOff = 0;
                dataPane.XAxis.MajorGrid.Color = Color.LightGray;
                dataPane.YAxis.MajorGrid.Color = Color.LightGray;

                if (this.IsQuickView)
                {
                    string InstrumentTag;
                    // A single trace row gets the title "instrument - channel". With several rows
                    // the title is just the first row's instrument tag. An empty trace table
                    // throws here, because row 0 does not exist.
                    if (this.serializableObject.dataTableTraceList.Rows.Count == 1)
                    {
                        string ChannelTag = this.serializableObject.dataTableTraceList.Rows[0]["ChannelTag"].ToString();
                        string InstrumentTagStr = this.serializableObject.dataTableTraceList.Rows[0]["InstrumentTag"].ToString();
                        InstrumentTag = InstrumentTagStr + " - " + ChannelTag; 
                    }
                    else
                    {
                        InstrumentTag = this.serializableObject.dataTableTraceList.Rows[0]["InstrumentTag"].ToString();
                    }
                    dataPane.Title.Text = InstrumentTag;
                    this.Text = LanguageStringManager.GetNlsString("quick_view") + " - " + InstrumentTag;
                }
                else if (this.hiDataChartFlags.isFromBatch)
                {
                    // The batch title reads the shared GlobalData batch detail, not anything in
                    // chartList.
                    string chartTitle = "Batch Chart: " + GlobalData.batchDetail.batchNumber;
                    this.Text = chartTitle;
                    dataPane.Title.Text = chartTitle;
                }
                else if (this.hiDataChartFlags.isOpenPackage)
                {
                    dataPane.Title.Text = chartList[0].ToString();
                    this.Text = "Chart - " + dataPane.Title.Text;
                }
                else
                {
                    dataPane.Title.Text = chartList[0].ToString();
                    this.Text = "Chart - " + dataPane.Title.Text;
                }
                // Both the outer pane and its inner chart area take the first graph setting's
                // background colour.
                dataPane.Fill = new Fill(this.chartSettingsUIInfo.graphSettings[0].ChartBackgroundColor);
                dataPane.Chart.Fill = new Fill(this.chartSettingsUIInfo.graphSettings[0].ChartBackgroundColor);
                this.SetAxis(dataPane);
            }
            // The colours are appended on every AddChart call, before any trace is plotted.
            this.AddTraceColors();

            if (chartList.Count > 0)
            {
                // The loop starts at the current pane count, so existing panes are kept. For
                // example, 1 existing pane and 3 entries creates panes 1 and 2. If there are
                // already at least as many panes as entries, nothing is added or removed.
                for (int chartCount = this.lightGraph1.MasterPane.PaneList.Count; chartCount < this.chartCount; chartCount++)
                {
                    GraphPane dataPane2 = new GraphPane();

                    // The form caption is rewritten for every new pane, so the last pane created
                    // decides the caption.
                    if (IsQuickView)
                    {
                        string InstrumentTag = string.Empty;
                        if (this.serializableObject.dataTableTraceList.Rows.Count == 1)
                        {
                            string ChannelTag = this.serializableObject.dataTableTraceList.Rows[0]["ChannelTag"].ToString();
                            InstrumentTag = this.serializableObject.dataTableTraceList.Rows[0]["InstrumentTag"] + " - " + ChannelTag; 
                        }
                        else
                        {
                            InstrumentTag = this.serializableObject.dataTableTraceList.Rows[0]["InstrumentTag"].ToString(); 
                        }
                        dataPane2.Title.Text = InstrumentTag;
                        this.Text = LanguageStringManager.GetNlsString("quick_view") + " - " + InstrumentTag;
                    }
                    else if (this.hiDataChartFlags.isFromBatch)
                    {
                        string chartTitle = "Batch Chart: " + GlobalData.batchDetail.batchNumber;
                        this.Text = chartTitle;
                        dataPane2.Title.Text = chartTitle;
                    }
                    else if (this.hiDataChartFlags.isOpenPackage)
                    {
                        // Unlike the first-pane branch, an opened package gets a batch title here
                        // whenever a batch number is present.
                        if (string.IsNullOrEmpty(GlobalData.batchDetail.batchNumber))
                        {
                            dataPane2.Title.Text = chartList[0].ToString();
                            this.Text = "Chart - " + dataPane2.Title.Text;
                        }
                        else
                        {
                            string chartTitle = "Batch Chart: " + GlobalData.batchDetail.batchNumber;
                            this.Text = chartTitle;
                            dataPane2.Title.Text = chartTitle;
                        }
                    }
                    else
                    {
                        // Only this branch titles a pane by its own list entry. The other branches
                        // reuse the first entry or a shared title.
                        dataPane2.Title.Text = chartList[chartCount].ToString();
                        this.Text = "Chart - " + dataPane2.Title.Text;
                    }

                    dataPane2.XAxis.MajorGrid.IsVisible = true;
                    dataPane2.YAxis.MajorGrid.IsVisible = true;
                    dataPane2.XAxis.MajorGrid.DashOff = 0;
                    dataPane2.YAxis.MajorGrid.DashOff = 0;
                    dataPane2.XAxis.MajorGrid.Color = Color.LightGray;
                    dataPane2.YAxis.MajorGrid.Color = Color.LightGray;
                    dataPane2.Title.FontSpec.Size = 8.25F;
                    dataPane2.Fill = new Fill(this.chartSettingsUIInfo.graphSettings[0].ChartBackgroundColor);
                    dataPane2.Chart.Fill = new Fill(this.chartSettingsUIInfo.graphSettings[0].ChartBackgroundColor);
                    // SetAxis is applied before the pane is added. Its AxisChange call therefore
                    // runs on the control's existing panes, which is why AxisChange is called on
                    // this pane directly next.
                    this.SetAxis(dataPane2);

                    dataPane2.AxisChange();
                    this.lightGraph1.MasterPane.Add(dataPane2);
                }
                // The Graphics object is created from the form only to measure the single-column
                // layout. It is disposed when the block ends.
                using (Graphics graphicsControl = this.CreateGraphics())
                {
                    this.lightGraph1.MasterPane.SetLayout(graphicsControl, PaneLayout.SingleColumn);
                    this.lightGraph1.AxisChange();
                }
                // Traces are added only after every pane exists and is laid out. AddTrace draws
                // into PaneList[0].
                this.AddTrace(chartList);
            }
            // DoEvents processes pending window messages so the form can repaint before this
            // method returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Method to add the empty chart to lightgraphpane when user clicks on new charts.
        /// </summary>
        private void AddEmptyChart()
        {
            // The new pane is appended after any existing panes.
            GraphPane dataPane1 = new GraphPane();
            dataPane1.XAxis.MajorGrid.IsVisible = true;
            dataPane1.YAxis.MajorGrid.IsVisible = true;
            dataPane1.XAxis.MajorGrid.DashOff = 0;
            dataPane1.YAxis.MajorGrid.DashOff = 0;
            dataPane1.XAxis.MajorGrid.Color = Color.LightGray;
            dataPane1.YAxis.MajorGrid.Color = Color.LightGray;
            dataPane1.Title.Text = "New Chart";
            dataPane1.Fill = new Fill(this.chartSettingsUIInfo.graphSettings[0].ChartBackgroundColor);
            dataPane1.Chart.Fill = new Fill(this.chartSettingsUIInfo.graphSettings[0].ChartBackgroundColor);
            this.lightGraph1.MasterPane.Add(dataPane1);
            // SetDefaultAxis configures PaneList[0]. That is this new pane only when the master
            // pane held no panes before.
            this.SetDefaultAxis();
            dataPane1.AxisChange();
            using (Graphics graphicsControl = this.CreateGraphics())
            {
                this.lightGraph1.MasterPane.SetLayout(graphicsControl, PaneLayout.SingleColumn);
                this.lightGraph1.AxisChange();
            }
        }

        /// <summary>
        /// Return the color of the sensor accociated with the channel chosen.
        /// </summary>
        /// <param name="channelNo"> channel No </param>
        /// <returns> the color of the sensor </returns>
        internal Color GetChannelColor(int channelNo)
        {
            Color returnColor = Color.Red;
            // Channels above 12 wrap back by 12. For example, channel 20 maps to colour index 7
            // and channel 13 to index 0. Only one subtraction is done, so channel 25 reads index
            // 12.
            if (channelNo > 12)
            {
                channelNo = channelNo - 12;
            }

            // A channel number of 0 or less gives an index of -1 or lower, and the ArrayList
            // indexer throws ArgumentOutOfRangeException.
            returnColor = (Color)this.traceColor[channelNo - 1];
            return returnColor;
        }

        /// <summary>
        /// Method to actually add the traces to lightgraph control and view.
        /// </summary>
        /// <param name="chartList">chartList trace data items and plot the value in chart.</param>
        public void AddTrace(ArrayList chartList)
        {
            LineItem dataCurveItem = null;
            // All traces go into the first pane. Its old graph objects, such as text marks, are
            // cleared, and the counters below are reset for a fresh pass.
            GraphPane dataPane = (GraphPane)this.lightGraph1.MasterPane.PaneList[0];
            dataPane.GraphObjList.Clear();
            this.isValueIndicatorAdded = false;
            this.digitalChannelAdded = 0;
            // The Y axis selection is rebuilt only when nothing is selected yet. An existing
            // selection is kept as it is.
            bool needRepositionYAxes = this.serializableObject.selectedYAxes.Count == 0;
            
            var dataView = this.serializableObject.dataTableTraceList.DefaultView;
            // ToTable copies the rows in the view's current sort and filter order. chartTitleIndex
            // below walks that copy, one row for each selected channel in visit order.
            var instrumentSorted = dataView.ToTable();
            
            this.FillPaneWithCurrentChartSettings(ref dataPane);
            // Starting from MaxValue and MinValue, any real daylight-saving boundary found later
            // will narrow this range.
            this.dayLightSavingStartTime = DateTime.MaxValue;
            this.dayLightSavingEndTime = DateTime.MinValue;
            int chartTitleIndex = 0;

            // Determine if there are any day light savings or not
            if (!this.hiDataChartFlags.isOpenPackage)
            {
                Utility.CalculateDayLightSavingRegions(ref this.serializableObject);
            }

            this.hiDataChartFlags.isFileIntegrityOK = true;
            // Each entry of arChartList is one loaded file. Files without channel header data are
            // skipped.
            for (int index1 = 0; index1 < this.chartTraceInfo.arChartList.Count; ++index1)
            {
                // flag counts the selected channels of this file handled so far. The plotting
                // routines receive it by reference, and it restarts at 0 for each file.
                int flag = 0;
                PointPairListWithHeader singleTraceData = (PointPairListWithHeader)this.chartTraceInfo.arChartList[index1];

                if (singleTraceData.dataFileHeader.ChannelHeaderData != null)
                {
                    for (int channelCount = 0; channelCount < singleTraceData.dataFileHeader.ChannelHeaderData.Length; channelCount++)
                    {
                        if (singleTraceData.dataFileHeader.ChannelHeaderData[channelCount].ChannelSelected)
                        {
                            
                            //// Check is there any file modified
                            if (singleTraceData.dataFileHeader.SignatureInfo != 0)
                            {
                                this.hiDataChartFlags.isFileIntegrityOK = false;
                            }

                            // Once log scale is true it stays true. The value is read from the
                            // file's first channel, not from the current one.
                            if (!this.isLogScale)
                            {
                                this.isLogScale = singleTraceData.dataFileHeader.ChannelHeaderData[0].IsLogScale;
                            }

                            /* By default y axis with 0 index is selected */
                            dataPane.YAxisList[0].IsVisible = false;
                            int yAxisNumber = dataPane.AddYAxis("Y Axis");

                            DataFileHeader dfh = singleTraceData.dataFileHeader;
                            var channelType = dfh.ChannelHeaderData[channelCount].ChannelType;
                            // Only new axes with an index below 5 are auto-selected, so at most
                            // axes 1 to 4 are selected. Digital channels are never auto-selected.
                            if (needRepositionYAxes && yAxisNumber < 5 && channelType != ChannelType.Digital)
                            {
                                this.serializableObject.selectedYAxes.Add(yAxisNumber);
                            }

                            //// Add the actual trace line to trace colored by defined channel color
                            if (this.hiDataChartFlags.isOpenPackage)
                            {
                                if (dfh.ChannelHeaderData[channelCount].ChannelFilterType == FilterType.MaxMin)
                                {
                                    this.AddTraceFirstChannelofFileMinMaxData(ref dataCurveItem, ref flag, ref singleTraceData, ref this.digitalChannelAdded, instrumentSorted, yAxisNumber, channelCount, index1, ref chartTitleIndex);
                                }
                                else
                                {
                                    this.AddTraceFirstChannelofFile(ref dataCurveItem, ref flag, ref singleTraceData, ref this.digitalChannelAdded, instrumentSorted, yAxisNumber, channelCount, index1, ref chartTitleIndex);
                                }
                            }
                            else
                            {
                                FilterType filterType = singleTraceData.pointPairFileParser.GetFilterType(instrumentSorted.Rows[chartTitleIndex][6].ToString(), channelCount);
                                if (filterType == FilterType.MaxMin)
                                {
                                    this.AddTraceFirstChannelofFileMinMaxData(ref dataCurveItem, ref flag, ref singleTraceData, ref this.digitalChannelAdded, instrumentSorted, yAxisNumber, channelCount, index1, ref chartTitleIndex);
                                }
                                else
                                {
                                    this.AddTraceFirstChannelofFile(ref dataCurveItem, ref flag, ref singleTraceData, ref this.digitalChannelAdded, instrumentSorted, yAxisNumber, channelCount, index1, ref chartTitleIndex);
                                }
                            }

                            flag++;
                            // chartTitleIndex moves forward once for each selected channel across
                            // all files, keeping it in step with the rows of instrumentSorted.
                            chartTitleIndex++;
                            // The X axis is re-pinned after each channel so a newly added curve
                            // does not widen the date range.
                            this.SetAxis(dataPane);
                        }
                    }
                }
            }

            // A valid or invalid signature text is drawn in green or red on the control.
            if (!this.hiDataChartFlags.isFileIntegrityOK)
            {
                string strDataIntegrityText = LanguageStringManager.GetNlsString("data_integrity_invalid");
                this.hiDataChartHelper.DisplayFileSignature(strDataIntegrityText, this.lightGraph1, Color.Red);
            }
            else
            {
                string strDataIntegrityText = LanguageStringManager.GetNlsString("data_integrity_valid");
                this.hiDataChartHelper.DisplayFileSignature(strDataIntegrityText, this.lightGraph1, Color.Green);
            }

            /* to restore the settings for current chart */

            this.ResetGraphObjListSettings();
            this.RestoreChartGraphObjectsAfterScroll();
            
            /* Hide those Y axes that are not selected. */

            GraphPane graphPane = (GraphPane)this.lightGraph1.MasterPane.PaneList[0];
            int totalyAxes = graphPane.YAxisList.Count;
            ArrayList yAxes = this.serializableObject.selectedYAxes;
            // Axis 0 is left as the loop above set it. Every added axis starts hidden here.
            for (int axisIndex = 1; axisIndex < totalyAxes; ++axisIndex)
            {
                graphPane.YAxisList[axisIndex].IsVisible = false;
            }

            // When "scale select off" is checked, all added axes stay hidden.
            if (!this.scaleSelectOffToolStripMenuItem.Checked)
            {
                foreach (object strYAx in yAxes)
                {
                    // Entries are parsed from their text form, so both boxed integers and numeric
                    // strings work. An index beyond the current axis count is skipped.
                    int yAxisIndex = int.Parse(strYAx.ToString(), CultureInfo.InvariantCulture);
                    if (yAxisIndex < totalyAxes)
                    {
                        graphPane.YAxisList[yAxisIndex].IsVisible = true;
                    }
                }
            }
            
            this.lightGraph1.BringToFront();

            this.lightGraph1.AxisChange();
            this.lightGraph1.Invalidate();
        }

        /// <summary>
        /// Method to perform chart padding to start, end date of the batch.
        /// </summary>
        private void DoPadding()
        {
            // DateTime.Parse reads the batch dates using the current culture.
            DateTime actualStartDate = DateTime.Parse(GlobalData.batchDetail.startDate);
            DateTime actualEndDate = DateTime.Parse(GlobalData.batchDetail.endDate);

            // A batch start or end that falls in daylight-saving time is moved back one hour
            // before padding.
            if (this.isdayLightSavingBatchStartDate)
            {
                actualStartDate = actualStartDate.AddHours(-1);
            }

            if (this.isdayLightSavingBatchEndDate)
            {
                actualEndDate = actualEndDate.AddHours(-1);
            }

            // Store the actual values
            double startDateDouble = (XDate)actualStartDate;
            // XDate converts the dates to doubles counted in days, so the padding below works in
            // fractions of a day.
            double endDateDouble = (XDate)actualEndDate;

            // Negative Padding
            NegativePadding(ref startDateDouble, endDateDouble);

            // The unpadded start is converted again because startDateDouble was already moved. For
            // example, a batch from 10:00 to 20:00 with BatchPadding 10 gives a 09:00 start and a
            // 21:00 end. Using the moved start would make the span 11 hours and push the end to
            // 21:06.
            double localStartDateDouble = (XDate)actualStartDate;

            // Positive Padding
            PositivePadding(localStartDateDouble, ref endDateDouble);

            // Assignment
            this.chartDetailsInfo.chartStartDate = startDateDouble;
            // These two values are what SetAxis later applies as the X axis minimum and maximum.
            this.chartDetailsInfo.chartEndDate = endDateDouble;
        }

        /// <summary>
        /// Method to perform positive padding based on batch start and end date.
        /// </summary>
        /// <param name="startDateDouble">start time as double.</param>
        /// <param name="endDateDouble">end time as double.</param>
        private static void PositivePadding(double startDateDouble, ref double endDateDouble)
        {
            // The end moves later by BatchPadding percent of the span. For example, a span of 0.5
            // days with padding 10 adds 0.05 days, which is 72 minutes.
            endDateDouble = endDateDouble + ((endDateDouble - startDateDouble) * Properties.Settings.Default.BatchPadding / 100);
        }

        /// <summary>
        /// Method to perform negative padding based on batch start and end date.
        /// </summary>
        /// <param name="startDateDouble">start time as double.</param>
        /// <param name="endDateDouble">end time as double.</param>
        private static void NegativePadding(ref double startDateDouble, double endDateDouble)
        {
            // The start moves earlier by the same percentage of the span. Zero padding leaves it
            // unchanged.
            startDateDouble = startDateDouble - ((endDateDouble - startDateDouble) * Properties.Settings.Default.BatchPadding / 100);
        }
    }
}
