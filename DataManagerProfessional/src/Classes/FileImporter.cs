/*
 * Validates an archived instrument data or log file, files it under the database folder by
 * instrument tag and serial number, records its details in the database and copies it there. A
 * caller sets SourceFile and then calls one of the three ...ToDestination methods:
 * CopyFileToDestination for files read through FileHeaderManager, or one of two PRIDERIX variants
 * that read a PRIDERIXLogFileHeader. Each one checks the name and size with IsFileValid, then
 * checks the header, then builds and creates the destination folder. It then compares record times
 * with any copy already there, imports the detail rows and copies the file over. The header
 * objects and the _isValid code are shared fields that the import methods read, so a copy method
 * must set them before ImportFileToDatabase or ImportPRIDERIXFileToDatabase runs.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Collections.Generic;

using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.Classes
{   
    /// <summary>
    /// Each instance handles one source file at a time; its fields carry state between the
    /// validation, existence-check and import steps of a single copy call.
    /// </summary>
    public class FileImporter
    {
        #region Members
        private OleDbConnection _oledbConnection = null;
        /// <summary>
        /// Full path of the file being imported, stored with backslashes by the SourceFile setter;
        /// every copy method and the private checks read it.
        /// </summary>
        private string _sourceFileName;
        private long _fileSize = 0;
        /// <summary>
        /// Header of the current non-PRIDERIX source, created in CopyFileToDestination and replaced
        /// by DoesFileExist when a destination copy exists; IsFileHeaderValid, ImportFileToDatabase
        /// and ImportBatchLogFileToDatabase read it.
        /// </summary>
        private FileHeaderManager _fileHeaderManager = null;
        /// <summary>
        /// Header of the current PRIDERIX source, created by the two PRIDERIX copy methods and
        /// replaced by DoesPRIDERIXFileExist when a destination copy exists;
        /// ImportPRIDERIXFileToDatabase reads it.
        /// </summary>
        private PRIDERIXLogFileHeader _priderixLogFileHeader = null;
        /// <summary>
        /// Process group of the current pass in CopyPRIDERIXAlarmTotalizerFileToDestination, kept
        /// apart from the header so it survives the header being replaced.
        /// </summary>
        private string _processGroup;
        /// <summary>
        /// Status code passed with each import: 0 by default, 1 for a binary file whose
        /// FileStatusCode is not FileOK, 2 after the signature step for CSV channel data, and 3
        /// when the header or record count fails validation.
        /// </summary>
        private int _isValid;
        #endregion

        #region Public Properties
        /// <summary>
        /// The import methods read the status through this property, so a value set from outside
        /// changes what they pass unless a copy method overwrites it first.
        /// </summary>
        public int IsValid
        {
            get { return _isValid; }
            set { _isValid = value; }
        }

        /// <summary>
        /// Must be set before any copy method runs; a null value throws NullReferenceException in
        /// the setter, because Replace is called on it.
        /// </summary>
        public string SourceFile
        {
            get
            {
                return _sourceFileName;
            }
            set 
            {
                // The names are cut at backslashes below; a path named with '/' (as Mono names files) is turned into one.
                _sourceFileName = value.Replace('/', '\\');
            }
        }

        public long FileSize
        {
            get
            {
                return _fileSize;
            }
            set
            {
                _fileSize = value;
            }
        }

        public OleDbConnection Connection
        {
            get
            {
                return _oledbConnection;
            }
            set
            {
                _oledbConnection = value;
            }
        }
        #endregion

        #region Methods Private

        /// <summary>
        /// Checks the file itself before any header is read. It rejects empty files, extensions
        /// FileTypeChecker does not recognise, binary files with short names and signature files,
        /// and puts a localised reason in whyNotValid. FileInfo.Length throws FileNotFoundException
        /// for a missing file, which the callers catch as an IOException.
        /// </summary>
        private static bool IsFileValid(string fileName, out string whyNotValid)
        {
            whyNotValid = string.Empty;

            FileInfo fileToCheck = new FileInfo(fileName);
            // The type comes only from the extension: the text after the last dot must be three
            // characters matching one of FileTypeChecker's patterns, so 'run.D01' gives
            // CsvChannelDataFile and 'run.txt' gives UnknownArchiveFileType.
            var fileType = FileTypeChecker.CheckFileType(fileName);
            // Takes the name after the last backslash; with no backslash LastIndexOf gives -1 and
            // the whole string is kept. For 'C:\in\abc.B01' the result is 'abc.B01'.
            string tempFileName = fileName.Substring(fileName.LastIndexOf("\\", System.StringComparison.Ordinal) + 1);

            // Check whether the file is of 0KB. If so return false.
            if (fileToCheck.Length == 0)
            {
                whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                return false;
            }

            if (fileType == ArchivedFileTypes.UnknownArchiveFileType)
            {
                whyNotValid = LanguageStringManager.GetNlsString("unknown_file_type");
                return false;
            }

            // If file is archive file then check whether file is corrupted or not.
            if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                // Binary files whose bare name is shorter than 26 characters are rejected;
                // 'abc.B01' has 7 and fails.
                if (tempFileName.Length < 26)
                {
                    whyNotValid = LanguageStringManager.GetNlsString("corrupted_or_binary_file_not_supported");
                    return false;
                }
            }

            if (fileType == ArchivedFileTypes.SignatureFile)
            {
                whyNotValid = LanguageStringManager.GetNlsString("signature_file_cannot_import_imported_with_csv");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the header content read by FileHeaderManager and sets a localised reason on
        /// failure. The comma-field checks read _fileHeaderManager rather than the parameter, so
        /// the caller assigns the field to the same object first, as CopyFileToDestination does.
        /// </summary>
        private bool IsFileHeaderValid(FileHeaderManager fileHeader, out string whyNotValid)
        {
            whyNotValid = string.Empty;
            ArchivedFileTypes fileType = fileHeader.FileType;

            if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                // CSV channel files need a non-blank first header line; the null test comes first
                // so that Trim is never called on null.
                if (fileHeader.csvChanneldataHeaderLines[0] == null || string.IsNullOrEmpty(fileHeader.csvChanneldataHeaderLines[0].Trim()))
                {
                    whyNotValid = LanguageStringManager.GetNlsString("csv_file_version_not_supported");
                    return false;
                }
            }

            // Missing and malformed serial numbers get the same message; the else-if below applies
            // IsSerialNumberValid only to non-empty values.
            if (string.IsNullOrEmpty(fileHeader.InstrumentSerialNumber))
            {
                whyNotValid = LanguageStringManager.GetNlsString("serial_number_not_found");
                return false;
            }
            else if(!DataManagerPro.BusinessLogic.Classes.Utility.IsSerialNumberValid(fileHeader.InstrumentSerialNumber))
            {
                whyNotValid = LanguageStringManager.GetNlsString("serial_number_not_found");
                return false;
            }

            //validate instrument tag
            if (string.IsNullOrEmpty(fileHeader.InstrumentTag))
            {
                whyNotValid = LanguageStringManager.GetNlsString("instrument_tag_missing");
                return false;
            }

            if (fileType == ArchivedFileTypes.CsvAuditLogFile || fileType == ArchivedFileTypes.EncryptedAuditLogFile)
            {
                // Audit logs need at least four header lines before the first line is inspected.
                if (fileHeader.csvChanneldataHeaderLines.Length < 4)
                {
                    whyNotValid = LanguageStringManager.GetNlsString("header_information_missing");
                    return false;
                }
                else
                {
                    #region Date format version validation for Audit
                    // The first header line, split on commas, must have at least six fields, and
                    // field index 5 must parse as an integer. int.TryParse with its default style
                    // accepts surrounding spaces, so 'a,b,c,d,e, 2' passes while 'a,b,c,d,e,x'
                    // fails.
                    if (fileHeader.csvChanneldataHeaderLines[0].Split(new[] { ',' }).Length < 6)
                    {
                        whyNotValid = LanguageStringManager.GetNlsString("file_not_supported_date_format_missing");
                        return false;
                    }
                    else
                    {
                        string[] headerSplit = _fileHeaderManager.csvChanneldataHeaderLines[0].Split(",".ToCharArray());
                        try
                        {
                            string dateFormatInt = headerSplit[5];
                            int dateFormatIntTemp;

                            if (!int.TryParse(dateFormatInt, out dateFormatIntTemp))
                            {
                                whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                                return false;
                            }
                        }
                        catch
                        {
                            whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                            return false;
                        }
                    }
                    #endregion
                }
            }

            // Alarm logs use the eighth field instead: they need at least eight comma fields with
            // field index 7 an integer, so a six-field line is rejected with the
            // missing-date-format message.
            if (fileType == ArchivedFileTypes.CsvAlarmLogFile || fileType == ArchivedFileTypes.EncryptedAlarmLogFile)
            {
                if (fileHeader.csvChanneldataHeaderLines[0].Split(new[] { ',' }).Length < 8)
                {
                    whyNotValid = LanguageStringManager.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
                else
                {
                    string[] headerSplit = _fileHeaderManager.csvChanneldataHeaderLines[0].Split(",".ToCharArray());
                    try
                    {
                        string dateFormatInt = headerSplit[7];
                        int dateFormatIntTemp;

                        if (!int.TryParse(dateFormatInt, out dateFormatIntTemp))
                        {
                            whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                            return false;
                        }
                    }
                    catch
                    {
                        whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                        return false;
                    }
                }
            }

            // Totalizer logs follow the same eight-field rule as alarm logs, parsing field index
            // 7.
            if (fileType == ArchivedFileTypes.CsvTotalizerLogFile || fileType == ArchivedFileTypes.EncryptedTotalizerLogFile)
            {
                if (fileHeader.csvChanneldataHeaderLines[0].Split(new[] { ',' }).Length < 8)
                {
                    whyNotValid = LanguageStringManager.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
                else
                {
                    string[] headerSplit = _fileHeaderManager.csvChanneldataHeaderLines[0].Split(",".ToCharArray());
                    try
                    {
                        string dateFormatInt = headerSplit[7];
                        int dateFormatIntTemp;

                        if (!int.TryParse(dateFormatInt, out dateFormatIntTemp))
                        {
                            whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                            return false;
                        }
                    }
                    catch
                    {
                        whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                        return false;
                    }
                }
            }

            // Encrypted batch logs follow the six-field rule of audit logs, parsing field index 5.
            if (fileType == ArchivedFileTypes.EncryptedBatchLogFile)
            {
                if (fileHeader.csvChanneldataHeaderLines[0].Split(new[] { ',' }).Length < 6)
                {
                    whyNotValid = LanguageStringManager.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
                else
                {
                    string[] headerSplit = _fileHeaderManager.csvChanneldataHeaderLines[0].Split(",".ToCharArray());
                    try
                    {
                        string dateFormatInt = headerSplit[5];
                        int dateFormatIntTemp;

                        if (!int.TryParse(dateFormatInt, out dateFormatIntTemp))
                        {
                            whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                            return false;
                        }
                    }
                    catch
                    {
                        whyNotValid = LanguageStringManager.GetNlsString("corrupted_file_or_file_not_supported");
                        return false;
                    }
                }
            }

            // CSV channel files need only six fields; their field index 5 is not parsed.
            if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                if (fileHeader.csvChanneldataHeaderLines[0].Split(new[] { ',' }).Length < 6)
                {
                    whyNotValid = LanguageStringManager.GetNlsString("file_not_supported_date_format_missing");
                    return false;
                }
            }

            if (fileType == ArchivedFileTypes.UnknownArchiveFileType)
            {
                whyNotValid = LanguageStringManager.GetNlsString("unknown_file_type");
                return false;
            }

            if (fileType == ArchivedFileTypes.SignatureFile)
            {
                whyNotValid = LanguageStringManager.GetNlsString("signature_file_cannot_import");
                return true;
            }

            // Binary files are also checked by ArchiveFileParser against the source path. When the
            // file is not supported, the schema version it reports is put into the localised
            // message through InsertVariableText.
            if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                int schemaVersion;

                if (!ArchiveFileParser.IsFileSupported(_sourceFileName, out schemaVersion))
                {
                    var msg = LanguageStringManager.GetNlsString("file_with_schema_not_supported");
                    var fileSchemaList = new System.Collections.ArrayList();

                    fileSchemaList.Add(schemaVersion);
                    whyNotValid = Utility.InsertVariableText(msg, fileSchemaList);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the full import of a non-PRIDERIX file and returns true only when detail rows were
        /// written and the file was copied. errorMessage carries the reason for a false result.
        /// validFile becomes true once validation passes and the folder exists, and false again for
        /// schema 8 binary files with a bad header or record count. So a false return with
        /// validFile true can mean a valid file that was skipped.
        /// </summary>
        internal bool CopyFileToDestination(out string errorMessage, out bool validFile)
        {
            validFile = false;
            errorMessage = string.Empty;
            bool isSuccess = false;
            // Bare file name of the source, reused as the file name in the destination folder.
            var dataString = _sourceFileName.Substring(_sourceFileName.LastIndexOf("\\", System.StringComparison.Ordinal) + 1);
            // The destination path is built step by step on this builder; the database root itself
            // is created if missing, before any validation runs.
            StringBuilder destPath = new StringBuilder(DatabaseParameters.databaseLocation.ToString());
            try
            {
                if (!Directory.Exists(destPath.ToString()))
                    Directory.CreateDirectory(destPath.ToString());

                if(!IsFileValid(_sourceFileName, out errorMessage))
                    return false;

                // Creates the object of file header.
                _fileHeaderManager = new FileHeaderManager(_sourceFileName);
                ArchivedFileTypes fileType = _fileHeaderManager.FileType;

                // IsFileHeaderValid reads _fileHeaderManager as well as its parameter, so the
                // field must be assigned above before this call.
                if (!IsFileHeaderValid(_fileHeaderManager, out errorMessage))
                    return false;

                // For location 'D:\Db', tag 'T1', serial '12/34', group 'G', channel 'C' and file
                // 'x.D01', the path becomes 'D:\Db\T1(12_34)\G\C\x.D01'; slashes in the serial
                // become underscores so they add no folder levels.
                destPath.Append("\\" + _fileHeaderManager.InstrumentTag);
                destPath.Append("(" + _fileHeaderManager.InstrumentSerialNumber.Replace('/', '_') + ")");

                // Only CsvAuditLogFile goes to the fixed 'Audit Log' folder; encrypted audit logs
                // and every other type use the process group and channel folders.
                if (fileType == ArchivedFileTypes.CsvAuditLogFile)
                    destPath.Append("\\Audit Log");
                else
                {
                    destPath.Append("\\" + _fileHeaderManager.ProcessGroup);
                    destPath.Append("\\" + _fileHeaderManager.ChannelName);
                }
                
                // An ArgumentException from CreateDirectory, such as one for characters a path may
                // not hold, is reported as an invalid file; any other failure passes on its own
                // message.
                if (!Directory.Exists(destPath.ToString()))
                {
                    try
                    {
                        Directory.CreateDirectory(destPath.ToString());
                    }
                    catch (System.ArgumentException)
                    {
                        errorMessage = LanguageStringManager.GetNlsString("invalid_file");
                        return false;
                    }
                    catch (System.Exception ex)
                    {
                        errorMessage = ex.Message;
                        return false;
                    }
                }

                destPath = destPath.Append("\\" + dataString);

                if (fileType == ArchivedFileTypes.CsvChannelDataFile)
                {
                    // CSV channel files with fewer than 17 header lines, or a null entry at index
                    // 16, count as having no data and are not imported; otherwise the matching
                    // signature file is copied, which also sets _isValid to 2.
                    if (_fileHeaderManager.csvChanneldataHeaderLines.Length < 17 || _fileHeaderManager.csvChanneldataHeaderLines[16] == null)
                    {
                        errorMessage = LanguageStringManager.GetNlsString("no_data_to_import");
                        return false;
                    }
                    CopySignatureFile(destPath.ToString());
                }
                else if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // Binary files get status 0 when the header reports FileOK and 1 otherwise;
                    // other types get 0, while CSV channel files keep the 2 set by
                    // CopySignatureFile.
                    FileStatusCode fileStatus = _fileHeaderManager.FileStatusCode;
                    _isValid = (fileStatus == FileStatusCode.FileOK) ? 0 : 1;
                }
                else
                    _isValid = 0;

                bool updateRecord = false;

                validFile = true;
                string errMsg;
                // Compares record times with a same-named file already at the destination. It may
                // replace _fileHeaderManager with a fresh header of the source, which the import
                // below then reads.
                bool fileExists = DoesFileExist(destPath.ToString(), ref updateRecord, out errMsg);

                // The stored name is relative to the database location, and the +1 drops the
                // separator, so 'D:\Db\T1(12_34)\G\C\x.D01' gives 'T1(12_34)\G\C\x.D01'.
                string importedFileName = destPath.ToString().Substring(DatabaseParameters.databaseLocation.Length + 1);

                if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
                {
                    // Only schema version 8 binary files get the header and record-count check. A
                    // failure sets status 3, but the file is still imported and copied when the
                    // existence check allows.
                    if (_fileHeaderManager.SchemaVersion == 8)
                    {
                        if (!_fileHeaderManager.IsValidHeader || !DataManagerPro.BusinessLogic.Classes.Utility.IsValidRecords(_fileHeaderManager.RecordCount, _sourceFileName))
                        {
                            _isValid = 3;
                            validFile = false;
                        }
                    }
                }

                // Encrypted batch logs are parsed into batch rows and imported whatever
                // DoesFileExist returned. Other types are imported only when it returned true,
                // with updateRecord passed as the update flag.
                if (fileType == ArchivedFileTypes.EncryptedBatchLogFile)
                {
                    ImportBatchLogFileToDatabase();
                    // Header files are closed before the copy; the finally block closes them
                    // again, so CloseFiles has to accept a second call.
                    _fileHeaderManager.CloseFiles();
                    // Overwrites any destination copy; DoesFileExist has already cleared its
                    // read-only flag, without which File.Copy would throw
                    // UnauthorizedAccessException.
                    File.Copy(_sourceFileName, destPath.ToString(), true);
                    isSuccess = true;
                }
                else if (fileExists)
                {
                    ImportFileToDatabase(importedFileName, updateRecord);
                    _fileHeaderManager.CloseFiles();
                    File.Copy(_sourceFileName, destPath.ToString(), true);
                    isSuccess = true;
                }
                else
                    errorMessage = errMsg;
            }
            catch (IOException e)
            {
                // Only IO and access errors are caught; they are shown in a message box and
                // returned. Other exceptions leave the method, though finally still closes the
                // header.
                Utility.ErrorMessageBox(e.Message);
                errorMessage = e.Message;
                isSuccess = false;
            }
            catch (UnauthorizedAccessException e)
            {
                Utility.ErrorMessageBox(e.Message);
                errorMessage = e.Message;
                isSuccess = false;
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try block.
                if (_fileHeaderManager != null)
                    _fileHeaderManager.CloseFiles();
            }

            return isSuccess;
        }

        /// <summary>
        /// Imports a PRIDERIX alarm or totalizer file once for each process group listed in its
        /// header, filing a copy under each group's folder. The result is true if any group was
        /// imported, but a folder-creation failure returns false at once. errorMessage and
        /// validFile reflect the last group handled, and an empty group list returns false with an
        /// empty message.
        /// </summary>
        internal bool CopyPRIDERIXAlarmTotalizerFileToDestination(out string errorMessage, out bool validFile)
        {
            validFile = false;
            errorMessage = string.Empty;
            bool isSuccess = false;
            var dataString = _sourceFileName.Substring(_sourceFileName.LastIndexOf("\\", System.StringComparison.Ordinal) + 1);
            StringBuilder destPath = new StringBuilder(DatabaseParameters.databaseLocation.ToString());
            try
            {
                if (!Directory.Exists(destPath.ToString()))
                    Directory.CreateDirectory(destPath.ToString());

                if (!IsFileValid(_sourceFileName, out errorMessage))
                    return false;

                // Creates the object of file header.
                _priderixLogFileHeader = new PRIDERIXLogFileHeader(_sourceFileName);                

                // Header validation is done by the shared IsPRIDERIXFileHeaderValid, which fills
                // errorMessage by reference.
                if (!DataManagerPro.BusinessLogic.Classes.Utility.IsPRIDERIXFileHeaderValid(_priderixLogFileHeader, ref errorMessage))
                    return false;

                destPath.Append("\\" + _priderixLogFileHeader.InstrumentTag);
                destPath.Append("(" + _priderixLogFileHeader.InstrumentSerialNumber.Replace('/', '_') + ")");

                // Holds the path up to the instrument folder so that each loop pass can restart
                // from it.
                string fileSavePath = destPath.ToString();

                List<string> Groups = _priderixLogFileHeader.GetProcessGroups();

                foreach (string group in Groups)
                {
                    // Resets the builder to the instrument folder; without this, each group would
                    // be appended under the previous group's file path.
                    destPath.Remove(0, destPath.Length);
                    destPath.Append(fileSavePath);
                    // The group is set on the header and copied to _processGroup;
                    // DoesPRIDERIXFileExist may replace the header, and the import below takes the
                    // group from the field.
                    _priderixLogFileHeader.ProcessGroup = group;
                    _processGroup = group;
                    destPath.Append("\\" + group);
                    destPath.Append("\\" + _priderixLogFileHeader.ChannelName);

                    if (!Directory.Exists(destPath.ToString()))
                    {
                        try
                        {
                            Directory.CreateDirectory(destPath.ToString());
                        }
                        catch (System.ArgumentException)
                        {
                            errorMessage = LanguageStringManager.GetNlsString("invalid_file");
                            return false;
                        }
                        catch (System.Exception ex)
                        {
                            errorMessage = ex.Message;
                            return false;
                        }
                    }

                    destPath = destPath.Append("\\" + dataString);
                    // Status and validity are reset on each pass, so one group's failed check does
                    // not carry into the next.
                    _isValid = 0;
                    bool updateRecord = false;

                    validFile = true;
                    string errMsg;
                    bool fileExists = DoesPRIDERIXFileExist(destPath.ToString(), ref updateRecord, out errMsg);

                    string importedFileName = destPath.ToString().Substring(DatabaseParameters.databaseLocation.Length + 1);

                    // Every PRIDERIX file gets the header and record-count check, unlike the
                    // non-PRIDERIX path; a failure sets status 3 but does not stop the import.
                    if (!_priderixLogFileHeader.IsValidHeader || !DataManagerPro.BusinessLogic.Classes.Utility.IsValidRecords(_priderixLogFileHeader.RecordCount, _sourceFileName))
                    {
                        _isValid = 3;
                        validFile = false;
                    }

                    // A skipped group overwrites errorMessage but leaves isSuccess as earlier
                    // groups set it.
                    if (fileExists)
                    {
                        ImportPRIDERIXFileToDatabase(importedFileName, updateRecord, _processGroup);

                        _priderixLogFileHeader.CloseFiles();
                        File.Copy(_sourceFileName, destPath.ToString(), true);
                        isSuccess = true;
                    }
                    else
                        errorMessage = errMsg;
                }
            }
            catch (IOException e)
            {
                Utility.ErrorMessageBox(e.Message);
                errorMessage = e.Message;
                isSuccess = false;
            }
            catch (UnauthorizedAccessException e)
            {
                Utility.ErrorMessageBox(e.Message);
                errorMessage = e.Message;
                isSuccess = false;
            }
            finally
            {
                if (_priderixLogFileHeader != null)
                    _priderixLogFileHeader.CloseFiles();
            }

            return isSuccess;
        }

        /// <summary>
        /// Imports a PRIDERIX audit or batch file into a single process group and channel folder
        /// taken from its header. Steps and result rules match CopyFileToDestination, except that
        /// every file gets the header and record-count check and batch logs are parsed straight
        /// from the source path.
        /// </summary>
        internal bool CopyPRIDERIXAuditBatchFileToDestination(out string errorMessage, out bool validFile)
        {
            validFile = false;
            errorMessage = string.Empty;
            bool isSuccess = false;
            var dataString = _sourceFileName.Substring(_sourceFileName.LastIndexOf("\\", System.StringComparison.Ordinal) + 1);
            StringBuilder destPath = new StringBuilder(DatabaseParameters.databaseLocation.ToString());
            try
            {
                if (!Directory.Exists(destPath.ToString()))
                    Directory.CreateDirectory(destPath.ToString());

                if (!IsFileValid(_sourceFileName, out errorMessage))
                    return false;

                // Creates the object of file header.
                _priderixLogFileHeader = new PRIDERIXLogFileHeader(_sourceFileName);
                // The type is read before DoesPRIDERIXFileExist can replace the header, so the
                // batch branch uses the first header's type.
                ArchivedFileTypes fileType = _priderixLogFileHeader.FileType;

                if (!DataManagerPro.BusinessLogic.Classes.Utility.IsPRIDERIXFileHeaderValid(_priderixLogFileHeader, ref errorMessage))
                    return false;

                destPath.Append("\\" + _priderixLogFileHeader.InstrumentTag);
                destPath.Append("(" + _priderixLogFileHeader.InstrumentSerialNumber.Replace('/', '_') + ")");

                destPath.Append("\\" + _priderixLogFileHeader.ProcessGroup);
                destPath.Append("\\" + _priderixLogFileHeader.ChannelName);

                if (!Directory.Exists(destPath.ToString()))
                {
                    try
                    {
                        Directory.CreateDirectory(destPath.ToString());
                    }
                    catch (System.ArgumentException)
                    {
                        errorMessage = LanguageStringManager.GetNlsString("invalid_file");
                        return false;
                    }
                    catch (System.Exception ex)
                    {
                        errorMessage = ex.Message;
                        return false;
                    }
                }

                destPath = destPath.Append("\\" + dataString);
                _isValid = 0;
                bool updateRecord = false;

                validFile = true;
                string errMsg;
                bool fileExists = DoesPRIDERIXFileExist(destPath.ToString(), ref updateRecord, out errMsg);

                string importedFileName = destPath.ToString().Substring(DatabaseParameters.databaseLocation.Length + 1);
                
                if (!_priderixLogFileHeader.IsValidHeader || !DataManagerPro.BusinessLogic.Classes.Utility.IsValidRecords(_priderixLogFileHeader.RecordCount, _sourceFileName))
                {
                    _isValid = 3;
                    validFile = false;
                }

                // PRIDERIX batch logs are imported whatever the existence check returned, as
                // non-PRIDERIX encrypted batch logs are.
                if (fileType == ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile)
                {
                    ImportPRIDERIXBatchLogFileToDatabase(_sourceFileName);
                    _priderixLogFileHeader.CloseFiles();
                    File.Copy(_sourceFileName, destPath.ToString(), true);
                    isSuccess = true;
                }
                else if (fileExists)
                {
                    // ProcessGroup comes from whichever header object the field holds after the
                    // existence check.
                    ImportPRIDERIXFileToDatabase(importedFileName, updateRecord, _priderixLogFileHeader.ProcessGroup);
                    _priderixLogFileHeader.CloseFiles();
                    File.Copy(_sourceFileName, destPath.ToString(), true);
                    isSuccess = true;
                }
                else
                    errorMessage = errMsg;
            }
            catch (IOException e)
            {
                Utility.ErrorMessageBox(e.Message);
                errorMessage = e.Message;
                isSuccess = false;
            }
            catch (UnauthorizedAccessException e)
            {
                Utility.ErrorMessageBox(e.Message);
                errorMessage = e.Message;
                isSuccess = false;
            }
            finally
            {
                if (_priderixLogFileHeader != null)
                    _priderixLogFileHeader.CloseFiles();
            }

            return isSuccess;
        }

        /// <summary>
        /// Copies the signature file beside a CSV channel data file to the destination, naming both
        /// files by swapping 'D' for 'S' in the last four characters. For source 'C:\in\x.D01' and
        /// target 'D:\Db\...\x.D01', it copies 'C:\in\x.S01' to 'D:\Db\...\x.S01'. Replace is
        /// case-sensitive, so only an uppercase D changes. A missing signature file is skipped, but
        /// _isValid becomes 2 either way.
        /// </summary>
        private void CopySignatureFile(string targetFile)
        {   
            // The last four characters are the dot and the three-character extension that
            // FileTypeChecker matched.
            string sigFileExtn = _sourceFileName.Substring(_sourceFileName.Length - 4, 4);

            sigFileExtn = sigFileExtn.Replace('D', 'S');

            string sourceSigFile = _sourceFileName.Substring(0, _sourceFileName.Length - 4) + sigFileExtn;

            string destSigFile = targetFile;

            sigFileExtn = destSigFile.Substring(destSigFile.Length - 4, 4);

            sigFileExtn = sigFileExtn.Replace('D', 'S');

            destSigFile = destSigFile.Substring(0, destSigFile.Length - 4) + sigFileExtn;

            if (File.Exists(sourceSigFile))
                File.Copy(sourceSigFile, destSigFile, true);

            _isValid = 2;
        }

        /// <summary>
        /// Reads batch rows through _fileHeaderManager and inserts them; CopyFileToDestination
        /// calls it before CloseFiles.
        /// </summary>
        private void ImportBatchLogFileToDatabase()
        {
            List<BatchFileDetailInfo> batchDetailList = _fileHeaderManager.GetBatchFileDetailInfoListFromFile();
            BatchData.InsertBacthLogfiletoDb(batchDetailList);
        }

        /// <summary>
        /// Builds its own PRIDERIXBatchFileRecord from the given path instead of using the shared
        /// header, then inserts the rows as ImportBatchLogFileToDatabase does.
        /// </summary>
        private void ImportPRIDERIXBatchLogFileToDatabase(string fileName)
        {
            PRIDERIXBatchFileRecord priderixRecord = new PRIDERIXBatchFileRecord(fileName);
            List<BatchFileDetailInfo> batchDetailList = priderixRecord.ParsePRIDERIXLogFileToBatchDetailInfo();
            BatchData.InsertBacthLogfiletoDb(batchDetailList);
        }

        /// <summary>
        /// Decides whether the source may be imported over a same-named file at the destination by
        /// comparing record start and end times from both headers. With no file there it returns
        /// true and leaves updateRecord unchanged. Same start and same end returns false. Same
        /// start with a later source end returns true and sets updateRecord. Same start with an
        /// earlier source end returns false. A different start returns true with updateRecord
        /// unchanged.
        /// </summary>
        private bool DoesFileExist(string destinationFile, ref bool updateRecord, out string errorMessage)
        {
            bool importFile = true;
            errorMessage = string.Empty;

            FileInfo destFileInfo = new FileInfo(destinationFile);

            // Check whether the archived file exist in destination.
            if (File.Exists(destinationFile))
            {
                // Clears read-only on the existing file so that the later overwrite by File.Copy
                // can succeed.
                destFileInfo.IsReadOnly = false;

                // Creates the object of existing archived file header.
                FileHeaderManager destFileHeader = new FileHeaderManager(destinationFile);

                // Get the data validity start time from archived file when user is recording the data.
                DateTime DBFileStartTime = new DateTime(destFileHeader.RecordStartDate);

                // Get the data validity end time from archived file when user is recording the data.
                DateTime DBFileEndTime = destFileHeader.RecordEndDate;

                // The source header is re-read into the shared field here, replacing the one the
                // caller created, and callers then read detail rows from this new object. Start
                // times are built from ticks and end times are already DateTimes, but all four are
                // compared by Ticks.
                _fileHeaderManager = new FileHeaderManager(_sourceFileName);

                // Get the data validity start time from archived file when user is recording the data.
                DateTime srcFileStartTime = new DateTime(_fileHeaderManager.RecordStartDate);

                // Get the data validity end time from archived file when user is recording the data.
                DateTime srcFileEndTime = _fileHeaderManager.RecordEndDate;

                // Check whether archived file is already exists on destination with the same data validity.
                if (srcFileStartTime.Ticks == DBFileStartTime.Ticks && srcFileEndTime.Ticks == DBFileEndTime.Ticks)
                {
                    importFile = false;
                    updateRecord = false;
                    errorMessage = LanguageStringManager.GetNlsString("file_exists_with_same_date");
                }
                else if(srcFileStartTime.Ticks == DBFileStartTime.Ticks && srcFileEndTime.Ticks > DBFileEndTime.Ticks)
                {
                    // For example, an existing start of 100 and end of 200 ticks against a source
                    // start of 100 and end of 250: the source extends the record and is imported
                    // as an update.
                    updateRecord = true;
                }
                else if (srcFileStartTime.Ticks == DBFileStartTime.Ticks && srcFileEndTime.Ticks < DBFileEndTime.Ticks)
                {
                    importFile = false;
                    updateRecord = false;
                    errorMessage = LanguageStringManager.GetNlsString("existing_file_newer");
                }
                // Closes only the destination header; the source header stays in the field for the
                // caller.
                destFileHeader.CloseFiles();
            }

            return importFile;
        }

        /// <summary>
        /// Makes the same decision as DoesFileExist for PRIDERIX headers, where FileStartTime and
        /// FileEndTime are both read as ticks. When the destination exists, it replaces
        /// _priderixLogFileHeader with a new header of the source.
        /// </summary>
        private bool DoesPRIDERIXFileExist(string destinationFile, ref bool updateRecord, out string errorMessage)
        {
            bool importFile = true;
            errorMessage = string.Empty;

            FileInfo destFileInfo = new FileInfo(destinationFile);

            // Check whether the archived file exist in destination.
            if (File.Exists(destinationFile))
            {
                destFileInfo.IsReadOnly = false;

                // Creates the object of existing archived file header.
                PRIDERIXLogFileHeader destFileHeader = new PRIDERIXLogFileHeader(destinationFile);

                // Get the data validity start time from archived file when user is recording the data.
                DateTime DBFileStartTime = new DateTime(destFileHeader.FileStartTime);

                // Get the data validity end time from archived file when user is recording the data.
                DateTime DBFileEndTime = new DateTime(destFileHeader.FileEndTime);

                // The new object does not carry the ProcessGroup assigned to the old one by the
                // alarm and totalizer loop; that loop passes the group from _processGroup instead.
                _priderixLogFileHeader = new PRIDERIXLogFileHeader(_sourceFileName);

                // Get the data validity start time from archived file when user is recording the data.
                DateTime srcFileStartTime = new DateTime(_priderixLogFileHeader.FileStartTime);

                // Get the data validity end time from archived file when user is recording the data.
                DateTime srcFileEndTime = new DateTime(_priderixLogFileHeader.FileEndTime);

                // Check whether archived file is already exists on destination with the same data validity.
                if (srcFileStartTime.Ticks == DBFileStartTime.Ticks && srcFileEndTime.Ticks == DBFileEndTime.Ticks)
                {
                    importFile = false;
                    updateRecord = false;
                    errorMessage = LanguageStringManager.GetNlsString("file_exists_with_same_date");
                }
                else if (srcFileStartTime.Ticks == DBFileStartTime.Ticks && srcFileEndTime.Ticks > DBFileEndTime.Ticks)
                {
                    updateRecord = true;
                }
                else if (srcFileStartTime.Ticks == DBFileStartTime.Ticks && srcFileEndTime.Ticks < DBFileEndTime.Ticks)
                {
                    importFile = false;
                    updateRecord = false;
                    errorMessage = LanguageStringManager.GetNlsString("existing_file_newer");
                }
                destFileHeader.CloseFiles();
            }

            return importFile;
        }
        #endregion

        /// <summary>
        /// Builds detail rows from _fileHeaderManager with the current IsValid code and hands them
        /// to the database with the update flag; a copy method must have set the header and
        /// _isValid first.
        /// </summary>
        internal void ImportFileToDatabase(string fileNameinDB, bool update)
        {
            List<FileDetailInfo> fileDetailList = _fileHeaderManager.GetFileDetailInfoListFromFile(fileNameinDB, IsValid);
            DataManagerProDatabase.ImportFileDetailToDataBase(fileDetailList, update);
        }

       
        /// <summary>
        /// PRIDERIX counterpart of ImportFileToDatabase. The process group is passed in because the
        /// header object may have been replaced since the group was set on it.
        /// </summary>
        internal void ImportPRIDERIXFileToDatabase(string fileNameinDB, bool update, string processGroup)
        {
            List<FileDetailInfo> fileDetailList = _priderixLogFileHeader.GetFileDetailInfoListFromFile(fileNameinDB, IsValid, processGroup);
            DataManagerProDatabase.ImportFileDetailToDataBase(fileDetailList, update);
        }
    }
}
