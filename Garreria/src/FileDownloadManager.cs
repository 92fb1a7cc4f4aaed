/*
 * Downloads instrument log files over FTP from scheduled units and imports them into a database.
 * RetrieveFiles keeps one schedule row per IP address and runs DownLoadFile either inline or on
 * one thread per unit. DownLoadFile connects, finds the archive folder from the configured storage
 * locations and device settings, and lets DownloadFilesClient fetch new or changed files before
 * ImportFileToDb imports them. Each stage records the unit's progress in the GARRERIA table. All
 * state is static and shared by the schedule threads, and DbLocation and FileTable must be set
 * before RetrieveFiles runs.
 */
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using FileTransferProtocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Garreria
{
    class FileDownloadManager
    {
        /// <summary>
        /// Serializes the GARRERIA status updates in SetDownloadStatus, so schedule threads running
        /// in parallel open and write common.mdb one at a time.
        /// </summary>
        private static readonly object Locker = new Object();
        /// <summary>
        /// Serializes whole import runs in ImportFileToDb. This is required because
        /// _failedImportList and _isRetryImport are static and would otherwise be reset by one
        /// thread while another is still importing.
        /// </summary>
        private static readonly object ImportLocker = new Object();
        /// <summary>
        /// Shared across all threads. The download and retry loops in DownloadFilesClient check it
        /// before each file and stop as soon as it equals "0". Any other value, including this
        /// default, lets them continue.
        /// </summary>
        public static string ScheduleStatus = "4";

        /// <summary>
        /// Values written to the GARRERIA status column. Each unit goes Running, then Downloading,
        /// then Importing, and is set back to Idle when it finishes or fails.
        /// </summary>
        private const int StatusIdle = 0;
        private const int StatusRunning = 1;
        private const int StatusDownloading = 2;
        private const int StatusImporting = 3;

        /// <summary>
        /// Files whose first import attempt failed during the current ImportFileToDb run. They are
        /// tried once more in retry mode, and the list is replaced at the start of every run.
        /// </summary>
        private static ArrayList _failedImportList = new ArrayList();
        /// <summary>
        /// Schedule rows read by RetrieveFiles. Each row must provide UnitIPAddress, UserName,
        /// InstrumentPassword, ScheduleName, PortNumber and InstrumentType columns, and the name
        /// and password values are decrypted before use.
        /// </summary>
        private static DataTable _garreriaScheduleTable;
        /// <summary>
        /// Database path
        /// </summary>
        private static string _dbLocation;
        /// <summary>
        /// Passed to the importer calls. When it is false, a failed file is queued in
        /// _failedImportList. When it is true, the failure is logged, so each file is retried at
        /// most once.
        /// </summary>
        private static bool _isRetryImport = false;


        /// <summary>
        /// Root folder for local downloads, which go under its FTPDownload subfolder. It is also
        /// given to DatabaseManager and FileImporter before every import.
        /// </summary>
        public static string DbLocation
        {
            get { return _dbLocation; }
            set { _dbLocation = value; }
        }

        /// <summary>
        /// Write-only input for RetrieveFiles. If it is never set, RetrieveFiles throws on the null
        /// table, and its own catch only logs the message.
        /// </summary>
        public static DataTable FileTable
        {
            set { _garreriaScheduleTable = value; }
        }

        /// <summary>
        /// Starting point for download
        /// </summary>
        public static void RetrieveFiles(object logPath)
        {
            // Each schedule thread takes its UI culture from the shared setting, so the localized
            // log strings from GetNlsString match the application language.
            if (Utility.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = Utility.globalCultureInfo;
            try
            {
                // Keyed by unit IP address. The first row seen for an address is kept and later
                // rows with the same address are ignored. For example, three rows for two
                // addresses give two entries.
                Dictionary<string, DataRow> pendingList = new Dictionary<string, DataRow>();
                ArrayList completedDownloadIps = new ArrayList();
                for (int i = 0; i < _garreriaScheduleTable.Rows.Count; i++)
                {
                    DataRow row = _garreriaScheduleTable.Rows[i];
                    string ipAddress = row["UnitIPAddress"].ToString();
                    if (pendingList.ContainsKey(ipAddress))
                    {
                        if (pendingList[ipAddress] == null)
                            pendingList[ipAddress] = row;
                    }
                    else
                    {
                        pendingList[ipAddress] = row;
                    }
                }
                completedDownloadIps.Clear();
                // With two or more distinct units, every unit gets its own thread. With exactly
                // one, it is downloaded on the calling thread. An empty table does nothing.
                if (pendingList.Count > 1)
                {
                    RunScheduleParallel(pendingList);
                }
                else
                {
                    foreach (KeyValuePair<string, DataRow> pair in pendingList)
                    {
                        DataRow row = pendingList[pair.Key];
                        if (row != null)
                        {
                            string ipAddress = row["UnitIPAddress"].ToString();
                            string userName = SecurityManager.Decrypt(row["UserName"].ToString());
                            string password =
                                SecurityManager.Decrypt(row["InstrumentPassword"].ToString());

                            string scheduleName = row["ScheduleName"].ToString();
                            // int.Parse throws on a missing or non-numeric port. The outer catch
                            // logs the message and no download runs.
                            int portNumber = int.Parse(row["PortNumber"].ToString());
                            WriteToLog(scheduleName + " - Connecting to " + ipAddress + ":" + portNumber.ToString(CultureInfo.InvariantCulture));

                            // Blocks until both the download and the import for this unit have
                            // finished. DownLoadFile returns 0 for a failure before downloading
                            // began and 1 otherwise.
                            int downLoadFile = DownLoadFile(userName, password, ipAddress, portNumber,
                                scheduleName);
                            if (downLoadFile != 0)
                            {
                                completedDownloadIps.Add(ipAddress);
                            }
                            else if (downLoadFile == -2)
                            {
                                completedDownloadIps.Add(ipAddress);
                                WriteToLog(ipAddress + " :" + Utility.GetNlsString("server_is_unable_to_respond"));
                                break;
                            }
                            else
                            {
                                completedDownloadIps.Add(ipAddress);
                                WriteToLog(scheduleName + " - " + Utility.GetNlsString("garreria_download_unsuccessful_for_device_at") + ": " + ipAddress);
                            }

                        }
                    }

                    // Clears the entries for units that were handled. The dictionary is local, so
                    // the cleared entries are discarded when the method returns.
                    foreach (String key in completedDownloadIps)
                    {
                        if (pendingList.ContainsKey(key))
                        {
                            pendingList[key] = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteToLog(ex.Message);
            }
        }

        /// <summary>
        /// Starts one background thread per unit and returns without waiting for them. Each thread
        /// runs the complete download and import through RunIndividualSchedule.
        /// </summary>
        private static void RunScheduleParallel(Dictionary<string, DataRow> pendingList)
        {
            try
            {
                ArrayList completedDownloadIps = new ArrayList();
                foreach (KeyValuePair<string, DataRow> pair in pendingList)
                {
                    DataRow row = pendingList[pair.Key];
                    if (row != null)
                    {
                        string ipAddress = row["UnitIPAddress"].ToString();
                        string userName = SecurityManager.Decrypt(row["UserName"].ToString());
                        string password =
                            SecurityManager.Decrypt(row["InstrumentPassword"].ToString());
                        string scheduleName = row["ScheduleName"].ToString();
                        int portNumber = int.Parse(row["PortNumber"].ToString());
                        string instrumentType = row["InstrumentType"].ToString();

                        WriteToLog(scheduleName + " - Connecting to " + ipAddress + ":" + portNumber.ToString(CultureInfo.InvariantCulture));
                        // The order of the values here is read by position in
                        // RunIndividualSchedule: 0 user, 1 password, 2 address, 3 port, 4
                        // instrument type, 5 schedule name. Changing one side requires changing
                        // the other.
                        ArrayList paramslist = new ArrayList();
                        paramslist.Add(userName);
                        paramslist.Add(password);
                        paramslist.Add(ipAddress);
                        paramslist.Add(portNumber);
                        paramslist.Add(instrumentType);
                        paramslist.Add(scheduleName);
                        // The thread name carries the address. DownLoadFile copies the current
                        // thread's name into FTPProperties.LogName, so each unit's FTP log is
                        // named after its own thread.
                        Thread thread = new Thread(RunIndividualSchedule);
                        thread.Name = "IndividualScheduleAt" + ipAddress;
                        thread.Start(paramslist);
                        // Starts are spaced three seconds apart, so five units take about twelve
                        // seconds before the last thread is launched.
                        Thread.Sleep(3000); //sleeptime between two schedule starts
                    }

                }

                foreach (String key in completedDownloadIps)
                {
                    if (pendingList.ContainsKey(key))
                    {
                        pendingList[key] = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception here, for example a bad port value in a later row, stops the
                // remaining units from being started. Threads that were already started keep
                // running.
                WriteToLog(ex.Message);
            }
        }

        /// <summary>
        /// Thread entry point. It unpacks the positional parameter list built by
        /// RunScheduleParallel. Any object other than an ArrayList makes it return without doing
        /// anything.
        /// </summary>
        private static void RunIndividualSchedule(object paramslist)
        {
            if (Utility.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = Utility.globalCultureInfo;
            var list = paramslist as ArrayList;
            if (list == null) return;
            string userName = list[0].ToString();
            string password = list[1].ToString();
            string ipAddress = list[2].ToString();
            int portNumber = Convert.ToInt32(list[3].ToString());
            string scheduleName = list[5].ToString();

            // A successful result of 1 returns quietly, because DownLoadFile has already logged
            // the download outcome.
            int downLoadFile = DownLoadFile(userName, password, ipAddress, portNumber, scheduleName);
            if (downLoadFile != 0)
            {
                return;
            }
            if (downLoadFile == -2)
            {
                WriteToLog(ipAddress + " :" + Utility.GetNlsString("server_is_unable_to_respond"));
                return;
            }
            WriteToLog(scheduleName + " - " + Utility.GetNlsString("garreria_download_unsuccessful_for_device_at") + ": " + ipAddress);
        }

        /// <summary>
        /// Search the file in ftp client storage
        /// </summary>
        private static string SearchInInternalStorage(ref string searchFile, ref DataTable dtInternalFileDetails, string folderPath)
        {
            // When the path contains a slash, its first character is dropped, for example "/Store"
            // becomes "Store". The result is then compared with the device model taken from the
            // settings.
            string foldderpath = folderPath.Contains("/") ? folderPath.Substring(1) : folderPath;

            // DeviceToLook gives the number N of device settings. Settings Device1 to DeviceN are
            // read in order. A missing or non-numeric value throws, and DownLoadFile's catch
            // handles it.
            int limit = int.Parse(ConfigurationManager.AppSettings["DeviceToLook"]);

            for (int val = 1; val <= limit; val++)
            {
                string deviceCriteria = ConfigurationManager.AppSettings["Device" + val.ToString(CultureInfo.InvariantCulture)];

                // Each device setting is comma-separated. Field 0 is the file expected in internal
                // storage, field 3 without its first character is the model matched against the
                // folder, and field 4 is the location returned. Empty fields are dropped before
                // indexing, which shifts these positions. For example, "a,b,c, Std,Loc" gives file
                // "a", model "Std" and location "Loc".
                searchFile = deviceCriteria.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[0];

                string deviceModel = deviceCriteria.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[3].Substring(1);
                string location = deviceCriteria.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)[4];

                if (dtInternalFileDetails != null)
                {
                    for (int i = 0; i < dtInternalFileDetails.Rows.Count; i++)
                    {
                        string resultFileName = dtInternalFileDetails.Rows[i][1].ToString();
                        // Column 1 of the FTP listing holds the file name, compared here
                        // case-insensitively. The first device setting whose file is present and
                        // whose model matches the folder wins.
                        if (string.Compare(resultFileName, searchFile, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            if (string.Compare(foldderpath, deviceModel, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                return location;
                            }
                        }
                    }
                }
            }

            // Empty means no device setting matched. DownLoadFile treats this as being unable to
            // get the external media location.
            return string.Empty;
        }

        private static string GetFtpArchiveFileLocation(DataTable internalFileList, string folderPath)
        {
            string searchFile = string.Empty;
            // searchFile is filled by reference but not used here. Only the matched location is
            // returned.
            string ftpArchivedFolder = SearchInInternalStorage(ref searchFile, ref internalFileList, folderPath);

            return ftpArchivedFolder;
        }

        /// <summary>
        /// Returns 0 when the connection, storage lookup or listing fails, and 1 once downloading
        /// was reached, even if the import then failed. Every exit sets the GARRERIA status back to
        /// Idle.
        /// </summary>
        private static int DownLoadFile(string userName, string password, string unitIPAddress, int portNumber,
            string scheduleName)
        {
            // Both timeouts are given in whatever unit FtpClient expects. The log name comes from
            // the calling thread, which has a name only when started by RunScheduleParallel.
            FTPProperties ftpProperties = new FTPProperties();
            ftpProperties.FTPServer = unitIPAddress;
            ftpProperties.UserID = userName;
            ftpProperties.Password = password;
            ftpProperties.Port = portNumber;
            ftpProperties.SendTimeOut = 80000;
            ftpProperties.RecvTimeOut = 80000;
            ftpProperties.LogName = Thread.CurrentThread.Name;

            FtpClient ftpClient = new FtpClient(ftpProperties);
            // Marks the unit Running before connecting. Every error return below sets it back to
            // Idle, so the GARRERIA row does not stay in a busy state.
            SetDownloadStatus(ftpClient.FTPServer, ftpClient.Port, StatusRunning);
            ArrayList downloadFiles;
            String strMsg = null;
            try
            {
                // Connect fills strMsg with its status text. That text is logged whether the
                // connection succeeded or not, and a result of 0 means the connection failed.
                int connectResult = ftpClient.Connect(ref strMsg);
                WriteToLog(strMsg);
                if (connectResult == 0)
                {
                    SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                    WriteToLog("ERR-172435: " + scheduleName + " - " + strMsg);
                    return 0;
                }

                string mediaLocation = string.Empty;

                string internalStorageLoc = ConfigurationManager.AppSettings["InternalStorageLocation"];

                // Three internal storage locations are tried in a fixed order, standard, enhanced
                // and then PRIDERIX. A null or empty listing moves to the next, and only when all three
                // fail does the schedule stop.
                DataTable internalFileList = ftpClient.GetList(internalStorageLoc);
                if (internalFileList != null && internalFileList.Rows.Count == 0)
                {
                    internalStorageLoc = ConfigurationManager.AppSettings["InternalStorageLocationEnahanced"];
                    internalFileList = ftpClient.GetList(internalStorageLoc);

                    if (internalFileList != null && internalFileList.Rows.Count == 0)
                    {
                        internalStorageLoc = ConfigurationManager.AppSettings["PRIDERIXInternalStorageLocation"];
                        internalFileList = ftpClient.GetList(internalStorageLoc);
                        if (internalFileList != null && internalFileList.Rows.Count == 0)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                        else if (internalFileList == null)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                    }
                    else if (internalFileList == null)
                    {
                        internalStorageLoc = ConfigurationManager.AppSettings["PRIDERIXInternalStorageLocation"];
                        internalFileList = ftpClient.GetList(internalStorageLoc);
                        if (internalFileList != null && internalFileList.Rows.Count == 0)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                        else if (internalFileList == null)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                    }
                }
                else if (internalFileList == null)
                {
                    internalStorageLoc = ConfigurationManager.AppSettings["InternalStorageLocationEnahanced"];
                    internalFileList = ftpClient.GetList(internalStorageLoc);

                    if (internalFileList != null && internalFileList.Rows.Count == 0)
                    {
                        internalStorageLoc = ConfigurationManager.AppSettings["PRIDERIXInternalStorageLocation"];
                        internalFileList = ftpClient.GetList(internalStorageLoc);
                        if (internalFileList != null && internalFileList.Rows.Count == 0)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                        else if (internalFileList == null)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                    }
                    else if (internalFileList == null)
                    {
                        internalStorageLoc = ConfigurationManager.AppSettings["PRIDERIXInternalStorageLocation"];
                        internalFileList = ftpClient.GetList(internalStorageLoc);
                        if (internalFileList != null && internalFileList.Rows.Count == 0)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                        else if (internalFileList == null)
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            strMsg = "ERR-172434: " + scheduleName + " - " + Utility.GetNlsString("internal_directory_access_failed");
                            WriteToLog(strMsg);
                            return 0;
                        }
                    }
                }
                // Past the fallback chain, the listing is always non-null and non-empty, because
                // every null or empty outcome has already returned. The location that produced it
                // is passed on as the folder to match against the device models.
                if (internalFileList.Rows.Count > 0)
                {
                    mediaLocation = GetFtpArchiveFileLocation(internalFileList, internalStorageLoc);
                }

                if (string.IsNullOrEmpty(mediaLocation))
                {
                    SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                    WriteToLog("ERR-172433: " + scheduleName + " - " + Utility.GetNlsString("could_not_retrieve_external_media_location"));
                    return 0;
                }

                DataTable folderContentDataTable;
                bool isPRIDERIXSchedule = false;
                // The location value PRIDERIX200 means the real archive path is read from a file on the
                // instrument. An empty result or the internal flash value aborts, as there is no
                // secondary storage to read.
                if (string.Compare(mediaLocation, "PRIDERIX200", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    isPRIDERIXSchedule = true;
                    // The helper reads the secondary-storage file named in the settings over this
                    // connection and returns the path it specifies. The configured archive subpath
                    // is then appended, so the listing below targets the archive folder on that
                    // media.
                    mediaLocation = Utility.CopyPRIDERIXFileSpecifiesArchiveFilePath(ConfigurationManager.AppSettings["PRIDERIXSecondaryStoragefile"], ftpClient, unitIPAddress);
                    if (!string.IsNullOrEmpty(mediaLocation) && string.Compare(mediaLocation, ConfigurationManager.AppSettings["PRIDERIXInternalFlash"], StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        mediaLocation += ConfigurationManager.AppSettings["PRIDERIXArchivepath"];
                    }
                    else
                    {
                        SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                        strMsg = Utility.GetNlsString("failed_to_retrieve_secondary_storage_path");
                        WriteToLog(strMsg);
                        return 0;
                    }
                    // PRIDERIX archives hold files in subfolders, so the listing is flattened one level
                    // deep.
                    folderContentDataTable = ListFilesFromSubFolders(ref ftpClient, mediaLocation);
                }
                else
                    folderContentDataTable = ftpClient.GetList(mediaLocation);

                if (folderContentDataTable != null)
                {
                    if (folderContentDataTable.Rows.Count == 0)
                    {
                        SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                        WriteToLog("ERR-172430: " + scheduleName + " - " + Utility.GetNlsString("unable_to_get_the_files_from_external_media"));
                        return 0;

                    }
                    WriteToLog(scheduleName + " - " + Utility.GetNlsString("starting_to_download_from") + " " + unitIPAddress + ":" + portNumber.ToString(CultureInfo.InvariantCulture));
                    // Returns the local paths of the files actually fetched. It may return an
                    // empty list, for example when the first file could not be downloaded or the
                    // server stopped responding.
                    downloadFiles = DownloadFilesClient(ftpProperties, ref ftpClient, folderContentDataTable, mediaLocation, scheduleName, isPRIDERIXSchedule);
                }
                else
                {
                    SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                    WriteToLog("ERR-172430: " + scheduleName + " - " + Utility.GetNlsString("unable_to_get_the_files_from_external_media"));
                    return 0;

                }

                if (downloadFiles != null && downloadFiles.Count > 0)
                {
                    // This only logs the outcome. An empty list still continues to the import
                    // step, which then skips importing.
                    WriteToLog(scheduleName + " - " + Utility.GetNlsString("download_completed_from") + " " + unitIPAddress + ":" + portNumber.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    WriteToLog(scheduleName + " - " + Utility.GetNlsString("file_download_unsuccessful_for_the_device") + " " + unitIPAddress);
                }
            }
            catch (Exception ex)
            {
                SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                // The stack trace is logged instead of the message. The status is reset and the
                // result is 0, so RetrieveFiles reports the device as unsuccessful.
                WriteToLog("ERR-172431: " + scheduleName + " - " + ex.StackTrace);
                return 0;
            }
            try
            {
                // The import runs after downloading and under its own try block, so an import
                // failure is logged but still returns 1. A successful download is never reported
                // as a failed connection.
                SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusImporting);
                if (downloadFiles.Count > 0)
                {
                    ImportFileToDb(downloadFiles);
                    WriteToLog(Utility.GetNlsString("file_import_completed_for") + " " + unitIPAddress);
                }
            }
            catch (Exception ex)
            {
                SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                WriteToLog("ERR-172432: " + scheduleName + "- " + Utility.GetNlsString("file_import_failed") + " " + ex.StackTrace + ";" + ex.Message);
            }
            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
            return 1;
        }

        /// <summary>
        /// Downloads first the smallest valid file from the listing into the system temp folder and
        /// reads the instrument serial number from its header. The serial number chooses the local
        /// folder FTPDownload\&lt;serial&gt;. Every listed file that is missing locally, differs in
        /// size, or differs in timestamp is then fetched. Files that fail are retried once after
        /// reconnecting.
        /// </summary>
        private static ArrayList DownloadFilesClient(FTPProperties ftpProperties, ref FtpClient ftpClient, DataTable folderContentDataTable, string folder, string scheduleName, bool isPRIDERIXSchedule)
        {
            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusDownloading);

            string fileNameToStartWith = FindSmallestFile(folderContentDataTable);
            ArrayList downloadCollection = new ArrayList();
            ArrayList retryList = new ArrayList();
            string sourcePath;
            bool isGoodConnection = true;
            string destFile = string.Empty;
            int result = 0;

            if (!string.IsNullOrEmpty(fileNameToStartWith))
            {
                if (isPRIDERIXSchedule)
                {
                    string[] fileList = fileNameToStartWith.Split('/');
                    // PRIDERIX listing names can be "subfolder/file" as built by
                    // ListFilesFromSubFolders. Only the part after the first slash is kept, so
                    // "Sub/f1" becomes "f1".
                    var fileNameTemp = fileList.Length == 1 ? fileList[0] : fileList[1];
                    destFile = Path.GetTempPath() + "\\" + fileNameTemp;
                }
                else
                    destFile = Path.GetTempPath() + "\\" + fileNameToStartWith;

                sourcePath = folder + "/" + fileNameToStartWith;
                // A name that would resolve outside the temp folder is not downloaded. result then
                // stays 0, and the method returns an empty list.
                if (IsPathInside(Path.GetTempPath(), destFile))
                {
                    result = ftpClient.DownLoadFile(sourcePath, destFile);
                }
            }
            if (result > 0)
            {
                string device;

                string dbLocation = _dbLocation;
                // The file type is worked out from the downloaded sample file, and it decides
                // which header reader can find the serial number.
                var fileType = DataManagerPro.BusinessLogic.Classes.Utility.CheckFileType(destFile);
                // The PRIDERIX totalizer formats carry their serial number in a different header
                // layout, so they need their own reader.
                if (fileType == ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile
                    || fileType == ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile
                    || fileType == ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile
                    || fileType == ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile)
                {
                    PRIDERIXLogFileHeader header = new PRIDERIXLogFileHeader(destFile);
                    device = header.InstrumentSerialNumber;
                    header.CloseFiles();
                }
                else
                {
                    FileHeader header = new FileHeader(destFile);
                    device = header.InstrumentSerialNumber;
                    header.CloseFiles();
                }
                string _tempDir;
                string downloadRoot = dbLocation + "\\FTPDownload\\";
                if (string.IsNullOrEmpty(device))
                {
                    _tempDir = downloadRoot;
                }
                else
                {
                    // Slashes in the serial number become underscores, so "AB/12" gives the single
                    // folder name "AB_12". If the resulting folder would resolve outside
                    // downloadRoot, files go to downloadRoot itself.
                    device = device.Replace("/", "_") + "\\";
                    _tempDir = downloadRoot + device + "\\";
                    if (!IsPathInside(downloadRoot, _tempDir))
                    {
                        _tempDir = downloadRoot;
                    }
                }

                DirectoryInfo di = new DirectoryInfo(_tempDir);
                if (!di.Exists)
                {
                    di.Create();
                }

                foreach (DataRow dRow in folderContentDataTable.Rows)
                {
                    // Checked before each file, so setting ScheduleStatus to "0" on another thread
                    // stops the download between files. Files fetched so far are still returned
                    // and imported.
                    if (FileDownloadManager.ScheduleStatus.Equals("0"))
                        break;
                    string fName = dRow[1].ToString();
                    if (!IsValidInstrumentFile(fName))
                    {
                        continue;
                    }

                    // Column 4 is the size, column 3 the timestamp parsed with the invariant
                    // culture, and column 1 the name. A value that does not parse throws, ending
                    // the download through DownLoadFile's catch.
                    string fSize = dRow[4].ToString();
                    int fileSize = int.Parse(fSize);

                    string fDateTime = dRow[3].ToString();
                    DateTime fileDateTime = DateTime.Parse(fDateTime, CultureInfo.InvariantCulture);

                    string destinationPath;
                    // PRIDERIX files are stored flat in the instrument folder, so the same file name in
                    // two subfolders maps to the same local path.
                    if (isPRIDERIXSchedule)
                    {
                        string[] fileList = fName.Split('/');
                        var fileNameTemp = fileList.Length == 1 ? fileList[0] : fileList[1];
                        destinationPath = _tempDir + fileNameTemp;
                    }
                    else
                    {
                        destinationPath = _tempDir + fName;
                    }

                    // Entries whose local path would escape the device folder are skipped, not
                    // downloaded.
                    if (!IsPathInside(_tempDir, destinationPath))
                    {
                        continue;
                    }

                    //If we already had the file then check the file size and download again if needed
                    if (!File.Exists(destinationPath))
                    {
                        sourcePath = folder + "/" + fName;

                        result = ftpClient.DownLoadFile(sourcePath, destinationPath);
                        // -2 means the server stopped responding. The whole loop stops and the
                        // retry pass is skipped, because isGoodConnection becomes false.
                        if (result == -2)
                        {
                            isGoodConnection = false;
                            WriteToLog(ftpProperties.FTPServer + " :" + Utility.GetNlsString("server_is_unable_to_respond"));
                            break;
                        }
                        if (result > 0)
                        {
                            downloadCollection.Add(destinationPath);
                            // The local write time is set to the listing time, so on the next run
                            // an unchanged file matches both size and time and is not fetched
                            // again.
                            SetLastModifiedTime(destinationPath, fileDateTime);
                        }
                        else
                        {
                            retryList.Add(fName);
                        }
                    }
                    else
                    {
                        FileInfo info = new FileInfo(destinationPath);
                        Int64 size = info.Length;
                        if (size != fileSize)
                        {
                            sourcePath = folder + "/" + fName;

                            result = ftpClient.DownLoadFile(sourcePath, destinationPath);
                            if (result == -2)
                            {
                                isGoodConnection = false;
                                WriteToLog(ftpProperties.FTPServer + " :" + Utility.GetNlsString("server_is_unable_to_respond"));
                                break;
                            }
                            if (result > 0)
                            {
                                //Update Last modified time
                                downloadCollection.Add(destinationPath);
                                SetLastModifiedTime(destinationPath, fileDateTime);

                            }
                            else
                            {
                                retryList.Add(fName);
                            }

                        }
                        else
                        {
                            // A file of the same size is fetched again only when its local write
                            // time differs from the listed time.
                            if (fileDateTime != info.LastWriteTime)
                            {
                                sourcePath = folder + "/" + fName;
                                result = ftpClient.DownLoadFile(sourcePath, destinationPath);
                                if (result == -2)
                                {
                                    isGoodConnection = false;
                                    WriteToLog(ftpProperties.FTPServer + " :" + Utility.GetNlsString("server_is_unable_to_respond"));
                                    break;
                                }
                                if (result > 0)
                                {
                                    downloadCollection.Add(destinationPath);
                                    SetLastModifiedTime(destinationPath, fileDateTime);
                                }
                                else
                                {
                                    retryList.Add(fName);
                                }
                            }
                        }
                    }

                }

                // Retrying happens only when files failed without the server going silent. It
                // needs one fresh connection, and each failed name gets exactly one more attempt.
                if ((retryList.Count > 0))
                {
                    if ((isGoodConnection))
                    {
                        ftpClient.Disconnect();
                        string msg = null;
                        result = ftpClient.Connect(ref msg);
                        if (result > 0)
                        {
                            //Retry failed downloads
                            foreach (string fName in retryList)
                            {
                                if (FileDownloadManager.ScheduleStatus.Equals("0"))
                                    break;
                                if (!IsValidInstrumentFile(fName))
                                    continue;

                                sourcePath = folder + "/" + fName;

                                string destinationPath;
                                if (isPRIDERIXSchedule)
                                {
                                // Retries store the original listing name, so the same subfolder
                                // stripping is repeated here to reach the same local path as the
                                // first attempt.
                                string[] fileList = fName.Split('/');
                                var fileNameTemp = fileList.Length == 1 ? fileList[0] : fileList[1];
                                destinationPath = _tempDir + fileNameTemp;
                                }
                                else
                                {
                                    destinationPath = _tempDir + fName;
                                }

                                if (!IsPathInside(_tempDir, destinationPath))
                                    continue;

                                result = ftpClient.DownLoadFile(sourcePath, destinationPath);
                                if (result == -2)
                                {
                                    WriteToLog(ftpProperties.FTPServer + " :" + Utility.GetNlsString("server_is_unable_to_respond"));
                                    break;
                                }


                                if (result > 0)
                                {
                                    downloadCollection.Add(destinationPath);
                                    //Update Last modified time
                                    string fModifiedDate = string.Empty;
                                    // The retry list holds only names, so the listed timestamp is
                                    // found again by an exact name match in the listing. If no row
                                    // matches, the write time is left as is.
                                    foreach (DataRow dRow in folderContentDataTable.Rows)
                                    {
                                        string fitemName = dRow[1].ToString();
                                        if (fitemName == fName)
                                        {
                                            fModifiedDate = dRow[3].ToString();
                                            break;
                                        }
                                    }

                                    if (fModifiedDate != string.Empty)
                                    {
                                        DateTime fileDateTime = DateTime.Parse(fModifiedDate, CultureInfo.InvariantCulture);
                                        SetLastModifiedTime(destinationPath, fileDateTime);
                                    }
                                }
                                else
                                {
                                    WriteToLog("Download Fail - " + fName);
                                }
                            }
                        }
                        else
                        {
                            SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                            // On a failed reconnect the unit is marked Idle and the files fetched
                            // before the failure are still returned for import.
                            WriteToLog("ERR-172499: " + scheduleName + " - " + Utility.GetNlsString("reconnect_fail") + " - " + msg);
                        }

                    }
                }
            }
            else if (result == -2)
            {
                // The server did not respond to the first sample download. Nothing has been
                // fetched, so the empty collection is returned.
                SetDownloadStatus(ftpProperties.FTPServer, ftpProperties.Port, StatusIdle);
                WriteToLog(ftpProperties.FTPServer + " " + Utility.GetNlsString("server_is_unable_to_respond"));
                return downloadCollection;
            }
            return downloadCollection;
        }

        public bool CheckFileIntegrity(string fileName)
        {
            return false;
        }

        /// <summary>
        /// Returns the smallest file name
        /// </summary>
        private static string FindSmallestFile(DataTable fileListTable)
        {
            // Row 0 gives the starting name and size whether or not it is a valid instrument file.
            // The table must have at least one row, which DownLoadFile checks before calling.
            int minFileSize = int.Parse(fileListTable.Rows[0][4].ToString());
            string fileName = fileListTable.Rows[0][1].ToString();

            foreach (DataRow row in fileListTable.Rows)
            {
                string fileNameTemp = row[1].ToString();
                if (!IsValidInstrumentFile(fileNameTemp))
                    continue;
                string fileSizeString = row[4].ToString();
                int fileSize = int.Parse(fileSizeString);
                // Zero-size entries are never chosen. For example, with sizes 500 for row 0, then
                // 0, then 200, the third name is returned.
                if (fileSize < minFileSize && fileSize != 0)
                {
                    minFileSize = fileSize;
                    fileName = fileNameTemp;
                }
            }
            return fileName;
        }

        /// <summary>
        /// Returns false only when CheckFileType classifies the name as ArchivedFileTypes.None.
        /// Every other classification counts as an instrument file.
        /// </summary>
        private static bool IsValidInstrumentFile(string fileName)
        {
            var fileType = DataManagerPro.BusinessLogic.Classes.Utility.CheckFileType(fileName);
            if (fileType == ArchivedFileTypes.None
                || fileType == ArchivedFileTypes.None
                || fileType == ArchivedFileTypes.None)
            {
                return false;
            }
            return true;
        }

        private static void SetDownloadStatus(string ipAddress, int port, int status)
        {
            try
            {
                OleDbConnection dbConnection;
                lock (Locker)
                {
                    dbConnection = DatabaseManager.OpenDatabaseConnection("common.mdb");
                    if (dbConnection.State == ConnectionState.Closed)
                        dbConnection.Open();
                    // Status and port are formatted with the invariant culture straight into the
                    // SQL, and the address is passed as a parameter. A null address matches only
                    // rows whose address is empty.
                    string updateQuery = "update GARRERIA set status=" + status.ToString(CultureInfo.InvariantCulture) +
                                         " where UnitIpAddress=?" +
                                         " and PortNumber=" + port.ToString(CultureInfo.InvariantCulture);
                    OleDbCommand updateCommand = new OleDbCommand(updateQuery, dbConnection);
                    updateCommand.Parameters.AddWithValue("@UnitIpAddress", ipAddress ?? string.Empty);
                    updateCommand.ExecuteNonQuery();
                    dbConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the address and not rethrown, so a failed status update
                // never interrupts a download or import.
                WriteToLog("ERR-172433: " + ex.Message + ":" + ipAddress);
            }
        }


        private static void WriteToLog(string message)
        {
            // The log file is closed after every message, so each write reopens it. Messages from
            // parallel schedule threads go through this same call.
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }

        private static void SetLastModifiedTime(string path1, DateTime dateModified)
        {
            File.SetLastWriteTime(path1, dateModified);
        }

        /// <summary>
        /// The base path is normalized to end in exactly one separator, so "C:\Temp2\x" is not
        /// counted as inside "C:\Temp". The comparison ignores case. A path that cannot be resolved
        /// returns false, and callers then skip the file.
        /// </summary>
        private static bool IsPathInside(string baseFolder, string path)
        {
            try
            {
                string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void ImportFileToDb(ArrayList downloadFiles)
        {
            lock (ImportLocker)
            {
                // Shared import state is reset for this run under ImportLocker, so a concurrent
                // thread cannot mix its failures into this list.
                _failedImportList = new ArrayList();
                _isRetryImport = false;
                DatabaseManager.DbLocation = _dbLocation;
                FileImporter finalFileImporter = new FileImporter();
                finalFileImporter.Connection = DatabaseManager.OpenDatabaseConnection("DataManagerPro.mdb");
                try
                {
                    foreach (object item in downloadFiles)
                    {
                        string file = item.ToString();
                        if (IsValidInstrumentFile(file))
                        {
                            // Takes the first character of the extension. Files whose extension
                            // starts with "S" in either case, such as "log.s01", are not imported.
                            // A name with no dot checks the first character of the whole path
                            // instead.
                            string ext = file.Substring(file.LastIndexOf('.') + 1, 1);
                            bool isImportedOrFaultyFile = string.Compare(ext, "S", StringComparison.OrdinalIgnoreCase) == 0;
                            if ((!string.IsNullOrEmpty(file)) && (!isImportedOrFaultyFile))
                            {
                                ImportFiletoDB(file);
                            }
                        }
                    }

                    // The second pass runs in retry mode. ImportFiletoDB then logs failures
                    // instead of adding to _failedImportList, so the list is not changed while
                    // this loop walks it.
                    _isRetryImport = true;

                    if (_failedImportList.Count > 0)
                    {
                        // A one-second pause is taken only when something failed, before the
                        // failed files are tried again.
                        Thread.Sleep(1000);
                    }
                    foreach (object item in _failedImportList)
                    {
                        string file = item.ToString();

                        string ext = file.Substring(file.LastIndexOf('.') + 1, 1);
                        bool isImportedOrFaultyFile = string.Compare(ext, "S", StringComparison.OrdinalIgnoreCase) == 0;
                        if ((!string.IsNullOrEmpty(file)) && (!isImportedOrFaultyFile))
                        {
                            ImportFiletoDB(file);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception from any file ends the whole run, including the retry pass, and
                    // only its message is logged.
                    WriteToLog("Err-Import: " + ex.Message);
                }
                finally
                {
                    DatabaseManager.CloseDatabaseConnection(finalFileImporter.Connection);
                }
            }
        }

        /// <summary>
        /// Imports one file through its own FileImporter and database connection. A failure is
        /// queued for the retry pass or logged, depending on _isRetryImport.
        /// </summary>
        private static void ImportFiletoDB(string file)
        {
            if (!string.IsNullOrEmpty(file))
            {
                string message;
                bool extraStatus;
                FileImporter finalFileImporter = new FileImporter();
                DatabaseManager.DbLocation = _dbLocation;
                finalFileImporter.Connection = DatabaseManager.OpenDatabaseConnection("DataManagerPro.mdb");
                try
                {
                    finalFileImporter.SourceFile = file;

                    FileInfo fi = new FileInfo(file);
                    finalFileImporter.FileSize = fi.Length;
                    finalFileImporter.DbLocation = _dbLocation;

                    bool isSuccess;
                    // The PRIDERIX alarm and totalizer files, and the audit and batch files, each
                    // use their own importer call. All other types use CopyFileToDestination. The
                    // extra status from the PRIDERIX calls is not read.
                    switch (DataManagerPro.BusinessLogic.Classes.Utility.CheckFileType(finalFileImporter.SourceFile))
                    {
                        case ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile:
                        case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
                            {
                                isSuccess = finalFileImporter.CopyPRIDERIXAlarmTotalizerFileToDestination(_isRetryImport, out message, out extraStatus);
                                break;
                            }
                        case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
                        case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
                            {
                                isSuccess = finalFileImporter.CopyPRIDERIXAuditBatchFileToDestination(_isRetryImport, out message, out extraStatus);
                                break;
                            }
                        default:
                            {
                                isSuccess = finalFileImporter.CopyFileToDestination(_isRetryImport, out message);
                                break;
                            }
                    }

                    if (!isSuccess)
                    {
                        if (_isRetryImport)
                        {
                            WriteToLog(Utility.GetNlsString("file_import_failed") + ": " + file + "-" + message);
                        }
                        else
                        {
                            _failedImportList.Add(file);
                        }
                    }
                }
                finally
                {
                    // The connection is closed even when the importer throws. The exception itself
                    // still goes up to ImportFileToDb.
                    DatabaseManager.CloseDatabaseConnection(finalFileImporter.Connection);
                }
            }
        }

        /// <summary>
        /// Returns a listing with the same column positions as an FTP listing: 0 type, 1 name, 2
        /// path, 3 date and 4 size. Files at the top level are copied as they are. Files one folder
        /// down are added with names of the form "folder/file", and deeper folders are not entered.
        /// </summary>
        private static DataTable ListFilesFromSubFolders(ref FtpClient ftpClient, string folder)
        {
            DataTable fileList = new DataTable();
            fileList.Columns.Add(new DataColumn("FileType", typeof(int)));
            fileList.Columns.Add(new DataColumn("FileName", typeof(String)));
            fileList.Columns.Add(new DataColumn("FilePath", typeof(String)));
            fileList.Columns.Add(new DataColumn("CreatedDate", typeof(String)));
            fileList.Columns.Add(new DataColumn("FileSize", typeof(int)));

            DataTable folderContentDataTable = ftpClient.GetList(folder);
            if ((folderContentDataTable == null) || (folderContentDataTable.Rows.Count == 0))
            {
                // A null or empty top listing is returned as it came, not as the new table.
                // DownLoadFile treats either case as no files on external media.
                return folderContentDataTable;
            }

            foreach (DataRow row in folderContentDataTable.Rows)
            {
                string fileName = row[1].ToString();
                int fileType = int.Parse(row[0].ToString());
                string filePath = row[2].ToString();
                // Type 1 entries are files and are kept only when they pass IsValidInstrumentFile.
                // Type 2 entries are folders and are listed once more. Any other type is ignored.
                if (fileType == 1)
                {
                    if (!IsValidInstrumentFile(fileName))
                        continue;
                }

                if (fileType == 1)
                {
                    fileList.ImportRow(row);
                }
                else if (fileType == 2)
                {
                    // The folder's path column is appended to the base folder to list it. A folder
                    // that cannot be listed is skipped without stopping the others.
                    DataTable tempDataTable = ftpClient.GetList(folder + filePath);
                    if (tempDataTable == null)
                        continue;

                    foreach (DataRow subRow in tempDataTable.Rows)
                    {
                        string fileNameTemp = subRow[1].ToString();
                        int fileTypeTemp = int.Parse(subRow[0].ToString());
                        if (fileTypeTemp == 1)
                        {
                            if (!IsValidInstrumentFile(fileNameTemp))
                                continue;
                        }
                        if (fileTypeTemp == 1)
                        {
                            DataRow dataRow = fileList.NewRow();
                            dataRow[0] = subRow[0];
                            // The top-level folder name is prefixed, so DownloadFilesClient can
                            // build "base/folder/file" as the source path while saving the file
                            // under its bare name.
                            dataRow[1] = fileName + "/" + subRow[1];
                            dataRow[2] = subRow[2];
                            dataRow[3] = subRow[3];
                            dataRow[4] = subRow[4];
                            fileList.Rows.Add(dataRow);
                        }
                    }
                }
            }
            return fileList;
        }
    }
}
