/*
 * Builds the sorted list of scrollbar stop times in scrollInfo. It does this by walking the files
 * of each chart trace and sampling block or row start times from binary analog, binary digital and
 * CSV files, and it updates the form controls around that background work. The reverse pass clears
 * scrollInfo, fills it from files at or before dateTimeForZoomIn, and stores its running count in
 * firstAlgorithmBlockCount. The forward pass then appends points from later files without
 * clearing, so the reverse pass has to run first or its Clear discards the forward points. Both
 * passes poll the BackgroundWorker for cancellation and their timerForFiveSec flags, and report
 * progress after more than 20 new points. The ProgressChanged and RunWorkerCompleted handlers then
 * redraw the scrollbar on the form's thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataManagerProfessional.Classes;
using LightGraph;
using ZedGraph;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using DataManagerPro.BusinessLogic.DTO;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Adds scroll points for one binary digital file by walking its blocks from the last
        /// wanted block down to block 1. It then advances the shared running count BlockCount by
        /// the samples visited, minus any count CompareBlockCount reports as already covered. It
        /// returns false, after closing both headers, when the file overlaps an earlier trace and
        /// CompareBlockCount returns zero or less.
        /// </summary>
        private bool ScrollBarMinMaxDigitalChannelLogicAsCreateChart(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            int reportedBlockCount = 0;

            // Only the header is read before the overlap test, so a file rejected by that test is
            // never loaded in full.
            BinaryDigitalFileParser bdfp = new BinaryDigitalFileParser();
            bdfp.FileName = fileNameList[fileCount].ToString();
            bdfp.ReadFileHeader(fileNameList[fileCount].ToString());

            string currentFIleName = fileNameList[fileCount].ToString();

            int gotBlockInfo;

            // Block counts are compared only when the file overlaps files of earlier traces at
            // both ends. For the first trace, or a file without such overlap, reportedBlockCount
            // stays 0 and nothing is subtracted from the running total.
            if (FileForRangeExistLogicAsCreateChart(traceCount, fhdTrace, currentFIleName))
            {
                gotBlockInfo = GetRecords(bdfp.BlockCount, bdfp.MaxSamples);
                reportedBlockCount = CompareBlockCount(traceCount, fhdTrace, gotBlockInfo);

                // A zero or negative result means nothing of this file is left to add, so both
                // headers are closed here and false tells the caller to skip the file.
                if (reportedBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }

                    return false;
                }
            }

            bdfp.BinaryFileContent = File.ReadAllBytes(fileNameList[fileCount].ToString());

            int totalRecordCount = 0;
            int desiredBlockCount = 0;

            // When a next file exists and starts before this file ends, only blocks up to the
            // number GetBlockNumberForDate gives for that start time are walked, which leaves the
            // overlapping tail to the next file. Otherwise every block is walked.
            if (fileHeaderManagerNextFile != null)
            {
                // RecordStartDate is held as ticks and converted here, while RecordEndDate is
                // compared directly as a DateTime.
                DateTime tempDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (tempDate < fhdTrace.RecordEndDate)
                {
                    int desiredBlockNumbr = bdfp.GetBlockNumberForDate(tempDate);
                    desiredBlockCount = desiredBlockNumbr;
                }
                else
                {
                    desiredBlockCount = bdfp.BlockCount;
                }
            }
            else
            {
                desiredBlockCount = bdfp.BlockCount;
            }

            // Walks backward from the last wanted block, so totalRecordCount grows as the loop
            // moves toward the file start. For example, desiredBlockCount 5 visits blocks 5, 4, 3,
            // 2, 1.
            for (int blockCount = desiredBlockCount; blockCount >= 1; blockCount--)
            {
                int prevBlockRecords = GetBlocks(BlockCount, bdfp.MaxSamples);

                // The earlier-files figure gets one extra when BlockCount is positive but below
                // one block's MaxSamples, for example BlockCount 300 with MaxSamples 1000.
                if (BlockCount > 0 && BlockCount < bdfp.MaxSamples)
                {
                    prevBlockRecords += 1;
                }

                totalRecordCount += bdfp.GetSamplesInBlock(blockCount);

                int records = GetBlocks(totalRecordCount, bdfp.MaxSamples);

                records = records + prevBlockRecords;

                int records2 = 0;
                // When MaximumRecordsRead exceeds one block's samples, records is divided by the
                // GetBlocks value of half MaximumRecordsRead, which thins out the points.
                // Otherwise records is used unchanged.
                if (chartDetailsInfo.MaximumRecordsRead > bdfp.MaxSamples)
                {
                    records2 = records / GetBlocks((chartDetailsInfo.MaximumRecordsRead / 2), bdfp.MaxSamples);
                }
                else
                {
                    records2 = records;
                }

                BlockDateRange blockDateRange = bdfp.GetBlockDateRange(blockCount);
                // The first visited block seeds an empty list with its exact start time, before
                // any truncation.
                if (scrollInfo.Count == 0)
                {
                    scrollInfo.Add(blockDateRange.start);
                }

                // A new point is added only while the list holds at most records2 entries, so the
                // number of scroll points follows records2 rather than the number of blocks.
                if (scrollInfo.Count - 1 < records2)
                {
                    // Fractional seconds are dropped, so the duplicate check and the later Sort
                    // compare whole-second times.
                    DateTime addDateTime = new DateTime(blockDateRange.start.Year, blockDateRange.start.Month, blockDateRange.start.Day, blockDateRange.start.Hour, blockDateRange.start.Minute, blockDateRange.start.Second);
                    if (scrollInfo.IndexOf(addDateTime) == -1)
                    {
                        scrollInfo.Add(addDateTime);

                        // Progress is reported only once more than 20 points have gathered since
                        // the last report, for example at list sizes 21, 42 and 63. Each report
                        // passes the current list size.
                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = scrollInfo.Count;
                            worker.ReportProgress(scrollCountReported);
                        }
                    }
                }
            }

            // BlockCount carries the running total into the next file. Subtracting
            // reportedBlockCount removes what CompareBlockCount treated as already covered.
            BlockCount = BlockCount + (totalRecordCount - reportedBlockCount);

            return true;
        }

        /// <summary>
        /// Adds scroll points for one CSV file by sampling row numbers at a stride of half
        /// MaximumRecordsRead. The sampling counts back from the end of the combined range of
        /// earlier files plus this file, and the method then advances BlockCount by this file's
        /// rows minus any reported overlap.
        /// </summary>
        private bool ScrollBarMinMaxCSVChannelLogicAsCreateChart(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            CsvAnalogFileParser cf = new CsvAnalogFileParser();
            cf.FileName = fileNameList[fileCount].ToString();
            int desiredBlocks = 0;
            int reportedBlockCount = 0;

            string currentFIleName = fileNameList[fileCount].ToString();
            int gotBlockInfo;

            if (FileForRangeExistLogicAsCreateChart(traceCount, fhdTrace, currentFIleName))
            {
                gotBlockInfo = cf.RecordCounts;
                reportedBlockCount = CompareBlockCount(traceCount, fhdTrace, gotBlockInfo);

                if (reportedBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }

                    return false;
                }
            }

            cf.ReadCsvFile(fileNameList[fileCount].ToString());
            // One line of CsvFileContent is left out of the count, so 1201 lines give
            // desiredBlocks 1200.
            desiredBlocks = cf.CsvFileContent.Length - 1;

            // There is no else branch here: without an earlier-starting next file, desiredBlocks
            // stays the full row count.
            if (fileHeaderManagerNextFile != null)
            {
                DateTime tempDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (tempDate < fhdTrace.RecordEndDate)
                {
                    int desiredBlockNumbr = cf.GetBlockNumberForDate(tempDate);
                    desiredBlocks = desiredBlockNumbr;
                }
            }

            int startblockBAckFromReportedFiles = BlockCount;
            int divisionBlock = chartDetailsInfo.MaximumRecordsRead / 2;

            // blockNo starts at BlockCount plus desiredBlocks and drops by divisionBlock each
            // step. For example, with MaximumRecordsRead 1000 (stride 500), BlockCount 300 and
            // desiredBlocks 1200, lastStep is 1500 / 500 = 3 and blockNo runs 1500, 1000, 500, 0.
            // The value 1500 is skipped, 1000 and 500 become points, and 0 ends the loop.
            for (int lastStep = (startblockBAckFromReportedFiles + desiredBlocks) / (chartDetailsInfo.MaximumRecordsRead / 2), i = 0; i <= lastStep; i++)
            {
                int blockNo = startblockBAckFromReportedFiles + desiredBlocks - (i * divisionBlock);

                // Only row numbers below this file's row count are used. The first number under 16
                // ends the walk, because later numbers only get smaller.
                if (blockNo < desiredBlocks)
                {
                    if (blockNo < 16)
                    {
                        break;
                    }

                    // The CSV parser's GetBlockDateRange yields a single DateTime for the row,
                    // unlike the start and end pair from the binary parsers.
                    DateTime tempDateTime = cf.GetBlockDateRange(blockNo);

                    if (scrollInfo.IndexOf(tempDateTime) == -1)
                    {
                        DateTime addDateTime = new DateTime(tempDateTime.Year, tempDateTime.Month, tempDateTime.Day, tempDateTime.Hour, tempDateTime.Minute, tempDateTime.Second);
                        scrollInfo.Add(addDateTime);

                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = scrollInfo.Count;
                            worker.ReportProgress(scrollCountReported);
                        }
                    }
                }
            }

            // No samples are summed here; the whole desiredBlocks count, less any reported
            // overlap, is added to the running total.
            BlockCount = BlockCount + (desiredBlocks - reportedBlockCount);

            return true;
        }

        /// <summary>
        /// Returns true only when this file overlaps a file of an earlier trace (rows traceCount-1
        /// down to 0) at its start and is also covered at its end. End coverage means either a file
        /// ending at or after it, or, for the last file of a trace, one ending before it with fewer
        /// than MaximumRecordsRead records of this file left after that end. Every compared header
        /// is opened from the path list in column 16 and closed after use.
        /// </summary>
        private bool FileForRangeExistLogicAsCreateChart(int traceCount, FileHeaderManager fhdTrace, string fileName)
        {
            bool isFileintersectsEarlierFile = false;
            bool isFileintersectsLaterFile = false;

            // The first trace has no earlier traces to compare with, so it is never treated as
            // overlapping.
            if (traceCount == 0)
            {
                return false;
            }

            DateTime fileAstartDate = new DateTime(fhdTrace.RecordStartDate);

            // An earlier file intersects when it starts no later than this file and ends after
            // this file's start. For example, this file runs 10:00 to 12:00: an earlier file
            // running 09:00 to 10:30 intersects, but one ending at 09:50 does not.
            for (int i = traceCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count; j++)
                {
                    FileHeaderManager fhdOtherTrace = new FileHeaderManager(((ArrayList)serializableObject.dataTableTraceList.Rows[i][16])[j].ToString());

                    if (fhdTrace.RecordStartDate >= fhdOtherTrace.RecordStartDate && fhdOtherTrace.RecordEndDate > fileAstartDate)
                    {
                        isFileintersectsEarlierFile = true;
                        fhdOtherTrace.CloseFiles();
                        break;
                    }

                    fhdOtherTrace.CloseFiles();
                }

                if (isFileintersectsEarlierFile)
                {
                    break;
                }
            }

            // This second pass can only return true after the first pass found an intersection,
            // since both branches below require isFileintersectsEarlierFile.
            for (int i = traceCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count; j++)
                {
                    FileHeaderManager fhdOtherTrace = new FileHeaderManager(((ArrayList)serializableObject.dataTableTraceList.Rows[i][16])[j].ToString());

                    if (fhdTrace.RecordEndDate <= fhdOtherTrace.RecordEndDate)
                    {
                        if (isFileintersectsEarlierFile)
                        {
                            isFileintersectsLaterFile = true;
                            fhdOtherTrace.CloseFiles();
                            break;
                        }
                    }

                    // For the last file in an earlier trace's list, coverage depends on how many
                    // records this file holds after that file's end.
                    // GetRecordsInFileAfterDateLogicAsCreateChart gives 0 for CSV and digital
                    // files, so while MaximumRecordsRead is positive those files always pass the
                    // count test once the end dates allow.
                    if (j == ((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count - 1)
                    {
                        int records = GetRecordsInFileAfterDateLogicAsCreateChart(fhdOtherTrace.RecordEndDate, fhdTrace, fileName);

                        if (fhdOtherTrace.RecordEndDate <= fhdTrace.RecordEndDate)
                        {
                            if (isFileintersectsEarlierFile && (records < chartDetailsInfo.MaximumRecordsRead))
                            {
                                isFileintersectsLaterFile = true;
                                fhdOtherTrace.CloseFiles();
                                break;
                            }
                        }
                    }

                    fhdOtherTrace.CloseFiles();
                }

                if (isFileintersectsLaterFile)
                {
                    break;
                }
            }

            return isFileintersectsLaterFile;
        }

        /// <summary>
        /// Counts the blocks of a binary analog file that come after the given date and passes that
        /// count, with the file's MaxSamples, to GetRecords; CSV and binary digital files give 0.
        /// For example, a 50-block file for which GetBlockNumberForDate returns 30 passes 20 blocks
        /// on.
        /// </summary>
        private int GetRecordsInFileAfterDateLogicAsCreateChart(DateTime dateTime, FileHeaderManager fhdTrace, string fileName)
        {
            int records = 0;

            if (fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile || fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile)
            {
                bool isAnalog = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();

                if (isAnalog)
                {
                    BinaryAnalogFileParser bfp = new BinaryAnalogFileParser();
                    bfp.FileName = fileName;
                    bfp.ReadFileHeader(fileName);
                    bfp.BinaryFileContent = File.ReadAllBytes(fileName);

                    int blockNumAfterDate = bfp.GetBlockNumberForDate(dateTime);
                    blockNumAfterDate = bfp.BlockCount - blockNumAfterDate;

                    records = GetRecords(blockNumAfterDate, bfp.MaxSamples);
                }
            }

            return records;
        }

        /// <summary>
        /// Runs on the form's thread each time a pass reports progress, so the scrollbar is
        /// refreshed while the worker keeps going.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateScrollBarSettings();
            DoScrollBarSettings();
        }

        /// <summary>
        /// Gives the final scrollbar update after a pass ends or is cancelled. DoScrollBarSettings
        /// is skipped only when isZoomEvent and IsScrolledAfterZoom are both set.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            UpdateScrollBarSettings();

            if (!isZoomEvent || !objXZoomDetails.IsScrolledAfterZoom)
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

            // The zoom buttons are re-enabled only when isNeedZoomOut is false.
            if (!isNeedZoomOut)
            {
                toolStripButtonZoomX.Enabled = true;
                toolStripButtonZoomY.Enabled = true;
                toolStripButtonZoomXY.Enabled = true;
            }

            // This check comes after the enabling above, so quick view overrides it: edit and
            // add-trace end up disabled even though they were just enabled.
            if (IsQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }
        }

        /// <summary>
        /// Restores the original chart, then re-applies the current scroll position through
        /// RefreshChart.
        /// </summary>
        private void backToOriginalChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackToOriginalChart();
            
            RefreshChart();
        }

        private void toolStripSplitButtonBacktoChart_ButtonClick(object sender, EventArgs e)
        {
            BackToOriginalChart();
            RefreshChart();
        }

        /// <summary>
        /// Re-runs DoScroll at the bar's current value when the bar exists and is past 0; at value
        /// 0 nothing happens.
        /// </summary>
        private void RefreshChart()
        {
            if (radHorizScrollBar != null && radHorizScrollBar.Value > 0)
            {
                if (scrollCount > 0)
                {
                    // When scrollCount already equals the bar value, it is lowered by one before
                    // DoScroll, so the two differ when DoScroll runs. For example, both at 5 gives
                    // scrollCount 4.
                    if (scrollCount == radHorizScrollBar.Value)
                    {
                        scrollCount = scrollCount - 1;
                        DoScroll(radHorizScrollBar);
                    }
                    else
                    {
                        DoScroll(radHorizScrollBar);
                    }
                }
                else
                {
                    // When scrollCount is 0 or below, any exception from DoScroll is caught and
                    // ignored.
                    try
                    {
                        DoScroll(radHorizScrollBar);
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// Re-applies the same quick-view lockout each time the context menu opens.
        /// </summary>
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            if (IsQuickView)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
            }
        }

        /// <summary>
        /// Runs the forward pass over files at or after dateTimeForZoomIn. A cancellation seen at
        /// entry sets e.Cancel and sets timerForFiveSecForwardFlag back to true, which lets a later
        /// run scan. When the flag is already false, the pass is marked cancelled without scanning.
        /// </summary>
        private void CalculateScrollbarMinMaxForwardLimitedScrollPoints(BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                timerForFiveSecForwardFlag = true;
                return;
            }

            // Here ZoomForward and ZoomReverse are the same. We needed to calculate scroll point
            // and the formula is same
            int BlockCount = 0;

            // Converts the chart's ZedGraph XDate maximum to a DateTime, and removes one hour when
            // isChartMaxDayLightRange is set.
            DateTime lastDateTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMax);
            if (chartDayLightRange.isChartMaxDayLightRange)
            {
                lastDateTime = lastDateTime.AddHours(-1);
            }

            if (timerForFiveSecForwardFlag)
            {
                BlockCount = CalculateScrollBarMinMaxPerChannelForwardLimitedScrollPoints(ref worker, ref e);
            }
            else
            {
                e.Cancel = true;
            }

            // The chart end time is added at most once per setting of the flag, which is cleared
            // right after.
            if (isEndDateNeededtoAdd)
            {
                scrollInfo.Add(lastDateTime);
            }

            isEndDateNeededtoAdd = false;

            if (firstAlgorithmBlockCount != 0)
            {
                BlockCount = BlockCount + firstAlgorithmBlockCount;
            }

            // Sorting is needed because points from several files and the end time are appended
            // out of order.
            scrollInfo.Sort();
        }

        /// <summary>
        /// Walks traces in table order and each active trace's files from first to last, sending
        /// each file to the analog, digital or CSV handler according to its header type, and
        /// returns the running count. It stops when timerForFiveSecForwardFlag goes false, or on
        /// cancellation (setting e.Cancel). It also stops after the first active trace that brings
        /// the count above 0, so points come from that trace alone.
        /// </summary>
        private int CalculateScrollBarMinMaxPerChannelForwardLimitedScrollPoints(ref BackgroundWorker worker, ref DoWorkEventArgs e)
        {
            int BlockCount = 0;
            int scrollCountReported = 0;
            for (int traceCount = 0; traceCount < serializableObject.dataTableTraceList.Rows.Count; traceCount++)
            {
                if (!timerForFiveSecForwardFlag)
                {
                    break;
                }

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return BlockCount;
                }

                // Column 16 holds the trace's file paths, and column 23 must be 0 for the trace to
                // be used.
                ArrayList arrFileName = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
                int isTraceDisabled = (int)serializableObject.dataTableTraceList.Rows[traceCount][23];

                if (isTraceDisabled == 0)
                {
                    bool isTraceactive = (isTraceDisabled == 0);

                    if (isTraceactive)
                    {
                        for (int fileCount = 0; fileCount <= arrFileName.Count - 1; fileCount++)
                        {
                            if (!timerForFiveSecForwardFlag)
                            {
                                break;
                            }

                            FileHeaderManager fhdTrace = new FileHeaderManager(arrFileName[fileCount].ToString());

                            string nextFileNameString = string.Empty;
                            FileHeaderManager fileHeaderManagerNextFile = null;
                            // Files ending before dateTimeForZoomIn are closed and skipped, since
                            // this pass only adds later data.
                            if (dateTimeForZoomIn > fhdTrace.RecordEndDate)
                            {
                                fhdTrace.CloseFiles();
                                continue;
                            }
                            // A next-file header is opened only for a file that has a successor
                            // and is not the first in the list.
                            if ((fileCount > 0) && (fileCount + 1 < arrFileName.Count))
                            {
                                nextFileNameString = arrFileName[fileCount + 1].ToString();
                                fileHeaderManagerNextFile = new FileHeaderManager(nextFileNameString);
                            }

                            if (fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile || fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile)
                            {
                                bool isAnalog = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();

                                if (isAnalog)
                                {
                                    bool sts = ScrollBarMinMaxAnalogChannelLimitedForwardScrollPoints(fileCount, arrFileName, ref BlockCount, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker);
                                    if (!sts)
                                        continue;
                                }
                                else
                                {
                                    bool sts = ScrollBarMinMaxDigitalChannelLimitedForwardScrollPoints(traceCount, fileCount, arrFileName, ref BlockCount, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker);
                                    if (!sts)
                                        continue;
                                }
                            }

                            // A binary file type never matches this CSV test, so at most one
                            // handler runs for each file.
                            if (fhdTrace.FileType == ArchivedFileTypes.CsvChannelDataFile || fhdTrace.FileType == ArchivedFileTypes.CsvBatchDataFile)
                            {
                                bool sts = ScrollBarMinMaxCSVChannelLimitedForwardScrollPoints(fileCount, arrFileName, ref BlockCount, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker);
                                if (!sts)
                                    continue;
                            }

                            // Both headers are closed here once a handler has returned true.
                            fhdTrace.CloseFiles();
                            if (fileHeaderManagerNextFile != null)
                            {
                                fileHeaderManagerNextFile.CloseFiles();
                            }

                        }
                    }

                    if (BlockCount > 0)
                    {
                        if (isTraceactive)
                        {
                            break;
                        }
                    }
                }
            }
            return BlockCount;
        }

        /// <summary>
        /// Uses the same backward block walk as the create-chart digital handler. The differences
        /// are that the overlap test is FileForRangeExist and the earlier-files figure gets no
        /// extra one for a partial block. Points go straight into scrollInfo.
        /// </summary>
        private bool ScrollBarMinMaxDigitalChannelLimitedForwardScrollPoints(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            int reportedBlockCount = 0;

            BinaryDigitalFileParser bdfp = new BinaryDigitalFileParser();
            bdfp.FileName = fileNameList[fileCount].ToString();
            bdfp.ReadFileHeader(fileNameList[fileCount].ToString());

            int gotBlockInfo;

            if (FileForRangeExist(traceCount, fhdTrace))
            {
                gotBlockInfo = GetRecords(bdfp.BlockCount, bdfp.MaxSamples);
                reportedBlockCount = CompareBlockCount(traceCount, fhdTrace, gotBlockInfo);

                if (reportedBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }

                    return false;
                }
            }

            // The full content is loaded only after the overlap test has let the file through.
            bdfp.BinaryFileContent = File.ReadAllBytes(fileNameList[fileCount].ToString());

            int totalRecordCount = 0;
            int desiredBlockCount = 0;

            if (fileHeaderManagerNextFile != null)
            {
                DateTime tempDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (tempDate < fhdTrace.RecordEndDate)
                {
                    int desiredBlockNumbr = bdfp.GetBlockNumberForDate(tempDate);
                    desiredBlockCount = desiredBlockNumbr;
                }
                else
                {
                    desiredBlockCount = bdfp.BlockCount;
                }
            }
            else
            {
                desiredBlockCount = bdfp.BlockCount;
            }

            // Walks from the last wanted block down to block 1, so the seed point is the start of
            // the last wanted block.
            for (int blockCount = desiredBlockCount; blockCount >= 1; blockCount--)
            {
                int prevBlockRecords = GetBlocks(BlockCount, bdfp.MaxSamples);
                totalRecordCount += bdfp.GetSamplesInBlock(blockCount);

                int records = GetBlocks(totalRecordCount, bdfp.MaxSamples);

                records = records + prevBlockRecords;

                int records2 = 0;
                if (chartDetailsInfo.MaximumRecordsRead > bdfp.MaxSamples)
                {
                    records2 = records / GetBlocks((chartDetailsInfo.MaximumRecordsRead / 2), bdfp.MaxSamples);
                }
                else
                {
                    records2 = records;
                }

                BlockDateRange blockDateRange = bdfp.GetBlockDateRange(blockCount);

                if (scrollInfo.Count == 0)
                {
                    scrollInfo.Add(blockDateRange.start);
                }

                // A point is added only while scrollInfo holds at most records2 entries.
                if (scrollInfo.Count - 1 < records2)
                {
                    if (scrollInfo.IndexOf(blockDateRange.start) == -1)
                    {
                        DateTime addDateTime = new DateTime(blockDateRange.start.Year, blockDateRange.start.Month, blockDateRange.start.Day, blockDateRange.start.Hour, blockDateRange.start.Minute, blockDateRange.start.Second);
                        scrollInfo.Add(addDateTime);

                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = scrollInfo.Count;
                            worker.ReportProgress(scrollCountReported);
                        }
                    }
                }
            }

            // Running total for the next file: the samples visited, minus any overlap
            // CompareBlockCount reported.
            BlockCount = BlockCount + (totalRecordCount - reportedBlockCount);
            return true;
        }

        /// <summary>
        /// Gathers CSV row times at or after dateTimeForZoomIn into a local list, using the same
        /// stride walk as the other CSV handlers, then merges the list into scrollInfo and sorts
        /// it. No overlap test is made, so BlockCount grows by the full desiredBlocks. Returns
        /// false only when cancellation is pending at entry.
        /// </summary>
        private bool ScrollBarMinMaxCSVChannelLimitedForwardScrollPoints(int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            // Points reach scrollInfo only after the walk, in one AddRange, and the progress
            // counts refer to this buffer's size.
            List<DateTime> localList = new List<DateTime>();

            if (worker.CancellationPending)
            {
                return false;
            }

            CsvAnalogFileParser cf = new CsvAnalogFileParser();
            cf.FileName = fileNameList[fileCount].ToString();
            int desiredBlocks = 0;

            cf.ReadCsvFile(fileNameList[fileCount].ToString());
            desiredBlocks = cf.CsvFileContent.Length - 1;

            if (fileHeaderManagerNextFile != null)
            {
                DateTime tempDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (tempDate < fhdTrace.RecordEndDate)
                {
                    int desiredBlockNumbr = cf.GetBlockNumberForDate(tempDate);
                    desiredBlocks = desiredBlockNumbr;
                }
            }

            int startblockBAckFromReportedFiles = BlockCount;
            int divisionBlock = chartDetailsInfo.MaximumRecordsRead / 2;

            for (int lastStep = (startblockBAckFromReportedFiles + desiredBlocks) / (chartDetailsInfo.MaximumRecordsRead / 2), i = 0; i <= lastStep; i++)
            {
                if (!timerForFiveSecForwardFlag)
                {
                    break;
                }

                int blockNo = startblockBAckFromReportedFiles + desiredBlocks - (i * divisionBlock);

                if (blockNo < desiredBlocks)
                {
                    if (blockNo < 16)
                    {
                        break;
                    }

                    DateTime tempDateTime = cf.GetBlockDateRange(blockNo);

                    // This pass keeps only row times at or after dateTimeForZoomIn; earlier rows
                    // are skipped without ending the loop.
                    if (dateTimeForZoomIn > tempDateTime)
                        continue;

                    if (localList.IndexOf(tempDateTime) == -1)
                    {
                        DateTime addDateTime = new DateTime(tempDateTime.Year, tempDateTime.Month, tempDateTime.Day, tempDateTime.Hour, tempDateTime.Minute, tempDateTime.Second);
                        localList.Add(addDateTime);
                        if (localList.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = localList.Count;
                            worker.ReportProgress(scrollCountReported);
                        }
                    }
                }
            }

            // Merging and sorting after each file keeps scrollInfo ordered between files.
            scrollInfo.AddRange(localList);
            scrollInfo.Sort();

            BlockCount = BlockCount + desiredBlocks;

            return true;
        }

        /// <summary>
        /// Gathers the start times of binary analog blocks that end at or after dateTimeForZoomIn,
        /// walking forward from block 1 into a local list that is merged into scrollInfo at the
        /// end. BlockCount grows by the samples of the blocks used. Returns false only when
        /// cancellation is pending at entry.
        /// </summary>
        private bool ScrollBarMinMaxAnalogChannelLimitedForwardScrollPoints(int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {
            List<DateTime> localList = new List<DateTime>();

            if (worker.CancellationPending)
            {
                return false;
            }

            BinaryAnalogFileParser bfp = new BinaryAnalogFileParser();
            bfp.FileName = fileNameList[fileCount].ToString();
            bfp.ReadFileHeader(fileNameList[fileCount].ToString());
            bfp.BinaryFileContent = File.ReadAllBytes(fileNameList[fileCount].ToString());

            int totalRecordCount = 0;
            int blocks = 0;

            if (fileHeaderManagerNextFile != null)
            {
                DateTime tempDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (tempDate < fhdTrace.RecordEndDate)
                {
                    int desiredBlockNumbr = bfp.GetBlockNumberForDate(tempDate);
                    blocks = desiredBlockNumbr;
                }
                else
                {
                    blocks = bfp.BlockCount;
                }
            }
            else
            {
                blocks = bfp.BlockCount;
            }

            // The last wanted block is left out of the walk; for example, BlockCount 10 walks
            // blocks 1 to 9.
            blocks--;

            for (int blockCount = 1; blockCount <= blocks; blockCount++)
            {
                if (!timerForFiveSecForwardFlag)
                {
                    break;
                }
                BlockDateRange blockDateRange = bfp.GetBlockDateRange(blockCount);

                // Blocks ending before dateTimeForZoomIn are skipped and add nothing to
                // totalRecordCount.
                if (dateTimeForZoomIn > blockDateRange.end)
                    continue;

                int prevBlockRecords = GetBlocks(BlockCount, bfp.MaxSamples);
                totalRecordCount += bfp.GetSamplesInBlock(blockCount);

                int records = GetBlocks(totalRecordCount, bfp.MaxSamples);

                records = records + prevBlockRecords;

                int records2 = 0;
                if (chartDetailsInfo.MaximumRecordsRead > bfp.MaxSamples)
                {
                    records2 = records / GetBlocks((chartDetailsInfo.MaximumRecordsRead / 2), bfp.MaxSamples);
                }
                else
                {
                    records2 = records;
                }

                // Blocks whose start is DateTime.MinValue still count toward totalRecordCount but
                // add no point.
                if (blockDateRange.start != DateTime.MinValue)
                {
                    // An empty list is seeded with the end time of the first usable block, ahead
                    // of its start time.
                    if (localList.Count == 0)
                    {
                        localList.Add(blockDateRange.end);
                    }

                    if (localList.Count - 1 < records2)
                    {
                        if (localList.IndexOf(blockDateRange.start) == -1)
                        {
                            DateTime addDateTime = new DateTime(blockDateRange.start.Year, blockDateRange.start.Month, blockDateRange.start.Day, blockDateRange.start.Hour, blockDateRange.start.Minute, blockDateRange.start.Second);
                            localList.Add(addDateTime);

                            if (localList.Count - scrollCountReported > 20)
                            {
                                scrollCountReported = localList.Count;
                            }
                        }
                    }
                }
            }

            scrollInfo.AddRange(localList);
            scrollInfo.Sort();

            BlockCount = BlockCount + totalRecordCount;
            return true;
        }

        /// <summary>
        /// Runs the reverse pass over files at or before dateTimeForZoomIn. It clears scrollInfo
        /// before scanning and stores its count in firstAlgorithmBlockCount, which the forward pass
        /// adds to its own count. A cancellation seen at entry returns before the Clear, leaving
        /// scrollInfo untouched, and sets timerForFiveSecReverseFlag back to true.
        /// </summary>
        private void CalculateScrollbarMinMaxReverseLimitedScrollPoints(BackgroundWorker worker, DoWorkEventArgs e)
        {
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                timerForFiveSecReverseFlag = true;
                return;
            }

            int BlockCount = 0;

            scrollInfo.Clear();
            if (timerForFiveSecReverseFlag)
            {
                BlockCount = CalculateScrollBarMinMaxPerChannelReverseLimitedScrollPoints(ref worker, ref e);
            }
            else
            {
                e.Cancel = true;
            }

            firstAlgorithmBlockCount = BlockCount;

            // The chart start time, an hour earlier when isChartMinDayLightRange is set, is added
            // once if isStartDateNeededtoAdd is set. The flag is then cleared and the list sorted,
            // because the reverse walk adds times newest first.
            DateTime firstDateTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartMin);
            if (chartDayLightRange.isChartMinDayLightRange)
            {
                firstDateTime = firstDateTime.AddHours(-1);
            }

            if (isStartDateNeededtoAdd)
            {
                scrollInfo.Add(firstDateTime);
            }

            isStartDateNeededtoAdd = false;
            scrollInfo.Sort();
        }

        /// <summary>
        /// Mirrors the forward trace walk, but takes each active trace's files from last to first
        /// and skips those starting after dateTimeForZoomIn. It stops after the first active trace
        /// that yields a positive count, on cancellation (which also sets the flag back to true),
        /// or when timerForFiveSecReverseFlag goes false.
        /// </summary>
        private int CalculateScrollBarMinMaxPerChannelReverseLimitedScrollPoints(ref BackgroundWorker worker, ref DoWorkEventArgs e)
        {
            int BlockCount = 0;
            int scrollCountReported = 0;
            for (int traceCount = 0; traceCount < serializableObject.dataTableTraceList.Rows.Count; traceCount++)
            {
                if (!timerForFiveSecReverseFlag)
                {
                    break;
                }

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    timerForFiveSecReverseFlag = true;
                    return BlockCount;
                }

                ArrayList arrFileName = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
                int isTraceDisabled = (int)serializableObject.dataTableTraceList.Rows[traceCount][23];

                if (isTraceDisabled == 0)
                {
                    bool isTraceactive = (isTraceDisabled == 0);

                    if (isTraceactive)
                    {
                        for (int fileCount = arrFileName.Count - 1; fileCount >= 0; fileCount--)
                        {
                            if (!timerForFiveSecReverseFlag)
                            {
                                break;
                            }
                            FileHeaderManager fhdTrace = new FileHeaderManager(arrFileName[fileCount].ToString());

                            string nextFileNameString = string.Empty;
                            FileHeaderManager fileHeaderManagerNextFile = null;
                            if (dateTimeForZoomIn < new DateTime(fhdTrace.RecordStartDate))
                            {
                                fhdTrace.CloseFiles();
                                continue;
                            }
                            // The next file here is the one after this in the list, already
                            // visited by this backward walk, and it exists for every file except
                            // the last.
                            if (fileCount < (arrFileName.Count - 1))
                            {
                                nextFileNameString = arrFileName[fileCount + 1].ToString();
                                fileHeaderManagerNextFile = new FileHeaderManager(nextFileNameString);
                            }

                            if (fhdTrace.FileType == ArchivedFileTypes.BinaryChannelDataFile || fhdTrace.FileType == ArchivedFileTypes.BinaryBatchDataFile)
                            {
                                bool isAnalog = fhdTrace.CheckBinaryFileTypeForAnalogorDigital();

                                if (isAnalog)
                                {
                                    bool sts = ScrollBarMinMaxAnalogChannelLimitedReverseScrollPoints(fileCount, arrFileName, ref BlockCount, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported);
                                    if (!sts)
                                        continue;
                                }
                                else
                                {
                                    bool sts = ScrollBarMinMaxDigitalChannelLimitedReverseScrollPoints(traceCount, fileCount, arrFileName, ref BlockCount, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker);
                                    if (!sts)
                                        continue;
                                }
                            }

                            if (fhdTrace.FileType == ArchivedFileTypes.CsvChannelDataFile || fhdTrace.FileType == ArchivedFileTypes.CsvBatchDataFile)
                            {
                                bool sts = ScrollBarMinMaxCSVChannelLimitedReverseScrollPoints(traceCount, fileCount, arrFileName, ref BlockCount, ref fhdTrace, ref fileHeaderManagerNextFile, ref scrollCountReported, ref worker);
                                if (!sts)
                                    continue;
                            }

                            fhdTrace.CloseFiles();
                            if (fileHeaderManagerNextFile != null)
                            {
                                fileHeaderManagerNextFile.CloseFiles();
                            }
                        }
                    }

                    if (BlockCount > 0)
                    {
                        if (isTraceactive)
                        {
                            break;
                        }
                    }
                }
            }
            return BlockCount;
        }

        /// <summary>
        /// Samples CSV rows at a stride, like the other CSV handlers, but keeps only times at or
        /// before dateTimeForZoomIn and adds them straight to scrollInfo. The overlap test through
        /// FileForRangeExist and CompareBlockCount can reject the file or shrink its share of the
        /// running count.
        /// </summary>
        private bool ScrollBarMinMaxCSVChannelLimitedReverseScrollPoints(int traceCount, int fileCount, ArrayList fileNameList, ref int BlockCount, ref FileHeaderManager fhdTrace, ref FileHeaderManager fileHeaderManagerNextFile, ref int scrollCountReported, ref BackgroundWorker worker)
        {

            CsvAnalogFileParser cf = new CsvAnalogFileParser();
            cf.FileName = fileNameList[fileCount].ToString();
            int desiredBlocks = 0;
            int reportedBlockCount = 0;

            if (FileForRangeExist(traceCount, fhdTrace))
            {
                int gotBlockInfo = cf.RecordCounts;
                reportedBlockCount = CompareBlockCount(traceCount, fhdTrace, gotBlockInfo);

                if (reportedBlockCount <= 0)
                {
                    fhdTrace.CloseFiles();
                    if (fileHeaderManagerNextFile != null)
                    {
                        fileHeaderManagerNextFile.CloseFiles();
                    }

                    return false;
                }
            }

            cf.ReadCsvFile(fileNameList[fileCount].ToString());
            desiredBlocks = cf.CsvFileContent.Length - 1;

            if (fileHeaderManagerNextFile != null)
            {
                DateTime tempDate = new DateTime(fileHeaderManagerNextFile.RecordStartDate);
                if (tempDate < fhdTrace.RecordEndDate)
                {
                    int desiredBlockNumbr = cf.GetBlockNumberForDate(tempDate);
                    desiredBlocks = desiredBlockNumbr;
                }
            }

            int startblockBAckFromReportedFiles = BlockCount;
            int divisionBlock = chartDetailsInfo.MaximumRecordsRead / 2;

            // For example, with MaximumRecordsRead 1000, BlockCount 0 and desiredBlocks 1200,
            // lastStep is 2 and blockNo runs 1200, 700, 200. The value 1200 is not below the row
            // count, so only rows 700 and 200 can become points.
            for (int lastStep = (startblockBAckFromReportedFiles + desiredBlocks) / (chartDetailsInfo.MaximumRecordsRead / 2), i = 0; i <= lastStep; i++)
            {
                int blockNo = startblockBAckFromReportedFiles + desiredBlocks - (i * divisionBlock);
                if (!timerForFiveSecReverseFlag)
                {
                    break;
                }
                if (blockNo < desiredBlocks)
                {
                    if (blockNo < 16)
                    {
                        break;
                    }

                    DateTime tempDateTime = cf.GetBlockDateRange(blockNo);

                    // Rows later than dateTimeForZoomIn are left to the forward pass.
                    if (dateTimeForZoomIn < tempDateTime)
                        continue;

                    if (scrollInfo.IndexOf(tempDateTime) == -1)
                    {
                        DateTime addDateTime = new DateTime(tempDateTime.Year, tempDateTime.Month, tempDateTime.Day, tempDateTime.Hour, tempDateTime.Minute, tempDateTime.Second);
                        scrollInfo.Add(addDateTime);

                        if (scrollInfo.Count - scrollCountReported > 20)
                        {
                            scrollCountReported = scrollInfo.Count;
                            worker.ReportProgress(scrollCountReported);
                        }
                    }
                }
            }

            // Running total for the next, earlier file: this file's rows minus any reported
            // overlap.
            BlockCount = BlockCount + (desiredBlocks - reportedBlockCount);
            return true;
        }
    }
}
