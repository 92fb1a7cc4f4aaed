/*
 * Builds the chart's horizontal scroll bar by turning the chart's records into a sorted list of
 * timestamps, scrollInfo, with one entry per scroll position, then sets the bar's range so its top
 * value shows the newest data. For a chart package the positions come straight from the rows of
 * serializableObject.dataTable, stepping back half of MaximumRecordsRead rows at a time. Otherwise
 * a BackgroundWorker walks each trace's data files newest first, counting records through the
 * binary analog, binary digital or CSV helpers and adding a timestamp whenever the running count
 * reaches a new scroll position. The worker's progress and completion handlers rerun the UI-side
 * scroll bar setup, and the completion handler re-enables the chart tools. The fields scrollInfo,
 * scrollBarMax, scrollCount and scrollPosition carry results between these steps.
 */
using DataManagerPro.DataAccess.Utility;
using LightGraph;
using ZedGraph;
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using DataManagerProfessional.Classes;
using System.IO;
using Telerik.WinControls.UI;
using DataManagerPro.BusinessLogic.DTO;
using System.Threading;
using System.ComponentModel;

namespace DataManagerProfessional
{
    public partial class HiDataChart : System.Windows.Forms.Form
    {
        /// <summary>
        /// Closes the form and discards any exception raised by Close, so the caller always
        /// continues normally.
        /// </summary>
        private void CloseForm()
        {
            try
            {
                this.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sizes the scroll bar for a chart package from the row count alone, then fills scrollInfo
        /// so each bar position has a timestamp.
        /// </summary>
        private void ScrollBarMinMaxChartPackage()
        {
            // One position per half of MaximumRecordsRead rows, rounded up. With 2500 rows and
            // MaximumRecordsRead 1000 this is 2500 / 500 = 5. The half is an integer division, so
            // 1001 also gives 500.
            double y = (double)serializableObject.dataTable.Rows.Count / (double)(chartDetailsInfo.MaximumRecordsRead / 2);
            y = Math.Ceiling(y);
            // Any table that fits in one full read gets a single position, whatever the division
            // above gave.
            if (serializableObject.dataTable.Rows.Count <= chartDetailsInfo.MaximumRecordsRead)
            {
                y = 1;
            }
            scrollBarMax = Convert.ToInt32(y);
            this.radHorizScrollBar.Maximum = scrollBarMax;
            this.radHorizScrollBar.Minimum = 1;
            this.radHorizScrollBar.LargeChange = 1;
            // Starting at Maximum puts the view on the newest block of rows.
            this.radHorizScrollBar.Value = this.radHorizScrollBar.Maximum;
            this.radHorizScrollBar.RootElement.NotifyParentOnMouseInput = true;
            // Pixels per position: the bar's width minus two height-sized squares at the ends,
            // shared over Maximum + 1 positions. For width 400, height 20 and Maximum 5 this is
            // 360 / 6 = 60.
            radUnit = (radHorizScrollBar.Width - radHorizScrollBar.Height * 2) /
            (radHorizScrollBar.Maximum + 1);
            // Keeps radUnit at least 1 when the bar is too narrow for the positions.
            if (radUnit <= 0)
            {
                radUnit = 1;
            }
            this.radHorizScrollBar.Enabled = true;
            // scrollInfo must be rebuilt here, before its first entry is read below.
            FillScrollInfoChartPackage();
            // After sorting, entry 0 is the earliest timestamp, which is the chartMin value
            // appended by FillScrollInfoChartPackage.
            DateTime min = scrollInfo[0];
            // Milliseconds are dropped on both sides so the equality check below compares whole
            // seconds only.
            min = min.AddMilliseconds(-min.Millisecond);
            DateTime startDate = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
            startDate = startDate.AddMilliseconds(-startDate.Millisecond);
            // When the earliest scroll timestamp matches the chart's start date and the thumb is
            // above the minimum, the minimum is raised.
            if (min == startDate)
            {
                if (this.radHorizScrollBar.Minimum < this.radHorizScrollBar.Value)
                {
                    // This reads scrollCount before the next statement overwrites it, so the
                    // minimum becomes the count left by the previous run.
                    this.radHorizScrollBar.Minimum = scrollCount;
                }

            }
            scrollCount = scrollBarMax;
        }
        /// <summary>
        /// cretaes Scrol info for chart package
        /// </summary>
        private void FillScrollInfoChartPackage()
        {
            int i = 0;
            // The list is cleared first, so an empty table leaves scrollInfo empty after the early
            // return below.
            scrollInfo.Clear();
            DateTime totalEndOfCore;
            if (serializableObject.dataTable.Rows.Count > 0)
            {
                // Column 0 of the data table holds the record timestamps. The first and last rows
                // give the chart's time span.
                DateTime startTime = (DateTime)serializableObject.dataTable.Rows[0][0];
                DateTime endTime = (DateTime)serializableObject.dataTable.Rows[serializableObject.dataTable.Rows.Count - 1][0];
                // DLSavingStartTimeArray and DLSavingEndTimeArray are paired by index. When the
                // start time falls inside a pair, bounds included, it is moved forward one hour,
                // and only the first matching pair is applied.
                for (int p = 0; p < serializableObject.DLSavingStartTimeArray.Count; p++)
                {
                    DateTime start = (DateTime)serializableObject.DLSavingStartTimeArray[p];
                    DateTime end = (DateTime)serializableObject.DLSavingEndTimeArray[p];
                    if (startTime.Ticks >= start.Ticks && startTime.Ticks <= end.Ticks)
                    {
                        startTime = startTime.AddHours(1);
                        break;
                    }
                }
                // Applies the same one-hour shift to the end time, checked independently of the
                // start time.
                for (int p = 0; p < serializableObject.DLSavingStartTimeArray.Count; p++)
                {
                    DateTime start = (DateTime)serializableObject.DLSavingStartTimeArray[p];
                    DateTime end = (DateTime)serializableObject.DLSavingEndTimeArray[p];
                    if (endTime.Ticks >= start.Ticks && endTime.Ticks <= end.Ticks)
                    {
                        endTime = endTime.AddHours(1);
                        break;
                    }
                }
                // chartMin and chartMax are stored as ZedGraph XL dates (OLE automation doubles),
                // as the rest of the chart uses them.
                chartDetailsInfo.chartMin = ZedGraph.XDate.DateTimeToXLDate(startTime);
                chartDetailsInfo.chartMax = ZedGraph.XDate.DateTimeToXLDate(endTime);

            }
            else
            {
                return;
            }
            totalEndOfCore = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMax);
            // Walks back from the last row in steps of half of MaximumRecordsRead. The loop stops
            // once i is no longer above 0, so row 0 itself is never added. With 2500 rows and a
            // step of 500, rows 2499, 1999, 1499, 999 and 499 are taken. The step assumes
            // MaximumRecordsRead is at least 2, because otherwise i never decreases.
            for (i = serializableObject.dataTable.Rows.Count - 1; i > 0; )
            {
                totalEndOfCore = (DateTime)serializableObject.dataTable.Rows[i][0];
                scrollInfo.Add(totalEndOfCore);
                i -= chartDetailsInfo.MaximumRecordsRead / 2;
            }
            // The possibly shifted start time stands in for row 0, so the 2500-row example ends
            // with six entries.
            totalEndOfCore = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMin);
            scrollInfo.Add(totalEndOfCore);
            // Entries were added newest first, so sorting puts them in ascending time order for
            // index lookups by scroll position.
            scrollInfo.Sort();
        }

