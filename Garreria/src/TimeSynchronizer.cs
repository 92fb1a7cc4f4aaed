/*
 * Run by the service's one-minute timer. It loads the RecorderTimeSync table from common.mdb into
 * a static DataTable and hands it to TimeSyncHandler. It then starts SyncTime on a new thread
 * unless the previous sync thread is still alive. For a UNC database folder it first logs on with
 * the stored network credentials and returns silently if that fails.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using DataManagerPro.BusinessLogic;
using DataManagerPro_Utility;

namespace Garreria
{
    class TimeSynchronizer
    {
        private static string _command;
        private static OleDbCommand _timeSyncCommand;
        private static OleDbDataAdapter _timeSyncDataAdapter;
        /// <summary>
        /// The same instance is cleared, refilled and handed over on every call, so a sync thread
        /// reads whatever the latest fill left.
        /// </summary>
        private static readonly DataTable TimeSyncDataTable = new DataTable();
        private static Thread _timeSyncThread;

        /// <summary>
        /// Has the TimerCallback signature so it can join the timer's multicast delegate.
        /// </summary>
        public static void DbDownloadTimerSyncDetails(object obj)
        {
            IntPtr newToken = IntPtr.Zero;
            try
            {
                //Get database location
                DatabaseLocationDetails location = DatabaseManager.GetDatabaseLocation();
                string commonDbPath = location.DatabaseLocation;
                if (string.IsNullOrEmpty(commonDbPath))
                    return;
                string commonDbLocation = commonDbPath + @"\common.mdb";

                //First make a connection with the common.mdb database (if it is on network)
                if (commonDbPath.Substring(0, 2) == @"\\")
                {
                    string networkUserName = location.DatabaseLocationUserName;
                    string networkPassword = location.DatabaseLocationPassword;
                    int index = networkUserName.IndexOf(@"\", StringComparison.Ordinal);
                    bool returnValue;
                    if (index == -1)
                    {
                        returnValue = NetworkAccess.NetAccess.LogonUser(commonDbPath, networkUserName, networkPassword, ref newToken);
                    }
                    else
                    {
                        string domain = networkUserName.Substring(0, index);
                        string user = networkUserName.Substring(index + 1, networkUserName.Length - (index + 1));
                        returnValue = NetworkAccess.NetAccess.LogonUser(domain, user, networkPassword, ref newToken);
                    }
                    if (!returnValue)
                    {
                        return;
                    }
                }
                string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + commonDbLocation + "; Jet OLEDB:Database Password=" + DatabaseManager.CommonDbPassword + ";";
                //Create the OleDb Connection Instance here... .. .
                OleDbConnection timeSyncConnection = new OleDbConnection(connectionString);
                _command = "select * from RecorderTimeSync";
                _timeSyncCommand = new OleDbCommand(_command, timeSyncConnection);
                _timeSyncDataAdapter = new OleDbDataAdapter(_timeSyncCommand);
                TimeSyncDataTable.Clear();
                _timeSyncDataAdapter.Fill(TimeSyncDataTable);

                TimeSyncHandler.TimeSyncScheduleTable = TimeSyncDataTable;

                //Create a thread to sync time .
                if (_timeSyncThread == null ||
                    (_timeSyncThread.ThreadState == ThreadState.Stopped) ||
                    (_timeSyncThread.ThreadState == ThreadState.Unstarted))
                {
                    _timeSyncThread = new Thread(TimeSyncHandler.SyncTime);
                    _timeSyncThread.Start();
                }
                if (timeSyncConnection.State == ConnectionState.Open)
                {
                    timeSyncConnection.Close();
                }
            }
            catch (System.Exception ex)
            {
                string errorText = @"ERR-90015: " + ex.Message + Environment.NewLine + ex.StackTrace;
                WriteToLog(errorText);
            }
        }

        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }
    }
}
