/*
 * Lets the user keep a list of recorders whose clocks are synchronized on a weekly or monthly
 * schedule, and synchronize all of them on demand. Connection fields are checked by the Validate
 * methods, which also store the parsed port in _port that AddRecord then saves, so validation must
 * run before a record is added. CommonDatabase holds the schedule table, which GetTimeSyncTable
 * reloads into the grid after every add or delete and which also sets the button states.
 * Connection tests and synchronizations run off the UI thread, and the UI thread spins with
 * Application.DoEvents until they finish. Results come back through the shared fields
 * _connectionStatus and _timeSyncSuccess.
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using FileTransferProtocol;
using LogManager;
using DataManagerPro.BusinessLogic;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = System.Windows.Forms.Application;
using Cursors = System.Windows.Forms.Cursors;
using System.Collections.Generic;
using PCTime = TIMESYNCLib;

namespace DataManagerProfessional.UI
{
    public partial class TimeSynchronization : Form
    {
        /// <summary>
        /// Cached FTP settings for the last connection test; CheckFtpConnection rebuilds them and
        /// _ftpClient only when the address, user, password or port differ from this copy.
        /// </summary>
        private FTPProperties _ftpProperties;
        private FtpClient _ftpClient;
        /// <summary>
        /// Schedule table last loaded from the database; it is also the grid's data source, with
        /// the time column reformatted for display.
        /// </summary>
        private DataTable _dataTable;
        /// <summary>
        /// Port parsed by ValidatePort, 80 when the box is empty; AddRecord and CheckFtpConnection
        /// read it, so it is current only after ValidateConnectionData has run.
        /// </summary>
        private int _port;
        /// <summary>
        /// Signature used to start DoTimeSync asynchronously through BeginInvoke, once per
        /// scheduled recorder.
        /// </summary>
        public delegate void StartSync(ConnectDetails connectDetails);
        /// <summary>
        /// One pending asynchronous call per grid row, filled by SynchronizeRecorderTime and polled
        /// by CheckIfCompleted.
        /// </summary>
        IAsyncResult[] _iAsyncResult;
        /// <summary>
        /// Written by the worker thread in CheckConnection and read by the click handler only after
        /// that thread has stopped.
        /// </summary>
        private bool _connectionStatus;
        /// <summary>
        /// Sum of the status values reported by the parallel DoTimeSync calls; it is reset before
        /// each run and compared with the number of calls launched.
        /// </summary>
        private int _timeSyncSuccess = 0; 

        #region Constructor

        public TimeSynchronization()
        {
            InitializeComponent();
        }

        #endregion

        #region Events and Methods

        #region Events

        /// <summary>
        /// The handler does not read Checked; it always enables the weekly day boxes and disables
        /// the monthly date box.
        /// </summary>
        private void weeklyRadioButton_CheckedChanged(object sender,EventArgs e)
        {
            groupBoxMonthly.Enabled = false;
            weeklyGroupBox.Enabled = true;
        }

        /// <summary>
        /// Mirror of the weekly handler: enables the monthly date box and disables the day check
        /// boxes.
        /// </summary>
        private void monthlyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxMonthly.Enabled = true;
            weeklyGroupBox.Enabled = false;
        }

        private void TimeSynchronization_Load(object sender, EventArgs e)
        {
            try
            {
                // Labels are localized before the grid is filled, so the header texts below come
                // from the same string source.
                SetLabels();
                unitIPTextBox.Focus();
                // Loading the table also enables or disables the synchronize and delete buttons
                // according to how many rows it has.
                dataGridView1.DataSource = GetTimeSyncTable();
                SetGridColumnSize();
                dataGridView1.Columns[0].HeaderText = LanguageStringManager.GetNlsString("recorder_ip");
                dataGridView1.Columns[1].HeaderText = LanguageStringManager.GetNlsString("port");
                dataGridView1.Columns[2].HeaderText = LanguageStringManager.GetNlsString("frequency");
                dataGridView1.Columns[3].HeaderText = LanguageStringManager.GetNlsString("on");
                dataGridView1.Columns[4].HeaderText = LanguageStringManager.GetNlsString("at");
                // Columns 5 and 6 hold the stored encrypted user name and password, which
                // SynchronizeRecorderTime still reads from the cells while they stay hidden.
                dataGridView1.Columns[5].Visible = false;
                dataGridView1.Columns[6].Visible = false;
                portTextBox.Text = LanguageStringManager.GetNlsString("number_80");
                //Check if GarreriaPro is running or not. If not, show dialog Asking the user to 
                //start it manually
                if (!Utility.CheckProcessExist("GarreriaPro"))
                {
                    GarreriaProPrompt prompt = new GarreriaProPrompt();
                    prompt.ShowDialog();
                }
            }
            catch (DataException dataException)
            {
                ApplicationLog.Write(dataException.Source + ":" + dataException.Message, true);
                ApplicationLog.CloseLogFile();
            }
            catch (IndexOutOfRangeException ie)
            {
                ApplicationLog.Write(ie.Source + ":" + ie.Message, true);
                ApplicationLog.CloseLogFile();
            }
        }

        /// <summary>
        /// Sizes the five visible columns from the grid width. For example, a width of 600 gives
        /// 150, 65, 135, 120 and 135 pixels; only the port column has a fixed width.
        /// </summary>
        private void SetGridColumnSize()
        {
            int dataGridWidth = dataGridView1.Width;
            dataGridView1.Columns[0].Width = dataGridWidth/4;
            dataGridView1.Columns[1].Width = 65;
            dataGridView1.Columns[2].Width = dataGridWidth / 4 - 15;
            dataGridView1.Columns[3].Width = dataGridWidth / 4 - 30;
            dataGridView1.Columns[4].Width = dataGridWidth / 4 - 15;
        }

        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("recorder_time_synchronization");
            labelUnitIp.Text = LanguageStringManager.GetNlsString("unit_ip");
            labelFtpUserName.Text = LanguageStringManager.GetNlsString("ftp_user_name");
            labelPassword.Text = LanguageStringManager.GetNlsString("password");
            labelPort.Text = LanguageStringManager.GetNlsString("port");
            labelScheduleList.Text = LanguageStringManager.GetNlsString("schedule_list_caption");
            label4.Text = LanguageStringManager.GetNlsString("on_date");
            label5.Text = LanguageStringManager.GetNlsString("at_time");
            sundayCheckBox.Text = LanguageStringManager.GetNlsString("sunday");
            mondayCheckBox.Text = LanguageStringManager.GetNlsString("monday");
            tuesdayCheckBox.Text = LanguageStringManager.GetNlsString("tuesday");
            wednesdayCheckBox.Text = LanguageStringManager.GetNlsString("wednesday");
            thursdayCheckBox.Text = LanguageStringManager.GetNlsString("thursday");
            fridayCheckBox.Text = LanguageStringManager.GetNlsString("friday");
            saturdayCheckBox.Text = LanguageStringManager.GetNlsString("saturday");
            weeklyRadioButton.Text = LanguageStringManager.GetNlsString("weekly");
            monthlyRadioButton.Text = LanguageStringManager.GetNlsString("monthly");
            checkConnectionButton.Text = LanguageStringManager.GetNlsString("check_connection");
            synchronizeNowButton.Text = LanguageStringManager.GetNlsString("synchronize_now");
            closeButton.Text = LanguageStringManager.GetNlsString("close");
            buttonAdd.Text = LanguageStringManager.GetNlsString("add");
            deleteButton.Text = LanguageStringManager.GetNlsString("delete");
            groupBoxConnectionDetails.Text = LanguageStringManager.GetNlsString("connection_details");
            groupBoxFrequency.Text = LanguageStringManager.GetNlsString("frequency");
            groupBoxMonthly.Text = LanguageStringManager.GetNlsString("monthly");
            weeklyGroupBox.Text = LanguageStringManager.GetNlsString("weekly");
            timeGroupBox.Text = LanguageStringManager.GetNlsString("time");
        }

        /// <summary>
        /// Rows store the time as hour and minute joined together; for display a colon is inserted
        /// after the first two characters, so "0930" becomes "09:30". Each row's time value must
        /// therefore have at least two characters.
        /// </summary>
        private DataTable GetTimeSyncTable()
        {
            _dataTable = CommonDatabase.GetTimeSyncDetails();
            if (_dataTable.Rows.Count > 0)
            {
                for (int count = 0; count < _dataTable.Rows.Count; count++)
                {
                    string time = _dataTable.Rows[count][4].ToString();
                    time = time.Substring(0, 2) + ":" + time.Substring(2);
                    _dataTable.Rows[count][4] = time;
                }
                deleteButton.Enabled = true;
            }
            // An empty schedule disables both synchronize and delete, because both buttons work on
            // grid rows.
            if (_dataTable.Rows.Count == 0)
            {
                synchronizeNowButton.Enabled = false;
                deleteButton.Enabled = false;
            }
            else
            {
                synchronizeNowButton.Enabled = true;
                deleteButton.Enabled = true;
            }
            return _dataTable;
        }

        /// <summary>
        /// Builds one schedule row from the form and stores it. The list order is IP, port,
        /// frequency, days, time, user name, password, and the other methods read the hidden grid
        /// columns 5 and 6 by that same position.
        /// </summary>
        private bool AddRecord()
        {
            string ip = unitIPTextBox.Text;
            // User name and password are encrypted before storage; empty values stay empty in the
            // table and are then skipped when decrypted for synchronization.
            string ftpUserName = Utility.Encrypt(ftpUserNameTextBox.Text);
            string password = Utility.Encrypt(passwordTextBox.Text);
            // The port comes from the field filled by ValidatePort, not from the text box, so
            // ValidateConnectionData must be called first.
            int port = _port;

            string frequency;
            string days=String.Empty;
            if (weeklyRadioButton.Checked)
            {
                frequency = "Weekly";
                if (sundayCheckBox.Checked)
                {
                    days = days + "Sun" + ",";
                }
                if (mondayCheckBox.Checked)
                {
                    days = days + "Mon" + ",";
                }
                if (tuesdayCheckBox.Checked)
                {
                    days = days + "Tue" + ",";
                }
                if (wednesdayCheckBox.Checked)
                {
                    days = days + "Wed" + ",";
                }
                if (thursdayCheckBox.Checked)
                {
                    days = days + "Thu" + ",";
                }
                if (fridayCheckBox.Checked)
                {
                    days = days + "Fri" + ",";
                }
                if (saturdayCheckBox.Checked)
                {
                    days = days + "Sat" + ",";
                    
                }
                //Remove the last comma character
                days = days.Substring(0, days.Length - 1);
            }
            else
            {
                frequency = "Monthly";
                // For a monthly schedule the days field holds the text of the chosen date item
                // instead of day names.
                days = onDateComboBox.SelectedItem.ToString();
            }
            string hour = hourComboBox.SelectedItem.ToString();
            string minute = minuteComboBox.SelectedItem.ToString();
            // Hour and minute texts are joined with no separator; GetTimeSyncTable later inserts
            // the colon after two characters, so the display splits correctly only when the hour
            // text is two characters long.
            string time = hour + minute;
            return CommonDatabase.AddTimeSyncSchedule(new List<string> {ip, port.ToString() , frequency, 
                days, time, ftpUserName, password});
        }

        #endregion

        #region Button Click Events

        private void Addbutton_Click(object sender, EventArgs e)
        {
            try
            {
                // Connection data is validated first because it sets _port, and the && skips the
                // schedule checks once a connection field fails.
                if (ValidateConnectionData() && ValidateControls())
                {
                    // With no assigned administrator the record is added directly; otherwise the
                    // administrator must log on again first.
                    if (string.IsNullOrEmpty(GlobalData.assignedAdmin))
                    {
                        if (AddRecord())
                        {
                            deleteButton.Enabled = true;
                            ClearControls();
                            // Reloading the table shows the new row and sets the synchronize and
                            // delete buttons again.
                            dataGridView1.DataSource = GetTimeSyncTable();
                        }
                    }
                    else
                    {
                        LogOnVerify loginVerify = new LogOnVerify(){Message= LanguageStringManager.GetNlsString("add_warning_administrator_login")};
                        DialogResult result = loginVerify.ShowDialog();

                        // Because of the short circuit, AddRecord runs only when the logon dialog
                        // returns OK.
                        if (result == DialogResult.OK && AddRecord())
                        {
                            deleteButton.Enabled = true;
                            ClearControls();
                            dataGridView1.DataSource = GetTimeSyncTable();
                        }
                    }
                }
            }
            catch (DataException dataException)
            {
                ApplicationLog.Write(dataException.Source + ":" + dataException.Message, true);
                ApplicationLog.CloseLogFile();
            }
        }

        private void ClearControls()
        {
            unitIPTextBox.Text = String.Empty;
            // The port box goes back to 80, matching the default ValidatePort uses for an empty
            // box.
            portTextBox.Text = "80";
            ftpUserNameTextBox.Text = String.Empty;
            passwordTextBox.Text = String.Empty;
            onDateComboBox.SelectedIndex = -1;
            // Clearing the hour raises hourComboBox_SelectedIndexChanged, but with empty text that
            // handler does not pick a minute, so the minute is cleared afterwards.
            hourComboBox.SelectedIndex = -1;
            minuteComboBox.SelectedIndex = -1;
            sundayCheckBox.Checked = false;
            mondayCheckBox.Checked = false;
            tuesdayCheckBox.Checked = false;
            wednesdayCheckBox.Checked = false;
            thursdayCheckBox.Checked = false;
            fridayCheckBox.Checked = false;
            saturdayCheckBox.Checked = false;
        }

        /// <summary>
        /// Synchronization covers every row in the grid, not only the selected one, after a yes/no
        /// confirmation and, when an administrator is assigned, a fresh logon.
        /// </summary>
        private void buttonSynchronize_Click(object sender, EventArgs e)
        {
            string message = LanguageStringManager.GetNlsString("synchronize_time_for_all_devices_question");
            string caption = LanguageStringManager.GetNlsString("confirmation");
            if (DialogResult.Yes == MessageBox.Show(message, caption, MessageBoxButtons.YesNo,
        MessageBoxIcon.Question))
            {
                if (string .IsNullOrEmpty(GlobalData.assignedAdmin))
                {
                    message = LanguageStringManager.GetNlsString("manual_time_sync_started");
                    // The start of a manual synchronization goes to the separate GarreriaPro log
                    // file, not to the general application log.
                    WriteToGarreriaProLog(message);
                    try
                    {
                        SynchronizeRecorderTime();
                    }
                    catch(DataException dataException)
                    {
                        WriteToGarreriaProLog(dataException.Source + ":" + dataException.Message);
                    }
                }
                else
                {
                    LogOnVerify loginVerify = new LogOnVerify()
                    {
                        Text = LanguageStringManager.GetNlsString("login_administrator"),
                        Message = LanguageStringManager.GetNlsString("timesync_warning_administrator_login")
                    };
                    DialogResult result = loginVerify.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        message = LanguageStringManager.GetNlsString("manual_time_sync_started");
                        WriteToGarreriaProLog(message);
                        try
                        {
                            SynchronizeRecorderTime();
                        }
                        catch (DataException dataException)
                        {
                            WriteToGarreriaProLog(dataException.Source + ":" + dataException.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts one asynchronous DoTimeSync call per grid row and then blocks in CheckIfCompleted
        /// until all of them have finished. The status strip is shown before the empty check, so an
        /// empty grid returns with the strip still visible.
        /// </summary>
        private void SynchronizeRecorderTime()
        {
            statusStrip1.Visible = true;
            toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("time_sync_in_progress_please_wait");
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            if (dataGridView1.Rows.Count == 0) return;
            int count = 0;
            _iAsyncResult = new IAsyncResult[dataGridView1.Rows.Count];
            // The counter must be reset before any call starts, because the workers add to it as
            // soon as they finish.
            _timeSyncSuccess = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                // Cells are read by position: 0 is the IP, 1 the port, and 5 and 6 the hidden
                // encrypted credentials.
                string ip = row.Cells[0].Value.ToString();
                string port = row.Cells[1].Value.ToString();
                string ftpUserName = row.Cells[5].Value.ToString();
                string password = row.Cells[6].Value.ToString();
                ConnectDetails connectDetails;
                connectDetails.ip = ip;

                //Decrypt only if Encrypted password or user name is available else empty string.
                connectDetails.userName = string.IsNullOrEmpty(ftpUserName)
                    ? string.Empty
                    : DecryptEncryptManager.Decrypt(ftpUserName);
                connectDetails.password = string.IsNullOrEmpty(password)
                    ? string.Empty
                    : DecryptEncryptManager.Decrypt(password);
                int portTemp;
                // A port that does not parse falls back to 80. A parsed value is cast to short
                // without a check, so 8080 stays 8080 while 40000 becomes -25536.
                bool result = int.TryParse(port, out portTemp);
                if (result)
                {
                    connectDetails.port = (short)portTemp;
                }
                else
                {
                    connectDetails.port = 80;
                }
                // BeginInvoke runs DoTimeSync on a thread pool thread with no callback; completion
                // is detected only by polling the stored IAsyncResult.
                _iAsyncResult[count] = new StartSync(DoTimeSync).BeginInvoke(connectDetails, null, null);
                count++;
            }
            CheckIfCompleted();
        }

        /// <summary>
        /// Waits for each call in turn, pumping the message loop so the form stays responsive.
        /// Success is reported only when the summed statuses equal the number of rows; for example,
        /// with three recorders of which two report 1, the total is 2 and the failure message is
        /// shown.
        /// </summary>
        private void CheckIfCompleted()
        {
            int count;

            for (count = 0; count < _iAsyncResult.Length; count++)
            {
                if (_iAsyncResult[count] != null)
                {
                    while (!_iAsyncResult[count].IsCompleted)
                    {
                        Application.DoEvents();
                    }
                }
            }
            statusStrip1.Visible = false;
            string message = LanguageStringManager.GetNlsString(_timeSyncSuccess == _iAsyncResult.Length ? "time_sync_completed_successfully" : "time_sync_failed");
            MessageBox.Show(message);
        }

        /// <summary>
        /// Runs on a thread pool thread and touches no controls. Each call creates its own
        /// synchronization object, and the only shared state is the success counter.
        /// </summary>
        private void DoTimeSync(ConnectDetails connectDetails)
        {
            var ipAddress = connectDetails.ip;
            var port = connectDetails.port;
            var userName = connectDetails.userName;
            var password = connectDetails.password;
            var timesync = new PCTime.TimeSynchronizationClass();
            int syncStatus;
            try
            {
                // The status is added atomically because several calls may finish at the same
                // time; a call that throws adds nothing.
                timesync.DoSync(ipAddress, port, userName, password,out syncStatus);
                //syncStatus==1 for success and 0 for failure.
                Interlocked.Add(ref _timeSyncSuccess, syncStatus);
            }
            catch (Exception)
            {
                string logMessage = LanguageStringManager.GetNlsString("manual_time_sync_failed_for_recorder");
                string initiatedString = LanguageStringManager.GetNlsString("initiated_by_user");
                // The failure entry records the address, port and user name of the recorder that
                // failed.
                ApplicationLog.Write(logMessage + ": " + ipAddress + ":" + port + " " + initiatedString + " : " + userName, true);
                ApplicationLog.CloseLogFile();
                return;
            }
           
            string logMessageSuccess = LanguageStringManager.GetNlsString("manual_time_sync_succeeded_for_recorder");
            string initiatedStringSuccess = LanguageStringManager.GetNlsString("initiated_by_user");
            ApplicationLog.Write(logMessageSuccess + ": " + ipAddress + ":" + port + " " + initiatedStringSuccess + " : " + userName, true);
            ApplicationLog.CloseLogFile();
           }

        /// <summary>
        /// Checks the schedule part of the form and shows one message for the first problem found.
        /// Only the hour box is checked, because choosing an hour also selects the first minute
        /// through hourComboBox_SelectedIndexChanged.
        /// </summary>
        private bool ValidateControls()
        {
            var isValid = false;
            // 1 stands for weekly and 2 for monthly, following the radio buttons.
            int selectedValue = weeklyRadioButton.Checked ? 1 : 2;
            switch (selectedValue)
            {
                case 1:
                    bool isDaySelected = ValidateWeeklyGroupBoxSelection();
                    if (!isDaySelected)
                    {
                        string message = LanguageStringManager.GetNlsString("select_any_Weekly_day_for_time_synchronization");
                        string caption = LanguageStringManager.GetNlsString("information");
                        Utility.InformationMessageBox(message, caption);
                    }
                    else
                        if (string.IsNullOrEmpty(hourComboBox.Text.Trim()))
                        {
                            string message = LanguageStringManager.GetNlsString("select_time_for_synchronization");
                            string caption = LanguageStringManager.GetNlsString("select_time");
                            Utility.InformationMessageBox(message, caption);
                        }
                        else isValid = true;
                    break;
                case 2:
                    if (string.IsNullOrEmpty(onDateComboBox.Text))
                    {
                        string message = LanguageStringManager.GetNlsString("choose_a_date_for_time_synchronization");
                        string caption = LanguageStringManager.GetNlsString("choose_date");
                        Utility.InformationMessageBox(message, caption);
                    }
                    else
                        if (string.IsNullOrEmpty(hourComboBox.Text.Trim()))
                        {
                            string message = LanguageStringManager.GetNlsString("choose_a_time_for_synchronization");
                            string caption = LanguageStringManager.GetNlsString("choose_time");
                            Utility.InformationMessageBox(message, caption);
                        }
                        else isValid = true;
                    break;
            }
            return isValid;
        }

        /// <summary>
        /// Casts every child of the weekly group box to CheckBox, which holds because the group
        /// contains only the seven day boxes. Returns true on the first checked box.
        /// </summary>
        private bool ValidateWeeklyGroupBoxSelection()
        {
            foreach (Control control in weeklyGroupBox.Controls)
            {
                if (((CheckBox)control).Checked) return true;
            }
            return false;
        }

        /// <summary>
        /// Thread entry point for the connection test. It copies the UI culture first, so localized
        /// messages built on this thread use the same language as the form.
        /// </summary>
        private void CheckConnection()
        {
            if (GlobalData.globalCultureInfo != null)
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            _connectionStatus = CheckFtpConnection();
        }

        /// <summary>
        /// The connection fields are validated first so _port holds the current port before the
        /// worker thread reads it.
        /// </summary>
        private void buttonCheckConnection_Click(object sender, EventArgs e)
        {
            if (!ValidateConnectionData())
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            statusStrip1.Visible = true;
            toolStripStatusLabel1.Text = LanguageStringManager.GetNlsString("checking_connection_please_wait");
            toolStripProgressBar1.Style = ProgressBarStyle.Marquee;
            Thread thread = new Thread(CheckConnection);
            thread.Start();

            // Spins with Application.DoEvents until the worker ends, so the form keeps repainting;
            // the result is read from _connectionStatus only after this loop.
            while (thread.ThreadState != ThreadState.Stopped)
            {
                Application.DoEvents();
            }
            // Only success is reported here; CheckFtpConnection has already shown any failure
            // message.
            if (_connectionStatus)
            {
                String message = LanguageStringManager.GetNlsString("connection_successful");
                String caption = LanguageStringManager.GetNlsString("connection_successful");
                Utility.InformationMessageBox(message, caption);
            }
            Cursor = Cursors.Default;
            statusStrip1.Visible = false;
        }

        /// <summary>
        /// Checks IP, then user name, then port, and stops at the first failure, focusing its text
        /// box after that validator has shown its message. The password is not checked, and an
        /// empty port still passes.
        /// </summary>
        private bool ValidateConnectionData()
        {
            bool validIp = ValidateIP();
            if (!validIp)
            {
                unitIPTextBox.Focus();
                return false;
            }
            bool validUser = ValidateUser();
            if (!validUser)
            {
                ftpUserNameTextBox.Focus();
                return false;
            }

            bool validPort = ValidatePort();
            if (!validPort)
            {
                portTextBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty box means port 80. Any text that int.TryParse accepts is taken as the port;
        /// only unparseable text shows the message and returns false.
        /// </summary>
        private bool ValidatePort()
        {
            if (string.IsNullOrEmpty(portTextBox.Text))
            {
                _port = 80;
                return true;
            }
            int port;
            bool result=Int32.TryParse(portTextBox.Text, out port);
            if (result)
            {
                _port = port;
                return true;
            }
            string message = LanguageStringManager.GetNlsString("invalid_port_number");
            string caption = LanguageStringManager.GetNlsString("invalid_port");
            Utility.InformationMessageBox(message,caption);
            return false;

        }

        private bool ValidateUser()
        {
            if (!string.IsNullOrEmpty(ftpUserNameTextBox.Text)) return true;
            string message = LanguageStringManager.GetNlsString("user_name_not_specified");
            string caption = LanguageStringManager.GetNlsString("missing_user_name");
            Utility.InformationMessageBox(message, caption);
            return false;
        }

        private bool ValidateIP()
        {
            var validIP = false;
            if (!string.IsNullOrEmpty(unitIPTextBox.Text))
            {
                string[] ipArray = unitIPTextBox.Text.Trim().Split('.');
                if (ipArray.Length == 4)
                {
                    foreach (string str in ipArray)
                    {
                        try
                        {
                            if (Int32.Parse(str) <= 255)
                            {
                                validIP = true;
                            }
                            else
                            {
                                validIP = false;
                                break;
                            }
                        }
                        catch (FormatException)
                        {
                            validIP = false;
                            break;
                        }

                    }
                }

            }


            // An empty box and a wrong part count both leave validIP false and show the same
            // message.
            if (!validIP)
            {
                string message = LanguageStringManager.GetNlsString("invalid_ip_address");
                string caption = LanguageStringManager.GetNlsString("invalid_ip");
                Utility.InformationMessageBox(message, caption);
            }
            return validIP;
        }

        /// <summary>
        /// Runs on the worker thread, so the text boxes are read and message boxes shown through
        /// Invoke on the UI thread. A Connect result of 1 counts as success; any other result, or
        /// an IOException, shows a failure message and returns false.
        /// </summary>
        private bool CheckFtpConnection()
        {
            string message = String.Empty;
            bool connectResult = false;
            int result = 0;
            try
            {
                // A new client is built only when there isn't one yet or the address, user name,
                // password or port has changed.
                string server = null, userId = null, password = null;
                Invoke((MethodInvoker)(() =>
                {
                    server = unitIPTextBox.Text.Trim();
                    userId = ftpUserNameTextBox.Text.Trim();
                    password = passwordTextBox.Text.Trim();
                }));
                if ((_ftpProperties == null) || _ftpProperties.FTPServer != server || _ftpProperties.UserID != userId
                    || _ftpProperties.Password != password || _ftpProperties.Port != _port)
                {
                    _ftpProperties = new FTPProperties();
                    _ftpProperties.FTPServer = server;
                    _ftpProperties.UserID = userId;
                    _ftpProperties.Password = password;
                    _ftpProperties.Port = _port;
                    _ftpClient = new FtpClient(_ftpProperties);
                }
                result = _ftpClient.Connect(out message);
            }
            catch (IOException ioException)
            {
                // After an IOException the result stays 0, so the connection-failed message below
                // is shown as well, with whatever text message holds.
                Invoke((MethodInvoker)(() => Utility.ErrorMessageBox(ioException.Message)));
            }
            finally
            {
                // The client is disconnected only when Connect succeeded, and the finally block
                // does this whether or not the code above threw.
                if (result == 1)
                {
                    _ftpClient.Disconnect();
                }
            }

            if (result == 1)
            {
                connectResult = true;
            }
            else
            {
                var caption = LanguageStringManager.GetNlsString("connection_failed");
                Invoke((MethodInvoker)(() => Utility.InformationMessageBox(message, caption)));
            }
            return connectResult;
        }
        #endregion

        #region Datagrid events

        /// <summary>
        /// Picking an hour always resets the minute to the first item, so a complete time exists as
        /// soon as an hour is chosen.
        /// </summary>
        private void hourComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(hourComboBox.Text))
            {
                minuteComboBox.SelectedIndex = 0;
            }
        }

        #endregion

        #region Delete Button Events
        /// <summary>
        /// Reads the selected row through the binding's CurrencyManager, so this needs a bound
        /// table with at least one row; GetTimeSyncTable disables the delete button when the table
        /// is empty.
        /// </summary>
        private void DeleteRecord()
        {
            var currencyManager =
            (CurrencyManager)BindingContext[dataGridView1.DataSource, dataGridView1.DataMember];
            // The binding's current item gives the selected row in view order. The
            // schedule is then deleted by its port and IP pair.
            DataRow dataRow = ((DataRowView)currencyManager.Current).Row;
            string ip = dataRow[0].ToString();
            // The port column is parsed with int.Parse, so a value that is not an integer throws
            // here.
            var port = int.Parse(dataRow[1].ToString());
            CommonDatabase.DeleteTimeSyncDetails(port, ip);
        }

        /// <summary>
        /// Deletion happens without confirmation when no administrator is assigned; otherwise only
        /// after a successful logon. The grid is reloaded afterwards, which also updates both
        /// button states.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(GlobalData.assignedAdmin))
            {
                DeleteRecord();
                dataGridView1.DataSource = GetTimeSyncTable();
            }
            else
            {
                var loginVerify = new LogOnVerify() { Text = LanguageStringManager.GetNlsString("login_administrator"), Message = LanguageStringManager.GetNlsString("delete_warning_administrator_login") };
                DialogResult result = loginVerify.ShowDialog();

                if (result == DialogResult.OK)
                {
                    DeleteRecord();
                    dataGridView1.DataSource = GetTimeSyncTable();
                }
            }
        }
        #endregion

        #region Logging
        /// <summary>
        /// Static because it reads no form state. The log file is closed after every write, so each
        /// message opens the file again.
        /// </summary>
        private static void WriteToGarreriaProLog(string message)
        {
            // The log goes under the all-users application data folder, in
            // DataManagerPro\GarreriaPro.log.
            string logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string filePath = logPath + "\\DataManagerPro\\GarreriaPro.log";
            ApplicationLog.Write(filePath, message, true);
            ApplicationLog.CloseLogFile();
        }

        #endregion

       
        #endregion
    }

 
}
