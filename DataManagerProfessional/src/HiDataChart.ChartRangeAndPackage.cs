/*
 * Loads one trace's chart data from its archive files over a date range. It also handles the
 * form's cursor-goto buttons and range check, and saves and opens chart packages.
 * GetChartRangeDataFromFiles orders the trace's files by recorded end date and skips files outside
 * the range. Each remaining file goes to a CSV, binary analog, binary digital or binary MaxMin
 * reader, chosen by file type, filter type and channel type. The returned points are merged into
 * pointPairList[0] of the header object passed by ref, and break markers are added between files.
 * All four readers treat a block lookup of 0 as "date not in this file" and report a file that
 * misses the range through isContinue. OpenChartPackage deserializes a saved package, rebuilds the
 * data tables, derives the trace bounds and sets the row window that ParseDataTable reads.
 */
using LightGraph;
using ZedGraph;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Properties;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Collects points for trace row traceCount between startDate and endDate into
        /// pointpairwithHeader.pointPairList[0], reading the trace's files one by one in end-date
        /// order. Points are appended, never cleared, so points already in the list count toward
        /// the budget. In goto-range mode the loop stops after the first file that pushes the total
        /// over the budget, and sets MaximumPointsCross.
        /// </summary>
        private void GetChartRangeDataFromFiles(ref PointPairListWithHeader pointpairwithHeader, DateTime startDate, DateTime endDate, int traceCount)
        {
            // Column 16 of the trace row holds the ArrayList of archive file paths for this trace.
            ArrayList fileNames = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
            // maxPoints is the budget checked after each file. It only changes while isGotoRange
            // is set, and MaxMin files double it there.
            int maxPoints = Settings.Default.PointsInDataRange;

            // Only binary files change chType. After a CSV file, the break-filling step uses the
            // value left by the last binary file, or Analog if there was none.
            ChannelType chType = ChannelType.Analog;

            #region SORTING FILES BY END DATE
            // Keyed by RecordEndDate, so Values enumerates files from earliest to latest end. If
            // two files share an end date, Add throws and the catch skips the later file, so that
            // file is never read once the sorted list replaces the original.
            SortedDictionary<DateTime, string> SortedFiles = new SortedDictionary<DateTime, string>();
            foreach (string fileName in fileNames)
            {
                FileHeaderManager headerManager = new FileHeaderManager(fileName);
                if (headerManager != null)
                {
                    try
                    {
                        SortedFiles.Add(headerManager.RecordEndDate, fileName);
                    }
                    catch
                    {
                        continue;
                    }
                    finally
                    {
                        // The finally block closes the header on both the success path and the
                        // duplicate-key path.
                        headerManager.CloseFiles();
                    }
                }
            }

            // If no file could be added to the sorted list, the unsorted list from the trace row
            // is kept.
            if (SortedFiles.Count > 0)
                fileNames = new ArrayList(SortedFiles.Values);

            #endregion

            for (int counter = 0; counter < fileNames.Count; counter++)
            {
                string fileName = fileNames[counter].ToString();
                ArchivedFileTypes archivedFileType = FileTypeChecker.CheckFileType(fileName);
                ArchiveFileParser archiveFileParser = new ArchiveFileParser();
                FileHeaderManager headerManager = new FileHeaderManager(fileName);

                PointPairList pointPairList = new PointPairList();

                bool isContinue = false;

                // Skips a file that ends before the range starts or starts after the range ends.
                // RecordStartDate is held as ticks and wrapped in a DateTime, while RecordEndDate
                // is already a DateTime.
                if (startDate > headerManager.RecordEndDate || endDate < new DateTime(headerManager.RecordStartDate))
                {
                    headerManager.CloseFiles();
                    continue;
                }

                headerManager.CloseFiles();
                // For binary files this filter type picks the reader. For CSV files the reader
                // replaces it with the type found in the file's channel header.
                FilterType filterType = archiveFileParser.GetFilterType(fileName, 0);
                string nextFileName = string.Empty;
                DateTime NextFileStartTime = DateTime.MinValue;

                // InsertMissing compares against the next file's start time. For the last file it
                // stays DateTime.MinValue, which no projected time is earlier than, so no trailing
                // break is added.
                if (fileNames.Count > counter + 1)
                {
                    nextFileName = fileNames[counter + 1].ToString();
                    FileHeaderManager nextHeaderManager = new FileHeaderManager(nextFileName);
                    NextFileStartTime = new DateTime(nextHeaderManager.RecordStartDate);
                    nextHeaderManager.CloseFiles();
                }
                else
                {
                    NextFileStartTime = DateTime.MinValue;
                }

                switch (archivedFileType)
                {
                    #region CSV

                    case ArchivedFileTypes.CsvChannelDataFile:

                        if (isGotoRange)
                        {
                            maxPoints = Settings.Default.PointsInDataRange;
                        }
                        isContinue = false;
                        // The reader sets isContinue when neither range date falls inside the file
                        // and the file is not wholly inside the range. The continue then skips
                        // merging and break filling for that file.
                        pointPairList = GetChartRangeDataCSVFiles(ref pointpairwithHeader, startDate, endDate, fileName, NextFileStartTime, traceCount, out filterType, out isContinue);
                        if (isContinue)
                            continue;
                        break;

                    #endregion

                    #region DAT

                    case ArchivedFileTypes.BinaryChannelDataFile:
                    case ArchivedFileTypes.BinaryBatchDataFile:
                        // The channel type read from the binary file picks the analog or digital
                        // reader for the non-MaxMin filter types.
                        chType = ArchiveFileParser.GetChannelType(fileName);
                        switch (filterType)
                        {
                            case FilterType.Average:
                            case FilterType.MinOnly:
                            case FilterType.MaxOnly:
                            case FilterType.Instant:
                                if (isGotoRange)
                                {
                                    maxPoints = Settings.Default.PointsInDataRange;
                                }
                                if (chType == ChannelType.Analog)
                                {
                                    isContinue = false;
                                    pointPairList = GetChartRangeDataBinaryAnalogFiles(ref pointpairwithHeader, startDate, endDate, fileName, NextFileStartTime, out isContinue);
                                    if (isContinue)
                                        continue;
                                }
                                else if (chType == ChannelType.Digital)
                                {
                                    isContinue = false;
                                    pointPairList = GetChartRangeDataBinaryDigitalFiles(ref pointpairwithHeader, startDate, endDate, fileName, NextFileStartTime, out isContinue);
                                    if (isContinue)
                                        continue;
                                }
                                break;

                            // MaxMin files go to the MaxMin reader whatever their channel type.
                            case FilterType.MaxMin:
                                if (isGotoRange)
                                {
                                    maxPoints = Settings.Default.PointsInDataRange * 2;
                                }
                                isContinue = false;
                                pointPairList = GetChartRangeDataBinaryMAxMinFiles(ref pointpairwithHeader, startDate, endDate, fileName, NextFileStartTime, out isContinue);
                                if (isContinue)
                                    continue;
                                break;
                        }
                        break;

                    #endregion
                }

                // Current size of the merged list before this file's points are added.
                int pairListCount = pointpairwithHeader.pointPairList[0].Count;
                bool isReturn = false;
                if (pairListCount < 0)
                    pairListCount = 0;
                // Batch charts skip this check and keep every point. Otherwise the check fires
                // when old plus new points exceed maxPoints, for example 800 + 500 > 1000.
                if ((pairListCount + pointPairList.Count) > maxPoints && !hiDataChartFlags.isFromBatch)
                {
                    #region If Exceeding Maximum Point

                    // In goto-range mode the merged list is capped at PointsInDataRange.
                    if (isGotoRange)
                    {
                        int pointsInDataRange = Settings.Default.PointsInDataRange;
                        if (pairListCount < pointsInDataRange)
                        {
                            if (isGotoRange)
                            {
                                // With a budget of 1000 and 800 points held, count is 200.
                                // RemoveRange keeps the first 200 new points, so the total is
                                // exactly 1000.
                                int count = pointsInDataRange - pairListCount;
                                pointPairList.RemoveRange(count, pointPairList.Count - count);
                            }
                            pointpairwithHeader.pointPairList[0].InsertRange(pairListCount, pointPairList);
                        }
                        else
                        {
                            // The list already holds the budget or more, so the new file's points
                            // are dropped. The existing list is sorted by X, and everything past
                            // the first PointsInDataRange points is removed.
                            pointpairwithHeader.pointPairList[0].Sort();
                            if (isGotoRange)
                            {
                                int count = pairListCount - pointsInDataRange;
                                pointpairwithHeader.pointPairList[0].RemoveRange(pointsInDataRange, count);
                            }
                        }

                        // isReturn delays the return until breaks are filled for this file, so the
                        // capped list still gets its gap markers.
                        isReturn = true;
                        MaximumPointsCross = true;
                    }
                    else
                    {
                        // Outside goto-range mode nothing is trimmed. The list is only sorted
                        // after appending.
                        pointpairwithHeader.pointPairList[0].InsertRange(pairListCount, pointPairList);
                        pointpairwithHeader.pointPairList[0].Sort();
                    }

                    #endregion
                }
                else
                {
                    pointpairwithHeader.pointPairList[0].InsertRange(pairListCount, pointPairList);
                }


                #region fill breaks

                // Break filling needs at least two points to measure the spacing.
                if (pointpairwithHeader.pointPairList[0].Count > 1)
                {
                    if (chType != ChannelType.Digital)
                    {
                        this.InsertMissing(filterType, ref pointpairwithHeader, NextFileStartTime);
                    }
                    else
                    {
                        // The list is re-sorted after digital break filling so the points stay in
                        // X order.
                        FillBreaksInDigitalData(ref pointpairwithHeader, traceCount);
                        pointpairwithHeader.pointPairList[0].Sort();
                    }
                }

                #endregion

                if (isReturn)
                    return;
            }
        }

        /// <summary>
        /// Appends a break marker after the last point when the next file starts later than one
        /// sample step past it. Example: last point 10:00:10 and earlier point 10:00:00 give an
        /// expected next sample at 10:00:20. A next file starting at 10:05:00 is later, so a point
        /// at the last X with Y set to double.MaxValue is appended. ZedGraph treats that value as
        /// missing, which breaks the line. Callers only call this with at least two points.
        /// </summary>
        private void InsertMissing(FilterType filterType, ref PointPairListWithHeader pointpairwithHeader, DateTime NextFileStartTime)
        {
            int index = pointpairwithHeader.pointPairList[0].Count - 1;
            int index2 = pointpairwithHeader.pointPairList[0].Count - 2;
            // For MaxMin lists with more than two points, the earlier point is taken three from
            // the end instead of two. MaxMin lists also receive two markers instead of one.
            if (filterType == FilterType.MaxMin && pointpairwithHeader.pointPairList[0].Count > 2)
            {
                index2 = pointpairwithHeader.pointPairList[0].Count - 3;
            }
            double lst = pointpairwithHeader.pointPairList[0][index].X;
            double lst2 = pointpairwithHeader.pointPairList[0][index2].X;
            DateTime dt = XDate.XLDateToDateTime(lst);
            DateTime dt2 = XDate.XLDateToDateTime(lst2);
            // Adding the last interval once more projects where the next sample would fall.
            dt = dt.AddMilliseconds((dt - dt2).TotalMilliseconds);
            if (NextFileStartTime > dt)
            {
                // The marker reuses the last point's X and its isDayLightSaving flag, so it sits
                // exactly at the end of this file's data.
                pointpairwithHeader.pointPairList[0].Insert(pointpairwithHeader.pointPairList[0].Count, lst, double.MaxValue, pointpairwithHeader.pointPairList[0][index].isDayLightSaving);
                if (filterType == FilterType.MaxMin)
                {
                    pointpairwithHeader.pointPairList[0].Insert(pointpairwithHeader.pointPairList[0].Count, lst, double.MaxValue, pointpairwithHeader.pointPairList[0][index].isDayLightSaving);
                }
            }
        }

        /// <summary>
        /// Reads the blocks of a binary MaxMin file that overlap the range and parses them as
        /// MaxMin points. The whole file is loaded into memory first. The file's SignatureInfo is
        /// copied into the shared header.
        /// </summary>
        private PointPairList GetChartRangeDataBinaryMAxMinFiles(ref PointPairListWithHeader pointpairwithHeader, DateTime startDate, DateTime endDate, string fileName, DateTime NextFileStartTime, out bool isContinue)
        {
            isContinue = false;
            PointPairList pointPairList = new PointPairList();
            BinaryAnalogFileParser binaryAnalog = new BinaryAnalogFileParser();
            binaryAnalog.BinaryFileContent = File.ReadAllBytes(fileName);
            binaryAnalog.ReadFileHeader(fileName);
            binaryAnalog.NextFileStartTime = NextFileStartTime;

            pointPairList = new PointPairList();
            pointpairwithHeader.dataFileHeader.SignatureInfo = binaryAnalog.FileHeader.SignatureInfo;

            // fHeader is only needed for the record dates in the both-lookups-failed case. It is
            // closed on both exit paths.
            FileHeaderManager fHeader = new FileHeaderManager(fileName);
            // Block numbers are 1-based in this code; a 0 means the date is not inside the file.
            int fromIndex = binaryAnalog.GetBlockNumberForDate(startDate);
            int toIndex = 0;
            if (isGotoRange)
            {
                // In goto-range mode the end block uses the end-date lookup instead of the plain
                // date lookup.
                toIndex = binaryAnalog.GetBlockNumberForEndDate(endDate);
            }
            else
            {
                toIndex = binaryAnalog.GetBlockNumberForDate(endDate);
            }

            // If both dates miss, the file is read whole only when it lies entirely inside the
            // range. Otherwise the range misses it, and isContinue tells the caller to skip it.
            if (fromIndex == 0 && toIndex == 0)
            {
                if (new DateTime(fHeader.RecordStartDate) > startDate && fHeader.RecordEndDate < endDate)
                {
                    fromIndex = 0 + 1;
                    toIndex = binaryAnalog.BlockCount;
                }
                else
                {
                    isContinue = true;
                    fHeader.CloseFiles();
                    return pointPairList;
                }
            }
            else if (fromIndex > 0 && toIndex == 0)
            {
                toIndex = binaryAnalog.BlockCount;
            }
            else if (fromIndex == 0 && toIndex > 0)
            {
                fromIndex = 0 + 1;
            }
            fHeader.CloseFiles();

            // Parses blocks fromIndex through toIndex into max/min point pairs.
            pointPairList = binaryAnalog.ParseMaxMinData(fromIndex, toIndex);
            return pointPairList;
        }

        /// <summary>
        /// Same block-selection rules as the analog and MaxMin readers. The end block always comes
        /// from the plain date lookup, though, even in goto-range mode.
        /// </summary>
        private PointPairList GetChartRangeDataBinaryDigitalFiles(ref PointPairListWithHeader pointpairwithHeader, DateTime startDate, DateTime endDate, string fileName, DateTime NextFileStartTime, out bool isContinue)
        {
            isContinue = false;
            PointPairList pointPairList = new PointPairList();
            BinaryDigitalFileParser binaryDigital = new BinaryDigitalFileParser();
            binaryDigital.BinaryFileContent = File.ReadAllBytes(fileName);
            binaryDigital.ReadFileHeader(fileName);
            binaryDigital.NextFileStartTime = NextFileStartTime;

            pointpairwithHeader.dataFileHeader.SignatureInfo = binaryDigital.FileHeader.SignatureInfo;

            FileHeaderManager fHeader = new FileHeaderManager(fileName);
            int fromIndex = binaryDigital.GetBlockNumberForDate(startDate);
            int toIndex = binaryDigital.GetBlockNumberForDate(endDate);

            if (fromIndex == 0 && toIndex == 0)
            {
                if (new DateTime(fHeader.RecordStartDate) > startDate && fHeader.RecordEndDate < endDate)
                {
                    fromIndex = 0 + 1;
                    toIndex = binaryDigital.BlockCount;
                }
                else
                {
                    isContinue = true;
                    fHeader.CloseFiles();
                    return pointPairList;
                }
            }
            else if (fromIndex > 0 && toIndex == 0)
            {
                toIndex = binaryDigital.BlockCount;
            }
            else if (fromIndex == 0 && toIndex > 0)
            {
                fromIndex = 0 + 1;
            }

            fHeader.CloseFiles();
            // The requested range is handed to the digital parser before parsing.
            binaryDigital.ChartStartDate = startDate;
            binaryDigital.ChartEndDate = endDate;
            pointPairList = binaryDigital.ParseFileToPointPair(fromIndex, toIndex);

            return pointPairList;
        }

        /// <summary>
        /// Same flow as the MaxMin reader, including the goto-range end lookup and the
        /// 1..BlockCount fallbacks, but parses plain point pairs.
        /// </summary>
        private PointPairList GetChartRangeDataBinaryAnalogFiles(ref PointPairListWithHeader pointpairwithHeader, DateTime startDate, DateTime endDate, string fileName, DateTime NextFileStartTime, out bool isContinue)
        {
            isContinue = false;
            PointPairList pointPairList = new PointPairList();
            BinaryAnalogFileParser binaryAnalog = new BinaryAnalogFileParser();
            binaryAnalog.BinaryFileContent = File.ReadAllBytes(fileName);
            binaryAnalog.ReadFileHeader(fileName);
            binaryAnalog.NextFileStartTime = NextFileStartTime;

            pointpairwithHeader.dataFileHeader.SignatureInfo = binaryAnalog.FileHeader.SignatureInfo;
            FileHeaderManager fHeader = new FileHeaderManager(fileName);
            int fromIndex = binaryAnalog.GetBlockNumberForDate(startDate);
            int toIndex = 0;
            if (isGotoRange)
            {
                toIndex = binaryAnalog.GetBlockNumberForEndDate(endDate);
            }
            else
            {
                toIndex = binaryAnalog.GetBlockNumberForDate(endDate);
            }

            if (fromIndex == 0 && toIndex == 0)
            {
                if (new DateTime(fHeader.RecordStartDate) > startDate && fHeader.RecordEndDate < endDate)
                {
                    fromIndex = 0 + 1;
                    toIndex = binaryAnalog.BlockCount;
                }
                else
                {
                    isContinue = true;
                    fHeader.CloseFiles();
                    return pointPairList;
                }
            }
            else if (fromIndex > 0 && toIndex == 0)
            {
                toIndex = binaryAnalog.BlockCount;
            }
            else if (fromIndex == 0 && toIndex > 0)
            {
                fromIndex = 0 + 1;
            }
            fHeader.CloseFiles();

            // Returns the points of the selected blocks. The caller merges them and fills breaks.
            pointPairList = binaryAnalog.ParseFileToPointPair(fromIndex, toIndex);
            return pointPairList;
        }

        /// <summary>
        /// Reads a CSV channel file for the trace's channel and reports the channel's filter type
        /// through the out parameter. Skipped files return an empty list with isContinue set and
        /// filterType Instant.
        /// </summary>
        private PointPairList GetChartRangeDataCSVFiles(ref PointPairListWithHeader pointpairwithHeader, DateTime startDate, DateTime endDate, string fileName, DateTime NextFileStartTime, int traceCount, out FilterType filterType, out bool isContinue)
        {
            isContinue = false;
            filterType = FilterType.Instant;
            PointPairList pointPairList = new PointPairList();
            CsvAnalogFileParser csvFile = new CsvAnalogFileParser();
            csvFile.BinaryFileContent = File.ReadAllBytes(fileName);
            csvFile.ReadCsvFile(fileName);
            csvFile.NextFileStartTime = NextFileStartTime;

            // Column 5 of the trace row holds the channel tag that is matched against the CSV
            // channel headers.
            string channelName = serializableObject.dataTableTraceList.Rows[traceCount][5].ToString();
            string identifier = string.Empty;

            csvFile.ReadFileHeader(fileName);

            pointpairwithHeader.dataFileHeader.SignatureInfo = csvFile.FileHeader.SignatureInfo;

            int index = 0;
            // Matching here ignores case. The first matching channel is marked selected, and its
            // ChannelStatus entry, keyed by tag, is set to "TRUE".
            while (index < csvFile.FileHeader.ChannelHeaderData.Length)
            {
                if (csvFile.FileHeader.ChannelHeaderData[index].Tag.ToUpper() == serializableObject.dataTableTraceList.Rows[traceCount][5].ToString().ToUpper())
                {
                    csvFile.FileHeader.ChannelHeaderData[index].ChannelSelected = true;
                    csvFile.ChannelStatus[csvFile.FileHeader.ChannelHeaderData[index].Tag] = "TRUE";
                    break;
                }
                index = index + 1;
            }

            // The whole header object in the shared result is replaced by the CSV header, which
            // now carries the channel selection. SignatureInfo set above came from this same
            // header.
            pointpairwithHeader.dataFileHeader = csvFile.FileHeader;

            // This second match is case-sensitive. If no tag matches exactly, identifier stays
            // empty and filterType stays Instant.
            for (int i = 0; i < pointpairwithHeader.dataFileHeader.ChannelHeaderData.Length; i++)
            {
                if (channelName == pointpairwithHeader.dataFileHeader.ChannelHeaderData[i].Tag)
                {
                    identifier = pointpairwithHeader.dataFileHeader.ChannelHeaderData[i].Tag;
                    filterType = pointpairwithHeader.dataFileHeader.ChannelHeaderData[i].ChannelFilterType;
                    break;
                }
            }

            FileHeaderManager fHeader = new FileHeaderManager(fileName);
            int fromIndex = csvFile.GetBlockNumberForDate(startDate);
            int toIndex = csvFile.GetBlockNumberForDate(endDate);

            // Same cases as the binary readers, but the fallbacks are index 16 and RecordCounts
            // instead of 1 and BlockCount.
            if (fromIndex == 0 && toIndex == 0)
            {
                if (new DateTime(fHeader.RecordStartDate) > startDate && fHeader.RecordEndDate < endDate)
                {
                    fromIndex = 16;
                    toIndex = csvFile.RecordCounts;
                }
                else
                {
                    isContinue = true;
                    fHeader.CloseFiles();
                    return pointPairList;
                }
            }
            else if (fromIndex > 0 && toIndex == 0)
            {
                toIndex = csvFile.RecordCounts;
            }
            else if (fromIndex == 0 && toIndex > 0)
            {
                fromIndex = 16;
            }
            fHeader.CloseFiles();
            // MaxMin channels use the MaxMin parser; every other filter type uses the plain
            // parser. Both receive the matched identifier.
            pointPairList = filterType == FilterType.MaxMin ? csvFile.ParseFileToPointPairMaxMin(fromIndex, toIndex, identifier) : csvFile.ParseFileToPointPair(fromIndex, toIndex, identifier);
            return pointPairList;
        }

        /// <summary>
        /// Moves cursor 1 to the time in dateTimePicker1, snapped to a plotted point. The range is
        /// validated first.
        /// </summary>
        private void buttonCursor1Goto_Click(object sender, EventArgs e)
        {
            if (!ValidateTimestampRange())
            {
                Utility.InformationMessageBox(LanguageStringManager.GetNlsString("select_valid_datetime_range"), LanguageStringManager.GetNlsString("range_select"));
                return;
            }

            DateTime dtCursor1 = dateTimePicker1.Value;
            double dblCursor1 = (double)new XDate(dtCursor1);

            DateTime dtIndicate = Convert.ToDateTime(toolStripCursorIndicator.Text);
            double dblCurIndicate = (double)new XDate(dtIndicate);

            // If the cursor indicator already shows this time, the handler returns before any
            // button is disabled.
            if (dblCursor1 == dblCurIndicate)
                return;

            // Both goto buttons stay disabled while a cursor moves and are re-enabled at the end.
            buttonCursor1Goto.Enabled = false;
            buttonCursor2Goto.Enabled = false;

            GraphPane masterPane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
            // Snaps the requested time to the nearest point of the master pane, searching before
            // it.
            dblCursor1 = FindNearestPointInSeries(dblCursor1, masterPane, SearchDirection.Before);

            // Cursor 1 only moves when both cursors exist and are visible. Cursor 2 is then
            // re-placed at its current X, and the value indicator follows cursor 1.
            if (chartCursors.Cursor1 != null && chartCursors.Cursor1.IsVisible && chartCursors.Cursor2 != null && chartCursors.Cursor2.IsVisible)
            {
                chartCursors.MoveCursorToNewLocation(masterPane, "Cursor1", dblCursor1);
                PopulateChannelInfoGrid();
                UpdateCursor2Position(this.chartCursors.Cursor2X);
                UpdateValueIndicatorX(dblCursor1);
                lightGraph1.Invalidate();
            }

            buttonCursor1Goto.Enabled = true;
            buttonCursor2Goto.Enabled = true;
        }

        /// <summary>
        /// Moves cursor 2 to dateTimePicker2's time, snapped to the nearest point after it. It only
        /// moves if cursor 2 is visible.
        /// </summary>
        private void buttonCursor2Goto_Click(object sender, EventArgs e)
        {
            if (!ValidateTimestampRange())
            {
                Utility.InformationMessageBox(LanguageStringManager.GetNlsString("select_valid_datetime_range"), LanguageStringManager.GetNlsString("range_select"));
                return;
            }

            buttonCursor1Goto.Enabled = false;
            buttonCursor2Goto.Enabled = false;

            DateTime dtCursor2 = dateTimePicker2.Value;
            double dblCursor2 = (double)new XDate(dtCursor2);

            GraphPane masterPane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
            dblCursor2 = FindNearestPointInSeries(dblCursor2, masterPane, SearchDirection.After);

            if (chartCursors.Cursor2 != null && chartCursors.Cursor2.IsVisible)
            {
                chartCursors.MoveCursorToNewLocation(masterPane, "Cursor2", dblCursor2);
                PopulateChannelInfoGrid();
                lightGraph1.Invalidate();
            }

            buttonCursor1Goto.Enabled = true;
            buttonCursor2Goto.Enabled = true;
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // Either picker changing recomputes the shown time difference.
            CalculateTimeDifference();
        }

        private void dateTimePicker2_ValueChanged(object sender, EventArgs e)
        {
            CalculateTimeDifference();
        }

        /// <summary>
        /// Returns true only when picker 1 is within the trace start, picker 2 is within the trace
        /// end, and picker 1 is strictly earlier than picker 2.
        /// </summary>
        private bool ValidateTimestampRange()
        {
            DateTime traceStartTime1 = DateTime.MinValue;
            DateTime traceEndTime1 = DateTime.MinValue;
            // Batch charts take their bounds from the batch detail strings, and other charts from
            // the chart start and end XL dates.
            if (hiDataChartFlags.isFromBatch)
            {
                traceStartTime1 = DateTime.Parse(GlobalData.batchDetail.startDate);
                traceEndTime1 = DateTime.Parse(GlobalData.batchDetail.endDate);
            }
            else
            {
                traceStartTime1 = XDate.XLDateToDateTime(this.chartDetailsInfo.chartStartDate);
                traceEndTime1 = XDate.XLDateToDateTime(this.chartDetailsInfo.chartEndDate);
            }

            // DLSavingStartTimeArray and DLSavingEndTimeArray are index-aligned intervals. The
            // first interval containing the time, with both ends inclusive, moves it forward one
            // hour.
            for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlEndDateTime = (DateTime)this.serializableObject.DLSavingEndTimeArray[i];
                DateTime dlStartDateTime = (DateTime)this.serializableObject.DLSavingStartTimeArray[i];

                if (traceStartTime1.Ticks >= dlStartDateTime.Ticks && traceStartTime1.Ticks <= dlEndDateTime.Ticks)
                {
                    traceStartTime1 = traceStartTime1.AddHours(1);
                    break;
                }
            }

            for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlEndDateTime = (DateTime)this.serializableObject.DLSavingEndTimeArray[i];
                DateTime dlStartDateTime = (DateTime)this.serializableObject.DLSavingStartTimeArray[i];

                if (traceEndTime1.Ticks >= dlStartDateTime.Ticks && traceEndTime1.Ticks <= dlEndDateTime.Ticks)
                {
                    traceEndTime1 = traceEndTime1.AddHours(1);
                    break;
                }
            }

            //ROUNDOFF TRACE START AND TRACE END
            traceStartTime1 = traceStartTime1.AddMilliseconds(-traceStartTime1.Millisecond);
            traceEndTime1 = traceEndTime1.AddMilliseconds(-traceEndTime1.Millisecond);
            DateTime cursorTime1 = dateTimePicker1.Value;

            // The bounds take the pickers' milliseconds, so comparison works at whole seconds.
            // Example: trace start 10:00:00.750 and picker 10:00:00.200 give a start of
            // 10:00:00.200, so the picker passes.
            traceStartTime1 = traceStartTime1.AddMilliseconds(cursorTime1.Millisecond);
            traceEndTime1 = traceEndTime1.AddMilliseconds(dateTimePicker2.Value.Millisecond);

            if (dateTimePicker1.Value >= traceStartTime1 && dateTimePicker2.Value <= traceEndTime1 &&
                 dateTimePicker1.Value < dateTimePicker2.Value)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This function saves the graph as a chart package.
        /// </summary>
        private void toolStripMenuItemSaveChartAsPackage_Click(object sender, EventArgs e)
        {
            SaveChartAsPackage();
        }

        private void SaveChartAsPackage()
        {
            // The title comes from the first pane, and the range is the X axis's current visible
            // min and max.
            string title1 = ((PaneBase)lightGraph1.MasterPane.PaneList[0]).Title.Text;
            GraphPane masterPane = (GraphPane)lightGraph1.GraphPane;
            double dblRangeMin1 = masterPane.XAxis.Scale.Min;
            double dblRangeMax1 = masterPane.XAxis.Scale.Max;

            // The form's chart state is passed by ref, and the dialog is shown modally with the
            // chart's file list.
            SaveChartAsPackageDialog saveChartPanel = new SaveChartAsPackageDialog(ref hiDataChartFlags, ref chartTraceInfo, ref chartDetailsInfo,
                                            ref serializableObject, ref batchDetail, title1, ref dblRangeMin1, ref dblRangeMax1);
            saveChartPanel.FileList = GetChartFiles();
            saveChartPanel.ShowDialog();
        }

        /// <summary>
        /// This function parses the passed data table and creates PointPairList which would be later plotted in the graph.
        /// </summary>
        private PointPairList ParseDataTable(DataTable dataTable, int columnIndex)
        {
            // Builds points from rows chartPackageStart through chartPackageEnd, inclusive, using
            // column 0 as the timestamp and columnIndex as the value. On any exception it shows a
            // message and returns the points gathered so far.
            PointPairList pointPairList = new PointPairList();

            string strDataTableValue = string.Empty;
            for (int iCounter = chartPackageStart; iCounter <= chartPackageEnd; iCounter++)
            {
                try
                {
                    strDataTableValue = dataTable.Rows[iCounter][0].ToString(); //TIME STAMP
                    // Column 0 must hold a DateTime. Any other type throws InvalidCastException,
                    // which the general catch handles.
                    DateTime dt1 = (DateTime)dataTable.Rows[iCounter][0];
                    // Builds the XDate from date parts, which drops ticks below one millisecond.
                    double timeSpan = (double)(new XDate(dt1.Year, dt1.Month, dt1.Day, dt1.Hour, dt1.Minute, dt1.Second, dt1.Millisecond));

                    strDataTableValue = dataTable.Rows[iCounter][columnIndex].ToString(); //VALUE
                    // Empty cells add no point. Unparseable text becomes double.MaxValue, a
                    // missing point that breaks the line.
                    if (!string.IsNullOrEmpty(strDataTableValue))
                    {
                        double value1;
                        double dataTableValue = double.TryParse(strDataTableValue, out value1) ? value1 : double.MaxValue;
                        pointPairList.Add(timeSpan, dataTableValue, false);
                    }
                }
                catch (FormatException ex)
                {
                    // The message includes the row index and the offending text.
                    Utility.ErrorMessageBox(ex.Message + " " + iCounter.ToString(CultureInfo.InvariantCulture) + " " + strDataTableValue);
                    return pointPairList;
                }
                catch (Exception ex3)
                {
                    Utility.ErrorMessageBox(ex3.Message);
                    return pointPairList;
                }
            }
            return pointPairList;
        }

        private void OpenChartPackage()
        {
            // Opens the package at chartFileName and sets up the form's tables, trace bounds and
            // row window, then draws. On failure it shows an error where one is given and closes
            // the form.
            DataManagerPro.BusinessLogic.DTO.ChartPackage chartPackage = new DataManagerPro.BusinessLogic.DTO.ChartPackage();
            ChartPackage chartPackageOld = new ChartPackage();

            Cursor = Cursors.WaitCursor;
            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("reading_chart_package_please_wait");
            // DoEvents lets the wait cursor and status text paint before the deserialization runs.
            Application.DoEvents();

            object chartPackages = Utility.DeserializeBinary(chartFileName);

            if (chartPackages == null)
            {
                // BeginInvoke delays CloseForm until the current message has been handled, and the
                // method returns right away.
                BeginInvoke(new MethodInvoker(CloseForm));
                return;
            }

            try
            {
                // A package of the other ChartPackage type fails this cast. It is converted into
                // the DTO type by PackageUtility.PackageCompatible.
                chartPackage = (DataManagerPro.BusinessLogic.DTO.ChartPackage)chartPackages;
            }
            catch (InvalidCastException)
            {
                chartPackageOld = (ChartPackage)chartPackages;
                PackageUtility.PackageCompatible(ref chartPackageOld, ref chartPackage);
            }

            // serializableObject and the sample rate are set before the version check, so they
            // stay set even when the check fails.
            serializableObject = chartPackage.serializableObjects;

            chartDetailsInfo.slowestSampleRate = chartPackage.slowestSampleRate;
            this.GetSampleRateType(chartPackage.slowestSampleRate);

            bool isValidVersion = false;
            string version = chartPackage.version;
            if (version != null)
            {
                // The version must have at least two dot-separated parts, major >= 1 and minor >=
                // 0. "1.0" passes, while "0.9" and "1" fail. A non-numeric part makes int.Parse
                // throw.
                string[] matches = version.Split(".".ToCharArray());
                if (matches.Length > 1)
                {
                    int num = int.Parse(matches[0], CultureInfo.InvariantCulture);
                    int num2 = int.Parse(matches[1], CultureInfo.InvariantCulture);
                    if (num >= 1 && num2 >= 0)
                    {
                        isValidVersion = true;
                    }
                }
            }

            if (!isValidVersion)
            {
                string errorMessageBoxCaption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                string errorMessageBoxMessage = LanguageStringManager.GetNlsString("open_chart_package_failed");
                Utility.ErrorMessageBox(errorMessageBoxCaption, errorMessageBoxMessage);
                BeginInvoke(new MethodInvoker(CloseForm));
                return;
            }

            ArrayList csvLines = chartPackage.csvLines;
            // sampleRateType is used to parse every table, after GetSampleRateType has run above.
            serializableObject.dataTable = Utility.CsvToDataTable(csvLines, sampleRateType);
            auditLogTable = Utility.CsvToDataTable(chartPackage.auditLogData, sampleRateType);
            alarmLogTable = Utility.CsvToDataTable(chartPackage.alarmLogData, sampleRateType);
            totalizerLogTable = Utility.CsvToDataTable(chartPackage.totalizerLogData, sampleRateType);
            chartSignatures = Utility.CsvToChartSignatureTable(chartPackage.chartSignatures, sampleRateType);
            batchDetail = chartPackage.serializableObjects.batchDetail;

            // A package with a batch number is drawn as a batch chart and sets the global batch
            // detail.
            if (!string.IsNullOrEmpty(batchDetail.batchNumber))
            {
                GlobalData.batchDetail = batchDetail;
                CreateBatchChart();
            }
            else
            {
                DateTime traceStartTime1, traceEndTime1;

                // A non-batch package needs at least two data rows. The first and last timestamps
                // become the trace bounds.
                if (serializableObject.dataTable.Rows.Count >= 2)
                {
                    traceStartTime1 = (DateTime)serializableObject.dataTable.Rows[0][0];
                    traceEndTime1 = (DateTime)serializableObject.dataTable.Rows[serializableObject.dataTable.Rows.Count - 1][0];
                }
                else
                {
                    String errorMessageBoxCaption = LanguageStringManager.GetNlsString("chart_package_open_failed_error");
                    String errorMessageBoxMessage = LanguageStringManager.GetNlsString("open_chart_package_failed");
                    Utility.ErrorMessageBox(errorMessageBoxCaption, errorMessageBoxMessage);
                    BeginInvoke(new MethodInvoker(CloseForm));
                    return;
                }

                // Same one-hour daylight-saving shift as in ValidateTimestampRange, applied to the
                // package bounds.
                for (int x = 0; x < serializableObject.DLSavingStartTimeArray.Count; x++)
                {
                    DateTime dlStartDateTime = (DateTime)this.serializableObject.DLSavingStartTimeArray[x];
                    DateTime dlEndDateTime = (DateTime)this.serializableObject.DLSavingEndTimeArray[x];

                    if (traceStartTime1.Ticks >= dlStartDateTime.Ticks && traceStartTime1.Ticks <= dlEndDateTime.Ticks)
                    {
                        traceStartTime1 = traceStartTime1.AddHours(1);
                        break;
                    }
                }

                for (int x = 0; x < serializableObject.DLSavingStartTimeArray.Count; x++)
                {
                    DateTime dlStartDateTime = (DateTime)this.serializableObject.DLSavingStartTimeArray[x];
                    DateTime dlEndDateTime = (DateTime)this.serializableObject.DLSavingEndTimeArray[x];

                    if (traceEndTime1.Ticks >= dlStartDateTime.Ticks && traceEndTime1.Ticks <= dlEndDateTime.Ticks)
                    {
                        traceEndTime1 = traceEndTime1.AddHours(1);
                        break;
                    }
                }

                // The bounds are stored as XL dates for both the chart limits and the trace dates.
                chartDetailsInfo.chartMin = XDate.DateTimeToXLDate(traceStartTime1);
                chartDetailsInfo.chartMax = XDate.DateTimeToXLDate(traceEndTime1);

                chartTraceInfo.traceStartDate = chartDetailsInfo.chartMin;
                chartTraceInfo.traceEndDate = chartDetailsInfo.chartMax;
            }

            // The window holds the last MaximumRecordsRead rows. Example: 5000 rows with a maximum
            // of 2000 gives rows 3000 to 4999. Fewer rows than the maximum clamp the start to 0.
            chartPackageEnd = serializableObject.dataTable.Rows.Count - 1;
            chartPackageStart = serializableObject.dataTable.Rows.Count - chartDetailsInfo.MaximumRecordsRead;

            if (chartPackageStart < 0)
            {
                chartPackageStart = 0;
            }

            // Rendering, min/max dates, drawing and scroll-bar setup run in this order, after the
            // window is set.
            RenderChartPackage();

            MinMaxDateExChartPackage();

            DrawChart();

            ScrollBarMinMaxChartPackage();

            toolStripStatusLabelStatusMessage.Text = string.Empty;
            Cursor = Cursors.Default;
        }
    }
}