        /// <summary>
        /// Render chart for Chart package
        /// </summary>
        private void RenderChartPackage()
        {
            // Rebuilds the trace list from scratch, one PointPairListWithHeader per data column.
            chartTraceInfo.arChartList.Clear();
            DataTable dt = serializableObject.dataTable;
            ArrayList dataFileHeaderCollection = serializableObject.fileHeaderCollection;
            ArrayList cHeaderCollection = serializableObject.channelHeaderCollection;
            // Column 0 holds the timestamps, so data columns start at 1. Column index - 1 selects
            // the matching header.
            for (int index = 1; index < dt.Columns.Count; index++)
            {
                PointPairListWithHeader pointListHeader = new PointPairListWithHeader();
                // Each trace holds exactly one PointPairList.
                pointListHeader.pointPairList = new PointPairList[1];
                pointListHeader.pointPairList[0] = ParseDataTable(dt, index);
                // Columns without a header at index - 1 are still added, just without
                // dataFileHeader set.
                if (index - 1 < dataFileHeaderCollection.Count)
                {
                    DataFileHeader dataFileHeader = (DataFileHeader)dataFileHeaderCollection[index - 1];
                    // The DataFileHeader taken from the collection is modified in place and given
                    // a one-element channel array holding this column's channel header.
                    dataFileHeader.ChannelHeaderData = new ChannelHeader[1];
                    ChannelHeader cHeader = (ChannelHeader)cHeaderCollection[index - 1];
                    // Every channel shown in the package is marked selected, so it is drawn.
                    if (!cHeader.ChannelSelected)
                    {
                        cHeader.ChannelSelected = true;
                    }
                    dataFileHeader.ChannelHeaderData[0] = cHeader;
                    pointListHeader.dataFileHeader = dataFileHeader;
                    // A MaxMin channel uses two columns. The following column's points are merged
                    // into this trace, and that column is consumed here.
                    if (cHeader.ChannelFilterType == FilterType.MaxMin)
                    {
                        PointPairList binaryListPoint = new PointPairList();
                        binaryListPoint = ParseDataTable(dt, index + 1);
                        for (int bIndex = 0; bIndex < binaryListPoint.Count; bIndex++)
                        {
                            // Inserting at odd positions interleaves the lists. Primary a0,a1,a2
                            // and secondary b0,b1,b2 become a0,b0,a1,b1,a2,b2 after the inserts at
                            // 1, 3 and 5.
                            pointListHeader.pointPairList[0].Insert(bIndex * 2 + 1, binaryListPoint[bIndex]);
                        }
                        // Together with the loop's own increment, this skips the secondary column.
                        // Headers stay indexed by column, so after columns 1 and 2 are merged,
                        // column 3 uses header 2.
                        index++;
                    }
                }
                chartTraceInfo.arChartList.Add(pointListHeader);
            }
            // When no data has been read yet, the scroll bar is left in its current state.
            if (currentDataPointer == 0)
            {
                return;
            }
            this.radHorizScrollBar.Enabled = true;
        }

