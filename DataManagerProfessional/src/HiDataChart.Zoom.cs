/*
 * Handles zooming, zoom-out and data reloading for the chart form, along with re-applying trace
 * styles, markers and trace visibility after the chart is rebuilt. Zoom history lives in
 * objXZoomDetails as parallel lists indexed by xZoomLevel, and a null ZoomLevel list means there
 * is no history. Reloading works in one of two modes. For data files, scrollInfo is a sorted list
 * of time boundaries, and scrollInfoStartIndex/EndIndex pick the time window to load. For
 * packages, chartPackageStart/End pick a row window of serializableObject.dataTable. DrawChart
 * discards and recreates every pane, so colour, width and poly-object styling is re-applied by
 * LoadTraceTemplate after each redraw.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using LightGraph;
using ZedGraph;
using Microsoft.VisualBasic;
using LogManager;
using ValueIndicator;
using DataManagerPro.BusinessLogic;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using DataManagerProfessional.Properties;
using LogFileParser;
using NetworkAccess;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region Methods

        #region Marker Methods

        /// <summary>
        /// Rebuilds the marker objects held in GraphObjList between markerStartIndex and
        /// markerEndIndex. When no markers remain, it removes the old range and resets every marker
        /// flag and index. Otherwise it clears the old range and then either redraws markers that
        /// are already shown or turns the show-markers button on and runs its click handler.
        /// </summary>
        private void ApplyMarkerSettings(ref GraphPane pane)
        {
            if (chartSettingsUIInfo.markerList.Count == 0)
            {
                // The markerEndIndex > 0 check skips the removal when no markers were ever placed,
                // because then both indices are still 0.
                if (markerEndIndex > 0 && pane.GraphObjList.Count > 0)
                {
                    // The removal count is end minus start. For example, start 5 and end 9 removes
                    // the four objects at positions 5 to 8.
                    pane.GraphObjList.RemoveRange(markerStartIndex, markerEndIndex - markerStartIndex);
                }
                isMarkerAdded = false;
                isShowMarker = false;
                toolStripButtonShowMarkers.Checked = false;
                markerStartIndex = 0;
                markerEndIndex = 0;
            }
            else
            {
                // There is no markerEndIndex guard here. When both indices are 0, RemoveRange
                // removes nothing.
                if (pane.GraphObjList.Count > 0)
                {
                    pane.GraphObjList.RemoveRange(markerStartIndex, markerEndIndex - markerStartIndex);
                }
                // Markers that were added and are shown are redrawn from the current marker list.
                // Markers that were added but are hidden only have their flags cleared, so nothing
                // is redrawn.
                if (isMarkerAdded)
                {
                    if (isShowMarker)
                    {
                        AddMarkers();
                    }
                    else
                    {
                        isMarkerAdded = false;
                        isShowMarker = false;
                    }
                }
                else if (chartSettingsUIInfo.markerList.Count > 0)
                {
                    // The button is checked before the handler runs, so the handler sees the
                    // checked state when it adds the markers.
                    toolStripButtonShowMarkers.Checked = true;
                    tsbShowMarkers_Click(null, null);
                }
            }
        }

        #endregion

        #region Template

        /// <summary>
        /// Applies the stored trace widths and colours to the curves and Y axes of the first pane,
        /// and writes the same values back into the trace table. Each table row i maps to curve i
        /// plus an offset returned by the helper. A MaxMin trace owns two consecutive curves. For
        /// example, if trace 0 is MaxMin (curves 0 and 1) and the helper returns 1 for trace 1,
        /// then trace 1 is styled at curve 2.
        /// </summary>
        public void LoadTraceTemplate(ChartSettings chartSettings)
        {
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
            {
                // The guard compares the curve count with the row index only, not with the offset
                // curve index used below.
                if (pane.CurveList.Count > i)
                {
                    int maxMinTraceIndex = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(i, serializableObject.dataTableTraceList);
                    // Column 18 of the trace table holds the filter type as an integer.
                    FilterType filter = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[i][18]);
                    if (filter == FilterType.MaxMin)
                    {
                        ((LineItem)pane.CurveList[i + maxMinTraceIndex]).Line.Width = chartSettings.TraceColorCollection[i].traceWidth;
                        ((LineItem)pane.CurveList[i + maxMinTraceIndex + 1]).Line.Width = chartSettings.TraceColorCollection[i].traceWidth;
                        // Both curves of a MaxMin pair get the same colour, and the shaded poly
                        // object for that trace is then recoloured to match.
                        pane.CurveList[i + maxMinTraceIndex].Color = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                        pane.CurveList[i + maxMinTraceIndex + 1].Color = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                        LoadTraceTemplateMaxMinPolyObject(i, pane.CurveList[i + maxMinTraceIndex].Color);
                    }
                    else
                    {
                        ((LineItem)pane.CurveList[i + maxMinTraceIndex]).Line.Width = chartSettings.TraceColorCollection[i].traceWidth;
                        pane.CurveList[i + maxMinTraceIndex].Color = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                    }
                    // Y axis i + 1 belongs to trace i, so YAxisList[0] is never restyled here.
                    // Tics, scale labels and title take the trace colour, while the grids take the
                    // chart-wide grid colours.
                    pane.YAxisList[i + 1].Color = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                    pane.YAxisList[i + 1].MajorTic.Color = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                    pane.YAxisList[i + 1].MinorTic.Color = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                    pane.YAxisList[i + 1].MajorGrid.Color = Color.FromArgb(chartSettings.MajorGridColor);
                    pane.YAxisList[i + 1].MinorGrid.Color = Color.FromArgb(chartSettings.MinorGridColor);
                    pane.YAxisList[i + 1].Scale.FontSpec.FontColor = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                    pane.YAxisList[i + 1].Title.FontSpec.FontColor = Color.FromArgb(chartSettings.TraceColorCollection[i].traceColor);
                }
                // Columns 10 and 11 of the trace table store width and colour. They are written
                // even when the pane has no curve for this row, so the table keeps the template
                // after a rebuild.
                serializableObject.dataTableTraceList.Rows[i][10] = chartSettings.TraceColorCollection[i].traceWidth;
                serializableObject.dataTableTraceList.Rows[i][11] = chartSettings.TraceColorCollection[i].traceColor;
            }
        }

        /// <summary>
        /// Recolours the border and fill of every PolyObj whose Tag string equals a key built from
        /// the trace's instrument header. The match is exact string equality, so the key format
        /// must be identical to the one used when the object was tagged.
        /// </summary>
        private void LoadTraceTemplateMaxMinPolyObject(int curveIndex, Color color)
        {
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            string tag = string.Empty;

            // In package mode the header comes from the in-memory trace list and the channel
            // header collection. Otherwise it is read from the file path in column 6, and the key
            // ends with the channel from column 5 and the daylight-saving flag.
            if (hiDataChartFlags.isOpenPackage)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[curveIndex];
                DataFileHeader dataFileHeader = pointPairListWithHeader.dataFileHeader;
                tag = "MaxMin," + dataFileHeader.InstrumentSerialNumber + "," + dataFileHeader.InstrumentTag + "," +
                      dataFileHeader.ProcessGroupName + "," + ((ChannelHeader)serializableObject.channelHeaderCollection[curveIndex]).Tag;
            }
            else
            {
                FileHeaderManager fileHeaderManager = new FileHeaderManager(serializableObject.dataTableTraceList.Rows[curveIndex][6].ToString());
                tag = "MaxMin," + fileHeaderManager.InstrumentSerialNumber + "," + fileHeaderManager.InstrumentTag + "," + fileHeaderManager.ProcessGroup + "," +
                      serializableObject.dataTableTraceList.Rows[curveIndex][5] + "," + fileHeaderManager.IsDaylightSavingFile;
            }

            foreach (GraphObj graphObj in pane.GraphObjList)
            {
                // The exact type check means objects derived from PolyObj are never matched.
                if (graphObj.GetType() == typeof(PolyObj) && graphObj.Tag != null)
                {
                    if (graphObj.Tag.ToString() == tag)
                    {
                        PolyObj polyObj = ((PolyObj)graphObj);
                        polyObj.Border.Color = color;
                        polyObj.Fill.Color = color;
                    }
                }
            }
        }

        #endregion

        #region Update Data

        /// <summary>
        /// Each zoom button first cancels any active chart operation, so only one mouse mode is
        /// active. It then turns on horizontal zoom, vertical zoom, or both for the next drag.
        /// </summary>
        private void tsbZoomX_Click(object sender, EventArgs e)
        {
            hiDataChartHelper.CancelAllChartOperations(lightGraph1);
            lightGraph1.IsEnableHZoom = true;
        }

        private void tsbZoomY_Click(object sender, EventArgs e)
        {
            hiDataChartHelper.CancelAllChartOperations(lightGraph1);
            lightGraph1.IsEnableVZoom = true;
        }

        private void tsbZoomXY_Click(object sender, EventArgs e)
        {
            hiDataChartHelper.CancelAllChartOperations(lightGraph1);
            lightGraph1.IsEnableHZoom = true;
            lightGraph1.IsEnableVZoom = true;
        }

        /// <summary>
        /// Full zoom-out. It unchecks the zoom buttons and disables the chart controls while data
        /// reloads, then resets to the whole view, repositions the cursors and re-enables the
        /// controls. Batch and quick-view charts then have their editing and navigation items
        /// switched off again.
        /// </summary>
        private void tsbZoomOutAll_Click(object sender, EventArgs e)
        {
            toolStripButtonZoomX.Checked = false;
            toolStripButtonZoomY.Checked = false;
            toolStripButtonZoomXY.Checked = false;

            toolStripProgressBar.Visible = true;

            isNeedZoomOut = false;
            EnableChartOperationButtons(false);
            radHorizScrollBar.Enabled = false;
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = false;

            var pane = lightGraph1.MasterPane.PaneList[0];

            if (lightGraph1.IsEnableHZoom)
            {
                lightGraph1.IsEnableHZoom = false;
            }

            if (lightGraph1.IsEnableVZoom)
            {
                lightGraph1.IsEnableVZoom = false;
            }

            // The form's own ZoomOutAll reloads data and clears the zoom history. It runs only
            // outside batch mode, while the back-to-chart button is disabled and a zoom history
            // exists. In every other case the graph control just resets its own scales.
            if (!hiDataChartFlags.isFromBatch && !toolStripButtonBackToChart.Enabled && objXZoomDetails.ZoomLevel != null)
            {
                ZoomOutAll();
            }
            else
            {
                lightGraph1.ZoomOutAll(pane);
            }

            CancelChartOperation();

            // Cursors are moved to their current X positions so their indicators follow the new
            // scale. Cursor 1 is moved for both the single and the dual cursor, and cursor 2 only
            // for the dual cursor.
            if (toolStripButtonShowCursor.Checked || toolStripButtonShowDualCursor.Checked)
            {
                chartCursors.MoveCursorIndicators(pane, chartCursors.Cursor1.Location.X, 1);
            }

            if (toolStripButtonShowDualCursor.Checked)
            {
                chartCursors.MoveCursorIndicators(pane, chartCursors.Cursor2.Location.X, 2);
            }

            lightGraph1.Invalidate();
            lightGraph1.AxisChange();

            EnableChartOperationButtons(true);
            toolStripProgressBar.Visible = false;
            radHorizScrollBar.Enabled = true;
            if (!hiDataChartFlags.isOpenPackage)
            {
                toolStripButtonAddTrace.Enabled = true;
            }
            editChartToolStripMenuItem1.Enabled = true;

            // These overrides come after the general re-enable step, so batch and quick-view
            // charts keep editing and navigation disabled.
            if (hiDataChartFlags.isFromBatch)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
                goToToolStripMenuItem.Enabled = false;
                goToToolStripMenuItem1.Enabled = false;
                toolStripMenuItemGoToRange.Enabled = false;
                goToRangeToolStripMenuItem.Enabled = false;
            }

            if (isQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }

            // The point-value display is turned back on when either menu option is still checked.
            if (showPointValuesToolStripMenuItem.Checked || showCursorValueToolStripMenuItem.Checked)
            {
                isShowPointValues = true;
            }
        }

        /// <summary>
        /// Restores the initial data window and drops the whole zoom history. The record limit goes
        /// back to the PointsToLoad setting. The scroll window is recomputed (data files) or
        /// re-centred (packages), the chart is redrawn, the open views are refreshed, and the
        /// stored trace template is re-applied.
        /// </summary>
        private void ZoomOutAll()
        {
            if (objXZoomDetails.ZoomLevel == null)
                return;
            // isZoomEvent stays true for the whole reload and is cleared only at the end, so other
            // code can tell a zoom-driven reload apart.
            isZoomEvent = true;
            xZoomLevel = 0;
            actualScrollCount = 0;
            chartDetailsInfo.MaximumRecordsRead = Settings.Default.PointsToLoad;

            if (!hiDataChartFlags.isOpenPackage)
            {
                // Scroll boundaries are recomputed by CorrectScrollBarPosition only when
                // RetriveScrollPointsFromMemory reports that it could not supply them. After that
                // they are de-duplicated and the window indices are corrected again.
                if (!RetriveScrollPointsFromMemory())
                {
                    CorrectScrollBarPosition();
                }

                RemoveDuplicateEntriesScrollInfo();
                ReCorrectScrollBarPosition();

                // The window runs from the boundary at scrollInfoStartIndex to the one at
                // scrollInfoEndIndex, so both indices must be valid before these reads.
                DateTime xMin = scrollInfo[scrollInfoStartIndex];
                DateTime xMax = scrollInfo[scrollInfoEndIndex];

                if (!hiDataChartFlags.isOpenPackage)
                {
                    ModifyDataForSelectedDateRange(xMin, xMax);
                }

                RenderGraph();
            }
            else
            {
                // Re-centres a window of MaximumRecordsRead rows on the middle of the current
                // window. For example, start 1000, end 3000 and limit 1000 give end = 3000 - 1000
                // + 500 = 2500 and start = 1500.
                chartPackageEnd = chartPackageEnd - (chartPackageEnd - chartPackageStart) / 2 +
                                  chartDetailsInfo.MaximumRecordsRead / 2;
                // The end is clamped to the last row and the start to 0. Near either edge the
                // window is therefore shorter than the limit instead of being shifted.
                if (serializableObject.dataTable != null && chartPackageEnd > serializableObject.dataTable.Rows.Count - 1)
                {
                    chartPackageEnd = serializableObject.dataTable.Rows.Count - 1;
                }
                chartPackageStart = chartPackageEnd - chartDetailsInfo.MaximumRecordsRead;
                if (chartPackageStart < 0)
                {
                    chartPackageStart = 0;
                }

                RenderChartPackage();
                MinMaxDateExChartPackage();
                ScrollBarMinMaxChartPackage();
            }

            // DrawChart replaces every pane, which is why the trace template is re-applied at the
            // end.
            DrawChart();

            // Tab index 4 is the channel grid. It is refreshed only when the lower panel is
            // visible and that tab is selected.
            if (!splitContainer1.Panel2Collapsed && tabControl1.SelectedIndex == 4)
            {
                GetChannelData();
                PopulateChannelGridView();
            }

            UpdateTabularData();
            ClearZoomStack();
            isZoomEvent = false;
            LoadTraceTemplate(chartSettingsUIInfo.chartSettings);
        }

        /// <summary>
        /// Steps back one zoom level. It restores the point count and scroll window saved for the
        /// previous level when that level was a horizontal zoom, and its Y scales when it was a
        /// vertical zoom, then removes the newer level's entries. At level 1 or below it performs a
        /// full zoom-out instead.
        /// </summary>
        private void ZoomOutInStages()
        {
            if (objXZoomDetails.ZoomLevel == null)
                return;

            if (xZoomLevel <= 1)
            {
                tsbZoomOutAll_Click(this, new EventArgs());
            }
            else
            {
                isZoomEvent = true;
                // After the decrement, xZoomLevel indexes the level being restored. For example,
                // going from 3 to 2 reads entry 2 and then removes entry 3.
                xZoomLevel--;

                // The data window is reloaded only when horizontal zoom was on at the level being
                // restored. Otherwise only the Y scales may change.
                if ((bool)objXZoomDetails.HZoomEnabled[xZoomLevel])
                {
                    chartDetailsInfo.MaximumRecordsRead = (int)objXZoomDetails.NoOfPoints[xZoomLevel];

                    if (hiDataChartFlags.isOpenPackage)
                    {
                        // Same re-centring and clamping as in ZoomOutAll, using the restored
                        // level's point count as the window size.
                        chartPackageEnd = chartPackageEnd - (chartPackageEnd - chartPackageStart) / 2 +
                                          chartDetailsInfo.MaximumRecordsRead / 2;
                        if (chartPackageEnd > serializableObject.dataTable.Rows.Count - 1)
                        {
                            chartPackageEnd = serializableObject.dataTable.Rows.Count - 1;
                        }
                        chartPackageStart = chartPackageEnd - chartDetailsInfo.MaximumRecordsRead;
                        if (chartPackageStart < 0)
                        {
                            chartPackageStart = 0;
                        }

                        RenderChartPackage();
                        MinMaxDateExChartPackage();
                    }

                    if (!RetriveScrollPointsFromMemory())
                    {
                        CorrectScrollBarPosition();
                    }

                    RemoveDuplicateEntriesScrollInfo();
                    ReCorrectScrollBarPosition();

                    DateTime xMin = scrollInfo[scrollInfoStartIndex];
                    DateTime xMax = scrollInfo[scrollInfoEndIndex];

                    // In package mode, RenderChartPackage has already loaded the rows, so
                    // date-range loading applies only to data files.
                    if (!hiDataChartFlags.isOpenPackage)
                    {
                        ModifyDataForSelectedDateRange(xMin, xMax);
                        RenderGraph();
                    }

                    DrawChart();

                    if (!splitContainer1.Panel2Collapsed && tabControl1.SelectedIndex == 4)
                    {
                        GetChannelData();
                        PopulateChannelGridView();
                    }

                    UpdateTabularData();
                }

                // The removals take out the abandoned level's entries so that the list ends line
                // up with xZoomLevel again.
                objXZoomDetails.ZoomLevel.RemoveAt(xZoomLevel + 1);
                objXZoomDetails.NoOfPoints.RemoveAt(xZoomLevel + 1);

                // SetYScale reads index xZoomLevel, so it runs before the yMin/yMax entries for
                // the abandoned level are removed.
                if ((bool)objXZoomDetails.VZoomEnabled[xZoomLevel])
                {
                    SetYScale();
                }
                objXZoomDetails.yMin.RemoveAt(xZoomLevel + 1);
                objXZoomDetails.yMax.RemoveAt(xZoomLevel + 1);

                isZoomEvent = false;
            }

            // The trace template is re-applied on both branches. The full zoom-out branch
            // therefore applies it twice, once inside ZoomOutAll and once here.
            LoadTraceTemplate(chartSettingsUIInfo.chartSettings);
        }

        /// <summary>
        /// Reloads data for the X range currently shown on the axis, redraws, and then rebuilds
        /// every overlay that the redraw discarded. These overlays are value indicators, the
        /// channel grid, signatures, markers and cursors.
        /// </summary>
        private void RefreshDataAfterZoom()
        {
            // Axis scale values are XDate numbers and are converted to DateTime before the
            // date-range load.
            DateTime xMin = ZedGraph.XDate.XLDateToDateTime(lightGraph1.GraphPane.XAxis.Scale.Min);
            DateTime xMax = ZedGraph.XDate.XLDateToDateTime(lightGraph1.GraphPane.XAxis.Scale.Max);

            toolStripStatusLabelStatusMessage.Visible = true;
            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");

            ModifyDataForSelectedDateRange(xMin, xMax);
            RenderGraph();
            DrawChart();

            RefreshValueIndicators();

            if (!splitContainer1.Panel2Collapsed && tabControl1.SelectedIndex == 4)
            {
                GetChannelData();
                PopulateChannelGridView();
            }

            if (showSignaturesToolStripMenuItem.Checked)
            {
                ShowApplicationChartSignature();
            }

            // The marker flags are cleared and the Y values restored before the click handler
            // runs, so the handler adds the markers again from scratch.
            if (toolStripButtonShowMarkers.Checked)
            {
                isMarkerAdded = false;
                isShowMarker = false;
                SetMarkerYValueToOriginalValue();
                tsbShowMarkers_Click(this, new EventArgs());
            }

            // The cursor handler re-creates the cursor for the new pane. Its top and bottom
            // indicators are then hidden.
            if (toolStripButtonShowCursor.Checked)
            {
                toolStripButtonShowCursor_Click(this, new EventArgs());
                chartCursors.Cursor1BottomIndicator.IsVisible = false;
                chartCursors.Cursor2BottomIndicator.IsVisible = false;
                chartCursors.Cursor1TopIndicator.IsVisible = false;
                chartCursors.Cursor2TopIndicator.IsVisible = false;
            }
            else if (toolStripButtonShowDualCursor.Checked)
            {
                tsbShowDualCursor_Click(this, new EventArgs());
                chartCursors.Cursor1BottomIndicator.IsVisible = false;
                chartCursors.Cursor2BottomIndicator.IsVisible = false;
                chartCursors.Cursor1TopIndicator.IsVisible = false;
                chartCursors.Cursor2TopIndicator.IsVisible = false;
            }

            UpdateTabularData();

            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points_complete");
        }

        /// <summary>
        /// Calls ValueIndicatorClick for each of the 24 indicator controls that is not checked. The
        /// second argument is the zero-based indicator index, so control n is passed n - 1.
        /// </summary>
        private void RefreshValueIndicators()
        {
            if (!valueIndicatorControl1.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl1, 0);
            }
            if (!valueIndicatorControl2.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl2, 1);
            }
            if (!valueIndicatorControl3.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl3, 2);
            }
            if (!valueIndicatorControl4.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl4, 3);
            }
            if (!valueIndicatorControl5.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl5, 4);
            }
            if (!valueIndicatorControl6.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl6, 5);
            }
            if (!valueIndicatorControl7.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl7, 6);
            }
            if (!valueIndicatorControl8.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl8, 7);
            }
            if (!valueIndicatorControl9.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl9, 8);
            }
            if (!valueIndicatorControl10.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl10, 9);
            }
            if (!valueIndicatorControl11.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl11, 10);
            }
            if (!valueIndicatorControl12.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl12, 11);
            }
            if (!valueIndicatorControl13.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl13, 12);
            }
            if (!valueIndicatorControl14.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl14, 13);
            }
            if (!valueIndicatorControl15.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl15, 14);
            }
            if (!valueIndicatorControl16.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl16, 15);
            }
            if (!valueIndicatorControl17.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl17, 16);
            }
            if (!valueIndicatorControl18.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl18, 17);
            }
            if (!valueIndicatorControl19.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl19, 18);
            }
            if (!valueIndicatorControl20.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl20, 19);
            }
            if (!valueIndicatorControl21.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl21, 20);
            }
            if (!valueIndicatorControl22.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl22, 21);
            }
            if (!valueIndicatorControl23.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl23, 22);
            }
            if (!valueIndicatorControl24.Checked)
            {
                ValueIndicatorClick(valueIndicatorControl24, 23);
            }
        }

        /// <summary>
        /// Restores every Y axis to the minimum and maximum saved for the current xZoomLevel. The
        /// dictionaries are keyed by axis index and must contain a key for every axis in the pane,
        /// or the lookup throws. BaseTic is set to the minimum so that tics start at the bottom of
        /// the axis.
        /// </summary>
        private void SetYScale()
        {
            Dictionary<int, double> yMin = (Dictionary<int, double>)objXZoomDetails.yMin[xZoomLevel];
            Dictionary<int, double> yMax = (Dictionary<int, double>)objXZoomDetails.yMax[xZoomLevel];

            var pane = lightGraph1.MasterPane.PaneList[0];

            for (int i = 0; i < pane.YAxisList.Count; i++)
            {
                pane.YAxisList[i].Scale.Min = yMin[i];
                pane.YAxisList[i].Scale.Max = yMax[i];
                pane.YAxisList[i].Scale.BaseTic = pane.YAxisList[i].Scale.Min;
            }

            SetChartDivisions(pane);
            lightGraph1.Invalidate();
            lightGraph1.AxisChange();
        }

        /// <summary>
        /// Single-axis form of SetYScale, using the same saved dictionaries for the current level.
        /// It neither recalculates divisions nor redraws, so the caller must do both.
        /// </summary>
        private void SetYScale(int count, GraphPane pane)
        {
            Dictionary<int, double> yMin = (Dictionary<int, double>)objXZoomDetails.yMin[xZoomLevel];
            Dictionary<int, double> yMax = (Dictionary<int, double>)objXZoomDetails.yMax[xZoomLevel];

            pane.YAxisList[count].Scale.Min = yMin[count];
            pane.YAxisList[count].Scale.Max = yMax[count];
            pane.YAxisList[count].Scale.BaseTic = pane.YAxisList[count].Scale.Min;
        }

        /// <summary>
        /// Discards all panes and rebuilds them from serializableObject.chartList. It does nothing
        /// while the form is closing. Styling and graph objects on the old panes are lost, so
        /// callers re-apply them afterwards.
        /// </summary>
        private void DrawChart()
        {
            if (isClosing)
            {
                return;
            }

            lightGraph1.MasterPane.PaneList.Clear();
            AddChart(serializableObject.chartList);
            lightGraph1.AxisChange();
            lightGraph1.Invalidate();
        }

        /// <summary>
        /// Recomputes the scroll boundaries and positions the horizontal scroll bar on the segment
        /// that contains the chart's end date. It then derives the two-segment window indices used
        /// for loading data.
        /// </summary>
        private void CorrectScrollBarPosition()
        {
            if (!hiDataChartFlags.isOpenPackage)
            {
                // The running worker is asked to cancel and given 250 ms before the restart.
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                    Thread.Sleep(250);
                }

                // The UI thread is blocked here. It polls every 250 ms until the worker stops or
                // sets isThreadFinished, and sorts scrollInfo when the flag is seen.
                backgroundWorker1.RunWorkerAsync();

                while (backgroundWorker1.IsBusy)
                {
                    Thread.Sleep(250);
                    if (isThreadFinished)
                    {
                        scrollInfo.Sort();
                        break;
                    }
                }
                // With n boundaries, the bar's range is 1 to n - 2, because each position needs
                // one boundary before and one after it.
                scrollBarMax = scrollInfo.Count - 2;
            }
            else
            {
                ScrollBarMinMaxChartPackage();
            }

            radHorizScrollBar.Maximum = scrollBarMax;
            radHorizScrollBar.Minimum = 1;
            radHorizScrollBar.LargeChange = 1;
            radHorizScrollBar.RootElement.NotifyParentOnMouseInput = true;

            // radUnit is the track width per scroll position once two button-sized squares (height
            // by height) are removed. For example, width 400, height 20 and maximum 9 give (400 -
            // 40) / 10 = 36. It is at least 1.
            radUnit = ((radHorizScrollBar.Width - radHorizScrollBar.Height * 2) / (radHorizScrollBar.Maximum + 1));
            if (radUnit <= 0)
            {
                radUnit = 1;
            }

            // Scans from the newest boundary down to index 1 and stops at the first boundary not
            // later than the chart end date, then clamps that index to the bar's range. If no
            // boundary matches, scrollCount keeps its previous value.
            for (int i = scrollInfo.Count - 1; i > 0; i--)
            {
                if (ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate) >= scrollInfo[i])
                {
                    if (i > radHorizScrollBar.Maximum)
                    {
                        radHorizScrollBar.Value = radHorizScrollBar.Maximum;
                        scrollCount = radHorizScrollBar.Maximum;
                        break;
                    }
                    if (i < radHorizScrollBar.Minimum)
                    {
                        radHorizScrollBar.Value = radHorizScrollBar.Minimum;
                        scrollCount = radHorizScrollBar.Minimum;
                        break;
                    }
                    radHorizScrollBar.Value = i;
                    scrollCount = i;
                    break;
                }
            }

            // The window spans two segments ending one boundary after the bar position. For
            // example, scrollCount 5 gives end 6 and start 4.
            scrollInfoEndIndex = scrollCount + 1;
            scrollInfoStartIndex = scrollInfoEndIndex - 2;

            // The window is shifted to fit inside the list at either end. With two or fewer
            // boundaries it is reduced to indices 0 and 1.
            if (scrollInfoStartIndex < 0)
            {
                scrollInfoStartIndex = 0;
                scrollInfoEndIndex = scrollInfoStartIndex + 2;
            }

            if (scrollInfoEndIndex > scrollInfo.Count - 1)
            {
                scrollInfoEndIndex = scrollInfo.Count - 1;
                scrollInfoStartIndex = scrollInfoEndIndex - 2;
            }

            if (scrollInfo.Count <= 2)
            {
                scrollInfoStartIndex = 0;
                scrollInfoEndIndex = 1;
            }
        }

        /// <summary>
        /// Empties the zoom-history lists and sets them to null, and resets xZoomLevel to 0. A null
        /// ZoomLevel is the test that ZoomOutAll and ZoomOutInStages use for "no history".
        /// </summary>
        private void ClearZoomStack()
        {
            if (objXZoomDetails.ZoomLevel != null)
            {
                objXZoomDetails.ZoomLevel.Clear();
                objXZoomDetails.ZoomLevel = null;
                objXZoomDetails.NoOfPoints.Clear();
                objXZoomDetails.NoOfPoints = null;
                objXZoomDetails.IsScrolledAfterZoom = false;
                objXZoomDetails.xMin.Clear();
                objXZoomDetails.xMin = null;
                objXZoomDetails.xMax.Clear();
                objXZoomDetails.xMax = null;
                xZoomLevel = 0;
                objXZoomDetails.HZoomEnabled.Clear();
                objXZoomDetails.HZoomEnabled = null;
                objXZoomDetails.VZoomEnabled.Clear();
                objXZoomDetails.VZoomEnabled = null;
            }
        }

        #endregion

        #region Visibility Settings

        /// <summary>
        /// Makes one trace visible. A MaxMin trace is drawn as tagged poly objects, so those
        /// objects are shown. Any other trace shows its curve at the row index plus the helper's
        /// offset.
        /// </summary>
        private void ShowTrace(int curveIndex)
        {
            int maxMinTraceIndex = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(curveIndex, serializableObject.dataTableTraceList);
            FilterType filter = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[curveIndex][18]);
            if (filter == FilterType.MaxMin)
            {
                ShowHideMaxMinPolyObject(curveIndex, true);
            }
            else
            {
                // The curve is touched only when the pane has curves, so a trace can be shown
                // before any curves have been added.
                if (lightGraph1.MasterPane.PaneList[0].CurveList.Count > 0)
                {
                    lightGraph1.MasterPane.PaneList[0].CurveList[curveIndex + maxMinTraceIndex].IsVisible = true;
                }
            }

            lightGraph1.Invalidate();
        }

        /// <summary>
        /// Shows or hides the poly objects of one MaxMin trace. It matches them by a Tag key built
        /// from the trace's file header, its column 5 and 6 values, and a daylight-saving flag.
        /// </summary>
        private void ShowHideMaxMinPolyObject(int curveIndex, bool isShow)
        {
            var pane = lightGraph1.MasterPane.PaneList[0];
            PointPairListWithHeader ppl = (PointPairListWithHeader)chartTraceInfo.arChartList[curveIndex];
            DataFileHeader dataFileHeader = ppl.dataFileHeader;
            string path = string.Empty;
            FileHeaderManager fileHeaderManager = null;
            bool isDS = false;

            if (!hiDataChartFlags.isOpenPackage)
            {
                path = serializableObject.dataTableTraceList.Rows[curveIndex][6].ToString();
                fileHeaderManager = new FileHeaderManager(path);
                if (fileHeaderManager.FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    CsvAnalogFileParser ccsvAnalogFileParser = new CsvAnalogFileParser();
                    ccsvAnalogFileParser.ReadFileHeader(path);
                    foreach (string key in ccsvAnalogFileParser.ChannelStatus.Keys)
                    {
                        if (key == serializableObject.dataTableTraceList.Rows[curveIndex][5].ToString())
                        { break; }
                    }
                }

                // The daylight-saving flag is always false for CSV channel files and otherwise
                // comes from the trace's header. This keeps the key in step with how those objects
                // were tagged.
                isDS = fileHeaderManager.FileType != ArchivedFileTypes.CsvChannelDataFile
                    ? dataFileHeader.IsDaylightSavingFile : false;
            }

            if (hiDataChartFlags.isOpenPackage)
            {
                isDS = dataFileHeader.IsDaylightSavingFile;
            }

            // There is no comma between the daylight-saving flag and the column 6 value, so the
            // key ends with the flag joined directly to that value.
            string tag = "MaxMin," + dataFileHeader.InstrumentSerialNumber + "," +
                         dataFileHeader.InstrumentTag + "," + dataFileHeader.ProcessGroupName + "," +
                         serializableObject.dataTableTraceList.Rows[curveIndex][5] + "," + isDS + serializableObject.dataTableTraceList.Rows[curveIndex][6];

            // The header reader is closed once the key has been built, before the graph objects
            // are scanned.
            if (fileHeaderManager != null)
            {
                fileHeaderManager.CloseFiles();
            }

            foreach (GraphObj graphObj in pane.GraphObjList)
            {
                if (graphObj.GetType() == typeof(PolyObj) && graphObj.Tag != null)
                {
                    if (graphObj.Tag.ToString() == tag)
                    {
                        graphObj.IsVisible = isShow;
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of ShowTrace. It has no curve-count guard, so the pane must already hold the
        /// curve at the offset index.
        /// </summary>
        private void HideTrace(int curveIndex)
        {
            int maxMinTraceIndex = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(curveIndex, serializableObject.dataTableTraceList);
            FilterType filter = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[curveIndex][18]);
            if (filter == FilterType.MaxMin)
            {
                ShowHideMaxMinPolyObject(curveIndex, false);
            }
            else
            {
                lightGraph1.MasterPane.PaneList[0].CurveList[curveIndex + maxMinTraceIndex].IsVisible = false;
            }

            lightGraph1.Invalidate();
        }

        #endregion

        /// <summary>
        /// Applies the scale selection to the first pane and repaints.
        /// </summary>
        private void ScaleSelect()
        {
            var pane = lightGraph1.MasterPane.PaneList[0];
            ScaleSelect(pane);
            lightGraph1.Invalidate();
        }

        #endregion
    }
}
