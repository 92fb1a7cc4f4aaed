/*
 * Pages a chart through a large data table and shows a "go to range" view that can be left again
 * to restore the earlier view. Scrolling moves a window of row indices
 * (chartPackageStart/chartPackageEnd) by half of MaximumRecordsRead for each scroll-bar step and
 * renders each window in turn. The go-to dialog works in one of two ways: in open-package mode it
 * re-slices that window by date, and otherwise it reloads every trace from archived files on a
 * worker thread while the UI thread keeps pumping messages. Form fields carry the shared state:
 * isGotoRange marks that a go-to view is showing and picks the point limit, the saved window or
 * saved screen data lets BackToOriginalChart restore the view, and isClosing and isCancelLoading
 * cut work short. Digital-file helpers clip each file's points to the chart dates and append a
 * marker point where the next file starts after a gap.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Threading;
using DataManagerProfessional.UI;
using DataManagerProfessional.Classes;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.BusinessLogic.DTO;
using Application = System.Windows.Forms.Application;
using LightGraph;
using ZedGraph;
using ToolTip = System.Windows.Forms.ToolTip;
using Telerik.WinControls.UI;
using DataManagerProfessional.Properties;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region "Scroll Events"
        /// <summary>
        /// Steps the package window one half-window at a time until scrollCount, the step last
        /// rendered, matches the scroll bar's value, rendering every intermediate window, so a jump
        /// of three steps renders three times. If the value already equals scrollCount nothing
        /// happens. The UI is locked for the whole walk and unlocked after the final DrawChart.
        /// </summary>
        private void DoScrollChartPackage(object sender)
        {
            RadHScrollBar scrollRadHorizontalScrollBar = (RadHScrollBar)sender;
            if (scrollRadHorizontalScrollBar.Value == scrollCount)
                return;
            toolStripStatusLabelStatusMessage.Visible = true;
            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
            toolStripProgressBar.Visible = true;
            radHorizScrollBar.Enabled = false;
            EnableChartOperationButtons(false);
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = false;
            // ModifyData reads this flag and skips the channel grid, the tabular refresh and
            // DrawChart while it is set, so it must be cleared again at the end.
            hiDataChartFlags.isScrollEvent = true;

            if (scrollRadHorizontalScrollBar.Value < scrollCount)
            {
                while (scrollRadHorizontalScrollBar.Value < scrollCount)
                {
                    // Moves the window back by half its size: with MaximumRecordsRead 1000 and a
                    // window of 5000–6000, the end becomes 5500 and the start becomes 4500.
                    chartPackageEnd = chartPackageStart + (chartDetailsInfo.MaximumRecordsRead / 2);
                    chartPackageStart = chartPackageEnd - chartDetailsInfo.MaximumRecordsRead;
                    // Only the start is clamped, so near the top of the table the window can hold
                    // fewer than MaximumRecordsRead rows.
                    if (chartPackageStart < 0)
                    {
                        chartPackageStart = 0;
                    }
                    RenderChartPackage();
                    MinMaxDateExChartPackage();
                    scrollCount--;
                    // The first scrollInfo entry is taken as the new window's start time.
                    // Milliseconds are dropped from both times so that the equality test below is
                    // not defeated by sub-second differences.
                    DateTime chartPackageStartTime = scrollInfo[0];
                    chartPackageStartTime = chartPackageStartTime.AddMilliseconds(-chartPackageStartTime.Millisecond);
                    DateTime chartStartTime = XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
                    chartStartTime = chartStartTime.AddMilliseconds(-chartStartTime.Millisecond);
                    // While data still lies before the chart start and the thumb sits at the
                    // minimum, the minimum is lowered by one so the user can keep scrolling back.
                    // Once the window starts exactly at the chart start, the minimum is pinned to
                    // the current step and the walk stops, even if the bar value is still lower.
                    if (chartPackageStartTime < chartStartTime && radHorizScrollBar.Value == radHorizScrollBar.Minimum)
                    {
                        radHorizScrollBar.Minimum -= 1;
                    }
                    else if (chartPackageStartTime == chartStartTime && radHorizScrollBar.Minimum < radHorizScrollBar.Value)
                    {
                        radHorizScrollBar.Minimum = scrollCount;
                        break;
                    }
                }
            }
            else if (scrollRadHorizontalScrollBar.Value > scrollCount)
            {
                while (scrollRadHorizontalScrollBar.Value > scrollCount)
                {
                    // Moves the window forward by half its size: a window of 5000–6000 with
                    // MaximumRecordsRead 1000 becomes 5500–6500.
                    chartPackageStart = chartPackageEnd - (chartDetailsInfo.MaximumRecordsRead / 2);
                    chartPackageEnd = chartPackageStart + chartDetailsInfo.MaximumRecordsRead;
                    // The end is clamped to the last row index, so the final window can be shorter
                    // than MaximumRecordsRead.
                    if (chartPackageEnd > serializableObject.dataTable.Rows.Count - 1)
                    {
                        chartPackageEnd = serializableObject.dataTable.Rows.Count - 1;
                    }
                    RenderChartPackage();
                    MinMaxDateExChartPackage();
                    scrollCount++;
                    DateTime chartPackageEndTime = scrollInfo[scrollInfo.Count - 1];
                    chartPackageEndTime = chartPackageEndTime.AddMilliseconds(-chartPackageEndTime.Millisecond);
                    DateTime chartEndTime = XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate);
                    chartEndTime = chartEndTime.AddMilliseconds(-chartEndTime.Millisecond);
                    // Mirrors the backward case: the maximum grows by one while data extends past
                    // the chart end, and it is pinned to the current step once the window ends
                    // exactly at the chart end.
                    if (chartPackageEndTime > chartEndTime && radHorizScrollBar.Value == radHorizScrollBar.Maximum)
                    {
                        radHorizScrollBar.Maximum += 1;
                    }
                    else if (chartPackageEndTime == chartEndTime && radHorizScrollBar.Maximum > radHorizScrollBar.Value)
                    {
                        radHorizScrollBar.Maximum = scrollCount;
                        break;
                    }
                }
            }
            DrawChart();
            radHorizScrollBar.Enabled = true;
            hiDataChartFlags.isScrollEvent = false;
            toolStripProgressBar.Visible = false;
            toolStripStatusLabelStatusMessage.Visible = false;
            EnableChartOperationButtons(true);
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = true;
            LoadTraceTemplate(chartSettingsUIInfo.chartSettings);
        }

        private void radHScrollBar2_MouseMove(object sender, MouseEventArgs e)
        {
            if (hiDataChartFlags.isOpenPackage)
            {
            }
        }

        private void radHScrollBar2_MouseLeave(object sender, EventArgs e)
        {
            // Clears the status message when the pointer leaves the scroll bar.
            toolStripStatusLabelStatusMessage.Text = string.Empty;
        }

        #endregion

        #region "Go To Chart Range Events"

        private void toolStripButtonBackToChart_Click(object sender, EventArgs e)
        {
            // The original view is restored first, and then the data is refreshed for the zoom
            // state.
            BackToOriginalChart();
            RefreshDataAfterZoom();
        }
        /// <summary>
        /// Leaves a go-to view. Outside package mode it reloads the screen data saved before the
        /// first go-to and re-renders only if that load reports success through threadExResult. In
        /// package mode it re-renders the row window saved on the first go-to and rebuilds the
        /// scroll bar's position and limits from it. Both paths then rebuild the pane's graph
        /// objects and reapply the trace template.
        /// </summary>
        private void BackToOriginalChart()
        {
            toolStripButtonBackToChart.Enabled = false;
            backToOriginalChartToolStripMenuItem.Enabled = false;
            toolStripSplitButtonBacktoChart.Visible = false;
            toolStripStatusLabelStatusMessage.Visible = true;
            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
            toolStripProgressBar.Visible = true;
            // Clearing isGotoRange returns IsRangeExceedsLimit to the PointsToLoad limit, and it
            // makes the next go-to save the current screen again.
            isGotoRange = false;
            if (!hiDataChartFlags.isOpenPackage)
            {
                LoadPreviousScrollData();
                // threadExResult is read as the outcome of LoadPreviousScrollData. It is reset
                // right away so that a stale true cannot skip the save in a later go-to.
                if (threadExResult)
                {
                    threadExResult = false;
                    RenderGraph();
                    // The channel grid is rebuilt only while the second panel is visible and tab
                    // index 4 is selected.
                    if ((!this.splitContainer1.Panel2Collapsed) && tabControl1.SelectedIndex == 4)
                    {
                        GetChannelData();
                        PopulateChannelGridView();
                    }
                    UpdateTabularData();
                    CorrectScrollBarPosition();
                    RemoveDuplicateEntriesScrollInfo();
                    ReCorrectScrollBarPosition();
                    DrawChart();
                    radHorizScrollBar.Visible = true;
                    toolStripButtonAddTrace.Enabled = true;
                    editChartToolStripMenuItem1.Enabled = true;
                    toolStripMenuItemGoToRange.Enabled = true;
                    goToToolStripMenuItem.Enabled = true;
                    goToToolStripMenuItem1.Enabled = true;
                    goToRangeToolStripMenuItem.Enabled = true;
                }
            }
            else
            {
                // These indices were stored in ShowGoToChartRangeDialog on the first go-to of a
                // series, so the view returns to where it was before any go-to.
                chartPackageStart = chartPackageStartGoToRange;
                chartPackageEnd = chartPackageEndGoToRange;
                RenderChartPackage();
                MinMaxDateExChartPackage();
                DrawChart();
                if ((!this.splitContainer1.Panel2Collapsed) && tabControl1.SelectedIndex == 4)
                {
                    GetChannelData();
                    PopulateChannelGridView();
                }
                UpdateTabularData();
                // The scroll step is derived from the window end. For example, an end of 2500 with
                // MaximumRecordsRead 1000 gives 2.5, which rounds up to step 3; the step is then
                // clamped into the bar's current range.
                double x = (double)chartPackageEnd / (double)chartDetailsInfo.MaximumRecordsRead;
                scrollCount = Convert.ToInt32(Math.Ceiling(x));
                if (scrollCount > radHorizScrollBar.Maximum)
                {
                    scrollCount = (int)radHorizScrollBar.Maximum;
                }
                else if (scrollCount < radHorizScrollBar.Minimum)
                {
                    scrollCount = (int)radHorizScrollBar.Minimum;
                }
                radHorizScrollBar.Value = scrollCount;
                // The bar's range is widened by one at either end while rows remain beyond the
                // window on that side.
                if (scrollCount == radHorizScrollBar.Maximum && serializableObject.dataTable.Rows.Count - 1 > (chartPackageEnd))
                {
                    radHorizScrollBar.Maximum += 1;
                }
                if (scrollCount == radHorizScrollBar.Minimum && chartPackageStart > 0)
                {
                    radHorizScrollBar.Minimum -= 1;
                }
                // The range is then narrowed to the current step when the window already touches
                // the first or last row. Only one side is narrowed, with the end checked first.
                if (radHorizScrollBar.Maximum > scrollCount && chartPackageEnd == serializableObject.dataTable.Rows.Count - 1)
                {
                    radHorizScrollBar.Maximum = scrollCount;
                }
                else if (radHorizScrollBar.Minimum < scrollCount && chartPackageStart == 0)
                {
                    radHorizScrollBar.Minimum = scrollCount;
                }
                radHorizScrollBar.Visible = true;
                if (!hiDataChartFlags.isOpenPackage)
                {
                    toolStripButtonAddTrace.Enabled = true;
                }
                editChartToolStripMenuItem1.Enabled = true;
                toolStripMenuItemGoToRange.Enabled = true;
                goToToolStripMenuItem.Enabled = true;
                goToToolStripMenuItem1.Enabled = true;
                goToRangeToolStripMenuItem.Enabled = true;
            }
            // isGoToFunction is raised only while the first pane's graph objects are cleared,
            // reset and restored, and it is lowered again afterwards.
            isGoToFunction = true;
            lightGraph1.MasterPane.PaneList[0].GraphObjList.Clear();
            ResetGraphObjListSettings();
            RestoreChartGraphObjectsAfterScroll();
            isGoToFunction = false;
            toolStripStatusLabelStatusMessage.Visible = false;
            toolStripProgressBar.Visible = false;
            LoadTraceTemplate(chartSettingsUIInfo.chartSettings);
        }

        private void toolStripMenuItemGoToRange_Click(object sender, EventArgs e)
        {
            ShowGoToChartRangeDialog();
        }

        private void goToRangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowGoToChartRangeDialog();
        }

        private void ShowGoToChartRangeDialog()
        {
            // The dialog is bounded by the chart's current minimum and maximum.
            GoToChartRange GoToChartRangeDialog = new GoToChartRange();
            GoToChartRangeDialog.ChartMin = chartDetailsInfo.chartMin;
            GoToChartRangeDialog.ChartMax = chartDetailsInfo.chartMax;
            if (GoToChartRangeDialog.ShowDialog() == DialogResult.OK)
            {
                EnableChartOperationButtons(false);
                isGoToFunction = true;
                radHorizScrollBar.Visible = false;
                toolStripButtonBackToChart.Enabled = true;
                backToOriginalChartToolStripMenuItem.Enabled = true;
                toolStripStatusLabelStatusMessage.Visible = true;
                toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
                toolStripProgressBar.Visible = true;
                toolStripButtonAddTrace.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripMenuItemGoToRange.Enabled = false;
                goToToolStripMenuItem.Enabled = false;
                goToToolStripMenuItem1.Enabled = false;
                goToRangeToolStripMenuItem.Enabled = false;
                if (!hiDataChartFlags.isOpenPackage)
                {
                    // Only the first go-to in a series saves the current screen, so that Back
                    // returns to the view before any go-to. On later go-tos threadExResult is
                    // forced true so the load still proceeds.
                    if (!isGotoRange)
                        SaveCurrentScreenData();
                    else
                        threadExResult = true;
                    if (threadExResult)
                    {
                        toolStripSplitButtonCancelLoading.Visible = true;
                        threadExResult = false;

                        DateTime startDate = GoToChartRangeDialog.SelectedStartDate;
                        DateTime EndDate = GoToChartRangeDialog.SelectedEndDate;
                        // The start is moved back an hour and kept there only if the shifted time
                        // falls inside one of the daylight-saving intervals; otherwise it is
                        // restored. For example, 10:00 becomes 09:00, and it reverts to 10:00 when
                        // 09:00 lies in no interval. The start and end arrays are read as pairs by
                        // index.
                        startDate = startDate.AddHours(-1);
                        bool daylightSavingHandled = false;
                        for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
                        {
                            DateTime starttime = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                            DateTime endtime = (DateTime)serializableObject.DLSavingEndTimeArray[i];
                            if (startDate.Ticks >= starttime.Ticks && startDate.Ticks <= endtime.Ticks)
                            {
                                daylightSavingHandled = true;
                                break;
                            }
                        }
                        if (!daylightSavingHandled)
                            startDate = startDate.AddHours(1);
                        // The same one-hour adjustment is applied to the end date, using the same
                        // intervals.
                        EndDate = EndDate.AddHours(-1);
                        daylightSavingHandled = false;
                        for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
                        {
                            DateTime starttime = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                            DateTime endtime = (DateTime)serializableObject.DLSavingEndTimeArray[i];
                            if (EndDate.Ticks >= starttime.Ticks && EndDate.Ticks <= endtime.Ticks)
                            {
                                daylightSavingHandled = true;
                                break;
                            }
                        }
                        if (!daylightSavingHandled)
                            EndDate = EndDate.AddHours(1);

                        // While isGotoRange is true, IsRangeExceedsLimit compares trace sizes with
                        // PointsInDataRange instead of PointsToLoad.
                        isGotoRange = true;
                        ModifyDataForSelectedDateRange(startDate, EndDate);
                        isGotoRange = false;
                        // GetChartRangeData resets MaximumPointsCross to false when it starts. If
                        // the flag is true here, the user is told that the range exceeded the
                        // limit.
                        if (MaximumPointsCross)
                        {
                            MessageBox.Show(LanguageStringManager.GetNlsString("range_exceeded_limit"), LanguageStringManager.GetNlsString("go_to_range"), MessageBoxButtons.OK);
                        }
                    }
                }
                else
                {
                    toolStripSplitButtonCancelLoading.Visible = true;
                    DateTime startDate = GoToChartRangeDialog.SelectedStartDate;
                    DateTime EndDate = GoToChartRangeDialog.SelectedEndDate;
                    // In package mode, a date is moved back one hour only if the date as selected
                    // falls inside a daylight-saving interval; the first matching interval ends
                    // the search.
                    for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
                    {
                        DateTime starttime = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                        DateTime endtime = (DateTime)serializableObject.DLSavingEndTimeArray[i];
                        if (startDate.Ticks >= starttime.Ticks && startDate.Ticks <= endtime.Ticks)
                        {
                            startDate = startDate.AddHours(-1);
                            break;
                        }
                    }
                    for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
                    {
                        DateTime starttime = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                        DateTime endtime = (DateTime)serializableObject.DLSavingEndTimeArray[i];
                        if (EndDate.Ticks >= starttime.Ticks && EndDate.Ticks <= endtime.Ticks)
                        {
                            EndDate = EndDate.AddHours(-1);
                            break;
                        }
                    }
                    // The window is saved for BackToOriginalChart only on the first go-to.
                    if (!isGotoRange)
                    {
                        chartPackageStartGoToRange = chartPackageStart;
                        chartPackageEndGoToRange = chartPackageEnd;
                    }
                    isGotoRange = true;
                    ModifyDataForSelectedDateRange(startDate, EndDate);
                    isGotoRange = false;
                }
                toolStripSplitButtonCancelLoading.Visible = false;
                toolStripSplitButtonBacktoChart.Visible = true;
                // On close, the method returns at once and leaves the status controls and flags as
                // they are.
                if (isClosing)
                {
                    return;
                }
                toolStripStatusLabelStatusMessage.Visible = false;
                toolStripProgressBar.Visible = false;
                isGoToFunction = false;
                // isGotoRange stays true after the load to mark that a go-to view is showing. This
                // makes the next go-to skip the save and makes BackToOriginalChart necessary to
                // leave the view.
                isGotoRange = true;
                EnableChartOperationButtons(true);
                // A cancelled load is undone by returning to the original chart and refreshing it.
                if (isCancelLoading)
                {
                    BackToOriginalChart();
                    RefreshChart();
                    isCancelLoading = false;
                }
                LoadTraceTemplate(chartSettingsUIInfo.chartSettings);
            }
        }

        private void ModifyDataForSelectedDateRange(DateTime selectedStartDate, DateTime selectedEndDate)
        {
            // Forwards the selected range unchanged to ModifyData.
            ModifyData(selectedStartDate, selectedEndDate);
        }

        /// <summary>
        /// Loads the selected date range into the chart. Outside package mode it reloads every
        /// trace on a worker thread and then recomputes the chart end. In package mode it maps the
        /// two dates to row indices and renders that window. The channel grid, the tabular data and
        /// the drawing are refreshed afterwards unless a scroll is in progress or the load was
        /// closed or cancelled.
        /// </summary>
        private void ModifyData(DateTime selectedStartDate, DateTime selectedEndDate)
        {
            if (!hiDataChartFlags.isOpenPackage)
            {
                // The chart dates are set before the worker starts because the file readers clip
                // to chartStartDate and chartEndDate.
                chartDetailsInfo.chartStartDate = new XDate(selectedStartDate);
                chartDetailsInfo.chartEndDate = new XDate(selectedEndDate);
                ArrayList parameterArray = new ArrayList();
                parameterArray.Add(selectedStartDate);
                parameterArray.Add(selectedEndDate);
                // The ArrayList carries the start date first and the end date second, which is the
                // order GetChartRangeData reads them in.
                thread = new Thread(new ParameterizedThreadStart(GetChartRangeData));
                thread.Start(parameterArray);
                // The loop waits while the worker runs, calling DoEvents so the UI and its cancel
                // button stay responsive. If the form starts closing, the worker is aborted. The
                // wait stops only once the worker thread has finished.
                while (thread.IsAlive)
                {
                    if (isClosing)
                    {
                        thread.Abort();
                        thread = null;
                        break;
                    }
                    Application.DoEvents();
                }
                // After an abort on close, the trace lists may be only partly loaded, so nothing
                // further is computed or drawn.
                if (isClosing)
                {
                    return;
                }
                CalculateChartRangeMax();
                if (hiDataChartFlags.isScrollEvent)
                {
                    RenderGraph();
                }
            }
            else
            {
                // The current window is kept so it can be restored if a date is not found.
                var previousPackageStart = chartPackageStart;
                var previousPackageEnd = chartPackageEnd;
                // A negative index means that a date was not found. In that case the previous
                // window is restored and nothing is rendered.
                chartPackageStart = FindDateInChartPackage(selectedStartDate);
                chartPackageEnd = FindDateInChartPackage(selectedEndDate);
                if (chartPackageStart < 0 || chartPackageEnd < 0)
                {
                    chartPackageStart = previousPackageStart;
                    chartPackageEnd = previousPackageEnd;
                    return;
                }
                // The end index is clamped to the last data row.
                if (chartPackageEnd > serializableObject.dataTable.Rows.Count - 1)
                {
                    chartPackageEnd = serializableObject.dataTable.Rows.Count - 1;
                }
                RenderChartPackage();
                MinMaxDateExChartPackage();
            }
            // The channel grid is refreshed only outside scrolling, with the second panel visible
            // and tab index 4 selected.
            if ((!hiDataChartFlags.isScrollEvent) && (!this.splitContainer1.Panel2Collapsed) && tabControl1.SelectedIndex == 4)
            {
                GetChannelData();
                PopulateChannelGridView();
            }
            if (isClosing || isCancelLoading)
            {
                return;
            }
            if (!hiDataChartFlags.isScrollEvent)
            {
                UpdateTabularData();
                DrawChart();
            }
            // isGoToFunction refreshes the tabular data even during a scroll event, when the
            // refresh above is skipped.
            if (isGoToFunction)
            {
                UpdateTabularData();
            }
        }

        /// <summary>
        /// Rebuilds one trace's point list from the files listed for it. Each file's date window is
        /// clipped to the overlap of the chart dates and the file's records, and files with no
        /// overlap are skipped. The file's points are parsed, and a marker point is appended when
        /// the next file starts later than this file ends. The list is cleared first, and the
        /// points from each file are appended in list order.
        /// </summary>
        internal void FillBreaksInDigitalData(ref PointPairListWithHeader pplh, int traceCount)
        {
            // Column 16 of the trace row holds an ArrayList of file paths.
            ArrayList badFilesList = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
            pplh.pointPairList[0].Clear();
            for (int badFilesCount = 0; badFilesCount < badFilesList.Count; badFilesCount++)
            {
                // The search window is reset to the full chart range for each file before it is
                // clipped to that file.
                DateTime SEarchStartDate = XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
                DateTime SearchEndDate = XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate);
                string rvdFileName = badFilesList[badFilesCount].ToString();
                ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(rvdFileName);
                PointPairList tempPointPairList = new PointPairList();
                FileHeaderManager fHeaderManager = new FileHeaderManager(rvdFileName);
                bool isContinue = false;
                bool isDayLightSavingStartBlock = false;
                // A file is skipped when it ends before the chart start or begins after the chart
                // end. RecordStartDate is held as ticks and wrapped in a DateTime.
                if (SEarchStartDate > fHeaderManager.RecordEndDate || SearchEndDate < new DateTime(fHeaderManager.RecordStartDate))
                {
                    fHeaderManager.CloseFiles();
                    continue;
                }
                else
                {
                    if (new DateTime(fHeaderManager.RecordStartDate) > SEarchStartDate)
                    {
                        SEarchStartDate = new DateTime(fHeaderManager.RecordStartDate);
                        // The daylight-saving start-block flag is read only when the file starts
                        // after the search start and the file is of the IsPRIDERIXFile kind.
                        if (fHeaderManager.IsPRIDERIXFile)
                        {
                            isDayLightSavingStartBlock = fHeaderManager.IsDayLightSavingStartBlock;
                        }
                    }
                    if (fHeaderManager.RecordEndDate < SearchEndDate)
                    {
                        SearchEndDate = fHeaderManager.RecordEndDate;
                    }
                }
                DateTime FileEndTime = fHeaderManager.RecordEndDate;
                fHeaderManager.CloseFiles();
                string NextFile = string.Empty;
                DateTime NextFileStartTime = new DateTime();
                // The next file's start time feeds the gap test. DateTime.MinValue marks the last
                // file and disables that test.
                if (badFilesList.Count > badFilesCount + 1)
                {
                    NextFile = badFilesList[badFilesCount + 1].ToString();
                    FileHeaderManager fhManager = new FileHeaderManager(NextFile);
                    NextFileStartTime = new DateTime(fhManager.RecordStartDate);
                    fhManager.CloseFiles();
                }
                else
                {
                    NextFileStartTime = DateTime.MinValue;
                }
                if (fileType != ArchivedFileTypes.CsvChannelDataFile)
                {
                    tempPointPairList = GetChartRangeDataFilledBreaksDigitalFiles(SEarchStartDate, SearchEndDate, isDayLightSavingStartBlock, rvdFileName, NextFileStartTime, out isContinue, traceCount);
                    // A marker point is added when the gap to the next file is longer than the
                    // last sample interval. For example, with points at 10:00:00 and 10:00:10, a
                    // file end of 10:00:10 and a next start of 10:05:00, the gap of 290 s exceeds
                    // 10 s, so a point with Y of double.MaxValue is added at 10:00:20. At least
                    // three points are required so that the last two exist.
                    if (tempPointPairList.Count > 2 && NextFileStartTime != DateTime.MinValue && NextFileStartTime > FileEndTime)
                    {
                        TimeSpan NextFileTimeSpan = NextFileStartTime - FileEndTime;
                        tempPointPairList.Sort();
                        DateTime PPLLastDate = XDate.XLDateToDateTime(tempPointPairList[tempPointPairList.Count - 1].X);
                        DateTime LastButOneDate = XDate.XLDateToDateTime(tempPointPairList[tempPointPairList.Count - 2].X);
                        TimeSpan ts = PPLLastDate - LastButOneDate;
                        if (NextFileTimeSpan.TotalMilliseconds > ts.TotalMilliseconds)
                        {
                            PointPair ptpr = new PointPair();
                            PPLLastDate = PPLLastDate.AddMilliseconds(ts.TotalMilliseconds);
                            ptpr.X = XDate.DateTimeToXLDate(PPLLastDate);
                            ptpr.Y = double.MaxValue;
                            // The marker takes the header's daylight-saving flag, except for
                            // IsPRIDERIXFile headers, where it copies the flag from the last
                            // parsed point.
                            ptpr.isDayLightSaving = !pplh.dataFileHeader.IsPRIDERIXFile ? pplh.dataFileHeader.IsDaylightSavingFile : tempPointPairList[tempPointPairList.Count - 1].isDayLightSaving;
                            tempPointPairList.Add(ptpr);
                        }
                    }
                }
                else
                {
                    FilterType filterType = FilterType.MaxMin;
                    tempPointPairList = GetChartRangeDataCSVFiles(ref pplh, SEarchStartDate, SearchEndDate, rvdFileName, NextFileStartTime, traceCount, out filterType, out isContinue);
                }
                // Trimming to the file end and the second gap check apply only when the list is
                // still empty, that is, to the first file that yields points. Later files are only
                // appended.
                int pCount = pplh.pointPairList[0].Count;
                if (pCount == 0)
                {
                    pplh.pointPairList[0].InsertRange(pCount, tempPointPairList);
                    RemoveDataBeyondFileLimits(ref pplh, FileEndTime);
                    if (pplh.pointPairList[0] != null)
                    {
                        CheckNextFileStartDate(ref pplh.pointPairList[0], NextFileStartTime, FileEndTime);
                    }
                }
                else
                {
                    pCount = pplh.pointPairList[0].Count;
                    pplh.pointPairList[0].InsertRange(pCount, tempPointPairList);
                }
            }
        }

        /// <summary>
        /// Appends the same double.MaxValue marker one sample interval after the last point when
        /// the next file starts after fileEndDate by more than that interval. It sorts the list in
        /// place first, so the last two entries are the latest. Lists with fewer than three points,
        /// and a MinValue next-file start, are left untouched.
        /// </summary>
        public void CheckNextFileStartDate(ref PointPairList pointpairList, DateTime NextFileStartTime, DateTime fileEndDate)
        {
            TimeSpan NextFileTimeSpan = new TimeSpan();
            if (pointpairList.Count > 2 && NextFileStartTime != DateTime.MinValue && NextFileStartTime > fileEndDate)
            {
                NextFileTimeSpan = NextFileStartTime - fileEndDate;
                pointpairList.Sort();
                DateTime PPLLastDate = XDate.XLDateToDateTime(pointpairList[pointpairList.Count - 1].X);
                DateTime LastButOneDate = XDate.XLDateToDateTime(pointpairList[pointpairList.Count - 2].X);
                TimeSpan ts = PPLLastDate - LastButOneDate;
                if (NextFileTimeSpan.TotalMilliseconds > ts.TotalMilliseconds)
                {
                    PointPair ptpr = new PointPair();
                    PPLLastDate = PPLLastDate.AddMilliseconds(ts.TotalMilliseconds);
                    ptpr.X = XDate.DateTimeToXLDate(PPLLastDate);
                    ptpr.Y = double.MaxValue;
                    pointpairList.Add(ptpr);
                }
            }
        }

        /// <summary>
        /// Removes points later than fileEndDate, walking from the end and stopping at the first
        /// point in range. This trims correctly only when the latest points are at the tail.
        /// </summary>
        private void RemoveDataBeyondFileLimits(ref PointPairListWithHeader pointpairwithHeader, DateTime fileEndDate)
        {
            for (int i = pointpairwithHeader.pointPairList[0].Count - 1; i >= 0; i--)
            {
                if (pointpairwithHeader.pointPairList[0][i].X > XDate.DateTimeToXLDate(fileEndDate))
                {
                    pointpairwithHeader.pointPairList[0].RemoveAt(i);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Parses the blocks of one binary file that cover the requested dates. A block number of 0
        /// from GetBlockNumberForDate is treated as a date outside the file. When both ends are 0,
        /// the whole file is read only if it lies strictly inside the range; otherwise an empty
        /// list is returned with isContinue set. A single 0 is replaced by the first or the last
        /// block.
        /// </summary>
        private PointPairList GetChartRangeDataFilledBreaksDigitalFiles(DateTime startDate, DateTime endDate, bool isdaylightsavingStartBlock, string fileName, DateTime NextFileStartTime, out bool isContinue, int traceCount)
        {
            isContinue = false;
            // The trace's StartDate column is passed to the parser as its daylight-saving
            // reference time.
            DateTime dlstartTime = (DateTime)serializableObject.dataTableTraceList.Rows[traceCount]["StartDate"];
            PointPairList pointPairList = new PointPairList();
            BinaryDigitalFileParser binaryFileWorker = new BinaryDigitalFileParser();
            binaryFileWorker.BinaryFileContent = File.ReadAllBytes(fileName);
            binaryFileWorker.ReadFileHeader(fileName);
            binaryFileWorker.NextFileStartTime = NextFileStartTime;
            FileHeaderManager fHeaderManager = new FileHeaderManager(fileName);
            int fromBlock = binaryFileWorker.GetBlockNumberForDate(startDate);
            int toBlock = binaryFileWorker.GetBlockNumberForDate(endDate);
            if (fromBlock == 0 && toBlock == 0)
            {
                if (new DateTime(fHeaderManager.RecordStartDate) > startDate && fHeaderManager.RecordEndDate < endDate)
                {
                    fromBlock = 1;
                    toBlock = binaryFileWorker.BlockCount;
                }
                else
                {
                    isContinue = true;
                    fHeaderManager.CloseFiles();
                    return pointPairList;
                }
            }
            else
            {
                if (fromBlock > 0 && toBlock == 0)
                {
                    toBlock = binaryFileWorker.BlockCount;
                }
                else if (fromBlock == 0 && toBlock > 0)
                {
                    fromBlock = 1;
                }
            }
            fHeaderManager.CloseFiles();

            binaryFileWorker.ChartStartDate = startDate;
            binaryFileWorker.ChartEndDate = endDate;
            double dblChartStartDate = XDate.DateTimeToXLDate(startDate);
            double dblChartEndDate = XDate.DateTimeToXLDate(endDate);
            // The slowest sample rate and the chart dates, given as XDate doubles, bound the
            // parse.
            pointPairList = binaryFileWorker.ParseFileToPointPair(fromBlock, toBlock, chartDetailsInfo.slowestSampleRate, dblChartStartDate, dblChartEndDate, isdaylightsavingStartBlock, dlstartTime);
            return pointPairList;
        }

        /// <summary>
        /// Sets chartEndDate to the X of the last point of the first trace that has points. Then,
        /// for every non-empty trace, it passes that trace's last date, its own limit flag and the
        /// all-trace flag to the overload.
        /// </summary>
        private void CalculateChartRangeMax()
        {
            bool isEndDateCalculated = false;
            bool isMaxPointsExceeded = IsRangeExceedsLimit();
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                bool PointsExceeded = IsRangeExceedsLimit(i);
                PointPairListWithHeader pointpairwithheader = (PointPairListWithHeader)chartTraceInfo.arChartList[i];
                if (pointpairwithheader.pointPairList[0].Count > 0)
                {
                    // The last point is read as the trace's latest date, so each list is expected
                    // to be in time order.
                    DateTime date = XDate.XLDateToDateTime(pointpairwithheader.pointPairList[0][pointpairwithheader.pointPairList[0].Count - 1].X);
                    if (!isEndDateCalculated)
                    {
                        chartDetailsInfo.chartEndDate = pointpairwithheader.pointPairList[0][pointpairwithheader.pointPairList[0].Count - 1].X;
                        isEndDateCalculated = true;
                    }
                    CalculateChartRangeMax(date, PointsExceeded, isMaxPointsExceeded);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any trace holds at least the limit. A count equal to the limit
        /// counts as exceeding it.
        /// </summary>
        private bool IsRangeExceedsLimit()
        {
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                PointPairListWithHeader pph = (PointPairListWithHeader)chartTraceInfo.arChartList[i];
                int val = 0;
                // A go-to load is limited by PointsInDataRange, and any other load by
                // PointsToLoad.
                if (isGotoRange)
                    val = DataManagerProfessional.Properties.Settings.Default.PointsInDataRange;
                else
                    val = DataManagerProfessional.Properties.Settings.Default.PointsToLoad;
                if (pph.pointPairList[0].Count >= val)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same limit test as above to a single trace.
        /// </summary>
        private bool IsRangeExceedsLimit(int traceCount)
        {
            PointPairListWithHeader pph = (PointPairListWithHeader)chartTraceInfo.arChartList[traceCount];
            int val = 0;
            if (isGotoRange)
                val = DataManagerProfessional.Properties.Settings.Default.PointsInDataRange;
            else
                val = DataManagerProfessional.Properties.Settings.Default.PointsToLoad;
            return (pph.pointPairList[0].Count >= val) ? true : false;
        }

        /// <summary>
        /// Runs on the worker thread that ModifyData starts. The UI culture is copied from the
        /// global setting so that localized strings match the UI thread. Every trace in arChartList
        /// is cleared, loaded from its files for the two dates, trimmed to the chart limits and
        /// stored back. The loop returns early when the form is closing.
        /// </summary>
        public void GetChartRangeData(object objParameterArray)
        {
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }
            ArrayList parameterArray = (ArrayList)objParameterArray;
            DateTime selectedStartDate = (DateTime)parameterArray[0];
            DateTime selectedEndDate = (DateTime)parameterArray[1];
            try
            {
                MaximumPointsCross = false;
                int apiChartPackageSize = 0;
                for (int traceCount = 0; traceCount < chartTraceInfo.arChartList.Count; traceCount++)
                {
                    if (isClosing)
                        return;
                    // The counter makes GC.Collect run on the 8th and 9th trace of each nine-trace
                    // cycle. For example, the counts after the increment run 1 to 8 (collect),
                    // then 9 (collect), and are then reset to 0 before the next increment.
                    if (apiChartPackageSize > 8)
                        apiChartPackageSize = 0;
                    PointPairListWithHeader pointpairWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[traceCount];
                    pointpairWithHeader.pointPairList[0].Clear();
                    GetChartRangeDataFromFiles(ref pointpairWithHeader, selectedStartDate, selectedEndDate, traceCount);
                    RemoveDataBeyondChartLimits(ref pointpairWithHeader);
                    chartTraceInfo.arChartList[traceCount] = pointpairWithHeader;
                    apiChartPackageSize++;
                    if (apiChartPackageSize >= 8)
                    {
                        GC.Collect();
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                toolStripSplitButtonCancelLoading_ButtonClick(this, new EventArgs());
                MessageBox.Show(LanguageStringManager.GetNlsString("data_range_selected_large_process"), LanguageStringManager.GetNlsString("error"));
            }
        }
        #endregion
    }
}
