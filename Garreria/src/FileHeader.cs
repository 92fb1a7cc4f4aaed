/*
 * Reads the header of one archived instrument file and exposes its identifying fields as
 * properties: instrument tag and serial number, process group, channel name and tags, start and
 * end times, filter type and batch-log rows. The constructor works out the file kind from the name
 * through FileType. It then buffers one of three things: the first 1000 bytes of a binary file,
 * the first 17 lines of a CSV channel data log, or every line of a plain or decrypted text log.
 * The getters work from that buffer or from the file name, except the end-date getter, which seeks
 * in the still-open binary stream or rereads the whole text file. Binary field positions are
 * looked up in the shared FileStructure table, chosen by the schema byte at offset 1 and by an
 * analog/digital flag from byte 0. The channel-tag and process-group getters rely on _isDigital
 * having been set by an earlier getter such as RecordStartDate, and CloseFiles must come after any
 * binary end-date read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility;
using Application = System.Windows.Forms.Application;
using FilterType = DataManagerPro.BusinessLogic.DTO.FilterType;

namespace Garreria
{
    /// <summary>
    ///     Contains methods for all file header contents.
    /// </summary>
    internal class FileHeader
    {
        /// <summary>
        ///     Offset to go to Binary file type value.
        /// </summary>
        private const int BinaryFileTypeOffset = 0;

        /// <summary>
        ///     DataTable object of structure database.
        /// </summary>
        public static DataTable BinaryFileStructureDataTable;

        /// <summary>
        ///     byte array.
        /// </summary>
        private readonly byte[] _byteArray;

        /// <summary>
        ///     Instrument serial number.
        /// </summary>
        private string _instrumentSerialNumber;

        /// <summary>
        ///     Process group.
        /// </summary>
        private string _processGroup;

        /// <summary>
        ///     Channel tag.
        /// </summary>
        private string _channelTag;

        /// <summary>
        ///     Long channel tag.
        /// </summary>
        private string _longChannelTag;

        /// <summary>
        ///     Instrument tag.
        /// </summary>
        private string _instrumentTag;

        /// <summary>
        ///     File name.
        /// </summary>
        private readonly string _fileName;

        /// <summary>
        ///     Used to store record end date.
        /// </summary>
        private DateTime _recordEndDate;

        /// <summary>
        ///     file size.
        /// </summary>
        private readonly long _fileSize;

        /// <summary>
        ///     Channel name of GARRERIA file.
        /// </summary>
        private string _channelName;

        /// <summary>
        ///     Decryptedfile path.
        /// </summary>
        private readonly string _decryptedFilePath;

        /// <summary>
        ///     Array of values of last line in .csv batch log file.
        /// </summary>
        private string[] _csvBatchLogLastLine;

        /// <summary>
        ///     Whether it is digital channels or not.
        /// </summary>
        private bool _isDigital;

        /// <summary>
        ///     Required csv batch log line.
        /// </summary>
        private int _currentcsvBatchLogLine;

        /// <summary>
        ///     Stores the CSV Channel Data Log file header lines in array.
        /// </summary>
        public string[] CsvChanneldataHeaderLines;

        /// <summary>
        ///     Used to assign the appSetting file as XmlDocument when able to load file.
        /// </summary>
        public static XmlDocument XmlAppSetting;

        /// <summary>
        ///     Used to store the Binary file internal schema value of GARRERIA file
        /// </summary>
        private readonly int _InstrumentFileSchema;

        /// <summary>
        ///     Used to open and load the file into memory stream.
        /// </summary>
        private FileStream _fileStream;

        /// <summary>
        ///     Reader for the file.
        /// </summary>
        private StreamReader _streamReader;

        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="FileHeader" /> class.
        /// </summary>
        /// <param name="archiveFileName">Name of the archive file.</param>
        public FileHeader(string archiveFileName)
        {
            // Reloads the static structure table on every construction, so all instances share
            // whichever table was loaded last; every binary getter below selects its offsets from
            // it.
            GetFileStructureDetail();
            // _fileName has to be assigned before the switch because FileType derives the file
            // kind from it on every access.
            _fileName = archiveFileName;
            var file = new FileInfo(archiveFileName);
            // The length is kept for RecordEndDate, which derives the number of whole data packets
            // in a binary file from it.
            _fileSize = file.Length;

            // File types not listed in this switch load nothing, leaving both the byte buffer and
            // the line array null, so most getters would then throw on first use.
            switch (FileType)
            {
                #region Binary File Type

                // Only the first 1000 bytes are buffered, so every header field the structure
                // table points at must lie inside them; the stream is deliberately left open so
                // RecordEndDate can later seek to the last packet.
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                    _byteArray = new byte[1000];
                    _fileStream = new FileStream(archiveFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                    _fileStream.Read(_byteArray, 0, 1000);
                    // Byte 1 is the schema number; it selects structure-table rows, and the value
                    // 8 switches ChannelName, RecordEndDate and ExtractInstrumentTag to their
                    // schema-8 layouts.
                    _InstrumentFileSchema = Convert.ToInt32(_byteArray[1]);
                    break;

                #endregion

                #region Csv Channel Data Log File Type

                case ArchivedFileTypes.CsvChannelDataFile:
                    // Seventeen lines cover the header, the channel lines read from index 4 onward
                    // and the first data row at index 16; a shorter file leaves nulls at the end
                    // because ReadLine returns null once the stream is exhausted.
                    CsvChanneldataHeaderLines = new string[17];

                    //FileStream object for reading the .csv file for the Channel data log data
                    _fileStream = new FileStream(archiveFileName, FileMode.Open, FileAccess.Read, FileShare.Read);

                    //stream reader object to read the stream of .csv file
                    _streamReader = new StreamReader(_fileStream, Encoding.Default);

                    for (var i = 0; i < 17; i++)
                        CsvChanneldataHeaderLines[i] = _streamReader.ReadLine();

                    // Closing the reader also closes the underlying _fileStream, so nothing stays
                    // open for this type; RecordEndDate opens its own reader on the file when it
                    // needs the last line.
                    _streamReader.Close();
                    break;

                #endregion

                #region Csv audit Log File Type

                case ArchivedFileTypes.CsvAuditLogFile:
                    // Audit, alarm and totalizer logs are held whole, so header lines and data
                    // records share one array and are addressed by fixed line indexes.
                    CsvChanneldataHeaderLines = File.ReadAllLines(archiveFileName, Encoding.Default);
                    break;

                #endregion

                #region Csv Alarm Log File Type

                case ArchivedFileTypes.CsvAlarmLogFile:
                    CsvChanneldataHeaderLines = File.ReadAllLines(archiveFileName, Encoding.Default);
                    break;

                #endregion 

                #region Csv Totalizer Log File Type

                case ArchivedFileTypes.CsvTotalizerLogFile:
                    CsvChanneldataHeaderLines = File.ReadAllLines(archiveFileName, Encoding.Default);
                    break;

                #endregion

                #region Csv audit Log File Type Encrypted

                case ArchivedFileTypes.EncryptedAuditLogFile:
                case ArchivedFileTypes.EncryptedAlarmLogFile:
                case ArchivedFileTypes.EncryptedBatchLogFile:
                case ArchivedFileTypes.EncryptedTotalizerLogFile:
                    // Encrypted logs are decrypted into a fixed folder under the user temp
                    // directory, keeping the archive's own file name, and every later read works
                    // on that copy.
                    var autoTempPath = Path.GetTempPath()+"\\AutoTempEncryptedFiles" ;

                    // Takes the text after the last backslash; a path without any backslash yields
                    // the whole string because LastIndexOf returns -1 and the start becomes 0.
                    var fileName = archiveFileName.Substring(archiveFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);

                    var autoTempDir = new DirectoryInfo(autoTempPath);
                    if (!autoTempDir.Exists)
                        autoTempDir.Create();
                    _decryptedFilePath = autoTempPath + "\\" + fileName;
                    // _decryptedFilePath is read again by RecordEndDate for the encrypted audit,
                    // alarm and totalizer types, so the decrypted copy must remain on disk for the
                    // life of this object.
                    SecurityManager.DecryptFile(archiveFileName, _decryptedFilePath);

                    // Unlike the CSV channel data log, the whole decrypted file is loaded, so
                    // BatchLogLineCount and the last-line logic for encrypted batch logs see every
                    // record.
                    CsvChanneldataHeaderLines = File.ReadAllLines(_decryptedFilePath, Encoding.Default);
                    break;

                    #endregion
            }
        }

        #endregion

        #region File Header Properties

        #region FileType

        /// <summary>
        ///     Gets the type of the file.
        /// </summary>
        /// <value>The type of the file.</value>
        public ArchivedFileTypes FileType
        {
            // Not cached: each access calls Utility.CheckFileType on the file name again and
            // converts the returned value through int to ArchivedFileTypes, so the mapping depends
            // on the numeric values that call returns.
            get
            {
                var fileType = (int)DataManagerPro.BusinessLogic.Classes.Utility.CheckFileType(_fileName);
                return (ArchivedFileTypes)fileType;
            }
        }


        #endregion

        #region ChannelName

        /// <summary>
        ///     Gets the name of the channel.
        /// </summary>
        /// <value>The name of the channel.</value>
        public string ChannelName
        {
            // The result comes from the file name or from a fixed label depending on FileType;
            // _channelName keeps its value between calls, so for binary channel files the
            // file-name scan below only runs while it is still empty.
            get
            {
               
                // For schema 8 the name is cut from fixed positions after the last backslash: six
                // characters starting at position 32, or seven when the seventh of them, at
                // position 38, is a digit; a name too short for these positions throws
                // ArgumentOutOfRangeException.
                if (_InstrumentFileSchema == 8)
                {
                    _channelName = char.IsNumber(_fileName, _fileName.LastIndexOf('\\') + 38)
                        ? _fileName.Substring(_fileName.LastIndexOf('\\') + 32, 7)
                        : _fileName.Substring(_fileName.LastIndexOf('\\') + 32, 6);
                }

                // The token starts at the first "Ch" after the last backslash and is exactly eight
                // characters long; it is cut before the first "A", or before the first "D" when
                // there is no A. For "\Ch01AnlgBoiler~DS1.dat" the token is "Ch01Anlg" and the
                // name "Ch01". A name without "Ch", or with fewer than eight characters after it,
                // throws ArgumentOutOfRangeException.
                if (string.IsNullOrEmpty(_channelName) && FileType == ArchivedFileTypes.BinaryChannelDataFile)
                {
                    var data = _fileName.Substring(_fileName.LastIndexOf('\\'));
                    var data1 = data.Substring(data.IndexOf("Ch", StringComparison.Ordinal), 8);

                    if (data1.Contains("A"))
                    {
                        var index = data1.IndexOf("A", StringComparison.Ordinal);
                        // Because the token begins with "Ch", the index is never 0 here; when
                        // neither letter occurs the previous _channelName is returned unchanged.
                        if (index > 0)
                        {
                            _channelName = data1.Substring(0, index);
                        }
                    }
                    else if (data1.Contains("D"))
                    {
                        var index = data1.IndexOf("D", StringComparison.Ordinal);
                        if (index > 0)
                        {
                            _channelName = data1.Substring(0, index);
                        }
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    // The CSV channel data log covers every channel in one file, so a fixed label
                    // is returned rather than a single channel.
                    _channelName = "Ch All";
                }
                else if (FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // Uses the same eight-character token as for channel files; this branch runs
                    // even when the schema-8 rule above already produced a name, and overwrites it
                    // whenever an A or D is found.
                    var data = _fileName.Substring(_fileName.LastIndexOf('\\'));
                    var data1 = data.Substring(data.IndexOf("Ch", StringComparison.Ordinal), 8);

                    if (data1.Contains("A"))
                    {
                        var index = data1.IndexOf("A", StringComparison.Ordinal);
                        if (index > 0)
                        {
                            // With the example token "Ch01Anlg" this yields "Ch01 Batch".
                            _channelName = data1.Substring(0, index) + " Batch";
                        }
                    }
                    else if (data1.Contains("D"))
                    {
                        var index = data1.IndexOf("D", StringComparison.Ordinal);
                        if (index > 0)
                        {
                            _channelName = data1.Substring(0, index) + " Batch";
                        }
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                {
                    // These log types belong to no channel, so an empty string is returned for
                    // them.
                    _channelName = string.Empty;
                }
                else if (FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                {
                    // Alarm and totalizer logs get fixed display labels instead of a channel name.
                    _channelName = "Alarm Log";
                }
                else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                {
                    _channelName = "Totalizer Log";
                }

                // For file types matched by none of the branches the value from any earlier call,
                // or null, is returned.
                return _channelName;
            }
        }

        #endregion

        #region RecordStartDate

        /// <summary>
        ///     Gets the record start date.
        /// </summary>
        /// <value>The record start date.</value>
        public long RecordStartDate
        {
            // Returns ticks rather than a DateTime; 0 means the CSV date could not be read,
            // because format and index errors in the text branches are swallowed, while errors in
            // the binary branch propagate to the caller.
            get
            {
                //To get RecordStartDate from binary file type
                long iRecordStartDate = 0;

                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // Byte 0 decides analog versus digital, which picks the DataType 0 or 1 row
                    // for this schema, and the outcome is stored in _isDigital for the tag and
                    // process-group getters that read it without checking byte 0 themselves.
                    var iSchemaValue = Convert.ToInt32(_byteArray[1]);
                    var bAnlgOrDigFileType = CheckBinaryFileTypeForAnalogorDigital();
                    _isDigital = !bAnlgOrDigFileType;
                    if (_isDigital)
                    {
                        var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                        // No matching row makes result[0] throw IndexOutOfRangeException, which is
                        // not caught here.
                        var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                        // Column 25 gives the byte offset of an 8-byte count in the buffer. Adding
                        // the ticks of DateTime.MinValue plus 1600 years, that is 1 January 1601,
                        // converts it to .NET ticks, so the stored value counts 100-nanosecond
                        // units from that date.
                        var dataValueOffset = int.Parse(result[0][25].ToString());
                        return BitConverter.ToInt64(_byteArray, dataValueOffset) + DateTime.MinValue.AddYears(1600).Ticks;
                    }
                    else
                    {
                        // Same lookup for analog files, using the DataType 0 row of the schema.
                        var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                        var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                        var dataValueOffset = int.Parse(result[0][25].ToString());
                        return BitConverter.ToInt64(_byteArray, dataValueOffset) + DateTime.MinValue.AddYears(1600).Ticks;
                    }

                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    try
                    {
                        // Index 16 is the first data row after the 17-line header read in the
                        // constructor; a null or empty line leaves the result at 0. The date
                        // format token comes from field 5 of the first line, and the timestamp is
                        // fields 0 and 1 joined by a space.
                        if (!string.IsNullOrEmpty(CsvChanneldataHeaderLines[16]))
                        {
                            var dateFormat = Utility.GetDateFormatInfo(CsvChanneldataHeaderLines[0].Split(',')[5]);
                            var recordStartDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(CsvChanneldataHeaderLines[16].Split(',')[0] + " " + CsvChanneldataHeaderLines[16].Split(',')[1], dateFormat);
                            iRecordStartDate = recordStartDate.Ticks;
                        }
                    }
                    catch (FormatException)
                    {
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile)
                {
                    try
                    {
                        // Audit logs carry their first record at index 6, with the format token in
                        // field 5 of the first line.
                        var dateFormat = Utility.GetDateFormatInfo(CsvChanneldataHeaderLines[0].Split(',')[5]);
                        var recordStartDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(CsvChanneldataHeaderLines[6].Split(',')[0] + " " + CsvChanneldataHeaderLines[6].Split(',')[1], dateFormat);
                        iRecordStartDate = recordStartDate.Ticks;
                    }
                    catch (FormatException)
                    {
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                {
                    try
                    {
                        // Alarm logs keep the format token in field 7 of the first line and their
                        // first record at index 8.
                        var dateFormat = Utility.GetDateFormatInfo(CsvChanneldataHeaderLines[0].Split(',')[7]);
                        var recordStartDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(CsvChanneldataHeaderLines[8].Split(',')[0] + " " + CsvChanneldataHeaderLines[8].Split(',')[1], dateFormat);
                        iRecordStartDate = recordStartDate.Ticks;
                    }
                    catch (FormatException)
                    {
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }
                else if (FileType == ArchivedFileTypes.CsvTotalizerLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                {
                    try
                    {
                        // Totalizer logs use field 7 for the format token and index 16 for the
                        // first record.
                        var dateFormat = Utility.GetDateFormatInfo(CsvChanneldataHeaderLines[0].Split(',')[7]);
                        var recordStartDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(CsvChanneldataHeaderLines[16].Split(',')[0] + " " + CsvChanneldataHeaderLines[16].Split(',')[1], dateFormat);
                        iRecordStartDate = recordStartDate.Ticks;
                    }
                    catch (FormatException)
                    {
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }
                else if (FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                {
                    try
                    {
                        // Encrypted batch logs follow the audit-log layout: format token in field
                        // 5 and first record at index 6.
                        var dateFormat = Utility.GetDateFormatInfo(CsvChanneldataHeaderLines[0].Split(',')[5]);
                        var recordStartDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(CsvChanneldataHeaderLines[6].Split(',')[0] + " " + CsvChanneldataHeaderLines[6].Split(',')[1], dateFormat);
                        iRecordStartDate = recordStartDate.Ticks;
                    }
                    catch (FormatException)
                    {
                    }
                    catch (IndexOutOfRangeException)
                    {
                    }
                }

                return iRecordStartDate;
            }
        }

        #endregion

        #region FilterType
        /// <summary>
        /// Gets Filter Value.
        /// </summary>
        public FilterType FilterType
        {
            // Binary files read one byte at the offset held in column 29 of the schema row and
            // cast it to FilterType; CSV channel and batch logs inspect the first data row; every
            // other type returns Unknown.
            get
            {
                FilterType filterType = FilterType.Unknown;

                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    var iSchemaValue = Convert.ToInt32(_byteArray[1]);
                    var bAnlgOrDigFileType = CheckBinaryFileTypeForAnalogorDigital();
                    string dataRowExpression;
                    // Unlike the date getters, this does not update _isDigital, although it makes
                    // the same analog/digital row choice.
                    if (bAnlgOrDigFileType)
                        dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                    else
                        dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                    var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                    var filterValueOffset = int.Parse(result[0][29].ToString(), CultureInfo.InvariantCulture);
                    filterType = (FilterType)Convert.ToInt32(_byteArray[filterValueOffset]);

                }
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile || FileType == ArchivedFileTypes.CsvBatchLogFile)
                {
                    // A first data row containing the text "max,min" marks a max/min log; any
                    // other non-empty row counts as instant, and an empty or null row leaves
                    // Unknown.
                    if (!string.IsNullOrEmpty(CsvChanneldataHeaderLines[16]))
                    {
                        filterType = CsvChanneldataHeaderLines[16].Contains("max,min") ? FilterType.MaxMin : FilterType.Instant;
                    }
                }

                return filterType;
            }
        }
        #endregion

        #region RecordEndDate

        /// <summary>
        ///     Gets the record end date.
        /// </summary>
        /// <value>The record end date.</value>
        public DateTime RecordEndDate
        {
            // Binary files read the last data packet through _fileStream, plain text logs rescan
            // the whole file, and the encrypted batch log uses the last line already in memory.
            // Types not handled return the value left in _recordEndDate, initially
            // DateTime.MinValue.
            get
            {
                var tempTime = new byte[8];

                // iNoOfRecords receives the 4-byte value that is used below as the millisecond
                // step between samples.
                var iNoOfRecords = new byte[4];
                var iRecordHedLength = new byte[2];
                //To get RecordEndDate from binary file type
                if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    var iSchemaValue = Convert.ToInt32(_byteArray[1]);
                    var bAnlgOrDigFileType = CheckBinaryFileTypeForAnalogorDigital();
                    // Sets _isDigital exactly as RecordStartDate does, so either getter can
                    // prepare the tag and process-group getters.
                    _isDigital = !bAnlgOrDigFileType;
                    if (_isDigital)
                    {
                        var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                        var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                        //get Record Section length from database												
                        var dataValueOffset = int.Parse(result[0][23].ToString(), CultureInfo.InvariantCulture);
                        // Column 20 is the byte count that precedes the packets and column 10 the
                        // length of each packet; for digital files the reading position comes from
                        // column 23.
                        var packetSize = int.Parse(result[0][20].ToString(), CultureInfo.InvariantCulture);
                        var dataPacketLength = int.Parse(result[0][10].ToString(), CultureInfo.InvariantCulture);
                        // Integer division counts whole packets: with 1024 preceding bytes,
                        // 4096-byte packets and a 13312-byte file this gives 3, and
                        // readingStartPos becomes the column-23 offset plus 2 × 4096, inside the
                        // last packet.
                        var noOfDataPackets = (_fileSize - packetSize) / dataPacketLength;
                        var readingStartPos = dataValueOffset + ((int)noOfDataPackets - 1) * dataPacketLength;
                        _fileStream.Seek((long)readingStartPos, SeekOrigin.Begin);
                        // The 2-byte value at that position is the record count of the last
                        // packet, which decides how far past the packet start its final timestamp
                        // lies.
                        _fileStream.Read(iRecordHedLength, 0, 2);
                        var recLength = BitConverter.ToInt16(iRecordHedLength, 0);
                        int fileNameOffset;
                        // Each record takes 12 bytes, and the fixed skip is 16 bytes for schema 8
                        // and 8 otherwise. Continuing the example with recLength 10 and schema 8:
                        // 1024 + 16 + 8192 + 120 = 9352, where 8 bytes are then read as the
                        // timestamp.
                        if (iSchemaValue == 8)
                            fileNameOffset = packetSize + 16 + (((int)noOfDataPackets - 1) * dataPacketLength) +
                                             (recLength * 12);
                        else
                            fileNameOffset = packetSize + 8 + (((int)noOfDataPackets - 1) * dataPacketLength) +
                                             (recLength * 12);
                        _fileStream.Seek((long)fileNameOffset, SeekOrigin.Begin);
                        _fileStream.Read(tempTime, 0, 8);
                        _recordEndDate = new DateTime(BitConverter.ToInt64(tempTime, 0));
                        // The raw value is taken as ticks from year 1, and the added 1600 years
                        // match the 1601-based offset used in RecordStartDate.
                        _recordEndDate = _recordEndDate.AddYears(1600);
                    }
                    else
                    {
                        var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                        var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                        //get Record Section length from database												
                        var dataValueOffset = int.Parse(result[0][25].ToString(), CultureInfo.InvariantCulture);
                        var packetSize = int.Parse(result[0][20].ToString(), CultureInfo.InvariantCulture);
                        var dataPacketLength = int.Parse(result[0][10].ToString(), CultureInfo.InvariantCulture);
                        var noOfDataPackets = (_fileSize - packetSize) / dataPacketLength;
                        // For analog files other than schema 8 the packet header is read at the
                        // column-25 offset: 8-byte start time, 4-byte interval, then 2-byte record
                        // count.
                        var readingStartPos = dataValueOffset + ((int)noOfDataPackets - 1) * dataPacketLength;

                        // For Version Build 8
                        if (iSchemaValue == 8)
                        {
                            //get Record Section length from database												
                            var dataValueOffset1 = int.Parse(result[0][23].ToString(), CultureInfo.InvariantCulture);
                            // Schema 8 starts at the column-23 offset instead and stores the
                            // fields in another order: 2-byte record count, 8-byte start time, 4
                            // bytes that are read and not used, then the 4-byte interval.
                            var readingStartPos1 = dataValueOffset1 + ((int)noOfDataPackets - 1) * dataPacketLength;

                            var byteTime = new byte[4];

                            _fileStream.Seek((long)readingStartPos1, SeekOrigin.Begin);
                            _fileStream.Read(iRecordHedLength, 0, 2);
                            _fileStream.Read(tempTime, 0, 8);
                            _fileStream.Read(byteTime, 0, 4);
                            _fileStream.Read(iNoOfRecords, 0, 4);
                        }
                        else
                        {
                            _fileStream.Seek((long)readingStartPos, SeekOrigin.Begin);
                            _fileStream.Read(tempTime, 0, 8);
                            _fileStream.Read(iNoOfRecords, 0, 4);
                            _fileStream.Read(iRecordHedLength, 0, 2);
                        }
                        // Both layouts leave the same three buffers filled, so the remaining
                        // calculation is shared.
                        var recLength = BitConverter.ToInt16(iRecordHedLength, 0);
                        long recordDataTimeInterval = BitConverter.ToInt32(iNoOfRecords, 0);

                        _recordEndDate = new DateTime(BitConverter.ToInt64(tempTime, 0));
                        _recordEndDate = _recordEndDate.AddYears(1600);
                        // The end time is the packet start plus the span of its samples. With
                        // recLength 12 and an interval of 1000 ms, a max/min file adds (12 - 2) /
                        // 2 × 1000 = 5000 ms, otherwise (12 - 1) × 1000 = 11000 ms; integer
                        // division rounds an odd count down. The FilterType property re-reads the
                        // filter byte from the buffer.
                        if (FilterType == FilterType.MaxMin)
                            _recordEndDate = _recordEndDate.AddMilliseconds((double)((recLength - 2) / 2 * recordDataTimeInterval));
                        else
                            _recordEndDate = _recordEndDate.AddMilliseconds((double)((recLength - 1) * recordDataTimeInterval));
                    }
                    // Formatting with milliseconds and parsing the string back drops any ticks
                    // below one millisecond; the parse follows the current culture's rules.
                    _recordEndDate = Convert.ToDateTime(_recordEndDate.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                }
                //To get RecordEndDate from csv channel data log file  type
                else if (FileType == ArchivedFileTypes.CsvChannelDataFile ||
                         FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile ||
                         FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                {
                    var tempdata = string.Empty;

                    // Each type keeps its date format token in a different field of the first
                    // line: 5 for audit and channel data logs, 7 for alarm and totalizer logs.
                    if (FileType == ArchivedFileTypes.CsvAuditLogFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[5];
                    }
                    else if (FileType == ArchivedFileTypes.CsvAlarmLogFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[7];
                    }
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[5];
                    }
                    else if (FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[7];
                    }                 

                    // The file is read again from disk because the channel data log array holds
                    // only its first 17 lines.
                    _streamReader = new StreamReader(_fileName, Encoding.Default);

                    var lineData = string.Empty;
                    var lastValidLine = string.Empty;
                    // After the loop lineData is the final line and lastValidLine the one before
                    // it, because a line is kept as lastValidLine only when more input follows it.
                    while (_streamReader.Peek() != -1)
                    {
                        lineData = _streamReader.ReadLine();
                        if (_streamReader.Peek() != -1)
                        {
                            lastValidLine = lineData;
                        }
                    }

                    // The final line is tried first, and any failure, for example a closing line
                    // without date and time fields, falls back to the line before it. If the
                    // fallback fails too the exception leaves the getter; an empty file fails both
                    // times, because splitting an empty string yields a single field.
                    var data = lineData.Split(',');
                    var dateFormat = Utility.GetDateFormatInfo(tempdata);
                    DateTime recordEndDate;
                    try
                    {
                        recordEndDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(data[0] + " " + data[1], dateFormat);
                    }
                    catch (Exception)
                    {
                        data = lastValidLine.Split(',');
                        recordEndDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(data[0] + " " + data[1], dateFormat);
                    }
                    _streamReader.Close();
                    _recordEndDate = recordEndDate;
                }
                //To get RecordEndDate from encrypted csv log file  type
                else if (FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile ||
                         FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                {
                    var tempdata = string.Empty;
                    if (FileType == ArchivedFileTypes.EncryptedAuditLogFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[5];
                    }
                    else if (FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[7];
                    }
                    else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                    {
                        tempdata = CsvChanneldataHeaderLines[0].Split(',')[7];
                    }

                    // Encrypted types are scanned in their decrypted temp copy, with the same
                    // last-line and fallback logic as the plain text branch.
                    _streamReader = new StreamReader(_decryptedFilePath, Encoding.Default);

                    var lineData = string.Empty;
                    var lastValidLine = string.Empty;
                    while (_streamReader.Peek() != -1)
                    {
                        lineData = _streamReader.ReadLine();
                        if (_streamReader.Peek() != -1)
                        {
                            lastValidLine = lineData;
                        }
                    }

                    
                    var data = lineData.Split(',');
                    var dateFormat = Utility.GetDateFormatInfo(tempdata);
                    DateTime recordEndDate;
                    try
                    {
                        recordEndDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(data[0] + " " + data[1], dateFormat);
                    }
                    catch (Exception)
                    {
                        data = lastValidLine.Split(',');
                        recordEndDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(data[0] + " " + data[1], dateFormat);
                    }
                    _streamReader.Close();
                    _recordEndDate = recordEndDate;
                }
                else if (FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                {
                    // Uses the last line already loaded in the constructor, with no fallback, so a
                    // last line that cannot be parsed makes the getter throw.
                    var tempdata = CsvChanneldataHeaderLines[0].Split(',')[5];
                    var data = CsvChanneldataHeaderLines[CsvChanneldataHeaderLines.Length - 1].Split(',');

                    var dateFormat = Utility.GetDateFormatInfo(tempdata);
                    var recordEndDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(data[0] + " " + data[1], dateFormat);

                    _recordEndDate = recordEndDate;
                }
                return _recordEndDate;
            }
        }

        #endregion

        #region InstrumentTag

        /// <summary>
        ///     Gets the instrument tag.
        /// </summary>
        /// <value>The instrument tag.</value>
        public string InstrumentTag
        {
            // Computed once and cached; because the check is for an empty string, an empty tag is
            // recomputed on every call.
            get
            {
                if (string.IsNullOrEmpty(_instrumentTag))
                {
                    _instrumentTag = ExtractInstrumentTag();
                }
                return _instrumentTag;
            }
        }

        #endregion

        #region InstrumentSerialNumber

        /// <summary>
        ///     Gets the instrument serial number.
        /// </summary>
        /// <value>The instrument serial number.</value>
        public string InstrumentSerialNumber
        {
            // Binary serial numbers are cached once non-empty, but text log types re-read header
            // field 3 on every call. Any exception, such as a missing structure row or an offset
            // past the 1000-byte buffer, makes the getter return an empty string instead.
            get
            {
                try
                {
                    if (string.IsNullOrEmpty(_instrumentSerialNumber))
                    {
                        //To get instrument serial number binary file type
                        if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                        {
                            var iSchemaValue = Convert.ToInt32(_byteArray[1]);
                            var bAnlgOrDigFileType = CheckBinaryFileTypeForAnalogorDigital();
                            // Records the analog/digital decision in _isDigital as the date
                            // getters do, but only while no serial number has been cached yet.
                            _isDigital = !bAnlgOrDigFileType;
                            if (_isDigital)
                            {
                                var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                                var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                                // Columns 2 and 3 give the byte offset and byte length of UTF-16
                                // text, so a length of 20 bytes yields 10 characters; the result
                                // is cut at the first NUL character.
                                var dataValueOffset = int.Parse(result[0][2].ToString());
                                var dataValueLength = int.Parse(result[0][3].ToString());
                                _instrumentSerialNumber = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                                int index = _instrumentSerialNumber.IndexOf('\0');
                                if (index != -1)
                                {
                                    _instrumentSerialNumber = _instrumentSerialNumber.Substring(0, index);
                                }
                            }
                            else
                            {
                                var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                                var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                                var dataValueOffset = int.Parse(result[0][2].ToString());
                                var dataValueLength = int.Parse(result[0][3].ToString());
                                _instrumentSerialNumber = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                                int index = _instrumentSerialNumber.IndexOf('\0');
                                if (index != -1)
                                {
                                    _instrumentSerialNumber = _instrumentSerialNumber.Substring(0, index);
                                }
                            }
                        }
                    }

                    if (FileType == ArchivedFileTypes.CsvChannelDataFile || FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedBatchLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        var data = CsvChanneldataHeaderLines[0].Split(',');
                        // Field 3 of the first header line, with NUL characters removed and
                        // surrounding spaces trimmed.
                        _instrumentSerialNumber = data[3].Replace("\0", string.Empty).Trim();
                    }

                  

                    return _instrumentSerialNumber;
                }
                catch (IndexOutOfRangeException)
                {
                    return string.Empty;
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        #region ProcessGroup

        /// <summary>
        ///     Gets the process group.
        /// </summary>
        /// <value>The process group.</value>
        public string ProcessGroup
        {
            // Cached once non-empty. The binary branch chooses the DataType row from _isDigital
            // without reading byte 0, so it relies on a getter that sets the flag, such as
            // RecordStartDate, having run first; before that the flag is false and the analog row
            // is used.
            get
            {
                if (string.IsNullOrEmpty(_processGroup))
                {
                    //To get process group binary file type
                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        var iSchemaValue = Convert.ToInt32(_byteArray[1]);

                        //For Analog and BinaryBatchFileType file type CheckBinaryFileTypeForAnalogorDigital function returns true
                        //For Digital and BinaryStateFileType file type CheckBinaryFileTypeForAnalogorDigital function returns false
                        if (_isDigital)
                        {
                            var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                            var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                            // Columns 8 and 9 hold the offset and byte length of the UTF-16
                            // process-group text in the buffer, which is cut at the first NUL.
                            var dataValueOffset = int.Parse(result[0][8].ToString());
                            var dataValueLength = int.Parse(result[0][9].ToString());
                            _processGroup = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                            int index = _processGroup.IndexOf('\0');
                            if (index != -1)
                            {
                                _processGroup = _processGroup.Substring(0, index);
                            }
                        }
                        else
                        {
                            var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                            var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                            var dataValueOffset = int.Parse(result[0][8].ToString());
                            var dataValueLength = int.Parse(result[0][9].ToString());
                            _processGroup = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                            int index = _processGroup.IndexOf('\0');
                            if (index != -1)
                            {
                                _processGroup = _processGroup.Substring(0, index);
                            }
                        }
                    }
                    // Get Process Group Name for csv channel data log file type
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        // CSV channel data logs keep the group in field 2 of the third header
                        // line.
                        var data = CsvChanneldataHeaderLines[2].Split(',');
                        _processGroup = data[2];
                    }
                    // Get Process Group Name for  csv audit log file type
                    else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile)
                    {
                        // Audit and batch logs get fixed labels instead of a value read from the
                        // file.
                        _processGroup = "Audit Log";
                    }
                    //Get Process Group Name for BatchLog file type
                    else if (FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                    {
                        _processGroup = "Batch Log";
                    }
                    // Get Process Group Name for Alarm and Encrypted Alarm Log file type
                    else if (FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile)
                    {
                        // Alarm and totalizer logs take field 5 of the first header line.
                        var data = CsvChanneldataHeaderLines[0].Split(',');
                        _processGroup = data[5];
                    }
                    else if (FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
                    {
                        var data = CsvChanneldataHeaderLines[0].Split(',');
                        _processGroup = data[5];
                    }
                }

                return _processGroup;
            }
        }

        #endregion

        /// <summary>
        ///     Sets the line no to fetch data.
        /// </summary>
        /// <value>The line no.</value>
        public int BatchLogLine
        {
            // Index into CsvChanneldataHeaderLines of the batch-log row that BatchLogDate reads
            // next; it is not range-checked here.
            set
            {
                _currentcsvBatchLogLine = value;
            }
        }

        /// <summary>
        ///     Gets the Line count of .csv batch log file.
        /// </summary>
        /// <value>The line count.</value>
        public int BatchLogLineCount
        {
            get
            {
                // Total line count less seven, so a 20-line log gives 13; the line array must
                // already be loaded, otherwise this throws NullReferenceException.
                return CsvChanneldataHeaderLines.Length - 7;
            }
        }

        #region BatchLog Header Properties

        /// <summary>
        ///     Gets the Batchlog date.
        /// </summary>
        /// <value>The Batch log date.</value>
        public DateTime BatchLogDate
        {
            // Must be read after BatchLogLine is set and before Event through DS, because this
            // getter splits the selected row into _csvBatchLogLastLine. Those getters return
            // fields 2 to 13 of that row and throw NullReferenceException if no row was split yet.
            get
            {
                // The date format token is field 5 of the first line, and the timestamp is fields
                // 0 and 1 of the selected row.
                var dateFormat = Utility.GetDateFormatInfo(CsvChanneldataHeaderLines[0].Split(',')[5]);
                _csvBatchLogLastLine = CsvChanneldataHeaderLines[_currentcsvBatchLogLine].Split(',');
                var batchLogDate = CultureSupport.ParseDateTimeIrrespectiveToCulture(_csvBatchLogLastLine[0] + " " + _csvBatchLogLastLine[1], dateFormat);
                return batchLogDate;
            }
        }

        ///  <summary>
        /// 	Gets the batch event.
        ///  </summary>
        public string Event
        {
            get
            {
                // A row with fewer than 14 fields makes this or a later field getter throw
                // IndexOutOfRangeException.
                return _csvBatchLogLastLine[2];
            }
        }

        /// <summary>
        ///     Gets the batch group.
        /// </summary>
        public string Group
        {
            get
            {
                return _csvBatchLogLastLine[3];
            }
        }

        /// <summary>
        ///     Gets the first batch field 1.
        /// </summary>
        public string Field1Title
        {
            get
            {
                return _csvBatchLogLastLine[4];
            }
        }

        /// <summary>
        ///     Gets the first batch field 1.
        /// </summary>
        public string Field1
        {
            get
            {
                return _csvBatchLogLastLine[5];
            }
        }

        /// <summary>
        ///     Gets the first batch field 2.
        /// </summary>
        public string Field2Title
        {
            get
            {
                return _csvBatchLogLastLine[6];
            }
        }

        /// <summary>
        ///     Gets the first batch field 2.
        /// </summary>
        public string Field2
        {
            get
            {
                return _csvBatchLogLastLine[7];
            }
        }

        /// <summary>
        ///     Gets the first batch field 3.
        /// </summary>
        public string Field3Title
        {
            get
            {
                return _csvBatchLogLastLine[8];
            }
        }

        /// <summary>
        ///     Gets the first batch field 3.
        /// </summary>
        public string Field3
        {
            get
            {
                return _csvBatchLogLastLine[9];
            }
        }

        /// <summary>
        ///     Gets the batch name.
        /// </summary>
        public string Batch
        {
            get
            {
                return _csvBatchLogLastLine[10];
            }
        }

        /// <summary>
        ///     Gets the batch op.
        /// </summary>
        public string Operator
        {
            get
            {
                return _csvBatchLogLastLine[11];
            }
        }

        /// <summary>
        ///     Gets the batch arch intervalrate.
        /// </summary>
        public string ScreenInterval
        {
            get
            {
                return _csvBatchLogLastLine[12];
            }
        }

        /// <summary>
        ///     Gets the batch ds.
        /// </summary>
        public string DS
        {
            get
            {
                return _csvBatchLogLastLine[13];
            }
        }

        #endregion

        /// <summary>
        ///     Gets the channel tag.
        /// </summary>
        /// <value>The channel tag.</value>
        public string ChannelTag
        {
            // Follows the same caching and _isDigital dependency as ProcessGroup, with columns 4
            // and 5 giving the offset and byte length. CSV channel data logs return the
            // comma-joined channel names, and for types not listed, such as the encrypted batch
            // log, the field keeps its initial null.
            get
            {
                if (string.IsNullOrEmpty(_channelTag))
                {
                    //To get channel tag binary file type
                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        var iSchemaValue = Convert.ToInt32(_byteArray[1]);
                        //For Analog and BinaryBatchFileType file type CheckBinaryFileTypeForAnalogorDigital function returns true
                        //For Digital and BinaryStateFileType file type CheckBinaryFileTypeForAnalogorDigital function returns falses
                        if (_isDigital)
                        {
                            var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                            var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                            var dataValueOffset = int.Parse(result[0][4].ToString());
                            var dataValueLength = int.Parse(result[0][5].ToString());
                            _channelTag = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                            int index = _channelTag.IndexOf('\0');
                            if (index != -1)
                            {
                                _channelTag = _channelTag.Substring(0, index);
                            }
                        }
                        else
                        {
                            var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                            var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                            var dataValueOffset = int.Parse(result[0][4].ToString());
                            var dataValueLength = int.Parse(result[0][5].ToString());
                            _channelTag = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                            int index = _channelTag.IndexOf('\0');
                            if (index != -1)
                            {
                                _channelTag = _channelTag.Substring(0, index);
                            }
                        }
                    }
                    // Fetch on channel names for all channles for csv Batch log type
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        //find  number of channels from line 4 to 9
                        var noOfChannels = CalculateNoofChannels();
                        // The channel count is the number of consecutive non-empty lines from
                        // index 4, while the count of channels not set to OFF only decides whether
                        // any names are returned.
                        var onChannels = CalculateOnChannels(noOfChannels);
                        _channelTag = GetChannelTag(noOfChannels, onChannels);
                    }
                    //Get blank channel for any file type
                    else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                    {
                        _channelTag = string.Empty;
                    }
                }

                return _channelTag;
            }
        }

        /// <summary>
        ///     Gets the long channel tag.
        /// </summary>
        /// <value>The long channel tag.</value>
        public string LongChannelTag
        {
            // Mirrors ChannelTag using columns 6 and 7; for CSV channel data logs it returns the
            // same joined list that ChannelTag builds.
            get
            {
                if (string.IsNullOrEmpty(_longChannelTag))
                {
                    //To get long channel tag binary file type
                    if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
                    {
                        var iSchemaValue = Convert.ToInt32(_byteArray[1]);
                        //For Analog and BinaryBatchFileType file type CheckBinaryFileTypeForAnalogorDigital function returns true
                        //For Digital and BinaryStateFileType file type CheckBinaryFileTypeForAnalogorDigital function returns falses
                        if (_isDigital)
                        {
                            var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 1";
                            var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                            var dataValueOffset = int.Parse(result[0][6].ToString(), CultureInfo.InvariantCulture);
                            var dataValueLength = int.Parse(result[0][7].ToString(), CultureInfo.InvariantCulture);
                            _longChannelTag = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                            int index = _longChannelTag.IndexOf('\0');

                            if (index != -1)
                            {
                                _longChannelTag = _longChannelTag.Substring(0, index);
                            }
                        }
                        else
                        {
                            var dataRowExpression = "SchemaValue=" + iSchemaValue.ToString(CultureInfo.InvariantCulture) + " and DataType = 0";
                            var result = BinaryFileStructureDataTable.Select(dataRowExpression);
                            var dataValueOffset = int.Parse(result[0][6].ToString(), CultureInfo.InvariantCulture);
                            var dataValueLength = int.Parse(result[0][7].ToString(), CultureInfo.InvariantCulture);
                            _longChannelTag = Encoding.Unicode.GetString(_byteArray, dataValueOffset, dataValueLength);
                            int index = _longChannelTag.IndexOf('\0');
                            if (index != -1)
                            {
                                _longChannelTag = _longChannelTag.Substring(0, index);
                            }
                        }
                    }
                    // Fetch on channel names for all channles for csv Batch log type
                    else if (FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        //find  number of channels from line 4 to 9
                        var noOfChannels = CalculateNoofChannels();
                        var onChannels = CalculateOnChannels(noOfChannels);
                        _longChannelTag = GetChannelTag(noOfChannels, onChannels);
                    }
                    //Get blank channel for any file type
                    else if (FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
                    {
                        _longChannelTag = string.Empty;
                    }
                }

                return _longChannelTag;
            }
        }

        /// <summary>
        ///     Gets the channel tag.
        /// </summary>
        /// <param name="noOfChannels">The no of channels.</param>
        /// <returns>Channel tag.</returns>
        private string GetChannelTag(int noOfChannels, int onChannels)
        {
            var sbLongChannelTag = new StringBuilder();
            for (var i = 4; i < 4 + noOfChannels && 0 < onChannels; i++)
            {
                sbLongChannelTag.Append(CsvChanneldataHeaderLines[i].Split(',')[1]);
                sbLongChannelTag.Append(",");
            }
            var sChannelTags = sbLongChannelTag.ToString();
            // The length check keeps Remove from throwing when no name was appended.
            if (sChannelTags.Length > 0)
                sChannelTags = sChannelTags.Remove(sChannelTags.Length - 1, 1);
            return sChannelTags;
        }

        /// <summary>
        ///     Calculates the no of channels.
        /// </summary>
        /// <returns>On channels</returns>
        private int CalculateOnChannels(int noOfChannels)
        {
            int onChannels = 0;
            // The settings document is loaded once and shared by all instances. After a failed
            // load it is an empty document, so SelectSingleNode returns null and the following
            // line throws NullReferenceException.
            if (XmlAppSetting == null) LoadAppsettingFile();
            var detailOffset = XmlAppSetting.SelectSingleNode("ApplicationSettings/FileInfo/CSVFileInfo/SM2000/ChannelDetailOffset");
            // The val attribute gives the index of the first channel detail line, so channel i is
            // read from line detOffset + i.
            int detOffset = Convert.ToInt32(detailOffset.Attributes["val"].Value);

            for (var i = 0; i < noOfChannels; i++)
            {
                // Counts every line whose second field is anything other than "OFF", empty values
                // included; a line with no comma throws IndexOutOfRangeException.
                if (CsvChanneldataHeaderLines[i + detOffset].Split(',')[1] != "OFF" || string.IsNullOrEmpty(CsvChanneldataHeaderLines[i + detOffset].Split(',')[1]))
                    onChannels++;
            }
            return onChannels;
        }

        /// <summary>
        ///     Calculates the no of channels.
        /// </summary>
        /// <returns>No of channels</returns>
        private int CalculateNoofChannels()
        {
            int noOfChannels = 0;
            for (var i = 4; i < 10; i++)
            {
                if (CsvChanneldataHeaderLines[i] != string.Empty)
                    noOfChannels++;
                else
                    break;
            }
            return noOfChannels;
        }

        /// <summary>
        ///     Extract Instrument Tag from FileName.
        /// </summary>
        private string ExtractInstrumentTag()
        {
            var instTag = string.Empty;

            if (FileType == ArchivedFileTypes.BinaryChannelDataFile || FileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                // Schema 8 keeps the tag in the buffer: 42 bytes at offset 158, that is 21 UTF-16
                // characters, with NULs removed and whitespace trimmed. This path does not update
                // _isDigital.
                if (Convert.ToInt16(_byteArray[1]) == 8)
                {
                    var insttag8 = Encoding.Unicode.GetString(_byteArray, 158, 42);
                    insttag8 = insttag8.Replace("\0", string.Empty);
                    insttag8 = insttag8.Trim();
                    return insttag8;
                }
                else
                {
                    // Other schemas take the tag from the file name, starting right after "Anlg"
                    // or "Dig" according to byte 0, and sets _isDigital to match.
                    var bAnlgOrDigFileType = CheckBinaryFileTypeForAnalogorDigital();
                    string type;
                    int wordLength;
                    if (bAnlgOrDigFileType)
                    {
                        type = "Anlg";
                        wordLength = 4;
                        _isDigital = false;
                    }
                    else
                    {
                        type = "Dig";
                        wordLength = 3;
                        _isDigital = true;
                    }

                    var fileName = _fileName.Substring(_fileName.LastIndexOf("\\", StringComparison.Ordinal));
                    // For "\Ch01AnlgBoiler~DS1.dat" the start is 5 + 4 = 9 and "~DS" is at 15, so
                    // the length is 6 and the tag is "Boiler".
                    var tagStartPosition = fileName.IndexOf(type, StringComparison.Ordinal) + wordLength;
                    int tagEndPosition;
                    if (fileName.IndexOf("~DS", StringComparison.Ordinal) >= 0)
                    {
                        tagEndPosition = fileName.IndexOf("~DS", StringComparison.Ordinal) - tagStartPosition;
                    }
                    else
                    {
                        // Without "~DS" the tag ends at the first dot after the last backslash, so
                        // a dot inside the tag itself would end it early.
                        tagEndPosition = fileName.IndexOf('.') - tagStartPosition;
                    }

                    instTag = fileName.Substring(tagStartPosition, tagEndPosition);
                }
            }
            else if (FileType == ArchivedFileTypes.CsvChannelDataFile || FileType == ArchivedFileTypes.CsvAuditLogFile || FileType == ArchivedFileTypes.CsvAlarmLogFile || FileType == ArchivedFileTypes.EncryptedAuditLogFile || FileType == ArchivedFileTypes.EncryptedAlarmLogFile || FileType == ArchivedFileTypes.EncryptedBatchLogFile || FileType == ArchivedFileTypes.EncryptedTotalizerLogFile || FileType == ArchivedFileTypes.CsvTotalizerLogFile)
            {
                // Text logs keep the instrument tag in field 1 of the first header line.
                var data = CsvChanneldataHeaderLines[0].Split(',');
                instTag = data[1];
            }

            return instTag;
        }

        /// <summary>
        ///     Checks the type of the binary file for Analog or Digital.
        /// </summary>
        /// <returns>Analog or Digital</returns>
        public bool CheckBinaryFileTypeForAnalogorDigital()
        {
            // Only a zero byte at offset 0 counts as analog; any other value is treated as
            // digital.
            return Convert.ToInt32(_byteArray[BinaryFileTypeOffset]) == 0 ? true : false;//For Analog and BinaryBatchFileType file type CheckBinaryFileTypeForAnalogorDigital function returns true
            //For Digital and BinaryStateFileType file type CheckBinaryFileTypeForAnalogorDigital function returns falses,to show the  digital files on screen.
        }

        /// <summary>
        /// Closes the Streams.
        /// </summary>
        public void CloseFiles()
        {
            // Each stream is set to null after disposal, so a repeated call does nothing.
            // Afterwards RecordEndDate for binary files has no stream left to seek in.
            if (_streamReader != null)
            {
                _streamReader.Close();
                _streamReader.Dispose();
                _streamReader = null;
            }
            if (_fileStream != null)
            {
                _fileStream.Close();
                _fileStream.Dispose();
                _fileStream = null;
            }
        }

        /// <summary>
        /// Read the Appsetting.xml file and store it in a string
        /// </summary>
        public static void LoadAppsettingFile()
        {
            // A new empty document is assigned before loading, so after a missing file
            // XmlAppSetting is non-null and CalculateOnChannels will not retry. Only
            // FileNotFoundException is caught and shown in a message box; other load errors
            // propagate to the caller.
            XmlAppSetting = new XmlDocument();
            try
            {
                // The configuration file is expected in the application's startup folder.
                var xmlPath = Application.StartupPath + "\\applicationconfiguration.xml";
                XmlAppSetting.Load(xmlPath);
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                MessageBox.Show(Utility.GetNlsString("application_configuration_file_not_found") + "_" + fileNotFoundException.Message);
            }
        }

        /// <summary>
        /// Loads every row of FileStructure from structure.mdb into a new DataTable and replaces
        /// the shared static reference. The binary getters later select rows by SchemaValue and
        /// DataType and read offsets and lengths from fixed column positions. On a null connection
        /// or any exception the failure is logged, and the previous table, or null on the first
        /// call, stays in place.
        /// </summary>
        public static void GetFileStructureDetail()
        {
            try
            {
                var FileStructureConnectionRead = DatabaseManager.OpenDatabaseConnection("structure.mdb");
                if (FileStructureConnectionRead != null)
                {
                    OleDbCommand fileStructureCommand = FileStructureConnectionRead.CreateCommand();
                    fileStructureCommand.CommandText = "select * from FileStructure";
                    var dataAdapter = new OleDbDataAdapter(fileStructureCommand);
                    var structureDataTable = new DataTable();
                    dataAdapter.Fill(structureDataTable);
                    // The table is filled completely before it is published, so the getters never
                    // see a partly loaded table.
                    BinaryFileStructureDataTable = structureDataTable;
                    FileStructureConnectionRead.Close();
                }
                else
                {
                    WriteToLog(Utility.GetNlsString("couldnot_open_structure_database"));
                }
            }
            catch (Exception ex)
            {
                WriteToLog("ERR-172501: " + ex.Message);
            }
        }

        /// <summary>
        /// Writes one message and closes the application log straight after, so each entry is
        /// written on its own and the log is not held open between calls.
        /// </summary>
        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }

        #endregion
    }
}
