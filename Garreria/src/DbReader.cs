/*
 * Runs one scheduling pass. It reads the data location and logs on to it when it is a UNC share.
 * It then queries Common.mdb for GARRERIA schedules whose transfer times, weekday and status match
 * the current minute, and hands the matching rows to FileDownloadManager. The static constructor
 * resolves the location and builds the connection once, while DBRecurringReader repeats the
 * culture setup and share logon on every call before filling a shared table and filtering hourly
 * rows by their start minute. Any early return in the constructor leaves the connection null, and
 * each later call then returns without querying.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using NetworkAccess;

namespace Garreria
{
    /// <summary>
    /// Each scheduled tick, finds GARRERIA schedules due now and passes them to FileDownloadManager on a
    /// new thread.
    /// </summary>
    internal class DbReader
    {
        /// <summary>
        /// The connection is assigned only at the end of the static constructor. It stays null if
        /// the location is unset, the logon fails or Common.mdb is missing.
        /// </summary>
        private static readonly OleDbConnection OleDbConnection;
        private static DateTime _dtNow;
        private static readonly DataTable GarreriaDataTable = new DataTable();
        private static OleDbCommand _garreriaCommand;
        private static OleDbDataAdapter _garreriaDataAdapter;
        private static string _command;
        private static readonly string DBLocation;
        private static DatabaseLocationDetails _databaseLocationDetails;

        static DbReader()
        {
            var accessToken = IntPtr.Zero;
            _databaseLocationDetails = DatabaseManager.GetDatabaseLocation();
            DBLocation = _databaseLocationDetails.DatabaseLocation;
            if (string.IsNullOrEmpty(DBLocation))
            {
                WriteToLog("GARRERIA Error-100009: " + Utility.GetNlsString("database_location_not_set"));
                return;
            }

            // Two leading backslashes mark a UNC path, which needs a logon before the file can be
            // checked.
            if (DBLocation.Substring(0, 2) == "\\\\")
            {
                var dbLocationUserName = _databaseLocationDetails.DatabaseLocationUserName;
                var dbLocationPassword = _databaseLocationDetails.DatabaseLocationPassword;
                bool returnValue;
                // A user name of the form DOMAIN\name is split at the first backslash into DOMAIN
                // and name. Without a backslash, the location itself is passed as the first
                // argument.
                var index = dbLocationUserName.IndexOf("\\", StringComparison.Ordinal);
                if (index == -1)
                {
                    returnValue = NetAccess.LogonUser(DBLocation, dbLocationUserName, dbLocationPassword, ref accessToken);
                }
                else
                {
                    var domainName = dbLocationUserName.Substring(0, index);
                    var userName = dbLocationUserName.Substring(index + 1, dbLocationUserName.Length - (index + 1));
                    returnValue = NetAccess.LogonUser(domainName, userName, dbLocationPassword, ref accessToken);
                }
                // On a failed logon the constructor returns without a connection, so every later
                // DBRecurringReader call stops at the null check.
                if (!returnValue)
                {
                    return;
                }
            }
            var commonDbPath = DBLocation + "\\" + "Common.mdb";

            if (!File.Exists(commonDbPath))
            {
                WriteToLog("ERR-90016: " + Utility.GetNlsString("database_common_not_found") +  ": " + DBLocation);
                return;
            }

            var connectString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + commonDbPath + "; Jet OLEDB:Database Password=" + DatabaseManager.CommonDbPassword + ";";
            // The connection is not opened here; OleDbDataAdapter.Fill opens a closed connection
            // and closes it again after each fill.
            OleDbConnection = new OleDbConnection(connectString);
        }

        /// <summary>
        /// The argument is not read. Culture setup and the share logon run again on every call,
        /// while the connection comes from the static constructor.
        /// </summary>
        public static void DBRecurringReader(object o)
        {
            try
            {
                var configuration = ConfigurationManager.OpenExeConfiguration(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName) + @"\DataManagerPro.exe");
                // If the key is missing, only Utility.globalCultureInfo follows the thread
                // culture. If the value is empty, the UI culture follows it too. Otherwise the
                // named culture is used for both. An unknown culture name throws, is logged, and
                // the pass continues.
                if (configuration.AppSettings.Settings["SelectedLanguage"] != null)
                {
                    var selectedCulture = configuration.AppSettings.Settings["SelectedLanguage"].Value;
                    if (string.IsNullOrEmpty(selectedCulture))
                    {
                        Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
                        Utility.globalCultureInfo = Thread.CurrentThread.CurrentCulture;
                    }
                    else
                    {
                        var cultureInfo = new CultureInfo(selectedCulture);
                        Thread.CurrentThread.CurrentUICulture = cultureInfo;
                        Utility.globalCultureInfo = cultureInfo;
                    }
                }
                else
                {
                    Utility.globalCultureInfo = Thread.CurrentThread.CurrentCulture;
                }
            }
            catch (Exception exception)
            {
                WriteToLog(exception.Message);
            }
                

            var accessToken = IntPtr.Zero;

            if (string.IsNullOrEmpty(DBLocation))
            {
                WriteToLog("GARRERIA Error-100010: " + Utility.GetNlsString("database_location_not_set"));
                return;
            }

            if (DBLocation.Substring(0, 2) == "\\\\")
            {
                var dbLocationUserName = _databaseLocationDetails.DatabaseLocationUserName;
                var dbLocationPassword = _databaseLocationDetails.DatabaseLocationPassword;
                bool returnValue;
                var index = dbLocationUserName.IndexOf("\\", StringComparison.Ordinal);
                if (index == -1)
                {
                    returnValue = NetAccess.LogonUser(DBLocation, dbLocationUserName, dbLocationPassword, ref accessToken);
                }
                else
                {
                    var domainName = dbLocationUserName.Substring(0, index);
                    var userName = dbLocationUserName.Substring(index + 1, dbLocationUserName.Length - (index + 1));
                    returnValue = NetAccess.LogonUser(domainName, userName, dbLocationPassword, ref accessToken);
                }
                if (!returnValue)
                {
                    return;
                }
            }

            if (OleDbConnection == null)
                return;
            _dtNow = DateTime.Now;
            // Fixing the culture to en-US makes '/' and ':' in the format strings below, and
            // DateTime.Parse of HourlyStart, use those separators whatever the machine culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // DayOfWeek runs from Sunday as 0 to Saturday as 6, and the number is compared as text
            // with the DayofWeek column.
            var dayOfWeek = (int)_dtNow.DayOfWeek;

            // Each time literal pins the date part to one fixed day so only the time of day is
            // compared: at 14:30 every literal ends in 14:30. The query tests the transfer times
            // and the hourly window against that time, the current weekday, and a Status below 1
            // or NULL.
            _command = "Select ScheduleName, UnitIPAddress,InstrumentPassword,PortNumber, UserName,InstrumentType, Hourly, HourlyStart, HourlyEnd from GARRERIA," +
                       "ScheduleTimeandDays where  GARRERIA.ScheduleID=ScheduleTimeandDays.ScheduleID and ((FirstTransfer = #" + _dtNow.ToString("01/01/2000 HH:mm") +
                       "# or SecondTransfer = #" + _dtNow.ToString("01/01/2000 HH:mm") + "#  or ThirdTransfer = #" + _dtNow.ToString("01/01/2000 HH:mm") +
                       "# or FourthTransfer = #" + _dtNow.ToString("01/01/2000 HH:mm") + "# and Hourly = False) or (Hourly = True and HourlyStart <=#" +
                       _dtNow.ToString("01/01/2000 HH:mm") + "# and HourlyEnd >=#" + _dtNow.ToString("01/01/2000 HH:mm") + "#)) and (GARRERIA.Status<1 or GARRERIA.Status is NULL) and DayofWeek='" + dayOfWeek.ToString(CultureInfo.InvariantCulture) + "'";
            try
            {
                _garreriaCommand = new OleDbCommand(_command, OleDbConnection);
                // AddWithKey also brings primary key information into the schema of
                // GarreriaDataTable.
                _garreriaDataAdapter = new OleDbDataAdapter(_garreriaCommand) { MissingSchemaAction = MissingSchemaAction.AddWithKey };
                // GarreriaDataTable is static and reused, so it is cleared before each fill.
                GarreriaDataTable.Clear();
                _garreriaDataAdapter.Fill(GarreriaDataTable);
                // When no schedule is due this minute, no thread is started.
                if (GarreriaDataTable.Rows.Count == 0)
                    return;
                // The copy gets the same column names in select-list order, so index 6 is Hourly
                // and index 7 is HourlyStart.
                var copyDataTable = new DataTable();
                for (var columnCount = 0; columnCount < GarreriaDataTable.Columns.Count; columnCount++)
                {
                    copyDataTable.Columns.Add(GarreriaDataTable.Columns[columnCount].ColumnName);
                }

                for (var rowCount = 0; rowCount < GarreriaDataTable.Rows.Count; rowCount++)
                {
                    // The SQL window test matches an hourly row at every minute between start and
                    // end, so here the row is kept only when the current minute equals the
                    // HourlyStart minute. A start of 08:15 keeps it at 09:15 and 10:15 but not at
                    // 09:16. A NULL Hourly value fails the cast and is logged by the catch.
                    var value = (bool)GarreriaDataTable.Rows[rowCount][6];
                    if (value == true)
                    {
                        var dateTime = DateTime.Parse(GarreriaDataTable.Rows[rowCount][7].ToString());
                        var minutes = int.Parse(dateTime.ToString("mm"));
                        var nowMinutes = int.Parse(_dtNow.ToString("mm"));
                        if (minutes == nowMinutes)
                        {
                            copyDataTable.ImportRow(GarreriaDataTable.Rows[rowCount]);
                        }
                    }
                    else
                    {
                        // Non-hourly rows that passed the query are kept without further checks.
                        copyDataTable.ImportRow(GarreriaDataTable.Rows[rowCount]);
                    }
                }

                if (copyDataTable.Rows.Count == 0)
                    return;
                _dtNow = DateTime.Now;
                // Both static values are assigned before Start so they are in place when the new
                // thread begins.
                FileDownloadManager.FileTable = copyDataTable;
                FileDownloadManager.DbLocation = DBLocation;
                // The thread name, "ScheduleAt" plus the current minute, is also passed as the
                // start argument.
                var downloadThread =
                    new Thread(FileDownloadManager.RetrieveFiles)
                    { Name = "ScheduleAt" + DateTime.Now.Minute.ToString(CultureInfo.InvariantCulture) };
                downloadThread.Start(downloadThread.Name);
            }
            catch (Exception ex)
            {
                // The stack trace is logged with the message to locate the failing step.
                var exMessage = "ERR-9009-" + ex.Message + Environment.NewLine + ex.StackTrace;
                WriteToLog(exMessage);
            }
        }
        /// <summary>
        /// This follows the same pattern as DatabaseManager.WriteToLog: the log file is closed
        /// after each message.
        /// </summary>
        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }
    }
}
