/*
 * Builds the list of dates (scrollInfo) that the horizontal scrollbar steps through after an X
 * zoom, and drives the tabular F0 totalizer log pane. For scroll points, two BackgroundWorkers run
 * one after the other: a reverse pass and a forward pass. Each is started from
 * CorrectScrollBarPositionForZoomInEvent and bounded by its own five-second timer, which clears a
 * shared flag. The per-file helpers walk binary analog or digital trace files block by block,
 * newest first, adding block dates to scrollInfo. After the passes, scrollInfo is sorted and
 * turned into the scrollbar range, position and a two-step date window, while scrollDictionary
 * keeps copies of the point lists per zoom level. The totalizer code builds a DataTable limited to
 * the visible X range, runs F0TotalizerLogParser on a separate thread, then fills the instrument
 * and process group combos and the grid.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Data;
using System.Xml.Serialization;
using Microsoft.Win32;
using LightGraph;
using ZedGraph;
using Telerik.WinControls.UI;
using Telerik.WinControls;
using System.Diagnostics;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic;
using DataManagerProfessional.Classes;
using System.Threading;
using System.Timers;

namespace DataManagerProfessional
{
    public partial class HiDataChart : System.Windows.Forms.Form
    {
        #region Progressbar on horiz scrollbar
        
        #region Analog Channel

        /// <summary>
        /// Adds scroll points for one analog file, newest block first, and returns true in every
        /// path. BlockCount is a running record total carried across files through the ref
        /// parameter, so earlier files raise the step limit for this one. When
        /// fileHeaderManagerNextFile is set and starts before this trace ends, the walk begins at
        /// the block holding that start date, so blocks overlapping the next file are not counted
        /// twice. scrollCountReported only records the count here; unlike the digital variant, no
        /// progress is reported.
        /// </summary>
        private bool ScrollBarMinMaxAnalogChannelLimitedReverseScrollPoints(int fileCount, ArrayList fileNameList
            , ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported)
        {
            // The header is read before the whole file is loaded into memory, and both come from
            // the same path in fileNameList.
            BinaryAnalogFileParser analogFileParser = new BinaryAnalogFileParser();
            analogFileParser.FileName = fileNameList[fileCount].ToString();
            analogFileParser.ReadFileHeader(fileNameList[fileCount].ToString());
            analogFileParser.BinaryFileContent = File.ReadAllBytes(fileNameList[fileCount].ToString());

            int records = 0;
            int blocks = 0;

            if (fileHeaderManagerNextFile != null)
            {
                // The next file's RecordStartDate is held as ticks, so it is wrapped in a DateTime
                // before the comparison with this trace's end date.
                DateTime endDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);

                if (endDate < fhdTrace.RecordEndDate)
                {
                    int finishBlock = analogFileParser.GetBlockNumberForDate(endDate);

                    blocks = finishBlock;
                }
                else
                {
                    blocks = analogFileParser.BlockCount;
                }
            }
            else
            {
                blocks = analogFileParser.BlockCount;
            }

            // The walk starts one block below the limit chosen above. For example, with BlockCount
            // 10 the loop visits blocks 9 down to 1.
            blocks--;

            // The loop stops at block 1, so block 0 is never visited.
            for (int blk = blocks; blk >= 1; blk--)
            {
                // tTickReverse_Elapsed clears this flag five seconds after the reverse pass
                // starts, so the walk is cut short and keeps only the points gathered so far.
                if (timerForFiveSecReverseFlag == false)//Means no time to wait
                {
                    break;
                }

                BlockDateRange blockDateRange = analogFileParser.GetBlockDateRange(blk);

                // Blocks that start after the zoom date are skipped, so only blocks at or before
                // dateTimeForZoomIn add points or records.
                if (dateTimeForZoomIn < blockDateRange.start) 
                    continue; 

                // points combines block counts for the records from earlier files (BlockCount) and
                // the records gathered in this file so far. It grows as the walk moves back
                // through older blocks.
                int points = GetBlocks(BlockCount, analogFileParser.MaxSamples);
                
                records += analogFileParser.GetSamplesInBlock(blk);
                points += GetBlocks(records, analogFileParser.MaxSamples);

                int totalSteps = 0;

                // When a chart read is larger than one block, the step count is points divided by
                // the number of blocks in half a chart read. Otherwise each block is one step.
                if (chartDetailsInfo.MaximumRecordsRead > analogFileParser.MaxSamples)
                {
                    totalSteps= points / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, analogFileParser.MaxSamples);
                }
                else
                {
                    totalSteps= points;
                }

                // Blocks whose start is DateTime.MinValue carry no usable date and add nothing.
                if(blockDateRange.start!= DateTime.MinValue)
                {
                    // The first point added is the end of the newest block examined, so scrollInfo
                    // begins with the latest date of the range.
                    if (scrollInfo.Count == 0)
                    {
                        scrollInfo.Add(blockDateRange.end);
                    }

                    // A point is added only while scrollInfo.Count - 1 is below totalSteps, and
                    // only if its start date is not already listed. For example, with totalSteps 3
                    // the list can grow to at most four entries.
                    if (scrollInfo.Count - 1 < totalSteps && scrollInfo.IndexOf(blockDateRange.start) == -1)
                    {
                        // The stored date is cut to whole seconds, dropping milliseconds and the
                        // DateTimeKind.
                        DateTime d = new DateTime(blockDateRange.start.Year, blockDateRange.start.Month, blockDateRange.start.Day, blockDateRange.start.Hour, blockDateRange.start.Minute, blockDateRange.start.Second);

                        scrollInfo.Add(d);

                        // This marks the count each time more than 20 points have been added since
                        // the last mark.
                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = scrollInfo.Count;
                        }
                    }
                }
            }

            // Every record counted in this file, including those before the zoom date, is added to
            // the running total for the next file.
            BlockCount = BlockCount + records;


            return true;          
        }
        #endregion 

        #region Digital Channel
        /// <summary>
        /// Adds scroll points for one digital file in the same newest-first way as the analog
        /// variant, with these differences. It has no five-second cut-off and no zoom-date filter,
        /// it starts at the limit block itself rather than one below, and it seeds scrollInfo with
        /// a block start date. It also reports progress through worker every time more than 20
        /// points have been added. It returns false, closing both header managers, when
        /// CompareBlockCount leaves no blocks to add.
        /// </summary>
        private bool ScrollBarMinMaxDigitalChannelLimitedReverseScrollPoints(int traceCount, int fileCount, ArrayList fileNameList
            , ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref System.ComponentModel.BackgroundWorker worker)
        {
            int CRBlocks = 0;
            BinaryDigitalFileParser digitalFileParser = new BinaryDigitalFileParser();
            digitalFileParser.FileName = fileNameList[fileCount].ToString();
            digitalFileParser.ReadFileHeader(fileNameList[fileCount].ToString());

            if (FileForRangeExist(traceCount, fhdTrace))
            {
                // The value from GetRecords on this file's block count and MaxSamples is handed to
                // CompareBlockCount. The result, CRBlocks, decides whether the file is used and is
                // later taken off the running record total.
                int recordsOfLastBlock = GetRecords(digitalFileParser.BlockCount, digitalFileParser.MaxSamples);

                CRBlocks = CompareBlockCount(traceCount, fhdTrace, recordsOfLastBlock);

                if (CRBlocks <= 0)
                {
                    // The header managers are closed here because returning false ends processing
                    // of this file.
                    fhdTrace.CloseFiles();

                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }

                    return false;
                }
            }

            // The file body is read only after the range check passes, so a file rejected above is
            // never loaded in full.
            digitalFileParser.BinaryFileContent = File.ReadAllBytes(fileNameList[fileCount].ToString());

            int records = 0;
            int blocks = 0;

            if (fileHeaderManagerNextFile != null)
            {
                DateTime endDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);

                if (endDate < fhdTrace.RecordEndDate)
                {
                    int finishBlock = digitalFileParser.GetBlockNumberForDate(endDate);

                    blocks = finishBlock;
                }
                else
                {
                    blocks = digitalFileParser.BlockCount;

                }
            }
            else
            {
                blocks = digitalFileParser.BlockCount;
            }

            // All blocks from the limit down to 1 are walked, and the MaxSamples-based step limit
            // below is recomputed on each iteration.
            for (int blk = blocks; blk >= 1; blk--)
            {

                int points = GetBlocks(BlockCount, digitalFileParser.MaxSamples);

                records += digitalFileParser.GetSamplesInBlock(blk);

                points += GetBlocks(records, digitalFileParser.MaxSamples);

                int totalSteps = 0;

                if (chartDetailsInfo.MaximumRecordsRead > digitalFileParser.MaxSamples)
                {
                    totalSteps = points / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, digitalFileParser.MaxSamples);
                }
                else
                {
                    totalSteps = points;
                }

                BlockDateRange blockDateRange = digitalFileParser.GetBlockDateRange(blk);

                // The first point is the start date of the newest block, unlike the analog walk,
                // which seeds with an end date.
                if (scrollInfo.Count == 0)
                {
                    scrollInfo.Add(blockDateRange.start);
                }


                if (scrollInfo.Count - 1 < totalSteps && scrollInfo.IndexOf(blockDateRange.start) == -1)
                {
                    DateTime d = new DateTime(blockDateRange.start.Year, blockDateRange.start.Month, blockDateRange.start.Day, blockDateRange.start.Hour, blockDateRange.start.Minute, blockDateRange.start.Second);

                    scrollInfo.Add(d);

                    if (scrollInfo.Count - scrollCountReported > 20)
                    {
                        scrollCountReported = scrollInfo.Count;

                        // ReportProgress raises backgroundWorker2_ProgressChanged or
                        // backgroundWorker3_ProgressChanged, which recompute the scrollbar from
                        // the points gathered so far.
                        worker.ReportProgress(scrollCountReported);
                    }
                }
            }

            // CRBlocks is taken off the records counted here before the total is carried to the
            // next file.
            BlockCount = BlockCount + (records - CRBlocks);


            return true;
        }
        #endregion

        #region Background processor Events 
        /// <summary>
        /// Reverse-pass worker body. isThreadFinishedReverse is cleared on entry and set in
        /// finally, so it turns true when the body exits, even on an exception. The polling loop in
        /// CorrectScrollBarPositionForZoomInEvent watches this flag rather than IsBusy. If the
        /// reverse timer flag is already false, the work is marked cancelled without scanning.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            isThreadFinishedReverse = false;
            // The worker is passed on so the scan can report progress through it.
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            try
            {
                if (timerForFiveSecReverseFlag==true)
                {
                    CalculateScrollbarMinMaxReverseLimitedScrollPoints(worker, e);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                isThreadFinishedReverse = true;
            }
        }

        /// <summary>
        /// Forward-pass worker body, the mirror of backgroundWorker2_DoWork. It uses
        /// isThreadFinishedForward and timerForFiveSecForwardFlag in the same way.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, DoWorkEventArgs e)
        {
            isThreadFinishedForward = false;
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            try
            {
                if (timerForFiveSecForwardFlag == true)
                {
                    CalculateScrollbarMinMaxForwardLimitedScrollPoints(worker, e);
                }
                else
                {
                    e.Cancel = true;
                }
            }
            finally
            {
                isThreadFinishedForward = true;
            }
        }

        /// <summary>
        /// Each progress report recomputes scrollBarMax and the position from the current
        /// scrollInfo count, then applies the scrollbar settings.
        /// </summary>
        private void backgroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateScrollBarSettingsForZoomin();
            DoScrollBarSettings();
        }

        /// <summary>
        /// Runs when the reverse pass ends. It refreshes the scrollbar unless a zoom has already
        /// been followed by a user scroll, in which case the user's position is kept. It then hides
        /// the progress bar and re-enables the chart tools. The zoom buttons are enabled only when
        /// isNeedZoomOut is false. The quick-view block must stay last, because it turns off items
        /// that the lines above have just enabled.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateScrollBarSettingsForZoomin();
            if (!isZoomEvent || !(objXZoomDetails.IsScrolledAfterZoom))
            {
                DoScrollBarSettings();
            }

            toolStripProgressBar.Visible = false;

            toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;
            toolStripMenuItemGoToRange.Enabled = true;

            goToRangeToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem1.Enabled = true;

            if (!isNeedZoomOut)
            {
                toolStripButtonZoomX.Enabled = true;
                toolStripButtonZoomY.Enabled = true;
                toolStripButtonZoomXY.Enabled = true;
            }

            if (IsQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }
        }

        private void backgroundWorker3_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateScrollBarSettingsForZoomin();
            DoScrollBarSettings();
        }

        /// <summary>
        /// Runs when the forward pass ends, with the same refresh and re-enable steps as the
        /// reverse completion handler.
        /// </summary>
        private void backgroundWorker3_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateScrollBarSettingsForZoomin();
            if (!isZoomEvent || !(objXZoomDetails.IsScrolledAfterZoom))
            {
                DoScrollBarSettings();
            }

            toolStripProgressBar.Visible = false;

            toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;
            toolStripMenuItemGoToRange.Enabled = true;

            goToRangeToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem1.Enabled = true;

            if (!isNeedZoomOut)
            {
                toolStripButtonZoomX.Enabled = true;
                toolStripButtonZoomY.Enabled = true;
                toolStripButtonZoomXY.Enabled = true;
            }

            if (IsQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }

            UpdateScrollBarSettingsForZoomin();
            if (!isZoomEvent || !(objXZoomDetails.IsScrolledAfterZoom))
            {
                DoScrollBarSettings();
            }

            toolStripProgressBar.Visible = false;

            toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;
            toolStripMenuItemGoToRange.Enabled = true;

            goToRangeToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem1.Enabled = true;

            if (!isNeedZoomOut)
            {
                toolStripButtonZoomX.Enabled = true;
                toolStripButtonZoomY.Enabled = true;
                toolStripButtonZoomXY.Enabled = true;
            }

            if (IsQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }
        }
        #endregion

        #region Performance Enhance
        /// <summary>
        /// To FireUp background thread.
        /// </summary>
        private void CorrectScrollBarPositionForZoomInEvent()
        {
            // Open packages take their scroll range from ScrollBarMinMaxChartPackage; otherwise
            // the two file-scanning passes run here in order.
            if (!hiDataChartFlags.isOpenPackage)
            {
                // A reverse pass still running is asked to cancel and given 250 ms before a new
                // one starts.
                if (backgroundWorker2.IsBusy) 
                {
                    backgroundWorker2.CancelAsync();
                    Thread.Sleep(250);
                }

                // The timer's Elapsed handler clears timerForFiveSecReverseFlag after five
                // seconds, which limits how long the reverse scan keeps adding points.
                tTickReverse.Interval = 5000;//Set interval for 5 sec
                tTickReverse.Elapsed += new ElapsedEventHandler(tTickReverse_Elapsed);
                tTickReverse.Start();
  
                isThreadFinishedReverse = false;
                backgroundWorker2.RunWorkerAsync();
                // This blocks the calling thread, polling every 250 ms. When called on the UI
                // thread, the completion step that clears IsBusy is posted back to that thread and
                // cannot run while it sleeps, so the loop ends through isThreadFinishedReverse
                // instead. scrollInfo is then sorted into date order, and the flag is reset to
                // true for the forward pass.
                while (backgroundWorker2.IsBusy)
                {
                    Thread.Sleep(250);
                    if (isThreadFinishedReverse)
                    {
                        scrollInfo.Sort();
                        timerForFiveSecReverseFlag = true;
                        tTickReverse.Stop();
                        break;
                    }
                }

                // Setting the flag here keeps it true even if the loop ended because IsBusy went
                // false first.
                isThreadFinishedReverse = true;



                if (backgroundWorker3.IsBusy) 
                {
                    backgroundWorker3.CancelAsync();
                    Thread.Sleep(250);
                }

                // The forward pass repeats the reverse sequence with its own worker, timer and
                // flags, adding to the same scrollInfo list.
                tTickForward.Interval = 5000;//Set interval for 5 sec
                tTickForward.Elapsed += new ElapsedEventHandler(tTickForward_Elapsed);
                tTickForward.Start();
                    
                isThreadFinishedForward = false;
                backgroundWorker3.RunWorkerAsync();
                while (backgroundWorker3.IsBusy)
                {
                    Thread.Sleep(250);

                    if (isThreadFinishedForward)
                    {

                        scrollInfo.Sort();
                        timerForFiveSecForwardFlag = true;
                        tTickForward.Stop();
                        break;
                    }
                }
                isThreadFinishedForward = true;

                // scrollBarMax is two less than the number of points, because each scroll step
                // shows the span between neighbouring points. For example, 12 points give a
                // maximum of 10.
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
            // radUnit is the pixel width of one step: the bar width less twice its height, divided
            // by the number of positions. For example, width 500, height 20 and Maximum 9 give
            // (500 - 40) / 10 = 46.
            radUnit = (radHorizScrollBar.Width - (radHorizScrollBar.Height * 2)) / (radHorizScrollBar.Maximum + 1);

            // Integer division gives 0 when there are more positions than pixels, so radUnit is
            // kept at least 1.
            if (radUnit <= 0)
            {
                radUnit = 1;
            }

            // Searching from the newest point back, the thumb goes to the last point at or before
            // the chart end date, clamped between Minimum and Maximum. Index 0 is never chosen,
            // and if no point qualifies, scrollCount keeps its earlier value.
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
                    else if (i < radHorizScrollBar.Minimum)
                    {
                        radHorizScrollBar.Value = radHorizScrollBar.Minimum;
                        scrollCount = radHorizScrollBar.Minimum;
                        break;
                    }
                    else
                    {
                        radHorizScrollBar.Value = i;
                        scrollCount = i;
                        break;
                    }
                }
            }

            // The visible window spans scrollInfo[start] to scrollInfo[end], two steps wide and
            // ending one past the thumb. For example, scrollCount 5 gives start 4 and end 6.
            scrollInfoEndIndex = scrollCount + 1;
            scrollInfoStartIndex = scrollInfoEndIndex - 2;


            // These clamps keep the window inside the list. For example, with 8 points and
            // scrollCount 7, end 8 becomes 7 and start becomes 5. With two points or fewer, the
            // window is fixed at indexes 0 and 1.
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

            
            // Both flags are set back to true so the next zoom's workers start their scans and the
            // analog loop does not break at once.
            timerForFiveSecForwardFlag = true;
            timerForFiveSecReverseFlag = true;
            
        }


        /// <summary>
        /// Fires When 5 sec timer Ticks...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tTickReverse_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Clearing the flag makes the analog reverse loop break and makes a later reverse
            // DoWork cancel. Stopping the timer means it fires once per start.
            timerForFiveSecReverseFlag = false;//no more time to wait
            tTickReverse.Stop();
        }

        /// <summary>
        /// Fires When 5 sec timer Ticks...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tTickForward_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The forward counterpart of tTickReverse_Elapsed, clearing timerForFiveSecForwardFlag
            // and stopping its timer.
            timerForFiveSecForwardFlag = false;//no more time to wait
            tTickForward.Stop();
        }

        /// <summary>
        /// While either worker is still busy, scrollBarMax follows the growing point count. The
        /// position is then measured back from the maximum by actualScrollCount. For example, 12
        /// points and actualScrollCount 3 give scrollBarMax 10 and scrollPosition 7.
        /// </summary>
        private void UpdateScrollBarSettingsForZoomin()
        {
            if (backgroundWorker2.IsBusy)
            {
                scrollBarMax = scrollInfo.Count - 2;
            }

            if (backgroundWorker3.IsBusy)
            {
                scrollBarMax = scrollInfo.Count - 2;
            }

            scrollPosition = scrollBarMax - actualScrollCount;
            scrollCount = scrollPosition;

        }



        #endregion 
        #endregion 

        #region Performance Enhance
        /// <summary>
        /// Stores a copy of the points for a zoom level, so later changes to the caller's list do
        /// not affect the cache. If the level is already present, Add throws and the exception is
        /// swallowed, so the first list stored for a level is the one kept.
        /// </summary>
        private void StoringScrollPointsInMemory(int level,System.Collections.Generic.List<DateTime> calcScrollItems)
        {
            DateTime[] scrollValuesOnLevel=new DateTime[calcScrollItems.Count];
            calcScrollItems.CopyTo(scrollValuesOnLevel);
            try
            {
                scrollDictionary.Add(level, new List<DateTime>(scrollValuesOnLevel));
            }
            catch(Exception)
            {
                //we are skipping the error by this exception since 
                //adding same key exception
            }
        }

        /// <summary>
        /// Restores scrollInfo from the cache for the current zoom level and returns whether that
        /// level was cached. It treats the keys as 0 to Count - 1 in order. At level 0 or below it
        /// drops every level above 0. Otherwise it drops only the highest level before restoring;
        /// for example, with levels 0, 1 and 2 cached and xZoomLevel 1, key 2 is removed and level
        /// 1 is loaded.
        /// </summary>
        private bool RetriveScrollPointsFromMemory()
        {
            bool status = false;

            if (scrollDictionary.Count > 0)
            {
                if (xZoomLevel <= 0)
                {
                    int size = scrollDictionary.Count;

                    for (int i = size - 1; i > 0; i--)
                    {
                        scrollDictionary.Remove(i);
                    }

                    if (scrollDictionary.ContainsKey(0))
                    {
                        // A cached but empty list leaves scrollInfo unchanged, yet the method
                        // still reports success.
                        if (scrollDictionary[0].Count > 0)
                        {
                            scrollInfo.Clear();
                            foreach (DateTime d in scrollDictionary[0])
                            {
                                scrollInfo.Add(d);
                            }
                        }
                        status = true;
                    }
                }
                else
                {
                    scrollDictionary.Remove(scrollDictionary.Count - 1);
                    if (scrollDictionary.ContainsKey(xZoomLevel))
                    {
                        if (scrollDictionary[xZoomLevel].Count > 0)
                        {
                            scrollInfo.Clear();
                            foreach (DateTime d in scrollDictionary[xZoomLevel])
                            {
                                scrollInfo.Add(d);
                            }
                        }
                        status = true;
                    }
                }
            }

            return status;
        }
        #endregion
        #region F972 Totalizer
        /// <summary>
        /// The toolbar button and the menu item both go through ShowTabularF0TotalizerLog, which
        /// toggles the pane.
        /// </summary>
        private void toolStripButtonF0Totalizer_Click(object sender, EventArgs e)
        {
            ShowTabularF0TotalizerLog();
        }

        /// <summary>
        /// Toggles the totalizer pane using the toolbar button's Checked state. Opening it expands
        /// the right panel and selects the totalizer tab. Closing it collapses the whole panel and
        /// clears the three check marks.
        /// </summary>
        private void ShowTabularF0TotalizerLog()
        {
            //Show F0Log Tab Page
            if (!(toolStripButtonF0TotalizerLog.Checked))
            {

                splitContainer1.Panel2Collapsed = false;

                // The right panel is left 325 pixels wide. For example, a 1200-pixel container
                // puts the splitter at 875.
                splitContainer1.SplitterDistance = splitContainer1.Width - 325;

                tabControl1.SelectedTab = tabPageF0TotalizerLog;

                // Other tabular buttons are unchecked first, so the check marks set next are not
                // cleared by that call.
                UnCheckTabularViewButtons();
                toolStripButtonF0TotalizerLog.Checked = true;
                f0TotalizerLogToolStripMenuItem.Checked = true;
                tabularDataPaneToolStripMenuItem1.Checked = true;


            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonF0TotalizerLog.Checked = false;
                f0TotalizerLogToolStripMenuItem.Checked = false;
                tabularDataPaneToolStripMenuItem1.Checked = false;
            }
        }

        private void f0TotalizerLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The pane is not toggled while the window is minimized; a localized message asks the
            // user to restore it first.
            if (this.WindowState != FormWindowState.Minimized)
            {
                ShowTabularF0TotalizerLog();
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"), LanguageStringManager.GetNlsString("datamanagerpro"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Stores the selected instrument name with each single quote doubled, for example Tank'A
        /// becomes Tank''A, which is the quote escape in DataView filter expressions. It then fills
        /// the process group combo from hashInstrument.
        /// </summary>
        private void comboBoxF0InstrumentTotalizer_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxF0InstrumentTotalizer.SelectedIndex == -1)
                return;

            if (comboBoxF0InstrumentTotalizer.Items[comboBoxF0InstrumentTotalizer.SelectedIndex].ToString().Contains("'") && comboBoxF0InstrumentTotalizer.SelectedIndex != -1)
            {
                strF0InstrumentTotalizer = comboBoxF0InstrumentTotalizer.Items[comboBoxF0InstrumentTotalizer.SelectedIndex].ToString();
                strF0InstrumentTotalizer = strF0InstrumentTotalizer.Replace("'", "''");
            }
            else
            {
                strF0InstrumentTotalizer = comboBoxF0InstrumentTotalizer.Items[comboBoxF0InstrumentTotalizer.SelectedIndex].ToString();

            }



            if (comboBoxF0InstrumentTotalizer != null)
            {
                // The lookup uses the unescaped combo item. Its value is a comma-separated list of
                // process groups, and Split always yields at least one entry, so index 0 is valid.
                string ProcessGroupValues = hashInstrument[comboBoxF0InstrumentTotalizer.Items[comboBoxF0InstrumentTotalizer.SelectedIndex]].ToString();
                string[] ProcessGroupArray
                    = ProcessGroupValues.Split(new char[] { ',' });

                cmbF0TotalizerProcessGroup.Items.Clear();

                for (int i = 0; i < ProcessGroupArray.Length; i++)
                {
                    cmbF0TotalizerProcessGroup.Items.Add(ProcessGroupArray[i]);
                }
                // Selecting index 0 after Clear raises
                // cmbF0TotalizerProcessGroup_SelectedIndexChanged, which rebinds the grid for the
                // new pair.
                cmbF0TotalizerProcessGroup.SelectedIndex = 0;
            }

        }


        /// <summary>
        /// Stores the selected process group with single quotes doubled, then rebinds the grid to
        /// FilterF0LogData when totalizer data exists.
        /// </summary>
        private void cmbF0TotalizerProcessGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbF0TotalizerProcessGroup.SelectedIndex == -1)
            {
                return;
            }
            if (cmbF0TotalizerProcessGroup.Items[cmbF0TotalizerProcessGroup.SelectedIndex].ToString().Contains("'") && cmbF0TotalizerProcessGroup.SelectedIndex != -1)
            {
                strF0TotalizerProcessGroup = cmbF0TotalizerProcessGroup.Items[cmbF0TotalizerProcessGroup.SelectedIndex].ToString();
                strF0TotalizerProcessGroup = strF0TotalizerProcessGroup.Replace("'", "''");
            }
            else
            {
                strF0TotalizerProcessGroup = cmbF0TotalizerProcessGroup.Items[cmbF0TotalizerProcessGroup.SelectedIndex].ToString();

            }

            if (dtF0TotalizerLogData != null && dtF0TotalizerLogData.Rows.Count > 0)
            {
                f0TotalizerdataGridView.Visible = true;
                btnF0TotalizerPrint.Visible = true;

                // The source is cleared and refreshed before rebinding, so columns from the
                // previous binding are not kept.
                f0TotalizerdataGridView.DataSource = null;
                f0TotalizerdataGridView.Refresh();
                f0TotalizerdataGridView.DataSource = FilterF0LogData();
                if (f0TotalizerdataGridView.Columns.Count > 0)
                {
                    f0TotalizerdataGridView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                }
                f0TotalizerdataGridView.Columns[0].DefaultCellStyle.Format = Utility.GetSystemDateFormat(SampleRateType.Second);
                f0TotalizerdataGridView.Columns[0].Width = 125;
                // The Instrument and PG columns are hidden because the combos already select them.
                f0TotalizerdataGridView.Columns["Instrument"].Visible = false;
                f0TotalizerdataGridView.Columns["PG"].Visible = false;
            }
        }


        private void btnF0TotalizerPrint_Click(object sender, EventArgs e)
        {
            // Printing with no table in the dataset shows a localized error and stops.
            if (dataSetF0TotalizerLog.Tables.Count <= 0)
            {
                string strc = LanguageStringManager.GetNlsString("no_data");
                string strb = LanguageStringManager.GetNlsString("print_failed");
                Utility.ErrorMessageBox(strc, strb);
                return;
            }
            DataTable tableF0Totalizer = dataSetF0TotalizerLog.Tables[0];
            if (tableF0Totalizer != null && tableF0Totalizer.Columns.Count > 0)
            {
                // The last two columns are renamed to localized instrument and process group
                // titles for the printout. This changes the column names of the table held in
                // dataSetF0TotalizerLog itself.
                tableF0Totalizer.Columns[tableF0Totalizer.Columns.Count - 2].ColumnName = LanguageStringManager.GetNlsString("instrument");
                tableF0Totalizer.Columns[tableF0Totalizer.Columns.Count - 1].ColumnName = LanguageStringManager.GetNlsString("process_group");
            }
            dataGrid1.DataSource = tableF0Totalizer;
            dataGrid1.TableStyles.Clear();
            // The table style's MappingName must match the table name for the DataGrid to apply
            // it.
            DataGridTableStyle ds = new DataGridTableStyle();
            ds.MappingName = tableF0Totalizer.TableName;
            dataGrid1.TableStyles.Add(ds);
            PrintDG.Print_DataGrid(dataGrid1, null, string.Empty);
        }

        /// <summary>
        /// Sets the totalizer check marks, then returns early when the chart has no traces. For
        /// non-package charts, it builds the grid data and leaves dataSetF0TotalizerLog holding
        /// only the processed table, which the print handler later uses.
        /// </summary>
        private void LoadF0TotalizerLog()
        {

            toolStripButtonF0TotalizerLog.Checked = true;
            tabularDataPaneToolStripMenuItem1.Checked = true;
            f0TotalizerLogToolStripMenuItem.Checked = true;

            if (serializableObject.dataTableTraceList.Rows.Count <= 0)
            {
                return;
            }

            else
            {
                if (!hiDataChartFlags.isOpenPackage)
                {
                    dataSetF0TotalizerLog = ShowF0LogTabularData();
                    // A null result from ShowF0LogTabularData ends the load, leaving the check
                    // marks set.
                    if (dataSetF0TotalizerLog == null)
                    { return; }
                    if (dataSetF0TotalizerLog.Tables.Count > 0)
                    {
                        ShowF0TotalizerTabularDataInGrid(dataSetF0TotalizerLog, hiDataChartFlags.isOpenPackage);
                        // The raw tables are dropped, and the processed table is added only when
                        // it has rows.
                        dataSetF0TotalizerLog.Tables.Clear();
                        if (dtF0TotalizerLogData != null && dtF0TotalizerLogData.Rows.Count > 0)
                        {
                            dataSetF0TotalizerLog.Tables.Add(dtF0TotalizerLogData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds dtF0TotalizerLogData with the first column typed DateTime and the rest as string
        /// columns. For non-package charts it copies every row from all tables in the set. The
        /// result is sorted by TotalizerDateTime and filtered to the visible X-axis range of the
        /// first graph pane. It is then handed to the parser thread, and the combos and grid
        /// headers are set up.
        /// </summary>
        private void ShowF0TotalizerTabularDataInGrid(DataSet dsF0TotalizerLog, bool isOpenPackage)
        {
            dtF0TotalizerLogData = new DataTable();
            for (int i = 0; i < dsF0TotalizerLog.Tables[0].Columns.Count; i++)
            {
                if (i == 0)
                {
                    DataColumn dc = new DataColumn(dsF0TotalizerLog.Tables[0].Columns[i].ColumnName, typeof(DateTime));
                    dtF0TotalizerLogData.Columns.Add(dc);
                }
                else
                {
                    dtF0TotalizerLogData.Columns.Add(dsF0TotalizerLog.Tables[0].Columns[i].ColumnName);
                }
            }

            if (!isOpenPackage)
            {
                for (int i = 0; i < dsF0TotalizerLog.Tables.Count; i++)
                {
                    for (int j = 0; j < dsF0TotalizerLog.Tables[i].Rows.Count; j++)
                    {
                        DataRow dr = dtF0TotalizerLogData.NewRow();
                        for (int k = 0; k < dsF0TotalizerLog.Tables[i].Columns.Count; k++)
                        {
                            if (k == 0)
                            {
                                // The first column is parsed as text with DateTime.Parse, so it
                                // must be a date the current culture can read; other values throw
                                // FormatException.
                                DateTime dt = DateTime.Parse(dsF0TotalizerLog.Tables[i].Rows[j][k].ToString());

                                dr[k] = dt;
                            }
                            else
                            {
                                dr[k] = dsF0TotalizerLog.Tables[i].Rows[j][k];
                            }
                        }
                        dtF0TotalizerLogData.Rows.Add(dr);
                    }
                }

                for (int i = 0; i < dtF0TotalizerLogData.Rows.Count; i++)
                {
                    DateTime dt = DateTime.Parse(dtF0TotalizerLogData.Rows[i][0].ToString());
                    // The date is passed through Utility.FormatDate and written back into the
                    // DateTime column, so the stored value is converted back to a DateTime.
                    dtF0TotalizerLogData.Rows[i][0] = Utility.FormatDate(Convert.ToDateTime(dt));
                }

                dtF0TotalizerLogData.DefaultView.Sort = "TotalizerDateTime ASC";
                GraphPane pane = this.lightGraph1.MasterPane.PaneList[0];

                DateTime startDisplayDate = XDate.XLDateToDateTime(pane.XAxis.Scale.Min);
                DateTime endDisplayDate = XDate.XLDateToDateTime(pane.XAxis.Scale.Max);

                string dtStartString = Utility.DateTimeToSystemDateFormat(startDisplayDate, sampleRateType);
                string dtEndString = Utility.DateTimeToSystemDateFormat(endDisplayDate, sampleRateType);
                DataView view = new DataView();
                // The visible range limits are formatted with the system date format and the
                // sample rate type, then compared inside the filter with the DateTime column as
                // quoted strings.
                string EmployeeNameString = "TotalizerDateTime >= '" + dtStartString + "' and TotalizerDateTime <='" + dtEndString + "'";
                view = dtF0TotalizerLogData.DefaultView;
                view.RowFilter = EmployeeNameString;

                // ToTable copies only the rows passing the filter, in the view's ascending sort
                // order, into a new table.
                dtF0TotalizerLogData = view.ToTable();
            }

            if (dtF0TotalizerLogData != null && dtF0TotalizerLogData.Rows.Count > 0)
            {
                {
                    // RunF0Totalizer replaces dtF0TotalizerLogData on another thread. This loop
                    // keeps the UI pumping messages while that thread is alive.
                    thread = new Thread(new ParameterizedThreadStart(RunF0Totalizer));
                    // The table is passed as the thread argument; RunF0Totalizer assigns its
                    // result back to dtF0TotalizerLogData.
                    thread.Start(dtF0TotalizerLogData);
                    while (thread.IsAlive)
                    {
                        Application.DoEvents();
                    }
                }

            }

            // Selecting the first instrument raises its SelectedIndexChanged handler, which fills
            // the process group combo and, through that combo's handler, binds the grid.
            if (comboBoxF0InstrumentTotalizer.Items.Count > 0)
            {
                comboBoxF0InstrumentTotalizer.SelectedIndex = 0;
            }

            if (dtF0TotalizerLogData != null && dtF0TotalizerLogData.Rows.Count > 0)
            {

                f0progressBar.Visible = false;
                lblf0statusmessage.Visible = false;

                if (f0TotalizerdataGridView != null && f0TotalizerdataGridView.Columns.Count > 0)
                {
                    f0TotalizerdataGridView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                    // Headers are set for the data columns between the date and the last two
                    // columns, using the grid column at the same index as the table column. A name
                    // holding "-:" keeps only the text before it; for example, Flow-:Total shows
                    // as Flow.
                    for (int i = 1; i < dtF0TotalizerLogData.Columns.Count - 2; i++)
                    {
                        string[] charseparator = new string[] { "-:" };
                        string[] DataHeader = dtF0TotalizerLogData.Columns[i].ColumnName.Split(charseparator, StringSplitOptions.None);
                        if (DataHeader.Length > 1)
                        {
                            f0TotalizerdataGridView.Columns[i].HeaderText = DataHeader[0];
                        }
                        else
                        {
                            f0TotalizerdataGridView.Columns[i].HeaderText = dtF0TotalizerLogData.Columns[i].ColumnName;

                        }
                    }
                }
            }


        }

        /// <summary>
        /// Runs on the thread started in ShowF0TotalizerTabularDataInGrid. It copies the global UI
        /// culture when one is set, so culture-dependent work on this thread uses it. The parser is
        /// built from the chart's trace point lists and the channel tags of the trace list.
        /// </summary>
        private void RunF0Totalizer(Object dtF0TotalizerLog)
        {

            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }

            DataTable dt = (DataTable)dtF0TotalizerLog;
            DataManagerProfessional.Classes.F0TotalizerLogParser objF0TotalizerLogParser = new DataManagerProfessional.Classes.F0TotalizerLogParser(FetchPointPairListWithHeaderFromChartList(chartTraceInfo.arChartList), FetchChannelTagsFromTraceList(serializableObject));
            dtF0TotalizerLogData = objF0TotalizerLogParser.LoadF0TotalizerDataAndTabularChannelData(dt);
        }


        /// <summary>
        /// Returns one tag per trace row, taken from column index 5, or null when no object is
        /// given.
        /// </summary>
        private List<string> FetchChannelTagsFromTraceList(SerializableObjects serializableObj)
        {
            if (serializableObj == null)
            { return null; }

            List<string> lstChannelTags = new List<string>();

            foreach (DataRow item in serializableObj.dataTableTraceList.Rows)
            {
                lstChannelTags.Add(item[5].ToString());
            }

            return lstChannelTags;
        }

        /// <summary>
        /// Casts each chart list entry to PointPairListWithHeader. An entry of another type throws
        /// InvalidCastException, and a null list gives null.
        /// </summary>
        private List<PointPairListWithHeader> FetchPointPairListWithHeaderFromChartList(ArrayList arChartList)
        {
            if (arChartList == null)
            {
                return null;
            }

            List<PointPairListWithHeader> lstPPLWH = new List<PointPairListWithHeader>();
            for (int i = 0; i < arChartList.Count; i++)
            {
                lstPPLWH.Add((PointPairListWithHeader)arChartList[i]);
            }

            return lstPPLWH;
        }

        /// <summary>
        /// Hides the grid and print button and shows the progress bar and status text while
        /// LoadF0TotalizerLog rebuilds the data. The progress indicators are hidden afterwards; the
        /// grid becomes visible again only when a process group is selected with data present.
        /// </summary>
        private void UpdateF0TabularData()
        {
            if (f0TotalizerdataGridView != null)
            {
                f0TotalizerdataGridView.Visible = false;
                btnF0TotalizerPrint.Visible = false;
                f0TotalizerdataGridView.Refresh();
            }
            f0progressBar.Visible = true;
            lblf0statusmessage.Visible = true;

            LoadF0TotalizerLog();

            f0progressBar.Visible = false;
            lblf0statusmessage.Visible = false;
        }

        #endregion 
    }
}
