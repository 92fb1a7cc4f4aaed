using System;
using System.Collections;
using System.IO;
using System.Linq;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;
using LogManager;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Provides an abstraction for different components of the application to get data in the form of
    /// PointPairLists and a DataFileHeader class object. The behaviour is implemented through composition
    /// where the abstraction is the DataManager class and the implementation is a particular type of parser's
    /// object i.e.
    /// helper -> BinaryDigitalFileParser
    /// ParseFileToPointPair
    /// </summary>
    internal class DataManager
    {
        #region Member variables and Properties

        /// <summary>
        /// Holds the whole file read by the latest GetData call. GetChannelType reads its first
        /// byte, so it must be set before that call.
        /// </summary>
        private byte[] _binaryFileContent;
        /// <summary>
        /// Must be assigned before a CSV file is passed to GetData(string), which calls it without
        /// a null check.
        /// </summary>
        public CsvAnalogFileParser CSVParserInstance;
        
        #endregion Member variables and Properties

        #region Helper Methods

        /// <summary>
        /// Reads the binary file and return the binary file content.
        /// </summary>
        /// <param name="fileName">Course of the file.</param>
        /// <returns>Binary file content.</returns>
        private static byte[] ReadBinary(string fileName)
        {
            // Loads the whole file into memory in one call. Missing or locked files throw here
            // rather than returning an empty array.
            return File.ReadAllBytes(fileName);
        }
        
        #endregion Helper Methods

        #region GetData

        /// <summary>
        /// Gets the data points for that particular file name. The type of file is checked
        /// first to see whether it is an Archived file (*.dat,*.age) or a csv (*.csv)
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>PointPairListWithHeader object.</returns>
        public PointPairListWithHeader GetData(string fileName)
        {
            // Returned unchanged for a null, empty or missing file name, so callers get null
            // pointPairList and dataFileHeader rather than an exception.
            PointPairListWithHeader outputStructure = new PointPairListWithHeader();
            if (string.IsNullOrEmpty(fileName))
            {
                return outputStructure;
            }
            if (File.Exists(fileName))
            {
                // Only archive (Varian or System) and CSV types are handled. Any other type falls
                // through and returns the empty structure.
                var fileType = FileTypeChecker.CheckFileType(fileName);
                DataFileHeader dataFileHeader;
                if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // The content must be cached before GetChannelType, because the analog/digital
                    // decision comes from its first byte.
                    _binaryFileContent = ReadBinary(fileName);
                    //There is a difference between csv and age/dat files. The server stores the min max values by default in
                    //dat files. This means that for dat files there is a need to check if the min/max has been enabled. This
                    //functionality is not needed for csv
                    var filterType = new ArchiveFileParser().GetFilterType(fileName, 0);
                    // A first byte that maps to neither BinaryAnalog nor BinaryDigital matches no
                    // case and leaves pointPairList null.
                    switch (GetChannelType())
                    {
                        case ChannelType.Analog:
                            var binaryAnalogFileParser = new BinaryAnalogFileParser();
                            binaryAnalogFileParser.BinaryFileContent = _binaryFileContent;
                            // Binary files always carry one channel, so the result array has one
                            // slot and header channel 0 is the one marked below.
                            outputStructure.pointPairList = new PointPairList[1];
                            if (filterType == FilterType.MaxMin)
                            {
                                outputStructure.pointPairList[0] = binaryAnalogFileParser.ParseMaxMinData(fileName, out dataFileHeader);
                            }
                            else
                            {
                                outputStructure.pointPairList[0] = binaryAnalogFileParser.ParseFileToPointPair(fileName, out dataFileHeader);
                            }                            
                            outputStructure.pointPairFileParser = binaryAnalogFileParser;
                            outputStructure.dataFileHeader = dataFileHeader;
                            // These header fields are set after parsing so the chart sees channel
                            // 0 as selected, typed and filtered even if the parser left them
                            // unset.
                            outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
                            outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Analog;
                            outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = filterType;

                            // if the file contains more blocks than the max limit then apply downsampling to the available blocks
                            if (binaryAnalogFileParser.BlockCount > outputStructure.pointPairFileParser.MaximumBlocksRead)
                            {
                                // The first parse stops at MaximumBlocksRead. This reads the
                                // remaining blocks from that index up to BlockCount and appends
                                // them, so the list stays in file order. For example, with 1500
                                // blocks and a limit of 1000, the second part is blocks 1000 to
                                // 1500.
                                PointPairList list;
                                if (filterType == FilterType.MaxMin)
                                {
                                    list = binaryAnalogFileParser.ParseMaxMinData(outputStructure.pointPairFileParser.MaximumBlocksRead,
                                        binaryAnalogFileParser.BlockCount);
                                }
                                else
                                {
                                    list = binaryAnalogFileParser.ParseFileToPointPair(outputStructure.pointPairFileParser.MaximumBlocksRead,
                                        binaryAnalogFileParser.BlockCount);
                                }
                                ((PointPairList) outputStructure.pointPairList[0]).InsertRange(
                                    ((PointPairList)outputStructure.pointPairList[0]).Count, list);
                            }
                            break;
                        case ChannelType.Digital:
                            var binaryDigitalFileParser = new BinaryDigitalFileParser();
                            binaryDigitalFileParser.BinaryFileContent = _binaryFileContent;
                            outputStructure.pointPairList = new PointPairList[1];
                            outputStructure.pointPairList[0] = binaryDigitalFileParser.ParseFileToPointPair(
                                fileName, out dataFileHeader);
                            outputStructure.pointPairFileParser = binaryDigitalFileParser;
                            outputStructure.dataFileHeader = dataFileHeader;
                            outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
                            outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Digital;
                            outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = filterType;
                            break;
                    }
                }
                else if (fileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    // A CSV export may hold several channels, so the parser returns an array of
                    // lists instead of a single slot.
                    outputStructure.pointPairList = CSVParserInstance.ParseFiletoPointPairArray(fileName, out dataFileHeader);
                    outputStructure.dataFileHeader = dataFileHeader;
                    outputStructure.pointPairFileParser = CSVParserInstance;
                }
            }
            return outputStructure;
        }

        /// <summary>
        /// Gets the data points for that particular filearray. The type of file is checked
        /// first to see whether it is an Archived file (*.dat,*.age) or a csv (*.csv)
        /// </summary>
        /// <param name="fileNameList">The file name list.</param>
        /// <param name="fileLoadedIndex">Out variable indicating the last loaded file.</param>
        /// <returns>PointPairListWithHeader object.</returns>
        public PointPairListWithHeader GetData(ArrayList fileNameList, ref int fileLoadedIndex)
        {
            // In this overload the single result slot stays null until the first file passes the
            // batch time check. Callers must handle a null list when no file matches.
            PointPairListWithHeader outputStructure = new PointPairListWithHeader();
            outputStructure.pointPairList = new PointPairList[1];
            FileHeaderManager fileHeaderManagerNext = null;
            var firstFileIndexSet = false;

            for (var i = 0; i < fileNameList.Count; i++)
            {
                var fileName = fileNameList[i].ToString();
                // The next file's header is opened early so its start time can bound the current
                // file's data. It is closed on every path through the loop body.
                if(fileNameList.Count > i + 1)
                {
                    var nextFileName = fileNameList[i + 1].ToString();
                    fileHeaderManagerNext = new FileHeaderManager(nextFileName);
                }
                else
                {
                    fileHeaderManagerNext = null;
                }
                if (File.Exists(fileName))
                {
                    var fileType = FileTypeChecker.CheckFileType(fileName);
                    // The batch dates are parsed again on each iteration. A daylight-saving shift
                    // below therefore applies only to the current file and never builds up across
                    // files.
                    var batchStartDate = DateTime.Parse(GlobalData.batchDetail.startDate);
                    var batchEndDate = DateTime.Parse(GlobalData.batchDetail.endDate);
                    if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        _binaryFileContent = ReadBinary(fileName);
                        //There is a difference between csv and age/dat files. The server stores the min max values by default in
                        //dat files. This means that for dat files there is a need to check if the min/max has been enabled. This
                        //functionality is not needed for csv
                        var filterType = new ArchiveFileParser().GetFilterType(fileName, 0);
                        switch (GetChannelType())
                        {
                            case ChannelType.Analog:
                                DateTime fileCreationDate;
                                var analogParser = new BinaryAnalogFileParser();
                                analogParser.BinaryFileContent = _binaryFileContent;
                                analogParser.ReadFileHeader(fileName);
                                // Daylight-saving files record times one hour behind, so the batch
                                // window moves back an hour before it is compared with this file's
                                // period.
                                if (ArchiveFileParser.IsDaylightSavingFile(fileName))
                                {
                                    batchStartDate = batchStartDate.AddHours(-1);
                                    batchEndDate = batchEndDate.AddHours(-1);
                                }
                                var fileManagerSart = new FileHeaderManager(fileName);
                                // RecordStartDate is used as a tick count, while RecordEndDate is
                                // already a DateTime.
                                fileCreationDate = new DateTime(fileManagerSart.RecordStartDate);
                                var fileCreationEndDate = fileManagerSart.RecordEndDate;
                                // A file is kept only when the batch window overlaps its recorded
                                // period, with both bounds inclusive.
                                if (!(batchStartDate <= fileCreationEndDate && batchEndDate >= fileCreationDate))
                                {
                                    fileManagerSart.CloseFiles();
                                    if (fileHeaderManagerNext != null)
                                    {
                                        fileHeaderManagerNext.CloseFiles();
                                    }
                                    // A skipped file updates neither FileLoadedStartIndex nor
                                    // fileLoadedIndex. Both header managers are closed first,
                                    // because the bottom of the loop is never reached.
                                    continue;
                                }
                                fileManagerSart.CloseFiles();

                                // DateTime.MinValue marks the last file in the list, which has no
                                // following file to bound its data.
                                analogParser.NextFileStartTime =
                                    fileHeaderManagerNext != null ? new DateTime(fileHeaderManagerNext.RecordStartDate) : DateTime.MinValue;
                                DataFileHeader dataFileHeader;
                                PointPairList pointPairsList;
                                
                                if (filterType == FilterType.MaxMin)
                                {
                                    pointPairsList = analogParser.ParseMaxMinData(fileName, out dataFileHeader);
                                }
                                else
                                {
                                    pointPairsList = analogParser.ParseFileToPointPair(fileName, out dataFileHeader);
                                }
                                // The list is created lazily, so it appears only once some file
                                // has passed the time check.
                                if (outputStructure.pointPairList[0] == null)
                                {
                                    outputStructure.pointPairList[0] = new PointPairList();
                                }

                                ((PointPairList)outputStructure.pointPairList[0]).InsertRange(
                                    ((PointPairList)outputStructure.pointPairList[0]).Count, pointPairsList);
                                // Only the parser and header of the last accepted file are kept.
                                // Earlier files contribute points only.
                                outputStructure.pointPairFileParser = analogParser;
                                outputStructure.dataFileHeader = dataFileHeader;
                                outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
                                outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Analog;
                                outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = filterType;
                                //if the file contains more blocks than the max limit then
                                //call  ParseFileToPointPair(blocksCanBeRead,lastBlockCount);
                                if (analogParser.BlockCount > outputStructure.pointPairFileParser.MaximumBlocksRead)
                                {
                                    PointPairList list;
                                    // The tail read uses the same max/min or plain mode as the
                                    // first part, so the two halves of the file have the same
                                    // shape.
                                    if (filterType == FilterType.MaxMin)
                                    {
                                        list = analogParser.ParseMaxMinData(outputStructure.pointPairFileParser.MaximumBlocksRead, analogParser.BlockCount);
                                    }
                                    else
                                    {
                                        list = analogParser.ParseFileToPointPair(
                                            outputStructure.pointPairFileParser.MaximumBlocksRead, analogParser.BlockCount);
                                    }
                                    ((PointPairList)outputStructure.pointPairList[0]).InsertRange(
                                        ((PointPairList)outputStructure.pointPairList[0]).Count, list);
                                }
                                break;
                            case ChannelType.Digital:
                                var digitalParser = new BinaryDigitalFileParser();
                                digitalParser.BinaryFileContent = _binaryFileContent;
                                digitalParser.ReadFileHeader(fileName);
                                // The digital branch applies the same daylight-saving shift and
                                // time check as the analog branch.
                                if (ArchiveFileParser.IsDaylightSavingFile(fileName))
                                {
                                    batchStartDate = batchStartDate.AddHours(-1);
                                    batchEndDate = batchEndDate.AddHours(-1);
                                }
                                var fileManager = new FileHeaderManager(fileName);
                                fileCreationDate = new DateTime(fileManager.RecordStartDate);
                                var fileCreationEnd = fileManager.RecordEndDate;
                                if (!(batchStartDate <= fileCreationEnd && batchEndDate >= fileCreationDate))
                                {
                                    fileManager.CloseFiles();
                                    if (fileHeaderManagerNext != null)
                                    {
                                        fileHeaderManagerNext.CloseFiles();
                                    }
                                    continue;
                                }
                                fileManager.CloseFiles();
                                // Without a following file this is DateTime.MinValue, as in the
                                // analog branch.
                                digitalParser.NextFileStartTime = fileHeaderManagerNext != null ? new DateTime(fileHeaderManagerNext.RecordStartDate) : DateTime.MinValue;
                                var binaryPointPairList = digitalParser.ParseFileToPointPair(fileName, out dataFileHeader);
                                if (outputStructure.pointPairList[0] == null)
                                {
                                    outputStructure.pointPairList[0] = new PointPairList();
                                }
                                ((PointPairList)outputStructure.pointPairList[0]).InsertRange(((PointPairList)outputStructure.pointPairList[0]).Count, binaryPointPairList);
                                outputStructure.pointPairFileParser = digitalParser;
                                outputStructure.dataFileHeader = dataFileHeader;
                                outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelSelected = true;
                                outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelType = ChannelType.Digital;
                                outputStructure.dataFileHeader.ChannelHeaderData[0].ChannelFilterType = filterType;
                                //if the file contains more blocks than the max limit then
                                //call  ParseFileToPointPair(blocksCanBeRead,lastBlockCount);
                                if (digitalParser.BlockCount > outputStructure.pointPairFileParser.MaximumBlocksRead)
                                {
                                    // Blocks beyond MaximumBlocksRead are read in a second call
                                    // and appended after the first part.
                                    binaryPointPairList = digitalParser.ParseFileToPointPair(outputStructure.pointPairFileParser.MaximumBlocksRead, digitalParser.BlockCount);
                                    ((PointPairList)outputStructure.pointPairList[0]).InsertRange(((PointPairList)outputStructure.pointPairList[0]).Count, binaryPointPairList);
                                }
                                break;
                        }
                    }
                }

                if (fileHeaderManagerNext != null)
                {
                    fileHeaderManagerNext.CloseFiles();
                }

                // Reached for every file that is not skipped by the time check, including missing
                // or CSV files. The first such index becomes the start index.
                if (!firstFileIndexSet)
                {
                    outputStructure.FileLoadedStartIndex = i;
                    firstFileIndexSet = true;
                }
                //#### Keeps track of the last loaded file index
                fileLoadedIndex = i;
            }
            return outputStructure;
        }

        /// <summary>
        /// Gets the first byte of the file content to tell if it is an analog or digital file
        /// using the ChannelType enum.
        /// </summary>
        /// <returns>the integer representation of ChannelType enum</returns>
        public ChannelType GetChannelType()
        {
            // The first byte of the file is cast directly to ChannelType. An empty file throws
            // IndexOutOfRangeException here.
            var channelType = (ChannelType)Convert.ToInt32(_binaryFileContent[0]);
            return channelType;
        }
        #endregion GetData
    }
}
