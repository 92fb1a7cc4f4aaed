/*
 * Opens Jet OLE DB connections to Access database files and supplies the data location stored in
 * the settings database. Before opening a connection, OpenDatabaseConnection copies any missing
 * main, batch, settings or structure file from the Database Files folder beside the executing
 * assembly, so a first run starts from those template files. The three open methods return null
 * instead of throwing when opening fails, so callers must check for null and pass the connection
 * to CloseDatabaseConnection. Errors are logged with numbered codes through WriteToLog, which
 * opens and closes the application log for each message.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Garreria
{
    public static class DatabaseManager
    {
        internal static string BatchDBName = "BatchData.mdb";
        private const string MainDbName = "DataManagerPro.mdb";
        private const string SettingsDbName = "settings.mdb";
        private const string StructureDbName = "structure.mdb";
        public static string MainDbPassword = "<DB_PASSWORD>";
        public static string BatchDbPassword = "<DB_PASSWORD>";
        public static string CommonDbPassword = "<DB_PASSWORD>";
        public static string SettingsDbPassword = "<DB_PASSWORD>";
        /// <summary>
        /// This path is computed once at type initialization. Unlike the other databases, this one
        /// lives under the common application data folder rather than the data location.
        /// </summary>
        public static string SettingsDatabasePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\DataManagerPro\\settings.mdb";
        private static string _dbLocation;
        /// <summary>
        /// OpenDatabaseConnection and CheckDBExistence read FileDownloadManager.DbLocation, not
        /// this property.
        /// </summary>
        public static string DbLocation
        {
            get { return _dbLocation; }
            set { _dbLocation = value; }
        }
        /// <summary>
        /// dbName is a file name inside FileDownloadManager.DbLocation, which DbReader assigns
        /// before it starts a download thread.
        /// </summary>
        public static OleDbConnection OpenDatabaseConnection(string dbName)
        {
            OleDbConnection connection = null;
            var dbLocation = FileDownloadManager.DbLocation;

            var mainDbExists = CheckDBExistence(MainDbName);
            var batchDbExists = CheckDBExistence(BatchDBName);

            // File.Copy is called without overwrite, so an existing file is never replaced; a copy
            // failure is logged and the method still goes on to open the connection.
            if (!mainDbExists)
            {
                try
                {
                    // Strips the file name from the assembly path, e.g. C:\App\Garreria.exe becomes
                    // C:\App, then appends \Database Files\.
                    File.Copy(System.Reflection.Assembly.GetExecutingAssembly().Location.Remove(System.Reflection.Assembly.GetExecutingAssembly().Location.LastIndexOf("\\",StringComparison.Ordinal)) + "\\Database Files\\" + MainDbName, dbLocation + "\\" + MainDbName);
                }
                catch (Exception ex)
                {
                    WriteToLog("ERR-172418: " + ex.Message);
                }
            }
            if (!batchDbExists)
            {
                try
                {
                    File.Copy(System.Reflection.Assembly.GetExecutingAssembly().Location.Remove(System.Reflection.Assembly.GetExecutingAssembly().Location.LastIndexOf("\\",StringComparison.Ordinal)) + "\\Database Files\\" + BatchDBName, dbLocation + "\\" + BatchDBName);
                }
                catch(Exception ex)
                {
                    WriteToLog("ERR-172419: " + ex.Message);
                }
            }

            // The settings file is checked at its own full path rather than through
            // CheckDBExistence.
            if (!File.Exists(SettingsDatabasePath))
            {
                try
                {
                    File.Copy(System.Reflection.Assembly.GetExecutingAssembly().Location.Remove(System.Reflection.Assembly.GetExecutingAssembly().Location.LastIndexOf("\\",StringComparison.Ordinal)) + "\\Database Files\\" + SettingsDbName, SettingsDatabasePath);
                }
                catch (Exception ex)
                {
                    WriteToLog("ERR-172420: " + ex.Message);
                }
            }

            var structureDbExists = CheckDBExistence(StructureDbName);
            if (!structureDbExists)
            {
                try
                {
                    File.Copy(System.Reflection.Assembly.GetExecutingAssembly().Location.Remove(System.Reflection.Assembly.GetExecutingAssembly().Location.LastIndexOf("\\",StringComparison.Ordinal)) + "\\Database Files\\" + StructureDbName, dbLocation + "\\" + StructureDbName);
                }
                catch(Exception ex)
                {
                    WriteToLog("ERR-172421: " + ex.Message);
                }
            }

            // MainDbPassword is used whichever dbName is requested.
            var connectString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + dbLocation + "\\" + dbName + "; Jet OLEDB:Database Password=" + MainDbPassword + ";";
            try
            {
                connection = new OleDbConnection(connectString);
                connection.Open();
            }
            catch (Exception ex)
            {
                WriteToLog("ERR-172422: " + ex.Message + " Unable to open " + dbLocation + "\\" + dbName + " Database");
                // Setting the variable to null keeps a connection that was created but failed to
                // open from being returned.
                connection = null;
            }
            return connection;
        }
        private static bool CheckDBExistence(string dbName)
        {
            var dbLocation = FileDownloadManager.DbLocation;

           // The location and name are joined with a backslash: location D:\Data and name
           // structure.mdb give D:\Data\structure.mdb.
           return File.Exists(dbLocation + "\\" + dbName);
        }
        public static void CloseDatabaseConnection(OleDbConnection connection)
        {
            try
            {
                // A null connection raises NullReferenceException here, which is caught and logged
                // like any other close failure.
                connection.Close();
            }
            catch (Exception ex)
            {
                WriteToLog("ERR-172423: " + ex.Message);
            }
        }
        public static OleDbConnection OpenStructureDatabaseConnection()
        {
            OleDbConnection structureDatabaseConnection = null;
            // This opens the template copy under the application startup folder, not the copy
            // placed in the data location.
            var dbLocation = Application.StartupPath + "\\Database Files";
            try
            {
                var connectString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + dbLocation + "\\structure.mdb; Jet OLEDB:Database Password=" + MainDbPassword + ";";
                structureDatabaseConnection = new OleDbConnection(connectString);
                structureDatabaseConnection.Open();
            }
            catch (Exception ex)
            {
                WriteToLog("ERR-172424: " + ex.Message);
                structureDatabaseConnection = null;
            }
            return structureDatabaseConnection;
        }
        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            // Closing right after the write releases the log file between messages; the next Write
            // reopens it.
            ApplicationLog.CloseLogFile();
        }
        public static DatabaseLocationDetails GetDatabaseLocation()
        {
            DatabaseLocationDetails structureDbLocationDetails;
            // The fields start empty so that the catch block returns definite values when the
            // settings database cannot be opened or read, or has no rows.
            structureDbLocationDetails.DatabaseLocation = string.Empty;
            structureDbLocationDetails.DatabaseLocationUserName = string.Empty;
            structureDbLocationDetails.DatabaseLocationPassword = string.Empty;

            try
            {
                // If OpenSettingsDatabase returns null, CreateCommand throws and the catch returns
                // the empty details.
                var structureDbConnection = OpenSettingsDatabase();
                var locationDataCommand = structureDbConnection.CreateCommand();
                locationDataCommand.CommandText = "SELECT * FROM Settings";
                var dataAdapter = new OleDbDataAdapter(locationDataCommand);
                var dataTable = new DataTable();
                dataAdapter.Fill(dataTable);
                // Only the first row is read: column 0 holds the location, column 2 the user name
                // and column 3 the encrypted password; column 1 is not used.
                structureDbLocationDetails.DatabaseLocation = dataTable.Rows[0][0].ToString();
                structureDbLocationDetails.DatabaseLocationUserName = dataTable.Rows[0][2].ToString();
                structureDbLocationDetails.DatabaseLocationPassword = SecurityManager.Decrypt(dataTable.Rows[0][3].ToString());
                CloseDatabaseConnection(structureDbConnection);
                return structureDbLocationDetails;
            }
            catch (Exception)
            {
                return structureDbLocationDetails;
            }
        }
        public static OleDbConnection OpenSettingsDatabase()
        {
            OleDbConnection connection = null;

            // Only IOException is caught here, so an OleDbException from Open reaches the caller;
            // GetDatabaseLocation catches it.
            try
            {
                var connectString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + SettingsDatabasePath + "; Jet OLEDB:Database Password=" + SettingsDbPassword + ";";
                connection = new OleDbConnection(connectString);
                connection.Open();
            }
            catch (IOException ex)
            {
                WriteToLog("ERR-172425: " + ex.Message);
            }
            return connection;
        }
    }
}
