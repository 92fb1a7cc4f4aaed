/*
 * Decides which devices in the schedule table are due a clock sync and sends each one a
 * TIMESYNCLib sync command. SyncTime runs on its own thread. It scans every row and registers or
 * re-arms a DeviceDetail per IP address in the static syncTime table, then asks every registered
 * device to sync. A device syncs once per arming because SyncDeviceTime sets its flag whatever the
 * outcome. The table and the logger must be set through the setters before SyncTime runs.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using DataManagerPro.BusinessLogic;
using DataManagerPro_Utility;

namespace Garreria
{
    class TimeSyncHandler
    {
        /// <summary>
        /// Keyed by the IP string from column 0. Entries are never removed, and port and decrypted
        /// credentials are kept from the first time that IP was due.
        /// </summary>
        static readonly Hashtable syncTime = new Hashtable();
        /// <summary>
        /// TimeSynchronizer sets this to its shared table just before starting the sync thread.
        /// </summary>
        private static DataTable _timeSyncScheduleTable;
        /// <summary>
        /// Set to the service's event log in OnStart and written to only when a sync call throws.
        /// </summary>
        private static EventLog _logger;
        public static DataTable TimeSyncScheduleTable { set { _timeSyncScheduleTable = value; } }
        public static EventLog Logger {set { _logger = value; }}

        /// <summary>
        /// Connection details for one device plus a flag, where false means a sync is pending and
        /// true means the last arming has been handled.
        /// </summary>
        private class DeviceDetail
        {
            private readonly string _ipAddress;
            private readonly int _port;
            private readonly string _userName;
            private readonly string _password;
            private bool _isDownLoaded;

            public bool IsDownLoaded { set { _isDownLoaded = value; } }

            /// <summary>
            /// Returns at once when the flag is true. Otherwise it calls DoSync and treats only a
            /// result of 1 as success. It then sets the flag even if DoSync threw, so a failing
            /// device waits for SyncTime to re-arm it.
            /// </summary>
            public void SyncDeviceTime()
            {
                int result;
                if (!_isDownLoaded)
                {
                    //write comment for sync start
                    try
                    {
                        WriteToLog(Utility.GetNlsString("time_sync_command_send_to") + ":" + _ipAddress);
                        //Create time sync instance
                        TIMESYNCLib.TimeSynchronizationClass timeSync = new TIMESYNCLib.TimeSynchronizationClass();
                        timeSync.DoSync(_ipAddress, (short) _port, _userName, _password, out result);

                        //write comment for sync end
                        if (result == 1)
                        {
                            WriteToLog(Utility.GetNlsString("time_sync_successful_for_device_at") + ": " + _ipAddress);
                        }
                        else
                        {
                            WriteToLog(Utility.GetNlsString("time_sync_unsuccessful_for_device_at") + ": " + _ipAddress);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Errors go to the event log only, and the flag is still set below.
                        _logger.WriteEntry(ex.Message);
                    }
                    //enable synced time
                    IsDownLoaded = true;
                }//end of Synced time
            }

            public DeviceDetail(string ip, int port, string userNameText, string passwordText, bool downloadStatus)
            {
                _ipAddress = ip;
                _port = port;
                _userName = userNameText;
                _password = passwordText;
                _isDownLoaded = downloadStatus;
            }
        }

        /// <summary>
        /// Sets this thread's UI culture first so that GetNlsString resolves resources in the
        /// configured culture.
        /// </summary>
        public static void SyncTime()
        {
            if (Utility.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = Utility.globalCultureInfo;
            }
            try
            {
                // Columns are read by position: 0 is the IP, 1 the port, 2 the schedule type, 3
                // the day, 4 the HHmm time, and 5 and 6 the encrypted user name and password.
                foreach (DataRow dr in _timeSyncScheduleTable.Rows)
                {
                    string checkingType = dr[2].ToString(); //time_sync_sch_type
                    string schDay = dr[3].ToString();//time_sync_sch_day
                    int day = (int) DateTime.Today.DayOfWeek; // (0 for Sunday,1 for Monday ,2 for Tuesday,3 for Wednesday, 4 for Thursday, 5 for Friday )
                    string weekday = string.Empty;
                    // DayOfWeek runs from 0 to 6 and each value has a case, so weekday is never
                    // left empty.
                    switch (day)
                    {
                        case 0:
                            weekday = "Sun";
                            break;
                        case 1:
                            weekday = "Mon";
                            break;
                        case 2:
                            weekday = "Tue";
                            break;
                        case 3:
                            weekday = "Wed";
                            break;
                        case 4:
                            weekday = "Thu";
                            break;
                        case 5:
                            weekday = "Fri";
                            break;
                        case 6:
                            weekday = "Sat";
                            break;
                    }
                    string time = dr[4].ToString();//time_sync_sch_time_one
                    // Only the exact strings "Weekly" and "Monthly" are handled; rows with any
                    // other type are ignored.
                    switch (checkingType)
                    {
                        case "Weekly":
                            // This is a substring test, so a day value containing "Wed", such as
                            // "Mon,Wed", matches on Wednesday.
                            if (schDay.IndexOf(weekday, StringComparison.Ordinal) >= 0)
                            {
                                // Compared as a 24-hour, four-digit string, so "0930" matches at
                                // 09:30 but "930" never matches.
                                if (time == DateTime.Now.ToString(@"HHmm"))
                                {
                                    if (!syncTime.Contains(dr[0].ToString()))
                                    {
                                        // The first time an IP is due it is registered as pending.
                                        // A non-numeric port throws, which ends the whole pass
                                        // through the catch below.
                                        string userName = SecurityManager.Decrypt(dr[5].ToString());
                                        string password = SecurityManager.Decrypt(dr[6].ToString());
                                        int port = int.Parse(dr[1].ToString());
                                        string ip = dr[0].ToString();
                                        syncTime.Add(ip, new DeviceDetail(ip, port, userName, password, false));
                                    }
                                    else
                                    {
                                        ((DeviceDetail) syncTime[dr[0].ToString()]).IsDownLoaded = false;
                                    }
                                }
                            }
                            break;
                        case "Monthly": //Means Day of month
                            //schDay means Day pf month
                            if (schDay == DateTime.Today.Day.ToString(CultureInfo.InvariantCulture).Trim())
                            {
                                if (time == DateTime.Now.ToString(@"HHmm"))
                                {
                                    if (!syncTime.Contains(dr[0].ToString()))
                                    {
                                        string userName = SecurityManager.Decrypt(dr[5].ToString());
                                        string password = SecurityManager.Decrypt(dr[6].ToString());
                                        int port = int.Parse(dr[1].ToString());
                                        string ip = dr[0].ToString();
                                        syncTime.Add(ip, new DeviceDetail(ip, port, userName, password, false));
                                    }
                                    else
                                    {
                                        ((DeviceDetail) syncTime[dr[0].ToString()]).IsDownLoaded = false;
                                    }
                                }
                            }
                            break;
                    }//end of checkingType switch
                }//End of foreach
                // Every registered device is asked to sync, but devices already handled return at
                // once.
                foreach (string key in syncTime.Keys)
                {
                    ((DeviceDetail)syncTime[key]).SyncDeviceTime();
                }
            }//end of try
            catch (System.Exception ex)
            {
                // Any exception ends the pass, including the device loop above.
                WriteToLog("GarreriaPro Error-100006:" + ex.Message);
            }
        }

        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }
    }
}
