/*
 * Imports archived instrument files into a folder tree under DbLocation and records them in
 * databases. Callers set SourceFile, DbLocation and, for the FileDetails writes, an open
 * Connection, then call one of the three Copy...ToDestination methods. Each method checks the file
 * and parses its header. It then builds a destination path from the header's tag, serial number
 * and, for most types, process group and channel, and asks a DoesFileExist check whether to go
 * ahead. If so, it writes FileDetails rows over Connection (or batch-log rows into a separate
 * batch database) and then overwrites the destination copy with the source. The parsed header, the
 * validity flag and the current process group live in instance fields shared between these steps,
 * and a static lock serializes FileDetails writes across instances.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Garreria
{
    /// <summary>
    /// Holds state for one source file at a time: the header, validity and group fields are
    /// overwritten on every Copy call, so two calls on one instance at once would read each other's
    /// header.
    /// </summary>
    public class FileImporter
    {
        /// <summary>
        /// Connection to the database holding the FileDetails table. It is supplied through
        /// Connection and used as given, never opened here, so it must already be open when an
        /// import begins a transaction on it.
        /// </summary>
        private OleDbConnection _oledbConnection;
        /// <summary>
        /// Connection to the separate batch-log database; OpenDatabaseConnection replaces it with a
        /// new connection on each batch import, and the batch importers close it when done.
        /// </summary>
        private OleDbConnection _batchdbConnection;
        /// <summary>
        /// Static, so the lock taken in ImportFileToDatabase and ImportFileDetailToDataBase
        /// serializes FileDetails writes across every FileImporter instance, not just within one.
        /// </summary>
        private static readonly object Locker = new object();
        /// <summary>
        /// Full path of the file being imported; the file name is taken as the text after the last
        /// backslash.
        /// </summary>
        private string _sourceFileName;
        private long _fileSize;
        /// <summary>
        /// Header parsed from the source by CopyFileToDestination and parsed again by DoesFileExist
        /// when a destination copy exists; ImportFileToDatabase and ImportBatchLogFileToDatabase
        /// read it afterwards, so it must be set before they run.
        /// </summary>
        private FileHeader _fileHeader;
        /// <summary>
        /// Value written to the isvalid column: 0 for most files; 1 and then 2 for CSV channel
        /// data, because CopySignatureFile always ends at 2; and 3 for PRIDERIX files whose header
        /// or record count fails the check.
        /// </summary>
        private int _isValid;
        /// <summary>
        /// Root of the archive tree, and also where the batch database and the TempEncryptedFiles
        /// folder live. The name stored in FileDetails is the destination path with this root and
        /// one backslash removed.
        /// </summary>
        private string _dbLocation;
        /// <summary>
        /// Header for PRIDERIX log files, parsed by the PRIDERIX copy methods and replaced by
        /// DoesPRIDERIXFileExist when a destination copy exists.
        /// </summary>
        private PRIDERIXLogFileHeader _priderixLogFileHeader;
        /// <summary>
        /// Process group of the current pass in CopyPRIDERIXAlarmTotalizerFileToDestination, passed
        /// explicitly to the import so the value survives DoesPRIDERIXFileExist replacing the
        /// header.
        /// </summary>
        private string _processGroup;

        public string DbLocation
        {
            get { return _dbLocation; }
            set { _dbLocation = value; }
        }

        /// <summary>
        /// Exposes the validity flag so ImportPRIDERIXFileToDatabase can hand it to the header when
        /// building FileDetailInfo records.
        /// </summary>
        public int IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        public string SourceFile
        {
            get { return _sourceFileName; }
            set { _sourceFileName = value; }
        }

        public long FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }

        /// <summary>
        /// The caller must assign an open connection before any FileDetails import; nothing in this
        /// class opens it.
        /// </summary>
        public OleDbConnection Connection
        {
            get { return _oledbConnection; }
            set { _oledbConnection = value; }
        }

        #region validate file
        /// <summary>
        /// Cheap checks made before any header parsing, in this order: non-empty file, known type,
        /// and a minimum name length for binary files. The reason text is filled only when
        /// isRetryImport is true; otherwise a false result comes with an empty message. A missing
        /// file makes FileInfo.Length throw FileNotFoundException, an IOException, which the
        /// callers' handlers catch.
        /// </summary>
        private static bool IsFileValid(string fileName, out string whyNotValid, bool isRetryImport)
        {
            whyNotValid = string.Empty;
            var fileInfo = new FileInfo(fileName);
            var fileType = DataManagerPro.BusinessLogic.Classes.Utility.CheckFileType((object)fileName);
            // With no backslash, LastIndexOf gives -1 and the whole string is kept; for
            // C:\in\abc.bin the result is abc.bin.
            var strFilename = fileName.Substring(fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
            if (fileInfo.Length == 0)
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("corrupted_file_size_is_zero");
                return false;
            }
            if (fileType == ArchivedFileTypes.UnknownArchiveFileType)
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("unknown_file_type");
                return false;
            }

            // Both binary types need a file name of at least 26 characters: a 9-character name
            // such as abc12.bin is rejected here, while longer names go on to header parsing.
            if (((fileType == ArchivedFileTypes.BinaryChannelDataFile) || (fileType == ArchivedFileTypes.BinaryBatchDataFile)) && (strFilename.Length < 26))
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("corrupted_or_binary_file_not_supported");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins, so a file lacking both serial
        /// number and tag reports the serial-number message. As in IsFileValid, messages are set
        /// only on retry.
        /// </summary>
        private bool IsFileHeaderValid(FileHeader fileHeader, out string whyNotValid, bool isRetryImport)
        {
            whyNotValid = string.Empty;
            var fileType = fileHeader.FileType;
            if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                if (fileHeader.CsvChanneldataHeaderLines[0] == null || fileHeader.CsvChanneldataHeaderLines[0].Trim() == string.Empty)
                {
                    if (isRetryImport)
                        whyNotValid = Utility.GetNlsString("csv_file_version_not_supported");
                    return false;
                }
            }

            if (string.IsNullOrEmpty(fileHeader.InstrumentSerialNumber))
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("serial_number_not_found");
                return false;
            }

            // A serial number that is present but has a character outside the allowed range gets
            // the same message as a missing one.
            if (!IsSerialNumberValid(fileHeader.InstrumentSerialNumber))
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("serial_number_not_found");
                return false;
            }

            if (string.IsNullOrEmpty(fileHeader.InstrumentTag))
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("corrupted_file_or_file_not_supported");
                return false;
            }


            // Audit logs need at least four header lines and a first line with six or more
            // comma-separated fields. Split gives one more field than there are commas, so
            // "a,b,c,d,e" has 5 fields and fails, while "a,b,c,d,e,f" passes.
            if ((fileType == ArchivedFileTypes.CsvAuditLogFile) || (fileType == ArchivedFileTypes.EncryptedAuditLogFile))
            {
                if (fileHeader.CsvChanneldataHeaderLines.Length < 4)
                {
                    if (isRetryImport)
                        whyNotValid = Utility.GetNlsString("header_information_missing");
                    return false;
                }
                string[] csvheaders = fileHeader.CsvChanneldataHeaderLines[0].Split(',');
                if (csvheaders.Length < 6)
                {
                    if (isRetryImport)
                        whyNotValid = Utility.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
            }

            // Alarm logs need eight fields, that is at least seven commas, in the first header
            // line.
            if ((fileType == ArchivedFileTypes.CsvAlarmLogFile) || (fileType == ArchivedFileTypes.EncryptedAlarmLogFile))
            {
                string[] csvheaders = fileHeader.CsvChanneldataHeaderLines[0].Split(',');
                if (csvheaders.Length < 8)
                {
                    if (isRetryImport)
                        whyNotValid = Utility.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
            }

            // Totalizer logs use the same eight-field rule as alarm logs.
            if ((fileType == ArchivedFileTypes.CsvTotalizerLogFile) || (fileType == ArchivedFileTypes.EncryptedTotalizerLogFile))
            {
                string[] csvheaders = fileHeader.CsvChanneldataHeaderLines[0].Split(',');
                if (csvheaders.Length < 8)
                {
                    if (isRetryImport)
                        whyNotValid = Utility.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
            }

            // CSV channel data repeats the six-field rule after the blank-line check above.
            if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                string[] csvheaders = fileHeader.CsvChanneldataHeaderLines[0].Split(',');
                if (csvheaders.Length < 6)
                {
                    if (isRetryImport)
                        whyNotValid = Utility.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
            }

            // This tests the header's own FileType, which is separate from the
            // Utility.CheckFileType result tested in IsFileValid.
            if (fileType == ArchivedFileTypes.UnknownArchiveFileType)
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("unknown_file_type");
                return false;
            }

            // A signature file passes with true, but on retry the message is still filled, so a
            // caller can get true together with a non-empty reason.
            if(fileType == ArchivedFileTypes.SignatureFile)
            {
                if (isRetryImport)
                    whyNotValid = Utility.GetNlsString("signature_file_cannot_import");
                return true;
            }
            
            return true;
        }

        /// <summary>
        /// Accepts only characters whose codes lie between 47 and 122 inclusive. That covers '/',
        /// digits, letters and the punctuation between them such as ':', '@', '[' and '_'; a space
        /// (32) or '-' (45) fails. An empty string passes, but the caller tests for empty first.
        /// '/' is allowed here and turned into '_' when the serial number becomes part of a folder
        /// name.
        /// </summary>
        private static bool IsSerialNumberValid(string serialNumber)
        {
            var charArray = serialNumber.ToCharArray();
            foreach (var c in charArray)
            {
                var ch = (int)c;
                if (ch < 47 || ch > 122)
                    return false;
            }
            return true;
        }

        #endregion

        #region Copy Source to Destination

        /// <summary>
        /// Main path for non-PRIDERIX files: validate, parse, build the destination folder, decide
        /// with DoesFileExist whether to proceed, write database rows, then overwrite the
        /// destination with the source. Returns true only when that last copy completed, and false
        /// with errorMessage otherwise; the message is empty when validation failed outside a
        /// retry. Exceptions while writing FileDetails rows are swallowed inside
        /// ImportFileToDatabase, so they neither stop the copy nor change the result.
        /// </summary>
        internal bool CopyFileToDestination(bool isRetryImport, out string errorMessage)
        {
            // The binary structure table is static on FileHeader and is loaded on first use,
            // before any header is parsed.
            if (FileHeader.BinaryFileStructureDataTable == null)
            {
                FileHeader.GetFileStructureDetail();
            }
            var returnStatus = false;

            var destinationPath = new StringBuilder(_dbLocation);
            try
            {
                // The root is created before validation, so it exists even when the file is then
                // rejected.
                if (!Directory.Exists(destinationPath.ToString()))
                {
                    Directory.CreateDirectory(destinationPath.ToString());
                }

                if (!IsFileValid(_sourceFileName, out errorMessage, isRetryImport))
                {
                    return false;
                }

                // The header is kept in _fileHeader because ImportFileToDatabase and
                // ImportBatchLogFileToDatabase read it later instead of receiving it as a
                // parameter.
                _fileHeader = new FileHeader(_sourceFileName);
                if (!IsFileHeaderValid(_fileHeader, out errorMessage, isRetryImport))
                {
                    return false;
                }
                
                // For root D:\Archive, tag TIC1, serial AB/12, group G1 and channel Flow, the
                // folder becomes D:\Archive\TIC1(AB_12)\G1\Flow. '/' is replaced because .NET
                // paths treat it as a separator and it would add another folder level.
                destinationPath.Append("\\" + _fileHeader.InstrumentTag);
                destinationPath.Append("(" + _fileHeader.InstrumentSerialNumber.Replace('/', '_') + ")");
                // Only the CSV audit log type goes under a fixed Audit Log folder; every other
                // type, the encrypted audit log included, uses group and channel.
                if (_fileHeader.FileType == ArchivedFileTypes.CsvAuditLogFile)
                {
                    destinationPath.Append("\\Audit Log");
                }
                else
                {
                    destinationPath.Append("\\" + _fileHeader.ProcessGroup);
                    destinationPath.Append("\\" + _fileHeader.ChannelName);
                }

                var strFilename = _sourceFileName.Substring(_sourceFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                if (!Directory.Exists(destinationPath.ToString()))
                {
                    Directory.CreateDirectory(destinationPath.ToString());
                }

                // From here destinationPath names the target file, not the folder.
                destinationPath = destinationPath.Append("\\" + strFilename);
                
                // CSV channel data is flagged 1 and then 2 by CopySignatureFile, which also copies
                // a companion signature file if one exists; all other types get 0.
                if (_fileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    _isValid = 1;
                    CopySignatureFile(destinationPath.ToString());
                }
                else if (_fileHeader.FileType == ArchivedFileTypes.BinaryChannelDataFile)
                {
                    _isValid = 0;
                }
                else
                {
                    _isValid = 0;
                }

                var updateRecord = false;
                string errorMsg;
                // Despite its name, DoesFileExist returns true when the import may go ahead. That
                // happens when no copy exists, when the existing copy has a different start time,
                // or when the source extends it; updateRecord is set only in the last case.
                var doesFileExist = DoesFileExist(destinationPath.ToString(), ref updateRecord, out errorMsg);
                if (doesFileExist)
                {
                    // For D:\Archive\TIC1(AB_12)\G1\Flow\x.csv with root D:\Archive, the stored
                    // name is TIC1(AB_12)\G1\Flow\x.csv: the root's length plus one for the
                    // backslash is cut off.
                    var fileNameinDB = destinationPath.ToString().Substring(_dbLocation.Length + 1);
                    //copy bathlog records directly
                    if (_fileHeader.FileType == ArchivedFileTypes.EncryptedBatchLogFile)
                    {
                        // Encrypted batch logs go into the batch database line by line instead of
                        // into FileDetails.
                        ImportBatchLogFileToDatabase();
                        // CloseFiles runs before the copy and again in finally, so on success it
                        // is called twice.
                        _fileHeader.CloseFiles();
                        // Overwrite is allowed because DoesFileExist has already accepted the
                        // existing copy as older or different and cleared its read-only flag;
                        // without that, File.Copy would throw UnauthorizedAccessException.
                        File.Copy(_sourceFileName, destinationPath.ToString(), true);
                        returnStatus = true;
                    }
                    else
                    {
                        // updateRecord true makes ImportFileToDatabase update rows directly
                        // instead of looking for duplicates first.
                        ImportFileToDatabase(fileNameinDB, updateRecord, isRetryImport);
                        _fileHeader.CloseFiles();
                        File.Copy(_sourceFileName, destinationPath.ToString(), true);
                        returnStatus = true;
                    }
                }
                else
                {
                    // The reason from DoesFileExist is passed on and the result stays false; no
                    // rows are written and nothing is copied.
                    errorMessage = errorMsg;
                }
            }
            catch (IOException ioe)
            {
                // Error codes follow the exception class: 172601 for I/O, 172602 for access,
                // 172603 for data errors and 172604 for anything else. The last two also carry the
                // stack trace.
                errorMessage = "ERR-172601: " + ioe.Message;
                returnStatus = false;
            }
            catch (UnauthorizedAccessException uae)
            {
                errorMessage = "ERR-172602: " + uae.Message;
                returnStatus = false;
            }
            catch (DataException de)
            {
                errorMessage = "ERR-172603: " + de.StackTrace + ":" + de.Message;
                returnStatus = false;
            }
            catch (Exception ex)
            {
                errorMessage = "ERR-172604: " + ex.StackTrace + ":" + ex.Message;
                returnStatus = false;
            }
            finally
            {
                // Also runs after the early returns, so a header parsed before a failed header
                // check is closed. When validation failed before parsing, _fileHeader may still
                // hold the header from an earlier call, and that one is closed again.
                if (_fileHeader != null)
                {
                    _fileHeader.CloseFiles();
                }
            }
            return returnStatus;
        }

        /// <summary>
        /// Copies one PRIDERIX alarm or totalizer log into a folder for every process group the
        /// header lists, importing FileDetails rows for each. returnStatus turns true once any
        /// group is imported and is never reset, while validFile and errorMessage reflect the last
        /// group handled. With no process groups the loop does not run, and the result is false
        /// with an empty message. Exceptions other than I/O and access errors pass to the caller
        /// after the header is closed.
        /// </summary>
        internal bool CopyPRIDERIXAlarmTotalizerFileToDestination(bool isRetryImport, out string errorMessage, out bool validFile)
        {
            validFile = false;
            errorMessage = string.Empty;
            var returnStatus = false;
            var strFilename = _sourceFileName.Substring(_sourceFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
            var destinationPath = new StringBuilder(_dbLocation);
            try
            {
                if (!Directory.Exists(destinationPath.ToString()))
                {
                    Directory.CreateDirectory(destinationPath.ToString());
                }

                if (!IsFileValid(_sourceFileName, out errorMessage, isRetryImport))
                {
                    return false;
                }

                _priderixLogFileHeader = new PRIDERIXLogFileHeader(_sourceFileName);
                
                // isRetryImport is not passed to the shared utility, so the message it puts into
                // errorMessage does not depend on it.
                if (!DataManagerPro.BusinessLogic.Classes.Utility.IsPRIDERIXFileHeaderValid(_priderixLogFileHeader, ref errorMessage))
                {
                    return false;
                }
                destinationPath.Append("\\" + _priderixLogFileHeader.InstrumentTag);
                destinationPath.Append("(" + _priderixLogFileHeader.InstrumentSerialNumber.Replace('/', '_') + ")");

                // handling mulitple process groups
                string tempFilePath = destinationPath.ToString();
                // tempFilePath keeps Root\Tag(Serial) so each pass can rebuild the path from it.
                // For groups G1 and G2 with channel Alarm, the passes produce
                // ...\TIC1(AB_12)\G1\Alarm\file and ...\TIC1(AB_12)\G2\Alarm\file.
                List<string> processGroups = _priderixLogFileHeader.GetProcessGroups();
                foreach (string processGroup in processGroups)
                {
                    // Clearing and re-appending is needed because the previous pass appended
                    // group, channel and file name to the same builder.
                    destinationPath.Remove(0, destinationPath.Length);
                    destinationPath.Append(tempFilePath);
                    // The group is set on the header before the import and also kept in
                    // _processGroup, which is what the import call receives.
                    _priderixLogFileHeader.ProcessGroup = processGroup;
                    _processGroup = processGroup;
                    destinationPath.Append("\\" + processGroup);
                    destinationPath.Append("\\" + _priderixLogFileHeader.ChannelName);
                    
                    if (!Directory.Exists(destinationPath.ToString()))
                    {
                        try
                        {
                            Directory.CreateDirectory(destinationPath.ToString());
                        }
                        catch (ArgumentException)
                        {
                            // A path .NET rejects, for example one with characters not allowed in
                            // paths, gives ArgumentException. Returning here ends the whole loop,
                            // so groups already copied stay copied while the result is false.
                            errorMessage = LanguageStringManager.GetNlsString("invalid_file");
                            return false;
                        }
                        catch (Exception ex)
                        {
                            errorMessage = ex.Message;
                            return false;
                        }
                    }

                    destinationPath = destinationPath.Append("\\" + strFilename);
                    // Reset on each pass so a group marked 3 does not carry that mark to the next.
                    _isValid = 0;
                    
                    #region check already exists and import records to db

                    var updateRecord = false;
                    // validFile is set true on each pass and cleared only by the header and record
                    // check below.
                    validFile = true;
                    string errorMsg;
                    // When a destination copy exists, this call parses the source again into
                    // _priderixLogFileHeader, replacing the instance used so far in this loop.
                    var doesFileExist = DoesPRIDERIXFileExist(destinationPath.ToString(), ref updateRecord, out errorMsg);
                    var fileNameinDB = destinationPath.ToString().Substring(_dbLocation.Length + 1);
                    // Utility.IsValidRecords is given the header's record count and the source
                    // path. Failing that check or the header's own check marks the rows 3 and the
                    // file invalid, but the file is still imported and copied.
                    if (!(_priderixLogFileHeader.IsValidHeader && DataManagerPro.BusinessLogic.Classes.Utility.IsValidRecords(_priderixLogFileHeader.RecordCount, _sourceFileName)))
                    {
                        _isValid = 3;
                        validFile = false;
                    }
                    if (doesFileExist)
                    {
                        // The name stored in the database is relative, such as
                        // TIC1(AB_12)\G1\Alarm\file, and so differs for each group.
                        ImportPRIDERIXFileToDatabase(isRetryImport, fileNameinDB, updateRecord, _processGroup);
                        _priderixLogFileHeader.CloseFiles();
                        File.Copy(_sourceFileName, destinationPath.ToString(), true);
                        returnStatus = true;
                    }
                    else
                    {
                        // A skipped group only records its message; later groups still run and may
                        // still set returnStatus to true.
                        errorMessage = errorMsg;
                    }
                    #endregion
                }
            }
            catch (IOException ioe)
            {
                // Unlike CopyFileToDestination, these handlers pass on the bare exception message
                // without an error code.
                errorMessage = ioe.Message;
                returnStatus = false;
            }
            catch (UnauthorizedAccessException uae)
            {
                errorMessage = uae.Message;
                returnStatus = false;
            }
            finally
            {
                if (_priderixLogFileHeader != null)
                {
                    _priderixLogFileHeader.CloseFiles();
                }
            }
            return returnStatus;
        }

        /// <summary>
        /// Builds one FileDetailInfo for each row the header yields for this group, passing the
        /// relative name and the current IsValid value, and hands them to
        /// ImportFileDetailToDataBase. The update flag comes from DoesPRIDERIXFileExist and is true
        /// only when the source has the same start as an existing copy and a later end.
        /// </summary>
        internal void ImportPRIDERIXFileToDatabase(bool isRetryImport, string fileNameinDB, bool update, string processGroup)
        {
            List<FileDetailInfo> listFileDetailInfo;
            listFileDetailInfo = _priderixLogFileHeader.GetFileDetailInfoListFromFile(fileNameinDB, IsValid, processGroup);
            ImportFileDetailToDataBase(isRetryImport, listFileDetailInfo, update);
        }

        /// <summary>
        /// Writes each FileDetailInfo to FileDetails in its own transaction, holding the static
        /// lock for the whole list. With update false it first looks for a row with the same serial
        /// number, tag, group, channel name, channel tag and start time. No row means insert, a row
        /// with an earlier endtime means update endtime and FileName, and anything else means no
        /// change. With update true it updates directly without looking, so the connection must be
        /// open with no pending transaction.
        /// </summary>
        public void ImportFileDetailToDataBase(bool isRetryImport, List<FileDetailInfo> fileDetailInfoList, bool update)
        {
            lock (Locker)
            {
                // A parameter object can belong to only one command's collection at a time, which
                // is why every command's Parameters is cleared after use before the same objects
                // are added to another command.
                OleDbCommand oleDbCommandIns = new OleDbCommand();
                OleDbCommand oleDbCommandUpd = new OleDbCommand();
                OleDbCommand oleDbSelectCommand = new OleDbCommand();

                // The same nine parameter objects serve the select, insert and update commands.
                // OleDb binds '?' markers by position, so the order of Parameters.Add must match
                // the order of '?' in each statement; the names play no part.
                OleDbParameter serialnumberParameter = new OleDbParameter("@InstrumentSerialNumber", OleDbType.VarChar);
                OleDbParameter instrumentTagParameter = new OleDbParameter("@InstrumentTag", OleDbType.VarChar);
                OleDbParameter processGroupParameter = new OleDbParameter("@ProcessGroup", OleDbType.VarChar);
                OleDbParameter channelNameParameter = new OleDbParameter("@ChannelName", OleDbType.VarChar);
                OleDbParameter channelTagParameter = new OleDbParameter("@ChannelTag", OleDbType.VarChar);
                OleDbParameter filenameParameter = new OleDbParameter("@FileName", OleDbType.VarChar);
                OleDbParameter recordstartdateParameter = new OleDbParameter("@recordstartdate", OleDbType.Date);
                OleDbParameter recordenddateParameter = new OleDbParameter("@recordenddate", OleDbType.Date);
                OleDbParameter isFileValidParameter = new OleDbParameter("@IsFileValid", OleDbType.Integer);

                try
                {
                    // Rows match on six keys; FileName and endtime are not part of the match, so a
                    // record stored under another file name still finds its row.
                    oleDbSelectCommand.CommandText = "select * from  Filedetails where InstrumentSerialNumber=? and InstrumentTag = ? and ProcessGroup=? and ChannelName=? and ChannelTag=? and StartTime like ? ";
                    oleDbCommandIns.CommandText = "Insert into FileDetails(InstrumentSerialNumber,InstrumentTag,ProcessGroup,ChannelName,ChannelTag,FileName,starttime,endtime,isvalid) values(?,?,?,?,?,?,?,?,?)";
                    oleDbCommandUpd.CommandText = "Update Filedetails set endtime=?, FileName=? where InstrumentSerialNumber=? and InstrumentTag = ? and ProcessGroup=? and ChannelName=? and ChannelTag=? and StartTime like ?";

                    foreach (FileDetailInfo fileDetailInfo in fileDetailInfoList)
                    {
                        // One transaction per record: a failed record rolls back alone, and
                        // earlier records stay committed.
                        OleDbTransaction trans = _oledbConnection.BeginTransaction();
                        if (!update)
                        {
                            serialnumberParameter.Value = fileDetailInfo.InstrumentSerialNumber;
                            oleDbSelectCommand.Parameters.Add(serialnumberParameter);

                            instrumentTagParameter.Value = fileDetailInfo.InstrumentTag;
                            oleDbSelectCommand.Parameters.Add(instrumentTagParameter);

                            processGroupParameter.Value = fileDetailInfo.ProcessGroup;
                            oleDbSelectCommand.Parameters.Add(processGroupParameter);

                            channelNameParameter.Value = fileDetailInfo.ChannelName;
                            oleDbSelectCommand.Parameters.Add(channelNameParameter);

                            channelTagParameter.Value = fileDetailInfo.ChannelTag;
                            oleDbSelectCommand.Parameters.Add(channelTagParameter);

                            recordstartdateParameter.Value = fileDetailInfo.RecordStartDate;
                            oleDbSelectCommand.Parameters.Add(recordstartdateParameter);


                            // A command run on a connection with a pending local transaction must
                            // have that transaction assigned, so the select joins trans.
                            oleDbSelectCommand.Connection = _oledbConnection;
                            oleDbSelectCommand.Transaction = trans;
                            // GetDuplicateFileDetailInfo clears the select's parameters on
                            // success, which frees them for the insert or update below.
                            DataTable dt = GetDuplicateFileDetailInfo(ref oleDbSelectCommand);
                            if (dt != null)
                            {
                                // No matching row, so all nine columns are inserted, with isvalid
                                // taking FileSignatureInfo from the record.
                                if (dt.Rows.Count == 0)
                                {
                                    oleDbCommandIns.Connection = _oledbConnection;
                                    //Insert into Filedetails
                                    serialnumberParameter.Value = fileDetailInfo.InstrumentSerialNumber;
                                    oleDbCommandIns.Parameters.Add(serialnumberParameter);

                                    instrumentTagParameter.Value = fileDetailInfo.InstrumentTag;
                                    oleDbCommandIns.Parameters.Add(instrumentTagParameter);

                                    processGroupParameter.Value = fileDetailInfo.ProcessGroup;
                                    oleDbCommandIns.Parameters.Add(processGroupParameter);

                                    channelNameParameter.Value = fileDetailInfo.ChannelName;
                                    oleDbCommandIns.Parameters.Add(channelNameParameter);

                                    channelTagParameter.Value = fileDetailInfo.ChannelTag;
                                    oleDbCommandIns.Parameters.Add(channelTagParameter);

                                    filenameParameter.Value = fileDetailInfo.FileName;
                                    oleDbCommandIns.Parameters.Add(filenameParameter);

                                    recordstartdateParameter.Value = fileDetailInfo.RecordStartDate;
                                    oleDbCommandIns.Parameters.Add(recordstartdateParameter);

                                    recordenddateParameter.Value = fileDetailInfo.RecordEndDate;
                                    oleDbCommandIns.Parameters.Add(recordenddateParameter);

                                    isFileValidParameter.Value = fileDetailInfo.FileSignatureInfo;
                                    oleDbCommandIns.Parameters.Add(isFileValidParameter);

                                    oleDbCommandIns.Transaction = trans;
                                    try
                                    {
                                        // Each successful write is committed and followed by a
                                        // one-second pause, so a list of 30 records spends at
                                        // least 30 seconds here while holding the static lock.
                                        oleDbCommandIns.ExecuteNonQuery();
                                        oleDbCommandIns.Transaction.Commit();
                                        Thread.Sleep(1000);
                                    }
                                    catch (OleDbException ode1)
                                    {
                                        // Only OleDbException is caught per record: the record is
                                        // logged with its file name and rolled back, and the loop
                                        // goes on to the next.
                                        WriteToLog("EX123 " + ode1.Message + filenameParameter.Value);
                                        if (oleDbCommandIns.Transaction != null)
                                        {
                                            oleDbCommandIns.Transaction.Rollback();
                                        }
                                    }
                                    // Cleared whether the insert succeeded or failed, so the next
                                    // record can reuse the parameters.
                                    oleDbCommandIns.Parameters.Clear();
                                }
                                else if (fileDetailInfo.RecordEndDate > Convert.ToDateTime(dt.Rows[0]["endtime"]))
                                {
                                    //Update Filedetails
                                    recordenddateParameter.Value = fileDetailInfo.RecordEndDate;
                                    // Only the first matching row's endtime is compared. With a
                                    // stored endtime of 10:00, a record ending 10:30 updates the
                                    // row to 10:30 with the new FileName; a record ending at 10:00
                                    // or earlier falls to the commit-only branch.
                                    oleDbCommandUpd.Parameters.Add(recordenddateParameter);

                                    filenameParameter.Value = fileDetailInfo.FileName;
                                    oleDbCommandUpd.Parameters.Add(filenameParameter);

                                    serialnumberParameter.Value = fileDetailInfo.InstrumentSerialNumber;
                                    oleDbCommandUpd.Parameters.Add(serialnumberParameter);

                                    instrumentTagParameter.Value = fileDetailInfo.InstrumentTag;
                                    oleDbCommandUpd.Parameters.Add(instrumentTagParameter);

                                    processGroupParameter.Value = fileDetailInfo.ProcessGroup;
                                    oleDbCommandUpd.Parameters.Add(processGroupParameter);

                                    channelNameParameter.Value = fileDetailInfo.ChannelName;
                                    oleDbCommandUpd.Parameters.Add(channelNameParameter);

                                    channelTagParameter.Value = fileDetailInfo.ChannelTag;
                                    oleDbCommandUpd.Parameters.Add(channelTagParameter);

                                    recordstartdateParameter.Value = fileDetailInfo.RecordStartDate;
                                    oleDbCommandUpd.Parameters.Add(recordstartdateParameter);

                                    oleDbCommandUpd.Connection = _oledbConnection;
                                    oleDbCommandUpd.Transaction = trans;
                                    try
                                    {
                                        oleDbCommandUpd.ExecuteNonQuery();
                                        oleDbCommandUpd.Transaction.Commit();
                                        Thread.Sleep(1000);
                                    }
                                    catch (OleDbException ode1)
                                    {
                                        WriteToLog("EX333 " + ode1.Message + filenameParameter.Value);
                                        if (oleDbCommandUpd.Transaction != null)
                                        {
                                            oleDbCommandUpd.Transaction.Rollback();
                                        }
                                    }
                                    oleDbCommandUpd.Parameters.Clear();
                                }
                                else
                                {
                                    // Nothing to write: the transaction still has to end before the next one begins.
                                    trans.Commit();
                                }
                            }
                        }
                        else
                        {
                            //Update Filedetails
                            recordenddateParameter.Value = fileDetailInfo.RecordEndDate;
                            // Update mode skips the duplicate lookup; if no row matches the keys,
                            // the update changes nothing and the commit still ends the
                            // transaction.
                            oleDbCommandUpd.Parameters.Add(recordenddateParameter);

                            filenameParameter.Value = fileDetailInfo.FileName;
                            oleDbCommandUpd.Parameters.Add(filenameParameter);

                            serialnumberParameter.Value = fileDetailInfo.InstrumentSerialNumber;
                            oleDbCommandUpd.Parameters.Add(serialnumberParameter);

                            instrumentTagParameter.Value = fileDetailInfo.InstrumentTag;
                            oleDbCommandUpd.Parameters.Add(instrumentTagParameter);

                            processGroupParameter.Value = fileDetailInfo.ProcessGroup;
                            oleDbCommandUpd.Parameters.Add(processGroupParameter);

                            channelNameParameter.Value = fileDetailInfo.ChannelName;
                            oleDbCommandUpd.Parameters.Add(channelNameParameter);

                            channelTagParameter.Value = fileDetailInfo.ChannelTag;
                            oleDbCommandUpd.Parameters.Add(channelTagParameter);

                            recordstartdateParameter.Value = fileDetailInfo.RecordStartDate;
                            oleDbCommandUpd.Parameters.Add(recordstartdateParameter);

                            oleDbCommandUpd.Connection = _oledbConnection;
                            oleDbCommandUpd.Transaction = trans;
                            try
                            {
                                oleDbCommandUpd.ExecuteNonQuery();
                                oleDbCommandUpd.Transaction.Commit();
                                Thread.Sleep(1000);
                            }
                            catch (OleDbException ode1)
                            {
                                WriteToLog(" EX444" + ode1.Message + filenameParameter.Value);
                                if (oleDbCommandUpd.Transaction != null)
                                {
                                    oleDbCommandUpd.Transaction.Rollback();
                                }
                            }
                            oleDbCommandUpd.Parameters.Clear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception other than OleDbException inside the loop ends it, leaving
                    // later records unwritten. It is logged only on retry and never rethrown.
                    if (isRetryImport)
                    {
                        string errorMessage = "ERR-172701: " + ex.StackTrace + ":" + ex.Message;
                        WriteToLog(Utility.GetNlsString("import_file_to_database") + ": " + errorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the prepared select through a data adapter, which uses the command's connection and
        /// transaction, and returns all matching FileDetails rows. On success it clears the
        /// command's parameters so they can be attached to another command. If Fill throws
        /// OleDbException or InvalidOperationException, the empty table created just before it is
        /// returned and the parameters stay on the command.
        /// </summary>
        public static DataTable GetDuplicateFileDetailInfo(ref OleDbCommand selectCommand)
        {
            DataTable resultDataTable = null;
            try
            {
                var dataAdapter = new OleDbDataAdapter(selectCommand);
                resultDataTable = new DataTable();
                dataAdapter.Fill(resultDataTable);
                selectCommand.Parameters.Clear();
            }
            catch (OleDbException)
            {
                return resultDataTable;
            }
            catch (InvalidOperationException)
            {
                return resultDataTable;
            }
            return resultDataTable;
        }
        #endregion

        /// <summary>
        /// Copies one PRIDERIX log file to Root\Tag(Serial)\Group\Channel\FileName, using the
        /// single ProcessGroup the header holds. EncryptedPRIDERIXBatchLogFile files go into the
        /// batch database and are copied whatever DoesPRIDERIXFileExist decided; other types are
        /// imported into FileDetails and copied only when it allows. Result, validFile and error
        /// rules otherwise match the alarm and totalizer method, with one pass instead of a loop.
        /// </summary>
        internal bool CopyPRIDERIXAuditBatchFileToDestination(bool isRetryImport, out string errorMessage, out bool validFile)
        {
            validFile = false;
            errorMessage = string.Empty;
            var returnStatus = false;
            var strFilename = _sourceFileName.Substring(_sourceFileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
            
            var destinationPath = new StringBuilder(_dbLocation);
            try
            {
                if (!Directory.Exists(destinationPath.ToString()))
                {
                    Directory.CreateDirectory(destinationPath.ToString());
                }

                if (!IsFileValid(_sourceFileName, out errorMessage, isRetryImport))
                {
                    return false;
                }

                _priderixLogFileHeader = new PRIDERIXLogFileHeader(_sourceFileName);
                // The type comes from the first parse, before DoesPRIDERIXFileExist may replace
                // the header.
                var fileType = _priderixLogFileHeader.FileType;
                if (!DataManagerPro.BusinessLogic.Classes.Utility.IsPRIDERIXFileHeaderValid(_priderixLogFileHeader, ref errorMessage))
                {
                    return false;
                }
                destinationPath.Append("\\" + _priderixLogFileHeader.InstrumentTag);
                destinationPath.Append("(" + _priderixLogFileHeader.InstrumentSerialNumber.Replace('/', '_') + ")");
                destinationPath.Append("\\" + _priderixLogFileHeader.ProcessGroup);
                destinationPath.Append("\\" + _priderixLogFileHeader.ChannelName);
                if (!Directory.Exists(destinationPath.ToString()))
                {
                    try
                    {
                        Directory.CreateDirectory(destinationPath.ToString());
                    }
                    catch (ArgumentException)
                    {
                        errorMessage = LanguageStringManager.GetNlsString("invalid_file");
                        return false;
                    }
                    catch (Exception ex)
                    {
                        errorMessage = ex.Message;
                        return false;
                    }
                }
                destinationPath = destinationPath.Append("\\" + strFilename);
                _isValid = 0;

                #region check already exists and import records to db
                var updateRecord = false;
                validFile = true;
                string errorMsg;
                // Called for every type, so for batch logs too an existing destination has its
                // read-only flag cleared before the overwrite below.
                var doesFileExist = DoesPRIDERIXFileExist(destinationPath.ToString(), ref updateRecord, out errorMsg);
                var fileNameinDB = destinationPath.ToString().Substring(_dbLocation.Length + 1);
                if (!(_priderixLogFileHeader.IsValidHeader && DataManagerPro.BusinessLogic.Classes.Utility.IsValidRecords(_priderixLogFileHeader.RecordCount, _sourceFileName)))
                {
                    _isValid = 3;
                    validFile = false;
                }
                // Duplicate batch rows are filtered row by row by IsBatchLogRecordExists rather
                // than by comparing file dates.
                if (fileType == ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile)
                {
                    ImportPRIDERIXBatchLogFileToDatabase(_sourceFileName);
                    _priderixLogFileHeader.CloseFiles();
                    File.Copy(_sourceFileName, destinationPath.ToString(), true);
                    returnStatus = true;
                }
                else if (doesFileExist)
                {
                    // Here the group comes from the header itself, since this method handles one
                    // group only.
                    ImportPRIDERIXFileToDatabase(isRetryImport, fileNameinDB, updateRecord, _priderixLogFileHeader.ProcessGroup);
                    _priderixLogFileHeader.CloseFiles();
                    File.Copy(_sourceFileName, destinationPath.ToString(), true);
                    returnStatus = true;
                }
                else
                {
                    errorMessage = errorMsg;
                }
                #endregion


            }
            catch (IOException ioe)
            {
                errorMessage = ioe.Message;
                returnStatus = false;
            }
            catch (UnauthorizedAccessException uae)
            {
                errorMessage = uae.Message;
                returnStatus = false;
            }
            finally
            {
                if (_priderixLogFileHeader != null)
                {
                    _priderixLogFileHeader.CloseFiles();
                }
            }
            return returnStatus;
        }
                
        /// <summary>
        /// Writes the message and closes the log file after every entry.
        /// </summary>
        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }

        /// <summary>
        /// Derives the signature file's name by replacing every uppercase 'D' in the last four
        /// characters with 'S', for both source and destination. C:\in\run1.XYD pairs with
        /// C:\in\run1.XYS, and the copy lands beside the destination data file under the same
        /// change. Characters before the last four are untouched, and a lowercase 'd' is not
        /// replaced. A missing signature file is skipped, but _isValid becomes 2 either way.
        /// </summary>
        private void CopySignatureFile(string strDestFile)
        {
            var ext = _sourceFileName.Substring(_sourceFileName.Length - 4, 4);
            ext = ext.Replace('D', 'S');
            var sigSrcPath = _sourceFileName.Substring(0, _sourceFileName.Length - 4) + ext;
            var sigDestPath = strDestFile;
            ext = sigDestPath.Substring(sigDestPath.Length - 4, 4);
            ext = ext.Replace('D', 'S');
            sigDestPath = sigDestPath.Substring(0, sigDestPath.Length - 4) + ext;

            if(File.Exists(sigSrcPath))
            {
                File.Copy(sigSrcPath, sigDestPath, true);
            }
            _isValid = 2;
        }

        /// <summary>
        /// Parses the whole file into BatchFileDetailInfo records and hands them to
        /// InsertBacthLogfiletoDb; unlike ImportBatchLogFileToDatabase it works from the file path,
        /// not from a shared header field.
        /// </summary>
        private void ImportPRIDERIXBatchLogFileToDatabase(string fileName)
        {
            PRIDERIXBatchFileRecord priderixBatchFileRecord = new PRIDERIXBatchFileRecord(fileName);
            List<BatchFileDetailInfo> batchFileDetailInfolist = priderixBatchFileRecord.ParsePRIDERIXLogFileToBatchDetailInfo();
            InsertBacthLogfiletoDb(batchFileDetailInfolist);
        }

        /// <summary>
        /// Opens the batch database, inserts each record that IsBatchLogRecordExists does not find,
        /// and closes the connection. There is no transaction, and a failed lookup or insert for
        /// one record is swallowed before the next is tried. If the connection failed to open,
        /// every ExecuteNonQuery throws InvalidOperationException, which is swallowed the same way;
        /// nothing is written, and only the open failure is logged.
        /// </summary>
        public void InsertBacthLogfiletoDb(List<BatchFileDetailInfo> batchFileDetailInfolist)
        {
            OleDbCommand batchlogupd = new OleDbCommand();

            OpenDatabaseConnection();
            OleDbParameter datetimeParameter = new OleDbParameter("datetime", OleDbType.Date);
            OleDbParameter instrumentParameter = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter eventParameter = new OleDbParameter("event", OleDbType.VarChar);
            OleDbParameter groupParameter = new OleDbParameter("group", OleDbType.VarChar);
            OleDbParameter field1TitleParameter = new OleDbParameter("field1Title", OleDbType.VarChar);
            OleDbParameter field1Parameter = new OleDbParameter("field1", OleDbType.VarChar);
            OleDbParameter field2TitleParameter = new OleDbParameter("field2Title", OleDbType.VarChar);
            OleDbParameter field2Parameter = new OleDbParameter("field2", OleDbType.VarChar);
            OleDbParameter field3TitleParameter = new OleDbParameter("field3Title", OleDbType.VarChar);
            OleDbParameter field3Parameter = new OleDbParameter("field3", OleDbType.VarChar);
            OleDbParameter batchParameter = new OleDbParameter("batch", OleDbType.VarChar);
            OleDbParameter operatorParameter = new OleDbParameter("operator", OleDbType.VarChar);
            OleDbParameter screenIntervalParameter = new OleDbParameter("screenInterval", OleDbType.VarChar);
            OleDbParameter dsParameter = new OleDbParameter("DS", OleDbType.VarChar);

            // Parameters are added in table column order because the insert names no columns. The
            // fourteen '?' values fill the first fourteen columns and -1 fills the fifteenth, so
            // the batchlog table must have exactly that layout.
            batchlogupd.Parameters.Add(datetimeParameter);
            batchlogupd.Parameters.Add(instrumentParameter);
            batchlogupd.Parameters.Add(eventParameter);
            batchlogupd.Parameters.Add(groupParameter);
            batchlogupd.Parameters.Add(field1TitleParameter);
            batchlogupd.Parameters.Add(field1Parameter);
            batchlogupd.Parameters.Add(field2TitleParameter);
            batchlogupd.Parameters.Add(field2Parameter);
            batchlogupd.Parameters.Add(field3TitleParameter);
            batchlogupd.Parameters.Add(field3Parameter);
            batchlogupd.Parameters.Add(batchParameter);
            batchlogupd.Parameters.Add(operatorParameter);
            batchlogupd.Parameters.Add(screenIntervalParameter);
            batchlogupd.Parameters.Add(dsParameter);

            batchlogupd.Connection = _batchdbConnection;
            batchlogupd.CommandText = "insert into batchlog values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,-1)";
            foreach (var batchFileDetailInfo in batchFileDetailInfolist)
            {
                try
                {
                    // A record counts as present when date, instrument, event, group and batch
                    // number all match; its other fields may differ and are not rewritten.
                    if (!IsBatchLogRecordExists(_batchdbConnection, batchFileDetailInfo.BatchLogDate, batchFileDetailInfo.Instrument,
                                                batchFileDetailInfo.Group, batchFileDetailInfo.Event, batchFileDetailInfo.Batch))
                    {
                        // Values are set by index, matching the Add order above: index 0 is the
                        // date and index 13 the DS field.
                        batchlogupd.Parameters[0].Value = batchFileDetailInfo.BatchLogDate;
                        batchlogupd.Parameters[1].Value = batchFileDetailInfo.Instrument;
                        batchlogupd.Parameters[2].Value = batchFileDetailInfo.Event;
                        batchlogupd.Parameters[3].Value = batchFileDetailInfo.Group;
                        batchlogupd.Parameters[4].Value = batchFileDetailInfo.Field1Title;
                        batchlogupd.Parameters[5].Value = batchFileDetailInfo.Field1;
                        batchlogupd.Parameters[6].Value = batchFileDetailInfo.Field2Title;
                        batchlogupd.Parameters[7].Value = batchFileDetailInfo.Field2;
                        batchlogupd.Parameters[8].Value = batchFileDetailInfo.Field3Title;
                        batchlogupd.Parameters[9].Value = batchFileDetailInfo.Field3;
                        batchlogupd.Parameters[10].Value = batchFileDetailInfo.Batch;
                        batchlogupd.Parameters[11].Value = batchFileDetailInfo.Operator;
                        batchlogupd.Parameters[12].Value = batchFileDetailInfo.ScreenInterval;
                        batchlogupd.Parameters[13].Value = batchFileDetailInfo.DS;
                        batchlogupd.ExecuteNonQuery();
                    }
                }
                catch (InvalidOperationException)
                {
                    //audit log insertion failed
                }
                catch (OleDbException)
                {
                    //audit log insertion failed
                }
            }
            // Closed after the last record; Close on a connection that never opened does nothing.
            _batchdbConnection.Close();
        }

        /// <summary>
        /// Counts batchlog rows with the same date, instrument, event, process group and batch
        /// number and reports whether any exist. Parameters are added in the order of the '?'
        /// markers. Any failure, a closed connection included, returns false, so callers treat an
        /// unanswerable check as no match and go on to insert.
        /// </summary>
        public static bool IsBatchLogRecordExists(OleDbConnection connection, DateTime batchDate, string instrument, string processGroup, string event1, string batchNo)
        {
            OleDbCommand selcmd = new OleDbCommand();
            OleDbParameter datetimeParameter = new OleDbParameter("datetime", OleDbType.Date);
            OleDbParameter instrumentParameter = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter eventParameter = new OleDbParameter("event", OleDbType.VarChar);
            OleDbParameter groupParameter = new OleDbParameter("group", OleDbType.VarChar);
            OleDbParameter batchParameter = new OleDbParameter("batch", OleDbType.VarChar);
            selcmd.Parameters.Add(datetimeParameter);
            selcmd.Parameters.Add(instrumentParameter);
            selcmd.Parameters.Add(eventParameter);
            selcmd.Parameters.Add(groupParameter);
            selcmd.Parameters.Add(batchParameter);

            selcmd.Connection = connection;
            selcmd.CommandText = "select count(*) from batchlog where DateTime1=? and instrument=? and event=? and ProcessGroup=? and BatchNo=?";
            datetimeParameter.Value = batchDate;
            instrumentParameter.Value = instrument;
            eventParameter.Value = event1;
            groupParameter.Value = processGroup;
            batchParameter.Value = batchNo;
            try
            {
                var o = selcmd.ExecuteScalar();
                // The count is parsed from its string form with the invariant culture, so the
                // result does not depend on the thread's locale.
                int result = int.Parse(o.ToString(), CultureInfo.InvariantCulture);
                if (result > 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Drops the reference to the last header and deletes every file directly inside
        /// Root\TempEncryptedFiles, then the folder itself. DirectoryInfo.Delete without the
        /// recursive flag throws if subfolders remain, and a file that cannot be deleted stops the
        /// loop. In both cases the exception is only logged and the rest stays in place.
        /// </summary>
        internal void DeleteTempFiles()
        {
            try
            {
                _fileHeader = null;
                var destFolder = _dbLocation;
                var dirinfo = new DirectoryInfo(destFolder + "\\TempEncryptedFiles");
                if (dirinfo.Exists)
                {
                    var files = dirinfo.GetFiles();
                    foreach (var file in files)
                    {
                        file.Delete();
                    }
                    dirinfo.Delete();
                }
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message);
            }
        }

        /// <summary>
        /// Reads batch log lines from _fileHeader, which must already hold the parsed source, and
        /// inserts one batchlog row per line with no duplicate check and no transaction. Exceptions
        /// from ExecuteNonQuery are not caught here; they reach CopyFileToDestination's handlers,
        /// so the file is then not copied.
        /// </summary>
        private void ImportBatchLogFileToDatabase()
        {
            OpenDatabaseConnection();
            var batchlogupd = new OleDbCommand();
            OleDbParameter datetimeParameter = new OleDbParameter("datetime", OleDbType.Date);
            OleDbParameter instrumentParameter = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter eventParameter = new OleDbParameter("event", OleDbType.VarChar);
            OleDbParameter groupParameter = new OleDbParameter("group", OleDbType.VarChar);
            OleDbParameter field1TitleParameter = new OleDbParameter("field1Title", OleDbType.VarChar);
            OleDbParameter field1Parameter = new OleDbParameter("field1", OleDbType.VarChar);
            OleDbParameter field2TitleParameter = new OleDbParameter("field2Title", OleDbType.VarChar);
            OleDbParameter field2Parameter = new OleDbParameter("field2", OleDbType.VarChar);
            OleDbParameter field3TitleParameter = new OleDbParameter("field3Title", OleDbType.VarChar);
            OleDbParameter field3Parameter = new OleDbParameter("field3", OleDbType.VarChar);
            OleDbParameter batchParameter = new OleDbParameter("batch", OleDbType.VarChar);
            OleDbParameter operatorParameter = new OleDbParameter("operator", OleDbType.VarChar);
            OleDbParameter screenIntervalParameter = new OleDbParameter("screenInterval", OleDbType.VarChar);
            OleDbParameter dsParameter = new OleDbParameter("DS", OleDbType.VarChar);
            
            batchlogupd.Parameters.Add(datetimeParameter);
            batchlogupd.Parameters.Add(instrumentParameter);
            batchlogupd.Parameters.Add(eventParameter);
            batchlogupd.Parameters.Add(groupParameter);
            batchlogupd.Parameters.Add(field1TitleParameter);
            batchlogupd.Parameters.Add(field1Parameter);
            batchlogupd.Parameters.Add(field2TitleParameter);
            batchlogupd.Parameters.Add(field2Parameter);
            batchlogupd.Parameters.Add(field3TitleParameter);
            batchlogupd.Parameters.Add(field3Parameter);
            batchlogupd.Parameters.Add(batchParameter);
            batchlogupd.Parameters.Add(operatorParameter);
            batchlogupd.Parameters.Add(screenIntervalParameter);
            batchlogupd.Parameters.Add(dsParameter);

            batchlogupd.Connection = _batchdbConnection;
            batchlogupd.CommandText = "insert into batchlog values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,-1)";
            
            var counter = 6;
            var innerCounter = _fileHeader.BatchLogLineCount;
            while(innerCounter-- >= 0)
            {
                // BatchLogLine is assigned first on each pass, and every field read below is taken
                // from the header after that assignment.
                _fileHeader.BatchLogLine = counter++;
                datetimeParameter.Value = _fileHeader.BatchLogDate;
                // The instrument value keeps the raw serial number, '/' included, unlike the
                // folder name, which replaces it with '_'.
                instrumentParameter.Value = (_fileHeader.InstrumentTag + "(" + _fileHeader.InstrumentSerialNumber + ")");
                eventParameter.Value = _fileHeader.Event;
                groupParameter.Value = _fileHeader.Group;
                field1TitleParameter.Value = _fileHeader.Field1Title;
                field1Parameter.Value = _fileHeader.Field1;
                field2TitleParameter.Value = _fileHeader.Field2Title;
                field2Parameter.Value = _fileHeader.Field2;
                field3TitleParameter.Value = _fileHeader.Field3Title;
                field3Parameter.Value = _fileHeader.Field3;
                batchParameter.Value = _fileHeader.Batch;
                operatorParameter.Value = _fileHeader.Operator;
                screenIntervalParameter.Value = _fileHeader.ScreenInterval;
                dsParameter.Value = _fileHeader.DS;
                batchlogupd.ExecuteNonQuery();
            }
            
            // Closes the connection opened at the start of this method; a close failure is logged
            // rather than thrown.
            CloseConnection();
        }

        /// <summary>
        /// Decides whether an import may go ahead by comparing the source's start and end times
        /// with those of a copy already at the destination; despite the name, true means go ahead.
        /// No copy gives true. A copy with the same start and end gives false with the same-date
        /// message. Same start with a later source end gives true with updateRecord set, and same
        /// start with an earlier source end gives false. A different start gives true with
        /// updateRecord left false. An existing copy has its read-only flag cleared first, even
        /// when the result is false.
        /// </summary>
        private bool DoesFileExist(string destinationFile, ref bool updateRecord, out string errorMessage)
        {
            bool returnStatus = true;
            errorMessage = string.Empty;
            var dtfileInfo = new FileInfo(destinationFile);
            if (File.Exists(destinationFile))
            {
                dtfileInfo.IsReadOnly = false;
                var destFile = new FileHeader(destinationFile);
                // RecordStartDate is held as ticks and converted here, whereas RecordEndDate is
                // already a DateTime.
                var destinationStartDate = new DateTime(destFile.RecordStartDate);
                var destinationEndDate = destFile.RecordEndDate;
                // Parsing the source again replaces _fileHeader, and this fresh header is the one
                // ImportFileToDatabase reads afterwards.
                _fileHeader = new FileHeader(_sourceFileName);
                var sourceStartDate = new DateTime(_fileHeader.RecordStartDate);
                var sourceEndDate = _fileHeader.RecordEndDate;
                
                // Example: an existing copy from 08:00 to 09:00 and a source from 08:00 to 09:30
                // give true with updateRecord set. A source from 08:00 to 08:30 gives false, and a
                // source from 07:00 to 09:30 falls through all three tests and gives true.
                if(sourceStartDate.Ticks == destinationStartDate.Ticks && sourceEndDate.Ticks == destinationEndDate.Ticks)
                {
                    returnStatus = false;
                    updateRecord = false;
                    errorMessage = Utility.GetNlsString("file_exists_with_same_date");
                }
                else if (sourceStartDate.Ticks == destinationStartDate.Ticks && sourceEndDate.Ticks > destinationEndDate.Ticks)
                {
                    updateRecord = true;
                }
                else if (sourceStartDate.Ticks == destinationStartDate.Ticks && sourceEndDate.Ticks < destinationEndDate.Ticks)
                {
                    returnStatus = false;
                    updateRecord = false;
                    errorMessage = Utility.GetNlsString("existing_file_newer");
                }
                // Only the destination header is closed here; the re-parsed source header stays in
                // _fileHeader for later use.
                destFile.CloseFiles();
            }
            return returnStatus;
        }

        /// <summary>
        /// Same decision rules as DoesFileExist, applied to the PRIDERIX FileStartTime and
        /// FileEndTime, both held as ticks. When a copy exists, it parses the source again into
        /// _priderixLogFileHeader, replacing the header instance the caller was using.
        /// </summary>
        private bool DoesPRIDERIXFileExist(string destinationFile, ref bool updateRecord, out string errorMessage)
        {
            bool returnStatus = true;
            errorMessage = string.Empty;
            var dtfileInfo = new FileInfo(destinationFile);
            if (File.Exists(destinationFile))
            {
                dtfileInfo.IsReadOnly = false;
                var destFile = new PRIDERIXLogFileHeader(destinationFile);
                var destinationStartDate = new DateTime(destFile.FileStartTime);
                var destinationEndDate = new DateTime(destFile.FileEndTime);
                _priderixLogFileHeader = new PRIDERIXLogFileHeader(_sourceFileName);
                var sourceStartDate = new DateTime(_priderixLogFileHeader.FileStartTime);
                var sourceEndDate = new DateTime(_priderixLogFileHeader.FileEndTime);
                
                if(sourceStartDate.Ticks == destinationStartDate.Ticks && sourceEndDate.Ticks == destinationEndDate.Ticks)
                {
                    returnStatus = false;
                    updateRecord = false;
                    errorMessage = Utility.GetNlsString("file_exists_with_same_date");
                }
                else if (sourceStartDate.Ticks == destinationStartDate.Ticks && sourceEndDate.Ticks > destinationEndDate.Ticks)
                {
                    updateRecord = true;
                }
                else if (sourceStartDate.Ticks == destinationStartDate.Ticks && sourceEndDate.Ticks < destinationEndDate.Ticks)
                {
                    returnStatus = false;
                    updateRecord = false;
                    errorMessage = Utility.GetNlsString("existing_file_newer");
                }
                destFile.CloseFiles();
            }
            return returnStatus;
        }

        /// <summary>
        /// Closes the batch connection; any exception, such as when no batch connection was ever
        /// created, is logged rather than thrown.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                _batchdbConnection.Close();
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message);
            }
        }

        /// <summary>
        /// Writes one FileDetails row per channel tag of _fileHeader under the static lock. The
        /// insert, update or leave rules match ImportFileDetailToDataBase, but the values come from
        /// the header instead of a list. Start and end times, serial number, tag, group, file name
        /// and validity are the same for every tag; only the channel tag and, for CSV channel data,
        /// the channel name change.
        /// </summary>
        private void ImportFileToDatabase(string fileNameinDB, bool update, bool isRetryImport)
        {
            lock (Locker)
            {
                OleDbCommand oleDbCommandIns = new OleDbCommand();

                OleDbParameter serialnumberParameter = new OleDbParameter("@InstrumentSerialNumber", OleDbType.VarChar);
                OleDbParameter instrumentTagParameter = new OleDbParameter("@InstrumentTag", OleDbType.VarChar);
                OleDbParameter processGroupParameter = new OleDbParameter("@ProcessGroup", OleDbType.VarChar);
                OleDbParameter channelNameParameter = new OleDbParameter("@ChannelName", OleDbType.VarChar);
                OleDbParameter channelTagParameter = new OleDbParameter("@ChannelTag", OleDbType.VarChar);
                OleDbParameter filenameParameter = new OleDbParameter("@FileName", OleDbType.VarChar);
                OleDbParameter recordstartdateParameter = new OleDbParameter("@recordstartdate", OleDbType.Date);
                OleDbParameter recordenddateParameter = new OleDbParameter("@recordenddate", OleDbType.Date);
                OleDbParameter isFileValidParameter = new OleDbParameter("@IsFileValid", OleDbType.Integer);

                OleDbCommand oleDbSelectCommand = new OleDbCommand();
                OleDbCommand oleDbCommandUpdEnd = new OleDbCommand();
                try
                {
                    
                    // The start is stored as ticks in the header, while the end is already a
                    // DateTime.
                    var startdate = new DateTime(_fileHeader.RecordStartDate);
                    var enddate = _fileHeader.RecordEndDate;
                    
                    var channelTag = _fileHeader.LongChannelTag;
                    string[] tags;
                    // A LongChannelTag of "T1,T2,T3" yields three rows; a tag with no comma, or a
                    // null or empty one, yields a single row with that value.
                    if (!string.IsNullOrEmpty(channelTag) && channelTag.IndexOf(',') >= 0)
                    {
                        tags = channelTag.Split(',');
                    }
                    else
                    {
                        tags = new[] { channelTag };
                    }
                    for (var counter = 0; counter < tags.Length; counter++)
                    {
                        channelTagParameter.Value = tags[counter];
                        serialnumberParameter.Value = _fileHeader.InstrumentSerialNumber;
                        instrumentTagParameter.Value = _fileHeader.InstrumentTag;
                        processGroupParameter.Value = _fileHeader.ProcessGroup;
                        if (_fileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                        {
                            var csvline = _fileHeader.CsvChanneldataHeaderLines[4 + counter].Split(',');
                            channelNameParameter.Value = csvline[0].Replace('.', '_');
                        }
                        else
                        {
                            channelNameParameter.Value = _fileHeader.ChannelName;
                        }

                        filenameParameter.Value = fileNameinDB;
                        
                        // _isValid was set by CopyFileToDestination before this call: 0, or 2 for
                        // CSV channel data.
                        isFileValidParameter.Value = _isValid;
                        
                        recordstartdateParameter.Value = startdate;
                        recordenddateParameter.Value = enddate;

                        // One transaction per tag, begun on the connection supplied through
                        // Connection, which must have no pending transaction.
                        OleDbTransaction trans = _oledbConnection.BeginTransaction();
                        if (!update)
                        {
                            try
                            {
                                //Inserted condition for date parameter for the duplication and update checking
                                oleDbSelectCommand.CommandText = "select * from  Filedetails where InstrumentSerialNumber=? and InstrumentTag = ? and ProcessGroup=? and ChannelName=? and ChannelTag=? and StartTime like ? ";
                                oleDbSelectCommand.Parameters.Add(serialnumberParameter);
                                oleDbSelectCommand.Parameters.Add(instrumentTagParameter);
                                oleDbSelectCommand.Parameters.Add(processGroupParameter);
                                oleDbSelectCommand.Parameters.Add(channelNameParameter);
                                oleDbSelectCommand.Parameters.Add(channelTagParameter);
                                oleDbSelectCommand.Parameters.Add(recordstartdateParameter);
                                oleDbSelectCommand.Connection = _oledbConnection;
                                // The select joins trans because the connection now has a pending
                                // local transaction.
                                oleDbSelectCommand.Transaction = trans;
                                OleDbDataReader oRead = oleDbSelectCommand.ExecuteReader(CommandBehavior.Default);
                                // Parameters are cleared right after execution so the same objects
                                // can join the insert or update command.
                                oleDbSelectCommand.Parameters.Clear();

                                if (!oRead.Read())
                                {
                                    //Insert into Filedetails
                                    oleDbCommandIns.CommandText = "Insert into FileDetails(InstrumentSerialNumber, InstrumentTag, ProcessGroup, ChannelName,ChannelTag, FileName, starttime, endtime, isvalid) " +
                                                                  "values(?,?,?,?,?,?,?,?,?)";
                                    // The reader is closed before the insert runs on the same
                                    // connection.
                                    oRead.Close();
                                    oleDbCommandIns.Connection = _oledbConnection;
                                    oleDbCommandIns.Parameters.Add(serialnumberParameter);
                                    oleDbCommandIns.Parameters.Add(instrumentTagParameter);
                                    oleDbCommandIns.Parameters.Add(processGroupParameter);
                                    oleDbCommandIns.Parameters.Add(channelNameParameter);
                                    oleDbCommandIns.Parameters.Add(channelTagParameter);
                                    oleDbCommandIns.Parameters.Add(filenameParameter);
                                    oleDbCommandIns.Parameters.Add(recordstartdateParameter);
                                    oleDbCommandIns.Parameters.Add(recordenddateParameter);
                                    oleDbCommandIns.Parameters.Add(isFileValidParameter);
                                    oleDbCommandIns.Transaction = trans;
                                    try
                                    {
                                        oleDbCommandIns.ExecuteNonQuery();
                                        oleDbCommandIns.Transaction.Commit();
                                        // The same one-second pause follows each committed write
                                        // as in ImportFileDetailToDataBase, taken while the static
                                        // lock is held.
                                        Thread.Sleep(1000);
                                    }
                                    catch (OleDbException ode1)
                                    {
                                        WriteToLog("EX123 " + ode1.Message + filenameParameter.Value);
                                        if (oleDbCommandIns.Transaction != null)
                                        {
                                            oleDbCommandIns.Transaction.Rollback();
                                        }
                                    }
                                    oleDbCommandIns.Parameters.Clear();
                                }
                                else if (enddate > Convert.ToDateTime(oRead["endtime"]))
                                {
                                    //Update Filedetails
                                    oleDbCommandUpdEnd.CommandText = "Update Filedetails set endtime=?, FileName=? where InstrumentSerialNumber=? " +
                                                                                                                    "and InstrumentTag = ? " +
                                                                                                                    "and ProcessGroup=? " +
                                                                                                                    "and ChannelName=? " +
                                                                                                                    "and ChannelTag=?  " +
                                                                                                                    "and StartTime like ?";
                                    // A matching row with an earlier endtime moves endtime forward
                                    // and takes the new FileName; the Add order matches the '?'
                                    // order, end time first.
                                    oleDbCommandUpdEnd.Parameters.Add(recordenddateParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(filenameParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(serialnumberParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(instrumentTagParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(processGroupParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(channelNameParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(channelTagParameter);
                                    oleDbCommandUpdEnd.Parameters.Add(recordstartdateParameter);
                                    oleDbCommandUpdEnd.Connection = _oledbConnection;
                                    oleDbCommandUpdEnd.Transaction = trans;
                                    try
                                    {
                                        oleDbCommandUpdEnd.ExecuteNonQuery();
                                        oleDbCommandUpdEnd.Transaction.Commit();
                                        Thread.Sleep(1000);
                                        
                                    }
                                    catch (OleDbException ode1)
                                    {
                                        WriteToLog("EX333 " + ode1.Message + filenameParameter.Value);
                                        if (oleDbCommandUpdEnd.Transaction != null)
                                        {
                                            oleDbCommandUpdEnd.Transaction.Rollback();
                                        }
                                    }
                                    oleDbCommandUpdEnd.Parameters.Clear();
                                }
                                else
                                {
                                    // Nothing to write: the transaction still has to end before the next one begins.
                                    trans.Commit();
                                }
                                // Closing again is harmless when the insert branch has already
                                // closed the reader.
                                oRead.Close();
                            }
                            catch (Exception ex)
                            {
                                // Any exception in the lookup path is logged with the file name,
                                // and the loop moves on to the next tag.
                                WriteToLog(" EX888 " + ex.Message + filenameParameter.Value);
                            }
                        }
                        else
                        {
                            //Update Filedetails
                            oleDbCommandUpdEnd.CommandText = "Update Filedetails set endtime=?, FileName=? where InstrumentSerialNumber=? and InstrumentTag = ? and ProcessGroup=? and ChannelName=? and ChannelTag=?  and StartTime like ?";

                            // Update mode needs no lookup: the row with the same keys gets the new
                            // end time and FileName, and if none matches, nothing changes and the
                            // commit still ends the transaction.
                            oleDbCommandUpdEnd.Parameters.Add(recordenddateParameter);
                            oleDbCommandUpdEnd.Parameters.Add(filenameParameter);
                            oleDbCommandUpdEnd.Parameters.Add(serialnumberParameter);
                            oleDbCommandUpdEnd.Parameters.Add(instrumentTagParameter);
                            oleDbCommandUpdEnd.Parameters.Add(processGroupParameter);
                            oleDbCommandUpdEnd.Parameters.Add(channelNameParameter);
                            oleDbCommandUpdEnd.Parameters.Add(channelTagParameter);
                            oleDbCommandUpdEnd.Parameters.Add(recordstartdateParameter);
                            oleDbCommandUpdEnd.Connection = _oledbConnection;
                            oleDbCommandUpdEnd.Transaction = trans;
                            try
                            {
                                oleDbCommandUpdEnd.ExecuteNonQuery();
                                oleDbCommandUpdEnd.Transaction.Commit();
                                Thread.Sleep(1000);
                            }
                            catch (OleDbException ode1)
                            {
                                WriteToLog(" EX444" + ode1.Message + filenameParameter.Value);
                                if (oleDbCommandUpdEnd.Transaction != null)
                                {
                                    oleDbCommandUpdEnd.Transaction.Rollback();
                                }
                            }
                            oleDbCommandUpdEnd.Parameters.Clear();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors reaching here, such as a failure to begin a transaction or a short
                    // CSV header, end the tag loop. They are logged only on retry and never
                    // rethrown, so CopyFileToDestination still copies the file.
                    if (isRetryImport)
                    {
                        var errorMessage = "ERR-172701: " + ex.StackTrace + ":" + ex.Message;
                        WriteToLog(Utility.GetNlsString("import_file_to_database") + ": " + errorMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Creates and opens a new connection to the batch database in DbLocation, using the Jet
        /// OLE DB provider and the password held by DatabaseManager, and stores it in
        /// _batchdbConnection. An OleDbException on open is logged and not rethrown, leaving an
        /// unopened connection behind, so later commands on it fail.
        /// </summary>
        private void OpenDatabaseConnection()
        {
            var provider = "Provider=Microsoft.Jet.OLEDB.4.0";
            var path = _dbLocation + "\\" + DatabaseManager.BatchDBName;
            string auth_pass = DatabaseManager.BatchDbPassword;
            string connStr = provider + "; Data Source=" + path + "; Jet OLEDB:Database Password=" + auth_pass + ";";
            try
            {
                _batchdbConnection = new OleDbConnection(connStr);
                _batchdbConnection.Open();
            }
            catch (OleDbException exp)
            {
                WriteToLog("ERR-172630" + exp.Message);
            }
        }
    }
}
