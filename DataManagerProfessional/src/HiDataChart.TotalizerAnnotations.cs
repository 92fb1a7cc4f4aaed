/*
 * Sets the grid spacing of the time axis and the extra Y axes, fills the process-group list for
 * the chosen totalizer instrument, flashes value indicators on a timer, and shows or hides
 * totalizer log annotations. The zoom handler ties most of this together. It rebuilds the graph
 * objects and decides whether the zoom went too far. It calls SetChartDivisions and
 * FormatXAxisTitle for the new range. While a zoom mode is on, it stores scroll points, removes
 * repeated entries from scrollInfo and calls ReCorrectScrollBarPosition before and after
 * rendering. The methods share form state: scrollInfo with scrollInfoStartIndex and
 * scrollInfoEndIndex, the chart settings, chartTraceInfo.arChartList and flags such as
 * isOpenPackage, isFromBatch and isTotalizerLog.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Data;
using LightGraph;
using ZedGraph;
using System.Media;
using System.Globalization;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Microsoft.VisualBasic;
using System.Collections.Generic;

using DataManagerProfessional.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional
{
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// Internal chart for DataManager
    /// </summary>
    /// <remarks>
    /// </remarks>
    /// -----------------------------------------------------------------------------
    public partial class HiDataChart : Form
    {
        #region Methods

        #region Chart Attribute Manipulation Method

        #region Chart divisions
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Set chart divisions
        /// </summary>
        /// <param name="pane"></param>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void SetChartDivisions(GraphPane pane)
        {
            // The settings are loaded on first use, so this method can run before anything else
            // has read them.
            if (chartSettingsUIInfo.chartSettings == null)
            {
                // Every later line reads chartSettingsUIInfo.chartSettings, so it must be loaded
                // here before any use.
                DeserializeChartSettings();
            }

            #region Restore Color on Totalizer DataRadGrid DataBinding
            // After a scroll or a package reload, each trace colour is copied back from column 11
            // of the matching trace-list row. Row i feeds TraceColorCollection[i], so both must
            // keep the same order and the collection must have at least as many entries as the
            // table has rows.
            if (hiDataChartFlags.isScrollEvent || hiDataChartFlags.isOpenPackage)
            {
                for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
                {
                    // The stored cell is converted to an integer colour value, so a non-numeric or
                    // empty cell makes Convert throw here.
                    chartSettingsUIInfo.chartSettings.TraceColorCollection[i].traceColor = Convert.ToInt32(serializableObject.dataTableTraceList.Rows[i][11]);
                }
            }
            #endregion

            // Division counts come from the chart settings; minorDiv is replaced by the Y-axis
            // value further down before it is used for the Y axes.
            double xDiv = chartSettingsUIInfo.chartSettings.MajorDivision;
            double minorDiv = chartSettingsUIInfo.chartSettings.MinorDivision;

            // A major division count of zero would make the step computed below infinite, so the
            // current grid is left unchanged instead.
            if (xDiv == 0)
            {
                return;
            }

            //Calculate X range
            double xMax = pane.XAxis.Scale.Max;
            double xMin = pane.XAxis.Scale.Min;
            // xRange is not used for the X axis; it is reused below to hold each Y axis range.
            double xRange = xMax - xMin;

            // Both grids are drawn, and the minor grid gets DashOff 0 so it is drawn as a solid
            // line.
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.MinorGrid.IsVisible = true;
            pane.XAxis.MinorGrid.DashOff = 0f;

            // The major step below is counted in milliseconds and the minor step in seconds, which
            // is why the minor step divides by 1000.
            pane.XAxis.Scale.MajorUnit = DateUnit.Millisecond;
            pane.XAxis.Scale.MinorUnit = DateUnit.Second;

            // The axis limits are XDate values, so they are turned into DateTime to measure the
            // visible span in milliseconds.
            DateTime startdatetime = XDate.XLDateToDateTime(pane.XAxis.Scale.Min);
            DateTime enddatetime = XDate.XLDateToDateTime(pane.XAxis.Scale.Max);
            TimeSpan interval = enddatetime - startdatetime;
            double totalInterval = interval.TotalMilliseconds;

            // Worked example: a visible span of 10 minutes is 600000 ms; with MajorDivision 10 the
            // major step is 60000 ms, one gridline per minute.
            pane.XAxis.Scale.MajorStep = (totalInterval / chartSettingsUIInfo.chartSettings.MajorDivision);
            // Continuing the example: 60000 / 1000 = 60 seconds per major step, and with
            // MinorDivision 5 the minor step is 12 seconds.
            pane.XAxis.Scale.MinorStep = (pane.XAxis.Scale.MajorStep / 1000) / chartSettingsUIInfo.chartSettings.MinorDivision;


            // Chart type 1 stops after the X axis, so only other chart types reach the Y-axis
            // loop.
            if (chartDetailsInfo.selectedChartType == 1)
            {
                // Totalizer chart does not have Y axis divisions
                return;
            }

            // Only panes with more than one Y axis are changed, and the loop starts at index 1, so
            // the axis at index 0 keeps its own scale steps.
            if (pane.YAxisList.Count > 1)
            {
                // The minor count for Y comes from its own setting; a zero here gives an infinite
                // minor step, because only the X major count is guarded.
                minorDiv = chartSettingsUIInfo.chartSettings.MinorDivisionsYAxis;
                // Each extra Y axis is divided on its own current range, so axes with different
                // units still get the same number of gridlines.
                for (int i = 1; i < pane.YAxisList.Count; i++)
                {
                    //Calculate Y range
                    xRange = pane.YAxisList[i].Scale.Max - pane.YAxisList[i].Scale.Min;
                    // Example: a range of 0 to 100 with 10 major divisions gives a major step of
                    // 10.
                    xDiv = chartSettingsUIInfo.chartSettings.MajorDivisionsYAxis;
                    // MajorDivisionsYAxis is not checked, so a value of zero here gives an
                    // infinite step.
                    pane.YAxisList[i].Scale.MajorStep = xRange / xDiv;

                    // The major grid is drawn, with DashOff 0 so the lines are solid.
                    pane.YAxisList[i].MajorGrid.IsVisible = true;
                    pane.YAxisList[i].MajorGrid.DashOff = 0f;

                    // With the example major step of 10 and 5 minor divisions, the minor step
                    // becomes 2.
                    double majorStep = pane.YAxisList[i].Scale.MajorStep;
                    pane.YAxisList[i].Scale.MinorStep = majorStep / minorDiv;

                    // The minor grid is also drawn, with DashOff 0 so its lines are solid.
                    pane.YAxisList[i].MinorGrid.IsVisible = true;
                    pane.YAxisList[i].MinorGrid.DashOff = 0f;

                    // BaseTic is set to the axis minimum, so the first tick lies on the bottom
                    // edge and the gridlines split the range into exactly the set number of parts.
                    pane.YAxisList[i].Scale.BaseTic = pane.YAxisList[i].Scale.Min;
                    // The zero line is turned off so it does not add an extra line that is not one
                    // of the set divisions.
                    pane.YAxisList[i].MajorGrid.IsZeroLine = false;
                }
            }
        }
        #endregion

        #region comboBoxInstrumentTotalizer_SelectedIndexChanged

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// ComboBoxInstrumentTotalizer index change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void comboBoxInstrumentTotalizer_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing or resetting the combo box raises this event with index -1, and every step
            // below indexes Items with the selection.
            if (comboBoxInstrumentTotalizer.SelectedIndex == -1)
                return;

            // strInstrumentTotalizer holds the selected instrument name for use elsewhere in the
            // form; other code reads it.
            if (comboBoxInstrumentTotalizer.Items.Count > 0)
            {
                // A single quote is doubled so the name can sit inside a quoted string literal.
                if (comboBoxInstrumentTotalizer.Items[comboBoxInstrumentTotalizer.SelectedIndex].ToString().Contains("'") && comboBoxInstrumentTotalizer.SelectedIndex != -1)
                {
                    // The raw item text is read first and then has its quotes doubled.
                    strInstrumentTotalizer = comboBoxInstrumentTotalizer.Items[comboBoxInstrumentTotalizer.SelectedIndex].ToString();
                    // Example: the name Tank's A becomes Tank''s A.
                    strInstrumentTotalizer = strInstrumentTotalizer.Replace("'", "''");
                }
                else
                {
                    // Names without a quote are stored unchanged.
                    strInstrumentTotalizer = comboBoxInstrumentTotalizer.Items[comboBoxInstrumentTotalizer.SelectedIndex].ToString();
                }
            }

            // hashInstrument maps each instrument item to a comma-separated list of its process
            // groups.
            if (comboBoxInstrumentTotalizer != null)
            {
                // The key is the combo box item object itself, so it must be the same object that
                // was used to fill the hashtable.
                string namelist = hashInstrument[comboBoxInstrumentTotalizer.Items[comboBoxInstrumentTotalizer.SelectedIndex]].ToString();
                // Split always returns at least one element, even for an empty string, so the
                // group list below is never left empty.
                string[] n = namelist.Split(',');
                // The old groups are removed so only the groups of the newly chosen instrument
                // remain.
                cmbTotalizerProcessGroup.Items.Clear();

                for (int i = 0; i < n.Length; i++)
                {
                    // Each part is added as it stands, so text such as "A, B" yields " B" with a
                    // leading space.
                    cmbTotalizerProcessGroup.Items.Add(n[i]);
                }
                // Since the list always has at least one entry, index 0 is valid and the first
                // group is selected whenever the instrument changes.
                cmbTotalizerProcessGroup.SelectedIndex = 0;
            }
        }

        #endregion

        #region timer1_Tick

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Show hide value indicator.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Flipping isMin on each tick alternates the indicator state, so the indicators change
            // on every timer interval.
            isMin = !isMin;
            //Variable to identify channel selected number for channel selection dialog (Reports)
            int iChannelIdentifier = 1;
            // Chart and channel counters are 1-based, so each list access subtracts one.
            for (int masterpanecount = 1; masterpanecount <= chartTraceInfo.arChartList.Count; masterpanecount++)
            {
                //Variable passed separately for report type channel selection dialog
                int iArrayLoop = 0;
                // Each entry of arChartList is cast to PointPairListWithHeader, so the list must
                // hold only that type.
                PointPairListWithHeader ppWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[masterpanecount - 1];
                DataFileHeader dataFileHeader = ppWithHeader.dataFileHeader;
                // Walks every channel header of this chart's data file.
                for (int channelcount = 1; channelcount <= ppWithHeader.dataFileHeader.ChannelHeaderData.Length; channelcount++)
                {
                    // For CSV channel files only the selected channels get an indicator. Example:
                    // a CSV chart with channels 1 and 3 selected passes (1, 1, 0) and (2, 3, 1) as
                    // identifier, channel and array position.
                    if (dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        if (ppWithHeader.dataFileHeader.ChannelHeaderData[channelcount - 1].ChannelSelected)
                        {
                            // The selected-channel position iArrayLoop is passed alongside the
                            // 1-based channel number, since the two differ once a channel is
                            // skipped.
                            ShowHideValueIndicatorText(iChannelIdentifier, channelcount, ppWithHeader, iArrayLoop);
                            // iArrayLoop and iChannelIdentifier advance only for selected CSV
                            // channels.
                            iArrayLoop++;
                            iChannelIdentifier++;
                        }
                    }
                    else
                    {
                        // For other file types every channel is shown, and iArrayLoop is passed as
                        // 0 for each of them.
                        ShowHideValueIndicatorText(iChannelIdentifier, channelcount, ppWithHeader, iArrayLoop);
                        // The shared identifier still advances, so numbering continues from the
                        // previous chart.
                        iChannelIdentifier++;
                    }
                }
            }
        }

        #endregion

        #region FormatXAxisTitle

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Match X axis title font size to the scale and build the time/date format
        /// </summary>
        /// <param name="pane">GraphPane of the chart</param>
        /// <returns>Format string for the X axis scale</returns>
        /// -----------------------------------------------------------------------------
        private static string FormatXAxisTitle(GraphPane pane)
        {
            // The title font follows the scale font size, so title and tick labels stay the same
            // size after any rescaling.
            pane.XAxis.Title.FontSpec.Size = pane.XAxis.Scale.FontSpec.Size;
            // The date part follows the current culture; for example a culture whose pattern is
            // M/d/yyyy yields "HH:mm:ss\nM/d/yyyy", with the time on the first label line and the
            // date on the second.
            string shortDatePattern = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            return "HH:mm:ss\n" + shortDatePattern;
        }

        #endregion

        #region zedGraphControl1_ZoomEvent

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Determines state of time ranges after zoom action & syncs with scrollbar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="oldState"></param>
        /// <param name="newState"></param>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void zedGraphControl1_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            try
            {
                // Before zooming, the start date of the current scroll window is kept in
                // dateTimeForZoomIn. This is done only for a non-package, non-quick-view chart
                // with a valid start index.
                if (scrollInfo.Count > 0 && !hiDataChartFlags.isOpenPackage && !IsQuickView && scrollInfoStartIndex >= 0)
                {
                    // scrollInfoStartIndex must be within scrollInfo here; the check before it
                    // only guards the lower bound.
                    dateTimeForZoomIn = scrollInfo[scrollInfoStartIndex];

                    // Marks that the window starts at the first scroll entry.
                    if (scrollInfoStartIndex == 0)
                    {
                        isStartDateNeededtoAdd = true;
                    }

                    // Marks that the window ends at the last scroll entry.
                    if (scrollInfoEndIndex == scrollInfo.Count - 1)
                    {
                        isEndDateNeededtoAdd = true;
                    }
                }

                // Zooms that arrive while data points are still loading are cancelled in the else
                // branch below instead of being processed.
                if (!loadingDataPoints)
                {
                    // isNeedZoomOut starts false for each zoom and is set below if the new range
                    // turns out to be too narrow.
                    isNeedZoomOut = false;
                    // Chart buttons, the scroll bar, add-trace and edit are disabled while the
                    // zoom is processed; the same controls are enabled again at the end or in the
                    // catch block.
                    EnableChartOperationButtons(false);
                    toolStripProgressBar.Visible = true;
                    radHorizScrollBar.Enabled = false;
                    toolStripButtonAddTrace.Enabled = false;
                    editChartToolStripMenuItem1.Enabled = false;

                    toolStripStatusLabelStatusMessage.Visible = false;
                    // Only the first pane of the master pane is handled.
                    GraphPane pane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
                    GraphObjList drawingObjectList = new GraphObjList();
                    // At zoom level 0 the whole object list is cleared below, so drawn shapes
                    // (PolyObj) and the text tagged "Application Chart Signature" are kept aside
                    // first and put back afterwards.
                    if (xZoomLevel == 0 && pane.GraphObjList.Count > 0)
                    {
                        foreach (GraphObj graphObj in pane.GraphObjList)
                        {
                            if (graphObj is PolyObj)
                            {
                                drawingObjectList.Add(graphObj);
                            }
                            else if (graphObj is TextObj)
                            {
                                // Tag is of type object, so this compares references with the
                                // string literal rather than comparing text.
                                if (graphObj.Tag == "Application Chart Signature")
                                {
                                    drawingObjectList.Add(graphObj);
                                }
                            }
                        }
                    }
                    // Level 0 rebuilds the objects from an empty list; deeper levels keep the list
                    // and remove only the alarm log image objects before the rebuild.
                    if (xZoomLevel == 0)
                    {
                        // isZoomEvent is true only while ResetGraphObjListSettings and
                        // RestoreChartGraphObjectsAfterScroll run, and is set back to false right
                        // after.
                        isZoomEvent = true;
                        pane.GraphObjList.Clear();
                        ResetGraphObjListSettings();
                        RestoreChartGraphObjectsAfterScroll();
                        isZoomEvent = false;
                        // The kept shapes and signature are added back after the rebuild, so they
                        // are drawn on top of the restored objects.
                        if (drawingObjectList.Count > 0)
                        {
                            foreach (GraphObj graphObj in drawingObjectList)
                            {
                                if (graphObj is PolyObj)
                                {
                                    pane.GraphObjList.Add(graphObj);
                                }
                                else if (graphObj is TextObj)
                                {
                                    if (graphObj.Tag == "Application Chart Signature")
                                    {
                                        pane.GraphObjList.Add(graphObj);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The same isZoomEvent bracket is used on the path for deeper zoom levels.
                        isZoomEvent = true;
                        if (chartAnnotation != null)
                        {
                            // Only ImageObj entries of the alarm log list are removed from the
                            // pane; other alarm annotations stay in place.
                            if (chartAnnotation.ChartAnnotationsInfo.alarmLogAnnotationList != null)
                            {
                                foreach (var objAnnotation in chartAnnotation.ChartAnnotationsInfo.alarmLogAnnotationList)
                                {
                                    if (objAnnotation.GetType() == typeof(ImageObj))
                                    {
                                        var objImage = (ImageObj)objAnnotation;
                                        pane.GraphObjList.Remove(objImage);
                                    }
                                }
                            }
                        }
                        ResetGraphObjListSettings();
                        RestoreChartGraphObjectsAfterScroll();
                        isZoomEvent = false;
                    }

                    // The visible time span after the zoom, in milliseconds, is compared with the
                    // slowest sample rate below.
                    DateTime startTime = XDate.XLDateToDateTime(pane.XAxis.Scale.Min);
                    DateTime endTime = XDate.XLDateToDateTime(pane.XAxis.Scale.Max);
                    TimeSpan timeDiff = endTime - startTime;
                    double timeDifference = timeDiff.TotalMilliseconds;

                    // False when no trace has 240 points inside the new X range, or when
                    // arChartList is empty.
                    bool pointPairInRange = FindMaxPointPairInRange(pane);

                    // Example: with a slowest sample rate of 1000 ms, zooming to an 800 ms span
                    // marks the zoom for undoing, because it would be narrower than one sample.
                    // This applies only while horizontal zoom is on.
                    if ((timeDifference <= chartDetailsInfo.slowestSampleRate) || (!pointPairInRange))
                    {
                        if (((LightGraph.LightGraphControl)lightGraph1).IsEnableHZoom)
                        {
                            isNeedZoomOut = true;
                        }
                    }

                    // Both Y limits are rounded to six decimals before comparing, so nearly equal
                    // limits count as a flat range.
                    double yMin = pane.YAxis.Scale.Min;
                    double yMax = pane.YAxis.Scale.Max;
                    const string fmt = "f6";
                    // Example: 1.0000001 and 1.0000003 both round to 1.000000, so the difference
                    // is zero and the vertical zoom is undone. Parse and ToString both use the
                    // current culture, so the round trip keeps the value.
                    yMin = Double.Parse(yMin.ToString(fmt));
                    yMax = Double.Parse(yMax.ToString(fmt));
                    if (yMax - yMin == 0)
                    {
                        if (((LightGraph.LightGraphControl)lightGraph1).IsEnableVZoom)
                        {
                            isNeedZoomOut = true;
                        }
                    }
                    // The grid spacing is recomputed for the new axis limits.
                    SetChartDivisions(pane);

                    // This block runs only while a zoom mode is on and the back-to-chart button is
                    // disabled, outside batch mode. Zoom is switched off first and turned back on
                    // further down from the toolbar toggles.
                    if (lightGraph1.IsEnableHZoom || lightGraph1.IsEnableVZoom)
                    {
                        if (!hiDataChartFlags.isFromBatch && 
                            (toolStripButtonBackToChart.Enabled == false))
                        {
                            lightGraph1.IsEnableHZoom = false;
                            lightGraph1.IsEnableVZoom = false;

                            // The zoom state is stored before the scroll bar and scroll points are
                            // updated.
                            StoreZoomState(sender);

                            // Quick view uses the general scroll-bar correction; otherwise the
                            // zoom-in variant is used. Scroll points are not stored when a package
                            // is open.
                            if (IsQuickView)
                            {
                                CorrectScrollBarPosition();
                                StoringScrollPointsInMemory(xZoomLevel, scrollInfo);
                            }
                            else
                            {
                                CorrectScrollBarPositionForZoomInEvent();
                                if (!hiDataChartFlags.isOpenPackage)
                                {
                                    StoringScrollPointsInMemory(xZoomLevel, scrollInfo);
                                }
                            }

                            // Adjacent repeated dates are removed before the scroll bar range is
                            // rebuilt, because the bar maximum is derived from scrollInfo.Count.
                            RemoveDuplicateEntriesScrollInfo();
                            // The scroll bar is placed once before RenderGraph and once after it.
                            ReCorrectScrollBarPosition();

                            RenderGraph();

                            ReCorrectScrollBarPosition();

                            // The scroll bar value is stepped back by one whenever it is above 1,
                            // which is the bar's minimum.
                            if (((RadScrollBar)radHorizScrollBar).Value > 1)
                            {
                                ((RadScrollBar)radHorizScrollBar).Value -= 1;
                                radHorizScrollBar.Refresh();
                            }

                        }
                    }

                    // The axis gets a two-line time-and-date format after each zoom.
                    string format = FormatXAxisTitle(pane);
                    pane.XAxis.Scale.Format = format;

                    // Cursors keep their screen X position and are redrawn against the new scale;
                    // cursor 1 is moved in both single- and dual-cursor modes.
                    if (toolStripButtonShowCursor.Checked || toolStripButtonShowDualCursor.Checked)
                    {
                        chartCursors.MoveCursorIndicators(pane, chartCursors.Cursor1.Location.X, 1);
                    }
                    if (toolStripButtonShowDualCursor.Checked)
                    {
                        chartCursors.MoveCursorIndicators(pane, chartCursors.Cursor2.Location.X, 2);
                    }

                    // Tabular data is refreshed for the new range before the chart repaints.
                    UpdateTabularData();
                    lightGraph1.Invalidate();

                    EnableChartOperationButtons(true);
                    toolStripProgressBar.Visible = false;
                    radHorizScrollBar.Enabled = true;

                    // Add-trace stays off for an opened package; batch and quick-view charts also
                    // disable edit and add-trace after the general re-enable.
                    if (!hiDataChartFlags.isOpenPackage)
                    {
                        toolStripButtonAddTrace.Enabled = true;
                    }

                    editChartToolStripMenuItem1.Enabled = true;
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

                    // Zoom modes switched off above are switched back on from the toolbar toggles,
                    // so the user's chosen zoom mode survives the handler.
                    if (toolStripButtonZoomX.Checked)
                    {
                        lightGraph1.IsEnableHZoom = true;
                    }
                    if (toolStripButtonZoomY.Checked)
                    {
                        lightGraph1.IsEnableVZoom = true;
                    }
                    if (toolStripButtonZoomXY.Checked)
                    {
                        lightGraph1.IsEnableHZoom = true;
                        lightGraph1.IsEnableVZoom = true;
                    }



                    // A zoom judged too narrow or flat is undone through CancelChartOperation. The
                    // point-value display is noted first and switched back on afterwards if it was
                    // on.
                    if (isNeedZoomOut)
                    {
                        bool isPointValueShowOn = false;
                        isPointValueShowOn = isShowPointValues;
                        CancelChartOperation();
                        if (isPointValueShowOn)
                        {
                            isShowPointValues = true;
                            lightGraph1.IsShowPointValues = isShowPointValues;
                        }
                    }
                    // moveCursor is set only after a zoom that was fully processed.
                    moveCursor = true;
                }
                else
                {
                    // While data points are loading, every chart operation is cancelled and all
                    // three zoom buttons are unchecked.
                    hiDataChartHelper.CancelAllChartOperations(lightGraph1);
                    toolStripButtonZoomX.Checked = false;
                    toolStripButtonZoomY.Checked = false;
                    toolStripButtonZoomXY.Checked = false;
                }
            }
            catch (Exception ex)
            {
                // The controls turned off for the zoom are given back, as at the end of a zoom.
                Utility.ErrorMessageBox(ex.Message);
                EnableChartOperationButtons(true);
                toolStripProgressBar.Visible = false;
                radHorizScrollBar.Enabled = true;
                // Add-trace and edit follow the same rules as after a successful zoom: off for
                // packages, batch runs and quick view, as applicable.
                toolStripButtonAddTrace.Enabled = !hiDataChartFlags.isOpenPackage && !hiDataChartFlags.isFromBatch && !isQuickView;
                editChartToolStripMenuItem1.Enabled = !hiDataChartFlags.isFromBatch && !isQuickView;
            }
        }
        #endregion

        #region ReCorrectScrollBarPosition
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Recorrect position of horizontal scroll bar after zoom operation on chart
        /// </summary>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void ReCorrectScrollBarPosition()
        {
            // Scroll positions run from 1 to Count - 2, so each position has an entry before and
            // after it in scrollInfo.
            scrollBarMax = scrollInfo.Count - 2;
            ((RadScrollBar)radHorizScrollBar).Maximum = scrollBarMax;
            ((RadScrollBar)radHorizScrollBar).Minimum = 1;
            ((RadScrollBar)radHorizScrollBar).LargeChange = 1;
            ((RadElement)radHorizScrollBar.RootElement).NotifyParentOnMouseInput = true;

            // The scroll bar width minus twice its height is split into Maximum + 1 units.
            // Example: width 400, height 17, Maximum 9 gives (400 - 34) / 10 = 36 with integer
            // division.
            radUnit = (((Control)radHorizScrollBar).Width - (((Control)radHorizScrollBar).Height * 2)) / (((RadScrollBar)radHorizScrollBar).Maximum + 1);
            // A short or crowded bar can give zero or less, so the unit is kept at least 1.
            if (radUnit <= 0)
            {
                radUnit = 1;
            }

            // Searches from the last entry down to index 1 for the latest scroll date not after
            // the chart end date, and puts the bar there. If none matches, scrollCount keeps its
            // earlier value.
            for (int i = scrollInfo.Count - 1; i > 0; i--)
            {
                if (XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate) >= scrollInfo[i])
                {
                    // Index Count - 1 exceeds Maximum (Count - 2), so a match on the last entry is
                    // clamped to Maximum.
                    if (i > ((RadScrollBar)radHorizScrollBar).Maximum)
                    {
                        ((RadScrollBar)radHorizScrollBar).Value = ((RadScrollBar)radHorizScrollBar).Maximum;
                        scrollCount = ((RadScrollBar)radHorizScrollBar).Maximum;
                        break;
                    }
                    else if (i < ((RadScrollBar)radHorizScrollBar).Minimum)
                    {
                        ((RadScrollBar)radHorizScrollBar).Value = ((RadScrollBar)radHorizScrollBar).Minimum;
                        scrollCount = ((RadScrollBar)radHorizScrollBar).Minimum;
                        break;
                    }

                    ((RadScrollBar)radHorizScrollBar).Value = i;
                    scrollCount = i;
                    break;
                }
            }

            // Example: Count 10 with the chart ending on scrollInfo[9] clamps scrollCount to 8,
            // giving an end index of 9 and a start index of 7.
            scrollInfoEndIndex = scrollCount + 1;
            scrollInfoStartIndex = scrollInfoEndIndex - 2;
            // The window always spans two steps, so a clamp on one end moves the other end with
            // it.
            if (scrollInfoStartIndex < 0)
            {
                scrollInfoStartIndex = 0;
                scrollInfoEndIndex = scrollInfoStartIndex + 2;
            }
            if (scrollInfoEndIndex > (scrollInfo.Count - 1))
            {
                scrollInfoEndIndex = scrollInfo.Count - 1;
                scrollInfoStartIndex = scrollInfoEndIndex - 2;
            }
            // With two entries or fewer, the window is simply the first two entries, and any
            // earlier clamps are overridden.
            if (scrollInfo.Count <= 2)
            {
                scrollInfoStartIndex = 0;
                scrollInfoEndIndex = 1;
            }

            radHorizScrollBar.Refresh();
        }

        #endregion

        #region RemoveDuplicateEntriesScrollInfo
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Removing duplicate scollInfo points from memory
        /// </summary>
        /// -----------------------------------------------------------------------------
        private void RemoveDuplicateEntriesScrollInfo()
        {
            // Walks backward so that removing an entry never shifts one that is still to be
            // checked. Only adjacent equal dates are removed; for example [a, a, a, b] becomes [a,
            // b].
            for (int i = scrollInfo.Count - 1; i > 0; i--)
            {
                DateTime currentDate = scrollInfo[i];
                DateTime previousDate = scrollInfo[i - 1];
                if (currentDate == previousDate)
                {
                    scrollInfo.RemoveAt(i);
                }
            }
        }
        #endregion


        #region FindMaxPointPairInRange
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Find out whether a trace has at least 240 point pairs within the visible X range
        /// </summary>
        /// <param name="pane">GraphPane of the chart</param>
        /// <returns>true or false</returns>
        /// -----------------------------------------------------------------------------
        private bool FindMaxPointPairInRange(GraphPane pane)
        {
            bool isPointCountReached = false;

            // Checks each chart until one has 240 points inside the visible range; the first
            // success ends both loops.
            for (int chartCount = 0; chartCount < chartTraceInfo.arChartList.Count; chartCount++)
            {
                // While the form is closing, the count is skipped and true is returned, so the
                // zoom handler does not treat the range as too narrow.
                if (isClosing)
                {
                    return true;
                }

                int pointPairListCount = 0;
                PointPairListWithHeader ppWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[chartCount];
                // Only the first list in each chart's pointPairList is counted, so the other
                // traces of a chart do not affect the result.
                for (int pointPair = 0; pointPair < ((System.Collections.Generic.List<PointPair>)ppWithHeader.pointPairList[0]).Count; pointPair++)
                {
                    // Both axis limits count as inside the range.
                    if ((((System.Collections.Generic.List<PointPair>)ppWithHeader.pointPairList[0])[pointPair].X >=
                        pane.XAxis.Scale.Min) &&
                        (((System.Collections.Generic.List<PointPair>)ppWithHeader.pointPairList[0])[pointPair].X <=
                        pane.XAxis.Scale.Max))
                    {
                        pointPairListCount++;
                        // Counting stops at 240, so long traces are not walked to the end once the
                        // threshold is met.
                        if (pointPairListCount >= 240)
                        {
                            isPointCountReached = true;
                            break;
                        }
                    }
                }
                if (isPointCountReached)
                {
                    break;
                }
            }

            return isPointCountReached;
        }
        #endregion

        #region Totalizer Log annotation add remove
        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Totalizer log button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void tsbShowTotalizerLog_Click(object sender, EventArgs e)
        {
            // The menu item is synced to the button's current check state before the toggle logic
            // runs.
            totalizerLogDataToolStripMenuItem.Checked = toolStripButtonShowTotalizerLog.Checked;
            // For an opened package the annotations come from the saved totalizerLogTable rather
            // than from files on disk, and are added only once. After that, clicks only show or
            // hide them.
            if (hiDataChartFlags.isOpenPackage)//when data set is saved and restore from package
            {
                if (!isTotalizerLogAdded)
                {
                    AddTotalizerLogAnnotation(totalizerLogTable);
                    isTotalizerLogAdded = true;
                }
                // isTotalizerLog holds the current visibility. Each click flips it, updates both
                // check marks and swaps the tooltip between the hide and show texts.
                if (!isTotalizerLog)
                {
                    ShowTotalizerLog();
                    totalizerLogDataToolStripMenuItem.Checked = true;
                    toolStripButtonShowTotalizerLog.Checked = true;
                    string toolTipText = LanguageStringManager.GetNlsString("hide_totalizer_log_annotation");
                    toolStripButtonShowTotalizerLog.ToolTipText = toolTipText;
                    isTotalizerLog = true;
                }
                else
                {
                    HideTotalizerLog();
                    totalizerLogDataToolStripMenuItem.Checked = false;
                    toolStripButtonShowTotalizerLog.Checked = false;
                    string toolTipText = LanguageStringManager.GetNlsString("show_totalizer_log_annotation");
                    toolStripButtonShowTotalizerLog.ToolTipText = toolTipText;
                    isTotalizerLog = false;
                }
            }
            else
            {
                // Charts not opened from a package look for totalizer log files on disk instead.
                TotalizerLogAnnotation();
            }
        }

      

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Totalizer log annotation
        /// </summary>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void TotalizerLogAnnotation()
        {
            // The first click while hidden searches for log files and adds annotations. Later
            // clicks while hidden only show the annotations, and clicks while shown hide them.
            if (!isTotalizerLog)
            {
                if (!isTotalizerLogAdded)
                {
                    // With no trace rows there are no paths to search, so the method returns
                    // without changing the tooltip or isTotalizerLog.
                    if (serializableObject.dataTableTraceList.Rows.Count <= 0) return;
                    DataView dtView = serializableObject.dataTableTraceList.DefaultView;
                    DataTable dt = dtView.ToTable();
                    List<string> pathName = new List<string>();
                    List<string> fileNames = new List<string>();
                    bool fileExists = false;
                    // The annotation list is replaced with a new empty one before any directory is
                    // read.
                    chartAnnotation.ChartAnnotationsInfo.totalizerLogAnnotationList = new ArrayList();
                    #region GetDirectoryName

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        bool directoryInList = false;
                        // Column 6 holds a backslash-separated file path for the trace, and column
                        // 14 holds its log type.
                        string strPath = dt.Rows[i][6].ToString();
                        string[] strArray = strPath.Split('\\');
                        string DirectoryName = string.Empty;
                        // For on-disk logs the directory is the file's own folder. Otherwise it is
                        // the folder two levels up with "Totalizer Log\" added. Example:
                        // C:\Data\Run1\trace.csv gives C:\Data\Run1\ or C:\Data\Totalizer Log\.
                        if (Convert.ToInt32(dt.Rows[i][14]) == (int)ChartTraceInfo.LogTypes.OnDisk)
                            for (int j = 0; j < strArray.Length - 1; j++)
                            {
                                DirectoryName += strArray[j] + "\\";
                            }
                        else
                        {
                            for (int j = 0; j < strArray.Length - 2; j++)
                            {
                                DirectoryName += strArray[j] + "\\";
                            }
                            DirectoryName += "Totalizer Log\\";
                        }

                        // Directories that do not exist are skipped, and pathName keeps each
                        // directory from being read twice.
                        if (Directory.Exists(DirectoryName))
                        {
                            if (pathName.Count > 0)
                            {
                                for (int j = 0; j < pathName.Count; j++)
                                {
                                    if (pathName[j] == DirectoryName)
                                    {
                                        directoryInList = true;
                                        break;
                                    }

                                }
                            }
                            if (!directoryInList)
                            {
                                pathName.Add(DirectoryName);
                                DirectoryInfo di = new DirectoryInfo(DirectoryName);
                                if (di.Exists)
                                {
                                    // Only files in the directory itself whose extension starts
                                    // with T are matched.
                                    FileInfo[] fi = di.GetFiles("*.T*", SearchOption.TopDirectoryOnly);
                                    // If a matched file name was already collected from an earlier
                                    // directory, fileExists is set and this directory is not
                                    // annotated.
                                    if (fileNames.Count > 0)
                                    {
                                        foreach (var fname in fi)
                                        {
                                            if (fileNames.Contains(fname.Name))
                                            {
                                                fileExists = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (!fileExists)
                                    {
                                        foreach (var file in fi)
                                        {
                                            fileNames.Add(file.Name);
                                        }
                                        // Annotations are added only when files were found. Once
                                        // any directory adds them, the log counts as added and
                                        // both check marks are set.
                                        if (fi.Length > 0)
                                        {
                                            AddTotalizerLogAnnotation(DirectoryName);
                                            totalizerLogDataToolStripMenuItem.Checked = true;
                                            toolStripButtonShowTotalizerLog.Checked = true;
                                            isTotalizerLogAdded = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    #endregion
                }
                else
                {
                    // Annotations added earlier are just made visible again.
                    ShowTotalizerLog();
                    totalizerLogDataToolStripMenuItem.Checked = true;
                    toolStripButtonShowTotalizerLog.Checked = true;
                }
                // The tooltip now offers hiding, and the log counts as shown.
                string toolTipText = LanguageStringManager.GetNlsString("hide_totalizer_log_annotation");
                toolStripButtonShowTotalizerLog.ToolTipText = toolTipText;
                isTotalizerLog = true;
            }
            else
            {
                HideTotalizerLog();
                totalizerLogDataToolStripMenuItem.Checked = false;
                toolStripButtonShowTotalizerLog.Checked = false;
                string toolTipText = LanguageStringManager.GetNlsString("show_totalizer_log_annotation");
                toolStripButtonShowTotalizerLog.ToolTipText = toolTipText;
                isTotalizerLog = false;

            }
        }

        /// <summary>
        /// To Hide totalizer log 
        /// </summary>
        private void HideTotalizerLog()
        {
            // ShowAnnotation gets the annotation settings by reference, and Invalidate(true) also
            // repaints the chart's child controls.
            chartAnnotation.ShowAnnotation(false, AnnotationType.TotalizerLog, ref chartSettingsUIInfo.annotationSettings);
            lightGraph1.Invalidate(true);
        }

        /// <summary>
        /// To show totalizer log
        /// </summary>
        private void ShowTotalizerLog()
        {
            // Mirrors HideTotalizerLog with the visibility set to true.
            chartAnnotation.ShowAnnotation(true, AnnotationType.TotalizerLog, ref chartSettingsUIInfo.annotationSettings);
            lightGraph1.Invalidate(true);
        }

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Add totalizer log annotation
        /// </summary>
        /// <param name="DirectoryName">Directory name (string)</param>
        /// <remarks></remarks>
        /// -----------------------------------------------------------------------------
        private void AddTotalizerLogAnnotation(string DirectoryName)
        {
            // Annotations are placed on the first pane only.
            var pane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
            // Annotation settings are loaded on first use, before the chart annotation code
            // receives them.
            if (chartSettingsUIInfo.annotationSettings == null)
            {
                chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
            }
            // A Graphics object for the chart control is passed along with the form's trace,
            // serialized and settings objects, all by reference.
            Graphics screen = lightGraph1.CreateGraphics();
            // Reads totalizer log files from DirectoryName and adds their annotations to the pane.
            chartAnnotation.AddTotalizerLogAnnotation(pane, DirectoryName, ref chartTraceInfo, ref serializableObject, ref chartSettingsUIInfo, screen);
            lightGraph1.Invalidate();
        }

        /// <summary>
        /// To Add Totalizer Log data into chart
        /// </summary>
        /// <param name="totalizerlogtable">Totalizer logs for specified instrument (DataTable)</param>
        private void AddTotalizerLogAnnotation(DataTable totalizerlogtable)
        {
            // This overload is used for opened packages and takes the saved log table in place of
            // a directory.
            var pane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
            if (chartSettingsUIInfo.annotationSettings == null)
            {
                chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
            }

            // A null table adds nothing, but the check marks below are still set.
            if (totalizerlogtable != null)
            {
                Graphics screen = lightGraph1.CreateGraphics();
                chartAnnotation.AddTotalizerLogAnnotation(pane, totalizerlogtable, ref chartSettingsUIInfo.annotationSettings, screen);
            }
            // Both check marks are set even when no table was given.
            totalizerLogDataToolStripMenuItem.Checked = true;
            toolStripButtonShowTotalizerLog.Checked = true;
            lightGraph1.Invalidate();
        }
        #endregion

        #endregion

        #endregion
    }
}
