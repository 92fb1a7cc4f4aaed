/*
 * Windows service that starts two periodic jobs. OnStart loads resources and culture data, hands
 * eventLog1 to the logging and time-sync classes, and starts a thread-pool timer that fires at the
 * start of each minute. Each tick runs DbReader.DBRecurringReader and then
 * TimeSynchronizer.DbDownloadTimerSyncDetails. Separately, timer2's Tick reloads the GARRERIA
 * table into a reused field and publishes one status code to FileDownloadManager.ScheduleStatus.
 */
using System;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Configuration;
using System.ComponentModel;
using FileTransferProtocol;
using System.Data.OleDb;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Resources;
using DataManagerPro_Utility;
using TimerThread = System.Threading.Timer;
using TimerCallback = System.Threading.TimerCallback;

namespace Garreria
{
    public class GARRERIAServiceManager : ServiceBase
    {
        /// <summary>
        /// Kept in a field so the timer stays referenced while the service runs, because a
        /// System.Threading.Timer with no reference left can be collected and stop firing.
        /// </summary>
        private TimerThread _ttimer;
        /// <summary>
        /// Multicast delegate: both targets run in order on each tick, and an exception in the
        /// first stops the second for that tick.
        /// </summary>
        private TimerCallback _tcallback;
        private IContainer components;
        private EventLog eventLog1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        #region properties
        public static DateTime CurrentTime
        {
            get { return DateTime.Now; }
        }
        public EventLog Logger
        {
            get { return eventLog1; }
        }
        #endregion
        //The binary semaphore, used to synchronize the second thread resource access.
        private readonly ManualResetEvent _manualResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Reused across timer2 ticks; FillScheduleTable clears it before refilling so rows from
        /// earlier ticks don't accumulate.
        /// </summary>
        private readonly DataTable _garreriaDataTable = new DataTable();

        public GARRERIAServiceManager()
        {
            InitializeComponent();
            // Creating an event source needs administrative rights, so it is done only when the
            // GARRERIA source is not yet registered.
            if (!EventLog.SourceExists("GARRERIA"))
            {
                EventLog.CreateEventSource("GARRERIA", "GARRERIA");
            }
            // Source and Log both name the log registered above, so WriteEntry calls land there.
            eventLog1.Source = "GARRERIA";
            eventLog1.Log = "GARRERIA";
        }
        protected override void OnStart(string[] args)
        {
            try
            {
                //initialize the resource manager variables
                Utility.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
                FileTransferProtocol.FtpClient.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
                CultureSupport.GlobalMonthsList = Utility.GetAllCulturesFromLanguages();

                //set log instance in time sync class to display message on logger
                ApplicationLog.Logger = eventLog1;
                TimeSyncHandler.Logger = eventLog1;
                eventLog1.WriteEntry("garreria and time sync service started");

                _tcallback = DbReader.DBRecurringReader;
                _tcallback += TimeSynchronizer.DbDownloadTimerSyncDetails;
                //Calculating due time to next minute
                int dueTime = (60 - DateTime.Now.Second) * 1000;
                // At 10:15:42 dueTime is (60 - 42) * 1000 = 18000 ms, so the first tick is at
                // 10:16:00 and later ticks follow every 60000 ms. Milliseconds are ignored, so the
                // first tick can be up to a second past the minute. The event object is passed to
                // each callback as its state.
                _ttimer = new TimerThread(_tcallback, _manualResetEvent, dueTime, 60000); //60 seconds
                timer1.Start();
                timer2.Enabled = true;
            }
            catch (Exception ex)
            {
                // A failure skips every later step; for example, a resource-loading exception
                // leaves the minute timer unstarted.
                WriteToLog("Garreria Error-100001: " + ex.Message);
            }
        }

        protected override void OnStop()
        {
            eventLog1.WriteEntry("garreria and time sync service stopped");
        }

        /// <summary>
        /// The file is closed after each message, so it is not held open between writes.
        /// </summary>
        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            FileDownloadManager.ScheduleStatus = GetSchedulesStatus();
        }

        private string GetSchedulesStatus()
        {
            // The table must be refilled before it is scanned, or the status would reflect the
            // previous tick's rows.
            FillScheduleTable();
            string status = HighlightRunningSchedules();
            return status;
        }

        private void FillScheduleTable()
        {
            _garreriaDataTable.Clear();
            OleDbConnection connection = DatabaseManager.OpenDatabaseConnection(ConfigurationManager.AppSettings["CommonDB"]);
            OleDbCommand command = new OleDbCommand { CommandText = "select * from GARRERIA", Connection = connection };
            OleDbDataAdapter dataadapter = new OleDbDataAdapter { SelectCommand = command };
            dataadapter.Fill(_garreriaDataTable);
            DatabaseManager.CloseDatabaseConnection(connection);
        }

        /// <summary>
        /// Returns the Status of the last row, in table order, that is "1", "2" or "3"; other
        /// values are skipped. The "4" seed means none was found and becomes "0", so an empty table
        /// also gives "0". For example, statuses "2", "0", "1" give "1", and statuses "0", "5" give
        /// "0".
        /// </summary>
        private string HighlightRunningSchedules()
        {
            string result = "4";
            foreach (DataRow row in _garreriaDataTable.Rows)
            {
                string status = row["Status"].ToString();
                if (status.Equals("1"))
                {
                    result = status;
                }
                else if (status.Equals("2"))
                {
                    result = status;
                }
                else if (status.Equals("3"))
                {
                    result = status;
                }
            }
            if (result.Equals("4"))
            {
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// timer1 and timer2 were created inside components, so disposing the container disposes
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// timer1 and timer2 both get an Interval of 10000 ms. timer1 starts enabled, while timer2
        /// is enabled only in OnStart and has its Tick wired to timer2_Tick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.eventLog1 = new System.Diagnostics.EventLog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).BeginInit();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 10000;
            // 
            // timer2
            // 
            this.timer2.Interval = 10000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // GARRERIAServiceManager
            // 
            this.ServiceName = "Service1";
            ((System.ComponentModel.ISupportInitialize)(this.eventLog1)).EndInit();
        }
    }
}
