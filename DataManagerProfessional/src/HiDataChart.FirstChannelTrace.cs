/*
 * Sets up the first pane of the chart for one channel of a data file and formats its axis labels.
 * AddTraceFirstChannelofFile reads one DataTable row per trace for colour, width and range, sets
 * up that trace's Y axis, adds the curve and recalculates the axes. The Y label formatter reads
 * the decimal places from each axis Tag, and the X label formatter moves times that fall inside
 * daylight saving windows forward by one hour. ResetGraphObjListSettings clears the form's
 * overlay, marker and cursor flags back to their defaults.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region Y scale Formatter
        /// <summary>
        /// The axis Tag holds the number of decimal places: with Tag 2, a value of 3.14159 shows as
        /// "3.14". An axis with no Tag shows whole numbers.
        /// </summary>
        string HiDataChart_YScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            if (axis.Tag == null)
                return val.ToString("f0");

            int dps = Convert.ToInt32(axis.Tag);
            string format = "f" + dps.ToString();
            return val.ToString(format);
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Sets every dual, cursor, audit, alarm, marker, totalizer and batch flag back to false
        /// and zeroes the marker range, the cursor count and the selected pane index.
        /// </summary>
        void ResetGraphObjListSettings()
        {
            hiDataChartFlags.isDual = false;
            isDualCursor = false; isDualCursorAdded = false;
            isAuditLog = false; isAuditLogAdded = false;
            IsAlarmLog = false; isAlarmLogAdded = false;
            isShowMarker = false; isMarkerAdded = false;
            markerStartIndex = 0; markerEndIndex = 0;
            currentCursorsShown = 0; selectedPaneIndex = 0;
            isTotalizerLog = false; isTotalizerLogAdded = false;
            IsBatchLog = false; isBatchLogAdded = false;            
        }

        /// <summary>
        /// Row totalTraceCount of dt supplies column 10 (line width), 11 (ARGB colour), 12 (scale
        /// min) and 13 (scale max). The points come from pointPairList[tracecount], and
        /// ChannelHeaderData[pointpaircount] supplies the tag, unit, channel type and decimal
        /// places. The new curve comes back through trace. digChannelAdded goes up by one for each
        /// digital channel, so the next digital channel is placed lower.
        /// </summary>
        private void AddTraceFirstChannelofFile(ref LineItem trace, ref int tracecount, ref PointPairListWithHeader pointPairWithHeader, ref int digChannelAdded, DataTable dt, int yAxisIndex, int pointpaircount, int count, ref int totalTraceCount)
        {
            // Only the first pane of the master pane gets set up.
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            PointPairList pointPairList = pointPairWithHeader.pointPairList[tracecount];
            DataFileHeader dataHeader = pointPairWithHeader.dataFileHeader;

            // The stored integer is read as a packed 32-bit ARGB colour.
            Color traceColor = Color.FromArgb(Convert.ToInt32(dt.Rows[totalTraceCount][11]));

            #region Add to Trace and Axis

            // configure yaxis properties
            pane.YAxisList[yAxisIndex].Color = traceColor;
            // The primary Y axis takes the colour of the trace added most recently.
            pane.YAxis.Color = traceColor;
            pane.YAxis.IsAxisSegmentVisible = true;

            pane.YAxisList[yAxisIndex].MajorTic.Color = traceColor;
            pane.YAxisList[yAxisIndex].MinorTic.Color = traceColor;

            pane.YAxisList[yAxisIndex].MajorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
            pane.YAxisList[yAxisIndex].MinorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MinorGridColor);

            pane.YAxisList[yAxisIndex].Scale.FontSpec.FontColor = traceColor;
            pane.YAxisList[yAxisIndex].Scale.FontSpec.Size = fontSize;
            pane.YAxisList[yAxisIndex].Title.IsVisible = false;
            pane.XAxis.Scale.FontSpec.Size = fontSize;


            // A selectedChartType of 1 gives a logarithmic axis; any other value gives a linear
            // one.
            chartDetailsInfo.chartType = (chartDetailsInfo.selectedChartType == 1) ? ChartType.Logarithmic : ChartType.Linear;
            switch (chartDetailsInfo.chartType)
            {
                case ChartType.Linear:
                    pane.YAxisList[yAxisIndex].Type = AxisType.Linear; //for linear y-axes
                    pane.YAxisList[yAxisIndex].Scale.IsUseTenPower = false;

                    // When there is a zoom history and vertical zoom is on at the current zoom
                    // level, SetYScale sets the range. Otherwise the stored min and max from the
                    // table are used.
                    if (objXZoomDetails.ZoomLevel != null)
                    {
                        if((bool)objXZoomDetails.VZoomEnabled[xZoomLevel])
                        {
                            SetYScale(yAxisIndex, pane);
                        }
                        else
                        {
                            pane.YAxisList[yAxisIndex].Scale.Min = Convert.ToDouble(dt.Rows[totalTraceCount][12].ToString());
                            pane.YAxisList[yAxisIndex].Scale.Max = Convert.ToDouble(dt.Rows[totalTraceCount][13].ToString());
                        }
                    }
                    else
                    {
                        pane.YAxisList[yAxisIndex].Scale.Min = Convert.ToDouble(dt.Rows[totalTraceCount][12].ToString());
                        pane.YAxisList[yAxisIndex].Scale.Max = Convert.ToDouble(dt.Rows[totalTraceCount][13].ToString());
                    }

                    break;
                case ChartType.Logarithmic:
                    //assign base 10 Log to Y-Axes.
                    pane.YAxisList[yAxisIndex].Type = AxisType.Log;
                    pane.YAxisList[yAxisIndex].Scale.IsUseTenPower = true;
                    //to set the min and max values of a graph in a log format

                    pane.YAxisList[yAxisIndex].Scale.MinAuto = false;
                    // Auto scaling is turned off so that the explicit min and max below stay in
                    // place.
                    pane.YAxisList[yAxisIndex].Scale.MaxAuto = false;

                    //if the value of min is Zero then set the value to 1, because in a log scale graph Zero doesnot have a value							
                    double min = Convert.ToDouble(dt.Rows[totalTraceCount][12].ToString());
                    // Log scales cannot start at zero, so a stored range of 0..1000 becomes
                    // 1..1000.
                    if (min == 0)
                        min = 1;
                    pane.YAxisList[yAxisIndex].Scale.Min = min;

                    //set the y-axis max value
                    double max = Convert.ToDouble(dt.Rows[totalTraceCount][13].ToString());
                    pane.YAxisList[yAxisIndex].Scale.Max = max;
                    break;
                default:
                    //for linear y-axes
                    pane.YAxisList[yAxisIndex].Type = AxisType.Linear;
                    pane.YAxisList[yAxisIndex].Scale.IsUseTenPower = false;
                    break;
            }
            // A reversed range such as 100..0 is swapped to 0..100.
            if (pane.YAxisList[yAxisIndex].Scale.Min > pane.YAxisList[yAxisIndex].Scale.Max)
            {
                SwipeScaleMinMax(pane.YAxisList[yAxisIndex].Scale);
            }
            // A range with no width, such as 5..5, becomes 5..105 so the axis still has a span.
            // This check runs after the swap, so Min never ends up above Max here.
            if (pane.YAxisList[yAxisIndex].Scale.Min == pane.YAxisList[yAxisIndex].Scale.Max)
            {
                pane.YAxisList[yAxisIndex].Scale.Max = pane.YAxisList[yAxisIndex].Scale.Min + 100;
            }

            #region Add Y Axis

            //Add vertical gridlines to the first y-Axis
            if (count == 0)
            {
                // On the first trace (count 0), axis 1 gets solid major gridlines and axis 0
                // copies axis 1's range. On a linear chart, axis 0 also gets the formatter with
                // Tag 0, so it shows whole numbers.
                pane.YAxisList[1].MajorGrid.IsVisible = true;
                pane.YAxisList[1].MajorGrid.DashOff = 0;
                pane.YAxisList[1].MajorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor); ;

                if (chartDetailsInfo.chartType == ChartType.Logarithmic)
                {
                    pane.YAxisList[0].Type = AxisType.Log;
                    pane.YAxisList[0].Scale.IsUseTenPower = true;

                    pane.YAxisList[0].Scale.MinAuto = false;
                    pane.YAxisList[0].Scale.MaxAuto = false;
                }
                else
                {
                    //set the format of axis.
                    pane.YAxisList[0].ScaleFormatEvent += HiDataChart_YScaleFormatEvent;
                    pane.YAxisList[0].Tag = 0;
                }
                //set the min-max value to axis
                pane.YAxisList[0].Scale.Min = pane.YAxisList[1].Scale.Min;
                pane.YAxisList[0].Scale.Max = pane.YAxisList[1].Scale.Max;
            }

            //Set the Mag as 0 to axis.
            pane.YAxisList[yAxisIndex].Scale.Mag = 0;
            //Display the tag and unit to axis title
            String yAxisTitle = dataHeader.ChannelHeaderData[pointpaircount].Tag + " (" + dataHeader.ChannelHeaderData[pointpaircount].Unit + ")";
            // The title joins the channel tag and unit: tag Flow with unit m3/h gives "Flow
            // (m3/h)". The same text is also the curve's legend label.
            pane.YAxisList[yAxisIndex].Title.Text = yAxisTitle;
            pane.YAxisList[yAxisIndex].Title.FontSpec.FontColor = traceColor;
            pane.YAxisList[yAxisIndex].Title.FontSpec.Size = fontSize;
            #endregion

            bool isDayLightSaving = false;

            // For master file its handled in HiDataDotNetChart. But for Disk File its handled here.
            isDayLightSaving = (dataHeader.FileType != ArchivedFileTypes.UnknownArchiveFileType && dataHeader.IsDaylightSavingFile);

            switch (dataHeader.ChannelHeaderData[pointpaircount].ChannelType)
            {
                case ChannelType.Digital:
                    // Each digital channel already added moves this axis range down by 2. With two
                    // added, a range of 0..1 becomes -4..-3, so the digital traces do not draw on
                    // top of each other.
                    if (digChannelAdded > 0)
                    {
                        pane.YAxisList[yAxisIndex].Scale.Min = pane.YAxisList[yAxisIndex].Scale.Min - (digChannelAdded * 2);
                        pane.YAxisList[yAxisIndex].Scale.Max = pane.YAxisList[yAxisIndex].Scale.Max - (digChannelAdded * 2);
                    }
                    else
                    {
                        if (dataHeader.FileType == ArchivedFileTypes.UnknownArchiveFileType)
                        {
                            if (digChannelAdded > 0)
                            {
                                //this is for leaving space on axis for showing marker. this works for master file only
                                pane.YAxisList[yAxisIndex].Scale.Min = pane.YAxisList[yAxisIndex].Scale.Min - 2;
                                pane.YAxisList[yAxisIndex].Scale.Max = pane.YAxisList[yAxisIndex].Scale.Max - 2;
                            }
                        }
                    }
                    //add curve to the respective Y-Axes.
                    trace = pane.AddCurve(yAxisTitle, pointPairList, traceColor, SymbolType.Star);
                    // The Tag is a comma-joined string of the serial number, instrument tag,
                    // process group, channel tag and daylight flag, in that order.
                    trace.Tag = dataHeader.InstrumentSerialNumber + "," + dataHeader.InstrumentTag + "," + dataHeader.ProcessGroupName + "," + dataHeader.ChannelHeaderData[pointpaircount].Tag + "," + isDayLightSaving;
                    // Digital axes are hidden, and the forward step keeps each value flat until
                    // the next sample.
                    pane.YAxisList[yAxisIndex].IsVisible = false;
                    trace.Line.StepType = StepType.ForwardStep;
                    ((CurveItem)trace).IsDigital = true;
                    // The curve is bound to axis totalTraceCount + 1, not to yAxisIndex.
                    trace.Line.Width = Convert.ToSingle(dt.Rows[totalTraceCount][10]);
                    ((CurveItem)trace).YAxisIndex = totalTraceCount + 1;
                    // Counting here is what pushes the next digital channel's range further down.
                    digChannelAdded++;
                    break;
                // Analog curves use the same width, axis binding and Tag as digital ones, but keep
                // a visible axis and the default line step.
                case ChannelType.Analog:
                    //add curve to the respective Y-Axes.
                    trace = pane.AddCurve(yAxisTitle, pointPairList, traceColor, SymbolType.Star);
                    trace.Line.Width = Convert.ToSingle(dt.Rows[totalTraceCount][10]);
                    ((CurveItem)trace).YAxisIndex = totalTraceCount + 1;
                    trace.Tag = dataHeader.InstrumentSerialNumber + "," + dataHeader.InstrumentTag + "," + dataHeader.ProcessGroupName + "," + dataHeader.ChannelHeaderData[pointpaircount].Tag + "," + isDayLightSaving;
                    break;
            }

            // The channel's engineering decimal places go into the form field and then into the
            // axis Tag. With 1, a value of 12.34 shows as "12.3".
            dps = dataHeader.ChannelHeaderData[pointpaircount].EngRangeDps;

            pane.Legend.FontSpec.Size = fontSize;

            // Log axes keep their power-of-ten labels, so they get no decimal formatter.
            if (pane.YAxisList[yAxisIndex].Type != AxisType.Log)
            {
                pane.YAxisList[yAxisIndex].ScaleFormatEvent += HiDataChart_YScaleFormatEvent;
                pane.YAxisList[yAxisIndex].Tag = dps;
            }

            pane.XAxis.ScaleFormatEvent += XAxis_ScaleFormatEvent;

            // AxisChange recalculates the layout, so it has to run after all the scale, title and
            // curve changes above.
            lightGraph1.AxisChange();

            #endregion
        }

        /// <summary>
        /// The XDate value is turned into a DateTime and its milliseconds are dropped. The labels
        /// have time on the first line and the culture's short date on the second.
        /// </summary>
        string XAxis_ScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            string date = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string dateTimeFormat = "HH:mm:ss\n" + date;
            DateTime dt = XDate.XLDateToDateTime(val);
            // need to round off ms to 0 : MANTIS 2162, 2163 ,1584
            dt = dt.AddMilliseconds(-dt.Millisecond);

            // Start and end times are paired by index and have their milliseconds dropped too, so
            // there must be at least as many end times as start times. Both bounds are inclusive.
            // For example, 10:15:30.700 inside a window is shown as 11:15:30.
            for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
            {
                DateTime DLSavingStartTime = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                DLSavingStartTime = DLSavingStartTime.AddMilliseconds(-DLSavingStartTime.Millisecond);

                DateTime DLSavingEndTime = (DateTime)serializableObject.DLSavingEndTimeArray[i];
                DLSavingEndTime = DLSavingEndTime.AddMilliseconds(-DLSavingEndTime.Millisecond);

                if (dt.Ticks >= DLSavingStartTime.Ticks && dt.Ticks <= DLSavingEndTime.Ticks)
                {
                    dt = dt.AddHours(1);
                    return dt.ToString(dateTimeFormat);
                }
            }
            return dt.ToString(dateTimeFormat);
        }

        #endregion

        /// <summary>
        /// Swaps the scale's Min and Max values.
        /// </summary>
        private static void SwipeScaleMinMax(Scale scale)
        {
            double temp = scale.Min;
            scale.Min = scale.Max;
            scale.Max = temp;
        }
    }

}
