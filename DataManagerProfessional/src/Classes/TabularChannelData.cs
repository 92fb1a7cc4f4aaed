/*
 * Builds the DataTable behind a tabular chart view. Each chart trace's data becomes a time-keyed
 * table, and these are merged into one table with a DateTime1 column plus value columns per
 * channel, two for MaxMin channels. GetCurrentChartData and GetDataSpecificDateRange convert the
 * in-memory ZedGraph point lists, while the other loaders re-read every archived file listed for a
 * trace; open packages are served from the serialized table instead. On the non-package paths, the
 * first per-trace table goes through CopyFirstTable and the rest through MergeTable, which aligns
 * rows by timestamp with FindIndexOf and re-sorts by time. GetSampleRateType must run before
 * conversion and merging, because its result controls how timestamps are formatted and read. The
 * merged table, the header lists, the sample-rate minimum and the out-of-memory flag are instance
 * state kept between calls.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.DTO;
using NetworkAccess;
using DataManagerPro_Utility;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Everything here persists between loads on the same instance: the merged table, the header
    /// lists, the sample-rate minimum, the search positions and the out-of-memory flag. A value
    /// left by one load can therefore shape the next, for example a fast sample rate seen once.
    /// </summary>
    public class TabularChannelData
    {
        /// <summary>
        ///  value of default sample rate for day-ly or monthly file
        /// </summary>
        int _slowestSampleRate = 86400000;
        /// <summary>
        /// Row index of the last timestamp match found in mergeTable during a merge. It is set back
        /// to LastIndex when each merge ends.
        /// </summary>
        int _lastIndexWithinTable = -1;
        /// <summary>
        /// Sentinel that FindIndexOf returns when a later row is reached before any exact match,
        /// and the resting value of _lastIndexWithinTable.
        /// </summary>
        const int LastIndex = -1;
        /// <summary>
        /// Chosen by GetSampleRateType. It sets the precision used by
        /// Utility.DateTimeToSystemDateFormat. For OneTenthOfSecond it also makes row timestamps be
        /// cast straight to DateTime instead of parsed from their text.
        /// </summary>
        SampleRateType _sampleRateType;
        /// <summary>
        /// Row position where FindIndexOf resumes scanning. MergeTable zeroes it at the start of
        /// each merge, so a scan moves forward through mergeTable only within one merge.
        /// </summary>
        int _lastSavedIndex;

        /// <summary>
        /// Suffix counter for MaxMin Max columns whose plain name is already taken. It only grows
        /// and is never reset here, so suffixes stay distinct across merges on this instance.
        /// </summary>
        internal int TraceCounter;
        /// <summary>
        /// Set whenever an OutOfMemoryException is caught while loading or merging. The load loops
        /// test it to stop early, so a true value after a call means the returned table is partial.
        /// It is reset at the start of every non-package load.
        /// </summary>
        internal bool IsOutOfMemoryException;
        /// <summary>
        /// Channel headers for the merged data columns. Non-package loads either append to this
        /// list or replace it with a locally built one, and package loads replace it with the
        /// serialized list.
        /// </summary>
        ArrayList _channelHeaderCollection = new ArrayList();
        ArrayList _fileHeaderCollection = new ArrayList();
        /// <summary>
        /// Working result shared by every loader, MergeTable and FillDBNull. Loaders replace it
        /// rather than clear it, and MergeTable swaps in a newly sorted table after each merge.
        /// </summary>
        DataTable mergeTable = new DataTable();

        /// <summary>
        /// Setting this replaces the list that later non-package loads append file headers to.
        /// </summary>
        public ArrayList FileHeaderCollection
        {
            get { return _fileHeaderCollection; }
            set { _fileHeaderCollection = value; }
        }
        /// <summary>
        /// Setting this replaces the list that GetCurrentChartData and GetDataSpecificDateRange
        /// append channel headers to; the file-walking loaders overwrite it at the end of a full
        /// run.
        /// </summary>
        public ArrayList ChannelHeaderCollection
        {
            get { return _channelHeaderCollection; }
            set { _channelHeaderCollection = value; }
        }
        /// <summary>
        /// Exposes the type last chosen by GetSampleRateType. A value set here is used by the next
        /// conversion or merge until GetSampleRateType runs again.
        /// </summary>
        public SampleRateType SampleRateType
        {
            get { return _sampleRateType; }
            set { _sampleRateType = value; }
        }

        /// <summary>
        ///  Call When Graph Is Plotting and When User Starts Scrolling 
        /// </summary>
        /// <param name="serializableObjects">SerializableObjects passed by refrence to fill all file header and channel header collection.</param>
        /// <param name="StartDate"> start date</param>
        /// <param name="EndDate">end date</param>
        public DataTable GetCurrentChartData(ref HiDataChartFlags hiDataChartFlags, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref ChartDetailsInfo chartDetailsInfo, ref DateTime StartDate, ref DateTime EndDate, ref double min)
        {
             
            // Running count of point lists across all chart entries. It picks the trace row in
            // dataTableTraceList for CSV tag matching, and a value of zero marks the list whose
            // table becomes the base of mergeTable.
            int count = 0;

            // Cleared first so the per-entry check below reacts only to memory failures from this
            // call.
            IsOutOfMemoryException = false;
            // Cleared on every call so that a previous single-PRIDERIX result cannot leak into this
            // one.
            hiDataChartFlags.isSinglePRIDERIXFile = false;
            // Walks each chart entry and each of its point lists in order. Every list becomes one
            // per-channel table that is copied or merged into mergeTable.
            for (int filecount = 0; filecount < chartTraceInfo.arChartList.Count; filecount++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader) chartTraceInfo.arChartList[filecount];
                    for (int pointPairIndex = 0; pointPairIndex < pointPairListWithHeader.pointPairList.Length; pointPairIndex++)
                    {
                        ZedGraph.PointPairList list = pointPairListWithHeader.pointPairList[pointPairIndex];

                        ChannelHeader channelHeader = new ChannelHeader();
                        // Resolves the header for this list. Packages and non-CSV files take it by
                        // list index, and CSV files match it by the tag in the trace row.
                        if (hiDataChartFlags.isOpenPackage)
                        {
                            channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[pointPairIndex];
                            // The single-PRIDERIX flag is set only when the chart holds exactly one
                            // file. That flag later makes this method return the merged table
                            // without any date filtering.
                            if (chartTraceInfo.arChartList.Count == 1 && pointPairListWithHeader.dataFileHeader.IsPRIDERIXFile == true)
                                hiDataChartFlags.isSinglePRIDERIXFile = true;
                        }

                        else if (pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                        {
                            var parser = (CsvAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                            // Scans the CSV file's channels for the one whose tag equals column 5
                            // of trace row count and whose ChannelStatus entry is "TRUE". If none
                            // matches, channelHeader stays the blank instance created above.
                            for (int channelHeaderIndex = 0; channelHeaderIndex < pointPairListWithHeader.dataFileHeader.ChannelHeaderData.Length; channelHeaderIndex++)
                            {
                                var channelTag = serializableObjects.dataTableTraceList.Rows[count][5].ToString();
                                if (parser.ChannelStatus[channelTag] == "TRUE" && channelTag == pointPairListWithHeader.dataFileHeader.ChannelHeaderData[channelHeaderIndex].Tag)
                                {
                                    // The filter type is read through the entry's parser for the
                                    // matched channel index and stored on the header, so the table
                                    // conversion and MergeTable below both see it.
                                    var filter = parser.GetFilterType(parser.FileName, channelHeaderIndex);
                                    channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[channelHeaderIndex];
                                    channelHeader.ChannelFilterType = filter;
                                    break;
                                }
                            }
                        }

                        else
                        {
                            channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[pointPairIndex];
                            if (chartTraceInfo.arChartList.Count == 1 && pointPairListWithHeader.dataFileHeader.IsPRIDERIXFile == true)
                                hiDataChartFlags.isSinglePRIDERIXFile = true;
                        }

                        // Only analog units are checked. When the first character is one of the
                        // two codes tested, it is replaced by the degree sign and the rest of the
                        // unit is kept unchanged.
                        if (channelHeader.ChannelType == ChannelType.Analog)
                        {
                            var dta = channelHeader.Unit;
                            if (!string.IsNullOrEmpty(dta))
                            {
                                //Convert the temperature unit char to ascii once again, because unit are placed from XMl header moning which may then be broken.
                                var ch = dta.Substring(0, 1).ToCharArray()[0];
                                if (ch == 65533 || ch == 186)
                                {
                                    char a = '°';
                                    var myString = a.ToString();
                                    dta = myString + dta.Substring(1, dta.Length - 1);
                                }
                            }
                            channelHeader.Unit = dta;
                        }

                        // Decides the table shape in PointPairListToDataTable and whether
                        // MergeTable adds a second Max column for this channel.
                        var filterType = channelHeader.ChannelFilterType;

                        // if No Offline  or No Package
                        if (hiDataChartFlags.isOpenPackage == false)
                        {
                            // Headers are appended to the instance lists, and this method never
                            // clears them, so they grow across calls on the same instance.
                            _channelHeaderCollection.Add(channelHeader);
                            _fileHeaderCollection.Add(pointPairListWithHeader.dataFileHeader);

                            //If Filter type is Max_Min then insert multiple channel header
                            if (filterType == FilterType.MaxMin)
                            {
                                // The second entry pairs with the second value column that a
                                // MaxMin channel gets, keeping the lists in step with the columns.
                                _channelHeaderCollection.Add(channelHeader);
                                _fileHeaderCollection.Add(pointPairListWithHeader.dataFileHeader);
                            }

                            // The sample-rate minimum is updated before this list is converted,
                            // because PointPairListToDataTable formats timestamps with the
                            // resulting type. Binary analog files contribute the lowest rate
                            // computed from their attached parser. Other files use 1000 ms, which
                            // maps to Second unless a faster rate was seen before.
                            if (pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.BinaryChannelDataFile || pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.BinaryBatchDataFile)
                            {
                                var channelType = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType;
                                if (channelType == ChannelType.Analog && !hiDataChartFlags.isOpenPackage)
                                {
                                    var binaryAnalogFileParser = (BinaryAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                                    var sampleRate = Utility.CalculateLowestSampleRateForFile(binaryAnalogFileParser, hiDataChartFlags.isOpenPackage);
                                    GetSampleRateType(sampleRate);
                                }
                                else
                                    if (hiDataChartFlags.isOpenPackage)
                                    GetSampleRateType(chartDetailsInfo.slowestSampleRate);
                                else
                                {
                                    GetSampleRateType(1000);
                                }
                            }
                            else
                            {
                                GetSampleRateType(1000);
                            }
                        }
                        else
                        {
                            // For an open package the serialized header lists are used as they
                            // stand, and the chart's recorded slowest rate feeds the sample-rate
                            // type.
                            _channelHeaderCollection = serializableObjects.channelHeaderCollection;
                            _fileHeaderCollection = serializableObjects.fileHeaderCollection;
                            GetSampleRateType(chartDetailsInfo.slowestSampleRate);
                        }

                        // The first list, or any list arriving while mergeTable has no columns, is
                        // copied as the base. Every later list is merged as new columns keyed on
                        // time, named with the chart entry index as suffix.
                        var tableInfo = new TableInfo();
                        tableInfo.Datatable = PointPairListToDataTable(list, filterType, ref hiDataChartFlags, ref serializableObjects);
                        tableInfo.Channelheader = channelHeader;
                        if (count == 0 || mergeTable.Columns.Count == 0)
                        {
                            mergeTable = CopyFirstTable(tableInfo);
                        }
                        else
                            MergeTable(tableInfo, filecount, hiDataChartFlags.isSaveChartAsPackage);
                        count++;
                    }
                // Memory failure is checked only after the entry's last list, so the remaining
                // lists of that entry are still processed.
                if (IsOutOfMemoryException)
                    break;
            }

            // A table without columns has no DateTime1 to filter on, so it is returned as it is.
            if (mergeTable.Columns.Count == 0)
            {
                return mergeTable;
            }

            // A single PRIDERIX file is returned unfiltered, so the min and EndDate limits do not apply
            // to it.
            if(hiDataChartFlags.isSinglePRIDERIXFile)
            {
                return mergeTable;
            }

            // The merged table is filtered through its default view. First the end bound is moved
            // forward one hour when it lies in a daylight-saving interval, in line with the hour
            // added to timestamps during conversion. The start and end arrays are read in
            // parallel, so DLSavingEndTimeArray needs at least as many entries as
            // DLSavingStartTimeArray.
            var dview = mergeTable.DefaultView;
            var endDate1 = EndDate;

            #region "isDaylightSaving"

            // Both branches apply the same shift. The first interval containing the end date, with
            // inclusive bounds, adds one hour and ends the search. Example: an end of 10:30 inside
            // an interval from 02:00 to 23:00 becomes 11:30.
            if (hiDataChartFlags.isOpenPackage == true)
            {
                for (int isDaylightSavingindex = 0; isDaylightSavingindex < serializableObjects.DLSavingStartTimeArray.Count; isDaylightSavingindex++)
                {
                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[isDaylightSavingindex];
                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[isDaylightSavingindex];
                    if (endDate1.Ticks >= dlSavingStartDate.Ticks && endDate1.Ticks <= dlSavingEndDate.Ticks)
                    {
                        endDate1 = endDate1.AddHours(1);
                        break;
                    }
                }
            }
            else
            {
                for (int isDaylightSavingindex = 0; isDaylightSavingindex < serializableObjects.DLSavingStartTimeArray.Count; isDaylightSavingindex++)
                {
                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[isDaylightSavingindex];
                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[isDaylightSavingindex];
                    if (endDate1.Ticks >= dlSavingStartDate.Ticks && endDate1.Ticks <= dlSavingEndDate.Ticks)
                    {
                        endDate1 = endDate1.AddHours(1);
                        break;
                    }
                }
            }
            #endregion

            // A zero min skips filtering, so the whole table is copied. Otherwise min is read as a
            // ZedGraph XDate and converted to DateTime, and both bounds are formatted with the
            // current sample-rate type as inclusive limits. StartDate itself is not used here.
            if (min != 0)
            {
                var startDate = Utility.DateTimeToSystemDateFormat(XDate.XLDateToDateTime(min), _sampleRateType);
                var endDate = Utility.DateTimeToSystemDateFormat(endDate1, _sampleRateType);
                var filter = "DateTime1 >= '" + startDate + "' and DateTime1 <='" + endDate + "'";
                dview.RowFilter = filter;
            }
            // ToTable materialises only the rows the filter kept, and the copy replaces
            // mergeTable, so the instance holds the filtered result.
            var ChartData = dview.ToTable();
            mergeTable = ChartData.Copy();
            return mergeTable;
        }

        /// <summary>
        ///  This Method Call When User Starts Scrolling by using chart scrlling control.
        /// </summary>
        /// <param name="serializableObject">SerializableObjects passed by refrence to fill all file header and channel header collection.</param>
        public DataTable GetAllChannelData(ref HiDataChartFlags hiDataChartFlags, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObject)
        {
            // An open package already holds the merged table. It is returned as the same object,
            // together with the serialized header lists, and no file is read.
            if (hiDataChartFlags.isOpenPackage == true)
            {
                mergeTable = serializableObject.dataTable;
                _fileHeaderCollection = serializableObject.fileHeaderCollection;
                _channelHeaderCollection = serializableObject.channelHeaderCollection;
                return mergeTable;
            }

            // One parser per channel type is shared by every file of the call, so each file's
            // NextFileStartTime is set just before it is parsed. channelList gathers the headers
            // and replaces _channelHeaderCollection at the end.
            var binaryAnalogFileParser = new BinaryAnalogFileParser();
            var binaryDigitalFileParser = new BinaryDigitalFileParser();
            var channelList = new ArrayList();
            var channelHeader = new ChannelHeader();
            // sampleRate keeps the last rate seen. CSV files set 1000 and binary analog files set
            // the computed lowest rate, while digital files leave it unchanged. So a chart of only
            // digital files passes 0 to GetSampleRateType, which yields OneTenthOfSecond.
            var sampleRate = 0;
            // Advances by each entry's number of point lists, so it points at the first trace row
            // of the current entry.
            var lastTraceId = 0;
            // Turns true once a base table exists. Until then, an entry that produced no table is
            // skipped rather than merged.
            var mergeTablePoppulated = false;

            IsOutOfMemoryException = false;
            hiDataChartFlags.isSinglePRIDERIXFile = false;
            for (int filecount = 0; filecount < chartTraceInfo.arChartList.Count; filecount++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[filecount];
                // Column 16 of the entry's first trace row holds the list of file paths read for
                // that entry, in the order they are walked.
                var tabularListArray = (ArrayList)serializableObject.dataTableTraceList.Rows[lastTraceId][16];
                var tableinfo = new TableInfo();
                // Header registration happens only for the entry's first file, even though the
                // rows of every file are read and merged.
                var filewalk = false;
                for (int i = 0; i < tabularListArray.Count; i++)
                {
                    var filePath = tabularListArray[i].ToString();
                    var fileType = FileTypeChecker.CheckFileType(filePath);
                    ArchiveFileParser fileParser = new ArchiveFileParser();
                    // Channel 0's filter type decides how binary files are parsed below.
                    var filterType = fileParser.GetFilterType(filePath, 0);

                    // Each file is told when the next file in the list starts, and whether that
                    // next file is a daylight-saving file (checked for non-CSV files only). The
                    // last file gets DateTime.MinValue and false.
                    var nextfilePath = DateTime.MinValue;

                    bool isDaylightSavingfile = false;
                    if (tabularListArray.Count > (i + 1))
                    {
                        var NextfilePath = tabularListArray[i + 1].ToString();
                        var nextfileHeadermanager = new FileHeaderManager(NextfilePath);

                        if (nextfileHeadermanager.FileType != ArchivedFileTypes.CsvChannelDataFile)
                            isDaylightSavingfile = ArchiveFileParser.IsDaylightSavingFile(NextfilePath);

                        // RecordStartDate is held as ticks, hence the DateTime constructor. The
                        // header file is closed right after reading.
                        nextfilePath = new DateTime(nextfileHeadermanager.RecordStartDate);
                        nextfileHeadermanager.CloseFiles();
                    }
                    else
                    {
                        nextfilePath = DateTime.MinValue;
                    }

                    switch (fileType)
                    {
                        case ArchivedFileTypes.CsvChannelDataFile:
                            var csvAnalogFileParser = new CsvAnalogFileParser();
                            // The whole CSV file is loaded into memory. The entry's own CSV parser
                            // supplies the channel status map passed to the fresh parser.
                            csvAnalogFileParser.BinaryFileContent = File.ReadAllBytes(filePath);
                            csvAnalogFileParser.NextFileStartTime = nextfilePath;
                            var parser = (CsvAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                            var table = csvAnalogFileParser.ReadCSVFileInDataTable(filePath, pointPairListWithHeader.dataFileHeader,parser.ChannelStatus, hiDataChartFlags.isSaveChartAsPackage);
                            // A closing row is appended that repeats the last timestamp and sets
                            // every value to DBNull, or to Double.MaxValue when saving as a
                            // package. Every file therefore ends with a blank point at its final
                            // time.
                            if (table.Rows.Count > 0)
                            {
                                var LastIndex = table.Rows.Count - 1;
                                var LastRow = table.NewRow();
                                LastRow[0] = table.Rows[LastIndex][0];

                                for (int headerIndex = 1; headerIndex < table.Columns.Count; headerIndex++)
                                {
                                    if (hiDataChartFlags.isSaveChartAsPackage)
                                        LastRow[headerIndex] = Double.MaxValue;
                                    else
                                        LastRow[headerIndex] = DBNull.Value;
                                }

                                table.Rows.Add(LastRow);
                            }

                                // On the entry's first CSV file, each selected channel's header is
                                // added with its filter type read from the parser. A MaxMin
                                // channel adds its header a second time and its file header once
                                // more, and the file header is added once after the loop.
                                if (filewalk == false)
                                {
                                    filewalk = true;
                                    var fileHeader = pointPairListWithHeader.dataFileHeader;
                                    for (int channelHeaderIndex1 = 0; channelHeaderIndex1 < fileHeader.ChannelHeaderData.Length; channelHeaderIndex1++)
                                    {
                                        if (fileHeader.ChannelHeaderData[channelHeaderIndex1].ChannelSelected)
                                        {
                                            channelList.Add(fileHeader.ChannelHeaderData[channelHeaderIndex1]);
                                            filterType = fileParser.GetFilterType(filePath, channelHeaderIndex1);
                                            fileHeader.ChannelHeaderData[channelHeaderIndex1].ChannelFilterType = filterType;
                                            if (filterType == FilterType.MaxMin)
                                            {
                                                _fileHeaderCollection.Add(fileHeader);
                                                channelList.Add(fileHeader.ChannelHeaderData[channelHeaderIndex1]);
                                            }
                                            tableinfo.Channelheader = fileHeader.ChannelHeaderData[channelHeaderIndex1];
                                        }
                                    }
                                    _fileHeaderCollection.Add(fileHeader);
                                }

                            // CSV data counts as 1000 ms toward the sample-rate minimum.
                            sampleRate = 1000;
                            if (tableinfo.Datatable == null)
                            {
                                tableinfo.Datatable = new DataTable();
                            }
                            // DataTable.Merge folds this file's rows into the entry's table.
                            // Running out of memory sets the flag, which ends the file loop after
                            // the switch.
                            try
                            {
                                tableinfo.Datatable.Merge(table);
                            }
                            catch (OutOfMemoryException ex)
                            {
                                IsOutOfMemoryException = true;
                            }
                            break;

                        case ArchivedFileTypes.BinaryChannelDataFile:
                        case ArchivedFileTypes.BinaryBatchDataFile:
                            // The file's channel type selects the analog or digital parser for the
                            // single-value filter types. MaxMin files always go to the analog
                            // parser.
                            var chType = ArchiveFileParser.GetChannelType(filePath);
                            var datatable = new DataTable();
                            var fileheader = new DataFileHeader();
                            switch (filterType)
                            {
                                case FilterType.Average:
                                case FilterType.MinOnly:
                                case FilterType.Instant:
                                case FilterType.MaxOnly:
                                    if (chType == ChannelType.Analog)
                                    {
                                        binaryAnalogFileParser.NextFileStartTime = nextfilePath;
                                        // Sets the single-PRIDERIX flag before parsing, because the
                                        // flag is passed to the parser and changes what it
                                        // produces.
                                        if (ArchiveFileParser.IsPRIDERIX200Recorder(filePath) && chartTraceInfo.arChartList.Count == 1)
                                        {
                                            hiDataChartFlags.isSinglePRIDERIXFile = true;
                                        }
                                        datatable = binaryAnalogFileParser.ParseFileToDataTable(filePath, out fileheader, hiDataChartFlags.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlags.isSinglePRIDERIXFile);
                                    }
                                    else if (chType == ChannelType.Digital)
                                    {
                                        binaryDigitalFileParser.NextFileStartTime = nextfilePath;
                                        if (ArchiveFileParser.IsPRIDERIX200Recorder(filePath) && chartTraceInfo.arChartList.Count == 1)
                                        {
                                            hiDataChartFlags.isSinglePRIDERIXFile = true;
                                        }
                                        datatable = binaryDigitalFileParser.ParseFileToDataTable(filePath, out fileheader, hiDataChartFlags.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlags.isSinglePRIDERIXFile);
                                    }
                                    // The entry's first binary file registers its channel 0
                                    // header, marked as selected and carrying the filter type,
                                    // plus its file header.
                                    if (!filewalk)
                                    {
                                        filewalk = true;
                                        _fileHeaderCollection.Add(fileheader);
                                        fileheader.ChannelHeaderData[0].ChannelSelected = true;
                                        channelHeader = fileheader.ChannelHeaderData[0];
                                        channelHeader.ChannelFilterType = filterType;
                                        channelList.Add(channelHeader);
                                    }
                                    break;

                                case FilterType.MaxMin:
                                    if (ArchiveFileParser.IsPRIDERIX200Recorder(filePath) && chartTraceInfo.arChartList.Count == 1)
                                    {
                                        hiDataChartFlags.isSinglePRIDERIXFile = true;
                                    }
                                    datatable = binaryAnalogFileParser.ParseMaxMinDataToDataTable(filePath, out fileheader, hiDataChartFlags.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlags.isSinglePRIDERIXFile);
                                    // A MaxMin file registers its file header and channel header
                                    // twice each, as the MaxMin case does elsewhere in this class.
                                    if (!filewalk)
                                    {
                                        filewalk = true;
                                        _fileHeaderCollection.Add(fileheader);
                                        _fileHeaderCollection.Add(fileheader);
                                        channelHeader = fileheader.ChannelHeaderData[0];
                                        channelList.Add(channelHeader);
                                        channelList.Add(channelHeader);
                                    }
                                    break;
                            }
                            if (tableinfo.Datatable == null)
                            {
                                tableinfo.Datatable = new DataTable();
                            }
                            try
                            {
                                // The same closing row as for CSV files is added before merging.
                                // The catch's break leaves the file-type switch, and the flag then
                                // ends the file loop.
                                if (datatable.Rows.Count > 0)
                                {
                                    var LastIndex = datatable.Rows.Count - 1;
                                    var LastRow = datatable.NewRow();
                                    LastRow[0] = datatable.Rows[LastIndex][0];

                                    for (int headerIndex = 1; headerIndex < datatable.Columns.Count; headerIndex++)
                                    {
                                        if (hiDataChartFlags.isSaveChartAsPackage)
                                            LastRow[headerIndex] = Double.MaxValue;
                                        else
                                            LastRow[headerIndex] = DBNull.Value;
                                    }

                                    datatable.Rows.Add(LastRow);
                                }
                                tableinfo.Datatable.Merge(datatable);
                            }
                            catch (OutOfMemoryException ex)
                            {
                                IsOutOfMemoryException = true;
                                break;
                            }
                            tableinfo.Channelheader = channelHeader;
                            // Only analog files refresh sampleRate, using the lowest rate held by
                            // the shared analog parser.
                            if (chType == ChannelType.Analog)
                                sampleRate = Utility.CalculateLowestSampleRateForFile(binaryAnalogFileParser, hiDataChartFlags.isOpenPackage);
                            break;
                    }

                    if (IsOutOfMemoryException)
                        break;
                }

                // The rate is applied after all the entry's files are read and before the entry is
                // merged, so MergeTable and FindIndexOf work with the updated type.
                GetSampleRateType(sampleRate);
                lastTraceId = lastTraceId + pointPairListWithHeader.pointPairList.Length;

                // On memory failure the partly built mergeTable is returned at once, and
                // _channelHeaderCollection keeps the value it had before this call.
                if (IsOutOfMemoryException)
                    return mergeTable;

                // The first entry that produced a table is copied as the base, and later entries
                // are merged with the entry index as column suffix. An entry with an empty file
                // list has no table and is passed over while no base exists.
                if (tableinfo.Datatable != null && mergeTablePoppulated == false)
                {
                    mergeTable = CopyFirstTable(tableinfo);
                    mergeTablePoppulated = true;
                }
                else if (mergeTablePoppulated == true)
                {
                    MergeTable(tableinfo, filecount, hiDataChartFlags.isSaveChartAsPackage);
                }
                if (IsOutOfMemoryException)
                    break;
            }
            // The local list replaces the channel collection, while file headers were appended to
            // the existing collection.
            _channelHeaderCollection = channelList;
            return mergeTable;
        }

        /// <summary>
        ///  This Method Call When Graph is plotting In Visitor View
        /// </summary>
        /// <param name="serializableObject">SerializableObjects passed by refrence to fill all file header and channel header collection.</param>
        public DataTable GetData(ref HiDataChartFlags hiDataChartFlags, DateTime startDate, DateTime endDate, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObject)
        {
            // For an open package the serialized table is filtered to startDate through endDate,
            // both inclusive. The bounds are written with DateTime's default string form.
            if (hiDataChartFlags.isOpenPackage == true)
            {
                var dview = serializableObject.dataTable.DefaultView;
                var startDate1 = startDate;
                var endDate1 = endDate;
                var filter = "DateTime1 >= '" + startDate1 + "' and DateTime1 <='" + endDate1 + "'";
                dview.RowFilter = filter;
                mergeTable = dview.ToTable();
                _fileHeaderCollection = serializableObject.fileHeaderCollection;
                _channelHeaderCollection = serializableObject.channelHeaderCollection;
                return mergeTable;
            }

            // Follows the same per-entry file walk as GetAllChannelData, with three differences:
            // files outside the requested range are skipped, each file's rows are filtered to the
            // range, and no closing rows are added.
            var binaryAnalogFileParser = new BinaryAnalogFileParser();
            var binaryDigitalFileParser = new BinaryDigitalFileParser();
            var channelList = new ArrayList();
            var channelHeader = new ChannelHeader();
            var sampleRate = 0;
            var lastTraceId = 0;
            var mergeTablePoppulated = false;

            IsOutOfMemoryException = false;
            hiDataChartFlags.isSinglePRIDERIXFile = false;

            for (int filecount = 0; filecount < chartTraceInfo.arChartList.Count; filecount++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[filecount];
                var tabularListArray = (ArrayList)serializableObject.dataTableTraceList.Rows[lastTraceId][16];
                var tableinfo = new TableInfo();
                var filewalk = false;

                for (int i = 0; i < tabularListArray.Count; i++)
                {
                    var filePath = tabularListArray[i].ToString();
                    var fileType = FileTypeChecker.CheckFileType(filePath);
                    ArchiveFileParser fileParser = new ArchiveFileParser();

                    // A file is skipped when its recorded span ends before startDate or starts
                    // after endDate. The header file is closed on both paths.
                    var fileHeaderManager = new FileHeaderManager(filePath);
                    if (startDate > fileHeaderManager.RecordEndDate || endDate < new DateTime(fileHeaderManager.RecordStartDate))
                    {
                        fileHeaderManager.CloseFiles();
                        continue;
                    }
                    // Here single-PRIDERIX also requires the trace to have exactly one file, not just
                    // the chart to have one trace.
                    if (chartTraceInfo.arChartList.Count == 1)
                    {
                        if (fileHeaderManager.IsPRIDERIXFile && tabularListArray.Count == 1)
                        {
                            hiDataChartFlags.isSinglePRIDERIXFile = true;
                        }
                    }
                    fileHeaderManager.CloseFiles();

                    // Filter type and next-file details are gathered only for files that pass the
                    // range check.
                    var filterType = fileParser.GetFilterType(filePath, 0);
                    var nextfilePath = DateTime.MinValue;
                    bool isDaylightSavingfile = false;

                    // The neighbour is the next path in the list even if that file is later
                    // skipped as out of range, so its start time still bounds the current file.
                    if (tabularListArray.Count > (i + 1))
                    {
                        var NextfilePath = tabularListArray[i + 1].ToString();
                        var nextfileHeaderManager = new FileHeaderManager(NextfilePath);

                        if (nextfileHeaderManager.FileType != ArchivedFileTypes.CsvChannelDataFile)
                            isDaylightSavingfile = ArchiveFileParser.IsDaylightSavingFile(NextfilePath);

                        nextfilePath = new DateTime(nextfileHeaderManager.RecordStartDate);
                        nextfileHeaderManager.CloseFiles();
                    }
                    else
                    {
                        nextfilePath = DateTime.MinValue;
                    }

                    switch (fileType)
                    {
                        case ArchivedFileTypes.CsvChannelDataFile:
                            var csvAnalogFileParser = new CsvAnalogFileParser();
                            csvAnalogFileParser.BinaryFileContent = File.ReadAllBytes(filePath);
                            csvAnalogFileParser.NextFileStartTime = nextfilePath;
                            var parser = (CsvAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                            // The last argument is isOpenPackage, which is always false at this
                            // point because the open-package case returned at the top.
                            var table = csvAnalogFileParser.ReadCSVFileInDataTable(filePath, pointPairListWithHeader.dataFileHeader,parser.ChannelStatus, hiDataChartFlags.isOpenPackage);
                            // Registration here adds the file header once, however many MaxMin
                            // channels the file has.
                            if (filewalk == false)
                            {
                                filewalk = true;
                                var fileHeader = pointPairListWithHeader.dataFileHeader;
                                for (int channelHeaderIndex1 = 0; channelHeaderIndex1 < fileHeader.ChannelHeaderData.Length; channelHeaderIndex1++)
                                {
                                    if (fileHeader.ChannelHeaderData[channelHeaderIndex1].ChannelSelected)
                                    {
                                        channelList.Add(fileHeader.ChannelHeaderData[channelHeaderIndex1]);
                                        filterType = fileParser.GetFilterType(filePath, channelHeaderIndex1);
                                        fileHeader.ChannelHeaderData[channelHeaderIndex1].ChannelFilterType = filterType;
                                        if (filterType == FilterType.MaxMin)
                                            channelList.Add(fileHeader.ChannelHeaderData[channelHeaderIndex1]);
                                        tableinfo.Channelheader = fileHeader.ChannelHeaderData[channelHeaderIndex1];
                                    }
                                }
                                _fileHeaderCollection.Add(fileHeader);
                            }
                            // Rows are narrowed to the requested range before merging, so only
                            // in-range rows reach the entry's table.
                            var dview = table.DefaultView;
                            var filter = "DateTime1 >= '" + startDate.ToString() + "' and DateTime1 <='" + endDate.ToString() + "'";
                            dview.RowFilter = filter;
                            table = dview.ToTable();

                            sampleRate = 1000;
                            if (tableinfo.Datatable == null)
                            {
                                tableinfo.Datatable = new DataTable();
                            }
                            try
                            {
                                tableinfo.Datatable.Merge(table);
                            }
                            catch (OutOfMemoryException ex)
                            {
                                IsOutOfMemoryException = true;
                            }
                            break;

                        case ArchivedFileTypes.BinaryChannelDataFile:
                        case ArchivedFileTypes.BinaryBatchDataFile:
                            var chType = ArchiveFileParser.GetChannelType(filePath);
                            var datatable = new DataTable();
                            var fileheader = new DataFileHeader();

                            switch (filterType)
                            {
                                case FilterType.Average:
                                case FilterType.MinOnly:
                                case FilterType.Instant:
                                case FilterType.MaxOnly:
                                    if (chType == ChannelType.Analog)
                                    {
                                        // The single-PRIDERIX flag handed to the parser was
                                        // already settled by the file check above.
                                        binaryAnalogFileParser.NextFileStartTime = nextfilePath;
                                        datatable = binaryAnalogFileParser.ParseFileToDataTable(filePath, out fileheader, hiDataChartFlags.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlags.isSinglePRIDERIXFile);
                                    }
                                    else if (chType == ChannelType.Digital)
                                    {
                                        binaryDigitalFileParser.NextFileStartTime = nextfilePath;
                                        datatable = binaryDigitalFileParser.ParseFileToDataTable(filePath, out fileheader, hiDataChartFlags.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlags.isSinglePRIDERIXFile);
                                    }
                                    if (!filewalk)
                                    {
                                        filewalk = true;
                                        fileheader.ChannelHeaderData[0].ChannelSelected = true; //made true to fill all file header coll
                                        _fileHeaderCollection.Add(fileheader);
                                        channelHeader = fileheader.ChannelHeaderData[0];
                                        channelHeader.ChannelFilterType = filterType;
                                        channelList.Add(channelHeader);
                                    }
                                    break;

                                case FilterType.MaxMin:
                                    binaryAnalogFileParser.NextFileStartTime = nextfilePath;
                                    datatable = binaryAnalogFileParser.ParseMaxMinDataToDataTable(filePath, out fileheader, hiDataChartFlags.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlags.isSinglePRIDERIXFile);
                                    if (!filewalk)
                                    {
                                        filewalk = true;
                                        fileheader.ChannelHeaderData[0].ChannelSelected = true; //made true to fill all file header coll
                                        _fileHeaderCollection.Add(fileheader);
                                        channelHeader = fileheader.ChannelHeaderData[0];
                                        channelList.Add(channelHeader);
                                        channelList.Add(channelHeader);
                                    }
                                    break;
                            }
                            if (tableinfo.Datatable == null)
                            {
                                tableinfo.Datatable = new DataTable();
                            }
                            // Filtering and merging share one try block. Out-of-memory sets the
                            // flag and leaves the switch. Any other exception is caught and
                            // ignored, so that file may add no rows.
                            try
                            {
                                var dview1 = datatable.DefaultView;
                                var filter1 = "DateTime1 >= '" + startDate + "' and DateTime1 <='" + endDate + "'";
                                dview1.RowFilter = filter1;
                                datatable = dview1.ToTable();
                                tableinfo.Datatable.Merge(datatable);
                            }
                            catch (OutOfMemoryException ex)
                            {
                                IsOutOfMemoryException = true;
                                break;
                            }
                            catch (Exception E)
                            {

                            }
                            // channelHeader changes only when an entry's first binary file
                            // registers it, so the entry's later files reuse that header.
                            tableinfo.Channelheader = channelHeader;
                            if (chType == ChannelType.Analog)
                                sampleRate = Utility.CalculateLowestSampleRateForFile(binaryAnalogFileParser, hiDataChartFlags.isOpenPackage);
                            break;
                    }

                    if (IsOutOfMemoryException)
                        break;
                }

                // As in GetAllChannelData, the rate is applied before the entry is merged so the
                // merge sees the updated sample-rate type.
                GetSampleRateType(sampleRate);
                lastTraceId = lastTraceId + pointPairListWithHeader.pointPairList.Length;

                if (IsOutOfMemoryException)
                    return mergeTable;

                // The first entry that produced a table becomes the base, and later entries are
                // merged under the entry index suffix.
                if (tableinfo.Datatable != null && mergeTablePoppulated == false)
                {
                    mergeTable = CopyFirstTable(tableinfo);
                    mergeTablePoppulated = true;
                }
                else if (mergeTablePoppulated == true)
                {
                    MergeTable(tableinfo, filecount, hiDataChartFlags.isSaveChartAsPackage);
                }
                if (IsOutOfMemoryException)
                    break;
            }
            // The locally built list replaces the channel collection; file headers were appended
            // to the existing one.
            _channelHeaderCollection = channelList;
            return mergeTable;
        }

        /// <summary>
        /// Copies the first table's structure and rows, so later merges into mergeTable leave the
        /// source table untouched. Its column names stay as the source built them.
        /// </summary>
        private static DataTable CopyFirstTable(TableInfo firstTableInfo)
        {
            var firstDataTable = firstTableInfo.Datatable;
            var mergeTable = firstDataTable.Copy();
            return mergeTable;
        }

        /// <summary>
        ///  This method is used for merge one tableinfo with another
        /// </summary>
        private void MergeTable(TableInfo tableInfo, int traceCount, bool isSaveChartAsPackage)
        {
            try
            {
                // FindIndexOf restarts from row 0 for every merge.
                _lastSavedIndex = 0;

                var secondDatatable = tableInfo.Datatable;
                var collection = tableInfo;
                var LowerRangeSecondTable = DateTime.Now;
                var UpperRangeSecondTable = DateTime.Now;

                DateTime UpperRangeFirstTable, LowerRangeFirstTable;

                // The current range comes from the first and last rows, which relies on mergeTable
                // being in ascending time order; the sort at the end of each merge keeps it that
                // way. An empty table gets the widest range, so every incoming row takes the
                // per-row path below and is appended.
                if (mergeTable.Rows.Count == 0)
                {
                    UpperRangeFirstTable = DateTime.MaxValue;
                    LowerRangeFirstTable = DateTime.MinValue;
                }
                else
                {
                    UpperRangeFirstTable = DateTime.Parse(mergeTable.Rows[mergeTable.Rows.Count - 1][0].ToString());
                    LowerRangeFirstTable = DateTime.Parse(mergeTable.Rows[0][0].ToString());
                }

                // The old column count is the index of the new value column, and the next index is
                // the Max column for MaxMin. The value column is named tag plus trace number, so
                // tag T1 from entry 2 gives T12.
                var lastColumnCount = mergeTable.Columns.Count;
                var channelHeader = tableInfo.Channelheader;

                var column = new DataColumn();
                column.ColumnName = channelHeader.Tag + traceCount;
                column.Caption = channelHeader.Tag + traceCount;
                mergeTable.Columns.Add(column.ColumnName, typeof(double));
                
                var filterType = channelHeader.ChannelFilterType;
                // A MaxMin channel also gets a Max column named tag plus "Max". If that name
                // exists, TraceCounter is bumped and appended, so the first clash gives T1Max1.
                if (filterType == FilterType.MaxMin)
                {
                    column = new DataColumn();
                    column.ColumnName = channelHeader.Tag + "Max" ;
                    column.Caption = channelHeader.Tag + "-Max";

                    if (!mergeTable.Columns.Contains(column.ColumnName))
                    {
                        mergeTable.Columns.Add(column.ColumnName, typeof(double));
                    }
                    else
                    {
                        TraceCounter++;
                        mergeTable.Columns.Add(column.ColumnName + TraceCounter, typeof(double));
                    }
                }

                if (secondDatatable != null)
                {
                    if (secondDatatable.Rows.Count == 0)
                    {
                        LowerRangeSecondTable = DateTime.MinValue;
                        UpperRangeSecondTable = DateTime.MaxValue;
                    }
                    else
                    {
                        LowerRangeSecondTable = DateTime.Parse(secondDatatable.Rows[0][0].ToString());
                        UpperRangeSecondTable = DateTime.Parse(secondDatatable.Rows[secondDatatable.Rows.Count - 1][0].ToString());
                    }
                }

                // With no incoming rows, only the last added column is filled with placeholders.
                // The method returns before the re-sort, so the row order stays as it was.
                if ((secondDatatable == null) || (secondDatatable.Rows.Count == 0))
                {
                    FillDBNull(isSaveChartAsPackage);
                    return;
                }

                #region " For Replacing Datetime or Add in sequence "

                // When the incoming range lies wholly after or before the current one, each
                // incoming row is appended as a new row without any search.
                if ((LowerRangeSecondTable.Ticks > UpperRangeFirstTable.Ticks) || (UpperRangeSecondTable.Ticks < LowerRangeFirstTable.Ticks))
                {
                    for (int RowIndex = 0; RowIndex < secondDatatable.Rows.Count; RowIndex++)
                    {
                        var row = mergeTable.NewRow();
                        row[0] = secondDatatable.Rows[RowIndex][0];

                        // Column 1 of the incoming table holds the value, and column 2 holds the
                        // Max value for MaxMin. Text that does not parse as a double is stored as
                        // DBNull, or as Double.MaxValue when saving as a package; parsable cells
                        // are copied as they are.
                        var dataString = secondDatatable.Rows[RowIndex][1].ToString();
                        double value;
                        bool isGenericDouble = double.TryParse(dataString, out value);
                        if (!isGenericDouble)
                        {
                            if (!isSaveChartAsPackage)
                                row[lastColumnCount] = DBNull.Value;
                            else
                                row[lastColumnCount] = Double.MaxValue;
                                
                        }
                        else
                        {
                            row[lastColumnCount] = secondDatatable.Rows[RowIndex][1];
                        }

                        if (collection.Channelheader.ChannelFilterType == FilterType.MaxMin)
                        {
                            dataString = secondDatatable.Rows[RowIndex][2].ToString();
                            isGenericDouble = double.TryParse(dataString, out value);
                            if (!isGenericDouble)
                            {
                                if (!isSaveChartAsPackage)
                                    row[lastColumnCount + 1] = DBNull.Value;
                                else
                                    row[lastColumnCount + 1] = Double.MaxValue;
                            }
                            else
                            {
                                row[lastColumnCount + 1] = secondDatatable.Rows[RowIndex][2];
                            }
                        }
                        mergeTable.Rows.Add(row);
                    }
                }

                #endregion

                else
                {
                    // Overlapping ranges: an incoming row outside the current range is appended.
                    // One inside it is looked up by exact timestamp, and when found, its values
                    // are written into that existing row.
                    for (int RowIndex = 0; RowIndex < secondDatatable.Rows.Count; RowIndex++)
                    {
                        if (secondDatatable.Rows.Count <= RowIndex)
                            break;

                        var datevalue = DateTime.Parse(secondDatatable.Rows[RowIndex][0].ToString());
                        bool rangecrossed;

                        if ((datevalue.Ticks > UpperRangeFirstTable.Ticks) || (datevalue.Ticks < LowerRangeFirstTable.Ticks))
                        {
                            rangecrossed = true;
                        }
                        else
                        {
                            DateTime dt;
                            // For OneTenthOfSecond the cell is cast straight to DateTime, keeping
                            // sub-second precision; other types parse the cell's text.
                            if (_sampleRateType == SampleRateType.OneTenthOfSecond)
                                dt = (DateTime)secondDatatable.Rows[RowIndex][0];
                            else
                            {
                                dt = DateTime.Parse(secondDatatable.Rows[RowIndex][0].ToString());
                            }

                            if (_lastIndexWithinTable == LastIndex)
                            {
                                _lastIndexWithinTable = LastIndex;
                            }

                            // FindIndexOf resumes from _lastSavedIndex rather than from the index
                            // passed, so incoming rows in ascending time are matched in one
                            // forward pass. A timestamp earlier than the resume point is not found
                            // and is appended instead.
                            _lastIndexWithinTable = FindIndexOf(dt, mergeTable, _lastIndexWithinTable != LastIndex ? _lastIndexWithinTable : 0);
                            // A match needs a non-sentinel index below the row count; FindIndexOf
                            // returns the row count when its scan ends without a later or equal
                            // row.
                            if ((_lastIndexWithinTable != LastIndex) && (_lastIndexWithinTable < mergeTable.Rows.Count))
                            {
                                var dataString = secondDatatable.Rows[RowIndex][1].ToString();
                                double value;
                                bool isGenericDouble = double.TryParse(dataString, out value);
                                if (!isGenericDouble)
                                {
                                    if (!isSaveChartAsPackage)
                                        mergeTable.Rows[_lastIndexWithinTable][lastColumnCount] = DBNull.Value;
                                    else
                                        mergeTable.Rows[_lastIndexWithinTable][lastColumnCount] = Double.MaxValue;
                                }
                                else
                                {
                                    mergeTable.Rows[_lastIndexWithinTable][lastColumnCount] = secondDatatable.Rows[RowIndex][1];
                                }

                                if (collection.Channelheader.ChannelFilterType == FilterType.MaxMin)
                                {
                                    dataString = secondDatatable.Rows[RowIndex][2].ToString();
                                    isGenericDouble = double.TryParse(dataString, out value);
                                    if (!isGenericDouble)
                                    {
                                        if (!isSaveChartAsPackage)
                                            mergeTable.Rows[_lastIndexWithinTable][lastColumnCount + 1] = DBNull.Value;
                                        else
                                            mergeTable.Rows[_lastIndexWithinTable][lastColumnCount + 1] = Double.MaxValue;
                                    }
                                    else
                                    {
                                        mergeTable.Rows[_lastIndexWithinTable][lastColumnCount + 1] = secondDatatable.Rows[RowIndex][2];
                                    }
                                }
                                rangecrossed = false;
                            }
                            else
                            {
                                rangecrossed = true;
                            }
                        }

                        // Rows outside the range or without a matching timestamp become new rows
                        // carrying only this channel's values; the other columns keep the new
                        // row's defaults.
                        if (rangecrossed)
                        {
                            var row = mergeTable.NewRow();
                            row[0] = secondDatatable.Rows[RowIndex][0];

                            var dataString = secondDatatable.Rows[RowIndex][1].ToString();
                            double value;
                            bool isGenericDouble = double.TryParse(dataString, out value);
                            if (!isGenericDouble)
                            {
                                if (!isSaveChartAsPackage)
                                    row[lastColumnCount] = DBNull.Value;
                                else
                                    row[lastColumnCount] = Double.MaxValue;
                                    
                            }
                            else
                            {
                                row[lastColumnCount] = secondDatatable.Rows[RowIndex][1];
                            }

                            if (collection.Channelheader.ChannelFilterType == FilterType.MaxMin)
                            {
                                dataString = secondDatatable.Rows[RowIndex][2].ToString();
                                isGenericDouble = double.TryParse(dataString, out value);
                                if (!isGenericDouble)
                                {
                                    if (!isSaveChartAsPackage)
                                        row[lastColumnCount + 1] = DBNull.Value;
                                    else
                                        row[lastColumnCount + 1] = Double.MaxValue;
                                }
                                else
                                {
                                    row[lastColumnCount + 1] = secondDatatable.Rows[RowIndex][2];
                                }
                            }
                            mergeTable.Rows.Add(row);
                        }
                    }
                }

                // The match position is reset. The view sorted by DateTime1 then yields a new
                // ascending table that replaces mergeTable, keeping the order the range checks
                // above depend on.
                _lastIndexWithinTable = LastIndex;

                try
                {
                    var dview = mergeTable.DefaultView;
                    dview.Sort = "DateTime1 asc";
                    mergeTable = dview.ToTable();
                }
                catch (OutOfMemoryException e)
                {
                    IsOutOfMemoryException = true;
                }
            }
            catch (OutOfMemoryException e)
            {
                IsOutOfMemoryException = true;
            }
             
        }

        /// <summary>
        /// Fills the last column of every row with DBNull, or with Double.MaxValue when saving as a
        /// package. MergeTable calls it when the incoming table is empty, so each existing row
        /// still gets a placeholder for the new column.
        /// </summary>
        private void FillDBNull(bool isSaveChartAsPackage)
        {
            int index = mergeTable.Columns.Count - 1;
            for (int rowindex = 0; rowindex < mergeTable.Rows.Count; rowindex++)
            {
                if (!isSaveChartAsPackage)
                    mergeTable.Rows[rowindex][index] = DBNull.Value;
                else
                    mergeTable.Rows[rowindex][index] = Double.MaxValue;
            }
        }

        /// <summary>
        /// Find the index of the first entry of dateEntered in data table.
        /// </summary>
        /// <param name="dateTime">date time we are searching in data table.</param>
        /// <param name="mergetable">data table in which we are searching datetime.</param>
        /// <param name="startindex">last index of the data table, searching should start from here.</param>
        private int FindIndexOf(DateTime dateTime, DataTable mergetable, int startindex)
        {
            // The startindex argument is replaced by _lastSavedIndex, so the scan always resumes
            // where the previous search in this merge stopped.
            startindex = _lastSavedIndex;
            int i;
            for (i = startindex; i < mergetable.Rows.Count; i++)
            {
                var row = mergetable.Rows[i];
                DateTime mySqlDateTime;
                switch (_sampleRateType)
                {
                    case SampleRateType.OneTenthOfSecond:
                        var t = (DateTime)row[0];
                        mySqlDateTime = t;
                        break;
                    default:
                        mySqlDateTime = DateTime.Parse(row[0].ToString());
                        break;
                }
                // Rows must be in ascending time. The first row later than the target ends the
                // search with LastIndex and moves the resume point back one row, but not below 0.
                // Example: searching rows 10:00, 10:01 and 10:02 for 10:01:30 from 0 stops at
                // 10:02, sets the resume point to 1 and returns -1.
                if (mySqlDateTime.Ticks > dateTime.Ticks)
                {
                    _lastSavedIndex = i - 1;
                    if (_lastSavedIndex < 0)
                        _lastSavedIndex = 0;
                    return LastIndex;
                }
                // An exact match saves its index as the resume point and returns it; searching
                // 10:01 in the rows above returns 1. If the loop runs out, the returned index
                // equals the row count.
                if (mySqlDateTime.Ticks == dateTime.Ticks)
                {
                    _lastSavedIndex = i;
                    break;
                }
            }
            return i;
        }

        /// <summary>
        ///  This method is called for finding the sample rate type.
        /// </summary>
        /// <param name="sampleRate">value of sample rate in millisecond</param>
        private void GetSampleRateType(int sampleRate)
        {
            // The stored rate only moves down, so the type reflects the fastest rate seen by this
            // instance, across calls too. Example: 5000 then 1000 leaves 1000, which gives Second,
            // and a later 60000 keeps 1000.
            if (sampleRate < _slowestSampleRate)
                _slowestSampleRate = sampleRate;
            // Upper bounds are exclusive: below 1000 is OneTenthOfSecond, below 60000 is Second,
            // below 3600000 is Minute, below 216000000 is Hour, and anything else is Second.
            // Example: 900 gives OneTenthOfSecond and 60000 gives Minute.
            if (_slowestSampleRate < 1000)
            {
                _sampleRateType = SampleRateType.OneTenthOfSecond;
            }
            else if (_slowestSampleRate < 60000)
            {
                _sampleRateType = SampleRateType.Second;
            }
            else if (_slowestSampleRate < 3600000)
            {
                _sampleRateType = SampleRateType.Minute;
            }
            else if (_slowestSampleRate < 216000000)
            {
                _sampleRateType = SampleRateType.Hour;
            }
            else
            {
                _sampleRateType = SampleRateType.Second;
            }
        }

        /// <summary>
        ///  This method is used for getting PointPairList Data tabularized
        /// </summary>
        /// <param name="pointPairList">Selected point pair list </param>
        /// <param name="filterType">filter Type of selected Channel</param>
        /// <param name="hiDataChartFlags">HiDatachart flag values for selection hi DataChart view</param>
        /// <param name="serializableObjects">dataTableTraceList is passed from here for selection purpose</param>
        private DataTable PointPairListToDataTable(ZedGraph.PointPairList pointPairList, FilterType filterType, ref HiDataChartFlags hiDataChartFlags, ref SerializableObjects serializableObjects)
        {
            DataTable datatable = new DataTable();
            // DateTime1 is the key column that every other method here filters, sorts and merges
            // on. The value columns depend on the filter type.
            datatable.Columns.Add("DateTime1", typeof(DateTime));

            switch (filterType)
            {
                case FilterType.Average:
                case FilterType.MinOnly:
                case FilterType.Instant:
                case FilterType.MaxOnly:
                    datatable.Columns.Add("ChannelData", typeof(Double));
                    break;
                case FilterType.MaxMin:
                    datatable.Columns.Add("ChannelDataMin", typeof(Double));
                    datatable.Columns.Add("ChannelDataMax", typeof(Double));
                    break;
            }

            // MaxMin lists hold points in pairs, so the loop steps by two and stops before a
            // trailing unpaired point. Each pair takes the first point's X as its timestamp.
            if (filterType == FilterType.MaxMin)
            {
                for (int i = 0; i < pointPairList.Count - 1; i += 2)
                {
                    var row = datatable.NewRow();

                    var dateTime1 = XDate.XLDateToDateTime(pointPairList[i].X);
                    // A point flagged as daylight-saving is skipped unless the list's last point
                    // is also flagged, or the chart is a single PRIDERIX file.
                    if (pointPairList[i].isDayLightSaving == false || pointPairList[pointPairList.Count - 1].isDayLightSaving == true || hiDataChartFlags.isSinglePRIDERIXFile)
                    {
                        // When not saving as a package, the timestamp is adjusted in steps. The
                        // milliseconds are set aside, and the time moves forward one hour if it
                        // falls in a daylight-saving interval whose bounds are also trimmed to
                        // whole seconds. The milliseconds are then restored, and the result is
                        // formatted with the current sample-rate type and parsed back. Pairs whose
                        // first Y is Double.MaxValue are dropped.
                        if (hiDataChartFlags.isSaveChartAsPackage == false)
                        {
                            var tempms = Convert.ToDouble(dateTime1.Millisecond);
                            dateTime1 = dateTime1.AddMilliseconds(-dateTime1.Millisecond);
                            if (hiDataChartFlags.isOpenPackage == true)
                            {
                                for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                                {
                                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                                    dlSavingStartDate = dlSavingStartDate.AddMilliseconds(-dlSavingStartDate.Millisecond);

                                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                                    dlSavingEndDate = dlSavingEndDate.AddMilliseconds(-dlSavingEndDate.Millisecond);
                                    if (dateTime1.Ticks >= dlSavingStartDate.Ticks && dateTime1.Ticks <= dlSavingEndDate.Ticks)
                                    {
                                        dateTime1 = dateTime1.AddHours(1);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                                {
                                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                                    dlSavingStartDate = dlSavingStartDate.AddMilliseconds(-dlSavingStartDate.Millisecond);

                                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                                    dlSavingEndDate = dlSavingEndDate.AddMilliseconds(-dlSavingEndDate.Millisecond);

                                    if (dateTime1.Ticks >= dlSavingStartDate.Ticks && dateTime1.Ticks <= dlSavingEndDate.Ticks)
                                    {
                                        dateTime1 = dateTime1.AddHours(1);
                                        break;
                                    }
                                }
                            }
                            // Example: 08:15:30.250 inside an interval from 02:00 to 23:00 becomes
                            // 09:15:30.250 here, before the format round trip.
                            dateTime1 = dateTime1.AddMilliseconds(tempms);
                            var myDate = Utility.DateTimeToSystemDateFormat(dateTime1, _sampleRateType);
                            dateTime1 = Convert.ToDateTime(myDate);
                            row["DateTime1"] = dateTime1;
                            if (pointPairList[i].Y != Double.MaxValue)
                            {
                                // Comparing the pair's two Y values decides which one goes into
                                // ChannelDataMin and which into ChannelDataMax.
                                if (pointPairList[i].Y < pointPairList[i + 1].Y)
                                {
                                    row["ChannelDataMin"] = pointPairList[i + 1].Y;
                                    row["ChannelDataMax"] = pointPairList[i].Y;
                                }
                                else
                                {
                                    row["ChannelDataMin"] = pointPairList[i].Y;
                                    row["ChannelDataMax"] = pointPairList[i + 1].Y;
                                }
                                datatable.Rows.Add(row);
                            }
                        }
                        else
                        {
                            if (pointPairList[i].isDayLightSaving == false || pointPairList[pointPairList.Count - 1].isDayLightSaving == true || hiDataChartFlags.isSinglePRIDERIXFile)
                            {
                                // When saving as a package, timestamps are kept as converted,
                                // without any shift. A pair whose first Y is Double.MaxValue is
                                // not written, and the index steps back one so the next pair
                                // starts at the point after it. Example: with point 4 at
                                // Double.MaxValue, i becomes 3 and the next pair read is points 5
                                // and 6.
                                if (pointPairList[i].Y != Double.MaxValue)
                                {
                                    row["DateTime1"] = dateTime1;

                                    if (pointPairList[i].Y < pointPairList[i + 1].Y)
                                    {
                                        row["ChannelDataMin"] = pointPairList[i + 1].Y;
                                        row["ChannelDataMax"] = pointPairList[i].Y;
                                    }
                                    else
                                    {
                                        row["ChannelDataMin"] = pointPairList[i].Y;
                                        row["ChannelDataMax"] = pointPairList[i + 1].Y;
                                    }
                                    datatable.Rows.Add(row);
                                }
                                else
                                {
                                    i--;
                                }
                            }
                        }
                    }
                }
            }

            else
            {
                // Single-value lists turn each point into one row, after the same daylight-saving
                // skip rule as MaxMin points.
                for (int i = 0; i < pointPairList.Count; i++)
                {
                    if (pointPairList[i].isDayLightSaving == false || pointPairList[pointPairList.Count - 1].isDayLightSaving == true || hiDataChartFlags.isSinglePRIDERIXFile)
                    {
                        var row = datatable.NewRow();
                        var dateTime1 = XDate.XLDateToDateTime(pointPairList[i].X);
                        // Outside package saving, points at Double.MaxValue are dropped. Kept
                        // points get the same millisecond-preserving daylight-saving shift and
                        // format round trip as MaxMin rows.
                        if (hiDataChartFlags.isSaveChartAsPackage == false)
                        {
                            var tempms = Convert.ToDouble(dateTime1.Millisecond);
                            dateTime1 = dateTime1.AddMilliseconds(-dateTime1.Millisecond);
                            if (pointPairList[i].Y != Double.MaxValue)
                            {
                                if (hiDataChartFlags.isOpenPackage == true)
                                {
                                    for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                                    {
                                        var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                                        dlSavingStartDate = dlSavingStartDate.AddMilliseconds(-dlSavingStartDate.Millisecond);

                                        var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                                        dlSavingEndDate = dlSavingEndDate.AddMilliseconds(-dlSavingEndDate.Millisecond);
                                        if (dateTime1.Ticks >= dlSavingStartDate.Ticks && dateTime1.Ticks <= dlSavingEndDate.Ticks)
                                        {
                                            dateTime1 = dateTime1.AddHours(1);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                                    {
                                        var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                                        dlSavingStartDate = dlSavingStartDate.AddMilliseconds(-dlSavingStartDate.Millisecond);

                                        var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                                        dlSavingEndDate = dlSavingEndDate.AddMilliseconds(-dlSavingEndDate.Millisecond);
                                        if (dateTime1.Ticks >= dlSavingStartDate.Ticks && dateTime1.Ticks <= dlSavingEndDate.Ticks)
                                        {
                                            dateTime1 = dateTime1.AddHours(1);
                                            break;
                                        }
                                    }
                                }

                                dateTime1 = dateTime1.AddMilliseconds(tempms);
                                var myDate = Utility.DateTimeToSystemDateFormat(dateTime1, _sampleRateType);
                                dateTime1 = Convert.ToDateTime(myDate);
                                row["DateTime1"] = dateTime1;
                                row["ChannelData"] = pointPairList[i].Y;
                                datatable.Rows.Add(row);
                            }
                        }
                        else
                        {
                            // When saving as a package, the raw timestamp and Y are written as
                            // they are, Double.MaxValue included.
                            row["DateTime1"] = dateTime1;
                            row["ChannelData"] = pointPairList[i].Y;
                            datatable.Rows.Add(row);
                        }
                    }
                }
            }
            return datatable;
        }

        /// <summary>
        ///  This Method Call When User Starts Scrolling!
        /// </summary>
        /// <param name="serializableObjects">SerializableObjects passed by refrence to fill all file header and channel header collection.</param>
        /// <param name="StartDate"> start date</param>
        /// <param name="EndDate">end date</param>
        public DataTable GetDataSpecificDateRange(ref HiDataChartFlags hiDataChartFlags, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref ChartDetailsInfo chartDetailsInfo, ref DateTime StartDate, ref DateTime EndDate, ref double min)
        {
            // For an open package only the serialized table is filtered, to StartDate through
            // EndDate inclusive, and no lists are converted.
            if (hiDataChartFlags.isOpenPackage == true)
            {
                var packageView = serializableObjects.dataTable.DefaultView;
                var filter = "DateTime1 >= '" + StartDate.ToString() + "' and DateTime1 <='" + EndDate.ToString() + "'";
                packageView.RowFilter = filter;
                mergeTable = packageView.ToTable();
                _fileHeaderCollection = serializableObjects.fileHeaderCollection;
                _channelHeaderCollection = serializableObjects.channelHeaderCollection;
                return mergeTable;
            }

            var count = 0;
            // This method does not clear isSinglePRIDERIXFile, so a true value from an earlier
            // call stays set.
            IsOutOfMemoryException = false;
            // Builds mergeTable from the chart's point lists the same way GetCurrentChartData
            // does, including header registration and a sample-rate update for each list.
            for (int filecount = 0; filecount < chartTraceInfo.arChartList.Count; filecount++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[filecount];
                for (int pointPairIndex = 0; pointPairIndex < pointPairListWithHeader.pointPairList.Length; pointPairIndex++)
                {
                    ZedGraph.PointPairList list = pointPairListWithHeader.pointPairList[pointPairIndex];

                    ChannelHeader channelHeader = new ChannelHeader();
                    if (hiDataChartFlags.isOpenPackage)
                    {
                        channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[pointPairIndex];
                          if (chartTraceInfo.arChartList.Count == 1 && pointPairListWithHeader.dataFileHeader.IsPRIDERIXFile == true)
                            hiDataChartFlags.isSinglePRIDERIXFile = true;
                    }

                    else if (pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        var parser = (CsvAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                        for (int channelHeaderIndex = 0; channelHeaderIndex < pointPairListWithHeader.dataFileHeader.ChannelHeaderData.Length; channelHeaderIndex++)
                        {
                            // count picks the trace row whose column 5 tag is matched here, one
                            // row per point list processed so far.
                            var channelTag = serializableObjects.dataTableTraceList.Rows[count][5].ToString();
                            if (parser.ChannelStatus[channelTag] == "TRUE" && channelTag == pointPairListWithHeader.dataFileHeader.ChannelHeaderData[channelHeaderIndex].Tag)
                            {
                                var filter = parser.GetFilterType(parser.FileName, channelHeaderIndex);
                                channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[channelHeaderIndex];
                                channelHeader.ChannelFilterType = filter;
                                break;
                            }
                        }
                    }

                    else
                    {
                        channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[pointPairIndex];
                         if (chartTraceInfo.arChartList.Count == 1 && pointPairListWithHeader.dataFileHeader.IsPRIDERIXFile == true)
                            hiDataChartFlags.isSinglePRIDERIXFile = true;
                    }

                    if (channelHeader.ChannelType == ChannelType.Analog)
                    {
                        var dta = channelHeader.Unit;
                        if (!string.IsNullOrEmpty(dta))
                        {
                            //Convert the temperature unit char to ascii once again, because unit are placed from XMl header moning which may then be broken.
                            var ch = dta.Substring(0, 1).ToCharArray()[0];
                            if (ch == 65533 || ch == 186)
                            {
                                char a = '°';
                                var myString = a.ToString();
                                dta = myString + dta.Substring(1, dta.Length - 1);
                            }
                        }
                        channelHeader.Unit = dta;
                    }

                    var filterType = channelHeader.ChannelFilterType;

                    // if No Offline  or No Package
                    if (hiDataChartFlags.isOpenPackage == false)
                    {
                        // As in GetCurrentChartData, headers are appended to lists this method
                        // never clears, twice for a MaxMin channel.
                        _channelHeaderCollection.Add(channelHeader);
                        _fileHeaderCollection.Add(pointPairListWithHeader.dataFileHeader);

                        //If Filter type is Max_Min then insert multiple channel header
                        if (filterType == FilterType.MaxMin)
                        {
                            _channelHeaderCollection.Add(channelHeader);
                            _fileHeaderCollection.Add(pointPairListWithHeader.dataFileHeader);
                        }

                        if (pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.BinaryChannelDataFile || pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.BinaryBatchDataFile)
                        {
                            var channelType = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[0].ChannelType;
                            if (channelType == ChannelType.Analog && !hiDataChartFlags.isOpenPackage)
                            {
                                var binaryAnalogFileParser = (BinaryAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                                var sampleRate = Utility.CalculateLowestSampleRateForFile(binaryAnalogFileParser, hiDataChartFlags.isOpenPackage);
                                GetSampleRateType(sampleRate);
                            }
                            else
                                if (hiDataChartFlags.isOpenPackage)
                                GetSampleRateType(chartDetailsInfo.slowestSampleRate);
                            else
                            {
                                GetSampleRateType(1000);
                            }
                        }
                        else
                        {
                            GetSampleRateType(1000);
                        }
                    }
                    else
                    {
                        _channelHeaderCollection = serializableObjects.channelHeaderCollection;
                        _fileHeaderCollection = serializableObjects.fileHeaderCollection;
                        GetSampleRateType(chartDetailsInfo.slowestSampleRate);
                    }

                    // The first list becomes the base copy, and later lists are merged with the
                    // chart entry index as column suffix.
                    var tableInfo = new TableInfo();
                    tableInfo.Datatable = PointPairListToDataTable(list, filterType, ref hiDataChartFlags, ref serializableObjects);
                    tableInfo.Channelheader = channelHeader;
                    if (count == 0 || mergeTable.Columns.Count == 0)
                    {
                        mergeTable = CopyFirstTable(tableInfo);
                    }
                    else
                        MergeTable(tableInfo, filecount, hiDataChartFlags.isSaveChartAsPackage);
                    count++;
                }
                if (IsOutOfMemoryException)
                    break;
            }

            if (mergeTable.Columns.Count == 0)
            {
                return mergeTable;
            }

            // During a scroll event the merged table is returned without any date filtering.
            if (hiDataChartFlags.isScrollEvent)
            {
                return mergeTable;
            }
            var dview = mergeTable.DefaultView;
            var isSaveAsCsvPackage = false;
            var traceId = 0;
            for (int filecount = 0; filecount < chartTraceInfo.arChartList.Count; filecount++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[filecount];
                isSaveAsCsvPackage = ArchiveFileParser.IsDaylightSavingFile(serializableObjects.dataTableTraceList.Rows[traceId][6].ToString());
                traceId += pointPairListWithHeader.pointPairList.Length;
                if (isSaveAsCsvPackage == true)
                    break;
            }

            var startDate1 = StartDate;
            var endDate1 = EndDate;

            #region "isDaylightSaving"

            // For a package, both bounds are checked, and each is moved forward one hour if it
            // lies in a daylight-saving interval.
            if (hiDataChartFlags.isOpenPackage == true)
            {
                for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                {
                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                    if (startDate1.Ticks >= dlSavingStartDate.Ticks && startDate1.Ticks <= dlSavingEndDate.Ticks)
                    {
                        startDate1 = startDate1.AddHours(1);
                        break;
                    }
                }

                for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                {
                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                    if (endDate1.Ticks >= dlSavingStartDate.Ticks && endDate1.Ticks <= dlSavingEndDate.Ticks)
                    {
                        endDate1 = endDate1.AddHours(1);
                        break;
                    }
                }
            }
            else
            {
                // Here only the end bound is shifted, by one hour, for the first interval that
                // contains it with inclusive bounds.
                for (int index = 0; index < serializableObjects.DLSavingStartTimeArray.Count; index++)
                {
                    var dlSavingStartDate = (DateTime)serializableObjects.DLSavingStartTimeArray[index];
                    var dlSavingEndDate = (DateTime)serializableObjects.DLSavingEndTimeArray[index];
                    if (endDate1.Ticks >= dlSavingStartDate.Ticks && endDate1.Ticks <= dlSavingEndDate.Ticks)
                    {
                        endDate1 = endDate1.AddHours(1);
                        break;
                    }
                }
            }

            #endregion

            // Both bounds are formatted with the sample-rate type set while the lists were
            // converted, then used as inclusive limits on DateTime1. The filtered copy replaces
            // mergeTable.
            var startDate = Utility.DateTimeToSystemDateFormat(startDate1, _sampleRateType);
            var endDate = Utility.DateTimeToSystemDateFormat(endDate1, _sampleRateType);
            var rowFilter = "DateTime1 >= '" + startDate + "' and DateTime1 <='" + endDate + "'";
            dview.RowFilter = rowFilter;
            var ChartData = dview.ToTable();
            mergeTable = ChartData.Copy();
            return mergeTable;
        }

        /// <summary>
        ///  This method is used for getting ChartData For specific Date range and tabular Data all
        /// </summary>
        /// <param name="startDate">selected start date</param>
        /// <param name="endDate">selected end date</param>
        /// <param name="slowestSampleRate">slowest sample rate for all channel</param>
        public DataTable GetDataForSpecificDateRangeAndTabularDataAll(ref HiDataChartFlags hiDataChartFlag, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObject, ref DateTime startDate, ref DateTime endDate, double slowestSampleRate)
        {
            // For an open package the serialized table is filtered to the requested range, and the
            // serialized header lists are taken over.
            if (hiDataChartFlag.isOpenPackage == true)
            {
                var dview = serializableObject.dataTable.DefaultView;
                var startDate1 = startDate;
                var endDate1 = endDate;
                var filter = "DateTime1 >= '" + startDate1 + "' and DateTime1 <='" + endDate1 + "'";
                dview.RowFilter = filter;
                mergeTable = dview.ToTable();
                _fileHeaderCollection = serializableObject.fileHeaderCollection;
                _channelHeaderCollection = serializableObject.channelHeaderCollection;
                return mergeTable;
            }

            // Walks each entry's files like GetData, with three differences: the file list is
            // sorted first, parsed tables get an ascending DateTime1 sort on their default view,
            // and digital files saved as a package are parsed with the given slowestSampleRate.
            var binaryAnalogFileParser = new BinaryAnalogFileParser();
            var binaryDigitalFileParser = new BinaryDigitalFileParser();
            var channelList = new ArrayList();
            var channelHeader = new ChannelHeader();
            var sampleRate = 0;
            var lastTraceId = 0;
            var mergeTablePoppulated = false;

            // isSinglePRIDERIXFile is not cleared here, so a value from an earlier call carries
            // into parsing.
            IsOutOfMemoryException = false;
            for (int filecount = 0; filecount < chartTraceInfo.arChartList.Count; filecount++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[filecount];
                var tabularListArray = (ArrayList)serializableObject.dataTableTraceList.Rows[lastTraceId][16];
                var tableinfo = new TableInfo();
                var filewalk = false;

                // Utility.SortChannelFiles reorders the list before the walk, so each file's
                // next-file start time comes from its neighbour in that order.
                tabularListArray = Utility.SortChannelFiles(tabularListArray);  

                for (int i = 0; i < tabularListArray.Count; i++)
                {
                    var filePath = tabularListArray[i].ToString();
                    var fileType = FileTypeChecker.CheckFileType(filePath);
                    ArchiveFileParser fileParser = new ArchiveFileParser();
                    var fileHeaderManager = new FileHeaderManager(filePath);
                    if (startDate > fileHeaderManager.RecordEndDate || endDate < new DateTime(fileHeaderManager.RecordStartDate))
                    {
                        fileHeaderManager.CloseFiles();
                        continue;
                    }
                    if (chartTraceInfo.arChartList.Count == 1)
                    {
                        // Here the single-PRIDERIX flag depends only on the chart having one trace,
                        // whatever the number of files.
                        if (fileHeaderManager.IsPRIDERIXFile)
                        {
                            hiDataChartFlag.isSinglePRIDERIXFile = true;
                        }
                    }
                    fileHeaderManager.CloseFiles();

                    var filterType = fileParser.GetFilterType(filePath, 0);

                    var nextfilePath = DateTime.MinValue;
                    bool isDaylightSavingfile = false;
                    if (tabularListArray.Count > (i + 1))
                    {
                        var NextfilePath = tabularListArray[i + 1].ToString();
                        var nextfileHeaderManager = new FileHeaderManager(NextfilePath);

                        if (nextfileHeaderManager.FileType != ArchivedFileTypes.CsvChannelDataFile)
                            isDaylightSavingfile = ArchiveFileParser.IsDaylightSavingFile(NextfilePath);

                        nextfilePath = new DateTime(nextfileHeaderManager.RecordStartDate);
                        nextfileHeaderManager.CloseFiles();
                    }
                    else
                    {
                        nextfilePath = DateTime.MinValue;
                    }

                    switch (fileType)
                    {
                        case ArchivedFileTypes.CsvChannelDataFile:
                            var csvAnalogFileParser = new CsvAnalogFileParser();
                            csvAnalogFileParser.BinaryFileContent = File.ReadAllBytes(filePath);
                            csvAnalogFileParser.NextFileStartTime = nextfilePath;
                            var parser = (CsvAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                            var table = csvAnalogFileParser.ReadCSVFileInDataTable(filePath, pointPairListWithHeader.dataFileHeader,parser.ChannelStatus, hiDataChartFlag.isOpenPackage);
                            try
                            {
                                if (table != null && table.Rows.Count > 0)
                                {
                                    // The sort is set on the same default view that the range
                                    // filter below uses, so ToTable returns the in-range rows in
                                    // ascending time.
                                    table.DefaultView.Sort = "DateTime1 ASC";
                                }
                            }
                            catch (OutOfMemoryException e)
                            {
                                IsOutOfMemoryException = true;
                                // This break leaves the file-type switch, and the flag ends the
                                // file loop right after.
                                break;
                            }
                            if (filewalk == false)
                            {
                                filewalk = true;
                                var fileHeader = pointPairListWithHeader.dataFileHeader;
                                for (int channelHeaderIndex1 = 0; channelHeaderIndex1 < fileHeader.ChannelHeaderData.Length; channelHeaderIndex1++)
                                {
                                    if (fileHeader.ChannelHeaderData[channelHeaderIndex1].ChannelSelected)
                                    {
                                        channelList.Add(fileHeader.ChannelHeaderData[channelHeaderIndex1]);
                                        filterType = fileParser.GetFilterType(filePath, channelHeaderIndex1);
                                        fileHeader.ChannelHeaderData[channelHeaderIndex1].ChannelFilterType = filterType;
                                        if (filterType == FilterType.MaxMin)
                                            channelList.Add(fileHeader.ChannelHeaderData[channelHeaderIndex1]);
                                        tableinfo.Channelheader = fileHeader.ChannelHeaderData[channelHeaderIndex1];
                                    }
                                }
                                _fileHeaderCollection.Add(fileHeader);
                            }
                            var dview = table.DefaultView;
                            var filter = "DateTime1 >= '" + startDate.ToString() + "' and DateTime1 <='" + endDate.ToString() + "'";
                            dview.RowFilter = filter;
                            table = dview.ToTable();

                            sampleRate = 1000;
                            if (tableinfo.Datatable == null)
                            {
                                tableinfo.Datatable = new DataTable();
                            }
                            try
                            {
                                tableinfo.Datatable.Merge(table);
                            }
                            catch (OutOfMemoryException ex)
                            {
                                IsOutOfMemoryException = true;
                            }
                            break;

                        case ArchivedFileTypes.BinaryChannelDataFile:
                        case ArchivedFileTypes.BinaryBatchDataFile:
                            var chType = ArchiveFileParser.GetChannelType(filePath);
                            var datatable = new DataTable();
                            var fileheader = new DataFileHeader();

                            switch (filterType)
                            {
                                case FilterType.Average:
                                case FilterType.MinOnly:
                                case FilterType.Instant:
                                case FilterType.MaxOnly:
                                    if (chType == ChannelType.Analog)
                                    {
                                        try
                                        {
                                            binaryAnalogFileParser.NextFileStartTime = nextfilePath;
                                            datatable = binaryAnalogFileParser.ParseFileToDataTable(filePath, out fileheader, hiDataChartFlag.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlag.isSinglePRIDERIXFile);
                                            if (datatable != null && datatable.Rows.Count > 0)
                                            {
                                                datatable.DefaultView.Sort = "DateTime1 ASC";
                                            }
                                        }
                                        catch (OutOfMemoryException e)
                                        {
                                            IsOutOfMemoryException = true;
                                            // These breaks leave only the filter-type switch, so
                                            // the filter-and-merge step below still runs before
                                            // the flag is checked after the outer switch.
                                            break;
                                        }
                                    }
                                    else if (chType == ChannelType.Digital)
                                    {
                                        try
                                        {
                                            binaryDigitalFileParser.NextFileStartTime = nextfilePath;
                                            if (!hiDataChartFlag.isSaveChartAsPackage)
                                            {
                                                datatable = binaryDigitalFileParser.ParseFileToDataTable(filePath, out fileheader, hiDataChartFlag.isSaveChartAsPackage, isDaylightSavingfile, hiDataChartFlag.isSinglePRIDERIXFile);
                                            }
                                            else
                                            {
                                                // When saving as a package, digital files go through
                                                // the specific-date-range parser, which also
                                                // receives the caller's slowestSampleRate.
                                                datatable = binaryDigitalFileParser.ParseFileToDataTableForSpecificDateRange(filePath, out fileheader, slowestSampleRate, hiDataChartFlag.isSaveChartAsPackage, isDaylightSavingfile,hiDataChartFlag.isSinglePRIDERIXFile);
                                            }
                                            if (datatable != null && datatable.Rows.Count > 0)
                                            {
                                                datatable.DefaultView.Sort = "DateTime1 ASC";
                                            }
                                        }
                                        catch (OutOfMemoryException e)
                                        {
                                            IsOutOfMemoryException = true;
                                            break;
                                        }
                                    }
                                    if (!filewalk)
                                    {
                                        filewalk = true;
                                        fileheader.ChannelHeaderData[0].ChannelSelected = true; //made true to fill all file header coll
                                        _fileHeaderCollection.Add(fileheader);
                                        channelHeader = fileheader.ChannelHeaderData[0];
                                        channelHeader.ChannelFilterType = filterType;
                                        channelList.Add(channelHeader);
                                    }
                                    break;

                                case FilterType.MaxMin:
                                    try
                                    {
                                        binaryAnalogFileParser.NextFileStartTime = nextfilePath;
                                        datatable = binaryAnalogFileParser.ParseMaxMinDataToDataTable(filePath, out fileheader, hiDataChartFlag.isSaveChartAsPackage, isDaylightSavingfile,hiDataChartFlag.isSinglePRIDERIXFile);
                                        if (datatable != null && datatable.Rows.Count > 0)
                                        {
                                            datatable.DefaultView.Sort = "DateTime1 ASC";
                                        }
                                    }
                                    catch (OutOfMemoryException e)
                                    {
                                        IsOutOfMemoryException = true;
                                        break;
                                    }
                                    if (!filewalk)
                                    {
                                        filewalk = true;
                                        fileheader.ChannelHeaderData[0].ChannelSelected = true; //made true to fill all file header coll
                                        _fileHeaderCollection.Add(fileheader);
                                        _fileHeaderCollection.Add(fileheader);
                                        channelHeader = fileheader.ChannelHeaderData[0];
                                        channelList.Add(channelHeader);
                                        channelList.Add(channelHeader);
                                    }
                                    break;
                            }
                            if (tableinfo.Datatable == null)
                            {
                                tableinfo.Datatable = new DataTable();
                            }
                            try
                            {
                                // The view still carries the sort set after parsing, so ToTable
                                // yields the in-range rows in time order. Exceptions other than
                                // out-of-memory are ignored, and that file may then add no rows.
                                var dview1 = datatable.DefaultView;
                                var filter1 = "DateTime1 >= '" + startDate + "' and DateTime1 <='" + endDate + "'";
                                dview1.RowFilter = filter1;
                                datatable = dview1.ToTable();
                                tableinfo.Datatable.Merge(datatable);
                            }
                            catch (OutOfMemoryException ex)
                            {
                                IsOutOfMemoryException = true;
                                break;
                            }
                            catch (Exception Ex)
                            {
                                //ignore exceptions
                            }
                            tableinfo.Channelheader = channelHeader;
                            if (chType == ChannelType.Analog)
                                sampleRate = Utility.CalculateLowestSampleRateForFile(binaryAnalogFileParser, hiDataChartFlag.isOpenPackage);
                            break;
                    }

                    if (IsOutOfMemoryException)
                        break;
                }

                // The rate is applied once all of the entry's files are read, before the entry's
                // table is copied or merged.
                GetSampleRateType(sampleRate);
                lastTraceId = lastTraceId + pointPairListWithHeader.pointPairList.Length;

                if (IsOutOfMemoryException)
                    return mergeTable;

                // The first entry with a table becomes the base, and later entries are merged
                // under the entry index suffix.
                if (tableinfo.Datatable != null && mergeTablePoppulated == false)
                {
                    mergeTable = CopyFirstTable(tableinfo);
                    mergeTablePoppulated = true;
                }
                else if (mergeTablePoppulated == true)
                {
                    MergeTable(tableinfo, filecount, hiDataChartFlag.isSaveChartAsPackage);
                }
                if (IsOutOfMemoryException)
                    break;
            }
            // The local list replaces the channel collection, while file headers were appended to
            // the existing one.
            _channelHeaderCollection = channelList;
            return mergeTable;
        }

        /// <summary>
        /// Pairs one trace's table with the channel header that names its merged column and selects
        /// MaxMin handling. As a struct it is copied by value, though both fields are references.
        /// </summary>
        private struct TableInfo
        {
            public DataTable Datatable;
            public ChannelHeader Channelheader;
        }
    }
}