        /// <summary>
        /// Calculate min max date ex chart package
        /// </summary>
        private void MinMaxDateExChartPackage()
        {
            // Converts the timestamps of rows chartPackageStart and chartPackageEnd to XL dates.
            // Both indexes must be valid rows of the data table.
            chartDetailsInfo.chartStartDate = ZedGraph.XDate.DateTimeToXLDate((DateTime)serializableObject.dataTable.Rows[chartPackageStart][0]);
            chartDetailsInfo.chartEndDate = ZedGraph.XDate.DateTimeToXLDate((DateTime)serializableObject.dataTable.Rows[chartPackageEnd][0]);
        }

        /// <summary>
        /// Returns the window to Normal state and raises isClosing so other code can tell the form
        /// is shutting down.
        /// </summary>
        private void HiDataChart_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            isClosing = true;
        }

        private void toolStripSplitButtonCancelLoading_ButtonClick(object sender, EventArgs e)
        {
            // Only a running loader thread is aborted, and MaximumPointsCross is cleared first.
            // isCancelLoading is set in every case.
            if (this.thread != null && this.thread.IsAlive)
            {
                this.MaximumPointsCross = false;
                thread.Abort();
            }
            this.isCancelLoading = true;

        }

        private void toolStripButtonSaveChartAsPackage_Click(object sender, EventArgs e)
        {
            SaveChartAsPackage();
        }

        /// <summary>
        /// Runs on the UI thread when the worker finishes. It reapplies the scroll bar from the
        /// final scrollInfo and re-enables the tools that were unavailable while loading.
        /// </summary>
        public void RunWorkerCompleted(
        object sender, RunWorkerCompletedEventArgs e)
        {
            CalculateScrollbarMinMax();
            DoScrollBarSettings();

            this.toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points_complete");
            this.toolStripProgressBar.Visible = false;
            toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;
            toolStripMenuItemGoToRange.Enabled = true;
            goToRangeToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem.Enabled = true;
            goToToolStripMenuItem1.Enabled = true;
            // The zoom buttons come back only when isNeedZoomOut is false, and are otherwise left
            // as they are.
            if (isNeedZoomOut == false)
            {
                this.toolStripButtonZoomX.Enabled = true;
                this.toolStripButtonZoomY.Enabled = true;
                this.toolStripButtonZoomXY.Enabled = true;
            }
            
        }

