using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataManagerProfessional.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.BusinessLogic;
using DataManagerProfessional.Properties;
using LightGraph;
using ZedGraph;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using System.Diagnostics;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region Data Collection"GetDataBinaryFiles"

        /// <summary>
        /// This method is used to get analog Binary type files.
        /// </summary>
        /// <param name="pointPairListWithHeader">Pointpair list with Header Info</param>
        /// <param name="dataFileHeader">DataFileHeader object</param>
        /// <param name="traceCount">Trace number</param>
        /// <param name="binaryFileContent">Binarycontent</param>
        private void GetDataBinaryAnalogFiles(ref PointPairListWithHeader pointPairListWithHeader, ref DataFileHeader dataFileHeader, int traceCount, byte[] binaryFileContent)
        {
            // Column 6 of the trace row holds the file currently being read. LoadDataFromNextFile
            // rewrites this column as it steps back through the list in column 16.
            string fileName = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString();
            // The filter type is read from channel 0 of the file itself. It decides whether the
            // MaxMin parse or the plain parse is used, both here and in the restore step after the
            // loop.
            FilterType selectedFilterType = new ArchiveFileParser().GetFilterType(fileName, 0);
            BinaryAnalogFileParser pointPairFileParser = new BinaryAnalogFileParser();
            // A trace always has exactly one channel, so only slot 0 of the array is ever used by
            // these methods.
            pointPairListWithHeader.pointPairList = new PointPairList[1];
            pointPairFileParser.BinaryFileContent = binaryFileContent;
            // No later file has been loaded yet, so the parser gets DateTime.MinValue.
            // LoadDataFromNextFile later sets this to the start date of the file just left.
            pointPairFileParser.NextFileStartTime = DateTime.MinValue;
            if (selectedFilterType == FilterType.MaxMin)
                pointPairListWithHeader.pointPairList[0] = pointPairFileParser.ParseMaxMinData(fileName,out dataFileHeader);
            else
                pointPairListWithHeader.pointPairList[0] = pointPairFileParser.ParseFileToPointPair(fileName,out dataFileHeader);
            pointPairListWithHeader.pointPairFileParser = pointPairFileParser;
            pointPairListWithHeader.dataFileHeader = dataFileHeader;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Analog;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = selectedFilterType;
            // Block counts are turned into record counts with GetRecords. For example, BlockCount
            // 100 with MaxSamples 240 gives 24000, and BlocksRead 90 gives a ReadRecordsStart of
            // 21600. ReadRecordsStart is the record before which earlier data can still be read
            // from this file.
            pointPairListWithHeader.RecordCounts = GetRecords(pointPairFileParser.BlockCount, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            pointPairListWithHeader.ReadRecords = GetRecords(pointPairFileParser.BlockCount, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            pointPairListWithHeader.ReadRecordsStart = GetRecords(pointPairFileParser.BlocksRead, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            pointPairListWithHeader.IsRecordStartFromSameFile = true;
            ArrayList filenames = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
            // The index starts at the last entry of the file list, the newest file. Stepping back
            // decrements column 15, not this property.
            pointPairListWithHeader.FileLoadedStartIndex = filenames.Count - 1;
            // actualBlocksRead is a form field shared with every loading method. Each method
            // overwrites it as files and blocks are read.
            actualBlocksRead = GetBlocks(pointPairListWithHeader.ReadRecords, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            int maximumRecordsRead = chartDetailsInfo.MaximumRecordsRead;
            // For MaxMin the limit is doubled because each record yields two points.
            // LoadBlocksTobeReadEx halves its point count for MaxMin to match.
            if (selectedFilterType == FilterType.MaxMin)
                maximumRecordsRead = chartDetailsInfo.MaximumRecordsRead * 2;
            // Each pass prepends older data. The loop ends when the list reaches the limit, or
            // when LoadDataFromNextFileEx reports that the first file in the list has been
            // reached.
            while (pointPairListWithHeader.pointPairList[0].Count < maximumRecordsRead)
            {
                // More than one block before ReadRecordsStart means the current file still has
                // earlier data. For example, ReadRecordsStart 480 with MaxSamples 240 gives 2
                // blocks and reads on, while 240 gives 1 and moves to the previous file.
                if (GetBlocks(pointPairListWithHeader.ReadRecordsStart, pointPairListWithHeader.pointPairFileParser.MaxSamples) > 1)
                    LoadBlocksTobeReadEx(ref pointPairListWithHeader, traceCount, maximumRecordsRead);
                else
                {
                    if (LoadDataFromNextFileEx(ref pointPairListWithHeader, traceCount, maximumRecordsRead))
                        break;
                }
            }
            // The loading loop may swap in a new header and parser when it crosses into other
            // files, or load an older file's content into this parser. These lines restore the
            // ones from this file and reapply its channel settings.
            pointPairFileParser.BinaryFileContent = binaryFileContent;
            // Byte 1 of the content is the schema number. It must be set before ReadOffsetDetails,
            // which prepares the offsets that are read later, such as OffsetEngRangeDPs.
            pointPairFileParser.FileSchema = Convert.ToInt32(binaryFileContent[1]);
            pointPairFileParser.ReadOffsetDetails(pointPairFileParser.FileSchema);
            pointPairListWithHeader.pointPairFileParser = pointPairFileParser;
            pointPairListWithHeader.dataFileHeader = dataFileHeader;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Analog;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = selectedFilterType;
            // Sorting by X orders the prepended blocks and any inserted boundary points into one
            // ascending sequence.
            pointPairListWithHeader.pointPairList[0].Sort();
        }

        /// <summary>
        /// This method is used to load the data from next file.
        /// </summary>
        /// <param name="pointPairListWithHeader">PointpairwithHeader object</param>
        /// <param name="traceCount">Trace Number</param>
        /// <param name="recordsToBeRead">Records tobe read</param>
        private bool LoadDataFromNextFileEx(ref PointPairListWithHeader pointPairListWithHeader, int traceCount, int recordsToBeRead)
        {
            // Column 15 is the index into the trace's file list of the file currently loaded.
            // Index 0 means no earlier file remains.
            int fileLoadStartIndex = Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][15]);
            if (((ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16]).Count > 0)
            {
                // From here on the records no longer all come from the file the trace started
                // with.
                pointPairListWithHeader.IsRecordStartFromSameFile = false;
                if (pointPairListWithHeader.pointPairList[0].Count > 0)
                {
                    // A point with the same X as the current first point and a Y of
                    // double.MaxValue is put in front. This marks the boundary between the data
                    // already loaded and the data about to be read from the earlier file.
                    double traceData = pointPairListWithHeader.pointPairList[0][0].X;
                    pointPairListWithHeader.pointPairList[0].Insert(0, traceData, double.MaxValue, pointPairListWithHeader.pointPairList[0][0].isDayLightSaving);
                }
                // The fallback of 240 samples per block when MaxSamples is not positive matches
                // GetBlocks and GetRecords.
                if (pointPairListWithHeader.pointPairFileParser.MaxSamples > 0)
                    actualBlocksRead = pointPairListWithHeader.pointPairList[0].Count / pointPairListWithHeader.pointPairFileParser.MaxSamples;
                else
                    actualBlocksRead = pointPairListWithHeader.pointPairList[0].Count / 240;
                // ReadRecords is cleared before the switch. ReadContentFromNextFile then sets it
                // from the new file's block count.
                pointPairListWithHeader.ReadRecords = 0;
                LoadDataFromNextFile(ref pointPairListWithHeader, traceCount, recordsToBeRead);
                // LoadDataFromNextFile decrements column 15 when it steps back, so the index is
                // read again here. Reaching 0 tells the caller to stop.
                fileLoadStartIndex = Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][15]);
                if (fileLoadStartIndex == 0)
                    return true;
            }
            // This check also runs when the file list is empty. A trace already at index 0 returns
            // true at once, which ends the caller's loop instead of looping forever.
            fileLoadStartIndex = Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][15]);
            if (fileLoadStartIndex == 0)
                return true;
            return false;
        }

        /// <summary>
        /// Method used to get the block count from the file
        /// </summary>
        /// <param name="records">No of records in a trace</param>
        /// <param name="maxSamples">selected max samples</param>
        /// <returns>No.of blocks in the file</returns>
        private static int GetBlocks(int records, int maxSamples)
        {
            // Integer division drops a partial block. For example, 1000 records with MaxSamples
            // 240 gives 4 blocks, and with MaxSamples 0 the default of 240 is used.
            if (maxSamples > 0)
                return records / maxSamples;
            else
                return records / 240;
        }

        /// <summary>
        /// method used  to get the records from the file
        /// </summary>
        /// <param name="blocks">No.of blocks in a file</param>
        /// <param name="maxSamples">Selected max samples</param>
        /// <returns>No.of records in a file</returns>
        private static int GetRecords(int blocks, int maxSamples)
        {
            // This is the inverse of GetBlocks, but a round trip loses the remainder.
            // GetBlocks(1000, 240) gives 4 and GetRecords(4, 240) gives 960.
            if (maxSamples > 0)
                return blocks * maxSamples;
            else
                return blocks * 240;
        }

        /// <summary>
        /// This method is used to Get the data from digital file.
        /// </summary>
        /// <param name="pointPairListWithHeader">PointpairlistwithHeader</param>
        /// <param name="dataFileHeader">DatafileHeader Object</param>
        /// <param name="traceCount">Trace Number</param>
        /// <param name="binaryFileContent">Binarycontent</param>
        private void GetDataBinaryDigitalFiles(ref PointPairListWithHeader pointPairListWithHeader, ref DataFileHeader dataFileHeader, int traceCount, byte[] binaryFileContent)
        {
            string fileName = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString();
            FilterType selectedFilterType = new ArchiveFileParser().GetFilterType(fileName, 0);
           
            // The digital path has no MaxMin branch. It always uses ParseFileToPointPair, and only
            // records the filter type in the channel header.
            BinaryDigitalFileParser pointPairFileParser = new BinaryDigitalFileParser();
            pointPairListWithHeader.pointPairList = new PointPairList[1];
            pointPairFileParser.BinaryFileContent = binaryFileContent;
            pointPairFileParser.NextFileStartTime = DateTime.MinValue;
            pointPairListWithHeader.pointPairList[0] = pointPairFileParser.ParseFileToPointPair(fileName,out dataFileHeader);
            pointPairListWithHeader.pointPairFileParser = pointPairFileParser;
            pointPairListWithHeader.dataFileHeader = dataFileHeader;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Digital;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = selectedFilterType;
            pointPairListWithHeader.RecordCounts = GetRecords(pointPairFileParser.BlockCount, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            pointPairListWithHeader.ReadRecords = GetRecords(pointPairFileParser.BlockCount, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            pointPairListWithHeader.ReadRecordsStart = GetRecords(pointPairFileParser.BlocksRead, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            pointPairListWithHeader.IsRecordStartFromSameFile = true;
            ArrayList filenames = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
            pointPairListWithHeader.FileLoadedStartIndex = filenames.Count - 1;
            actualBlocksRead = GetBlocks(pointPairListWithHeader.ReadRecords, pointPairListWithHeader.pointPairFileParser.MaxSamples);
            // Unlike the analog path, the limit is not doubled here, because digital lists are
            // never parsed as MaxMin.
            while (pointPairListWithHeader.pointPairList[0].Count < chartDetailsInfo.MaximumRecordsRead)
            {
                if (GetBlocks(pointPairListWithHeader.ReadRecordsStart, pointPairListWithHeader.pointPairFileParser.MaxSamples) > 1)
                    LoadBlocksTobeReadEx(ref pointPairListWithHeader, traceCount, chartDetailsInfo.MaximumRecordsRead);
                else
                {
                    if (LoadDataFromNextFileEx(ref pointPairListWithHeader, traceCount, chartDetailsInfo.MaximumRecordsRead))
                        break;
                }
            }
            // The list is sorted after prepending. The header and parser from this file, and this
            // file's content in the parser, are then restored, because the loop may have replaced them.
            pointPairListWithHeader.pointPairList[0].Sort();
            pointPairFileParser.BinaryFileContent = binaryFileContent;
            pointPairFileParser.FileSchema = Convert.ToInt32(binaryFileContent[1]);
            pointPairFileParser.ReadOffsetDetails(pointPairFileParser.FileSchema);
            pointPairListWithHeader.pointPairFileParser = pointPairFileParser;
            pointPairListWithHeader.dataFileHeader = dataFileHeader;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Digital;
            pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = selectedFilterType;
        }

        /// <summary>
        /// This method is used to get the channel type from the binary file
        /// </summary>
        /// <param name="channelTypeOffset">Channel type as byte</param>
        /// <returns>Channel type</returns>
        private static ChannelType GetChannelType(byte channelTypeOffset)
        {
            // The cast does not check the value. A byte that matches no ChannelType member gives a
            // value that falls through both cases of the switch in UpdatePointPairWithHeader.
            ChannelType channelType = (ChannelType)Convert.ToInt32(channelTypeOffset);
            return channelType;
        }

        /// <summary>
        /// Method used to load the blocks to be read
        /// </summary> 
        /// <param name="pointpairwithHeader">PointpairwithHeader object</param>
        /// <param name="traceCount">Trace Number</param>
        /// <param name="recordsToBeRead">Records to be read</param>
        private void LoadBlocksTobeReadEx(ref PointPairListWithHeader pointpairwithHeader, int traceCount, int recordsToBeRead)
        {
            string fileName = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString();
            // Column 18 holds the filter type as an int. The CSV branch uses it, while the binary
            // branch replaces it on every pass with the type read from the file.
            FilterType selectedFilterType = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][18]);
            while (pointpairwithHeader.pointPairList[0].Count < recordsToBeRead)
            {
                int blockCount = 0;
                int readBlock = 0;
                int pointPairCount = 0;
                // CSV files are handled in records rather than blocks. ReadRecordsStart, readBlock
                // and blockCount are all row positions in this branch.
                if (pointpairwithHeader.dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    actualBlocksRead = pointpairwithHeader.ReadRecordsStart;
                    pointPairCount = pointpairwithHeader.pointPairList[0].Count;
                    if (selectedFilterType == FilterType.MaxMin)
                        pointPairCount = pointpairwithHeader.pointPairList[0].Count / 2;
                    readBlock = pointpairwithHeader.ReadRecordsStart - 1;
                    // For example, with ReadRecordsStart 5000, MaximumRecordsRead 2000 and 500
                    // points already loaded, readBlock is 4999 and blockCount is 4999 - 1500 =
                    // 3499. Rows 3499 to 4999 are then loaded.
                    blockCount = readBlock - (chartDetailsInfo.MaximumRecordsRead - (pointPairCount));
                    // When fewer than 16 rows would remain before the start, reading begins at row
                    // 0 so that no small leftover is read on a later pass.
                    if (blockCount < 16)
                        blockCount = 0;
                    actualBlocksRead = readBlock - blockCount;
                    pointpairwithHeader.ReadRecordsStart = blockCount;
                    // ReadRecords records the end of the range only when nothing has been loaded
                    // yet, so it keeps the newest position reached.
                    if (pointpairwithHeader.pointPairList[0].Count <= 0)
                        pointpairwithHeader.ReadRecords = readBlock;
                    LoadPointPair(ref pointpairwithHeader, blockCount, readBlock, traceCount);
                    // At or below 16 the CSV file has nothing left to read. Setting 0 lets the
                    // caller's block check fall through to the previous file.
                    if (pointpairwithHeader.ReadRecordsStart <= 16)
                    {
                        pointpairwithHeader.ReadRecordsStart = 0;
                        break;
                    }
                }
                else
                {
                    ArchiveFileParser archive_file_parser_obj = new ArchiveFileParser();
                    // The filter type is read from channel 0 of the file named in column 6. That
                    // column may now point to an earlier file.
                    selectedFilterType = archive_file_parser_obj.GetFilterType(fileName, 0);
                    actualBlocksRead = GetBlocks(pointpairwithHeader.ReadRecordsStart, pointpairwithHeader.pointPairFileParser.MaxSamples);
                    // The points already loaded are converted to whole blocks. They are halved for
                    // MaxMin, because such lists hold two points per record.
                    pointPairCount = GetBlocks(pointpairwithHeader.pointPairList[0].Count, pointpairwithHeader.pointPairFileParser.MaxSamples);
                    if (selectedFilterType == FilterType.MaxMin)
                        pointPairCount /= 2;
                    readBlock = GetBlocks(pointpairwithHeader.ReadRecordsStart, pointpairwithHeader.pointPairFileParser.MaxSamples);

                    int requestBlock = GetBlocks(chartDetailsInfo.MaximumRecordsRead, pointpairwithHeader.pointPairFileParser.MaxSamples);

                    // For example, with MaxSamples 240, ReadRecordsStart 24000 gives readBlock
                    // 100. MaximumRecordsRead 4800 gives requestBlock 20, and 2400 loaded points
                    // give 10 blocks, so blockCount is 90 and blocks 90 to 100 are read.
                    blockCount = readBlock - (requestBlock - pointPairCount);
                    
                    // Blocks are numbered from 1 in this branch, so the start is clamped to the
                    // first block when the request reaches past the beginning of the file.
                    if (blockCount < 1)
                        blockCount = 1;
                    actualBlocksRead = readBlock - blockCount;
                    // The new start is one block below the first block read. In the example,
                    // blockCount 90 gives (90 - 1) * 240 = 21360.
                    pointpairwithHeader.ReadRecordsStart = GetRecords(blockCount - 1, pointpairwithHeader.pointPairFileParser.MaxSamples);
                    if (pointpairwithHeader.pointPairList[0].Count <= 0)
                        pointpairwithHeader.ReadRecords = GetRecords(readBlock, pointpairwithHeader.pointPairFileParser.MaxSamples);
                    LoadPointPair(ref pointpairwithHeader, blockCount, readBlock, traceCount);
                    // One block or less left means the file is used up. ReadRecordsStart becomes 0
                    // so the caller moves to the previous file.
                    if (GetBlocks(pointpairwithHeader.ReadRecordsStart, pointpairwithHeader.pointPairFileParser.MaxSamples) <= 1)
                    {
                        pointpairwithHeader.ReadRecordsStart = 0;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to load the pointpair.
        /// </summary>
        /// <param name="pointpairwithheader">Pointpairwithheader object</param>
        /// <param name="startBlock">Start block no.</param>
        /// <param name="endBlock">End blockno.</param>
        /// <param name="traceCount">Trace no.</param>
        private void LoadPointPair(ref PointPairListWithHeader pointpairwithheader, int startBlock, int endBlock, int traceCount)
        {
            PointPairList pplist = GetPointPairList(ref pointpairwithheader, startBlock, endBlock, traceCount);
            // The new range is older than everything in the list, so it is inserted at the front
            // rather than appended.
            pointpairwithheader.pointPairList[0].InsertRange(0, pplist);
        }

        /// <summary>
        /// This method is used to get the pointpair list
        /// </summary>
        /// <param name="pointpairwithHeader">Pointpairwithheader Object</param>
        /// <param name="startBlock">start block number </param>
        /// <param name="endBlock">End block number</param>
        /// <param name="traceCount">Tracc Number</param>
        /// <returns>Pointpair list</returns>
        private PointPairList GetPointPairList(ref PointPairListWithHeader pointpairwithHeader, int startBlock, int endBlock, int traceCount)
        {
            PointPairList plist = new PointPairList();
            // File types other than CSV and binary channel or batch files leave the list empty.
            // The caller then prepends nothing.
            switch (pointpairwithHeader.dataFileHeader.FileType)
            {
                case ArchivedFileTypes.CsvChannelDataFile:
                    CsvAnalogFileParser csvParser = (CsvAnalogFileParser)pointpairwithHeader.pointPairFileParser;
                    // Every channel marked "TRUE" is parsed, and the list from the last such
                    // channel is the one returned. UpdatePointPairWithHeader marks the trace's own
                    // channel this way.
                    foreach (string traceName in csvParser.ChannelStatus.Keys)
                    {
                        if (csvParser.ChannelStatus[traceName] == "TRUE")
                        {
                            // Column 18 is rewritten by ReadContentFromNextFile for each file, so
                            // this reflects the file now being read.
                            FilterType cellvalue = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][18]);
                           
                            if (cellvalue == FilterType.MaxMin)
                                plist = csvParser.ParseFileToPointPairMaxMin(startBlock, endBlock, traceName);
                            else
                                plist = csvParser.ParseFileToPointPair(startBlock, endBlock, traceName);
                        }
                    }
                    break;
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                    // The cast below depends on the parser matching channel 0's type. This holds
                    // because the parser and header are always replaced together.
                    switch (pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType)
                    {
                        case ChannelType.Analog:
                            BinaryAnalogFileParser binaryAnalogParser = (BinaryAnalogFileParser)pointpairwithHeader.pointPairFileParser;
                            FilterType selectedFilterType = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][18]);
                            plist = selectedFilterType == FilterType.MaxMin ? binaryAnalogParser.ParseMaxMinData(startBlock, endBlock) : binaryAnalogParser.ParseFileToPointPair(startBlock, endBlock);
                            break;
                        case ChannelType.Digital:
                            BinaryDigitalFileParser binaryDigitalParser = (BinaryDigitalFileParser)pointpairwithHeader.pointPairFileParser;
                            plist = binaryDigitalParser.ParseFileToPointPair(startBlock, endBlock);
                            break;
                    }
                    break;
            }
            return plist;
        }

        /// <summary>
        /// This method is used to load data from the previous file
        /// </summary>
        /// <param name="pointpairwithHeader">PointpairwithHeader object</param>
        /// <param name="traceCount">Trace Number</param>
        /// <param name="recordsToBeRead">Records to be read</param>
        private void LoadDataFromNextFile(ref PointPairListWithHeader pointpairwithHeader, int traceCount, int recordsToBeRead)
        {
            int fileLoadedStartIndex = Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][15]);
            // At index 0 there is no earlier file, and the method leaves everything unchanged.
            if (fileLoadedStartIndex > 0)
            {
                // Steps back one entry in the file list. For example, index 2 makes column 6 the
                // file at index 1 and stores 1 in column 15.
                serializableObject.dataTableTraceList.Rows[traceCount][6] = ((ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16])[fileLoadedStartIndex - 1].ToString();
                serializableObject.dataTableTraceList.Rows[traceCount][15] = fileLoadedStartIndex - 1;
                string fileName = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString();
                string preFileName = String.Empty;
                ArrayList fileList = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
                if (fileLoadedStartIndex > 0)
                {
                    // This is the file being left, still at the old index. Its start date is
                    // passed to the parser as the point where the earlier file's data ends.
                    preFileName = fileList[fileLoadedStartIndex].ToString();
                    FileHeaderManager preFileHeaderManager = new FileHeaderManager(preFileName);
                    // RecordStartDate is used as a tick count to build the DateTime.
                    pointpairwithHeader.pointPairFileParser.NextFileStartTime = new DateTime(preFileHeaderManager.RecordStartDate);
                    FileHeaderManager fileHeaderManager = new FileHeaderManager(fileName);
                    if (pointpairwithHeader.pointPairList[0].Count > 1)
                    {
                        double traceData = pointpairwithHeader.pointPairList[0][0].X;
                        double traceData_2 = pointpairwithHeader.pointPairList[0][1].X;
                        DateTime localLog = XDate.XLDateToDateTime(traceData);
                        DateTime localLog_2 = XDate.XLDateToDateTime(traceData_2);
                        // The time one sample step before the first point is worked out from the
                        // first two points. For example, points at 10:00:10 and 10:00:20 give
                        // 10:00:00, and if the earlier file ended before then a boundary point is
                        // inserted.
                        localLog = localLog.AddMilliseconds(-(localLog_2 - localLog).TotalMilliseconds);
                        if (fileHeaderManager.RecordEndDate < localLog)
                            pointpairwithHeader.pointPairList[0].Insert(0, traceData, double.MaxValue, pointpairwithHeader.pointPairList[0][0].isDayLightSaving);
                    }
                    // Both header managers are closed once their dates have been read.
                    fileHeaderManager.CloseFiles();
                    preFileHeaderManager.CloseFiles();
                }
                else
                {
                    pointpairwithHeader.pointPairFileParser.NextFileStartTime = DateTime.MinValue;
                }
                ReadContentFromNextFile(fileName, ref pointpairwithHeader, traceCount);
                // ReadContentFromNextFile has just set actualBlocksRead to 1 or 16, so this is
                // normally true and the earlier file is read at once.
                if (actualBlocksRead < chartDetailsInfo.MaximumRecordsRead)
                {
                    LoadBlocksTobeReadEx(ref pointpairwithHeader, traceCount, recordsToBeRead);
                }
                else
                    pointpairwithHeader.ReadRecords = 0;
            }
        }

        /// <summary>
        /// This method is used to read the content from the next files.
        /// </summary>
        /// <param name="fileName">FileName</param>
        /// <param name="pointpairwithHeader">PointpairwithHeader object</param>
        /// <param name="traceCount">Trace No.</param>
        private void ReadContentFromNextFile(string fileName, ref PointPairListWithHeader pointpairwithHeader, int traceCount)
        {
            // A file of a different type needs a different parser and header. These are built
            // before the content is loaded.
            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileName);
            if (fileType != pointpairwithHeader.dataFileHeader.FileType)
                UpdatePointPairWithHeader(fileName, ref pointpairwithHeader, traceCount, fileType);
            if (pointpairwithHeader.dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                CsvAnalogFileParser csvParser = (CsvAnalogFileParser)pointpairwithHeader.pointPairFileParser;
                // The whole file is read into memory before ReadCsvFile parses it. Both counts
                // come from the CSV parser's row count.
                csvParser.BinaryFileContent = File.ReadAllBytes(fileName);
                csvParser.ReadCsvFile(fileName);
                pointpairwithHeader.ReadRecords = csvParser.RecordCounts;
                pointpairwithHeader.RecordCounts = csvParser.RecordCounts;
                pointpairwithHeader.pointPairFileParser = csvParser;
                // The CSV path uses 16 here, matching the 16-row threshold in
                // LoadBlocksTobeReadEx.
                actualBlocksRead = 16;
                int i = 0;
                int j = 0;
                // i counts the channels before the first one marked "TRUE". j counts those among
                // them marked "ON". The loop breaks before a "TRUE" channel reaches the increment.
                foreach (string item in csvParser.ChannelStatus.Keys)
                {
                    if (csvParser.ChannelStatus[item] == "TRUE")
                        break;
                    if ((csvParser.ChannelStatus[item] == "TRUE") || (csvParser.ChannelStatus[item] == "ON"))
                        j++;
                    i++;
                }

                // i is passed as the channel position for the filter lookup, and j indexes the
                // channel header that receives the filter type.
                FilterType filterType = csvParser.GetFilterType(fileName, i);
                serializableObject.dataTableTraceList.Rows[traceCount][18] = (int)filterType;
                pointpairwithHeader.dataFileHeader.ChannelHeaderData[j].ChannelFilterType = filterType;
                
            }
            else
            {
                switch (pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType)
                {
                    case ChannelType.Analog:
                        BinaryAnalogFileParser binAnalogParser = (BinaryAnalogFileParser)pointpairwithHeader.pointPairFileParser;
                        binAnalogParser.BinaryFileContent = File.ReadAllBytes(fileName);
                        // The schema byte must be read again for the new content before
                        // ReadOffsetDetails. The offsets can differ between files.
                        binAnalogParser.FileSchema = Convert.ToInt32(binAnalogParser.BinaryFileContent[1]);
                        binAnalogParser.ReadOffsetDetails(binAnalogParser.FileSchema);
                        // EngRangeDps is read as a 16-bit integer at the schema's offset, in the
                        // machine's byte order as BitConverter reads it.
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].EngRangeDps = BitConverter.ToInt16(binAnalogParser.BinaryFileContent, binAnalogParser.OffsetEngRangeDPs);
                        // Both counts start at the full length of the new file in records, so
                        // reading continues backward from its end.
                        pointpairwithHeader.RecordCounts = GetRecords(binAnalogParser.BlockCount, pointpairwithHeader.pointPairFileParser.MaxSamples);
                        pointpairwithHeader.ReadRecords = GetRecords(binAnalogParser.BlockCount, pointpairwithHeader.pointPairFileParser.MaxSamples);
                        pointpairwithHeader.pointPairFileParser = binAnalogParser;
                        actualBlocksRead = 1;
                        // The filter type is stored in column 18, so GetPointPairList parses the
                        // new file with its own filter setting.
                        FilterType filterTypeFromBinaryAnlog = binAnalogParser.GetFilterType(fileName, 0);
                        serializableObject.dataTableTraceList.Rows[traceCount][18] = (int)filterTypeFromBinaryAnlog;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = filterTypeFromBinaryAnlog;
                        break;
                    case ChannelType.Digital:
                        BinaryDigitalFileParser binDigitalParser = (BinaryDigitalFileParser)pointpairwithHeader.pointPairFileParser;
                        binDigitalParser.BinaryFileContent = File.ReadAllBytes(fileName);
                        binDigitalParser.FileSchema = Convert.ToInt32(binDigitalParser.BinaryFileContent[1]);
                        binDigitalParser.ReadOffsetDetails(binDigitalParser.FileSchema);
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].EngRangeDps = BitConverter.ToInt16(binDigitalParser.BinaryFileContent, binDigitalParser.OffsetEngRangeDPs);
                        pointpairwithHeader.ReadRecords = GetRecords(binDigitalParser.BlockCount, pointpairwithHeader.pointPairFileParser.MaxSamples);
                        pointpairwithHeader.RecordCounts = GetRecords(binDigitalParser.BlockCount, pointpairwithHeader.pointPairFileParser.MaxSamples);
                        pointpairwithHeader.pointPairFileParser = binDigitalParser;
                        actualBlocksRead = 1;
                        FilterType filterTypeFromBinaryDigital = binDigitalParser.GetFilterType(fileName, 0);
                        serializableObject.dataTableTraceList.Rows[traceCount][18] = (int)filterTypeFromBinaryDigital;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = filterTypeFromBinaryDigital;
                        break;
                }
            }
            // A file of at most one block gets a start of two blocks, so GetBlocks returns 2 and
            // the callers still make one read pass. For example, MaxSamples 240 and 200 records
            // give 480, while 2400 records give 2400.
            pointpairwithHeader.ReadRecordsStart = pointpairwithHeader.RecordCounts <= pointpairwithHeader.pointPairFileParser.MaxSamples ? GetRecords(2, pointpairwithHeader.pointPairFileParser.MaxSamples) : pointpairwithHeader.RecordCounts;
        }

        /// <summary>
        /// This method is used to update the pointpair with header.
        /// </summary>
        /// <param name="fileName">FileName</param>
        /// <param name="pointpairwithHeader">PointpairwithHeader object</param>
        /// <param name="traceCount">Trace no.</param>
        /// <param name="archivedFileType">archivedfile type</param>
        private void UpdatePointPairWithHeader(string fileName, ref PointPairListWithHeader pointpairwithHeader, int traceCount, ArchivedFileTypes archivedFileType)
        {
            DataFileHeader dataFileHeader = new DataFileHeader();
            if (archivedFileType == ArchivedFileTypes.BinaryChannelDataFile || archivedFileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                byte[] binaryFileContent = File.ReadAllBytes(fileName);
                FilterType selectedFilterType = new ArchiveFileParser().GetFilterType(fileName, 0);
                // Byte 0 of a binary file is read as the channel type, and it selects the analog
                // or digital parser.
                switch (GetChannelType(binaryFileContent[0]))
                {
                    case ChannelType.Analog:
                        BinaryAnalogFileParser pointPairFileParser = new BinaryAnalogFileParser();
                        pointPairFileParser.BinaryFileContent = binaryFileContent;
                        pointPairFileParser.FileName = fileName;
                        // The file header must be read before FileHeader is taken as the trace's
                        // new header.
                        pointPairFileParser.ReadFileHeader(fileName);
                        dataFileHeader = pointPairFileParser.FileHeader;
                        pointpairwithHeader.dataFileHeader = new DataFileHeader();
                        pointpairwithHeader.dataFileHeader = dataFileHeader;
                        pointpairwithHeader.pointPairFileParser = null;
                        pointpairwithHeader.pointPairFileParser = pointPairFileParser;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Analog;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = selectedFilterType;
                        // Only RecordCounts is set here. ReadContentFromNextFile sets ReadRecords
                        // after this method returns.
                        pointpairwithHeader.RecordCounts = GetRecords(pointPairFileParser.BlockCount, pointpairwithHeader.pointPairFileParser.MaxSamples);
                        actualBlocksRead = 1;
                        break;
                    case ChannelType.Digital:
                        BinaryDigitalFileParser digPointPairFileParser = new BinaryDigitalFileParser();
                        digPointPairFileParser.BinaryFileContent = binaryFileContent;
                        digPointPairFileParser.FileName = fileName;
                        digPointPairFileParser.ReadFileHeader(fileName);
                        dataFileHeader = digPointPairFileParser.FileHeader;
                        pointpairwithHeader.dataFileHeader = new DataFileHeader();
                        pointpairwithHeader.dataFileHeader = dataFileHeader;
                        pointpairwithHeader.pointPairFileParser = null;
                        pointpairwithHeader.pointPairFileParser = digPointPairFileParser;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Digital;
                        pointpairwithHeader.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = selectedFilterType;
                        pointpairwithHeader.RecordCounts = GetRecords(digPointPairFileParser.BlockCount, pointpairwithHeader.pointPairFileParser.MaxSamples);
                        actualBlocksRead = 1;
                        break;
                }
            }
            else if (archivedFileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                // The trace name is upper-cased and written back to column 5. It then matches the
                // key used in ChannelStatus below.
                string traceName = serializableObject.dataTableTraceList.Rows[traceCount][5].ToString();
                CsvAnalogFileParser csvFileParser = new CsvAnalogFileParser();
                csvFileParser.FileName = fileName;
                csvFileParser.ReadFileHeader(fileName);
                traceName = traceName.ToUpper();
                serializableObject.dataTableTraceList.Rows[traceCount][5] = traceName;
                int pos = csvFileParser.CalculateColumnPos(traceName);
                // Column positions run two ahead of channel header indexes. For example, a
                // position of 3 selects ChannelHeaderData[1].
                csvFileParser.FileHeader.ChannelHeaderData[pos - 2].ChannelSelected = true;
                // Marking the channel "TRUE" is what GetPointPairList and the scan in
                // ReadContentFromNextFile use to find the trace's channel.
                csvFileParser.ChannelStatus[traceName] = "TRUE";
                dataFileHeader = csvFileParser.FileHeader;
                pointpairwithHeader.dataFileHeader = new DataFileHeader();
                pointpairwithHeader.dataFileHeader = dataFileHeader;
                pointpairwithHeader.pointPairFileParser = null;
                pointpairwithHeader.pointPairFileParser = csvFileParser;
                pointpairwithHeader.RecordCounts = csvFileParser.RecordCounts;
                actualBlocksRead = 16;
            }
            // This uses the same start rule as ReadContentFromNextFile, applied to the new
            // parser's MaxSamples.
            pointpairwithHeader.ReadRecordsStart = pointpairwithHeader.RecordCounts <= pointpairwithHeader.pointPairFileParser.MaxSamples ? GetRecords(2, pointpairwithHeader.pointPairFileParser.MaxSamples) : pointpairwithHeader.RecordCounts;
        }
        #endregion

        #region Resizing Methods
        private void SetSize()
        {
            // The split container fills the client height below the tool strip. For example, a
            // client height of 600 with a 25-pixel tool strip gives 575.
            toolStrip1.Width = this.Width;
            splitContainer1.Width = this.Width;
            splitContainer1.Height = this.ClientRectangle.Height - toolStrip1.Height;
        }
        private void frmChart_Resize(object sender, EventArgs e)
        {
            // Every resize of the form lays out the tool strip and split container again.
            SetSize();
        }
        #endregion
    }
}
