/*
 * Builds and refreshes max/min range traces on the first pane of lightGraph1, and restores the
 * chart's overlays after scrolls, zooms and edits. For an analog channel,
 * AddTraceFirstChannelofFileMinMaxData splits a point list whose X values come in pairs into two
 * hidden curves. It then hands them to AddMaxMinGraphObj, which draws filled PolyObj bands tagged
 * "MaxMin," plus the trace tags, after transforming each Y into primary-axis units.
 * ReDrawMaxMinPolyObj later removes the polygons with a matching tag and rebuilds them from the
 * stored trace data. Y axis 0 is the shared primary axis, and trace curves use axis index
 * totalTraceCount + 1. RestoreChartGraphObjectsAfterScroll and RestoreTabControlDataAfterEditChart
 * raise the click handlers of checked toolbar options again, and FillPaneWithCurrentChartSettings
 * applies the stored colours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.Mail;
using System.Resources;
using System.Xml.Serialization;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;
using LogManager;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro_Utility;
using DataManagerPro.BusinessLogic;
using Label = ZedGraph.Label;
using Timer = System.Windows.Forms.Timer;

namespace DataManagerProfessional
{
    /// <summary>
    /// Collection of functionality to draw and format chart.
    /// </summary>
    public partial class HiDataChart
    {
        /// <summary>
        /// Adds the trace first channel of file min max data.
        /// </summary>
        /// <param name="trace">The trace.</param>
        /// <param name="tracecount">The tracecount.</param>
        /// <param name="pointPairWithHeader">The point pair with header.</param>
        /// <param name="digChannelAdded">The dig channel added.</param>
        /// <param name="dt">The dt.</param>
        /// <param name="yAxisIndex">Index of the y axis.</param>
        /// <param name="pointpaircount">The pointpaircount.</param>
        /// <param name="count">The count.</param>
        /// <param name="totalTraceCount">The total trace count.</param>
        private void AddTraceFirstChannelofFileMinMaxData(ref LineItem trace, ref int tracecount, ref PointPairListWithHeader pointPairWithHeader, ref int digChannelAdded, DataTable dt, int yAxisIndex, int pointpaircount, int count, ref int totalTraceCount)
        {
            //Get the pane.
            GraphPane tempPane = lightGraph1.MasterPane.PaneList[0];

            //Get point pair list.
            PointPairList list = pointPairWithHeader.pointPairList[tracecount];
            // Builds one channel's curves on pane 0. Colour, line width and scale limits come from
            // row totalTraceCount of dt (columns 11, 10, 12 and 13), while channel details come
            // from the header entry at pointpaircount. Digital channels get a single step curve;
            // analog channels get two hidden curves plus range polygons. The ref counters let the
            // caller carry digChannelAdded across calls, and trace returns the curve that carries
            // the channel title.
            DataFileHeader dfh = pointPairWithHeader.dataFileHeader;

            // This suffix goes into the polygon tag only: the parser's file name when a parser is
            // attached, otherwise column 6 of the saved trace list row at count.
            string addText = string.Empty;

            if (pointPairWithHeader.pointPairFileParser != null)
            {
                addText = pointPairWithHeader.pointPairFileParser.FileName;
            }
            else
            {
                addText = serializableObject.dataTableTraceList.Rows[count][6].ToString();
            }

            // Column 11 holds the colour as a 32-bit ARGB integer; it is used for the axis, its
            // tics, scale labels and title, the curves and the polygons.
            var gallow = System.Drawing.Color.FromArgb(Convert.ToInt32(dt.Rows[totalTraceCount][11]));

            tempPane.YAxisList[yAxisIndex].Color = gallow;
            ((Axis)tempPane.YAxis).Color = gallow;
            ((Axis)tempPane.YAxis).IsAxisSegmentVisible = true;
            ((MinorTic)((Axis)tempPane.YAxisList[yAxisIndex]).MajorTic).Color = gallow;
            ((Axis)tempPane.YAxisList[yAxisIndex]).MinorTic.Color = gallow;
            ((MinorGrid)((Axis)tempPane.YAxisList[yAxisIndex]).MajorGrid).Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
            ((Axis)tempPane.YAxisList[yAxisIndex]).MinorGrid.Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MinorGridColor);
            ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.FontSpec.FontColor = gallow;
            ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.FontSpec.Size = fontSize;
            ((Label)((Axis)tempPane.YAxisList[yAxisIndex]).Title).IsVisible = false;
            ((Axis)tempPane.XAxis).Scale.FontSpec.Size = fontSize;

            // Any selected type other than Logarithmic is treated as Linear.
            chartDetailsInfo.chartType = chartDetailsInfo.selectedChartType == (int)ChartType.Logarithmic ? ChartType.Logarithmic : ChartType.Linear;

            switch (chartDetailsInfo.chartType)
            {
                // Linear: the scale limits come straight from columns 12 (min) and 13 (max) of the
                // trace row.
                case ChartType.Linear:
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Type = AxisType.Linear;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.IsUseTenPower = false;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Min = Convert.ToDouble(dt.Rows[totalTraceCount][12].ToString());
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Max = Convert.ToDouble(dt.Rows[totalTraceCount][13].ToString());
                    break;

                // Logarithmic: autoscaling is turned off, so the limits read from columns 12 and
                // 13 stay fixed.
                case ChartType.Logarithmic:
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Type = AxisType.Log;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.IsUseTenPower = true;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.MinAuto = false;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.MaxAuto = false;
                    double logyminrange = Convert.ToDouble(dt.Rows[totalTraceCount][12].ToString());
                    // A log axis cannot start at zero, so a stored minimum of 0 is raised to 1;
                    // for example, a stored range 0..1000 becomes 1..1000.
                    if (logyminrange == 0)
                    {
                        logyminrange = 1;
                    }
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Min = logyminrange;
                    double yaxismaxrange = Convert.ToDouble(dt.Rows[totalTraceCount][13].ToString());
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Max = yaxismaxrange;
                    break;
                default:
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Type = AxisType.Linear;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.IsUseTenPower = false;
                    break;
            }

            // An inverted range, such as min 100 and max 0 from the row, is handed to
            // SwipeScaleMinMax before anything else reads the scale.
            if (((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Min > ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Max)
            {
                SwipeScaleMinMax(((Axis)tempPane.YAxisList[yAxisIndex]).Scale);
            }

            // This runs for the first trace only. Axis 1 gets a solid major grid (DashOff 0), and
            // primary axis 0 takes the same type and min/max as axis 1, which
            // FindRangeDifferenceWithYBase later measures against. On a linear chart, axis 0 also
            // gets the Y label format handler with Tag 0.
            if (count == 0)
            {
                ((MinorGrid)((Axis)tempPane.YAxisList[1]).MajorGrid).IsVisible = true;
                ((MinorGrid)((Axis)tempPane.YAxisList[1]).MajorGrid).DashOff = 0;
                ((MinorGrid)((Axis)tempPane.YAxisList[1]).MajorGrid).Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
                if (chartDetailsInfo.chartType == ChartType.Logarithmic)
                {
                    ((Axis)tempPane.YAxisList[0]).Type = AxisType.Log;
                    ((Axis)tempPane.YAxisList[0]).Scale.IsUseTenPower = true;
                    ((Axis)tempPane.YAxisList[0]).Scale.MinAuto = false;
                    ((Axis)tempPane.YAxisList[0]).Scale.MaxAuto = false;
                }
                else
                {
                    ((Axis)tempPane.YAxisList[0]).ScaleFormatEvent += HiDataChart_YScaleFormatEvent;
                    ((Axis)tempPane.YAxisList[0]).Tag = 0;
                }
                ((Axis)tempPane.YAxisList[0]).Scale.Min = ((Axis)tempPane.YAxisList[1]).Scale.Min;
                ((Axis)tempPane.YAxisList[0]).Scale.Max = ((Axis)tempPane.YAxisList[1]).Scale.Max;
            }
            ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Mag = 0;

            // Builds the axis title and curve label; for example, channel tag "T1" with unit "C"
            // gives "T1 (C)".
            string title = dfh.ChannelHeaderData[pointpaircount].Tag + " (" +
                               dfh.ChannelHeaderData[pointpaircount].Unit + ")";
            
                                       
            ((Label)((Axis)tempPane.YAxisList[yAxisIndex]).Title).Text = title;
            ((Label)((Axis)tempPane.YAxisList[yAxisIndex]).Title).FontSpec.FontColor = gallow;
            ((Label)((Axis)tempPane.YAxisList[yAxisIndex]).Title).FontSpec.Size = fontSize;

            bool isDaylightSaving = false;
            // Daylight saving is flagged only for files of a known archive type whose header says
            // so. The value becomes the fifth field of every curve and polygon tag built below.
            isDaylightSaving = dfh.FileType != ArchivedFileTypes.UnknownArchiveFileType && dfh.IsDaylightSavingFile;

            // Digital channels are drawn as a step curve on a hidden axis; every other channel
            // type goes to the range-band branch.
            if (dfh.ChannelHeaderData[pointpaircount].ChannelType == ChannelType.Digital)
            {
              
                // Each digital channel after the first shifts its axis range down by 2 for every
                // digital channel already added, so successive digital traces are drawn at
                // different heights. For example, a 0..1 range with two earlier digital channels
                // becomes -4..-3.
                if (digChannelAdded > 0)
                {
                    var ymin = ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Min;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Min = ymin - (digChannelAdded * 2);

                    var ymax = ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Max;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Scale.Max = ymax - (digChannelAdded * 2);
                }

                trace = tempPane.AddCurve(title, list, gallow, SymbolType.Circle);

                // The tag holds serial number, instrument tag, process group, channel tag and
                // daylight flag, comma separated. The analog branch uses the same layout and
                // prefixes "Min," for its hidden companion curve.
                trace.Tag = string.Format("{0},{1},{2},{3},{4}", dfh.InstrumentSerialNumber,
                    dfh.InstrumentTag, dfh.ProcessGroupName,
                    dfh.ChannelHeaderData[pointpaircount].Tag, isDaylightSaving);

                //Do not display graphs/axis... just show values.
                ((Axis)tempPane.YAxisList[yAxisIndex]).IsVisible = false;
                // ForwardStep holds each value until the next sample, which gives on/off data its
                // square-wave shape.
                trace.Line.StepType = StepType.ForwardStep;
                trace.IsDigital = true;
                // Column 10 of the trace row holds the line width.
                trace.Line.Width = Convert.ToSingle(dt.Rows[totalTraceCount][10]);
                // Y axis 0 is the shared primary axis, so trace row n is bound to axis n + 1.
                trace.YAxisIndex = totalTraceCount + 1;

                // The counter is incremented through ref, so the next digital channel in the
                // caller's loop sees the new count.
                digChannelAdded++;
            }
            else
            {
                // Each step below adds exactly one point to both lists, so they always end with
                // equal counts. AddMaxMinGraphObj depends on that to walk both lists with one
                // index.
                PointPairList listMax = new PointPairList();
                PointPairList listMin = new PointPairList();
                // First pass: walk groups of consecutive points that share one X value. Inside a
                // group, points whose Y is double.MaxValue (gap markers) are moved to the end
                // while real values keep their order; for example, Y values [MaxValue, 5, 3] at
                // one X become [5, 3, MaxValue]. The list held by pointPairWithHeader is edited in
                // place.
                for (int ii = 0; ii < list.Count; ii++)
                {
                    double xval = list[ii].X;
                    int tempStartIndex = 0;
                    int tempEndIndex = 0;
                    tempStartIndex = ii;
                    tempEndIndex = ii;
                    bool isFirstZero = false;
                    // Extends the group while X equals xval; the first check always matches
                    // because xval was read from list[ii].
                    while (true)
                    {

                        if (xval == list[ii].X)
                        {
                            tempEndIndex = ii;
                            // One marker anywhere in the group is enough to trigger the reordering
                            // below.
                            if (list[ii].Y == double.MaxValue)
                            {
                                isFirstZero = true;
                            }
                            
                            ii = ii + 1;
                            if (ii < list.Count)
                                continue;
                            else
                            {
                                // At the end of the list, ii is left at list.Count, so the outer
                                // for exits after this group.
                                break;
                            }
                        }
                        // Steps back onto the group's last point; the outer for's ii++ then lands
                        // on the first point with a new X.
                        ii = ii - 1;
                        break;
                    }

                    if (isFirstZero)
                    {
                       
                       
                        // For each marker, find the next real value later in the group, move it
                        // into the marker's slot and put the marker where that value was. The
                        // search stops at tempEndIndex, so values never leave their group.
                        for (int k = tempStartIndex; k < tempEndIndex; k++)
                        {
                            if (list[k].Y == double.MaxValue)
                            {
                                int i = k;
                                while (i < tempEndIndex)
                                {
                                    i = i + 1;
                                    if (list[i].Y != double.MaxValue)
                                    {
                                        list[k].Y = list[i].Y;
                                        list[i].Y = double.MaxValue;
                                        break;
                                    }
                                }

                               
                            }

                        }

                    }
                }
                
                
                
                // Second pass: split the list into the two band edges. A gap marker is copied to
                // both lists, and two neighbours with the same X form a pair that is consumed
                // together. A point whose neighbour has a different X is not copied. The loop
                // stops one short of the end because a pair needs a following point.
                for (int jj = 0; jj < list.Count; jj++)
                {
                    if (jj >= list.Count - 1)
                    {
                        break;
                    }

                    if (list[jj].Y == double.MaxValue)
                    {
                        listMin.Add(list[jj]);
                        listMax.Add(list[jj]);
                    }
                    else if (list[jj].X == list[jj + 1].X)
                    {
                        // listMin receives the larger Y of the pair and listMax the smaller. For
                        // example, (10, 7) and (10, 3) put 7 into listMin and 3 into listMax.
                        // Equal values take the else branch.
                        if (list[jj].Y > list[jj + 1].Y)
                        {
                            listMin.Add(list[jj]);
                            listMax.Add(list[jj + 1]);
                            // Skips the partner point just consumed; the for's jj++ then moves to
                            // the next pair.
                            jj = jj + 1;
                        }
                        else
                        {
                            listMin.Add(list[jj + 1]);
                            listMax.Add(list[jj]);
                            jj = jj + 1;
                        }
                    }
                }

                // This companion curve over listMax is tagged with a "Min," prefix and hidden,
                // like the titled curve below; the visible band comes from the polygons.
                LineItem mylinem = tempPane.AddCurve("", listMax, gallow, SymbolType.Circle);
                mylinem.Line.Width = Convert.ToSingle(dt.Rows[totalTraceCount][10]);
                mylinem.YAxisIndex = totalTraceCount + 1;

                mylinem.Tag = string.Format("Min,{0},{1},{2},{3},{4}", dfh.InstrumentSerialNumber,
                    dfh.InstrumentTag, dfh.ProcessGroupName,
                    dfh.ChannelHeaderData[pointpaircount].Tag, isDaylightSaving);
                mylinem.IsVisible = false;
                // This titled curve is the one returned through trace. It carries the channel
                // title but is also hidden.
                trace = tempPane.AddCurve(title, listMin, gallow, SymbolType.Circle);
                trace.Line.Width = Convert.ToSingle(dt.Rows[totalTraceCount][10]);
                trace.YAxisIndex = totalTraceCount + 1;

                trace.IsVisible = false;

                trace.Tag = string.Format("{0},{1},{2},{3},{4}", dfh.InstrumentSerialNumber,
                    dfh.InstrumentTag, dfh.ProcessGroupName,
                    dfh.ChannelHeaderData[pointpaircount].Tag, isDaylightSaving);

                // Uses the same fields as the curve tag, with addText appended right after the
                // daylight flag and no separator. AddMaxMinGraphObj prefixes "MaxMin," to form the
                // polygon tag.
                string alltags = string.Format("{0},{1},{2},{3},{4}{5}", dfh.InstrumentSerialNumber,
                    dfh.InstrumentTag, dfh.ProcessGroupName,
                    dfh.ChannelHeaderData[pointpaircount].Tag, isDaylightSaving, addText);

                // dps is read from channel 0's header and stored as the Y axis Tag below.
                dps = dfh.ChannelHeaderData[0].EngRangeDps;

              

                //Call function to add polygon between min and max trace, to convert a line trace into a range trace.
                ((Axis)tempPane.XAxis).ScaleFormatEvent += XAxis_ScaleFormatEvent;

                // Only non-log axes are hooked to HiDataChart_YScaleFormatEvent, with dps stored
                // in the axis Tag.
                if (((Axis)tempPane.YAxisList[yAxisIndex]).Type != AxisType.Log)
                {
                    
                    ((Axis)tempPane.YAxisList[yAxisIndex]).ScaleFormatEvent += HiDataChart_YScaleFormatEvent;
                    ((Axis)tempPane.YAxisList[yAxisIndex]).Tag = dps;
                


                }
                // listMin (the larger values) is passed as the max parameter and listMax (the
                // smaller values) as min, so inside AddMaxMinGraphObj the names match the values.
                AddMaxMinGraphObj(listMin, listMax, gallow, alltags, yAxisIndex);
            }

            ((PaneBase)tempPane).Legend.FontSpec.Size = fontSize;
            // Recomputes the axis layout after the scale and curve changes above.
            lightGraph1.AxisChange();

            return;
        }

        /// <summary>
        /// Redraws the max min poly obj.
        /// </summary>
        /// <param name="traceCount">The trace count.</param>
        private void ReDrawMaxMinPolyObj(int traceCount)
        {
            // Rebuilds the range polygons of one trace from its stored data. Trace row traceCount
            // supplies the colour (column 11) and the channel tag; arChartList at the same index
            // supplies the points, taken from its first point list.
            var row = serializableObject.dataTableTraceList.Rows[traceCount];

            PointPairListWithHeader pointPairWithHeader =
                ((PointPairListWithHeader)chartTraceInfo.arChartList[traceCount]);

            //Get point pair list.
            PointPairList list = pointPairWithHeader.pointPairList[0];
            DataFileHeader dfh = pointPairWithHeader.dataFileHeader;
            var gallow = System.Drawing.Color.FromArgb(Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][11]));

            PointPairList listMax = new PointPairList();
            PointPairList listMin = new PointPairList();

            // Uses the same pairing as when the trace was added: markers go to both lists, same-X
            // pairs are split with the larger Y in listMin, and the last point is only read as a
            // partner.
            for (int jj = 0; jj < list.Count; jj++)
            {
                if (jj >= list.Count - 1)
                {
                    break;
                }

                if (list[jj].Y == double.MaxValue)
                {
                    listMin.Add(list[jj]);
                    listMax.Add(list[jj]);
                }
                else if (list[jj].X == list[jj + 1].X)
                {

                    if (list[jj].Y > list[jj + 1].Y)
                    {
                        listMin.Add(list[jj]);
                        listMax.Add(list[jj + 1]);
                        jj = jj + 1;
                    }
                    else
                    {
                        listMin.Add(list[jj + 1]);
                        listMax.Add(list[jj]);
                        jj = jj + 1;
                    }
                }
            }
            
            bool isDaylightSaving = false;
            isDaylightSaving = dfh.FileType != ArchivedFileTypes.UnknownArchiveFileType && dfh.IsDaylightSavingFile;

            // The tag is built from the row's ChannelTag column with no file name suffix. Only
            // polygons whose tag equals "MaxMin," plus this text are removed below.
            string alltags = string.Format("{0},{1},{2},{3},{4}", dfh.InstrumentSerialNumber,
                 dfh.InstrumentTag, dfh.ProcessGroupName,
                 row["ChannelTag"], isDaylightSaving);


            //Get the pane.
            GraphPane tempPane = lightGraph1.MasterPane.PaneList[0];

            //Delete maxmin polyobj before redrawing it
            for (int i = tempPane.GraphObjList.Count - 1; i >= 0; i--)
            {

                // GraphObjList is walked from the end, so removing an item does not shift the
                // indices still to be visited.
                var obj = tempPane.GraphObjList[i];
                string typename = obj.GetType().ToString();
                // Polygons are recognised by comparing the object's runtime type string with the
                // string form of a new PolyObj.
                string polyobjname = new PolyObj().ToString();
                if (typename == polyobjname)
                {
                    if (obj.Tag.ToString() == "MaxMin," + alltags)
                    {
                        tempPane.GraphObjList.Remove(obj);
                    }
                }
            }

           
            // The axis index for trace row n is n + 1, as set when the curves were added.
            int totalTraceCount = traceCount + 1;
            AddMaxMinGraphObj(listMin, listMax, gallow, alltags, totalTraceCount);

            // Invalidate schedules a repaint; AddMaxMinGraphObj has already invalidated once.
            lightGraph1.Invalidate();
            return;

        }


        /// <summary>
        /// Addsthe maximum minimum graph obj.
        /// </summary>
        /// <param name="max">The maximum.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="tracecol">The tracecol.</param>
        /// <param name="tag">The tag.</param>
        /// <param name="yAxisIndex">Index of the y axis.</param>
        private void AddMaxMinGraphObj(PointPairList max, PointPairList min, System.Drawing.Color tracecol, string tag, int yAxisIndex)
        {
            // Turns the two edge lists into filled PolyObj bands. min and max must have equal
            // length, with gap markers (Y == double.MaxValue) at the same indices. Each run of
            // points between markers becomes one polygon that goes forward along min and back
            // along max.
            GraphPane tempPane = lightGraph1.MasterPane.PaneList[0];

            // Each polygon Y is transformed as y * ratio + differenceWithYbase; for example, y 50
            // with ratio 2 and difference -10 gives 90.
            double ratio = Utility.FindRatioWithPrimaryYAxis(tempPane, yAxisIndex, chartDetailsInfo.selectedChartType);

            

            double differenceWithYbase = FindRangeDifferenceWithYBase(tempPane, yAxisIndex);

            //Store the starting index - initially 0
            int listIndex = 0;
            //Loop Count - To loop through all the points in the list - both minimum and maximum
            int loopCount = 0;
            // Each point is counted once on the forward pass and once on the return pass, so with
            // n points per list the loop ends once loopCount reaches 2n - 2. Empty lists make the
            // bound -2 and single-point lists make it 0, so no polygon is drawn. For example, 3
            // points with no markers give one polygon with 6 vertices, after which loopCount is 6.
            while (loopCount < ((min.Count - 1) + (max.Count - 1)))
            {
                //Count of the number of points checked in the minimum list - keep resetting for each time a polygon is created between min and max points
                int polygoncount = 0;
                ArrayList polygonPoints = new ArrayList();

                

                // Forward pass along min from listIndex. polygoncount counts the points taken,
                // including a marker that ends the run, so the return pass covers exactly the same
                // indices.
                for (int i = listIndex; i < max.Count; i++)
                {
                    loopCount++;
                    listIndex = listIndex + 1;
                    polygoncount++;
                    // A marker ends the current run. listIndex has already moved past it, so the
                    // next polygon starts after the gap.
                    if (min[i].Y == double.MaxValue)
                    {
                        break;
                    }

                    PointD pointDmin = new PointD(min[i].X, min[i].Y);
                    polygonPoints.Add(pointDmin);
                }
                // Return pass along max over the same index range in reverse, skipping the marker.
                // For example, a run over indices 0..2 gives vertices min0, min1, min2, max2,
                // max1, max0.
                for (int j = listIndex - 1; j >= listIndex - polygoncount; j--)
                {
                    loopCount++;
                    if (max[j].Y == double.MaxValue)
                    {
                        continue;
                    }

                    PointD pointDmax = new PointD(max[j].X, max[j].Y);
                    polygonPoints.Add(pointDmax);
                }

                //Draw the polygon using the above polygon points
                if (polygonPoints.Count > 0)
                {
                   
                    PointD[] pointdpoints = new PointD[polygonPoints.Count];

                    for (int k = 0; k < polygonPoints.Count; k++)
                    {
                        pointdpoints[k] = (PointD)polygonPoints[k];
                        //Y position
                        pointdpoints[k].Y = pointdpoints[k].Y * ratio;
                        // Only Y is rescaled; X stays in the X axis's own units.
                        pointdpoints[k].Y = pointdpoints[k].Y + differenceWithYbase;
                    }

                    // Border and fill both use tracecol.
                    PolyObj poly = new PolyObj(pointdpoints, tracecol, tracecol);

                    //Now add graph objects to pane's GraphObjList
                    poly.IsVisible = true;
                    // The figure is left open, clipped to the chart rectangle, and drawn behind
                    // the axes.
                    poly.IsClosedFigure = false;
                    poly.IsClippedToChartRect = true;
                    // ReDrawMaxMinPolyObj finds the polygons to remove by this exact tag.
                    poly.Tag = "MaxMin," + tag;
                    poly.ZOrder = ZOrder.D_BehindAxis;

                    tempPane.GraphObjList.Add(poly);
                }
            }

            // Repaints once, after all polygons have been added.
            lightGraph1.Invalidate();
            return;
        }


        /// <summary>
        /// Finds the range difference with y base.
        /// </summary>
        /// <param name="pane">The pane.</param>
        /// <param name="yAxisIndex">Index of the y axis.</param>
        /// <returns></returns>
        private static double FindRangeDifferenceWithYBase(GraphPane pane, int yAxisIndex)
        {
            // Offset between the primary axis minimum and this axis's minimum; for example,
            // primary min 0 and axis min 20 give -20. Index 0 gives 0.
            return pane.YAxisList[0].Scale.Min - pane.YAxisList[yAxisIndex].Scale.Min;
        }


        /// <summary>
        /// Restores the chart graph objects after scroll.
        /// </summary>
        private void RestoreChartGraphObjectsAfterScroll()
        {


            // Runs only after a scroll, chart edit, go-to, saved-chart display or zoom. Each
            // checked toolbar option has its click handler raised again so its display is applied
            // to the new view. The single cursor takes precedence over the dual cursor.
            if (hiDataChartFlags.isScrollEvent || hiDataChartFlags.isEditChart || isGoToFunction || hiDataChartFlags.isShowingSavedChart || isZoomEvent)
            {
                if (toolStripButtonShowCursor.Checked)
                {
                    toolStripButtonShowCursor_Click(this, new EventArgs());
                }
                else if (toolStripButtonShowDualCursor.Checked)
                {
                    tsbShowDualCursor_Click(this, new EventArgs());
                }

                if (toolStripButtonShowAlarmLog.Checked)
                {
                    tsbShowAlarmLog_Click(this, new EventArgs());
                }
                if (tsbAuditLog.Checked)
                {
                    tsbAuditLog_Click(this, new EventArgs());
                }

                if (toolStripButtonShowMarkers.Checked)
                {
                    // Marker Y values are reset before the marker handler runs.
                    SetMarkerYValueToOriginalValue();

                    tsbShowMarkers_Click(this, new EventArgs());
                }

                if (showSignaturesToolStripMenuItem.Checked)
                {
                    ShowApplicationChartSignature();
                }

                if (toolStripButtonShowTotalizerLog.Checked)
                {
                    tsbShowTotalizerLog_Click(this, new EventArgs());
                }

                if (toolStripButtonShowBatchLog.Checked)
                {
                    tsbShowBatchLog_Click(this, new EventArgs());
                }

                if (scaleSelectOffToolStripMenuItem.Checked)
                {
                    scaleSelectOffToolStripMenuItem_Click(this, new EventArgs());
                }

                if (hiDataChartFlags.isEditChart)
                {
                    ShowValueIndicator();
                }

                if (showCursorValueToolStripMenuItem.Checked)
                {
                    // Loads the cursor from the resource "Resources.UpArrow.cur" stored with this
                    // type's assembly, and turns point-value display back on with both menu items
                    // checked.
                    Cursor = new Cursor(GetType(), "Resources.UpArrow.cur");
                    isShowPointValues = true;
                    showCursorValueToolStripMenuItem.Checked = true;
                    showPointValuesToolStripMenuItem.Checked = true;
                }
                // Re-applies each trace's value indicator state before the legend and axis titles
                // are set.
                ShowHideTraces();

                GraphPane tempPane = lightGraph1.MasterPane.PaneList[0];

                tempPane.Legend.IsVisible = isShowLegends;

                // Starts at 1 so primary axis 0 keeps its title state. Hidden axes, such as those
                // of digital channels, are left alone.
                for (int i = 1; i < tempPane.YAxisList.Count; i++)
                {
                    if (tempPane.YAxisList[i].IsVisible)
                        ((Label)((Axis)tempPane.YAxisList[i]).Title).IsVisible = serializableObject.isShowYAxisTitles;
                }
            }

        }


        /// <summary>
        /// Shows the hide traces.
        /// </summary>
        private void ShowHideTraces()
        {
            // This is the index of the last trace row, and value indicator control k + 1 is paired
            // with trace index k. An empty table gives -1 and nothing is called. For example, 3
            // rows call controls 1 to 3 and return before control 4. Only the first 24 rows have a
            // control.
            int traceCount = serializableObject.dataTableTraceList.Rows.Count - 1;

            if (0 > traceCount)
            {
                return;
            }

            ValueIndicatorClick(valueIndicatorControl1, 0);

            if (1 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl2, 1);

            if (2 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl3, 2);

            if (3 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl4, 3);

            if (4 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl5, 4);

            if (5 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl6, 5);

            if (6 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl7, 6);

            if (7 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl8, 7);

            if (8 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl9, 8);

            if (9 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl10, 9);

            if (10 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl11,10);

            if (11 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl12, 11);

            if (12 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl13, 12);

            if (13 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl14, 13);

            if (14 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl15, 14);

            if (15 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl16, 15);

            if (16 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl17, 16);

            if (17 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl18, 17);

            if (18 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl19, 18);

            if (19 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl20, 19);

            if (20 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl21, 20);

            if (21 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl22, 21);

            if (22 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl23, 22);

            if (23 > traceCount)
            {
                return;
            }
            ValueIndicatorClick(valueIndicatorControl24, 23);

        }

        /// <summary>
        /// Restores the tab control data after edit chart.
        /// </summary>
        private void RestoreTabControlDataAfterEditChart()
        {
            // Runs only on the first call, and only for the first checked button in this order:
            // its Checked flag is cleared, then its click handler is raised.
            if (isFirstTime)
            {
                if (toolStripButtonValueIndicator.Checked)
                {
                    toolStripButtonValueIndicator.Checked = false;
                    // toolStripButton3_Click is the handler used for the value indicator button.
                    toolStripButton3_Click(this, new EventArgs());
                }
                else if (toolStripButtonAuditLog.Checked)
                {
                    toolStripButtonAuditLog.Checked = false;

                    toolStripButtonAuditLog_Click(this, new EventArgs());
                }
                else if (toolStripButtonAlarmLog.Checked)
                {
                    toolStripButtonAlarmLog.Checked = false;

                    toolStripButtonAlarmLog_Click(this, new EventArgs());
                }
                else if (toolStripButtonTotalizerLog.Checked)
                {
                    toolStripButtonTotalizerLog.Checked = false;

                    toolStripButtonTotalizerLog_Click(this, new EventArgs());
                }
                else if (toolStripButtonF0TotalizerLog.Checked)
                {
                    toolStripButtonF0TotalizerLog.Checked = false;

                    toolStripButtonF0Totalizer_Click(this, new EventArgs());
                }
                else if (toolStripButtonChannelData.Checked)
                {
                    toolStripButtonChannelData.Checked = false;

                    toolStripButtonChannelData_Click(this, new EventArgs());
                }
                else if (toolStripButtonShowDualCursorStatistics.Checked)
                {
                    toolStripButtonShowDualCursorStatistics.Checked = false;

                    tsbDualCursorStatistics_Click(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Fills the pane with the current chart settings.
        /// </summary>
        /// <param name="pane">pane</param>
        private void FillPaneWithCurrentChartSettings(ref GraphPane pane)
        {
            // Settings are deserialized when none are loaded yet and then kept in
            // chartSettingsUIInfo for later calls. pane is changed only through its members and is
            // never reassigned.
            if (chartSettingsUIInfo.chartSettings == null)
                chartSettingsUIInfo.chartSettings = DeserializeChartSettings();

            //Set the FillColor for  Pane.
            ((PaneBase)pane).Fill = new ZedGraph.Fill(System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.ChartBackColor));

            //Set the FillColor for Chart.
            pane.Chart.Fill = new ZedGraph.Fill(System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.ChartBackColor));

            ((MinorGrid)((Axis)pane.XAxis).MajorGrid).Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
            ((Axis)pane.XAxis).MinorGrid.Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MinorGridColor);
            ((MinorGrid)((Axis)pane.YAxis).MajorGrid).Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
            ((Axis)pane.YAxis).MinorGrid.Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.MinorGridColor);

            // Cursor colours are applied only when both cursors exist; otherwise both cursors keep
            // their current colours.
            if (chartCursors.Cursor1 != null && chartCursors.Cursor2 != null)
            {
                chartCursors.Cursor1.Line.Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor1Color);
                chartCursors.Cursor2.Line.Color = System.Drawing.Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor2Color);
            }
        }
    }
}