        /// <summary>
        /// Each ReportProgress call from the scanning helpers lands here, so the bar grows while
        /// files are still being read.
        /// </summary>
        public void RunWorkerProgressChange(
        object sender, ProgressChangedEventArgs e)
        {
            CalculateScrollbarMinMax();
            DoScrollBarSettings();
        }


        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // isThreadFinished is false for the whole pass. It is set back to true when the
            // calculation ends, also when it throws.
            isThreadFinished = false;
            // The sender is cast with as, and the calculation reads worker.CancellationPending
            // right away, so this handler needs a BackgroundWorker as its sender.
            BackgroundWorker bgWorker = sender as BackgroundWorker;
            try
            {
                this.CalculateScrollbarMinMax(bgWorker, e);
            }
            finally
            {
                isThreadFinished = true;
            }
        }


        /// <summary>
        /// Builds scrollInfo for an opened or created chart. It seeds the list with the chart's end
        /// time, lets the per-channel helpers add one timestamp per scroll position, then appends
        /// the start time and derives the bar size from the counted records.
        /// </summary>
        void CalculateScrollbarMinMax(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // A cancellation requested before the scan starts leaves scrollInfo and the scroll
            // fields as they were.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            int scrollCountMax = 0;
            scrollInfo.Clear();
            // Holds the chart's maximum time. When that end lies in a daylight-saving range, one
            // hour is taken off.
            DateTime chartStartTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMax);
            if (this.chartDayLightRange.isChartMaxDayLightRange)
            {
                chartStartTime = chartStartTime.AddHours(-1);
            }
            scrollInfo.Add(chartStartTime);
            // IsOpenChart selects the scan that uses the create-chart file range rules. Otherwise
            // the general per-channel scan runs.
            if (!IsOpenChart)
            {
                scrollCountMax = CalculateScrollBarMinMaxPerChannel(ref worker, ref e);
            }
            else
            {
                scrollCountMax = CalculateScrollBarMinMaxPerChannelLogicAsCreateChart(ref worker, ref e);
            }
            // Positions are the record count divided by half of MaximumRecordsRead, rounded up,
            // minus one. A count of 2300 with MaximumRecordsRead 1000 gives 2300 / 500 = 4.6, then
            // 5, then 4. A count of 0 gives -1.
            double scrollBarVariable = Convert.ToDouble(scrollCountMax);
            scrollBarVariable = scrollBarVariable / (chartDetailsInfo.MaximumRecordsRead / 2);
            scrollBarVariable = Math.Ceiling(scrollBarVariable);
            scrollBarVariable--;

            scrollBarMax = Convert.ToInt32(scrollBarVariable);
            // Position, count and maximum are set equal, so the view opens on the newest data.
            scrollPosition = scrollBarMax;
            scrollCount = scrollPosition;

            // The chart's minimum time, shifted back one hour in a daylight-saving range, closes
            // the list at the earliest end.
            DateTime endTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMin);
            if (this.chartDayLightRange.isChartMinDayLightRange)
            {
                endTime = endTime.AddHours(-1);
            }
            scrollInfo.Add(endTime);
            // The helpers add timestamps newest first, so sorting restores ascending order.
            scrollInfo.Sort();
        }

        /// <summary>
        /// Scans the files of every trace newest first and returns the running record total, which
        /// each file helper adds to through its BlockCount parameter.
        /// </summary>
        private int CalculateScrollBarMinMaxPerChannel(ref BackgroundWorker worker, ref DoWorkEventArgs e)
        {
            int scrollCountMax = 0;
            int scrollCountReported = 0;
            for (int traceCount = 0; traceCount < serializableObject.dataTableTraceList.Rows.Count; traceCount++)
            {
                // Cancellation is checked once per trace and returns the total counted so far.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return scrollCountMax;
                }
                // Column 16 of a trace row holds that trace's ArrayList of file names, in time
                // order.
                ArrayList fileNameList = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
                // In quick view every trace is scanned and their counts add up. Otherwise only
                // channels with filter type 0 count, and the scan stops after the first one that
                // yields records.
                if (isQuickView)
                {
                    // Files run from last to first, so record counts build up from the newest data
                    // backward.
                    for (int fileCount = fileNameList.Count - 1; fileCount >= 0; fileCount--)
                    {
                        FileHeaderManager fhdTrace = new FileHeaderManager(fileNameList[fileCount].ToString());
                        string NextfileName = string.Empty;
                        FileHeaderManager fileHeaderManagerNextFile = null;
                        // The later file in the list, when there is one, lets the helpers stop
                        // counting where its records begin, so overlapping records are not counted
                        // twice.
                        if (fileCount < fileNameList.Count - 1)
                        {
                            NextfileName = fileNameList[fileCount + 1].ToString();
                            fileHeaderManagerNextFile = new FileHeaderManager(NextfileName);
                        }

                        // Binary files are split into analog and digital by reading the file. A
                        // true result means analog.
                        if ((fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile) || (fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile))
                        {
                            bool isBinaryAnalogTypeChannel = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();
                            if (isBinaryAnalogTypeChannel)
                            {
                                // A false return means the helper skipped this file after closing
                                // both headers, so the loop moves to the next file.
                                if (!ScrollBarMinMaxAnalogChannel(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported))
                                {
                                    continue;
                                }
                            }
                            else  //Binary digital 
                            {
                                if (!ScrollBarMinMaxDigitalChannel(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                                {
                                    continue;
                                }
                            }
                        }
                        // A file type matches only one of the binary or CSV branches.
                        if ((fhdTrace.FileType == ArchivedFileTypes.CsvChannelDataFile) || (fhdTrace.FileType == ArchivedFileTypes.CsvBatchDataFile))
                        {
                            if (!ScrollBarMinMaxCSVChannel(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                            {
                                continue;
                            }
                        }
                        // Both headers are closed after each file that was processed.
                        fhdTrace.CloseFiles();
                        if (fileHeaderManagerNextFile != null)
                        {
                            fileHeaderManagerNextFile.CloseFiles();
                        }
                    }
                }
                else
                {
                    // Column 23 holds the channel filter type. The nested analogOnly flag is
                    // always true here, because it repeats the same test.
                    int cFilterType = (int)serializableObject.dataTableTraceList.Rows[traceCount][23];
                    if (cFilterType == 0)
                    {
                        bool analogOnly = (cFilterType == 0);
                        if (analogOnly)
                        {
                            for (int fileCount = fileNameList.Count - 1; fileCount >= 0; fileCount--)
                            {
                                FileHeaderManager fhdTrace = new FileHeaderManager(fileNameList[fileCount].ToString());
                                string NextfileName = string.Empty;
                                FileHeaderManager fileHeaderManagerNextFile = null;
                                if (fileCount < fileNameList.Count - 1)
                                {
                                    NextfileName = fileNameList[fileCount + 1].ToString();
                                    fileHeaderManagerNextFile = new FileHeaderManager(NextfileName);
                                }
                                if ((fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile) || (fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile))
                                {
                                    bool isBinaryAnalogTypeChannel = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();
                                    if (isBinaryAnalogTypeChannel)
                                    {
                                        if (!ScrollBarMinMaxAnalogChannel(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported))
                                        {
                                            continue;
                                        }
                                    }
                                    else  //Binary digital 
                                    {
                                        if (!ScrollBarMinMaxDigitalChannel(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                if ((fhdTrace.FileType == ArchivedFileTypes.CsvChannelDataFile) || (fhdTrace.FileType == ArchivedFileTypes.CsvBatchDataFile))
                                {
                                    if (!ScrollBarMinMaxCSVChannel(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                                    {
                                        continue;
                                    }
                                }
                                fhdTrace.CloseFiles();
                                if (fileHeaderManagerNextFile != null)
                                {
                                    fileHeaderManagerNextFile.CloseFiles();
                                }
                            }
                        }
                        // Once any records are counted, the remaining traces are not scanned.
                        if (scrollCountMax > 0)
                        {
                            if (analogOnly)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return scrollCountMax;
        }
        /// <summary>
        /// Counts a CSV file's records and adds one timestamp per scroll position that falls inside
        /// this file, then adds the file's record count to BlockCount.
        /// </summary>
        private bool ScrollBarMinMaxCSVChannel(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            CsvAnalogFileParser cs = new CsvAnalogFileParser();
            cs.FileName = fileNameList[fileCount].ToString();
            int totalCount = 0;
            int CheckBlockCount = 0;
            // When the chart's range covers this file, CompareBlockCount gives the records to
            // discount. A result of 0 or less skips the file entirely.
            if (this.FileForRangeExist(traceCount, fhdTrace))
            {
                int records = cs.RecordCounts;
                CheckBlockCount = this.CompareBlockCount(traceCount, fhdTrace, records);
                if (CheckBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }
                    return false;
                }
            }
            // The content length minus one is taken as the record count.
            cs.ReadCsvFile(fileNameList[fileCount].ToString());
            totalCount = cs.CsvFileContent.Length - 1;
            // When the next file starts before this one ends, counting stops at the block holding
            // that start date, so the overlap is counted only in the newer file.
            if (fileHeaderManagerNextFile != null)
            {
                DateTime serRangeStartDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (serRangeStartDate < fhdTrace.RecordEndDate)
                {
                    int blockNumber = cs.GetBlockNumberForDate(serRangeStartDate);
                    totalCount = blockNumber;
                }
            }
            int StartBlock = BlockCount;
            int maxLength = chartDetailsInfo.MaximumRecordsRead / 2;
            // Positions are walked back from the combined end of the records counted so far plus
            // this file. With StartBlock 700, totalCount 1200 and a step of 500, scrollCount is 3
            // and the candidates are 1900, 1400, 900 and 400.
            int scrollCount = (StartBlock + totalCount) / (chartDetailsInfo.MaximumRecordsRead / 2);
            for (int index = 0; index <= scrollCount; index++)
            {
                int startGraphBlock = StartBlock + totalCount - index * maxLength;
                // Only candidates below this file's record count are read from it. In the example
                // only 900 and 400 qualify.
                if (startGraphBlock < totalCount)
                {
                    // Candidates below 16 end the walk, and no timestamp is taken for them.
                    if (startGraphBlock < 16)
                    {
                        break;
                    }
                    DateTime blockTime = cs.GetBlockDateRange(startGraphBlock);
                    int index1 = scrollInfo.IndexOf(blockTime);
                    if (index1 == -1)
                    {
                        // The stored time keeps whole seconds only.
                        DateTime bTime = new DateTime(
                            blockTime.Year,
                            blockTime.Month,
                            blockTime.Day,
                            blockTime.Hour,
                            blockTime.Minute,
                            blockTime.Second
                            );
                        scrollInfo.Add(bTime);
                        // Progress is reported once more than 20 entries have been added since the
                        // last report, which reruns the UI scroll bar setup.
                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = scrollInfo.Count;
                            worker.ReportProgress(scrollCountReported);
                        }
                    }
                }
            }
            // The running total grows by this file's count minus the records CompareBlockCount
            // marked for discount.
            BlockCount = BlockCount + totalCount - CheckBlockCount;
            return (true);
        }

        /// <summary>
        /// Counts a binary digital file block by block from its newest block back, adding a block's
        /// start time whenever the running count reaches a scroll position that scrollInfo does not
        /// yet have an entry for.
        /// </summary>
        private bool ScrollBarMinMaxDigitalChannel(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            int CheckBlockCount = 0;
            BinaryDigitalFileParser bf = new BinaryDigitalFileParser();
            bf.FileName = fileNameList[fileCount].ToString();
            // Only the header is read at first, enough to learn the block count and samples per
            // block for the range check.
            bf.ReadFileHeader(fileNameList[fileCount].ToString());
            if (this.FileForRangeExist(traceCount, fhdTrace))
            {
                // The file's total records are derived from its block count and samples per block,
                // then compared against the chart range. A result of 0 or less skips the file.
                int records = GetRecords(bf.BlockCount, bf.MaxSamples);
                CheckBlockCount = CompareBlockCount(traceCount, fhdTrace, records);
                if (CheckBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }
                    return false;
                }
            }
            // The whole file is loaded, because the block lookups below read sample counts and
            // dates from it.
            bf.BinaryFileContent = System.IO.File.ReadAllBytes(fileNameList[fileCount].ToString());
            int TotalSamples = 0;
            int Till = 0;
            // Till is the last block to count. It is cut back to the block holding the next file's
            // start date when the files overlap.
            if (fileHeaderManagerNextFile != null)
            {
                DateTime serRangeStartDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (serRangeStartDate < fhdTrace.RecordEndDate)
                {
                    int blockNumber = bf.GetBlockNumberForDate(serRangeStartDate);
                    Till = blockNumber;
                }
                else
                {
                    Till = bf.BlockCount;
                }
            }
            else
            {
                Till = bf.BlockCount;
            }
            // Blocks are numbered from 1, and the walk goes from Till down to 1.
            for (int block = Till; block >= 1; block--)
            {
                // Blocks counted before this file plus blocks covered by this file's samples so
                // far. BlockCount itself does not change until the loop ends, so the base stays
                // fixed.
                int lastBlocks = GetBlocks(BlockCount, bf.MaxSamples);
                TotalSamples += bf.GetSamplesInBlock(block);
                lastBlocks += GetBlocks(TotalSamples, bf.MaxSamples);
                int currentScroll = 0;
                // When a half read spans more than one block, the count of blocks is divided by
                // the blocks per half read to get the scroll position. Otherwise each block is its
                // own position.
                if (chartDetailsInfo.MaximumRecordsRead > bf.MaxSamples)
                {
                    currentScroll = (lastBlocks) / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, bf.MaxSamples); ;
                }
                else
                {
                    currentScroll = (lastBlocks);
                }
                BlockDateRange blockTime = bf.GetBlockDateRange(block);
                // An empty list is seeded with this block's start time.
                if (scrollInfo.Count == 0)
                {
                    scrollInfo.Add(blockTime.start);
                }
                // A timestamp is added only while scrollInfo has no more than currentScroll
                // entries, giving at most one entry per position, and only when the start time is
                // not already listed.
                if ((scrollInfo.Count - 1) < currentScroll && scrollInfo.IndexOf(blockTime.start) == -1)
                {
                    DateTime bTime = new DateTime(
                                blockTime.start.Year,
                                blockTime.start.Month,
                                blockTime.start.Day,
                                blockTime.start.Hour,
                                blockTime.start.Minute,
                                blockTime.start.Second
                                );
                    scrollInfo.Add(bTime);
                    if (scrollInfo.Count - scrollCountReported > 20)
                    {
                        scrollCountReported = scrollInfo.Count;
                        worker.ReportProgress(scrollCountReported);
                    }
                }
            }
            // The running total grows by this file's samples minus the records CompareBlockCount
            // marked for discount.
            BlockCount = BlockCount + (TotalSamples - CheckBlockCount);
            return (true);
        }

        /// <summary>
        /// The binary analog version of the digital block walk above. It leaves out the file's last
        /// block, ignores blocks without a start date, and seeds an empty list with a block's end
        /// time.
        /// </summary>
        private bool ScrollBarMinMaxAnalogChannel(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported)
        {
            int checkBlockCount = 0;
            BinaryAnalogFileParser bf = new BinaryAnalogFileParser();
            bf.FileName = fileNameList[fileCount].ToString();
            bf.ReadFileHeader(fileNameList[fileCount].ToString());
            if (this.FileForRangeExist(traceCount, fhdTrace))
            {
                int records = GetRecords(bf.BlockCount, bf.MaxSamples);
                checkBlockCount = CompareBlockCount(traceCount, fhdTrace, records);
                if (checkBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }
                    return false;
                }
            }
            bf.BinaryFileContent = System.IO.File.ReadAllBytes(fileNameList[fileCount].ToString());
            int TotalSamples = 0;
            int Till = 0;
            if (fileHeaderManagerNextFile != null)
            {
                DateTime serRangeStartDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (serRangeStartDate < fhdTrace.RecordEndDate)
                {
                    int blockNumber = bf.GetBlockNumberForDate(serRangeStartDate);
                    Till = blockNumber;
                }
                else
                {
                    Till = bf.BlockCount;
                }
            }
            else
            {
                Till = bf.BlockCount;
            }
            Till--; //Leave last block;  This will not be read for AOMOGRAPH. Hence to find the scrollbar length remove last block.
            // With the last block removed, a one-block file gives Till 0 and the loop does not
            // run.
            for (int block = Till; block >= 1; block--)
            {
                int lastBlocks = GetBlocks(BlockCount, bf.MaxSamples);
                TotalSamples += bf.GetSamplesInBlock(block);
                lastBlocks += GetBlocks(TotalSamples, bf.MaxSamples);
                int currentScroll = 0;
                if (chartDetailsInfo.MaximumRecordsRead > bf.MaxSamples)
                {
                    currentScroll = (lastBlocks) / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, bf.MaxSamples); ;
                }
                else
                {
                    currentScroll = (lastBlocks);
                }
                BlockDateRange blockTime = bf.GetBlockDateRange(block);
                // Blocks whose start is DateTime.MinValue have no usable date and are passed over,
                // although their samples still add to TotalSamples.
                if (blockTime.start != DateTime.MinValue)
                {
                    if (scrollInfo.Count == 0)
                    {
                        scrollInfo.Add(blockTime.end);
                    }
                    // Same rule as in the digital walk: at most one timestamp per scroll position,
                    // and only when the start time is new.
                    if ((scrollInfo.Count - 1) < currentScroll && scrollInfo.IndexOf(blockTime.start) == -1)
                    {

                        DateTime bTime = new DateTime(blockTime.start.Year,
                                        blockTime.start.Month,
                                        blockTime.start.Day,
                                        blockTime.start.Hour,
                                        blockTime.start.Minute,
                                        blockTime.start.Second
                                        );
                        scrollInfo.Add(bTime);
                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            // Only the reported-count marker moves here; no progress event is
                            // raised from this helper.
                            scrollCountReported = scrollInfo.Count;
                        }
                    }
                }
            }
            // The samples counted here include the discount from CompareBlockCount, which is
            // subtracted again as in the other helpers.
            BlockCount = BlockCount + (TotalSamples - checkBlockCount);
            return (true);
        }

        /// <summary>
        /// Same walk as the non-quick-view branch of CalculateScrollBarMinMaxPerChannel. It adds a
        /// check on the newest file and uses the create-chart variants of the helpers.
        /// </summary>
        private int CalculateScrollBarMinMaxPerChannelLogicAsCreateChart(ref BackgroundWorker worker, ref DoWorkEventArgs e)
        {
            int scrollCountMax = 0;
            int scrollCountReported = 0;
            for (int traceCount = 0; traceCount < serializableObject.dataTableTraceList.Rows.Count; traceCount++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return scrollCountMax;
                }
                ArrayList fileNameList = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
                int cFilterType = (int)serializableObject.dataTableTraceList.Rows[traceCount][23];
                if (cFilterType == 0)
                {
                    bool analogOnly = (cFilterType == 0);
                    if (analogOnly)
                    {
                        for (int fileCount = fileNameList.Count - 1; fileCount >= 0; fileCount--)
                        {
                            FileHeaderManager fhdTrace = new FileHeaderManager(fileNameList[fileCount].ToString());
                            string NextfileName = string.Empty;
                            FileHeaderManager fileHeaderManagerNextFile = null;
                            // The last file in the list has no successor. It is checked for
                            // whether its records end inside the final hour before chartMax.
                            if (fileCount < fileNameList.Count - 1)
                            {
                                NextfileName = fileNameList[fileCount + 1].ToString();
                                fileHeaderManagerNextFile = new FileHeaderManager(NextfileName);
                            }
                            else
                            {
                                
                                DateTime chartEndTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMax);
                                DateTime chartStartTime = chartEndTime.AddHours(-1);
                                if((fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile) || (fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile))
                                {
                                    // For binary files, isMaxDateFound is set only when
                                    // RecordEndDate lies after chartMax minus one hour and no
                                    // later than chartMax. Other file types always set it. It is
                                    // never cleared here.
                                    if ((fhdTrace.RecordEndDate > chartStartTime) && fhdTrace.RecordEndDate <= chartEndTime)
                                    {
                                        isMaxDateFound = true;
                                    }
                                }
                                else
                                {
                                    isMaxDateFound = true;
                                }
                            }
                            if ((fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile) || (fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile))
                            {
                                bool isBinaryAnalogTypeChannel = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();
                                if (isBinaryAnalogTypeChannel)
                                {
                                    if (!ScrollBarMinMaxAnalogChannelLogicAsCreateChart(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                                    {
                                        // A helper returning false has already closed the
                                        // next-file header. fhdTrace is closed again here before
                                        // moving on.
                                        fhdTrace.CloseFiles();
                                        continue;
                                    }
                                }
                                else  //Binary digital 
                                {
                                    if (!ScrollBarMinMaxDigitalChannelLogicAsCreateChart(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                                    {
                                        fhdTrace.CloseFiles();
                                        continue;
                                    }
                                }
                            }
                            if ((fhdTrace.FileType == ArchivedFileTypes.CsvChannelDataFile) || (fhdTrace.FileType == ArchivedFileTypes.CsvBatchDataFile))
                            {
                                if (!ScrollBarMinMaxCSVChannelLogicAsCreateChart(traceCount, fileCount, fileNameList, ref scrollCountMax, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker))
                                {
                                    fhdTrace.CloseFiles();
                                    continue;
                                }
                            }
                            fhdTrace.CloseFiles();
                            if (fileHeaderManagerNextFile != null)
                            {
                                fileHeaderManagerNextFile.CloseFiles();
                            }
                        }
                    }
                    // As in the general scan, counting ends with the first filter-0 trace that
                    // produces records.
                    if (scrollCountMax > 0)
                    {
                        if (analogOnly)
                        {
                            break;
                        }
                    }
                }
            }
            return scrollCountMax;
        }
        /// <summary>
        /// The create-chart variant of the analog block walk. It uses the filename-aware range
        /// check, reports progress, and checks for duplicates against the time rounded to whole
        /// seconds.
        /// </summary>
        private bool ScrollBarMinMaxAnalogChannelLogicAsCreateChart(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            int checkBlockCount = 0;
            BinaryAnalogFileParser bf = new BinaryAnalogFileParser();
            bf.FileName = fileNameList[fileCount].ToString();
            bf.ReadFileHeader(fileNameList[fileCount].ToString());
            string filenameToProcess = fileNameList[fileCount].ToString();
            // The range check also receives the file name. A discount of 0 or less skips the file,
            // as in the other helpers.
            if (this.FileForRangeExistLogicAsCreateChart(traceCount, fhdTrace, filenameToProcess))
            {
                int records = GetRecords(bf.BlockCount, bf.MaxSamples);
                checkBlockCount = CompareBlockCount(traceCount, fhdTrace, records);
                if (checkBlockCount <= 0)
                {

                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }
                    return false;
                }
            }
            bf.BinaryFileContent = System.IO.File.ReadAllBytes(fileNameList[fileCount].ToString());
            int TotalSamples = 0;
            int Till = 0;
            if (fileHeaderManagerNextFile != null)
            {
                DateTime serRangeStartDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (serRangeStartDate < fhdTrace.RecordEndDate)
                {
                    int blockNumber = bf.GetBlockNumberForDate(serRangeStartDate);
                    Till = blockNumber;
                }
                else
                {
                    Till = bf.BlockCount;
                }
            }
            else
            {
                Till = bf.BlockCount;
            }
            // The last block is dropped only when there is more than one, so a single-block file
            // still contributes its block.
            if (Till > 1)
            {
                Till--; //Leave last block;  This will not be read for AOMOGRAPH. Hence to find the scrollbar length remove last block.
            }
            for (int block = Till; block >= 1; block--)
            {
                int lastBlocks = GetBlocks(BlockCount, bf.MaxSamples);
                // Records carried in from newer files that are fewer than one block still count as
                // one whole block toward the position.
                if (BlockCount > 0 && BlockCount < bf.MaxSamples)
                {
                    lastBlocks++;
                }
                TotalSamples += bf.GetSamplesInBlock(block);
                lastBlocks += GetBlocks(TotalSamples, bf.MaxSamples);
                int currentScroll = 0;
                if (chartDetailsInfo.MaximumRecordsRead > bf.MaxSamples)
                {
                    currentScroll = (lastBlocks) / GetBlocks(chartDetailsInfo.MaximumRecordsRead / 2, bf.MaxSamples); ;
                }
                else
                {
                    currentScroll = (lastBlocks);
                }
                BlockDateRange blockTime = bf.GetBlockDateRange(block);
                if (blockTime.start != DateTime.MinValue)
                {
                    if (scrollInfo.Count == 0)
                    {
                        scrollInfo.Add(blockTime.end);
                    }
                    // At most one timestamp is added per scroll position, as in the other walks.
                    if ((scrollInfo.Count - 1) < currentScroll)
                    {
                        DateTime bTime = new DateTime(blockTime.start.Year,
                                            blockTime.start.Month,
                                            blockTime.start.Day,
                                            blockTime.start.Hour,
                                            blockTime.start.Minute,
                                            blockTime.start.Second
                                            );
                        // The duplicate check uses the time truncated to seconds, so two blocks
                        // that start within the same second add only one entry.
                        int index1 = scrollInfo.IndexOf(bTime);
                        if (index1 == -1)
                        {
                            scrollInfo.Add(bTime);
                            if (scrollInfo.Count - scrollCountReported > 20)
                            {
                                scrollCountReported = scrollInfo.Count;
                                worker.ReportProgress(scrollCountReported);
                            }
                        }
                    }
                }
            }
            // Adds this file's samples, minus the discounted records, to the running total used by
            // the next, older file.
            BlockCount = BlockCount + (TotalSamples - checkBlockCount);
            return (true);
        }

    }
}
