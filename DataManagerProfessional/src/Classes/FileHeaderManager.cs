/*
 * Reads the header and key metadata of an archived instrument file so a caller can build database
 * detail records from it. The constructor branches on the detected file type. Binary channel or
 * batch files keep their first 1000 bytes and an open read stream, and CSV channel files keep
 * their first 17 lines. Log files keep all their lines, and encrypted logs are first decrypted
 * into a temp folder and read from there. Binary fields are found through a layout row looked up
 * in GlobalData.binaryFileStructureDataTable by schema byte and analog/digital data type. Several
 * getters cache results or set shared fields that later getters read (_isDigital,
 * _csvBatchLogLastLine, _InstrumentFileSchema), so call order matters, and CloseFiles must come
 * after any RecordEndDate read on a binary file.
 */
using System.Globalization;
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility;
using System.Linq;
using DataManagerPro.BusinessLogic.Classes;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Holds a read stream for binary files after construction; callers release it through
    /// CloseFiles.
    /// </summary>
    class FileHeaderManager
    {
        #region Constants
        /// <summary>
        /// The value header byte 0 must have for CheckBinaryFileTypeForAnalogorDigital to treat a
        /// binary file as analog; any other value there counts as digital.
        /// </summary>
        const int BinaryFileTypeOffset = 0;
        #endregion

        #region Private Fields
        private readonly string _fileName;
        /// <summary>
        /// First 1000 bytes of a binary channel or batch file. It stays null for every CSV and
        /// encrypted type, so the getters that index it give values only for binary files.
        /// </summary>
        private readonly byte[] _byteArray = null;
		/// <summary>
		/// Scratch buffer for IsDaylightSavingFile, replaced on each call with either the first 2
		/// bytes or the first 516 bytes of the file.
		/// </summary>
		private byte[] _byteArrayDaylightSav = null;
		/// <summary>
		/// Whole contents of a schema-8 binary file, read in the constructor to check the first and
		/// last 512-byte blocks.
		/// </summary>
		private byte[] _byteArrayPRIDERIXInfo = null;
        /// <summary>
        /// 1-based numbers of the records whose corruption byte equals 1; FileStatusCode clears and
        /// refills it on each read for a binary file.
        /// </summary>
        private readonly ArrayList _corruptedBlocks = new ArrayList();
        /// <summary>
        /// Comma-split fields of the batch log line picked by BatchLogLine. BatchLogDate fills it
        /// and Event through DS read from it, so BatchLogDate must be read first for each line.
        /// </summary>
        private string[] _csvBatchLogLastLine;
        private string _instrumentSerialNumber = null;
        private string _instrumentTag = null;
        private string _processGroup = null;
        private string _channelTag = null;
        private string _longChannelTag = null;
        private string _channelName = null;
        private float _engLow;
        private float _engHigh;
        private string _unit = null;
        /// <summary>
        /// Set only by RecordStartDate, RecordEndDate and ExtractInstrumentTag from header byte 0.
        /// Unit and ProcessGroup read it, so until one of those runs it stays false and the analog
        /// layout row is used.
        /// </summary>
        private bool _isDigital;
        private DateTime _recordEndDate;
        /// <summary>
        /// File length taken once in the constructor; RecordEndDate divides it by the record size
        /// to find the last record.
        /// </summary>
        private readonly long _fileSize;
        /// <summary>
        /// Temp copy of an encrypted log after decryption; set only for the four encrypted types
        /// and reopened by RecordEndDate.
        /// </summary>
        private readonly string _decryptedFilePath;
        /// <summary>
        /// Index into csvChanneldataHeaderLines of the batch log line that BatchLogDate parses
        /// next.
        /// </summary>
        private int _currentcsvBatchLogLine;
        /// <summary>
        /// Read stream left open after the constructor for binary files so RecordEndDate can seek
        /// to the last record; CloseFiles releases it.
        /// </summary>
        private FileStream _fileStream;
        private StreamReader _streamReader;
        private readonly FileSignatureInfo _fileSignatureInfo;
        #endregion

        #region Public Fields

        /// <summary>
        /// Holds the first 17 lines of a CSV channel file, or every line of an audit, alarm,
        /// totalizer or decrypted log. It stays null for binary files and plain CSV batch logs.
        /// </summary>
        public string[] csvChanneldataHeaderLines;
        /// <summary>
        /// Schema byte of a binary header. The constructor sets it for binary files, and
        /// IsDaylightSavingFile overwrites it for any file; ChannelName reads it to choose the
        /// schema-8 naming rule.
        /// </summary>
        private int _InstrumentFileSchema;
        /// <summary>
        /// Signed record count read at offset 412 of a schema-8 file, used to locate its last
        /// 512-byte block.
        /// </summary>
        private int _recordcount;
        /// <summary>
        /// True when the first block after the 512-byte header of a schema-8 file passes the
        /// PRIDERIX daylight-saving check.
        /// </summary>
        private bool _isDayLightSavingStartBlock;
        /// <summary>
        /// True when the last block of a schema-8 file passes the same daylight-saving check.
        /// </summary>
        private bool _isDayLightSavingEndBlock;
        private bool _isPRIDERIXFile;

        #endregion

        #region Public Properties
        /// <summary>
        /// The constructor sets this only for binary files, from schema byte 8; for other types it
        /// keeps the bool default false unless a caller sets it.
        /// </summary>
        public bool IsPRIDERIXFile
        {
            get { return _isPRIDERIXFile; }
            set { _isPRIDERIXFile = value; }
        }

        public int SchemaVersion
        {
            // Byte 1 of the header buffer; needs _byteArray, so only binary files give a value.
            get { return _byteArray[1]; }
        }

        public bool IsDayLightSavingEndBlock
        {
            get { return _isDayLightSavingEndBlock; }
        }

        public bool IsDayLightSavingStartBlock
        {
            get { return _isDayLightSavingStartBlock; }
        }

        public uint RecordCount
        {
            // Unsigned 32-bit value at offset 412 of the header buffer, read in the machine's byte
            // order.
            get { return BitConverter.ToUInt32(_byteArray, 412); }
        }

        /// <summary>
        /// A caller can overwrite this, which changes the naming rule ChannelName applies on its
        /// next read.
        /// </summary>
        public int InstrumentFileSchema
        {
            get { return _InstrumentFileSchema; }
            set { _InstrumentFileSchema = value; }
        }

        public FileSignatureInfo FileSignatureInfo
        {
            get { return _fileSignatureInfo; }
        }
        #endregion

        #region Constructors
        public FileHeaderManager(string fileName)
        {
            #region read the file header
            _fileName = fileName;            
            // FileType is evaluated again by FileTypeChecker on every access. Only CSV channel
            // files have their digital signature checked; every other type gets
            // FileSignatureInfo.Unknown.
            _fileSignatureInfo = FileType == ArchivedFileTypes.CsvChannelDataFile ? SecurityManager.VerifyDigitalSignature(fileName) : FileSignatureInfo.Unknown;
            FileInfo fileInfo = new FileInfo(fileName);
            // FileInfo.Length throws if the file is missing, so construction stops here before any
            // type branch runs.
            _fileSize = fileInfo.Length;

            switch (FileType)
            {
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                
                    // Read the first block of the file                   
                    _byteArray = new byte[1000];                   
                    // The stream is not closed here. It stays in _fileStream for RecordEndDate
                    // until CloseFiles, and FileShare.Read lets other readers open the file
                    // meanwhile.
                    _fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // For a file shorter than 1000 bytes, Read fills only part of the buffer and
                    // the rest keeps its zero value.
                    _fileStream.Read(_byteArray, 0, 1000);

                    _InstrumentFileSchema = Convert.ToInt32(_byteArray[1]);
					// Schema byte 8 selects the PRIDERIX layout, in which the code below places
					// blocks 512 bytes apart after a 512-byte header.
					if (_InstrumentFileSchema == 0x8)
					{
						_isPRIDERIXFile = true;
						_byteArrayPRIDERIXInfo = File.ReadAllBytes(fileName);
						// The record count comes from offset 412 of the whole file read as a
						// signed 32-bit value.
						_recordcount = BitConverter.ToInt32(_byteArrayPRIDERIXInfo, 412);
						// The first and the last block are checked. With 3 records the offsets are
						// 512 and 512 + (3 - 1) * 512 = 1536.
						_isDayLightSavingStartBlock = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(_byteArrayPRIDERIXInfo, 512);
                        _isDayLightSavingEndBlock = PRIDERIXDayLightSaving.IsDaylightSavingFilePRIDERIX(_byteArrayPRIDERIXInfo, 512 + (_recordcount - 1) * 512);
                        
                    }
					else
					{
						_isPRIDERIXFile = false;
					}
					break;
				case ArchivedFileTypes.CsvChannelDataFile:
					// Only the first 17 lines are kept; index 16 is the line FilterType and
					// RecordStartDate read. ReadLine returns null past the end, so a shorter file
					// leaves null entries.
					csvChanneldataHeaderLines = new string[17];
					_fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
					_streamReader = new StreamReader(_fileStream, Encoding.Default);
					for (int i = 0; i < 17; i++)
					{
						csvChanneldataHeaderLines[i] = _streamReader.ReadLine();
					}
					// Closing the StreamReader also closes the underlying _fileStream, so nothing
					// stays open for this type after the constructor.
					_streamReader.Close();
					break;
				case ArchivedFileTypes.CsvAuditLogFile:
					// Audit, alarm and totalizer logs are read whole, so getters can index any
					// header line and RecordEndDate can rely on the full line set.
					csvChanneldataHeaderLines = File.ReadAllLines(fileName, Encoding.Default);
					break;
				case ArchivedFileTypes.CsvAlarmLogFile:
					csvChanneldataHeaderLines = File.ReadAllLines(fileName, Encoding.Default);
					break;
                case ArchivedFileTypes.CsvTotalizerLogFile:
                    csvChanneldataHeaderLines = File.ReadAllLines(fileName, Encoding.Default);
                    break;
				// Nothing is loaded for a plain CSV batch log, so csvChanneldataHeaderLines stays
				// null and only getters that do not read it return values for this type.
				case ArchivedFileTypes.CsvBatchLogFile:
					break;
				case ArchivedFileTypes.EncryptedAlarmLogFile:
				case ArchivedFileTypes.EncryptedAuditLogFile:
				case ArchivedFileTypes.EncryptedBatchLogFile:
				case ArchivedFileTypes.EncryptedTotalizerLogFile:

					// Decrypted copies go to a TempEncryptedFiles folder under the temp path,
					// named like the source after its last backslash. Two sources with the same
					// file name therefore map to the same copy.
					string applicationTempDirectory = Path.GetTempPath() + "\\" + "TempEncryptedFiles";
					string encryptedFile = fileName.Substring(fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
					// check for dependant folders, sub folders and files
					DirectoryInfo tempDirectory = new DirectoryInfo(applicationTempDirectory);
					// check for dependant folders
					// create
					if (!(tempDirectory.Exists))
						tempDirectory.Create();
					_decryptedFilePath = applicationTempDirectory + "\\" + encryptedFile;
					Utility.DecryptFile(fileName, _decryptedFilePath);
					// Every line of the decrypted copy is kept; RecordEndDate opens the copy again
					// through _decryptedFilePath.
					csvChanneldataHeaderLines = File.ReadAllLines(_decryptedFilePath, Encoding.Default);
					break;
			}
			#endregion
		}
		#endregion

		#region Public Properties
		public uint CheckSum
        {
            get
            {
                
                // Stored checksum: the unsigned value at offset 508 of the header buffer, binary
                // files only.
                return BitConverter.ToUInt32(_byteArray, 508);
            }
        }

        public bool IsValidHeader
        {
            get
            {
                // Recomputes the checksum with Utility.CalculateCheckSum over the header buffer,
                // passing 508, and returns true only when it matches the stored value.
                uint calcValue = DataManagerPro.BusinessLogic.Classes.Utility.CalculateCheckSum(_byteArray, 508);
                return (calcValue == CheckSum);
            }
        }

        // Filter Info
        public FilterType FilterType
        {
            get
            {
                //Fetching the offset value from binaryFileStructure XML file.
                //_byteArray[0] indicates the file type (accumulated analog / binary).                

                FilterType filterType = FilterType.Unknown;
                
                // Binary files read the filter code from the header at an offset taken from the
                // layout table; CSV channel files infer it from text.
                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {   
                    int schemaVersion = Convert.ToInt32(_byteArray[1]);

                    bool isAnalog = CheckBinaryFileTypeForAnalogorDigital();

                    string queryString;

                    if (isAnalog)
                        queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                    else
                        queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";

                    // SchemaValue is header byte 1 and DataType is 0 for analog or 1 for digital.
                    // Only the first matching row is used, and no match makes the [0] index throw.
                    DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                    // Column 29 of the layout row gives the header offset of the filter code, and
                    // that byte is cast straight to FilterType.
                    int filterOffset = int.Parse(dataRow[0][29].ToString(),CultureInfo.InvariantCulture);
                    filterType = (FilterType)Convert.ToInt32(_byteArray[filterOffset]);
                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    // The line at index 16 decides. If it contains "max,min" the result is MaxMin,
                    // otherwise Instant; a null or empty line leaves Unknown.
                    if (String.IsNullOrEmpty(csvChanneldataHeaderLines[16]) == false) // 16 contains filter info
                    {
                        filterType = csvChanneldataHeaderLines[16].Contains("max,min") ? FilterType.MaxMin : FilterType.Instant;
                    }
                }

                return filterType;
            }
        }

        public ArchivedFileTypes FileType
        {
            //Fetching the offset value from binaryFileStructure XML file.
            //_byteArray[0] indicates the file type (accumulated analog / binary).           
            get
            {
                // Not cached: every FileType read calls FileTypeChecker.CheckFileType on the path
                // again, and many getters read it several times.
                return (ArchivedFileTypes)FileTypeChecker.CheckFileType(_fileName);
            }
        }

        public bool IsDaylightSavingFile
        {
            get
            {
                    //this function specifies whether the given file is a daylightsaving file or not
                  _byteArrayDaylightSav = new byte[8];
                  FileStream fileStreamDaylightSaving = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read);                
                    fileStreamDaylightSaving.Read(_byteArrayDaylightSav, 0, 2);
                    fileStreamDaylightSaving.Close();
                    // This overwrites the shared schema field for any file type, so ChannelName
                    // afterwards follows the schema byte of this file even for non-binary files.
                    _InstrumentFileSchema = Convert.ToInt32(_byteArrayDaylightSav[1]);
					const int numberOfBytesToBeRedFirstTime = 512; //fileheader size

                    if (_InstrumentFileSchema == 0x8) // This Piece of Code to check if the folder path is Daylight Saving file in PRIDERIX
                    {
                        _byteArrayDaylightSav = new byte[516];
                            fileStreamDaylightSaving = new FileStream(_fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                        // For schema 8, the first 516 bytes are read so the 4 bytes right after
                        // the 512-byte header are available.
                        fileStreamDaylightSaving.Read(_byteArrayDaylightSav, 0, numberOfBytesToBeRedFirstTime + 4);
                        fileStreamDaylightSaving.Close();

                        // BitConverter.ToString renders the 4 bytes as dash-separated hex pairs
                        // such as "D0-01-00-00", and the dashes are then removed.
                        var schemaRevisionVal = BitConverter.ToString(_byteArrayDaylightSav, numberOfBytesToBeRedFirstTime, 4);
                        schemaRevisionVal = schemaRevisionVal.Replace("-", "");
                        // Only the first hex digit decides: C gives false, D gives true, and any
                        // other digit falls through to the false at the end.
                        if (schemaRevisionVal.StartsWith("C"))
                        {
                            return false; // First three file characters starts with C: hence Non-daylight saving log file
                        }
                        else if (schemaRevisionVal.StartsWith("D"))
                        {
                            return true; // First three file characters starts with D: hence valid apply daylight saving log file
                        }

                    }
                    else
                    {
                        // For other schemas the daylight-saving mark is the text "~DS" anywhere in
                        // the full path, not in the file content.
                        int availFlag = _fileName.IndexOf("~DS", StringComparison.Ordinal);
                        if (availFlag == -1)
                            return false;
                        else
                            return true;
                    }

               

                return false;
            }
        }

        // Determine Analog channel from binary filename.  
        // Might want to include a definite channel identifier in file.
        public string ChannelName
        {
            get
            {
                // Schema-8 names are cut at fixed positions after the last backslash: 7 characters
                // from position 32 when the character at position 38 is a digit, otherwise 6.
                if (_InstrumentFileSchema == 8)  // Schema Revision 8 Updated for PRIDERIX
                {
                    if (Char.IsNumber(_fileName, _fileName.LastIndexOf('\\') + 38))
                        _channelName = _fileName.Substring(_fileName.LastIndexOf('\\') + 32, 7);
                    else
                        _channelName = _fileName.Substring(_fileName.LastIndexOf('\\') + 32, 6);
                }
                // This chain runs after the schema-8 step. A BinaryBatchDataFile still reaches its
                // own branch and replaces that name. The file name part must contain "Ch" followed
                // by at least 6 more characters, or Substring throws.
                if (String.IsNullOrEmpty(_channelName) && FileType == ArchivedFileTypes.BinaryChannelDataFile)
                {
                    string filestring = _fileName.Substring(_fileName.LastIndexOf('\\'));
                    // Eight characters starting at "Ch" are taken and cut before the first "A", or
                    // failing that the first "D"; "Ch12Anlg" gives "Ch12". A letter at index 0
                    // leaves the name as it was.
                    string substring = filestring.Substring(filestring.IndexOf("Ch"), 8);

                    if (substring.Contains("A"))
                    {
                        int index = substring.IndexOf("A");
                        if (index > 0)
                            _channelName = substring.Substring(0, index);
                    }
                    else if (substring.Contains("D"))
                    {
                        int index = substring.IndexOf("D");
                        if (index > 0)
                            _channelName = substring.Substring(0, index);
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    // A CSV channel file gets one shared name here; GetFileDetailInfoListFromFile
                    // takes per-channel names from the header lines instead.
                    _channelName = "Ch All";
                }
                else if (FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // Same cut as the channel branch with " Batch" appended, so "Ch12Anlg" gives
                    // "Ch12 Batch".
                    string filestring = _fileName.Substring(_fileName.LastIndexOf('\\'));
                    string substring = filestring.Substring(filestring.IndexOf("Ch"), 8);

                    if (substring.Contains("A"))
                    {
                        int index = substring.IndexOf("A");
                        if (index > 0)
                            _channelName = substring.Substring(0, index) + " Batch";
                    }
                    else if (substring.Contains("D"))
                    {
                        int index = substring.IndexOf("D");
                        if (index > 0)
                            _channelName = substring.Substring(0, index) + " Batch";
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                    _channelName = string.Empty;
                else if (FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                    _channelName = "Alarm Log";
                else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    _channelName = "Totalizer Log";

                return _channelName;
            }
        }

        public long RecordStartDate
        {
            get
            {
                // The result is DateTime ticks; 0 means no start date was found, either because
                // the type is not listed below or because a parse error was caught.
                long recordStartDate = 0;
               
                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    int schemaVersion = Convert.ToInt32(_byteArray[1]);

                    bool isAnalog = CheckBinaryFileTypeForAnalogorDigital();
                    // Sets the shared digital flag that Unit and ProcessGroup read later.
                    _isDigital = !isAnalog;


                    if (_isDigital)
                    {
                        string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";

                        DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                        int startDateOffset = int.Parse(dataRow[0][25].ToString(),CultureInfo.InvariantCulture); // Start Date Offset.

                        long startDate = BitConverter.ToInt64(_byteArray, startDateOffset);
                        var dt = new DateTime();
                        // new DateTime().AddYears(1600) is 1601-01-01, so adding its ticks moves a
                        // count measured from 1601-01-01 onto DateTime's year-1 origin.
                        recordStartDate = startDate + dt.AddYears(1600).Ticks;

                    }
                    else
                    {
                        string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                        DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                        int startDateOffset = int.Parse(dataRow[0][25].ToString(),CultureInfo.InvariantCulture); // Start Date Offset.

                        long startDate = BitConverter.ToInt64(_byteArray, startDateOffset);

                        var dt = new DateTime();
                        recordStartDate = startDate + dt.AddYears(1600).Ticks;


                    }
                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    try
                    {
                        if (String.IsNullOrEmpty(csvChanneldataHeaderLines[16]) == false)
                        {
                            string dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];
                            DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                            string[] fileTimeArray = csvChanneldataHeaderLines[16].Split(',');
                            var csvInstrumentFileSchema =
                                    CultureSupport.ParseDateTimeIrrespectiveToCulture(
                                fileTimeArray[0] + " " + fileTimeArray[1], dateTimeFormatInfo);
                            recordStartDate = csvInstrumentFileSchema.Ticks;
                        }
                    }
                    catch (FormatException formatException)
                    {
                        // Parse and index errors go to a message box rather than being thrown, and
                        // the getter then returns 0.
                        Utility.ErrorMessageBox(formatException.Source + ":" + formatException.Message);
                    }
                    catch (IndexOutOfRangeException indexOutOfRangeException)
                    {
                        Utility.ErrorMessageBox(indexOutOfRangeException.Source + ":" + indexOutOfRangeException.Message);
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile)
                {
                    try
                    {
                        string dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];
                        DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                        string[] fileTimeArray = csvChanneldataHeaderLines[6].Split(',');
                        var csvInstrumentFileSchema = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileTimeArray[0] + " " + fileTimeArray[1], dateTimeFormatInfo);
                        recordStartDate = csvInstrumentFileSchema.Ticks;
                    }
                    catch (FormatException formatException)
                    {
                        Utility.ErrorMessageBox(formatException.Source + ":" + formatException.Message);
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                {
                    string[] fileTimeArray = csvChanneldataHeaderLines[8].Split(',');
                    try
                    {
                        string dateFormat = csvChanneldataHeaderLines[0].Split(',')[7];
                        DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                        var csvInstrumentFileSchema = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileTimeArray[0] + " " + fileTimeArray[1], dateTimeFormatInfo);
                        recordStartDate = csvInstrumentFileSchema.Ticks;
                    }
                    catch (FormatException formatException)
                    {
                        Utility.ErrorMessageBox(formatException.Source + ":" + formatException.Message);
                    }
                }
                else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                {
                    string[] fileTimeArray = csvChanneldataHeaderLines[16].Split(',');
                    try
                    {
                        string dateFormat = csvChanneldataHeaderLines[0].Split(',')[7];
                        DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                        var csvInstrumentFileSchema = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileTimeArray[0] + " " + fileTimeArray[1], dateTimeFormatInfo);
                        recordStartDate = csvInstrumentFileSchema.Ticks;
                    }
                    catch (FormatException formatException)
                    {
                        Utility.ErrorMessageBox(formatException.Source + ":" + formatException.Message);
                    }
                }
                else if (FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                {
                    try
                    {
                        string dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];
                        DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                        string[] fileTimeArray = csvChanneldataHeaderLines[6].Split(',');
                        var csvInstrumentFileSchema = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileTimeArray[0] + " " + fileTimeArray[1], dateTimeFormatInfo);
                        recordStartDate = csvInstrumentFileSchema.Ticks;
                    }
                    catch (FormatException formatException)
                    {
                        Utility.ErrorMessageBox(formatException.Source + ":" + formatException.Message);
                    }
                }
                return recordStartDate;
            }
        }


        public DateTime RecordEndDate
        {
            get
            {
                // Buffers for the 8-byte end time, the 4-byte averaging divisor and the 2-byte
                // entry count read from the last record.
                byte[] recordEndDateArray = new byte[8];
                byte[] averageDivisorArray = new byte[4];
                byte[] noOfBytesArray = new byte[2];
                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    int schemaVersion = Convert.ToInt32(_byteArray[1]);

                    bool isAnalog = CheckBinaryFileTypeForAnalogorDigital();
                    _isDigital = !isAnalog;

                    if (_isDigital)
                    {
                        string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";

                        DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                        int endDateOffSet = int.Parse(dataRow[0][23].ToString(),CultureInfo.InvariantCulture);
                        int headerFileSize = int.Parse(dataRow[0][20].ToString(),CultureInfo.InvariantCulture);
                        int digitalRecordSize = int.Parse(dataRow[0][10].ToString(),CultureInfo.InvariantCulture);

                        // With a 10,512-byte file, a 512-byte header and 1,000-byte records,
                        // noOfRecords is 10. The last record then lies 9,000 bytes past each
                        // field's first-record offset.
                        long noOfRecords = (_fileSize - headerFileSize) / digitalRecordSize;

                        // Column 23 gives the first-record offset of a 2-byte count, and adding
                        // (records - 1) * size lands on that field in the last record.
                        int offSetRecordStartDate = endDateOffSet + (((int)noOfRecords - 1) * digitalRecordSize);

                        // Seeks on the stream the constructor left open, so this must run before
                        // CloseFiles.
                        _fileStream.Seek(offSetRecordStartDate, SeekOrigin.Begin);

                        _fileStream.Read(noOfBytesArray, 0, 2);

                        int noOfBytesIncluded = BitConverter.ToInt16(noOfBytesArray, 0);

                        int offSetRecordEndDate = 0;
                        // The end time follows the counted entries: 12 bytes per entry plus 16
                        // bytes for schema 8 or 8 bytes otherwise. With header 512, 10 records of
                        // 1,000 bytes, count 5 and schema 8, the offset is 512 + 16 + 9,000 + 60 =
                        // 9,588.
                        if (schemaVersion == 8)
                            offSetRecordEndDate = headerFileSize + 16 + ((int)noOfRecords - 1) * digitalRecordSize +
                                                  (noOfBytesIncluded * 12);
                        else
                            offSetRecordEndDate = headerFileSize + 8 + ((int)noOfRecords - 1) * digitalRecordSize +
                                                  (noOfBytesIncluded * 12);

                        _fileStream.Seek(offSetRecordEndDate, SeekOrigin.Begin);

                        _fileStream.Read(recordEndDateArray, 0, 8);

                        // The 8 bytes are read as ticks and shifted by 1600 years, the same origin
                        // move RecordStartDate applies.
                        _recordEndDate = new DateTime(BitConverter.ToInt64(recordEndDateArray, 0));
                        _recordEndDate = _recordEndDate.AddYears(1600); // add ticks
                        
                        
                        

                    }
                    else
                    {
                        string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                        DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                        int startDateOffSet = int.Parse(dataRow[0][25].ToString(),CultureInfo.InvariantCulture);
                        int headerFileSize = int.Parse(dataRow[0][20].ToString(),CultureInfo.InvariantCulture);
                        int analogRecordSize = int.Parse(dataRow[0][10].ToString(),CultureInfo.InvariantCulture);

                        long noOfRecords = (_fileSize - headerFileSize) / analogRecordSize;

                        // For schemas other than 8, the column-25 offset in the last record is
                        // followed by the 8-byte time, the 4-byte divisor and the 2-byte count, in
                        // that order.
                        int offSetRecordStartDate = startDateOffSet + (((int)noOfRecords - 1) * analogRecordSize);

                        if (schemaVersion == 8)
                        {
                            // Schema 8 instead starts at the column-23 offset: a 2-byte count, the
                            // 8-byte time, then two 4-byte values of which only the second is kept
                            // as divisor.
                            int endDateOffSet = int.Parse(dataRow[0][23].ToString(), CultureInfo.InvariantCulture);
                            int offSetHBMs = endDateOffSet + (((int)noOfRecords - 1)*analogRecordSize);
                            byte[] averageDivisorArray_8 = new byte[4];
                            _fileStream.Seek(offSetHBMs, SeekOrigin.Begin);

                            _fileStream.Read(noOfBytesArray, 0, 2);
                            _fileStream.Read(recordEndDateArray, 0, 8);
                            _fileStream.Read(averageDivisorArray_8, 0, 4);
                            _fileStream.Read(averageDivisorArray, 0, 4);
                        }
                        else
                        {
							// seek to end of file to get the timestamp and stuff
							// some files may become bigger than 2GB and then it fly off from the int32 limit.
                            _fileStream.Seek(offSetRecordStartDate, SeekOrigin.Begin);

                            _fileStream.Read(recordEndDateArray, 0, 8);

                            _fileStream.Read(averageDivisorArray, 0, 4);

                            _fileStream.Read(noOfBytesArray, 0, 2);

                        }
                        int noOfBytesIncluded = BitConverter.ToInt16(noOfBytesArray, 0);
                        long averageDivisor = BitConverter.ToInt32(averageDivisorArray, 0);


                        _recordEndDate = new DateTime(BitConverter.ToInt64(recordEndDateArray, 0));
                        _recordEndDate = _recordEndDate.AddYears(1600); // add Ticks
                        // Adds a span in milliseconds from the count and divisor. With count 10
                        // and divisor 1,000, MaxMin adds (10 - 2) / 2 * 1,000 = 4,000 ms and other
                        // filters add 9 * 1,000 = 9,000 ms. The integer division drops the
                        // remainder for odd counts.
                        _recordEndDate = FilterType == FilterType.MaxMin
                                             ? _recordEndDate.AddMilliseconds((noOfBytesIncluded - 2) / 2 *
                                                                              averageDivisor)
                                             : _recordEndDate.AddMilliseconds((noOfBytesIncluded - 1) * averageDivisor);
                        
                    }
                    // The round trip through a yyyy-MM-dd HH:mm:ss.fff string drops ticks below
                    // one millisecond; Convert.ToDateTime parses it with the current culture.
                    _recordEndDate = Convert.ToDateTime(_recordEndDate.ToString("yyyy-MM-dd HH:mm:ss.fff"));
               
                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile || FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                {
                    // The date format name sits in field 5 of the first line for audit and CSV
                    // channel files and in field 7 for alarm and totalizer logs.
                    string dateFormat = String.Empty;
                    if (FileType == ArchivedFileTypes.CsvAuditLogFile)
                        dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];
					else if (FileType == ArchivedFileTypes.CsvAlarmLogFile)
						dateFormat = csvChanneldataHeaderLines[0].Split(',')[7];
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                        dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];
                    else if (FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                        dateFormat = csvChanneldataHeaderLines[0].Split(',')[7];
                    // The whole file is streamed from the start to find its last line, because the
                    // CSV channel array holds only 17 lines.
                    _streamReader = new StreamReader(_fileName, Encoding.Default);
                    DateTime tempDateTime;
                    string fileContentsLastLine = string.Empty;
                    string fileContentsSecLastLine = string.Empty;
                    // After the loop, fileContentsLastLine holds the final line and
                    // fileContentsSecLastLine the one before it; for a one-line file the second
                    // stays empty.
                    while (_streamReader.Peek() != -1)
                    {
                        fileContentsLastLine = _streamReader.ReadLine();
                        if (_streamReader.Peek() != -1)
                        {
                            fileContentsSecLastLine = fileContentsLastLine;
                        }
                    }
                    string[] fileContents = fileContentsLastLine.Split(',');
                    DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                    try
                    {
                        // If the last line does not parse, the line before it is tried; a failure
                        // there propagates to the caller.
                        tempDateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileContents[0] + " " + fileContents[1], dateTimeFormatInfo);
                    }
                    catch(Exception)
                    {
                        fileContents = fileContentsSecLastLine.Split(',');
                        tempDateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileContents[0] + " " + fileContents[1], dateTimeFormatInfo);
                    }
                    _streamReader.Close();
                    _recordEndDate = tempDateTime;
                }
                else if (FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                {
                    string dateFormat = String.Empty;
                    if (FileType == ArchivedFileTypes.EncryptedAuditLogFile)
                        dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];
                    else if (FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                        dateFormat = csvChanneldataHeaderLines[0].Split(',')[7];
                    else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                        dateFormat = csvChanneldataHeaderLines[0].Split(',')[7];
                    // Encrypted logs are scanned through their decrypted temp copy, not the
                    // encrypted source.
                    _streamReader = new StreamReader(_decryptedFilePath, Encoding.Default);
                    DateTime tempDateTime;
                    string fileContentsLastLine = string.Empty;
                    string fileContentsSecLastLine = string.Empty;
                    while (_streamReader.Peek() != -1)
                    {
                        fileContentsLastLine = _streamReader.ReadLine();
                        if (_streamReader.Peek() != -1)
                        {
                            fileContentsSecLastLine = fileContentsLastLine;
                        }
                    }
                    string[] fileContents = fileContentsLastLine.Split(',');
                    DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                    try
                    {
                        tempDateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileContents[0] + " " + fileContents[1], dateTimeFormatInfo);
                    }
                    catch (Exception)
                    {
                        fileContents = fileContentsSecLastLine.Split(',');
                        tempDateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileContents[0] + " " + fileContents[1], dateTimeFormatInfo);
                    }
                    _streamReader.Close();
                    _recordEndDate = tempDateTime;
                }
                else if (FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                {
                    string dateFormat = csvChanneldataHeaderLines[0].Split(',')[5];

                    // Encrypted batch logs already sit fully in memory, so the end date comes from
                    // the last array element with no fallback line.
                    string lastBatchLogLine = csvChanneldataHeaderLines[csvChanneldataHeaderLines.Length - 1];

                    string[] fileContents = lastBatchLogLine.Split(',');
                    DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                    DateTime tempDateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(fileContents[0] + " " + fileContents[1], dateTimeFormatInfo);
                    _recordEndDate = tempDateTime;
                }

				
                return _recordEndDate;
            }
        }

        public string InstrumentTag
        {
            get
            {
                // Cached once non-empty; an empty tag is extracted again on the next read.
                if (String.IsNullOrEmpty(_instrumentTag))
                {
                    _instrumentTag = ExtractInstrumentTag();
                }
                return _instrumentTag;
            }
        }

        public string InstrumentSerialNumber
        {
            get
            {
                try
                {
                    // Binary serial numbers are decoded once and cached, but the CSV branch below
                    // rereads the first line on every call.
                    if (string.IsNullOrEmpty(_instrumentSerialNumber))
                    {
                        if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                        {



                            int schemaVersion = Convert.ToInt32(_byteArray[1]);

                            bool isAnalog = CheckBinaryFileTypeForAnalogorDigital();

                            if (!isAnalog)
                            {
                                string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) +
                                                     " and DataType = 1";

                                DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                                int serialNoOffset = int.Parse(dataRow[0][2].ToString(),CultureInfo.InvariantCulture);
                                int serialNoLength = int.Parse(dataRow[0][3].ToString(),CultureInfo.InvariantCulture);

                                // The serial number is decoded as UTF-16 from the offset and byte
                                // length in columns 2 and 3, then cut at the first NUL character.
                                _instrumentSerialNumber = Encoding.Unicode.GetString(_byteArray, serialNoOffset, serialNoLength);
                                int strIndex = _instrumentSerialNumber.IndexOf('\0');
                                if (strIndex != -1)
                                    _instrumentSerialNumber = _instrumentSerialNumber.Substring(0, strIndex);

                            }
                            else
                            {
                                string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) +
                                                     " and DataType = 0";

                                DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                                int serialNoOffset = int.Parse(dataRow[0][2].ToString(),CultureInfo.InvariantCulture);
                                int serialNoLength = int.Parse(dataRow[0][3].ToString(),CultureInfo.InvariantCulture);

                                _instrumentSerialNumber = Encoding.Unicode.GetString(_byteArray, serialNoOffset, serialNoLength);
                                int strIndex = _instrumentSerialNumber.IndexOf('\0');
                                if (strIndex != -1)
                                    _instrumentSerialNumber = _instrumentSerialNumber.Substring(0, strIndex);
                            }
                        }
                    }

                    if (FileType == ArchivedFileTypes.CsvChannelDataFile || FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedBatchLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        // CSV and log files keep the serial number in field 3 of the first line.
                        string[] firstLine = csvChanneldataHeaderLines[0].Split(',');
                        // added the replace method to avoid the special data getting inserted into mssql database
                        _instrumentSerialNumber = firstLine[3].Replace("\0", string.Empty).Trim();
                    }
                }
                catch (IndexOutOfRangeException)
                {
                    // Any index error, from a short first line or an offset past the buffer, gives
                    // an empty string instead of an exception.
                    return string.Empty;
                }
                return _instrumentSerialNumber;
            }
        }


        // Eng Low
        public float EngLow
        {
            get
            {

                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    int schemaVersion = Convert.ToInt32(_byteArray[1]);



                    // Analog or digital comes here from ArchiveFileParser.GetChannelType on the
                    // path, not from header byte 0; digital channels get the fixed range -2 to 20.
                    ChannelType channelType = ArchiveFileParser.GetChannelType(_fileName);

                    if (channelType == ChannelType.Digital)
                        _engLow = -2;
                    else
                    {

                        string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                        DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                        // Columns 11, 12 and 13 give the offsets of eng high, eng low and the
                        // scale factor. Their gap sets the width: 2 bytes reads Int16, 4 bytes
                        // reads Single for schema 8 or Int32 otherwise, and any other gap reads
                        // Int16.
                        int engLowOffset = int.Parse(dataRow[0][12].ToString(),CultureInfo.InvariantCulture);
                        int scaleFactorOffset = int.Parse(dataRow[0][13].ToString(),CultureInfo.InvariantCulture);
                        int engHighOffset = int.Parse(dataRow[0][11].ToString(),CultureInfo.InvariantCulture);


                        if ((engLowOffset - engHighOffset) == 2)
                        {
                            _engLow = BitConverter.ToInt16(_byteArray, engLowOffset);
                        }
                        else if ((engLowOffset - engHighOffset) == 4)
                        {
							_engLow = schemaVersion == 0x8 ? BitConverter.ToSingle(_byteArray, engLowOffset) : BitConverter.ToInt32(_byteArray, engLowOffset);
						}
                        else
                        {
                            _engLow = BitConverter.ToInt16(_byteArray, engLowOffset);
                        }


                        int scaleFactor = BitConverter.ToInt16(_byteArray, scaleFactorOffset);

                        // Other schemas store a scaled integer, so 12345 with scale 2 becomes
                        // 123.45. Schema 8 reads a float, and the scale only rounds it to that
                        // many decimals.
                        if (schemaVersion != 0x8)
                        {
							if (scaleFactor > 0)
							    _engLow = (float) (_engLow/Math.Pow(10, scaleFactor));
						}
                        else
                        {
							_engLow = (float)Math.Round(_engLow, scaleFactor);
						}


                    }
                }

                return _engLow;
            }
        }

        public float EngLowCSV(int channelNo)
        {
            if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                int schemaRevision = Convert.ToInt32(_byteArray[1]);



                ChannelType channelType = ArchiveFileParser.GetChannelType(_fileName);

                if (channelType == ChannelType.Digital)
                    _engLow = -2;
                else
                {

                    string queryString = "SchemaValue=" + schemaRevision.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                    DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                    int engLowOffset = int.Parse(dataRow[0][12].ToString(),CultureInfo.InvariantCulture);
                    int scaleFactorOffset = int.Parse(dataRow[0][13].ToString(),CultureInfo.InvariantCulture);
                    int engHighOffset = int.Parse(dataRow[0][11].ToString(),CultureInfo.InvariantCulture);


                    if ((engLowOffset - engHighOffset) == 2)
                    {
                        _engLow = BitConverter.ToInt16(_byteArray, engLowOffset);
                    }
                    else if ((engLowOffset - engHighOffset) == 4)
                    {
						_engLow = schemaRevision == 0x8 ? BitConverter.ToSingle(_byteArray, engLowOffset) : BitConverter.ToInt32(_byteArray, engLowOffset);
					}
                    else
                    {
                        _engLow = BitConverter.ToInt16(_byteArray, engLowOffset);
                    }

                    int scaleFactor = BitConverter.ToInt16(_byteArray, scaleFactorOffset);



					if (schemaRevision != 0x8)
					{
                        if (scaleFactor > 0)
                            _engLow = (float) (_engLow/Math.Pow(10, scaleFactor));
					}
					else
					{
                        _engLow = (float)Math.Round(_engLow, scaleFactor);
					}


				}
            }
            else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
            {
				FileStream fileStreamCSV = new FileStream(_fileName, FileMode.Open, FileAccess.Read);
                StreamReader streamReaderCSV = new StreamReader(fileStreamCSV, Encoding.Default);
                // This local array hides the field and rereads the first 16 lines from disk on
                // every call.
                string[] csvChanneldataHeaderLines = new string[16];
                int i;
                for (i = 0; i < 16; i++)
                {
                    csvChanneldataHeaderLines[i] = streamReaderCSV.ReadLine();

                }
                streamReaderCSV.Close();
                fileStreamCSV.Close();

                // A channel line whose fields 5 and 7 are exactly " 0=" and " 1=" counts as
                // digital and gets the fixed -2; otherwise field 6 holds the low value.
                bool isAnalogAndDigital = (csvChanneldataHeaderLines[4 + channelNo].Split(',')[5] == " 0=" && csvChanneldataHeaderLines[4 + channelNo].Split(',')[7] == " 1=");

                if (isAnalogAndDigital)
                    _engLow = -2;
                else
                {
                    // en-GB parsing uses '.' as decimal separator whatever the machine culture.
                    var cultureInfo = CultureInfo.CreateSpecificCulture("en-GB");
                    var engLowString = csvChanneldataHeaderLines[4 + channelNo].Split(',')[6];

                    _engLow = float.Parse(engLowString, cultureInfo);
                }
            }

            return _engLow;
        }

        // Eng High
        public float EngHigh
        {
            get
            {
                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // Mirrors EngLow with the value at the column-11 offset; here the schema-8
                    // rounding runs only for a positive scale factor.
                    int schemaRevision = Convert.ToInt32(_byteArray[1]);

                    ChannelType channelType = ArchiveFileParser.GetChannelType(_fileName);

                    if (channelType == ChannelType.Digital)
                        _engHigh = 20;
                    else
                    {

                        string queryString = "SchemaValue=" + schemaRevision.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                        DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                        int engHighOffset = int.Parse(dataRow[0][11].ToString(),CultureInfo.InvariantCulture);
                        int scaleFactorOffset = int.Parse(dataRow[0][13].ToString(),CultureInfo.InvariantCulture);
                        int engLowOffset = int.Parse(dataRow[0][12].ToString(),CultureInfo.InvariantCulture);
                        if ((engLowOffset - engHighOffset) == 2)
                        {
                            _engHigh = BitConverter.ToInt16(_byteArray, engHighOffset);
                        }
                        else if ((engLowOffset - engHighOffset) == 4)
                        {
							_engHigh = schemaRevision == 0x8 ? BitConverter.ToSingle(_byteArray, engHighOffset) : BitConverter.ToInt32(_byteArray, engHighOffset);
						}
                        else
                        {
                            _engHigh = BitConverter.ToInt16(_byteArray, engHighOffset);
                        }

                        int scaleFactor = BitConverter.ToInt16(_byteArray, scaleFactorOffset); // for scaling down Eng high

						if (schemaRevision != 0x8)
						{
							if (scaleFactor > 0)
								_engHigh = (float)(_engHigh / Math.Pow(10, scaleFactor));
						}
						else
						{
							if (scaleFactor > 0)
								_engHigh = (float)Math.Round(_engHigh, scaleFactor);
						}

                    }

                }

                return _engHigh;
            }
        }

        /// <summary>
        /// Field 8 of the channel's header line holds the high value; lines marked digital as in
        /// EngLowCSV get the fixed 20.
        /// </summary>
        public float EngHighCSV(int channelNo)
        {
            if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                int schemaVersion = Convert.ToInt32(_byteArray[1]);

                ChannelType channelType = ArchiveFileParser.GetChannelType(_fileName);

                if (channelType == ChannelType.Digital)
                    _engHigh = 20;
                else
                {

                    string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                    DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                    int engHighOffset = int.Parse(dataRow[0][11].ToString(),CultureInfo.InvariantCulture);
                    int scaleFactorOffset = int.Parse(dataRow[0][13].ToString(),CultureInfo.InvariantCulture);
                    int engLowOffset = int.Parse(dataRow[0][12].ToString(),CultureInfo.InvariantCulture);
                    if ((engLowOffset - engHighOffset) == 2)
                    {
                        _engHigh = BitConverter.ToInt16(_byteArray, engHighOffset);
                    }
                    else if ((engLowOffset - engHighOffset) == 4)
                    {
						_engHigh = schemaVersion == 0x8 ? BitConverter.ToSingle(_byteArray, engHighOffset) : BitConverter.ToInt32(_byteArray, engHighOffset);
					}
                    else
                    {
                        _engHigh = BitConverter.ToInt16(_byteArray, engHighOffset);
                    }

                    int scaleFactor = BitConverter.ToInt16(_byteArray, scaleFactorOffset); // for scaling down Eng high



					if (schemaVersion != 0x8)
					{
						if (scaleFactor > 0)
							_engHigh = (float)(_engHigh / Math.Pow(10, scaleFactor));
					}
					else
					{
						if (scaleFactor > 0)
							_engHigh = (float)Math.Round(_engHigh, scaleFactor);
					}


				}
            }
            else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
            {
				FileStream fileStreamCSV = new FileStream(_fileName, FileMode.Open, FileAccess.Read);
                StreamReader streamReaderCSV = new StreamReader(fileStreamCSV, Encoding.Default);
                string[] csvChanneldataHeaderLines = new string[16];
                int i;
                for (i = 0; i < 16; i++)
                {
                    csvChanneldataHeaderLines[i] = streamReaderCSV.ReadLine();

                }
                streamReaderCSV.Close();
                fileStreamCSV.Close();

                bool isAnalogAndDigital = (csvChanneldataHeaderLines[4 + channelNo].Split(',')[5] == " 0=" && csvChanneldataHeaderLines[4 + channelNo].Split(',')[7] == " 1=");

                if (isAnalogAndDigital)
                {
                    _engHigh = 20;
                }
                else
                {
                    var cultureInfo = CultureInfo.CreateSpecificCulture("en-GB");
                    var engHighString = csvChanneldataHeaderLines[4 + channelNo].Split(',')[8];

                    _engHigh = float.Parse(engHighString, cultureInfo);
                }
            }
            return _engHigh;
        }

        // unit
        public string Unit
        {
            get
            {
                // Cached once non-empty. The layout row depends on _isDigital, set by an earlier
                // RecordStartDate, RecordEndDate or InstrumentTag call; non-binary files return
                // null.
                if (String.IsNullOrEmpty(_unit))
                {
                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        int schemaVersion = Convert.ToInt32(_byteArray[1]);

                        if (_isDigital)
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";

                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            int unitOffset = int.Parse(dataRow[0][14].ToString(),CultureInfo.InvariantCulture);
                            int unitLength = int.Parse(dataRow[0][15].ToString(),CultureInfo.InvariantCulture);
                            // Columns 14 and 15 give the unit's offset and byte length, decoded as
                            // UTF-16 and cut at the first NUL.
                            _unit = Encoding.Unicode.GetString(_byteArray, unitOffset, unitLength);
                            int strIndex = _unit.IndexOf('\0');
                            if (strIndex != -1)
                                _unit = _unit.Substring(0, strIndex);
                        }
                        else
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            int unitOffset = int.Parse(dataRow[0][14].ToString(),CultureInfo.InvariantCulture);
                            int unitLength = int.Parse(dataRow[0][15].ToString(),CultureInfo.InvariantCulture);

                            _unit = Encoding.Unicode.GetString(_byteArray, unitOffset, unitLength);
                            int strIndex = _unit.IndexOf('\0');
                            if (strIndex != -1)
                                _unit = _unit.Substring(0, strIndex);
                        }
                    }
                }
                return _unit;
            }
        }

        // Process group from the file header or the log type.
        public string ProcessGroup
        {
            get
            {
                // Cached once non-empty; binary files also depend on _isDigital being set
                // beforehand, as Unit does.
                if (String.IsNullOrEmpty(_processGroup))
                {
                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        int schemaVersion = Convert.ToInt32(_byteArray[1]);



                        if (_isDigital)
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";

                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            // Columns 8 and 9 give the process group's offset and byte length in
                            // the header.
                            int processGroupOffset = int.Parse(dataRow[0][8].ToString(),CultureInfo.InvariantCulture);
                            int processGroupLength = int.Parse(dataRow[0][9].ToString(),CultureInfo.InvariantCulture);
                            _processGroup = Encoding.Unicode.GetString(_byteArray, processGroupOffset, processGroupLength);
                            int strIndex = _processGroup.IndexOf('\0');
                            if (strIndex != -1)
                                _processGroup = _processGroup.Substring(0, strIndex);

                        }
                        else
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            int processGroupOffset = int.Parse(dataRow[0][8].ToString(),CultureInfo.InvariantCulture);
                            int processGroupLength = int.Parse(dataRow[0][9].ToString(),CultureInfo.InvariantCulture);
                            _processGroup = Encoding.Unicode.GetString(_byteArray, processGroupOffset, processGroupLength);
                            int strIndex = _processGroup.IndexOf('\0');
                            if (strIndex != -1)
                                _processGroup = _processGroup.Substring(0, strIndex);
                        }
                    }
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        string[] dataLine = csvChanneldataHeaderLines[2].Split(',');
                        _processGroup = dataLine[2];
                    }
                    else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile)
                        _processGroup = "Audit Log";
                    else if (FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                        _processGroup = "Batch Log";
                    else if (FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                    {
                        string[] dataLine = csvChanneldataHeaderLines[0].Split(',');
                        _processGroup = dataLine[5];
                    }
                    else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        string[] dataLine = csvChanneldataHeaderLines[0].Split(',');
                        _processGroup = dataLine[5];
                    }
                }
                return _processGroup;
            }
        }

        public int BatchLogLine
        {
            set
            {
                _currentcsvBatchLogLine = value;
            }
        }

        public int BatchLogLineCount
        {
            get
            {
                return csvChanneldataHeaderLines.Length - 7;
            }
        }

        public DateTime BatchLogDate
        {
            get
            {
                string[] firstLine = csvChanneldataHeaderLines[0].Split(',');
                string dateFormat = firstLine[5];
                // Splits the selected line and keeps its fields for the getters below; the format
                // name comes from field 5 of the first line.
                _csvBatchLogLastLine = csvChanneldataHeaderLines[_currentcsvBatchLogLine].Split(',');
                DateTimeFormatInfo dateTimeFormatInfo = Utility.GetDateFormatInfo(dateFormat);
                var tempDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(_csvBatchLogLastLine[0] + " " + _csvBatchLogLastLine[1], dateTimeFormatInfo);
                return tempDate;
            }
        }

        public string Event
        {
            get
            {
                // Event through DS return fields 2 to 13 of the line last parsed by BatchLogDate;
                // a line with fewer fields throws IndexOutOfRangeException.
                return _csvBatchLogLastLine[2];
            }
        }

        public string Group
        {
            get
            {
                return _csvBatchLogLastLine[3];
            }
        }

        public string Field1Title
        {
            get
            {
                return _csvBatchLogLastLine[4];
            }
        }

        public string Field1
        {
            get
            {
                return _csvBatchLogLastLine[5];
            }
        }

        public string Field2Title
        {
            get
            {
                return _csvBatchLogLastLine[6];
            }
        }

        public string Field2
        {
            get
            {
                return _csvBatchLogLastLine[7];
            }
        }

        public string Field3Title
        {
            get
            {
                return _csvBatchLogLastLine[8];
            }
        }

        public string Field3
        {
            get
            {
                return _csvBatchLogLastLine[9];
            }
        }

        public string Batch
        {
            get
            {
                return _csvBatchLogLastLine[10];
            }
        }

        public string Operator
        {
            get
            {
                return _csvBatchLogLastLine[11];
            }
        }

        public string ScreenInterval
        {
            get
            {
                return _csvBatchLogLastLine[12];
            }
        }

        public string DS
        {
            get
            {
                return _csvBatchLogLastLine[13];
            }
        }

        // Get "Channel Tag" from file header.
        public string ChannelTag
        {
            get
            {
                // Cached once non-empty; audit, alarm and totalizer logs get an empty tag, which
                // is recomputed on each read.
                if (String.IsNullOrEmpty(_channelTag))
                {

                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        int schemaVersion = Convert.ToInt32(_byteArray[1]);

                        bool isAnalog = CheckBinaryFileTypeForAnalogorDigital();

                        if (!isAnalog)
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";

                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            // Columns 4 and 5 give the channel tag's offset and byte length in the
                            // header.
                            int channelTagOffset = int.Parse(dataRow[0][4].ToString(),CultureInfo.InvariantCulture);
                            int channelTagLength = int.Parse(dataRow[0][5].ToString(),CultureInfo.InvariantCulture);
                            _channelTag = Encoding.Unicode.GetString(_byteArray, channelTagOffset, channelTagLength);
                            int strIndex = _channelTag.IndexOf('\0');
                            if (strIndex != -1)
                                _channelTag = _channelTag.Substring(0, strIndex);

                        }
                        else
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";

                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            int channelTagOffset = int.Parse(dataRow[0][4].ToString(),CultureInfo.InvariantCulture);
                            int channelTagLength = int.Parse(dataRow[0][5].ToString(),CultureInfo.InvariantCulture);
                            _channelTag = Encoding.Unicode.GetString(_byteArray, channelTagOffset, channelTagLength);
                            int strIndex = _channelTag.IndexOf('\0');
                            if (strIndex != -1)
                                _channelTag = _channelTag.Substring(0, strIndex);
                        }
                    }
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        // CSV channel files build a comma-joined list of the channel tags;
                        // GetFileDetailInfoListFromFile splits it back into one entry per channel.
                        int channelCount = GetChannelCount();
                        int onChannels = CalculateOnChannels(channelCount);
                        _channelTag = GetChannelTag(channelCount, onChannels);
                    }
                    else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        _channelTag = string.Empty;
                    }

                }

                return _channelTag;
            }
        }

        // Get Appended Channel Tag from file header.
        public string LongChannelTag
        {
            get
            {
                if (String.IsNullOrEmpty(_longChannelTag))
                {

                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        int schemaVersion = Convert.ToInt32(_byteArray[1]);

                        bool isAnalog = CheckBinaryFileTypeForAnalogorDigital();
                        if (!isAnalog)
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            // Columns 6 and 7 give the appended tag's offset and byte length, read
                            // the same way as ChannelTag.
                            int appendChannelTagOffset = int.Parse(dataRow[0][6].ToString(),CultureInfo.InvariantCulture);
                            int appendChannelTagLength = int.Parse(dataRow[0][7].ToString(),CultureInfo.InvariantCulture);

                            _longChannelTag = Encoding.Unicode.GetString(_byteArray, appendChannelTagOffset, appendChannelTagLength);
                            int strIndex = _longChannelTag.IndexOf('\0');
                            if (strIndex != -1)
                                _longChannelTag = _longChannelTag.Substring(0, strIndex);
                        }
                        else // Analog
                        {
                            string queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                            DataRow[] dataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            int appendChannelTagOffset = int.Parse(dataRow[0][6].ToString(),CultureInfo.InvariantCulture);
                            int appendChannelTagLength = int.Parse(dataRow[0][7].ToString(),CultureInfo.InvariantCulture);

                            _longChannelTag = Encoding.Unicode.GetString(_byteArray, appendChannelTagOffset, appendChannelTagLength);
                            int strIndex = _longChannelTag.IndexOf('\0');
                            if (strIndex != -1)
                                _longChannelTag = _longChannelTag.Substring(0, strIndex);
                        }

                    }
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        int channelCount = GetChannelCount();
                        int onChannels = CalculateOnChannels(channelCount);
                        _longChannelTag = GetChannelTag(channelCount, onChannels);
                    }
                    else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        _longChannelTag = string.Empty;
                    }
                }

                return _longChannelTag;
            }
        }

        #endregion

        private string GetChannelTag(int channelCount, int onChannels)
        {
            var channelTag = new StringBuilder();
            for (int currentChannel = 4; currentChannel < 4 + channelCount && 0 < onChannels; currentChannel++)
            {
                channelTag.Append(csvChanneldataHeaderLines[currentChannel].Split(',')[1]);
                channelTag.Append(",");
            }
            string channelTagStr = channelTag.ToString();
            channelTagStr = channelTagStr.Remove(channelTagStr.Length - 1, 1);

            return channelTagStr;
        }

        private int CalculateOnChannels(int noOfChannels)
        {
            int noOfOnChannels = 0;
            // The app settings XML is loaded on first use and shared through GlobalData. The line
            // index of the first channel comes from the val attribute of ChannelDetailOffset.
            if (GlobalData.xmlAppSetting == null)
                GlobalData.LoadAppSettingFile();
            var selctSingleNode =
                GlobalData.xmlAppSetting.SelectSingleNode(
                    "ApplicationSettings/FileInfo/CSVFileInfo/SM2000/ChannelDetailOffset");
            int channelDetailOffset = Convert.ToInt32(selctSingleNode.Attributes["val"].Value);
            for (int i = 0; i < noOfChannels; i++)
            {
                // Counts the channel lines whose field 1 is not "OFF".
                if ((csvChanneldataHeaderLines[i + channelDetailOffset].Split(',')[1] != "OFF") || (string.IsNullOrEmpty(csvChanneldataHeaderLines[i + channelDetailOffset].Split(',')[1])))
                    noOfOnChannels++;
            }
            return noOfOnChannels;
        }

        private int GetChannelCount()
        {
            int noOfChannels = 0;
            // Counts consecutive non-empty lines from index 4 and stops at the first empty or null
            // one, so at most 6 channels (indexes 4 to 9) are found.
            for (int l = 4; l < 10; l++)
            {
                if (string.IsNullOrEmpty(csvChanneldataHeaderLines[l]))
                    break;
                noOfChannels++;
            }
            return noOfChannels;
        }

        private string ExtractInstrumentTag()
        {
            string instrumentTag = string.Empty;

            if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
            {

                if (Convert.ToInt16(_byteArray[1]) == 8)
                {
                    // Schema 8 stores the tag in the header: 42 bytes, that is 21 UTF-16
                    // characters, at offset 158, with NULs removed and spaces trimmed; _isDigital
                    // is not set on this path.
                    string tagName = Encoding.Unicode.GetString(_byteArray, 158, 42); // Offset-158 Length-42 
                    tagName = tagName.Replace("\0", string.Empty);
                    tagName = tagName.Trim();
                    return tagName;
                }
                string searchStr;
                int strOffSet;

                // Other schemas take the tag from the file name. It runs from just after "Anlg" or
                // "Dig" up to "~DS" or the first dot, and this step also sets _isDigital for Unit
                // and ProcessGroup.
                if (CheckBinaryFileTypeForAnalogorDigital())
                {
                    searchStr = "Anlg";
                    strOffSet = 4;
                    _isDigital = false;
                }
                else
                {
                    searchStr = "Dig";
                    strOffSet = 3;
                    _isDigital = true;
                }

                string recordName = _fileName.Substring(_fileName.LastIndexOf("\\", StringComparison.Ordinal));

                // For the name part "\X1AnlgPUMP1.bin", "Anlg" is found at 3, so the tag starts at
                // 7. The dot is at 12, which gives a length of 5 and the tag "PUMP1".
                int tagOffset = recordName.IndexOf(searchStr, StringComparison.Ordinal) + strOffSet;
                int tagLength = 0;

                if (recordName.IndexOf("~DS", StringComparison.Ordinal) >= 0)
                    tagLength = recordName.IndexOf("~DS", StringComparison.Ordinal) - tagOffset;
                else
                    tagLength = recordName.IndexOf('.') - tagOffset;

                instrumentTag = recordName.Substring(tagOffset, tagLength);
            }
            else if (FileType == ArchivedFileTypes.CsvChannelDataFile || FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedBatchLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
            {
                string[] firstLine = csvChanneldataHeaderLines[0].Split(',');
                // CSV and log files keep the instrument tag in field 1 of the first line.
                instrumentTag = firstLine[1];
            }
            
            return instrumentTag;
        }

        #region Public Methods
        public bool CheckBinaryFileTypeForAnalogorDigital()
        {
            // Returns true, meaning analog, when header byte 0 is 0; it needs _byteArray, so it
            // works only for binary files.
            return Convert.ToInt32(_byteArray[0]) == BinaryFileTypeOffset;
        }
        #endregion

        public FileStatusCode FileStatusCode
        {
            // Determine the Channel corrupted state
            // if the count == 0 Channel state is NORMAL
            // if the count > 0 and Count < 10 Channel state is partially corrupted
            // if the count >= 10 Channel state is either corrupted or file is corrupted
            get
            {

                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    int schemaVersion = Convert.ToInt32(_byteArray[1]);



                    string queryString;
                    int corruptionOffset = -1; // Offset for corrupted Byte.
                    int fhFileSize = -1; // Header File Size.
                    int recordSize = -1; // Record Size.

                    switch (ArchiveFileParser.GetChannelType(_fileName))
                    {
                        case ChannelType.Analog:
                            queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                            DataRow[] aDataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            corruptionOffset = int.Parse(aDataRow[0][28].ToString(),CultureInfo.InvariantCulture);
                            fhFileSize = int.Parse(aDataRow[0][20].ToString(),CultureInfo.InvariantCulture);
                            recordSize = int.Parse(aDataRow[0][10].ToString(),CultureInfo.InvariantCulture);

                            break;
                        case ChannelType.Digital:
                            queryString = "SchemaValue=" + schemaVersion.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                            DataRow[] dDataRow = GlobalData.binaryFileStructureDataTable.Select(queryString);

                            corruptionOffset = int.Parse(dDataRow[0][28].ToString(),CultureInfo.InvariantCulture);
                            fhFileSize = int.Parse(dDataRow[0][20].ToString(),CultureInfo.InvariantCulture);
                            recordSize = int.Parse(dDataRow[0][10].ToString(),CultureInfo.InvariantCulture);

                            break;
                    }

                    // Reads the whole file again rather than the 1000-byte buffer, since the flag
                    // is checked in every record.
                    byte[] byteArr = File.ReadAllBytes(_fileName);
                    int recordCount = (byteArr.Length - fhFileSize) / recordSize;

                    _corruptedBlocks.Clear();
                    // Record i's flag sits at the first-record offset plus (i - 1) * recordSize.
                    // With offset 600 and size 1,000, record 1 is checked at 600 and record 3 at
                    // 2,600; only the value 1 counts.
                    for (int i = 1; i <= recordCount; i++)
                    {
                        int corruptedByte = Convert.ToInt32(byteArr[corruptionOffset]);
                        if (corruptedByte == 1)
                            _corruptedBlocks.Add(i);

                        corruptionOffset = corruptionOffset + recordSize;
                    }
                }

                // Non-binary files never fill the list, so they report FileOK.
                if (_corruptedBlocks.Count == 0)
                    return FileStatusCode.FileOK; //Normal
                if (_corruptedBlocks.Count < 10)
                    return FileStatusCode.PartiallyCorrupted; //Partially Corrupted
                return FileStatusCode.FullyCorrupted;//Corrupted
            }
        }

        #region Public Methods
        public void CloseFiles()
        {
            // Releases the reader and the header stream and sets both to null, so repeat calls do
            // nothing. Afterwards RecordEndDate can no longer seek on a binary file, and the
            // decrypted temp copy is left in place.
            if (_streamReader != null)
            {
                _streamReader.Close();
                _streamReader = null;
            }

            if (_fileStream != null)
            {
                _fileStream.Close();
                _fileStream = null;
            }
        }

        public List<BatchFileDetailInfo> GetBatchFileDetailInfoListFromFile()
        {
            List<BatchFileDetailInfo> batchFileDetailInfoList = new List<BatchFileDetailInfo>();
            // Batch entries start at line index 6. The post-decrement loop runs BatchLogLineCount
            // + 1 times, covering every line from 6 to the last.
            int startlineOfCSVBatchFile = 6;

            int totalBatchLogLines = BatchLogLineCount;

            while (totalBatchLogLines-- >= 0)
            {
                // Setting BatchLogLine before each build selects the line that
                // ConstructBatchFileDetailInfo parses.
                BatchLogLine = startlineOfCSVBatchFile++;
                batchFileDetailInfoList.Add(ConstructBatchFileDetailInfo());
            }

            return batchFileDetailInfoList;
        }

        private BatchFileDetailInfo ConstructBatchFileDetailInfo()
        {
            // Object initializers assign in written order, so BatchLogDate runs first and fills
            // _csvBatchLogLastLine before Event through DS read it.
            return
                new BatchFileDetailInfo
                    {
                        BatchLogDate = BatchLogDate,
                        Instrument = InstrumentTag + "(" + InstrumentSerialNumber + ")",
                        Event = Event,
                        Group = Group,
                        Field1Title = Field1Title,
                        Field1 = Field1,
                        Field2Title = Field2Title,
                        Field2 = Field2,
                        Field3Title = Field3Title,
                        Field3 = Field3,
                        Batch = Batch,
                        Operator = Operator,
                        ScreenInterval = ScreenInterval,
                        DS = DS
                    };
        }

        public List<FileDetailInfo> GetFileDetailInfoListFromFile(string fileNameinDB, int isValid)
        {
            // Builds one FileDetailInfo per tag in LongChannelTag; a tag without commas, or a null
            // or empty one, gives a single entry.
            List<FileDetailInfo> fileDetailInfoList = new List<FileDetailInfo>();

            string[] channelTagArray;
            // For binary files, InstrumentTag is read before ProcessGroup below. It sets
            // _isDigital for files other than schema 8, so ProcessGroup picks the matching layout
            // row.
            string tempChannelTag = LongChannelTag;

            if (!String.IsNullOrEmpty(tempChannelTag) && tempChannelTag.IndexOf(',') >= 0)
                channelTagArray = tempChannelTag.Split(',');
            else
                channelTagArray = new[] { tempChannelTag };

            for (int i = 0; i < channelTagArray.Length; i++)
            {
                FileDetailInfo fileDetailInfo = new FileDetailInfo();
                fileDetailInfo.ChannelTag = channelTagArray[i];
                fileDetailInfo.InstrumentSerialNumber = InstrumentSerialNumber;
                fileDetailInfo.InstrumentTag = InstrumentTag;
                fileDetailInfo.ProcessGroup = ProcessGroup;
                if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    string[] channelDataHeaderLines = csvChanneldataHeaderLines[4 + i].Split(',');
                    fileDetailInfo.ChannelName = channelDataHeaderLines[0].Replace('.','_');
                }
                else
                    fileDetailInfo.ChannelName = ChannelName;
                fileDetailInfo.FileName = fileNameinDB;

                // CSV channel files report their own signature check; all other types take the
                // isValid argument.
                if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    fileDetailInfo.FileSignatureInfo = (int)FileSignatureInfo;
                else
                    fileDetailInfo.FileSignatureInfo = isValid;

                // RecordStartDate returns ticks, so 0 becomes 0001-01-01. Neither date getter
                // caches, so both are recomputed for every entry.
                fileDetailInfo.RecordStartDate = new DateTime(RecordStartDate);
                fileDetailInfo.RecordEndDate = RecordEndDate;

                fileDetailInfoList.Add(fileDetailInfo);

            }
            return fileDetailInfoList;
        }
        #endregion
    }
}
