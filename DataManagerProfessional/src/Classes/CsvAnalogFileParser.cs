/*
 * Reads an instrument's comma-separated log into graph point lists or a data table for chosen
 * channels; the log has a 16-line header and one timestamped data row per line after it.
 * ReadFileHeader runs first: it reads the header rows, builds the channel status map and
 * ChannelHeaderData, loads every line into CsvFileContent and sets the block size that limits how
 * many rows are read. The point-list readers find a channel's column by adding two counts taken
 * from header row 13: the channel's position with each channel counted once, and the number of
 * max/min channels before it, since each of those takes two columns. Data rows join a date column
 * and a time column into one timestamp and stop at NextFileStartTime, which sets IsOverlappedData.
 * The point-list readers store Double.MaxValue for missing or non-numeric cells.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Header rows as this class reads them: row 0 holds the instrument tag, serial number and
    /// date-format code in fields 1, 3 and 5. Row 2 field 2 is the process group, and rows from 4
    /// on hold one line per channel. Row 12 holds short tags. Row 13 names the channel over each
    /// data column, repeating the name over the second column of a max/min channel. Data rows start
    /// at row 16.
    /// </summary>
    [Serializable]
    class CsvAnalogFileParser : ArchiveFileParser
    {
        /// <summary>
        /// The first 16 lines of the file; ReadCsvFile fills it again on every reload.
        /// </summary>
        private string[] _header;
        /// <summary>
        /// Data column of each channel header line, in header order, as computed by
        /// CalculateDataColumnPos; ReadFileHeader sizes it to _channelCount.
        /// </summary>
        private int[] _channelColPos;
        /// <summary>
        /// Maps a channel key to a status. CalculateOnChannels writes "ON" for enabled channels,
        /// keyed by tag, or by name with dots turned into underscores when the tag field is empty.
        /// It writes "OFF" for disabled channels, keyed by the raw name field. The parse methods
        /// select "TRUE" entries, and some position lookups also accept "ON".
        /// </summary>
        private Dictionary<string, string> _channelStatus;
        /// <summary>
        /// Number of channel lines whose tag field is not "OFF"; it sets the length of
        /// ChannelHeaderData.
        /// </summary>
        private int _onChannels;
        /// <summary>
        /// Number of consecutive non-empty header lines from row 4 on, at most 12 (rows 4 to 15).
        /// </summary>
        private int _channelCount;

        /// <summary>
        /// Returns the live dictionary, not a copy, so the parse methods in this class see any
        /// value changes made through it.
        /// </summary>
        public Dictionary<string, string> ChannelStatus
        {
            get
            {
                return _channelStatus;
            }
        }
        /// <summary>
        /// Index of the last line in CsvFileContent (line count minus one), not a count of data
        /// rows. For a file of 1016 lines it is 1015, so the data rows are 16 to 1015.
        /// </summary>
        internal int RecordCounts;
        /// <summary>
        /// Row index a parse method started from, after it was raised to at least 16.
        /// </summary>
        internal int ReadRecords;

        /// <summary>
        /// Builds one point per data row in [startBlock, endBlock] for a single-column channel.
        /// Indices below 16 are raised to 16 so header rows are never parsed, and the loop ends
        /// past RecordCounts, so endBlock may exceed the file. A row whose timestamp fails to parse
        /// is logged and skipped. A row whose value is missing or not numeric still gets a point,
        /// with Y set to Double.MaxValue.
        /// </summary>
        internal PointPairList ParseFileToPointPair(int startBlock, int endBlock, string columnName)
        {
            PointPairList pointPairList = new PointPairList();
            // Cleared first so a flag left by an earlier read does not survive; it is set again
            // only when a row reaches NextFileStartTime.
            IsOverlappedData = false;
            try
            {
                // Field 5 of header row 0 is the file's date-format code; it is turned into
                // parsing rules shared by the date and time columns.
                string format = CsvFileContent[0].Split(',')[5];
                DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);
                int columnPos = CalculateColumnPos(columnName);
                // Example: if row 13 is Date,Time,A,A,B and A is a max/min channel, then for B the
                // data column is 3 and one max/min channel comes before it, so values are read
                // from column 4.
                columnPos = columnPos + CalculateMaxMinChannelBeforeChannel(columnName);
                if (startBlock < 16)
                    startBlock = 16;
                ReadRecords = startBlock;
                for (int i = startBlock; i <= endBlock; i++)
                {
                    if (i > RecordCounts)
                        break;
                    try
                    {
                        string[] columns = CsvFileContent[i].Split(',');
                        DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(columns[0], dtFormat);
                        DateTime valTime = Convert.ToDateTime(columns[1], dtFormat);
                        // The date comes from column 0 and the time from column 1; only whole
                        // seconds are kept.
                        DateTime valOnlyDateTime = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
                        // Rows at or after the following file's start time are not read, and
                        // IsOverlappedData tells the caller the file was cut there.
                        // DateTime.MinValue means no following file is set.
                        if (valOnlyDateTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                        {
                            IsOverlappedData = true;
                            break;
                        }
                        // XDate turns the timestamp into the double used as the point's X value.
                        double rectDate = new XDate(valOnlyDateTime.Year, valOnlyDateTime.Month, valOnlyDateTime.Day, valOnlyDateTime.Hour,
                                                    valOnlyDateTime.Minute, valOnlyDateTime.Second);
                        // A short row yields "----", which fails to parse and so becomes
                        // Double.MaxValue, like any non-numeric cell.
                        string yValue = columns.Length <= columnPos ? "----" : columns[columnPos];
                        double result;
                        bool res = Double.TryParse(yValue, NumberStyles.Any, _cultureInfo, out result);
                        pointPairList.Add(rectDate, res ? result : Double.MaxValue, false);
                    }
                    catch (FormatException e)
                    {
                        WriteToLog(e.StackTrace + " : " + e.Message);
                    }
                }
            }
            catch (FormatException e)
            {
                WriteToLog(e.StackTrace + " : " + e.Message);
            }
            return pointPairList;
        }
        /// <summary>
        /// Same row walk as ParseFileToPointPair, but for a channel logged with a max/min filter:
        /// each row gives two points at the same X, from the channel's column and the column after
        /// it. endBlock is lowered to RecordCounts up front. The date-format lookup sits outside
        /// the try, so a bad header row 0 throws to the caller. A DataException is shown in a
        /// message box, and a FormatException is logged.
        /// </summary>
        internal PointPairList ParseFileToPointPairMaxMin(int startBlock, int endBlock, string columnName)
        {
            PointPairList pointPairList = new PointPairList();
            // en-GB numbers use '.' as the decimal separator, the same rules as _cultureInfo in
            // the other parse methods.
            CultureInfo usCulture = CultureInfo.CreateSpecificCulture("en-GB");

            string format = CsvFileContent[0].Split(',')[5];
            DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);

            IsOverlappedData = false;
            try
            {
                int columnPos = CalculateColumnPos(columnName);
                columnPos = columnPos + CalculateMaxMinChannelBeforeChannel(columnName);
                if (startBlock < 16)
                    startBlock = 16;
                if (endBlock > RecordCounts)
                    endBlock = RecordCounts;
                ReadRecords = startBlock;
                for (int i = startBlock; i <= endBlock; i++)
                {
                    try
                    {
                        string[] columns = CsvFileContent[i].Split(',');
                        DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(columns[0], dtFormat);
                        DateTime valTime = Convert.ToDateTime(columns[1], dtFormat);
                        DateTime valOnlyDateTime = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
                        if (valOnlyDateTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                        {
                            IsOverlappedData = true;
                            break;
                        }
                        double rectDate = new XDate(valOnlyDateTime.Year, valOnlyDateTime.Month, valOnlyDateTime.Day, valOnlyDateTime.Hour,
                                                    valOnlyDateTime.Minute, valOnlyDateTime.Second);
                        string yValue = columns.Length <= columnPos ? "----" : columns[columnPos];
                        double result1;
                        bool res1 = Double.TryParse(yValue, NumberStyles.Any, usCulture, out result1);
                        pointPairList.Add(rectDate, res1 ? result1 : Double.MaxValue, false);

                        // The first point of each pair comes from columnPos and the second from
                        // columnPos + 1, so consumers receive them as consecutive points with
                        // equal X.
                        yValue = columns.Length <= columnPos + 1 ? "----" : columns[columnPos + 1];
                        double result2;
                        bool res2 = Double.TryParse(yValue, NumberStyles.Any, usCulture, out result2);
                        pointPairList.Add(rectDate, res2 ? result2 : Double.MaxValue, false);
                        if (i >= RecordCounts)
                            break;
                    }
                    catch (FormatException e)
                    {
                        WriteToLog(e.StackTrace + " : " + e.Message);
                    }
                }
            }
            catch (System.Data.DataException e)
            {
                Utility.ErrorMessageBox(e.Message);
            }
            catch (FormatException e)
            {
                WriteToLog(e.StackTrace + " : " + e.Message);
            }
            return pointPairList;
        }

        /// <summary>
        /// Loads the header and channel setup, then the whole file. The order matters: the channel
        /// count is needed to create _channelStatus and _channelColPos before CalculateOnChannels
        /// fills them, and the on-channel count sizes ChannelHeaderData. IO and index errors show a
        /// localized error box, and format errors are logged; in each of these cases the header
        /// stays partly filled.
        /// </summary>
        internal override void ReadFileHeader(String fileName)
        {

            try {
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                var reader = new StreamReader(fs, Encoding.Default);
                // Rows 0 to 15 form the header; for a file with fewer lines, ReadLine returns null
                // for the rows past the end.
                _header = new string[16];
                for (int i = 0; i < 16; i++)
                    _header[i] = reader.ReadLine();
                fileHeader.InstrumentTag = _header[0].Split(',')[1];
                fileHeader.InstrumentSerialNumber = _header[0].Split(',')[3];
                var dateFormat = _header[0].Split(',')[5];
                // Codes "0" to "3" select a date layout; any other value falls back to the layout
                // for "0".
                switch (dateFormat)
                {
                    case "0":
                        fileHeader.DateFormatType = DateFormatType.ddMMyyHHmmss;
                        break;
                    case "1":
                        fileHeader.DateFormatType = DateFormatType.MMddyyHHmmss;
                        break;
                    case "2":
                        fileHeader.DateFormatType = DateFormatType.ddMMMyyHHmmss;
                        break;
                    case "3":
                        fileHeader.DateFormatType = DateFormatType.yyyyMMddHHmmss;
                        break;
                    default:
                        fileHeader.DateFormatType = DateFormatType.ddMMyyHHmmss;
                        break;
                }
                fileHeader.ProcessGroupName = _header[2].Split(',')[2];
                fileHeader.IsDaylightSavingFile = IsDaylightSavingFile(fileName);
                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
                // CalculateOnChannels writes into both collections, so both are created before it
                // runs.
                _channelCount = GetChannelCount();
                _channelStatus = new Dictionary<string, string>(_channelCount);
                _channelColPos = new int[_channelCount];
                _onChannels = CalculateOnChannels(_channelCount);
                ReadFileHeaderChannelDetail(_onChannels, _channelCount, fileName);
                reader.Close();
                fs.Close();
                // Both the raw bytes and the text lines are kept; ReadCsvFile also replaces
                // _header with the same first 16 lines.
                BinaryFileContent = File.ReadAllBytes(fileName);
                ReadCsvFile(fileName);
                fileHeader.SignatureInfo = SecurityManager.VerifyDigitalSignature(fileName);
                // MaximumBlocksRead is how many 240-record blocks fit in the configured record
                // limit, using integer division. For example, a limit of 10000 gives 41 blocks, so
                // the fill methods read at most the newest 9840 records.
                MaxSamples = 240;
                MaximumBlocksRead = GlobalData.globalSettings.MaximumRecordsRead / MaxSamples;
            }
            catch (IOException)
            {
                String error = LanguageStringManager.GetNlsString("error_reading_file_header_information");
                Utility.ErrorMessageBox(error);
            }
            catch (IndexOutOfRangeException)
            {
                String error = LanguageStringManager.GetNlsString("error_reading_file_header_information");
                Utility.ErrorMessageBox(error);
            }
            catch (FormatException e)
            {
                WriteToLog(e.StackTrace + " : " + e.Message);
            }
        }

        /// <summary>
        /// Builds ChannelHeaderData from the channel lines starting at row 4, skipping lines whose
        /// tag field is "OFF". It stops after totalChannels lines or once onChannelCount entries
        /// are filled. index counts only the kept channels, so it is the entry's position among on
        /// channels; it drives both GetMaxMinCount and the short-tag lookup.
        /// </summary>
        private void ReadFileHeaderChannelDetail(int onChannelCount, int totalChannels, string fileName)
        {
            int index = 0;
            fileHeader.ChannelHeaderData = new ChannelHeader[onChannelCount];
            // In row 12, two leading fields come before the first channel's short tag, and each
            // max/min channel takes one extra field.
            string[] shortTagHeaderString = _header[12].Split(',');
            for (int i = 4; (i < 4 + totalChannels && index < onChannelCount); i++)
            {
                if (_header[i].Split(',')[1] == "OFF")
                    continue;
                // A channel is digital when field 5 is exactly " 0=" and field 7 exactly " 1=",
                // leading space included; anything else is treated as analog.
                if (_header[i].Split(',')[5] == " 0=" && _header[i].Split(',')[7] == " 1=")
                    fileHeader.ChannelHeaderData[index].ChannelType = ChannelType.Digital;
                else
                    fileHeader.ChannelHeaderData[index].ChannelType = ChannelType.Analog;
                if (fileHeader.ChannelHeaderData[index].ChannelType == ChannelType.Analog)
                {
                    fileHeader.ChannelHeaderData[index].ChannelName = _header[i].Split(',')[0];
                    fileHeader.ChannelHeaderData[index].ChannelName = fileHeader.ChannelHeaderData[index].ChannelName.Replace('.', '_');
                    // An empty tag field falls back to the channel name with dots replaced, the
                    // same key rule used for _channelStatus.
                    string ctag = _header[i].Split(',')[1];
                    if (string.IsNullOrEmpty(ctag))
                        ctag = fileHeader.ChannelHeaderData[index].ChannelName;
                    fileHeader.ChannelHeaderData[index].Tag = ctag;
                    // Counts only earlier entries marked max/min. This works because each entry's
                    // filter type is set just below, before the next entry is read.
                    int maxMinCounter = GetMaxMinCount(fileHeader, index);
                    fileHeader.ChannelHeaderData[index].ChannelFilterType = GetFilterType(fileName, index);
                    // Example: with A (max/min) at index 0 and B at index 1, B takes its short tag
                    // from field 1 + 2 + 1 = 4.
                    fileHeader.ChannelHeaderData[index].ShortTag = shortTagHeaderString[index + 2 + maxMinCounter];

                    CultureInfo usCulture = CultureInfo.CreateSpecificCulture("en-GB");
                    string val1 = _header[i].Split(',')[6];
                    string val2 = _header[i].Split(',')[8];
                    // The range limits are parsed with en-GB rules ('.' as the decimal separator)
                    // whatever the user's culture is. A non-numeric limit throws a
                    // FormatException, which ReadFileHeader logs.
                    fileHeader.ChannelHeaderData[index].EngRangeLow = float.Parse(val1, usCulture);                                        
                    fileHeader.ChannelHeaderData[index].EngRangeHigh = float.Parse(val2, usCulture);
                    // Decimal places come from field 4 and are parsed with the current culture.
                    fileHeader.ChannelHeaderData[index].EngRangeDps = Int16.Parse(_header[i].Split(',')[4]);

                    var unit = _header[i].Split(',')[9];
                    if (unit.Length > 0)
                    {
                        var charat0 = (int)unit.Substring(0, 1).ToCharArray()[0];
                        if (charat0 == 65533)
                        {
                            var degreeCelsius = '\u00b0';
                            unit = degreeCelsius.ToString() + unit.Substring(1, unit.Length - 1);
                        }
                    }
                    fileHeader.ChannelHeaderData[index].Unit = unit;
                    index++;
                }
                else
                {   
                    fileHeader.ChannelHeaderData[index].ChannelName = _header[i].Split(',')[0];
                    fileHeader.ChannelHeaderData[index].ChannelName = fileHeader.ChannelHeaderData[index].ChannelName.Replace('.', '_');
                    string ctag = _header[i].Split(',')[1];
                    if (string.IsNullOrEmpty(ctag))
                        ctag = fileHeader.ChannelHeaderData[index].ChannelName;
                    fileHeader.ChannelHeaderData[index].Tag = ctag;
                    int maxMinCounter = GetMaxMinCount(fileHeader, index);
                    fileHeader.ChannelHeaderData[index].ChannelFilterType = GetFilterType(fileName, index);
                    fileHeader.ChannelHeaderData[index].ShortTag = shortTagHeaderString[index + 2 + maxMinCounter];
                    // Digital channels get a fixed display range of -2 to 20 instead of header
                    // limits; fields 6 and 8 hold their off and on labels.
                    fileHeader.ChannelHeaderData[index].EngRangeLow = -2;
                    fileHeader.ChannelHeaderData[index].EngRangeHigh = 20;
                    fileHeader.ChannelHeaderData[index].Unit = _header[i].Split(',')[9];
                    fileHeader.ChannelHeaderData[index].OffTag = _header[i].Split(',')[6];
                    fileHeader.ChannelHeaderData[index].OnTag = _header[i].Split(',')[8];
                    index++;
                }
            }
        }

        /// <summary>
        /// Counts the entries before index whose filter type is MaxMin, which is the number of
        /// extra columns in front of this channel. Entries at or after index are not read, so their
        /// unset values do not matter.
        /// </summary>
        static private int GetMaxMinCount(DataFileHeader fileHeader, int index)
        {
            if (index == 0)
                return 0;
            int result = 0;
            for (int i = index - 1; i >= 0; i--)
            {
                if (fileHeader.ChannelHeaderData[i].ChannelFilterType == FilterType.MaxMin)
                    result++;
            }
            return result;
        }
        /// <summary>
        /// Returns a channel's position among the entries whose status is "TRUE" or "ON", in the
        /// dictionary's enumeration order; CalculateOnChannels adds the keys in header order. An
        /// unknown tag returns the count of all such entries. Example: with A=ON, B=OFF and C=TRUE,
        /// C gives 1.
        /// </summary>
        internal int CalculatePositionInChannelHeader(String channelNodeText)
        {
            int pos = 0;
            foreach (string ctag in _channelStatus.Keys)
            {
                if (_channelStatus[ctag] == "TRUE" || _channelStatus[ctag] == "ON")
                {
                    if (ctag == channelNodeText)
                        break;
                    pos++;
                }
            }
            return pos;
        }
        /// <summary>
        /// Re-reads the file and builds one point list for each channel marked "TRUE", in
        /// dictionary order. It needs an earlier ReadFileHeader, because ReadCsvFile does not
        /// refresh _channelStatus or _channelCount. The returned header is the parser's own
        /// fileHeader, with each parsed channel's filter type written back. On an IOException the
        /// stack trace is shown, and the result is null if the failure comes before the array is
        /// created.
        /// </summary>
        internal PointPairList[] ParseFiletoPointPairArray(String fileName, out DataFileHeader csvAnalogFileHeader)
        {
            PointPairList[] pointPairList = null;
            csvAnalogFileHeader = new DataFileHeader();
            try
            {
                FileName = fileName;
                ReadCsvFile(fileName);
                csvAnalogFileHeader = fileHeader;
                int index = 0;
                int channelCount = 0;
                // This first pass only sizes the result array.
                foreach (String ctag in _channelStatus.Keys)
                {
                    if (_channelStatus[ctag] == "TRUE")
                        channelCount++;
                }
                pointPairList = new PointPairList[channelCount];

                foreach (var ctag in ChannelStatus.Keys)
                {
                    if (_channelStatus[ctag] == "TRUE")
                    {
                        var columnPos = CalculateColumnPos(ctag);
                        channelCount--;
                        pointPairList[index] = new PointPairList();
                        // The filter is looked up by the channel's position in the channel header.
                        int headerIndex = CalculatePositionInChannelHeader(ctag);
                        FilterType ft = GetFilterType(fileName, headerIndex);// Check whether there is any filter
                        if (ft == FilterType.MaxMin)   // If Min Max Filter is present for any of channel
                        {
                            // Max/min channels get two points per row; in both branches the column
                            // is shifted by the count of earlier max/min channels.
                            int i = CalculateMaxMinChannelBeforeChannel(ctag);
                            FillPointPairlistMaxMin(pointPairList[index], columnPos + i, csvAnalogFileHeader.IsDaylightSavingFile);
                        }
                        else
                        {
                            int i = CalculateMaxMinChannelBeforeChannel(ctag);
                            FillPointPairList(pointPairList[index], columnPos + i, csvAnalogFileHeader.IsDaylightSavingFile);
                        }
                        // The filter is stored on the header entry at the same on-channel position
                        // that was used to look it up.
                        csvAnalogFileHeader.ChannelHeaderData[headerIndex].ChannelFilterType = ft;
                        index++;
                    }
                }
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.StackTrace);
            }
            return pointPairList;
        }
        /// <summary>
        /// Single-channel variant that returns a one-element array for channelTag. It walks the
        /// header entries in order, counting those with status "TRUE" or "ON", so index - 1 is the
        /// matched channel's position among them; that position is used for the filter lookup and
        /// the write-back. If no entry with that tag is "TRUE", the single element stays null.
        /// </summary>
        internal PointPairList[] ParseFiletoPointPairArray(String fileName, out DataFileHeader csvAnalogFileHeader, string channelTag)
        {
            PointPairList[] pointPairList = null;

            csvAnalogFileHeader = new DataFileHeader();
            try
            {
                FileName = fileName;
                ReadCsvFile(fileName);
                csvAnalogFileHeader = fileHeader;
                int index = 0;
                pointPairList = new PointPairList[1];

                for (int ctagindex = 0; ctagindex < csvAnalogFileHeader.ChannelHeaderData.Length; ctagindex++)
                {
                    string ctag = csvAnalogFileHeader.ChannelHeaderData[ctagindex].Tag;
                    if (_channelStatus[ctag] == "TRUE" || _channelStatus[ctag] == "ON")
                        index++;
                    if (_channelStatus[ctag] == "TRUE" && ctag == channelTag)
                    {
                        var columnPos = CalculateColumnPos(ctag);
                        pointPairList[0] = new PointPairList();
                        FilterType ft = GetFilterType(fileName, index - 1); // Check whether there is any filter
                        if (ft == FilterType.MaxMin)   // If Min Max Filter is present for any of channel
                        {
                            int i = CalculateMaxMinChannelBeforeChannel(ctag);
                            FillPointPairlistMaxMin(pointPairList[0], columnPos + i, csvAnalogFileHeader.IsDaylightSavingFile);
                        }
                        else
                        {
                            int i = CalculateMaxMinChannelBeforeChannel(ctag);
                            FillPointPairList(pointPairList[0], columnPos + i, csvAnalogFileHeader.IsDaylightSavingFile);
                        }
                        csvAnalogFileHeader.ChannelHeaderData[index - 1].ChannelFilterType = ft;
                        break;
                    }
                }
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.StackTrace);
            }

            return pointPairList;
        }


        //This function calculates the col no at which input channel exists in the file
        public int CalculateColumnPos(string colTag)
        {
            // Default when the tag is not found: column 2, the first column after date and time.
            int index = 2;
            if (GlobalData.xmlAppSetting == null)
                GlobalData.LoadAppSettingFile();
            // The row where channel lines start is read from the application settings on every
            // call; the settings file is loaded first if needed.
            XmlNode path = GlobalData.xmlAppSetting.SelectSingleNode("ApplicationSettings/FileInfo/CSVFileInfo/SM2000/ChannelDetailOffset");
            int offset = Convert.ToInt32(path.Attributes["val"].Value);

            for (int i = 0; i < _channelCount; i++)
            {
                string col1 = _header[i + offset].Split(',')[1];
                // A channel is matched by its tag field, or by its name with dots turned into
                // underscores when the tag field is empty. The raw name is then looked up in row
                // 13, where names appear unchanged.
                if (!String.IsNullOrEmpty(col1))
                {
                    if (col1 != colTag)
                        continue;
                    index = CalculateDataColumnPos(_header[i + offset].Split(',')[0]);
                    break;
                }
                else
                {
                    col1 = _header[i + offset].Split(',')[0];
                    col1 = col1.Replace('.', '_');
                    if (col1 != colTag)
                        continue;
                    index = CalculateDataColumnPos(_header[i + offset].Split(',')[0]);
                    break;
                }
            }
              return index;
        }

        //This function calculates the col no at which input channel tag exists in the file
        private int CalculateDataColumnPos(string channelTag)
        {
            // Starts at 2 and adds one each time the name in row 13 changes, stopping at the first
            // match, so a max/min channel's repeated name counts once. Example: Date,Time,A,A,B
            // gives 2 for A and 3 for B, and CalculateMaxMinDataChannelBeforeChannel supplies the
            // missing 1 for B. An unknown name returns 2 plus every change in the row.
            int returnVal = 2;
            string[] lastRow = _header[13].Split(',');
            for (int i = 2; i < lastRow.Length; i++)
            {
                if (lastRow[i] == channelTag)
                    break;
                if (lastRow[i - 1] != lastRow[i])
                    returnVal = returnVal + 1;
            }
            return returnVal;
        }

        //This function returns how many channels exists before input channel, if Max min is checked
        public int CalculateMaxMinChannelBeforeChannel(string channelTag)
        {
            // Stays 0 when the tag is not found, so the column is left unshifted.
            int colIndex = 0;

            if (GlobalData.xmlAppSetting == null)
            {
                GlobalData.LoadAppSettingFile();
            }
            XmlNode path = GlobalData.xmlAppSetting.SelectSingleNode("ApplicationSettings/FileInfo/CSVFileInfo/SM2000/ChannelDetailOffset");
            int offset = Convert.ToInt32(path.Attributes["val"].Value);

            // Uses the same tag-or-name matching as CalculateColumnPos, so both parts of a column
            // position come from the same header line.
            for (int i = 0; i < _channelCount; i++)
            {
                string col1 = _header[i + offset].Split(',')[1];
                if (!String.IsNullOrEmpty(col1))
                {
                    if (col1 != channelTag)
                        continue;
                    colIndex = CalculateMaxMinDataChannelBeforeChannel(_header[i + offset].Split(',')[0]);
                    break;
                }
                else
                {
                    col1 = _header[i + offset].Split(',')[0];
                    col1 = col1.Replace('.', '_');
                    if (col1 != channelTag)
                        continue;
                   colIndex = CalculateMaxMinDataChannelBeforeChannel(_header[i + offset].Split(',')[0]);
                    break;
                }
            }
            return colIndex;
        }

        //This function returns how many channels exists before input channel, if Max min is checked
        private int CalculateMaxMinDataChannelBeforeChannel(string channelTag)
        {
            // Counts adjacent equal names in row 13 before the first match; each such pair is one
            // extra max/min column. Example: Date,Time,A,A,B gives 0 for A and 1 for B.
            int returnVal = 0;
            string[] lastRow = _header[13].Split(',');
            for (int i = 2; i < lastRow.Length; i++)
            {
                if (lastRow[i] == channelTag)
                    break;
                else if (lastRow[i-1] == lastRow[i])
                    returnVal = returnVal + 1;
            }
            return returnVal;
        }

        //This functions calculates the ON channels in the file
        private int CalculateOnChannels(int NoofChannels)
        {
            // Walks NoofChannels channel lines from the configured offset, records each line's
            // data column and status, and returns how many lines are not "OFF". A later key
            // overwrites an earlier equal one in _channelStatus, so duplicate tags leave fewer
            // entries than channels.
            int onChaCounter = 0;
            if (GlobalData.xmlAppSetting == null)
                GlobalData.LoadAppSettingFile();
            XmlNode path = GlobalData.xmlAppSetting.SelectSingleNode("ApplicationSettings/FileInfo/CSVFileInfo/SM2000/ChannelDetailOffset");
            int offset = Convert.ToInt32(path.Attributes["val"].Value);

            for (int i = 0; i < NoofChannels; i++)
            {
                // An empty tag field also counts as an on channel; its key becomes the name with
                // dots replaced.
                if ((_header[i + offset].Split(',')[1] != "OFF") || String.IsNullOrEmpty(_header[i + offset].Split(',')[1]))
                {
                    onChaCounter++;                    
                    _channelColPos[i] = CalculateDataColumnPos(_header[i + offset].Split(',')[0]);
                    var strKey = _header[i + offset].Split(',')[1];
                    if (String.IsNullOrEmpty(strKey))
                    {
                        strKey = _header[i + offset].Split(',')[0];
                        strKey = strKey.Replace('.', '_');
                    }

                    _channelStatus[strKey] = "ON";
                }
                else
                {
                    _channelColPos[i] = CalculateDataColumnPos(_header[i + offset].Split(',')[0]);
                    // Off channels are keyed by the raw name field, without the dot replacement
                    // used for on channels.
                    _channelStatus[_header[i + offset].Split(',')[0]] = "OFF";
                }
            }
            return onChaCounter;
        }


        //This function reads a CSV file into memory
        public void ReadCsvFile(string fileName)
        {
            // Reads every line at once, and all the parse methods index into this array. A file
            // with fewer than 16 lines throws IndexOutOfRangeException in the copy below.
            CsvFileContent = File.ReadAllLines(fileName, Encoding.Default);
            _header = new string[16];
            CsvChanneldataHeaderLines = new string[16];
            for (var i = 0; i < 16; i++)
            {
                _header[i] = CsvFileContent[i];
                CsvChanneldataHeaderLines[i] = CsvFileContent[i];
            }
            // Index of the last line, which is the inclusive upper bound for the row loops.
            RecordCounts = CsvFileContent.Length - 1;            
        }

        /// <summary>
        /// Builds a table for the first channel whose status in CurrentChannelStatus is "TRUE". It
        /// has a DateTime1 column, a column named with the channel's upper-cased name, and a second
        /// "MaxMin" column when the channel's filter is MaxMin. Rows run from 16 up to but not
        /// including the last line, and stop at NextFileStartTime. Missing cells become
        /// Double.MaxValue when isOpenPackage is set, and DBNull otherwise.
        /// </summary>
        public System.Data.DataTable ReadCSVFileInDataTable(String fileName, DataFileHeader dataFileHeader,
            Dictionary<String, String> CurrentChannelStatus, bool isOpenPackage)
        {
            System.Data.DataTable returnTable = new System.Data.DataTable();
            ReadCsvFile(fileName);
            string firstRow = CsvFileContent[12];
            string[] headerCols = firstRow.Split(',');
            returnTable.Columns.Add("DateTime1", typeof(DateTime));
            int loop = 0;
            int columnIndex = 2;
            // Stops at the first "TRUE" channel, leaving loop at that channel's index in
            // ChannelHeaderData; the column search below depends on that index.
            for (int i = 2; i < headerCols.Length - 1; i++)
            {
                var ctag = dataFileHeader.ChannelHeaderData[loop].Tag;
                if (CurrentChannelStatus[ctag] == "TRUE")
                {
                    string strHeader = dataFileHeader.ChannelHeaderData[loop].ChannelName;
                    strHeader = strHeader.Replace('.', '_');
                    strHeader = strHeader.ToUpper();
                    returnTable.Columns.Add(strHeader);
                    if (dataFileHeader.ChannelHeaderData[loop].ChannelFilterType != FilterType.MaxMin)
                        break;
                    returnTable.Columns.Add(strHeader + "MaxMin");
                    break;
                }
                if (dataFileHeader.ChannelHeaderData[loop].ChannelFilterType == FilterType.MaxMin)
                    i++;
                loop++;
                if (loop >= dataFileHeader.ChannelHeaderData.Length)
                    break;
            }
            string format = CsvFileContent[0].Split(',')[5];
            DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);
            IsOverlappedData = false;
            FilterType filterType = FilterType.Instant;
            for (int index = 4; index < 10; index++)
            {
                String ctag = CsvFileContent[index].Split(',')[1];
                if (String.IsNullOrEmpty(ctag))
                {
                    ctag = CsvFileContent[index].Split(',')[0];
                    ctag = ctag.Replace('.', '_');
                }
                if (dataFileHeader.ChannelHeaderData[loop].Tag == ctag)
                {
                    filterType = GetFilterType(fileName, index - 4);
                    break;
                }
                else if (ctag != "OFF")
                {
                    filterType = GetFilterType(fileName, index - 4);
                    if (filterType == FilterType.MaxMin)
                        columnIndex++;
                }
                columnIndex++;
            }
            // Using Length - 1 as the bound leaves the last line out of the table.
            for (int i = 16; i < CsvFileContent.Length - 1; i++)
            {
                System.Data.DataRow returnTableRow = returnTable.NewRow();
                headerCols = CsvFileContent[i].Split(',');

                DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(headerCols[0], dtFormat);
                DateTime valTime = Convert.ToDateTime(headerCols[1], dtFormat);
                DateTime valOnlyDateTime = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
                if (valOnlyDateTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                {
                    IsOverlappedData = true;
                    break;
                }
                returnTableRow[0] = valOnlyDateTime;
                if (headerCols.Length <= columnIndex)
                {
                    if (isOpenPackage)
                        returnTableRow[1] = Double.MaxValue;
                    else
                        returnTableRow[1] = DBNull.Value;
                }
                else
                {
                    var yValue = headerCols[columnIndex];
                    double result;
                    bool res = Double.TryParse(yValue, NumberStyles.Any, _cultureInfo, out result);                                        
                    // A present but non-numeric value drops the whole row, not just that cell.
                    if (!res)
                        continue;
                    returnTableRow[1] = result;
                }
                if (filterType == FilterType.MaxMin)
                {
                    if (headerCols.Length <= columnIndex + 1)
                    {
                        if (isOpenPackage)
                            returnTableRow[2] = Double.MaxValue;
                        else
                            returnTableRow[2] = DBNull.Value;
                    }
                    else
                        returnTableRow[2] = headerCols[columnIndex + 1];
                }
                returnTable.Rows.Add(returnTableRow);
            }
            return returnTable;
        }

        /// <summary>
        /// Counts header lines from row 4 until the first empty or null one, at most 12; a null
        /// line appears when the file has fewer than 16 lines.
        /// </summary>
        private int GetChannelCount()
        {
            var count = 0;
            for (int i = 4; i < 16; i++)
            {
                if (String.IsNullOrEmpty(_header[i]))
                    break;
                count++;
            }
            return count;
        }
    
    
        /*this function fills the pointpairlist data passed to it, commonly used by various public functions*/
        public void FillPointPairList(PointPairList pointPairList, int columnIndex, bool isDaylightSaving)
        {
            CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is switched to en-GB for the loop and restored at the end.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            string format = CsvFileContent[0].Split(',')[5];
            DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);
            IsOverlappedData = false;
            RecordCounts = (CsvFileContent.Length - 1);
            // Only the newest records are read: the start is the last index minus
            // MaximumBlocksRead * MaxSamples, raised to at least 16. Example: 10000 lines give
            // RecordCounts 9999, and with 41 blocks of 240 the start is 9999 - 9840 = 159.
            int startBlock = RecordCounts - (MaximumBlocksRead * MaxSamples);
            if (startBlock < 16)
                startBlock = 16;
            ReadRecords = startBlock;
            // The bound is inclusive, so the last line is read here, unlike in
            // ReadCSVFileInDataTable.
            for (var i = startBlock; i <= RecordCounts; i++)
            {
                if (i >= CsvFileContent.Length)
                    break;
                try
                {
                    string[] columns = CsvFileContent[i].Split(',');
                    DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(columns[0], dtFormat);
                    DateTime valTime = Convert.ToDateTime(columns[1], dtFormat);
                    DateTime valOnlyDateTime = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
                    if (valOnlyDateTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                    {
                        IsOverlappedData = true;
                        break;
                    }
                    double rectDate = new XDate(valOnlyDateTime.Year, valOnlyDateTime.Month, valOnlyDateTime.Day, valOnlyDateTime.Hour,
                                                    valOnlyDateTime.Minute, valOnlyDateTime.Second);
                    string yValue = columns.Length <= columnIndex ? "----" : columns[columnIndex];
                    double result;
                    bool res = Double.TryParse(yValue, NumberStyles.Any, _cultureInfo, out result);                    
                    // isDaylightSaving is passed as the third Add argument on every point.
                    pointPairList.Add(rectDate, res ? result : Double.MaxValue,isDaylightSaving);
                }
                catch (FormatException e)
                {
                    WriteToLog(e.StackTrace + " : " + e.Message);
                }
            }
            RecordCounts = (CsvFileContent.Length - 1);
            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;
        }

        /// <summary>
        /// Max/min counterpart of FillPointPairList. It uses the same newest-records window and
        /// overlap stop, but adds two points per row, from columnIndex and columnIndex + 1, and
        /// leaves the thread culture unchanged. A DataException opens a detailed message dialog,
        /// and the loop goes on with the next row.
        /// </summary>
        public void FillPointPairlistMaxMin(PointPairList pointPairList, int columnIndex, bool isDaylightSavingFile)
        {
            string format = CsvFileContent[0].Split(',')[5];
            DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);
            IsOverlappedData = false;
            RecordCounts = (CsvFileContent.Length - 1);
            int startBlock = RecordCounts - (MaximumBlocksRead * MaxSamples);
            if (startBlock < 16)
                startBlock = 16;
            ReadRecords = startBlock;
            for (var i = startBlock; i <= RecordCounts; i++)
            {
                if (i >= CsvFileContent.Length)
                    break;
                try
                {
                    string[] columns = CsvFileContent[i].Split(',');
                    DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(columns[0], dtFormat);
                    DateTime valTime = Convert.ToDateTime(columns[1], dtFormat);
                    DateTime valOnlyDateTime = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
                    if (valOnlyDateTime >= NextFileStartTime && NextFileStartTime != DateTime.MinValue)
                    {
                        IsOverlappedData = true;
                        break;
                    }
                    double rectDate = new XDate(valOnlyDateTime.Year, valOnlyDateTime.Month, valOnlyDateTime.Day,
                                                valOnlyDateTime.Hour, valOnlyDateTime.Minute, valOnlyDateTime.Second);
                    string yValue = columns.Length <= columnIndex ? "----" : columns[columnIndex];
                    double result;
                    bool res = Double.TryParse(yValue, NumberStyles.Any, _cultureInfo, out result);                    
                    pointPairList.Add(rectDate, res ? result : Double.MaxValue, isDaylightSavingFile);

                    yValue = columns.Length <= columnIndex + 1 ? "----" : columns[columnIndex + 1];
                    double result1;
                    bool res1 = Double.TryParse(yValue, NumberStyles.Any, _cultureInfo, out result1);                    
                    pointPairList.Add(rectDate, res1 ? result1 : Double.MaxValue, isDaylightSavingFile);
                }
                catch (FormatException e)
                {
                    WriteToLog(e.StackTrace + " : " + e.Message);
                }
                catch (System.Data.DataException e)
                {
                    var messageBoxDetailed = new UI.MessageBoxDialog { Message = e.Message, DetailedMessage = e.StackTrace, Text = LanguageStringManager.GetNlsString("error") };
                    messageBoxDetailed.ShowDialog();
                }
            }
            RecordCounts = (CsvFileContent.Length - 1);
        }
    
			
        /*this function searches for supplied date into the file contents and returns the block/row number of data found*/
        internal int GetBlockNumberForDate(System.DateTime expDate)
        {
            // Finds the row for a date by scanning backward from the last line. It returns the
            // first row whose timestamp is not after expDate, as long as expDate lies between the
            // times of row 16 and the last line. If expDate is outside that range, or the scan
            // reaches row 16 without a match, it returns 0. Example: rows 16 to 21 at 10:00 to
            // 10:05 with expDate 10:03:30 return row 19.
            int rowCount = 0;
            if (CsvFileContent.Length == 0) { return 0; }
            bool found = false;
            try
            {
                string format = CsvFileContent[0].Split(',')[5];
                DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);

                string[] RowColumns = CsvFileContent[CsvFileContent.Length - 1].Split(',');
                DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(RowColumns[0], dtFormat);
                DateTime valTime = Convert.ToDateTime(RowColumns[1], dtFormat);
                // The end bound keeps the time column's milliseconds, while row times are compared
                // in whole seconds.
                DateTime comparingDateEnd = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second, valTime.Millisecond);

                RowColumns = CsvFileContent[16].Split(',');
                valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(RowColumns[0], dtFormat);
                valTime = Convert.ToDateTime(RowColumns[1], dtFormat);
                DateTime comparingDateStart = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second, valTime.Millisecond);

                for (rowCount = (CsvFileContent.Length - 1); rowCount >= 0; rowCount--)
                {
                    try
                    {
                        string[] RowChannels = CsvFileContent[rowCount].Split(',');
                        valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(RowChannels[0], dtFormat);
                        valTime = Convert.ToDateTime(RowChannels[1], dtFormat);
                        DateTime actualDate = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
                        // The range check runs before the row-16 stop, so row 16 itself can still
                        // match.
                        if (expDate >= comparingDateStart && expDate <= comparingDateEnd && expDate >= actualDate)
                        {
                            found = true;
                            break;
                        }
                        if (rowCount <= 16)
                        {
                            found = false;
                            break;
                        }
                    }
                    catch (System.FormatException ex)
                    {
                        // A row that fails to parse is logged, and the scan moves on to the
                        // previous row.
                        WriteToLog(ex.StackTrace + " : " + ex.Message);
                    }
                }
                if (found == false)
                    rowCount = 0;
            }
            catch (System.FormatException ex)
            {
                WriteToLog(ex.StackTrace + " : " + ex.Message);
            }
            catch (IndexOutOfRangeException ex)
            {
                // A short row met during the scan also lands here, so the returned value is that
                // row's index, not 0. A file of 16 or fewer lines lands here before the scan
                // starts and returns 0.
                var messageBoxDetailed = new UI.MessageBoxDialog { Message = ex.Message, DetailedMessage = ex.StackTrace, Text = LanguageStringManager.GetNlsString("error") };
                messageBoxDetailed.ShowDialog();
            }
            return rowCount;
        }

        /*Function returns date time of record present at rowcount collection, used by block viewer dialog*/
        internal DateTime GetBlockDateRange(int rowCount)
        {
            // Returns the timestamp of one row from its date and time columns, with milliseconds
            // dropped; rowCount must be a valid line index, since nothing checks it.
            string format = CsvFileContent[0].Split(',')[5];
            DateTimeFormatInfo dtFormat = Utility.GetDateFormatInfo(format);
            string[] RowChannels = CsvFileContent[rowCount].Split(',');
            DateTime valDt = DataManagerPro_Utility.CultureSupport.ParseDateTimeIrrespectiveToCulture(RowChannels[0], dtFormat);
            DateTime valTime = Convert.ToDateTime(RowChannels[1], dtFormat);
            DateTime valOnlyDateTime = new DateTime(valDt.Year, valDt.Month, valDt.Day, valTime.Hour, valTime.Minute, valTime.Second);
            return valOnlyDateTime;
        }
        /// <summary>
        /// Shared en-GB culture for numeric cells, with '.' as the decimal separator; with
        /// NumberStyles.Any, signs, exponents and currency symbols are also accepted.
        /// </summary>
        private readonly CultureInfo _cultureInfo = CultureInfo.CreateSpecificCulture("en-GB");
    }

}
