/*
 * Lays out and shows or hides the value-indicator group boxes, toggles horizontal and vertical
 * panning, and deletes this chart's temporary folder when the form closes. Most of the code
 * computes the chart's time span and the list of dates behind each scroll-bar page, reading
 * archive file headers and parsers for every trace. Trace i is looked up both in
 * chartTraceInfo.arChartList and in row i of serializableObject.dataTableTraceList, whose column
 * 16 holds that trace's archive file paths, so the two must stay in the same order.
 * CalculateScrollbarMinMax reads chartMin, chartMax and the chartDayLightRange flags, so those
 * must be set before it runs; in quick view, CalculateChartMinChartMax sets them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Stacks the 24 indicator controls in one column at x = 6, starting at y = 21 and spaced
        /// 62 pixels apart, so control n sits at y = 21 + 62 × (n − 1); control 24 lands at y =
        /// 1447. Each position is computed from the previous control, so changing the first
        /// location shifts the whole column. The isVisible argument does not affect the layout; it
        /// is only passed on.
        /// </summary>
        private void ShowHideValueIndicatorGroupBox(bool isVisible)
        {


            this.valueIndicatorControl1.Location = new Point(6, 21);
            this.valueIndicatorControl2.Location = new Point(6, this.valueIndicatorControl1.Location.Y + 62);
            this.valueIndicatorControl3.Location = new Point(6, this.valueIndicatorControl2.Location.Y + 62);
            this.valueIndicatorControl4.Location = new Point(6, this.valueIndicatorControl3.Location.Y + 62);
            this.valueIndicatorControl5.Location = new Point(6, this.valueIndicatorControl4.Location.Y + 62);
            this.valueIndicatorControl6.Location = new Point(6, this.valueIndicatorControl5.Location.Y + 62);
            this.valueIndicatorControl7.Location = new Point(6, this.valueIndicatorControl6.Location.Y + 62);
            this.valueIndicatorControl8.Location = new Point(6, this.valueIndicatorControl7.Location.Y + 62);
            this.valueIndicatorControl9.Location = new Point(6, this.valueIndicatorControl8.Location.Y + 62);
            this.valueIndicatorControl10.Location = new Point(6, this.valueIndicatorControl9.Location.Y + 62);
            this.valueIndicatorControl11.Location = new Point(6, this.valueIndicatorControl10.Location.Y + 62);
            this.valueIndicatorControl12.Location = new Point(6, this.valueIndicatorControl11.Location.Y + 62);
            this.valueIndicatorControl13.Location = new Point(6, this.valueIndicatorControl12.Location.Y + 62);
            this.valueIndicatorControl14.Location = new Point(6, this.valueIndicatorControl13.Location.Y + 62);
            this.valueIndicatorControl15.Location = new Point(6, this.valueIndicatorControl14.Location.Y + 62);
            this.valueIndicatorControl16.Location = new Point(6, this.valueIndicatorControl15.Location.Y + 62);
            this.valueIndicatorControl17.Location = new Point(6, this.valueIndicatorControl16.Location.Y + 62);
            this.valueIndicatorControl18.Location = new Point(6, this.valueIndicatorControl17.Location.Y + 62);
            this.valueIndicatorControl19.Location = new Point(6, this.valueIndicatorControl18.Location.Y + 62);
            this.valueIndicatorControl20.Location = new Point(6, this.valueIndicatorControl19.Location.Y + 62);
            this.valueIndicatorControl21.Location = new Point(6, this.valueIndicatorControl20.Location.Y + 62);
            this.valueIndicatorControl22.Location = new Point(6, this.valueIndicatorControl21.Location.Y + 62);
            this.valueIndicatorControl23.Location = new Point(6, this.valueIndicatorControl22.Location.Y + 62);
            this.valueIndicatorControl24.Location = new Point(6, this.valueIndicatorControl23.Location.Y + 62);
            // Layout comes first, so the boxes are already in place when they are enabled or
            // disabled.
            ShowHideValueIndicatorGroupBoxHighResolution(isVisible);
        }

        /// <summary>
        /// Splits the 24 indicator slots at the number of trace rows. Slots 1 to that count get
        /// isVisible and the remaining slots up to 24 get the opposite. For example, with 3 traces
        /// and isVisible true, slots 1–3 are enabled and slots 4–24 are disabled.
        /// </summary>
        private void ShowHideValueIndicatorGroupBoxHighResolution(bool isVisible)
        {
            int analogTraceCount = 0;

            analogTraceCount = this.serializableObject.dataTableTraceList.Rows.Count;

            ShowHideActualValueIndicatorGroupBox(1, analogTraceCount, isVisible);
            // With 24 or more traces this range is empty because its start exceeds 24. With no
            // traces, the first call does nothing and all 24 slots receive !isVisible.
            ShowHideActualValueIndicatorGroupBox(analogTraceCount + 1, 24, !isVisible);
        }

        /// <summary>
        /// Walks an inclusive range of slot numbers, starting at 1, and sets each one the same way.
        /// If startGroupBox is greater than endGroupBox the loop body never runs.
        /// </summary>
        private void ShowHideActualValueIndicatorGroupBox(int startGroupBox, int endGroupBox, bool isVisible)
        {
            for (int i = startGroupBox; i <= endGroupBox; i++)
            {
                EnableDisableGroupBox(i, isVisible);
            }
        }

        /// <summary>
        /// Toggles horizontal panning. Before that it cancels any pending chart operation,
        /// remembers whether the two cursors were visible, and hides both cursors and their four
        /// indicators.
        /// </summary>
        private void horizontalPanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Make sure that there are no 'Zoom Out', 'Add/Delete Mouse Cursor',
            // or previously selected cursor operations in progress
            
            hiDataChartHelper.CancelAllChartOperations(this.lightGraph1);
            
            
            // The current visibility must be saved before the hiding below; if the order were
            // reversed, isCursor1Visible and isCursor2Visible would always record false.
            if (this.chartCursors.Cursor1 != null)
            {
                this.isCursor1Visible = this.chartCursors.Cursor1.IsVisible;
            }
            if (this.chartCursors.Cursor2 != null)
            {
                this.isCursor2Visible = this.chartCursors.Cursor2.IsVisible;
            }

            // Each cursor and indicator is checked for null on its own, so hiding works even when
            // only some of them have been created.
            if (this.chartCursors.Cursor1 != null)
            {
                this.chartCursors.Cursor1.IsVisible = false;
            }
            if (this.chartCursors.Cursor2 != null)
            {
                this.chartCursors.Cursor2.IsVisible = false;
            }
            if (this.chartCursors.Cursor1TopIndicator != null)
            {
                this.chartCursors.Cursor1TopIndicator.IsVisible = false;
            }
            if (this.chartCursors.Cursor1BottomIndicator != null)
            {
                this.chartCursors.Cursor1BottomIndicator.IsVisible = false;
            }
            if (this.chartCursors.Cursor2TopIndicator != null)
            {
                this.chartCursors.Cursor2TopIndicator.IsVisible = false;
            }
            if (this.chartCursors.Cursor2BottomIndicator != null)
            {
                this.chartCursors.Cursor2BottomIndicator.IsVisible = false;
            }

          
                            
            // Both pan flags are written from their menu items, not just the one that changed, so
            // the graph always matches both check marks.
            horizontalPanToolStripMenuItem.Checked = !horizontalPanToolStripMenuItem.Checked; // update Horizontal Pan menu item
            this.lightGraph1.IsEnableHPan = horizontalPanToolStripMenuItem.Checked;
            this.lightGraph1.IsEnableVPan = verticalPanToolStripMenuItem.Checked;

          
            // Forces a repaint so the hidden cursors and the new pan mode take effect on screen at
            // once.
            lightGraph1.Invalidate();
        }

        /// <summary>
        /// Mirrors the horizontal handler for the vertical menu item: it cancels operations, saves
        /// and hides the cursors, flips the vertical check mark, and copies both menu states into
        /// the graph.
        /// </summary>
        private void verticalPanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Make sure that there are no 'Zoom Out', 'Add/Delete Mouse Cursor',
            // or previously selected cursor operations in progress
            hiDataChartHelper.CancelAllChartOperations(this.lightGraph1);
            

            // As in the horizontal handler, visibility is captured before the cursors are hidden.
            if (this.chartCursors.Cursor1 != null)
            {
                this.isCursor1Visible = this.chartCursors.Cursor1.IsVisible;
            }
            if (this.chartCursors.Cursor2 != null)
            {
                this.isCursor2Visible = this.chartCursors.Cursor2.IsVisible;
            }

            if (this.chartCursors.Cursor1 != null)
            {
                this.chartCursors.Cursor1.IsVisible = false;
            }
            if (this.chartCursors.Cursor2 != null)
            {
                this.chartCursors.Cursor2.IsVisible = false;
            }
            if (this.chartCursors.Cursor1TopIndicator != null)
            {
                this.chartCursors.Cursor1TopIndicator.IsVisible = false;
            }
            if (this.chartCursors.Cursor1BottomIndicator != null)
            {
                this.chartCursors.Cursor1BottomIndicator.IsVisible = false;
            }
            if (this.chartCursors.Cursor2TopIndicator != null)
            {
                this.chartCursors.Cursor2TopIndicator.IsVisible = false;
            }
            if (this.chartCursors.Cursor2BottomIndicator != null)
            {
                this.chartCursors.Cursor2BottomIndicator.IsVisible = false;
            }

           
                        
            // Only the vertical item is flipped here, but both flags are reassigned so the
            // horizontal setting is kept as well.
            verticalPanToolStripMenuItem.Checked = !verticalPanToolStripMenuItem.Checked; // update Vertical Pan menu item
            this.lightGraph1.IsEnableHPan = horizontalPanToolStripMenuItem.Checked;
            this.lightGraph1.IsEnableVPan = verticalPanToolStripMenuItem.Checked;
            
            lightGraph1.Invalidate();
        }

        /// <summary>
        /// Runs after the form has closed, so removing the extracted files cannot disturb a chart
        /// that is still displayed.
        /// </summary>
        private void HiDataChart_FormClosed(object sender, FormClosedEventArgs e)
        {
            
            CleanTempFolderData();
        }

        /// <summary>
        /// Deletes this chart's folder under the system temp directory, if it exists. The folder
        /// name is "dmPro" followed by chartID, so each chart instance cleans up only its own
        /// folder.
        /// </summary>
        private void CleanTempFolderData()
        {
            string tempPath = Path.GetTempPath();
            // Path.GetTempPath returns a path that ends with a separator, so plain concatenation
            // gives a folder directly inside temp; for example, chartID 7 gives "<temp>dmPro7".
            string unCompressPath = tempPath + "dmPro" + chartID.ToString();

            if (Directory.Exists(unCompressPath))
            {
                DirectoryInfo di = new DirectoryInfo(unCompressPath);
                CleanDirectories(di);
            }
        }

        /// <summary>
        /// First clears the read-only flag on every file in the tree, then deletes the tree, so the
        /// recursive delete is not stopped by read-only files.
        /// </summary>
        private void CleanDirectories(DirectoryInfo sourceDirectory)
        {
            MakeFilesDeleteable(sourceDirectory);

            try
            {
                // Access and I/O failures are shown in an error box instead of being thrown, so
                // closing the form still finishes. Any other exception type propagates.
                sourceDirectory.Delete(true);
            }
            catch (UnauthorizedAccessException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
            catch (IOException e)
            {
                Utility.ErrorMessageBox(e.Message);
            }
        }

        /// <summary>
        /// Recursively clears the read-only flag on every file below sourceDirectory, including its
        /// own files. A failure to change one file's flag is ignored and the walk continues.
        /// </summary>
        private void MakeFilesDeleteable(DirectoryInfo sourceDirectory)
        {
            foreach (DirectoryInfo di in sourceDirectory.GetDirectories())
            {
                // A subdirectory that has children is handled by recursion, which also clears its
                // own files in the final loop. A leaf subdirectory's files are cleared right here,
                // so every level is covered exactly once.
                if (di.GetDirectories().Length >= 1)
                {
                    MakeFilesDeleteable(di);
                }
                else
                {
                    foreach (FileInfo subFi in di.GetFiles())
                    {
                        try
                        {
                            // An ArgumentException on one file is swallowed, so that file may stay
                            // read-only and can make the later delete fail.
                            subFi.IsReadOnly = false;
                        }
                        catch (ArgumentException)
                        {
                            // Do Nothing
                        }
                    }
                }
            }
            // This directory's own files are handled last, after all subdirectories.
            foreach (FileInfo fi in sourceDirectory.GetFiles())
            {
                try
                {
                    fi.IsReadOnly = false;
                }
                catch (ArgumentException)
                {
                    // Do Nothing
                }
            }
        }

        /// <summary>
        /// Sets chartStartDate and chartEndDate from the first and last X value of each trace's
        /// first point list, using XDate doubles. The end date is always the latest last point. The
        /// start date is the latest first point when any trace has reached MaximumRecordsRead
        /// points; otherwise it is the earliest first point. In quick view it also recomputes
        /// chartMin and chartMax from the archive files and copies them into the trace range.
        /// </summary>
        private void CalculateMinMaxDateForMaximumBlockRange()
        {
            // Thread is set again for consistency in print event
            if (GlobalData.globalCultureInfo != null)
            {
                // The UI culture is set again because this method can run from a different thread
                // or event path than the one that first set it.
                System.Threading.Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }
            bool is12kExceeds = PointPairCountExceeds12K();

            // The end date starts at the smallest DateTime so that any real end replaces it. The
            // start date starts at the opposite extreme to its comparison: MinValue when
            // CalculateChartMinMax keeps the maximum, MaxValue when it keeps the minimum.
            chartDetailsInfo.chartEndDate = (double)new XDate(DateTime.MinValue);
            chartDetailsInfo.chartStartDate = is12kExceeds ? (double)(new XDate(DateTime.MinValue)) : (double)(new XDate(DateTime.MaxValue));

            // If no trace has any points, both dates keep their starting sentinel values.
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                PointPairListWithHeader pl = (PointPairListWithHeader)(chartTraceInfo.arChartList[i]);

                // Traces with no points are skipped. The first and last entries are taken as the
                // start and end, which relies on each list being in ascending X order.
                if (((IList<PointPair>)pl.pointPairList[0]).Count > 0)
                {
                    DateTime rangeStartTime = XDate.XLDateToDateTime(((PointPairBase)((IList<PointPair>)pl.pointPairList[0])[0]).X);
                    DateTime rangeEndTime = XDate.XLDateToDateTime(((PointPairBase)((IList<PointPair>)pl.pointPairList[0])[((IList<PointPair>)pl.pointPairList[0]).Count - 1]).X);
                    CalculateChartMinMax(rangeStartTime, rangeEndTime, is12kExceeds);
                }
            }
            //Quick View will show just Chart range not all Archive range, and will return from here.

            if (IsQuickView)
            {
                // Quick view uses the range of the archive files instead of the loaded points, and
                // that range overrides the trace start and end dates.
                CalculateChartMinChartMax();
                //Assigning Quick View ranges to Trace Min and Max range
                chartTraceInfo.traceStartDate = chartDetailsInfo.chartMin;
                chartTraceInfo.traceEndDate = chartDetailsInfo.chartMax;
            }
           

        }

        /// <summary>
        /// Finds the span of all traces' archive files. For each trace it takes the start from the
        /// first file's header and the end from the last file's header, which relies on column 16
        /// listing files in time order. newestDate tracks the earliest start and oldestDate the
        /// latest end, despite their names. Files marked as daylight saving push the affected bound
        /// one hour later and set the matching chartDayLightRange flag, which
        /// CalculateScrollbarMinMax later undoes. The flags are only ever set to true here, never
        /// cleared.
        /// </summary>
        private void CalculateChartMinChartMax()
        {
            //Get Archive files range to display in Quick View mode
            DateTime oldestDate = DateTime.MinValue;
            DateTime newestDate =  DateTime.MaxValue;
            DateTime chartRangeDate_latest = DateTime.Now;

            for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
            {
                // Column 16 holds an ArrayList of archive file paths for this trace; a trace with
                // no files contributes nothing.
                ArrayList arArchiveFiles = (ArrayList)serializableObject.dataTableTraceList.Rows[i][16];

                if (arArchiveFiles.Count == 0)
                {
                    continue;
                }

                DataManagerProfessional.Classes.FileHeaderManager fhd1 = new DataManagerProfessional.Classes.FileHeaderManager(arArchiveFiles[0].ToString());
                // RecordStartDate is passed to the DateTime constructor, so it is a tick count;
                // RecordEndDate below is already a DateTime.
                chartRangeDate_latest = new DateTime(fhd1.RecordStartDate);
                // A start before year 1753 makes the whole trace count as unusable. Its header is
                // closed and neither its start nor its end is considered.
                if (chartRangeDate_latest.Year < 1753)
                {
                    fhd1.CloseFiles();
                    continue;
                }

                // Only a start earlier than every start seen so far replaces newestDate.
                if (chartRangeDate_latest < newestDate)
                {
                    newestDate = chartRangeDate_latest;

                    DateTime chartNewestDTLocal = new DateTime(fhd1.RecordStartDate);

                    // For this file schema the start-block daylight marker decides the shift. For
                    // other schemas the file-level daylight flag decides it, except for CSV
                    // channel files, which never shift.
                    if (fhd1.InstrumentFileSchema == DataManagerPro.BusinessLogic.ENUMS.FileSchema.PRIDERIX200LogFileSchema)
                    {

                        if (fhd1.IsDayLightSavingStartBlock == true)
                        {
                            chartNewestDTLocal = chartNewestDTLocal.AddHours(1);
                            newestDate = newestDate.AddHours(1);
                            chartDayLightRange.isChartMinDayLightRange = true;
                        }
                    }
                    else if (fhd1.IsDaylightSavingFile && fhd1.FileType != DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                    {
                        chartNewestDTLocal = chartNewestDTLocal.AddHours(1);
                        newestDate = newestDate.AddHours(1);
                        chartDayLightRange.isChartMinDayLightRange = true;
                    }



                    if (chartNewestDTLocal < newestDate)
                    {
                        newestDate = chartNewestDTLocal;
                    }

                }

                // With several files, the first header is closed and the last file is opened for
                // the end date; with one file, the same header serves both bounds.
                if (arArchiveFiles.Count > 1)
                {
                    fhd1.CloseFiles();

                    fhd1 = new DataManagerProfessional.Classes.FileHeaderManager(arArchiveFiles[arArchiveFiles.Count - 1].ToString());
                }

                // The end date is taken even when the start was not the earliest, because the
                // latest end can come from any trace.
                chartRangeDate_latest = fhd1.RecordEndDate;

                // Only a strictly later end replaces oldestDate. The daylight shift below uses the
                // end-block marker for this schema.
                if (chartRangeDate_latest > oldestDate)
                {
                    oldestDate = fhd1.RecordEndDate;

                    if (fhd1.InstrumentFileSchema == DataManagerPro.BusinessLogic.ENUMS.FileSchema.PRIDERIX200LogFileSchema)
                    {

                        if (fhd1.IsDayLightSavingEndBlock == true)
                        {
                            chartDayLightRange.isChartMaxDayLightRange = true;
                            oldestDate = oldestDate.AddHours(1);
                        }
                    }
                    else if (fhd1.IsDaylightSavingFile && fhd1.FileType != DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                    {
                        chartDayLightRange.isChartMaxDayLightRange = true;
                        oldestDate = oldestDate.AddHours(1);
                    }
                }


                fhd1.CloseFiles();
            }

            // If this guard fires, chartMin and chartMax keep their previous values. If no trace
            // was usable, newestDate stays at DateTime.MaxValue and is stored as it is.
            if (newestDate.Year < 1753)
            {
                return;
            }

            // The result is stored as XDate doubles, matching the other chart date fields.
            chartDetailsInfo.chartMin = (double)new XDate(newestDate);
            chartDetailsInfo.chartMax = (double)new XDate(oldestDate);
           
        }

        /// <summary>
        /// Outside chart creation and editing, this rebuilds scrollInfo, the sorted list of dates
        /// that mark scroll-page boundaries, and sets scrollBarMax. It counts the records of every
        /// trace's archive files, newest file first, and adds a date each time the running count
        /// passes into a new page of MaximumRecordsRead / 2 records. It subtracts records that an
        /// earlier trace's files already cover. MaximumRecordsRead must be at least 2, since half
        /// of it is used as a divisor. During creation or editing, the values are taken from
        /// createChart instead.
        /// </summary>
        private void CalculateScrollbarMinMax()
        {
            if (!isCreateChart && !hiDataChartFlags.isEditChart)
            {
                int recordsCount = 0;
                scrollInfo.Clear();
                // chartMax is the newest boundary. The hour added for daylight saving is removed
                // so that boundaries match the unshifted block dates.
                DateTime chartRangeDate = XDate.XLDateToDateTime(chartDetailsInfo.chartMax);
                if (chartDayLightRange.isChartMaxDayLightRange)
                {
                    chartRangeDate = chartRangeDate.AddHours(-1);
                }
                scrollInfo.Add(chartRangeDate);

                for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
                {
                    // recordsCount is not reset per trace; it keeps growing across all traces and
                    // files, so page numbers continue from one trace to the next.
                    ArrayList arArchiveFiles = (ArrayList)serializableObject.dataTableTraceList.Rows[i][16];
                    int blockSize = chartDetailsInfo.MaximumRecordsRead / 2;

                    // Files are walked newest to oldest, so pages are counted back from the end of
                    // the data.
                    for (int j = arArchiveFiles.Count - 1; j >= 0; j--)
                    {
                        DataManagerProfessional.Classes.FileHeaderManager fhdTrace = new DataManagerProfessional.Classes.FileHeaderManager(arArchiveFiles[j].ToString());
                        string nextFilePath = string.Empty;
                        DataManagerProfessional.Classes.FileHeaderManager fhdNextTrace = null;
                        int matchingPosition = 0;
                        // Every file except the last also opens the next file's header, to detect
                        // overlap. Both headers are closed on each path, including the early
                        // continue.
                        if (j < arArchiveFiles.Count - 1)
                        {
                            nextFilePath = arArchiveFiles[j + 1].ToString();
                            fhdNextTrace = new DataManagerProfessional.Classes.FileHeaderManager(nextFilePath);
                        }

                        int totalValues = 0;
                        int blockNum = 0;

                        // Binary files are split into analog and digital parsers by the header
                        // check. The two branches differ only in the details noted below.
                        if (fhdTrace.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryChannelDataFile ||
                            fhdTrace.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryBatchDataFile)
                        {
                            bool isAnalog = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();

                            if (isAnalog)
                            {
                                // analog
                                DataManagerProfessional.Classes.BinaryAnalogFileParser baf = new DataManagerProfessional.Classes.BinaryAnalogFileParser();

                                baf.FileName = arArchiveFiles[j].ToString();
                                baf.ReadFileHeader(arArchiveFiles[j].ToString());

                                // When files of earlier traces bracket this file's range,
                                // CompareBlockCount decides how much of it is already counted. A
                                // result of 0 or less skips the file entirely, so it adds no
                                // records and no dates.
                                if (FileForRangeExist(i, fhdTrace))
                                {
                                    int blockRecordsCount = GetRecords(baf.BlockCount, baf.MaxSamples);
                                    matchingPosition = CompareBlockCount(i, fhdTrace, blockRecordsCount);

                                    // continue skips the closing at the end of the loop body, so
                                    // both headers are closed here first.
                                    if (matchingPosition <= 0)
                                    {
                                        fhdTrace.CloseFiles();
                                        if (fhdNextTrace != null)
                                        {
                                            fhdNextTrace.CloseFiles();
                                        }
                                        continue;
                                    }
                                }

                                // The whole file is loaded only after the skip test, so skipped
                                // files are never read fully.
                                baf.BinaryFileContent = File.ReadAllBytes(arArchiveFiles[j].ToString());

                                totalValues = 0;
                                blockNum = 0;
                                // If the next file starts before this one ends, only blocks up to
                                // the block holding the next file's start are walked, so the
                                // overlap is counted once. Otherwise every block is walked.
                                if (fhdNextTrace != null)
                                {
                                    DateTime nextRangeDate = new DateTime(fhdNextTrace.RecordStartDate);
                                    if (nextRangeDate < fhdTrace.RecordEndDate)
                                    {
                                        int blockIndex = baf.GetBlockNumberForDate(nextRangeDate);
                                        blockNum = blockIndex;
                                    }
                                    else
                                    {
                                        blockNum = baf.BlockCount;
                                    }
                                }
                                else
                                {
                                    blockNum = baf.BlockCount;
                                }

                                // This analog path starts one block below blockNum, while the
                                // digital path below starts at blockNum itself. Both stop at block
                                // 1.
                                blockNum--;
                                for (int k = blockNum; k >= 1; k--)
                                {
                                    // prevBlocknum converts the records from already-processed
                                    // files into blocks, and the running total for this file is
                                    // added on top. blocknum is therefore the overall block
                                    // position of block k counted from the newest data.
                                    int prevBlocknum = GetBlocks(recordsCount, baf.MaxSamples);
                                    totalValues += baf.GetSamplesInBlock(k);
                                    int blocknum = prevBlocknum + GetBlocks(totalValues, baf.MaxSamples);
                                    int scrollCount = 0;
                                    // When a half window holds more than one block, the block
                                    // position is divided by the number of blocks per half window
                                    // to give a page number. Otherwise each block is its own page.
                                    if (chartDetailsInfo.MaximumRecordsRead > baf.MaxSamples)
                                    {
                                        scrollCount = blocknum / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, baf.MaxSamples);
                                    }
                                    else
                                    {
                                        scrollCount = blocknum;
                                    }

                                    DataManagerPro.BusinessLogic.DTO.BlockDateRange blockDateRange = baf.GetBlockDateRange(k);

                                    // Blocks whose range start is DateTime.MinValue carry no
                                    // usable date and add no boundary.
                                    if (blockDateRange.start != DateTime.MinValue)
                                    {
                                        if ((scrollInfo.Count == 0))
                                        {
                                            scrollInfo.Add(blockDateRange.start);
                                        }
                                        // A date is added only when this block's page number is
                                        // larger than the number of pages already marked, and only
                                        // if the date is not already listed. For example, with 5
                                        // blocks per page, blocknum 10 gives page 2, and a date is
                                        // added only while scrollInfo holds at most 2 entries.
                                        if (((scrollInfo.Count - 1) < scrollCount) && scrollInfo.IndexOf(blockDateRange.start) == -1)
                                        {
                                            scrollInfo.Add(blockDateRange.start);
                                        }
                                    }
                                }

                                // matchingPosition is 0 unless CompareBlockCount returned a
                                // positive count. That count is taken off this file's
                                // contribution.
                                recordsCount = recordsCount + totalValues - matchingPosition;
                            }
                            else
                            {
                                // digital
                                DataManagerProfessional.Classes.BinaryDigitalFileParser baf = new DataManagerProfessional.Classes.BinaryDigitalFileParser();

                                baf.FileName = arArchiveFiles[j].ToString();
                                baf.ReadFileHeader(arArchiveFiles[j].ToString());

                                if (FileForRangeExist(i, fhdTrace))
                                {
                                    int blockRecordsCount = GetRecords(baf.BlockCount, baf.MaxSamples);
                                    matchingPosition = CompareBlockCount(i, fhdTrace, blockRecordsCount);

                                    if (matchingPosition <= 0)
                                    {
                                        fhdTrace.CloseFiles();
                                        if (fhdNextTrace != null)
                                        {
                                            fhdNextTrace.CloseFiles();
                                        }
                                        continue;
                                    }
                                }

                                baf.BinaryFileContent = File.ReadAllBytes(arArchiveFiles[j].ToString());

                                totalValues = 0;
                                blockNum = 0;
                                if (fhdNextTrace != null)
                                {
                                    DateTime nextRangeDate = new DateTime(fhdNextTrace.RecordStartDate);
                                    if (nextRangeDate < fhdTrace.RecordEndDate)
                                    {
                                        int blockIndex = baf.GetBlockNumberForDate(nextRangeDate);
                                        blockNum = blockIndex;
                                    }
                                    else
                                    {
                                        blockNum = baf.BlockCount;
                                    }
                                }
                                else
                                {
                                    blockNum = baf.BlockCount;
                                }


                                // The digital walk starts at blockNum without the decrement used
                                // in the analog path.
                                for (int k = blockNum; k >= 1; k--)
                                {
                                    int prevBlocknum = GetBlocks(recordsCount, baf.MaxSamples);
                                    totalValues += baf.GetSamplesInBlock(k);
                                    int blocknum = prevBlocknum + GetBlocks(totalValues, baf.MaxSamples);
                                    int scrollCount = 0;
                                    if (chartDetailsInfo.MaximumRecordsRead > baf.MaxSamples)
                                    {
                                        scrollCount = blocknum / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, baf.MaxSamples);
                                    }
                                    else
                                    {
                                        scrollCount = blocknum;
                                    }

                                    DataManagerPro.BusinessLogic.DTO.BlockDateRange blockDateRange = baf.GetBlockDateRange(k);

                                    // Unlike the analog path, block start dates are added here
                                    // without a DateTime.MinValue check.
                                    if ((scrollInfo.Count == 0))
                                    {
                                        scrollInfo.Add(blockDateRange.start);
                                    }
                                    if (((scrollInfo.Count - 1) < scrollCount) && scrollInfo.IndexOf(blockDateRange.start) == -1)
                                    {
                                        scrollInfo.Add(blockDateRange.start);
                                    }

                                }

                                recordsCount = recordsCount + totalValues - matchingPosition;
                            }
                        }

                        // This is a separate if rather than an else, but binary and CSV file types
                        // are distinct, so at most one of the two branches runs for a file.
                        if (fhdTrace.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile ||
                            fhdTrace.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvBatchDataFile)
                        {
                            // analog CSV File
                            DataManagerProfessional.Classes.CsvAnalogFileParser caf = new DataManagerProfessional.Classes.CsvAnalogFileParser();

                            caf.FileName = arArchiveFiles[j].ToString();
                            totalValues = 0;
                            if (FileForRangeExist(i, fhdTrace))
                            {
                                // The record count for the overlap comparison is read before
                                // ReadCsvFile is called.
                                int blockRecordsCount = caf.RecordCounts;
                                matchingPosition = CompareBlockCount(i, fhdTrace, blockRecordsCount);

                                if (matchingPosition <= 0)
                                {
                                    fhdTrace.CloseFiles();
                                    if (fhdNextTrace != null)
                                    {
                                        fhdNextTrace.CloseFiles();
                                    }
                                    continue;
                                }
                            }

                            caf.ReadCsvFile(arArchiveFiles[j].ToString());
                            // The record count is taken as one less than the content length.
                            totalValues = caf.CsvFileContent.Length - 1;

                            if (fhdNextTrace != null)
                            {
                                DateTime nextRangeDate = new DateTime(fhdNextTrace.RecordStartDate);
                                // On overlap with the next file, the position of the next file's
                                // start date becomes the record count, so later records are left
                                // to the next file.
                                if (nextRangeDate < fhdTrace.RecordEndDate)
                                {
                                    int blockIndex = caf.GetBlockNumberForDate(nextRangeDate);
                                    totalValues = blockIndex;
                                }
                            }

                            int pOffset = recordsCount;
                            blockSize = chartDetailsInfo.MaximumRecordsRead / 2;
                            // Counts back from the newest record in steps of half a window. For
                            // example, recordsCount 300, totalValues 1000 and MaximumRecordsRead
                            // 1000 give blockSize 500 and loopStop 1300 / 500 = 2. Positions 1300,
                            // 800 and 300 are tried, and 800 and 300 add dates.
                            int loopStop = (pOffset + totalValues) / (chartDetailsInfo.MaximumRecordsRead / 2);

                            for (int k = 0; k <= loopStop; k++)
                            {
                                int position = pOffset + totalValues - (k * blockSize);

                                // Only positions that fall inside this file (below totalValues)
                                // produce a date. Positions still above it belong to pages of
                                // newer files.
                                if (position < totalValues)
                                {
                                    // Once a position drops below 16 the walk stops, since every
                                    // later position is smaller.
                                    if (position < 16)
                                    {
                                        break;
                                    }

                                    DateTime rangeStart = caf.GetBlockDateRange(position);

                                    if (scrollInfo.IndexOf(rangeStart) == -1)
                                    {
                                        scrollInfo.Add(rangeStart);
                                    }
                                }
                            }
                            // The file's records, minus any already counted for an earlier trace,
                            // extend the running total used by the next file.
                            recordsCount = recordsCount + totalValues - matchingPosition;
                        }
                        fhdTrace.CloseFiles();
                        if (fhdNextTrace != null)
                        {
                            fhdNextTrace.CloseFiles();
                        }
                    } // inner for of channel loop
                } // outer for of channel loop
                // Number of pages = ceil(recordsCount / (MaximumRecordsRead / 2)), and the maximum
                // index is one less. For example, 2300 records with MaximumRecordsRead 1000 give
                // 4.6, then 5, then 4. With no records the maximum is −1.
                double dScrollBarMax = Convert.ToDouble(recordsCount);
                dScrollBarMax = dScrollBarMax / (chartDetailsInfo.MaximumRecordsRead / 2);
                dScrollBarMax = Math.Ceiling(dScrollBarMax);
                dScrollBarMax = dScrollBarMax - 1;
                scrollBarMax = Convert.ToInt32(dScrollBarMax);
                // The position starts at the maximum, so the bar opens on the newest page. The
                // field scrollCount here is separate from the local scrollCount inside the block
                // loops.
                scrollPosition = scrollBarMax;
                scrollCount = scrollPosition;

                // The oldest boundary is chartMin, with any daylight hour removed as was done for
                // chartMax.
                DateTime rangeDate = XDate.XLDateToDateTime(chartDetailsInfo.chartMin);
                if (chartDayLightRange.isChartMinDayLightRange)
                {
                    rangeDate = rangeDate.AddHours(-1);
                }
                scrollInfo.Add(rangeDate);
                // Sorting puts boundaries from all traces and files in ascending order, since they
                // were collected newest first and trace by trace.
                scrollInfo.Sort();
            }
            else
            {
                // During creation or editing, the boundary list and maximum computed by
                // createChart are used instead of recomputing them.
                scrollInfo = this.createChart.ScrollInfo;
                scrollBarMax = createChart.ScrollBarMax;
                if (createChart.backgroundWorker1.IsBusy)
                {
                    // While createChart's worker is still running, the maximum is derived from the
                    // boundaries collected so far. N dates bound N − 1 pages, so the last index is
                    // N − 2; for example, 6 dates give a maximum of 4.
                    scrollBarMax = scrollInfo.Count - 2;
                }
                // actualScrollCount is the number of pages back from the newest one, so 0 puts the
                // bar at the maximum.
                scrollPosition = scrollBarMax - actualScrollCount;
                scrollCount = scrollPosition;
            }
        }

        /// <summary>
        /// Recomputes the scroll position the same way as the creation branch above, using this
        /// form's own worker: the maximum is re-derived while it is busy, and the position is the
        /// maximum minus actualScrollCount.
        /// </summary>
        private void UpdateScrollBarSettings()
        {
            if (this.backgroundWorker1.IsBusy)
            {
                this.scrollBarMax = this.scrollInfo.Count - 2;
            }
            this.scrollPosition = this.scrollBarMax - this.actualScrollCount;
            this.scrollCount = this.scrollPosition;
        }

        /// <summary>
        /// Looks through the files of traces before traceCount, newest trace first, for files whose
        /// range contains fhdTrace's range, and compares their record counts with blockCount. If
        /// any containing file has at least blockCount records, it returns 0 and the caller skips
        /// the file. Otherwise it returns the record count of the last containing file that had
        /// fewer, or 0 if none contains the range. For example, blockCount 800 with one containing
        /// file of 500 returns 500; if another containing file has 900, the result is 0.
        /// </summary>
        private int CompareBlockCount(int traceCount, DataManagerProfessional.Classes.FileHeaderManager fhdTrace, int blockCount)
        {
            int updatedRecordsCount = 0;
            bool isBlocksNotFound = true;
            for (int i = traceCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count; j++)
                {
                    string archiveFilePath = ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16])[j].ToString();
                    DataManagerProfessional.Classes.FileHeaderManager fhd = new DataManagerProfessional.Classes.FileHeaderManager(archiveFilePath);
                    // Containment means both start ≥ and end ≤ against the same file, which is
                    // stricter than FileForRangeExist, where the two bounds may come from
                    // different files.
                    if (fhdTrace.RecordStartDate >= fhd.RecordStartDate && fhdTrace.RecordEndDate <= fhd.RecordEndDate)
                    {
                        if (fhd.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryChannelDataFile ||
                            fhd.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryBatchDataFile)
                        {
                            bool isAnalog = fhd.CheckBinaryFileTypeForAnalogorDigital();

                            if (isAnalog)
                            {
                                // analog
                                DataManagerProfessional.Classes.BinaryAnalogFileParser baf = new DataManagerProfessional.Classes.BinaryAnalogFileParser();
                                baf.BinaryFileContent = File.ReadAllBytes(archiveFilePath);
                                baf.ReadFileHeader(archiveFilePath);

                                int blockRecordsCount = GetRecords(baf.BlockCount, baf.MaxSamples);

                                // break leaves only the file loop of this trace; the scan
                                // continues with the next earlier trace and can overwrite
                                // updatedRecordsCount.
                                if (blockCount > blockRecordsCount)
                                {
                                    updatedRecordsCount = blockRecordsCount;
                                    break;
                                }
                                else
                                {
                                    isBlocksNotFound = false;
                                }
                            }
                            else
                            {
                                // digital
                                DataManagerProfessional.Classes.BinaryDigitalFileParser bdf = new DataManagerProfessional.Classes.BinaryDigitalFileParser();
                                bdf.BinaryFileContent = File.ReadAllBytes(archiveFilePath);
                                bdf.ReadFileHeader(archiveFilePath);

                                int blockRecordsCount = GetRecords(bdf.BlockCount, bdf.MaxSamples);

                                if (blockCount > blockRecordsCount)
                                {
                                    updatedRecordsCount = blockRecordsCount;
                                    break;
                                }
                                else
                                {
                                    isBlocksNotFound = false;
                                }
                            }
                        }
                        else if (fhd.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                        {
                            // analog CSV File
                            DataManagerProfessional.Classes.CsvAnalogFileParser caf = new DataManagerProfessional.Classes.CsvAnalogFileParser();
                            caf.ReadCsvFile(archiveFilePath);
                            int blockRecordsCount = caf.RecordCounts;
                            if (blockCount > blockRecordsCount)
                            {
                                updatedRecordsCount = blockRecordsCount;
                                break;
                            }
                            else
                            {
                                isBlocksNotFound = false;
                            }
                        }
                    }

                    fhd.CloseFiles();

                }
            }

            // A single containing file with enough records is enough to return 0, whatever else
            // was found.
            if (!isBlocksNotFound)
            {
                return 0;
            }

            return updatedRecordsCount;
        }

        /// <summary>
        /// Returns true when earlier traces have one file starting no later than fhdTrace and one
        /// file ending no earlier than it; the two may be different files. Trace 0 has nothing
        /// before it, so it always returns false.
        /// </summary>
        private bool FileForRangeExist(int traceCount, DataManagerProfessional.Classes.FileHeaderManager fhdTrace)
        {
            bool firstMatchingFile = false;
            bool secondMatchingFile = false;

            if (traceCount == 0)
            {
                return false;
            }

            for (int i = traceCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count; j++)
                {
                    DataManagerProfessional.Classes.FileHeaderManager fhd = new DataManagerProfessional.Classes.FileHeaderManager(((ArrayList)serializableObject.dataTableTraceList.Rows[i][16])[j].ToString());

                    // First pass: the earliest-start test, scanning traces from traceCount − 1
                    // down and stopping at the first match.
                    if (fhdTrace.RecordStartDate >= fhd.RecordStartDate)
                    {
                        firstMatchingFile = true;
                        fhd.CloseFiles();
                        break;
                    }

                    fhd.CloseFiles();
                }

                if (firstMatchingFile)
                {
                    break;
                }
            }

            for (int i = traceCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count; j++)
                {
                    DataManagerProfessional.Classes.FileHeaderManager fhd = new DataManagerProfessional.Classes.FileHeaderManager(((ArrayList)serializableObject.dataTableTraceList.Rows[i][16])[j].ToString());

                    // Second pass: the latest-end test. It only counts if the first pass matched,
                    // so a failed first pass makes the result false.
                    if (fhdTrace.RecordEndDate <= fhd.RecordEndDate)
                    {
                        if (firstMatchingFile)
                        {
                            secondMatchingFile = true;
                            fhd.CloseFiles();
                            break;
                        }
                    }
                    fhd.CloseFiles();
                }

                if (secondMatchingFile)
                {
                    break;
                }
            }

            // Every header opened in both passes is closed, whether or not it matched.
            return secondMatchingFile;
        }

        /// <summary>
        /// Folds one trace's first and last times into the chart range. The start keeps the later
        /// of the two when the point limit is reached, and the earlier otherwise. The end always
        /// keeps the later. All comparisons use XDate double values.
        /// </summary>
        private void CalculateChartMinMax(DateTime rangeStartTime, DateTime rangeEndTime, bool is12kExceeds)
        {
            if (is12kExceeds)
            {
                if ((double)new XDate(rangeStartTime) > chartDetailsInfo.chartStartDate)
                {
                    chartDetailsInfo.chartStartDate = (double)new XDate(rangeStartTime);
                }
            }
            else
            {
                if ((double)new XDate(rangeStartTime) < chartDetailsInfo.chartStartDate)
                {
                    chartDetailsInfo.chartStartDate = (double)new XDate(rangeStartTime);
                }
            }

            if ((double)new XDate(rangeEndTime) > chartDetailsInfo.chartEndDate)
            {
                chartDetailsInfo.chartEndDate = (double)new XDate(rangeEndTime);
            }
        }

        /// <summary>
        /// Narrows or widens chartEndDate. When isRangeAllExceeds and isRangeExceeds are both set
        /// it keeps the earlier end. When only isRangeAllExceeds is set it changes nothing.
        /// Otherwise it keeps the later end.
        /// </summary>
        private void CalculateChartRangeMax(DateTime rangeEndTime, bool isRangeExceeds, bool isRangeAllExceeds)
        {
            if (isRangeAllExceeds)
            {
                if (isRangeExceeds)
                {
                    if ((double)new XDate(rangeEndTime) < chartDetailsInfo.chartEndDate)
                    {
                        chartDetailsInfo.chartEndDate = (double)new XDate(rangeEndTime);
                    }
                }
            }
            else
            {
                if ((double)new XDate(rangeEndTime) > chartDetailsInfo.chartEndDate)
                {
                    chartDetailsInfo.chartEndDate = (double)new XDate(rangeEndTime);
                }
            }
        }

        /// <summary>
        /// Builds missingPointArray with one count per trace, in arChartList order, of gaps between
        /// consecutive archive files. A gap is counted when a file's predecessor ends more than one
        /// sample interval before the file starts, with the interval taken from the trace's first
        /// two loaded points.
        /// </summary>
        private void CalculateApproxMissingPoints()
        {
            missingPointArray = new ArrayList();

            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                // Closing the form stops the work early, leaving missingPointArray with entries
                // only for the traces already processed.
                if (isClosing)
                {
                    return;
                }

                int missedPointCount = 0;

                PointPairListWithHeader pl = (PointPairListWithHeader)(chartTraceInfo.arChartList[i]);
                ArrayList arTraceFiles = (ArrayList)serializableObject.dataTableTraceList.Rows[i][16];

                if (((IList<PointPair>)pl.pointPairList[0]).Count > 1)
                {
                    double firstXValue = ((PointPairBase)((IList<PointPair>)pl.pointPairList[0])[0]).X;
                    double secondXValue = ((PointPairBase)((IList<PointPair>)pl.pointPairList[0])[1]).X;

                    DateTime firstDate = XDate.XLDateToDateTime(firstXValue);
                    DateTime secondDate = XDate.XLDateToDateTime(secondXValue);

                    // The gap tolerance is the time between the first two points. Traces with
                    // fewer than two points skip the file check and record 0.
                    TimeSpan ts = secondDate - firstDate;

                    // Pairs each file j with file j − 1, from newest to oldest; with a single file
                    // there are no pairs and the count stays 0.
                    for (int j = arTraceFiles.Count - 1; j > 0 ; j--)
                    { 
                        DataManagerProfessional.Classes.FileHeaderManager fhd1 = new DataManagerProfessional.Classes.FileHeaderManager(arTraceFiles[j].ToString());
                        DataManagerProfessional.Classes.FileHeaderManager fhd2 = new DataManagerProfessional.Classes.FileHeaderManager(arTraceFiles[j - 1].ToString());

                        firstDate = new DateTime(fhd1.RecordStartDate);

                        // For example, with a 10-second interval and file j starting at 12:00:00,
                        // the earlier file must end at or after 11:59:50; ending at 11:59:30
                        // counts one gap.
                        firstDate = firstDate.AddMilliseconds(-ts.TotalMilliseconds);

                        // the below is for checking missed blocks not missed points
                        if (fhd2.RecordEndDate < firstDate)
                        {
                            missedPointCount++;
                        }

                        fhd1.CloseFiles();
                        fhd2.CloseFiles();
                    }
                }

                // The count is added even for traces that skipped the check, so indices stay
                // aligned with arChartList.
                missingPointArray.Add(missedPointCount);
            }
        }

        /// <summary>
        /// Reports whether any trace's first point list holds at least
        /// chartDetailsInfo.MaximumRecordsRead points. That value is the threshold, not a fixed
        /// count, and the scan stops at the first trace that reaches it.
        /// </summary>
        private bool PointPairCountExceeds12K()
        {
            bool is12kExceeds = false;
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                if (((IList<PointPair>)((PointPairListWithHeader)(chartTraceInfo.arChartList[i])).pointPairList[0]).Count >= chartDetailsInfo.MaximumRecordsRead)
                {
                    is12kExceeds = true;
                    break;
                }
            }
            return is12kExceeds;
        }
    }
}
