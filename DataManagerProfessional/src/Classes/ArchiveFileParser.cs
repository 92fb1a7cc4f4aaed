/*
 * Reads the headers of recorder archive files into a DataFileHeader. It handles binary channel and
 * batch data, CSV channel data, and plain and encrypted CSV log files. For binary files,
 * ReadFileHeader loads the whole file into memory. It takes byte 1 as the schema number and pulls
 * byte offsets for that schema from GlobalData.binaryFileStructureDataTable through
 * ReadOffsetDetails. It then reads the tag, serial number, process group, corrupted-block list and
 * record start time. Static helpers open a file only to read its first bytes: byte 0 is the
 * channel type and byte 1 the schema. The two virtual parse methods return empty results at this
 * level.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;
using LogManager;
using System.Data;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Per-file parsing state: ReadFileHeader overwrites the byte content, offsets and header
    /// fields, so one instance describes only the most recently read file.
    /// </summary>
    [Serializable]
    public class ArchiveFileParser
    {
        /// <summary>
        /// ReadFileHeader writes into this header member by member and never resets it first, so
        /// members that a given file type does not set keep values from an earlier file.
        /// </summary>
        internal DataFileHeader fileHeader;
        internal string[] CsvFileContent;
        /// <summary>
        /// The whole binary file as loaded by ReadFileHeader. Byte 0 is the channel type, where 0
        /// means analog, and byte 1 is the schema number used for every structure-table lookup.
        /// </summary>
        private byte[] _binaryFileContent;
        private string _fileName;
        /// <summary>
        /// Byte offsets and byte lengths inside a binary file, copied from the structure-table row
        /// for the file's schema by ReadOffsetDetails. Each length is a byte count, so a length of
        /// 32 decodes as 16 UTF-16 characters.
        /// </summary>
        private int _offsetSerialNumber;
        private int _sizeSerialNumber;
        private int _offsetChannelTag;
        private int _sizeChannelTag;
        private int _offsetShortChannelTag;
        private int _sizeShortChannelTag;
        private int _offsetUnits;
        private int _sizeUnits;
        private int _offsetProcessGroup;
        private int _sizeProcessGroup;
        private int _offsetSampleRate;
        private int _offsetStartDate;
        private int _offsetBlockSize;
        /// <summary>
        /// Given the same value as _offsetBlockSize (table column 10), which FileStatusCode also
        /// uses as the length of one data block.
        /// </summary>
        private int _blockSize;
        private int _offsetEngRangeHigh;
        private int _offsetEngRangeLow;
        private int _offsetEngRangeDPs;
        private int _offsetOffTag;
        private int _sizeOffTag;
        private int _offsetOnTag;
        private int _sizeOnTag;
        private int _fileSchema;
        private int _headerSize;
        private int _sampleSize;
        private int _offsetSamplesInFirstBlock;
        private int _offsetFirstSampleStart;
        private int _offsetFirstBlockStartTime;
        /// <summary>
        /// Divisor for _maximumBlocksRead; it comes from table column 26.
        /// </summary>
        private int _maxSamples;
        private int _maximumBlocksRead;
        private int _offsetBlockStatus;
        private int _offsetFilterType;
        private int _offsetTraceColor;
        /// <summary>
        /// Set only by ExtractInstrumentTag or ExtractInstrumentTagPRIDERIX, and read by
        /// FileStatusCode to decide whether block checking applies at all.
        /// </summary>
        private ArchivedFileTypes _fileType;
        /// <summary>
        /// Starts at DateTime.MinValue; nothing in this class changes it apart from the property
        /// setter.
        /// </summary>
        private DateTime _nextFileStartTime = DateTime.MinValue;

        /// <summary>
        /// Header lines of CSV and log files. ReadFileHeader fills it with every line of a log
        /// file, and GetFilterType fills it with the first 16 lines of a CSV data file only when it
        /// is still null, so lines from an earlier file are reused.
        /// </summary>
        internal string[] CsvChanneldataHeaderLines;
        /// <summary>
        /// Exposed only through its property; every offset lookup in this class queries
        /// GlobalData.binaryFileStructureDataTable instead.
        /// </summary>
        private DataTable _binaryFileStructureDataTable;

        private bool _isLogScale = false;
        private bool _isOverlappedData;

        /// <summary>
        /// Only ReadOffsetDetails assigns this, and only for schema 8, so for other schemas it
        /// keeps whatever was set before.
        /// </summary>
        public int OffsetTraceColor
        {
            get { return _offsetTraceColor; }
            set { _offsetTraceColor = value; }
        }

        public bool IsLogScale
        {
            get { return _isLogScale; }
            set { _isLogScale = value; }
        }
        public int OffsetFilterType
        {
            get { return _offsetFilterType; }
            set { _offsetFilterType = value; }
        }
        public int OffsetBlockStatus
        {
            get { return _offsetBlockStatus; }
            set { _offsetBlockStatus = value; }
        }
        public int MaxSamples
        {
            get { return _maxSamples; }
            set { _maxSamples = value; }
        }
        /// <summary>
        /// ReadOffsetDetails recomputes this from the global setting, so a value set here lasts
        /// only until the next binary header is read.
        /// </summary>
        public int MaximumBlocksRead
        {
            get
            {
                return _maximumBlocksRead;
            }
            set
            {
                _maximumBlocksRead = value;
            }
        }
        public int OffsetFirstBlockStartTime
        {
            get { return _offsetFirstBlockStartTime; }
            set { _offsetFirstBlockStartTime = value; }
        }
        public DataTable BinaryFileStructureDataTable
        {
            get { return _binaryFileStructureDataTable; }
            set { _binaryFileStructureDataTable = value; }
        }
        public int BlockSize
        {
            get
            {
                return _blockSize;
            }

            set
            {
                _blockSize = value;
            }
        }

        public int HeaderSize
        {
            get
            {
                return _headerSize;
            }

            set
            {
                _headerSize = value;
            }
        }

        public int SampleSize
        {
            get
            {
                return _sampleSize;
            }

            set
            {
                _sampleSize = value;
            }
        }

        public int OffsetFirstSampleStart
        {
            get
            {
                return _offsetFirstSampleStart;
            }

            set
            {
                _offsetFirstSampleStart = value;
            }
        }

        public int OffsetSamplesInFirstBlock
        {
            get
            {
                return _offsetSamplesInFirstBlock;
            }

            set
            {
                _offsetSamplesInFirstBlock = value;
            }
        }

        public int OffsetOffTag
        {
            get
            {
                return _offsetOffTag;
            }

            set
            {
                _offsetOffTag = value;
            }
        }

        public int SizeOffTag
        {
            get
            {
                return _sizeOffTag;
            }

            set
            {
                _sizeOffTag = value;
            }
        }

        public int OffsetOnTag
        {
            get
            {
                return _offsetOnTag;
            }

            set
            {
                _offsetOnTag = value;
            }
        }

        public int SizeOnTag
        {
            get
            {
                return _sizeOnTag;
            }

            set
            {
                _sizeOnTag = value;
            }
        }

        public int OffsetSerialNumber
        {
            get
            {
                return _offsetSerialNumber;
            }

            set
            {
                _offsetSerialNumber = value;
            }
        }

        public int SizeSerialNumber
        {
            get
            {
                return _sizeSerialNumber;
            }

            set
            {
                _sizeSerialNumber = value;
            }
        }

        public int OffsetChannelTag
        {
            get
            {
                return _offsetChannelTag;
            }

            set
            {
                _offsetChannelTag = value;
            }
        }

        public int SizeChannelTag
        {
            get
            {
                return _sizeChannelTag;
            }

            set
            {
                _sizeChannelTag = value;
            }
        }

        public int OffsetShortChannelTag
        {
            get
            {
                return _offsetShortChannelTag;
            }

            set
            {
                _offsetShortChannelTag = value;
            }
        }

        public int SizeShortChannelTag
        {
            get
            {
                return _sizeShortChannelTag;
            }

            set
            {
                _sizeShortChannelTag = value;
            }
        }

        public int OffsetUnits
        {
            get
            {
                return _offsetUnits;
            }

            set
            {
                _offsetUnits = value;
            }
        }

        public int SizeUnits
        {
            get
            {
                return _sizeUnits;
            }

            set
            {
                _sizeUnits = value;
            }
        }

        public int OffsetProcessGroup
        {
            get
            {
                return _offsetProcessGroup;
            }

            set
            {
                _offsetProcessGroup = value;
            }
        }

        public int SizeProcessGroup
        {
            get
            {
                return _sizeProcessGroup;
            }

            set
            {
                _sizeProcessGroup = value;
            }
        }

        public int OffsetSampleRate
        {
            get
            {
                return _offsetSampleRate;
            }

            set
            {
                _offsetSampleRate = value;
            }
        }

        public int OffsetStartDate
        {
            get
            {
                return _offsetStartDate;
            }

            set
            {
                _offsetStartDate = value;
            }
        }

        public int OffsetBlockSize
        {
            get
            {
                return _offsetBlockSize;
            }

            set
            {
                _offsetBlockSize = value;
            }
        }

        public int OffsetEngRangeHigh
        {
            get
            {
                return _offsetEngRangeHigh;
            }

            set
            {
                _offsetEngRangeHigh = value;
            }
        }

        public int OffsetEngRangeLow
        {
            get
            {
                return _offsetEngRangeLow;
            }

            set
            {
                _offsetEngRangeLow = value;
            }
        }

        public int OffsetEngRangeDPs
        {
            get
            {
                return _offsetEngRangeDPs;
            }

            set
            {
                _offsetEngRangeDPs = value;
            }
        }

        /// <summary>
        /// Setting this directly lets FileStatusCode and the analog/digital check work on supplied
        /// bytes, but ReadFileHeader replaces it with the file's bytes.
        /// </summary>
        public byte[] BinaryFileContent
        {
            get
            {
                return _binaryFileContent;
            }

            set
            {
                _binaryFileContent = value;
            }
        }

        public String FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                _fileName = value;
            }
        }

        /// <summary>
        /// GetChannelName switches to the schema 8 file-name layout when this equals 8.
        /// </summary>
        public int FileSchema
        {
            get
            {
                return _fileSchema;
            }

            set
            {
                _fileSchema = value;
            }
        }

        public DataFileHeader FileHeader
        {
            get { return fileHeader; }
            set { fileHeader = value; }
        }

        public DateTime NextFileStartTime
        {
            get { return _nextFileStartTime; }
            set { _nextFileStartTime = value; }
        }

        public bool IsOverlappedData
        {
            get { return _isOverlappedData; }
            set { _isOverlappedData = value; }
        }

        /// <summary>
        /// Returns an empty point list and a default header; real parsing comes from overrides.
        /// </summary>
        internal virtual PointPairList ParseFileToPointPair(string fileName, out DataFileHeader dataFileHeader)
        {
            dataFileHeader = default(DataFileHeader);
            return new PointPairList();
        }


        /// <summary>
        /// The parse file to data table.
        /// </summary>
        /// <param name="fileName">
        /// The file Name.
        /// </param>
        /// <param name="dataFileHeader">
        /// The data File Header.
        /// </param>
        /// <param name="isOpenPackage">
        /// The is Open Package.
        /// </param>
        /// <returns>
        /// The <see cref="DataTable"/>.
        /// </returns>
        internal virtual DataTable ParseFileToDataTable(string fileName, out DataFileHeader dataFileHeader, bool isOpenPackage, bool isNextFileDayLightSavingFile, bool isSinglePRIDERIXFile)
        {
            // The base version ignores all its inputs and returns an empty table with a default
            // header.
            dataFileHeader = default(DataFileHeader);
            return new DataTable();
        }

        /// <summary>
        /// Copies the layout of one schema from the structure table into the offset fields. It
        /// always selects the analog row (DataType=0), whatever the file's channel type. If no row
        /// matches, indexing row 0 throws, and a non-numeric cell makes int.Parse throw a
        /// FormatException.
        /// </summary>
        internal virtual void ReadOffsetDetails(int fileSchema)
        {
            // The schema number is formatted with the invariant culture, so the DataTable.Select
            // filter always contains plain ASCII digits.
            string strSelect = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType=0";
            DataRow[] dtOffSetRows = GlobalData.binaryFileStructureDataTable.Select(strSelect);

            _offsetSerialNumber = int.Parse(dtOffSetRows[0][2].ToString(), CultureInfo.InvariantCulture);
            _sizeSerialNumber = int.Parse(dtOffSetRows[0][3].ToString(), CultureInfo.InvariantCulture);
            _offsetShortChannelTag = int.Parse(dtOffSetRows[0][4].ToString(), CultureInfo.InvariantCulture);
            _sizeShortChannelTag = int.Parse(dtOffSetRows[0][5].ToString(), CultureInfo.InvariantCulture);
            _offsetChannelTag = int.Parse(dtOffSetRows[0][6].ToString(), CultureInfo.InvariantCulture);
            _sizeChannelTag = int.Parse(dtOffSetRows[0][7].ToString(), CultureInfo.InvariantCulture);
            _offsetProcessGroup = int.Parse(dtOffSetRows[0][8].ToString(), CultureInfo.InvariantCulture);
            _sizeProcessGroup = int.Parse(dtOffSetRows[0][9].ToString(), CultureInfo.InvariantCulture);
            _offsetBlockSize = int.Parse(dtOffSetRows[0][10].ToString(), CultureInfo.InvariantCulture);
            _blockSize = _offsetBlockSize;
            _offsetEngRangeHigh = int.Parse(dtOffSetRows[0][11].ToString(), CultureInfo.InvariantCulture);
            _offsetEngRangeLow = int.Parse(dtOffSetRows[0][12].ToString(), CultureInfo.InvariantCulture);
            _offsetEngRangeDPs = int.Parse(dtOffSetRows[0][13].ToString(), CultureInfo.InvariantCulture);
            _offsetUnits = int.Parse(dtOffSetRows[0][14].ToString(), CultureInfo.InvariantCulture);
            _sizeUnits = int.Parse(dtOffSetRows[0][15].ToString(), CultureInfo.InvariantCulture);
            // Column 20 becomes the header size here, while FileStatusCode reads the same column
            // as the start of the first sample block.
            _headerSize = int.Parse(dtOffSetRows[0][20].ToString(), CultureInfo.InvariantCulture);
            _sampleSize = int.Parse(dtOffSetRows[0][21].ToString(), CultureInfo.InvariantCulture);
            _offsetSamplesInFirstBlock = int.Parse(dtOffSetRows[0][23].ToString(), CultureInfo.InvariantCulture);
            _offsetFirstSampleStart = int.Parse(dtOffSetRows[0][22].ToString(), CultureInfo.InvariantCulture);
            _offsetFirstSampleStart = int.Parse(dtOffSetRows[0][22].ToString(), CultureInfo.InvariantCulture);
            _offsetSampleRate = int.Parse(dtOffSetRows[0][24].ToString(), CultureInfo.InvariantCulture);
            _offsetFirstBlockStartTime = int.Parse(dtOffSetRows[0][25].ToString(), CultureInfo.InvariantCulture);
            _maxSamples = int.Parse(dtOffSetRows[0][26].ToString(), CultureInfo.InvariantCulture);
            _offsetBlockStatus = int.Parse(dtOffSetRows[0][28].ToString(), CultureInfo.InvariantCulture);
            // Integer division, so the remainder is dropped. For example, MaximumRecordsRead
            // 100000 with _maxSamples 60 gives 1666 blocks. A _maxSamples of 0 throws a
            // DivideByZeroException.
            _maximumBlocksRead = GlobalData.globalSettings.MaximumRecordsRead / _maxSamples;
            _offsetFilterType = int.Parse(dtOffSetRows[0][29].ToString(), CultureInfo.InvariantCulture);
            // Schema 8 takes its trace colour offset as a fixed value rather than from a table
            // column.
            if (fileSchema == 8)
            {
                this._offsetTraceColor = 464;
            }
        }

        /// <summary>
        /// Is it a Daylight file or not
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal static bool IsDaylightSavingFile(string fileName)
        {
            // Opens the file to read bytes 0 and 1; only byte 1 is inspected, even though the
            // buffer has 8 bytes.
            byte[] fileHeaderBits = new byte[8];
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            fileStream.Read(fileHeaderBits, 0, 2);
            fileStream.Close();
            // Byte 1 of a binary file holds the schema number, and schema 8 is treated as the PRIDERIX
            // layout throughout this class.
            int fileType = Convert.ToInt32(fileHeaderBits[1]);

            string strValue;

            // For schema 8, bytes 512–515 are turned into hex text such as "D3-00-00-00" and the
            // dashes are stripped. The high hex digit of byte 512 decides: D returns true, while C
            // or anything else returns false. A file shorter than 516 bytes leaves zeros in the
            // buffer, giving "00…" and false.
            if (fileType == 8)
            {
                fileHeaderBits = new byte[516];
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                fileStream.Read(fileHeaderBits, 0, 516);
                fileStream.Close();
                strValue = BitConverter.ToString(fileHeaderBits, 512, 4);
                strValue = strValue.Replace("-", "");
                if (strValue.StartsWith("C"))
                {
                    return false;
                }
                if (strValue.StartsWith("D"))
                {
                    return true;
                }
                return false;
            }

            // Every other schema, and any non-binary file passed in, is judged only by whether the
            // path contains "~DS".
            int index = fileName.IndexOf("~DS", StringComparison.Ordinal);
            return index != -1;

        }

        /// <summary>
        /// Is the file written by an PRIDERIX200 recorder or not
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        internal static bool IsPRIDERIX200Recorder(string fileName)
        {
            // True only when byte 1, the schema number, equals 8. A file shorter than two bytes
            // leaves that byte at 0 and gives false.
            byte[] fileHeaderBits = new byte[2];
            FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            fileStream.Read(fileHeaderBits, 0, 2);
            fileStream.Close();
            if (fileHeaderBits[1] == 8)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns ChannelType.Unknown for any non-binary type. For binary types the value comes
        /// from byte 0.
        /// </summary>
        internal static ChannelType GetChannelType(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException ex)
            {
                // Only IOException is caught here: it is shown, logged and counted, the log is
                // closed, and the method continues with a null stream. Any other exception from
                // the constructor propagates.
                Utility.ErrorMessageBox("ERR-101001: " + ex.Message);
                ApplicationLog.Write("ERR-101001:" + ex.Message, true);
                ApplicationLog.IncrementErrorCount();
                ApplicationLog.CloseLogFile();
            }
            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileName);
            ChannelType dataType = ChannelType.Unknown;
            switch (fileType)
            {
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                    byte[] fileHeaderBits = new byte[3];
                    if (fileStream != null)
                    {
                        fileStream.Read(fileHeaderBits, 0, 3);
                    }
                    // When the stream could not be opened, the buffer is still all zeros, so the
                    // cast uses the ChannelType value 0.
                    dataType = (ChannelType)Convert.ToInt32(fileHeaderBits[0]);
                    break;
            }
            if (fileStream != null)
            {
                fileStream.Close();
            }
            return dataType;
        }

        /// <summary>
        /// Outputs the schema from byte 1 and returns true when the structure table has a row for
        /// that schema and the data type in byte 0. For example, bytes 0 and 8 query "SchemaValue=8
        /// and DataType=0".
        /// </summary>
        internal static bool IsFileSupported(string binaryArchiveFileName, out int fileSchema)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(binaryArchiveFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException ex)
            {
                // Unlike GetChannelType, an open failure is only shown in a message box and not
                // logged. The check then continues with zeroed header bytes.
                Utility.ErrorMessageBox(ex.Message);
            }
            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(binaryArchiveFileName);
            // Non-binary files keep -1 for both values, so the result then depends only on whether
            // the table holds a row with schema -1 and type -1.
            fileSchema = -1;
            int dataType = -1;
            switch (fileType)
            {
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                    byte[] fileHeaderBits = new byte[3];
                    if (fileStream != null)
                    {
                        fileStream.Read(fileHeaderBits, 0, 3);
                    }
                    dataType = Convert.ToInt32(fileHeaderBits[0]);
                    fileSchema = Convert.ToInt32(fileHeaderBits[1]);
                    break;
            }
            if (fileStream != null)
            {
                fileStream.Close();
            }
            string strSelect = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType=" + dataType;
            DataRow[] dtOffSetRows = GlobalData.binaryFileStructureDataTable.Select(strSelect);
            if (dtOffSetRows.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills fileHeader according to the type FileTypeChecker reports. A type matching no
        /// branch leaves the header unchanged.
        /// </summary>
        internal virtual void ReadFileHeader(string fileName)
        {
            string strInstTagPRIDERIX;
            int recordCount;

            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileName);
            if ((fileType == ArchivedFileTypes.BinaryChannelDataFile) || (fileType == ArchivedFileTypes.BinaryBatchDataFile))
            {
                // Binary File
                _binaryFileContent = File.ReadAllBytes(fileName);

                // An empty file returns before any header member is set; reading byte 1 on the
                // next line needs at least two bytes.
                if (_binaryFileContent.Length < 1) return;
                _fileSchema = Convert.ToInt32(_binaryFileContent[1]);

                // Offsets must be loaded before the serial number and process group are decoded
                // below, because those use the offset properties.
                ReadOffsetDetails(_fileSchema);

                if (_fileSchema == 8)
                {
                    strInstTagPRIDERIX = ExtractInstrumentTagPRIDERIX(fileName);
                    fileHeader.InstrumentTag = strInstTagPRIDERIX.Replace("\0", string.Empty).Trim();
                    fileHeader.IsDaylightSavingFile = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(_binaryFileContent, 512);
                    // Schema 8 reads the record count, process group number and channel number
                    // from fixed byte positions instead of from the structure table.
                    recordCount = BitConverter.ToInt32(_binaryFileContent, 412);
                    fileHeader.IsDayLightSavingStartBlock = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(_binaryFileContent, 512);
                    // Each PRIDERIX record is 512 bytes and the first one starts at 512, so the last
                    // record begins at 512 + (recordCount - 1) * 512. For example, recordCount 3
                    // gives 1536. A recordCount of 0 points before the first record.
                    fileHeader.IsDayLightSavingEndBlock = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(_binaryFileContent, 512 + (recordCount - 1) * 512);
                    fileHeader.ProcessGroupNumber = (int)_binaryFileContent[410];
                    fileHeader.ChannelNumber = (int)_binaryFileContent[411];
                    fileHeader.IsPRIDERIXFile = true;
                }
                else
                {
                    // IsDaylightSavingFile reopens the file to check the schema byte; for this
                    // non-8 branch it then decides by whether the path contains "~DS".
                    fileHeader.IsDaylightSavingFile = IsDaylightSavingFile(fileName);
                    fileHeader.InstrumentTag = ExtractInstrumentTag(fileName);
                    fileHeader.IsPRIDERIXFile = false;
                }

                // Decodes SizeSerialNumber bytes as UTF-16 and cuts at the first NUL. For example,
                // "AB12\0\0\0" becomes "AB12"; text with no NUL is kept whole.
                string strInstrumentSerialNumber = Encoding.Unicode.GetString(_binaryFileContent, OffsetSerialNumber, SizeSerialNumber);
                int remainingStringToSkip = strInstrumentSerialNumber.IndexOf('\0');
                if (remainingStringToSkip != -1)
                {
                    strInstrumentSerialNumber = strInstrumentSerialNumber.Substring(0, remainingStringToSkip);
                }
                fileHeader.InstrumentSerialNumber = strInstrumentSerialNumber;

                string strProcessGroup = Encoding.Unicode.GetString(_binaryFileContent, OffsetProcessGroup, SizeProcessGroup);
                remainingStringToSkip = strProcessGroup.IndexOf('\0');
                if (remainingStringToSkip != -1)
                {
                    strProcessGroup = strProcessGroup.Substring(0, remainingStringToSkip);
                }
                fileHeader.ProcessGroupName = strProcessGroup;

                fileHeader.FileType = fileType;
                // This reads FileStatusCode, which also fills fileHeader.CorruptedBlocks. It
                // relies on _fileType, which is set only by ExtractInstrumentTag or
                // ExtractInstrumentTagPRIDERIX earlier in this branch, so the tag must be extracted
                // first.
                fileHeader.SignatureInfo = FileStatusCode != FileStatusCode.FileOK ? FileSignatureInfo.BinaryFileInvalid : FileSignatureInfo.SignatureIsCorrect;

                // Runs last because it needs _binaryFileContent and the structure table, and it
                // only sets RecordStartTime.
                CalculateBinaryFileRecordStartTime();
            }
            else if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                string[] headerColumns = CsvFileContent[0].Split(',');
                fileHeader.InstrumentSerialNumber = headerColumns[3];// "Instrument S/N";
                fileHeader.InstrumentTag = headerColumns[1];

                headerColumns = CsvFileContent[2].Split(',');
                fileHeader.ProcessGroupName = headerColumns[2];

                fileHeader.IsDaylightSavingFile = IsDaylightSavingFile(fileName);
                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
                // Only this branch checks a digital signature; binary files get their
                // SignatureInfo from the block status check instead.
                fileHeader.SignatureInfo = SecurityManager.VerifyDigitalSignature(fileName);
            }
            else if (fileType == ArchivedFileTypes.EncryptedAlarmLogFile || fileType == ArchivedFileTypes.EncryptedBatchLogFile || fileType == ArchivedFileTypes.EncryptedAuditLogFile)
            {
                // Decrypts into a TempEncryptedFiles folder under the user temp path, keeping the
                // original file name. Any earlier copy is deleted first, and the decrypted copy is
                // left in place afterwards.
                string tempTotalizerLogsFileName = Path.GetTempPath();

                string directoryPath = tempTotalizerLogsFileName + "\\TempEncryptedFiles";

                // LastIndexOf returns -1 when there is no backslash, so adding 1 starts at 0 and
                // the whole name is kept.
                int index = fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1;
                string filePath = fileName.Substring(index);

                DirectoryInfo dirInfo = new DirectoryInfo(directoryPath);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                string decryptedFile = directoryPath + "\\" + filePath;

                File.Delete(decryptedFile);
                Utility.DecryptFile(fileName, decryptedFile);

                // Every decrypted line is kept in CsvChanneldataHeaderLines, which also stops
                // GetFilterType from rereading the file later.
                this.CsvChanneldataHeaderLines = File.ReadAllLines(decryptedFile, Encoding.Default);
                String strHeaderData = this.CsvChanneldataHeaderLines[0];

                string[] splitHeaderValues = strHeaderData.Split(',');
                // Log headers hold the serial number in column 3, the tag in column 1 and the
                // process group in column 5.
                fileHeader.InstrumentSerialNumber = splitHeaderValues[3];
                fileHeader.InstrumentTag = splitHeaderValues[1];
                fileHeader.ProcessGroupName = splitHeaderValues[5];
                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
            }
            else if (fileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
            {
                // Same decryption steps as the encrypted log branch above, into the same temp
                // folder.
                string directoryPath = Path.GetTempPath();
                string directoryPath1 = directoryPath + "\\TempEncryptedFiles";

                int index = fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1;
                string filePath = fileName.Substring(index);

                DirectoryInfo dirInfo = new DirectoryInfo(directoryPath1);
                if (!dirInfo.Exists)
                {
                    dirInfo.Create();
                }
                string decryptedFile = directoryPath1 + "\\" + filePath;

                File.Delete(decryptedFile);
                Utility.DecryptFile(fileName, decryptedFile);

                this.CsvChanneldataHeaderLines = File.ReadAllLines(decryptedFile, Encoding.Default);
                String strHeaderData = this.CsvChanneldataHeaderLines[0];

                string[] splitHeaderValues = strHeaderData.Split(',');
                fileHeader.InstrumentSerialNumber = splitHeaderValues[3];
                fileHeader.InstrumentTag = splitHeaderValues[1];
                fileHeader.ProcessGroupName = splitHeaderValues[5];
                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
                // A tenth column, if present, supplies the instrument type; shorter headers leave
                // InstrumentType unchanged.
                if (splitHeaderValues.Length > 9)
                {
                    fileHeader.InstrumentType = splitHeaderValues[9];
                }
            }
            else if (fileType == ArchivedFileTypes.CsvAlarmLogFile || fileType == ArchivedFileTypes.CsvBatchLogFile || fileType == ArchivedFileTypes.CsvAuditLogFile)
            {
                // Plain CSV logs are read directly, with the same column layout as the decrypted
                // ones.
                CsvChanneldataHeaderLines = File.ReadAllLines(fileName, Encoding.Default);
                String strHeaderData = CsvChanneldataHeaderLines[0];

                string[] splitHeaderValues = strHeaderData.Split(',');
                fileHeader.InstrumentSerialNumber = splitHeaderValues[3];
                fileHeader.InstrumentTag = splitHeaderValues[1];
                fileHeader.ProcessGroupName = splitHeaderValues[5];
                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
            }
            else if (fileType == ArchivedFileTypes.CsvTotalizerLogFile)
            {
                CsvChanneldataHeaderLines = File.ReadAllLines(fileName, Encoding.Default);
                String strHeaderData = CsvChanneldataHeaderLines[0];

                string[] splitHeaderValues = strHeaderData.Split(',');
                fileHeader.InstrumentSerialNumber = splitHeaderValues[3];
                fileHeader.InstrumentTag = splitHeaderValues[1];
                fileHeader.ProcessGroupName = splitHeaderValues[5];
                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
                if (splitHeaderValues.Length > 9)
                {
                    fileHeader.InstrumentType = splitHeaderValues[9];
                }
            }
            else if (fileType == ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile ||
                    fileType == ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile ||
                    fileType == ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile ||
                    fileType == ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile)
            {
                // The header is parsed by PRIDERIXLogFileHeader, and ProcessGroupName is not set
                // in this branch.
                PRIDERIXLogFileHeader fileHeaderPRIDERIX = new PRIDERIXLogFileHeader(fileName);
                fileHeader.InstrumentSerialNumber = fileHeaderPRIDERIX.InstrumentSerialNumber;// "Instrument S/N";
                fileHeader.InstrumentTag = fileHeaderPRIDERIX.InstrumentTag;

                fileHeader.FileType = FileTypeChecker.CheckFileType(fileName);
                fileHeader.IsPRIDERIXFile = true;
            }
        }

        private void CalculateBinaryFileRecordStartTime()
        {
            // Finds the first-block start time using the structure-table row for the file's real
            // channel type: DataType 1 for digital, 0 for analog.
            int fileSchema = Convert.ToInt32(_binaryFileContent[1]);

            string strSelect;
            // Any nonzero byte 0 counts as digital here, so it selects the DataType 1 row.
            bool isFileanalog = CheckBinaryFileTypeForAnalogorDigital();
            if (!isFileanalog)
            {
                strSelect = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                DataRow[] dtOffSetRows = GlobalData.binaryFileStructureDataTable.Select(strSelect);
                int offsetfirstBlockStartTime = int.Parse(dtOffSetRows[0][25].ToString(), CultureInfo.InvariantCulture);
                long baseTicks = BitConverter.ToInt64(_binaryFileContent, offsetfirstBlockStartTime);
                // The stored value is an 8-byte tick count that starts from 1 January 1601,
                // because DateTime.MinValue is year 1 and AddYears(1600) moves it to 1601. A
                // stored 0 gives 1601-01-01 00:00, and 864000000000 gives one day later.
                long recordTicks = baseTicks + DateTime.MinValue.AddYears(1600).Ticks;
                fileHeader.RecordStartTime = new DateTime(recordTicks);
            }
            else
            {
                strSelect = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                DataRow[] dtOffSetRows = GlobalData.binaryFileStructureDataTable.Select(strSelect);
                int offsetfirstBlockStartTime = int.Parse(dtOffSetRows[0][25].ToString(), CultureInfo.InvariantCulture);
                long baseTicks = BitConverter.ToInt64(_binaryFileContent, offsetfirstBlockStartTime);
                long recordTicks = baseTicks + DateTime.MinValue.AddYears(1600).Ticks;
                fileHeader.RecordStartTime = new DateTime(recordTicks);
            }
        }

        /// <summary>
        /// Rebuilds fileHeader.CorruptedBlocks on every read. It needs _fileType, set while
        /// extracting the tag, and the loaded bytes. Any type other than binary channel or batch
        /// returns FullyCorrupted without checking blocks.
        /// </summary>
        public FileStatusCode FileStatusCode
        {
            get
            {
                if ((_fileType == ArchivedFileTypes.BinaryChannelDataFile) || (_fileType == ArchivedFileTypes.BinaryBatchDataFile))
                {
                    int fileSchema = Convert.ToInt32(_binaryFileContent[1]);

                    string strSelect;
                    int offsetBlockStatus = -1;
                    int offsetFirstSampleStart = -1;
                    int blockSize = -1;

                    // Byte 0 selects the structure-table row. Column 28 is the status byte offset
                    // in the first block, column 20 is where blocks begin, and column 10 is the
                    // block length.
                    ChannelType dataType = (ChannelType)Convert.ToInt32(_binaryFileContent[0]);
                    switch (dataType)
                    {
                        case ChannelType.Analog:
                            strSelect = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                            DataRow[] dtOffSetRows = GlobalData.binaryFileStructureDataTable.Select(strSelect);
                            offsetBlockStatus = int.Parse(dtOffSetRows[0][28].ToString(), CultureInfo.InvariantCulture);
                            offsetFirstSampleStart = int.Parse(dtOffSetRows[0][20].ToString(), CultureInfo.InvariantCulture);
                            blockSize = int.Parse(dtOffSetRows[0][10].ToString(), CultureInfo.InvariantCulture);
                            break;
                        case ChannelType.Digital:
                            strSelect = "SchemaValue=" + fileSchema.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                            DataRow[] dtOffSetRows1 = GlobalData.binaryFileStructureDataTable.Select(strSelect);
                            offsetBlockStatus = int.Parse(dtOffSetRows1[0][28].ToString(), CultureInfo.InvariantCulture);
                            offsetFirstSampleStart = int.Parse(dtOffSetRows1[0][20].ToString(), CultureInfo.InvariantCulture);
                            blockSize = int.Parse(dtOffSetRows1[0][10].ToString(), CultureInfo.InvariantCulture);
                            break;
                    }

                    //Code to determine the generated file is of bad quality
                    int RecordCount = (int)(_binaryFileContent.Length - offsetFirstSampleStart) / blockSize;
                    // The block count is (file length − start) / block length, with the remainder
                    // dropped. For example, 10240 bytes with a start of 512 and a length of 2048
                    // gives 9728 / 2048 = 4 blocks.
                    fileHeader.CorruptedBlocks = new ArrayList();

                    // Moves the status offset forward by one block length each pass, so block i is
                    // checked at the column 28 offset plus (i − 1) × block length. A status byte
                    // of 1 marks that 1-based block as corrupted.
                    for (int i = 1; i <= RecordCount; i++)
                    {
                        int blockError = Convert.ToInt32(_binaryFileContent[offsetBlockStatus]);
                        if (blockError == 1)
                        {
                            fileHeader.CorruptedBlocks.Add(i);
                        }
                        offsetBlockStatus += blockSize;
                    }

                    // No corrupted blocks gives FileOK, 1 to 9 gives PartiallyCorrupted, and 10 or
                    // more falls through to FullyCorrupted.
                    if (fileHeader.CorruptedBlocks.Count == 0)
                    {
                        return FileStatusCode.FileOK;
                    }
                    if (fileHeader.CorruptedBlocks.Count < 10)
                    {
                        return FileStatusCode.PartiallyCorrupted;
                    }
                }
                return FileStatusCode.FullyCorrupted;
            }
        }

        /// <summary>
        /// Also sets _fileType as a side effect. For binary files, the tag is the file-name text
        /// after the "Anlg" (analog) or "Dig" (digital) marker, up to "~DS" if present or else up
        /// to the first '.'. Other types return an empty string.
        /// </summary>
        private string ExtractInstrumentTag(string fileNameValue)
        {
            string instrumentTag = string.Empty;
            _fileType = FileTypeChecker.CheckFileType(fileNameValue);
            if ((_fileType == ArchivedFileTypes.BinaryChannelDataFile) || (_fileType == ArchivedFileTypes.BinaryBatchDataFile))
            {
                bool isanalogFile = CheckBinaryFileTypeForAnalogorDigital();
                string analogDigital;
                int analogTagSkip;
                if (isanalogFile)
                {
                    analogDigital = "Anlg";
                    analogTagSkip = 4;
                }
                else
                {
                    analogDigital = "Dig";
                    analogTagSkip = 3;
                }

                // The substring keeps the leading backslash. For example, "\XAnlgTT101~DS.dat"
                // finds "Anlg" at 2, starts at 6, finds "~DS" at 11 and returns "TT101".
                string strFileName = fileNameValue.Substring(fileNameValue.LastIndexOf("\\", StringComparison.Ordinal));
                int startIndex = strFileName.IndexOf(analogDigital, StringComparison.Ordinal) + analogTagSkip;
                int offset;
                if (strFileName.IndexOf("~DS", StringComparison.Ordinal) >= 0)
                {
                    offset = strFileName.IndexOf("~DS", StringComparison.Ordinal) - startIndex;
                }
                else
                {
                    offset = strFileName.IndexOf('.') - startIndex;
                }

                instrumentTag = strFileName.Substring(startIndex, offset);
            }

            return instrumentTag;
        }

        private string ExtractInstrumentTagPRIDERIX(string filename)
        {
            // The name is used only to set _fileType, which FileStatusCode needs; the tag comes
            // from the bytes already loaded.
            _fileType = FileTypeChecker.CheckFileType(filename);
            // The PRIDERIX instrument tag is 42 bytes of UTF-16 at byte 158, which is 21 characters.
            // Trailing NULs are stripped by the caller.
            return Encoding.Unicode.GetString(_binaryFileContent, 158, 42);
        }

        /// <summary>
        /// True only when byte 0 is 0; every other value is treated as digital by the callers.
        /// </summary>
        private bool CheckBinaryFileTypeForAnalogorDigital()
        {
            int intChType = Convert.ToInt32(_binaryFileContent[0]);
            return intChType == 0;
        }

        /// <summary>
        /// Builds a display name from fixed character positions in the file name, or from a fixed
        /// label for log types. Types matching no branch return an empty string.
        /// </summary>
        protected string GetChannelName(string fileNameValue, ArchivedFileTypes fileType)
        {
            string channelName = string.Empty;
            string[] split = fileNameValue.Split("\\".ToCharArray());
            string strFileName = split[split.Length - 1];
            if (_fileSchema == 8)
            {
                // The split already removed every backslash, so LastIndexOf returns -1 here. The
                // name therefore starts at character 31 of the last segment and is 7 characters
                // long when character 37 is a digit, otherwise 6.
                channelName = strFileName.Substring(strFileName.LastIndexOf('\\') + 32, char.IsNumber(strFileName, strFileName.LastIndexOf('\\') + 38) ? 7 : 6);
            }
            // Measured from the last backslash of the full path, the name starts 13 characters
            // into the file name. It is 6 characters long when name character 18 is a digit,
            // otherwise 5. Later branches still run for batch and log types and replace any schema
            // 8 value.
            if (string.IsNullOrEmpty(channelName) && fileType == ArchivedFileTypes.BinaryChannelDataFile)
            {
                channelName = fileNameValue.Substring(fileNameValue.LastIndexOf('\\') + 14, char.IsNumber(fileNameValue, fileNameValue.LastIndexOf('\\') + 19) ? 6 : 5);
            }
            else if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                channelName = "Ch All";
            }
            else if (fileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                // A 'D' or 'A' at name character 18 means the name is 5 characters from character
                // 13; anything else means 6. " Batch" is appended in both cases.
                if (fileNameValue.Substring(fileNameValue.LastIndexOf('\\') + 19, 1) == "D" || fileNameValue.Substring(fileNameValue.LastIndexOf('\\') + 19, 1) == "A")
                {
                    channelName = fileNameValue.Substring(fileNameValue.LastIndexOf('\\') + 14, 5) + " Batch";
                }
                else
                {
                    channelName = fileNameValue.Substring(fileNameValue.LastIndexOf('\\') + 14, 6) + " Batch";
                }
            }
            else if (fileType == ArchivedFileTypes.CsvBatchLogFile || fileType == ArchivedFileTypes.EncryptedBatchLogFile)
            {
                channelName = string.Empty;
            }
            else if (fileType == ArchivedFileTypes.CsvAlarmLogFile || fileType == ArchivedFileTypes.EncryptedAlarmLogFile)
            {
                channelName = "Alarm Log";
            }
            else if (fileType == ArchivedFileTypes.EncryptedTotalizerLogFile || fileType == ArchivedFileTypes.CsvTotalizerLogFile)
            {
                channelName = "Totalizer Log";
            }
            return channelName;
        }

        /// <summary>
        /// Same layout rules as GetChannelName, without the schema 8 positions. channelName is
        /// still empty at the first test, so that test depends only on the type.
        /// </summary>
        protected string GetChannelNamePRIDERIX(string fileName, ArchivedFileTypes fileType)
        {
            string channelName = string.Empty;
            if (string.IsNullOrEmpty(channelName) && fileType == ArchivedFileTypes.BinaryChannelDataFile)
            {
                channelName = fileName.Substring(fileName.LastIndexOf('\\') + 14, char.IsNumber(fileName, fileName.LastIndexOf('\\') + 19) ? 6 : 5);
            }
            else if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                channelName = "Ch All";
            }
            else if (fileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                if (fileName.Substring(fileName.LastIndexOf('\\') + 19, 1) == "D" || fileName.Substring(fileName.LastIndexOf('\\') + 19, 1) == "A")
                {
                    channelName = fileName.Substring(fileName.LastIndexOf('\\') + 14, 5) + " Batch";
                }
                else
                {
                    channelName = fileName.Substring(fileName.LastIndexOf('\\') + 14, 6) + " Batch";
                }
            }
            else if (fileType == ArchivedFileTypes.CsvBatchLogFile || fileType == ArchivedFileTypes.EncryptedBatchLogFile)
            {
                channelName = string.Empty;
            }
            else if (fileType == ArchivedFileTypes.CsvAlarmLogFile || fileType == ArchivedFileTypes.EncryptedAlarmLogFile)
            {
                channelName = "Alarm Log";
            }
            else if (fileType == ArchivedFileTypes.EncryptedTotalizerLogFile || fileType == ArchivedFileTypes.CsvTotalizerLogFile)
            {
                channelName = "Totalizer Log";
            }
            return channelName;
        }

        /// <summary>
        /// Returns Instant unless a binary header byte or the CSV header says otherwise. On an open
        /// failure it logs and continues with a null stream, so nothing is read from the file.
        /// </summary>
        internal FilterType GetFilterType(string fileNameValue, int channelNo)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(fileNameValue, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox("ERR-101001: " + ex.Message);
                ApplicationLog.Write("ERR-101001:" + ex.Message, true);
                ApplicationLog.IncrementErrorCount();
                ApplicationLog.CloseLogFile();
            }
            FilterType filterType = FilterType.Instant;
            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileNameValue);
            switch (fileType)
            {
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                    // Only the first 50 bytes are needed, since the highest byte used is byte 20.
                    byte[] bytesHeader = new byte[50];
                    if (fileStream != null)
                    {
                        fileStream.Read(bytesHeader, 0, 50);
                    }
                    // In the PRIDERIX schema the analog filter type is byte 2 and in other schemas it
                    // is byte 20. Digital files are always treated as Running.
                    bool isFileAnalog = Convert.ToInt32(bytesHeader[0]) == 0;
                    // A nonzero byte 0 skips the header filter byte and sets Average.
                    if (isFileAnalog)
                    {
                        if (Convert.ToInt32(bytesHeader[1]) == 8) // PRIDERIX changes
                        {
                            filterType = (FilterType)(Convert.ToInt32(bytesHeader[2]));
                        }
                        else
                        {
                            filterType = (FilterType)(Convert.ToInt32(bytesHeader[20]));
                        }
                    }
                    else
                    {
                        filterType = FilterType.Average;
                    }
                    break;
                case ArchivedFileTypes.CsvChannelDataFile:
                case ArchivedFileTypes.CsvBatchDataFile:
                    // Loads only the first 16 lines, and only when no header lines are cached. A
                    // file with fewer lines leaves nulls, because ReadLine returns null at end of
                    // stream. Closing the reader also closes fileStream.
                    if (CsvChanneldataHeaderLines == null && fileStream != null)
                    {
                        StreamReader sr = new StreamReader(fileStream);
                        CsvChanneldataHeaderLines = new string[16];
                        for (int i = 0; i < 16; i++)
                        {
                            CsvChanneldataHeaderLines[i] = sr.ReadLine();
                        }
                        sr.Close();
                    }
                    if (CsvChanneldataHeaderLines != null && !string.IsNullOrEmpty(CsvChanneldataHeaderLines[15]))
                    {
                        filterType = GetFilterTypeCSVChannel(channelNo);
                    }
                    break;
            }
            if (fileStream != null)
            {
                fileStream.Close();
            }
            return filterType;
        }

        private FilterType GetFilterTypeCSVChannel(int channelNo)
        {
            string filterApplied = CsvChanneldataHeaderLines[13];
            // channelNo is zero-based while the header is one-based, so channel 2 is searched as
            // "CH1.3", "CH2.3", "CH3.3" and "CH4.3".
            FilterType filterType = GetFilterType(channelNo + 1, filterApplied);
            return filterType;
        }

        /// <summary>
        /// Returns Average when the line mentions the channel under any of the prefixes CH1 to CH4,
        /// as "CHn.k,CHn.k" or "CHn.k"; otherwise Instant. For example, in "Time,CH2.1,CH2.1"
        /// channel 1 matches "CH2.1,CH2.1" and gives Average.
        /// </summary>
        private static FilterType GetFilterType(int channelNo, string channelNameLine)
        {
            FilterType filterType = FilterType.Instant;
            string check = "CH1." + channelNo.ToString(CultureInfo.InvariantCulture) + ",CH1." + channelNo.ToString(CultureInfo.InvariantCulture);
            int indexOf = IndexOfChannel(channelNameLine, check);
            if (indexOf != -1)
            {
                filterType = FilterType.Average;
            }
            else
            {
                check = "CH1." + channelNo.ToString(CultureInfo.InvariantCulture);
                indexOf = IndexOfChannel(channelNameLine, check);
                if (indexOf != -1)
                {
                    filterType = FilterType.Average;
                }
            }

            check = "CH2." + channelNo.ToString(CultureInfo.InvariantCulture) + ",CH2." + channelNo.ToString(CultureInfo.InvariantCulture);
            indexOf = IndexOfChannel(channelNameLine, check);
            if (indexOf != -1)
            {
                filterType = FilterType.Average;
            }
            else
            {
                check = "CH2." + channelNo.ToString(CultureInfo.InvariantCulture);
                indexOf = IndexOfChannel(channelNameLine, check);
                if (indexOf != -1)
                {
                    filterType = FilterType.Average;
                }
            }

            check = "CH3." + channelNo.ToString(CultureInfo.InvariantCulture) + ",CH3." + channelNo.ToString(CultureInfo.InvariantCulture);
            indexOf = IndexOfChannel(channelNameLine, check);
            if (indexOf != -1)
            {
                filterType = FilterType.Average;
            }
            else
            {
                check = "CH3." + channelNo.ToString(CultureInfo.InvariantCulture);
                indexOf = IndexOfChannel(channelNameLine, check);
                if (indexOf != -1)
                {
                    filterType = FilterType.Average;
                }
            }

            check = "CH4." + channelNo.ToString(CultureInfo.InvariantCulture) + ",CH4." + channelNo.ToString(CultureInfo.InvariantCulture);
            indexOf = IndexOfChannel(channelNameLine, check);
            if (indexOf != -1)
            {
                filterType = FilterType.Average;
            }
            else
            {
                check = "CH4." + channelNo.ToString(CultureInfo.InvariantCulture);
                indexOf = IndexOfChannel(channelNameLine, check);
                if (indexOf != -1)
                {
                    filterType = FilterType.Average;
                }
            }
            return filterType;
        }

        /// <summary>
        /// Finds the first case-insensitive match that is not directly followed by a digit, so
        /// "CH1.1" does not match inside "CH1.10". For "CH1.10,CH1.1", the match at 0 is rejected
        /// because a '0' follows, and the next one at 7 ends the line, so it returns 7.
        /// </summary>
        private static int IndexOfChannel(string line, string check)
        {
            int index = line.IndexOf(check, 0, StringComparison.CurrentCultureIgnoreCase);
            while (index != -1 && index + check.Length < line.Length && char.IsDigit(line[index + check.Length]))
            {
                index = line.IndexOf(check, index + 1, StringComparison.CurrentCultureIgnoreCase);
            }
            return index;
        }

        /// <summary>
        /// Closes the log after every message.
        /// </summary>
        internal static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }
    }
}
