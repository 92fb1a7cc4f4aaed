/*
 * Shows and saves the application settings: point counts, batch padding, startup flags, and the
 * database and backup folders with optional network credentials. On load, SetLabels fills the
 * localized text, LoadAppSettings fills the location fields and records the current locations, and
 * the Load handler then sets the checkboxes and point counts from Properties.Settings. On OK,
 * btnOK_Click checks that network paths have credentials and asks for an administrator logon when
 * one is assigned. It then calls SaveAppSettings, which stores the settings, logs on to a network
 * database folder and calls ChangeDataBaseLocation when the location changed. The old/new location
 * fields carry state between these calls so the OK handler can log which paths changed.
 */
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using LogManager;
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;

namespace DataManagerProfessional.UI
{
    public partial class ApplicationSettings : Form
    {
        #region Native Methods

        /// <summary>
        /// Platform declarations for Windows logon, impersonation and handle release from advapi32
        /// and kernel32. The network logon done in SaveAppSettings goes through
        /// NetworkAccess.NetAccess.LogonUser, not through these.
        /// </summary>
        [DllImport("C:\\WINNT\\System32\\advapi32.dll", EntryPoint = "LogonUser")]
        public static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out int phToken);

        [DllImport("advapi32.dll", EntryPoint = "ImpersonateLoggedOnUser", SetLastError = true)]
        public static extern int ImpersonateLoggedOnUser(IntPtr hToken);

        [DllImport("advapi32.dll", EntryPoint = "RevertToSelf", SetLastError = true)]
        private static extern int RevertToSelf();

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern int CloseHandle(IntPtr hObject);

        #endregion

        #region Fields

        /// <summary>
        /// Logon token handle, passed by ref to NetworkAccess.NetAccess.LogonUser when the database
        /// location is a network path.
        /// </summary>
        private IntPtr token = IntPtr.Zero;
        /// <summary>
        /// Locations as loaded. LoadAppSettings records them, SaveAppSettings records the values
        /// after saving, and btnOK_Click compares the two pairs to choose its log message. The Load
        /// handler resets all four to empty first.
        /// </summary>
        private string _strOldDbLocation = string.Empty;
        private string _strOldBackupDbLocation = string.Empty;
        private string _strNewDbLocation = string.Empty;
        private string _strNewBackupDbLocation = string.Empty;

        #endregion

        #region Constructor

        public ApplicationSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Validates network paths, then saves either directly or after an administrator logon. The
        /// dialog closes only when the save returns without an IOException. A canceled
        /// administrator logon saves nothing and leaves the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string strDatabaseLocation = textBoxDatabaseLocation.Text;
            string strDatabaseBackupLocation = textBoxDatabaseBackupLocation.Text;

            // A path counts as a network path when it is longer than two characters and starts
            // with two backslashes: "\\srv\share" qualifies, "\\" alone does not. Here the
            // untrimmed text is tested.
            if (strDatabaseLocation.Length > 2 && (strDatabaseLocation.Substring(0, 2) == @"\\"))
            {
                // The user name is trimmed before the check, so spaces alone count as empty. The
                // password is not trimmed, so a password of spaces passes.
                if (string.IsNullOrEmpty(textBoxUserNameDatabaseLocation.Text.Trim()))
                {
                    string strMessage = LanguageStringManager.GetNlsString("specify_username_for_network_folder_dblocation");
                    Utility.ErrorMessageBox(strMessage);
                    textBoxUserNameDatabaseLocation.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(textBoxPasswordDatabaseLocation.Text))
                {
                    string strMessage = LanguageStringManager.GetNlsString("specify_username_for_network_folder_dblocation");
                    string title = LanguageStringManager.GetNlsString("error");
                    Utility.ErrorMessageBox(strMessage, title);
                    textBoxPasswordDatabaseLocation.Focus();
                    return;
                }
            }

            if (strDatabaseBackupLocation.Length > 2 && (strDatabaseBackupLocation.Substring(0, 2) == @"\\"))
            {
                if (string.IsNullOrEmpty(textBoxUserNameBackupLocation.Text.Trim()))
                {
                    string strMessage = LanguageStringManager.GetNlsString("specify_username_for_network_folder_dbbackup");
                    string title = LanguageStringManager.GetNlsString("error");
                    Utility.ErrorMessageBox(strMessage, title);
                    textBoxUserNameBackupLocation.Focus();
                    return;
                }
                else if (string.IsNullOrEmpty(textBoxPasswordBackupLocation.Text))
                {
                    string strMessage = LanguageStringManager.GetNlsString("specify_username_for_network_folder_dbbackup");
                    string title = LanguageStringManager.GetNlsString("error");
                    Utility.ErrorMessageBox(strMessage, title);
                    textBoxPasswordBackupLocation.Focus();
                    return;
                }
            }

            // With no assigned administrator the settings are saved at once; otherwise the else
            // branch asks for an administrator logon first.
            if (string.IsNullOrEmpty(GlobalData.assignedAdmin))
            {
                try
                {
                    SaveAppSettings();

                    // The combined message is chosen only when both paths changed; otherwise at
                    // most one of the single-path messages is written. The comparison is ordinal
                    // and case-sensitive, so a change in letter case alone is logged as a path
                    // change.
                    if (_strOldDbLocation != _strNewDbLocation && _strOldBackupDbLocation != _strNewBackupDbLocation)
                    {
                        LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("database_and_backup_path_changed"), true);
                    }
                    else if (_strOldDbLocation != _strNewDbLocation)
                    {
                        LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("database_path_changed"), true);
                    }
                    else if(_strOldBackupDbLocation != _strNewBackupDbLocation)
                    {
                        LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("database_backup_path_changed"), true);
                    }

                    LogManager.ApplicationLog.CloseLogFile();

                    Close();
                }
                catch (IOException ex)
                {
                    string saveFailureMessage = LanguageStringManager.GetNlsString("error_while_saving_settings");
                    string saveFailed = LanguageStringManager.GetNlsString("save_failed");
                    Utility.ErrorMessageBox("ERR-146001: " + saveFailureMessage + " " + ex.Message, saveFailed);
                    LogManager.ApplicationLog.Write("ERR-146" + LanguageStringManager.GetNlsString("err_001") + " " + ex.Message, true);
                    LogManager.ApplicationLog.CloseLogFile();
                }
            }
            else
            {
                LogOnVerify logOnVerifyForm = new LogOnVerify { Text = LanguageStringManager.GetNlsString("login_dash_administrator"), Message = LanguageStringManager.GetNlsString("app_setting_only_for_admin") };

                // The save below is the same as the direct path above and runs only after the
                // logon dialog returns OK.
                if (logOnVerifyForm.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        SaveAppSettings();

                        if (_strOldDbLocation != _strNewDbLocation && _strOldBackupDbLocation != _strNewBackupDbLocation)
                        {
                            LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("database_and_backup_path_changed"), true);
                        }
                        else if (_strOldDbLocation != _strNewDbLocation)
                        {
                            LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("database_path_changed"), true);
                        }
                        else if (_strOldBackupDbLocation != _strNewBackupDbLocation)
                        {
                            LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("database_backup_path_changed"), true);
                        }

                        LogManager.ApplicationLog.CloseLogFile();

                        Close();
                    }
                    catch (IOException ex)
                    {
                        string saveFailureMessage = LanguageStringManager.GetNlsString("error_while_saving_settings");
                        string saveFailed = LanguageStringManager.GetNlsString("save_failed");
                        Utility.ErrorMessageBox("ERR-146001: " + saveFailureMessage + " " + ex.Message, saveFailed);
                        LogManager.ApplicationLog.Write("ERR-146" + LanguageStringManager.GetNlsString("err_001") + " " + ex.Message, true);
                        LogManager.ApplicationLog.CloseLogFile();
                    }
                }
            }
        }

        /// <summary>
        /// Fills the location and credential boxes and the numeric controls, then records the
        /// current locations as the old values. Credential boxes are filled and enabled only for
        /// network paths; for local paths they are disabled and left as they are.
        /// </summary>
        private void LoadAppSettings()
        {
            // The application settings file is loaded on first use only; later calls reuse the
            // loaded document.
            if (GlobalData.xmlAppSetting == null)
                GlobalData.LoadAppSettingFile();

            textBoxDatabaseLocation.Text = DatabaseParameters.databaseLocation;
            textBoxDatabaseBackupLocation.Text = DatabaseParameters.databaseBackupLocation;

            if ((DatabaseParameters.databaseLocation != null) && DatabaseParameters.databaseLocation.Length > 2 && (DatabaseParameters.databaseLocation.Substring(0, 2) == @"\\"))
            {
                textBoxUserNameDatabaseLocation.Enabled = true;
                textBoxPasswordDatabaseLocation.Enabled = true;
                textBoxUserNameDatabaseLocation.Text = DatabaseParameters.databaseLocationUserName;
                textBoxPasswordDatabaseLocation.Text = DatabaseParameters.databaseLocationPassword;
            }
            else
            {
                textBoxUserNameDatabaseLocation.Enabled = false;
                textBoxPasswordDatabaseLocation.Enabled = false;
            }

            if ((DatabaseParameters.databaseBackupLocation != null) && DatabaseParameters.databaseBackupLocation.Length > 2 && (DatabaseParameters.databaseBackupLocation.Substring(0, 2) == @"\\"))
            {
                textBoxUserNameBackupLocation.Enabled = true;
                textBoxPasswordBackupLocation.Enabled = true;
                textBoxUserNameBackupLocation.Text = DatabaseParameters.backupLocationUserName;
                textBoxPasswordBackupLocation.Text = DatabaseParameters.backupLocationPassword;
            }
            else
            {
                textBoxUserNameBackupLocation.Enabled = false;
                textBoxPasswordBackupLocation.Enabled = false;
            }

            // The numeric controls accept only values within their ranges: 240 to 240000 for
            // points, 240 to 1008000 for the data range and 0 to 25 for padding. A value outside
            // these makes NumericUpDown throw ArgumentOutOfRangeException, which the DataException
            // handler in the Load method does not catch. The points and range values set here are
            // replaced afterwards by the Load handler from Properties.Settings.
            numericUpDownDataPoints.Value = Convert.ToInt32(ConfigurationManager.AppSettings["MaximumRecordsRead"]);
            numericUpDownDataRange.Value = Convert.ToInt32(ConfigurationManager.AppSettings["MaximumDataRange"]);
            numericUpDownBatchPadding.Value = Properties.Settings.Default.BatchPadding;

            // Recorded last, after the boxes are filled, so they hold the locations exactly as
            // loaded for the comparison in btnOK_Click.
            _strOldDbLocation = DatabaseParameters.databaseLocation;
            _strOldBackupDbLocation = DatabaseParameters.databaseBackupLocation;
        }

        /// <summary>
        /// Writes the numeric settings, stores the locations with encrypted passwords, logs on to a
        /// network database folder, writes the startup flags and service mode, persists the
        /// settings, and copies the database files when the database location changed. The order
        /// matters: a failed logon stops everything after it.
        /// </summary>
        private void SaveAppSettings()
        {
            Properties.Settings.Default.PointsToLoad = (int)numericUpDownDataPoints.Value;
            GlobalData.globalSettings.MaximumRecordsRead = Convert.ToInt32(numericUpDownDataPoints.Value);
            GlobalData.globalSettings.MaximumDataRange = Convert.ToInt32(numericUpDownDataRange.Value);
            // Number of blocks is the point count divided by 240 with integer truncation: 2400
            // points gives 10 blocks, and a typed 500 gives 2. The arrows step by 240, so values
            // reached that way divide exactly.
            int maxBlocks = (Convert.ToInt32(numericUpDownDataPoints.Value) / 240);
            Properties.Settings.Default.MaximumBlocks = maxBlocks;
            Properties.Settings.Default.BatchPadding = Convert.ToInt32(numericUpDownBatchPadding.Value);
            Properties.Settings.Default.PointsInDataRange = (int)numericUpDownDataRange.Value;

            string databaseLocation = textBoxDatabaseLocation.Text.Trim();
            string databaseBackupLocation = textBoxDatabaseBackupLocation.Text.Trim();
            string databaseLocationOld = DatabaseParameters.databaseLocation;
            string userNameDatabaseLocation = textBoxUserNameDatabaseLocation.Text;
            // Passwords are encrypted for storage, while the logon further down uses the plain
            // text from the box.
            string passwordDatabaseLocation = Utility.Encrypt(textBoxPasswordDatabaseLocation.Text);
            string userNameBackupLocation = textBoxUserNameBackupLocation.Text;
            string passwordBackupLocation = Utility.Encrypt(textBoxPasswordBackupLocation.Text);

            DatabaseManager.SaveDBLocation(databaseLocation, databaseBackupLocation, userNameDatabaseLocation, passwordDatabaseLocation, userNameBackupLocation, passwordBackupLocation);

            // Only the database location gets a network logon here; the backup location is stored
            // without one.
            if (databaseLocation.Length > 2 && (databaseLocation.Substring(0, 2) == @"\\"))
            {
                bool rtn;

                int index = userNameDatabaseLocation.IndexOf(@"\", StringComparison.Ordinal);

                if (index == -1)
                {
                    rtn = NetworkAccess.NetAccess.LogonUser(databaseLocation, userNameDatabaseLocation, textBoxPasswordDatabaseLocation.Text, ref token);
                }
                else
                {
                    string strDomain = userNameDatabaseLocation.Substring(0, index);
                    string strUserName = userNameDatabaseLocation.Substring(index + 1, userNameDatabaseLocation.Length - (index + 1));
                    rtn = NetworkAccess.NetAccess.LogonUser(strDomain, strUserName, textBoxPasswordDatabaseLocation.Text, ref token);
                }

                // A failed network logon throws an IOException before the startup flags are assigned,
                // before Settings.Save runs and before any database files are copied. The location has
                // already been passed to SaveDBLocation by then. The settings assigned above are
                // changed in memory only.
                if (rtn == false)
                {
                    throw new IOException(LanguageStringManager.GetNlsString("login_failed_dot_please_check_your_username_or_password"));
                }
            }

            Properties.Settings.Default.ShowAssignAdminDialog = checkBoxAssignedAdministrator.Checked;
            Properties.Settings.Default.ShowScheduledList = checkBoxBeforeRunningSchedules.Checked;
            Properties.Settings.Default.PromptForNetworkUnavailability = checkBoxNetworkPrompt.Checked;
            Properties.Settings.Default.ShowStartupActionDialog = checkBoxStartupAction.Checked;
            Properties.Settings.Default.ShowTraceNotInRange = checkBoxTraceOutOfChartRange.Checked;

            // The service start mode is changed only when the checkbox differs from the stored
            // setting: Automatic when checked, Manual when cleared. Leaving it unchanged avoids a
            // service call on every save.
            if (Properties.Settings.Default.StartGarreriaProOnSystemStartup != checkBoxGarreriaProSetting.Checked)
            {
                Properties.Settings.Default.StartGarreriaProOnSystemStartup = checkBoxGarreriaProSetting.Checked;

                Utility.ChangeServiceStartMode(checkBoxGarreriaProSetting.Checked ? ServiceStartMode.Automatic : ServiceStartMode.Manual);
            }

            // Persists every Properties.Settings value assigned above in one call.
            Properties.Settings.Default.Save();

            // Read back from DatabaseParameters rather than from the text boxes, so btnOK_Click
            // compares whatever DatabaseParameters holds after SaveDBLocation.
            _strNewDbLocation = DatabaseParameters.databaseLocation;
            _strNewBackupDbLocation = DatabaseParameters.databaseBackupLocation;

            // Unlike the logging check, this comparison ignores case: "D:\Data" and "d:\data"
            // count as the same location and no files are copied.
            if (String.Compare(databaseLocationOld, DatabaseParameters.databaseLocation, StringComparison.OrdinalIgnoreCase) != 0) // Database Location Changed
            {
                ChangeDataBaseLocation();
            }
        }

        /// <summary>
        /// Creates the database folder if needed and copies each of the five database files into it
        /// when that file is not already there. IOException and UnauthorizedAccessException are
        /// reported in a dialog.
        /// </summary>
        private void ChangeDataBaseLocation()
        {
            try
            {
                // The folder is created first because File.Copy requires the destination directory
                // to exist.
                if (!Directory.Exists(DatabaseParameters.databaseLocation))
                {
                    Directory.CreateDirectory(DatabaseParameters.databaseLocation);
                }

                // Sources come from the "Database Files" folder under the application's startup
                // path. A destination file that already exists is kept, so any data already at the
                // new location is not replaced.
                string strSourceLocation = System.Windows.Forms.Application.StartupPath + "\\Database Files\\DataManagerPro.mdb";
                string strDestinationLocation = DatabaseParameters.databaseLocation + "\\DataManagerPro.mdb";

                if (!File.Exists(strDestinationLocation))
                {
                    // The overwrite flag only matters if the file appears between the existence
                    // check and the copy.
                    File.Copy(strSourceLocation, strDestinationLocation, true);
                }

                strSourceLocation = System.Windows.Forms.Application.StartupPath + "\\Database Files\\BatchData.mdb";
                strDestinationLocation = DatabaseParameters.databaseLocation + "\\BatchData.mdb";

                if (!File.Exists(strDestinationLocation))
                {
                    File.Copy(strSourceLocation, strDestinationLocation, true);
                }

                strSourceLocation = System.Windows.Forms.Application.StartupPath + "\\Database Files\\Common.mdb";
                strDestinationLocation = DatabaseParameters.databaseLocation + "\\Common.mdb";

                if (!File.Exists(strDestinationLocation))
                {
                    File.Copy(strSourceLocation, strDestinationLocation, true);
                }

                strSourceLocation = System.Windows.Forms.Application.StartupPath + "\\Database Files\\structure.mdb";
                strDestinationLocation = DatabaseParameters.databaseLocation + "\\structure.mdb";

                if (!File.Exists(strDestinationLocation))
                {
                    File.Copy(strSourceLocation, strDestinationLocation, true);
                }

                strSourceLocation = System.Windows.Forms.Application.StartupPath + "\\Database Files\\settings.mdb";
                strDestinationLocation = DatabaseParameters.databaseLocation + "\\settings.mdb";

                if (!File.Exists(strDestinationLocation))
                {
                    File.Copy(strSourceLocation, strDestinationLocation, true);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBoxDialog messageBoxForm = new MessageBoxDialog { Message = ex.Message, DetailedMessage = ex.StackTrace, Text = LanguageStringManager.GetNlsString("error") };
                messageBoxForm.ShowDialog();
            }
        }

        #region Form Load

        /// <summary>
        /// Clears the location fields, loads labels and settings, then applies the stored checkbox
        /// and point values. These run even when loading failed.
        /// </summary>
        private void ApplicationSettings_Load(object sender, EventArgs e)
        {
            // Cleared before LoadAppSettings records fresh values, so values from an earlier load
            // cannot leak into the change check.
            _strOldDbLocation = string.Empty;
            _strOldBackupDbLocation = string.Empty;
            _strNewDbLocation = string.Empty;
            _strNewBackupDbLocation = string.Empty;

            try
            {
                SetLabels();
                LoadAppSettings();
            }
            catch (DataException)
            {
                string strMessage = LanguageStringManager.GetNlsString("loading_of_application_setting_failed");
                string title = LanguageStringManager.GetNlsString("load_failed");
                Utility.ErrorMessageBox("ERR-146002: " + strMessage, title);
            }

            checkBoxAssignedAdministrator.Checked = Properties.Settings.Default.ShowAssignAdminDialog;
            checkBoxBeforeRunningSchedules.Checked = Properties.Settings.Default.ShowScheduledList;
            checkBoxNetworkPrompt.Checked = Properties.Settings.Default.PromptForNetworkUnavailability;
            // These values replace the ones LoadAppSettings read from the configuration file, so
            // Properties.Settings wins for points and range. Batch padding keeps the value set in
            // LoadAppSettings.
            numericUpDownDataPoints.Value = Properties.Settings.Default.PointsToLoad;
            numericUpDownDataRange.Value = Properties.Settings.Default.PointsInDataRange;
            checkBoxStartupAction.Checked = Properties.Settings.Default.ShowStartupActionDialog;
            checkBoxGarreriaProSetting.Checked = Properties.Settings.Default.StartGarreriaProOnSystemStartup;
            checkBoxTraceOutOfChartRange.Checked = Properties.Settings.Default.ShowTraceNotInRange;
        }

        /// <summary>
        /// Replaces the resource text with localized strings. The same key, "database_location", is
        /// used for the tab, its group box and the label.
        /// </summary>
        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("application_settings");
            buttonOK.Text = LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
            tabPageGeneral.Text = LanguageStringManager.GetNlsString("general");
            labelNumberOfPoints.Text = LanguageStringManager.GetNlsString("number_of_points");
            labelPointsRange.Text = LanguageStringManager.GetNlsString("number_of_points_range");
            lblBatchAnnotation.Text = LanguageStringManager.GetNlsString("batch_annotation_padding");
            labelNote.Text = LanguageStringManager.GetNlsString("note_application_general_settings");
            tabPageStartUpActions.Text = LanguageStringManager.GetNlsString("startup_actions");
            checkBoxAssignedAdministrator.Text = LanguageStringManager.GetNlsString("prompt_if_administrator_not_assigned");
            checkBoxBeforeRunningSchedules.Text = LanguageStringManager.GetNlsString("prompt_before_running_schedules_on_startup");
            checkBoxNetworkPrompt.Text = LanguageStringManager.GetNlsString("prompt_if_database_location_network_not_available");
            checkBoxStartupAction.Text = LanguageStringManager.GetNlsString("show_startup_action_dialog");
            checkBoxGarreriaProSetting.Text = LanguageStringManager.GetNlsString("start_ftspro_on_system_startup");
            checkBoxTraceOutOfChartRange.Text = LanguageStringManager.GetNlsString("show_trace_out_of_range_warning");
            tabPageDataBaseLocation.Text = LanguageStringManager.GetNlsString("database_location");
            groupBoxDataBaseLocation.Text = LanguageStringManager.GetNlsString("database_location");
            groupBoxBackupLocation.Text = LanguageStringManager.GetNlsString("database_backup_location");
            labelDatabaseLocation.Text = LanguageStringManager.GetNlsString("database_location");
            labelDatabaseBackupLocation.Text = LanguageStringManager.GetNlsString("database_backup_location");
            labelUsername1.Text = LanguageStringManager.GetNlsString("user_name");
            labelUserName2.Text = LanguageStringManager.GetNlsString("user_name");
            labelPassword1.Text = LanguageStringManager.GetNlsString("password");
            labelPassword2.Text = LanguageStringManager.GetNlsString("password");
            labelNoteMessage.Text = LanguageStringManager.GetNlsString("locating_dataBase_on_network_drive_message");
        }

        #endregion

        /// <summary>
        /// Enables the credential boxes only while the text looks like a network path; text already
        /// in them is not cleared. The text is trimmed here, unlike in btnOK_Click, so a leading
        /// space still enables the boxes.
        /// </summary>
        private void textBoxDatabaseLocation_TextChanged(object sender, EventArgs e)
        {
            string text = textBoxDatabaseLocation.Text.Trim();
            
            if (text.Length > 2 && (text.Substring(0, 2) == @"\\"))
            {
                textBoxUserNameDatabaseLocation.Enabled = true;
                textBoxPasswordDatabaseLocation.Enabled = true;
            }
            else
            {
                textBoxUserNameDatabaseLocation.Enabled = false;
                textBoxPasswordDatabaseLocation.Enabled = false;
            }
        }

        private void textBoxDatabaseBackupLocation_TextChanged(object sender, EventArgs e)
        {
            string text = textBoxDatabaseBackupLocation.Text.Trim();
            
            if (text.Length > 2 && (text.Substring(0, 2) == @"\\"))
            {
                textBoxUserNameBackupLocation.Enabled = true;
                textBoxPasswordBackupLocation.Enabled = true;
            }
            else
            {
                textBoxUserNameBackupLocation.Enabled = false;
                textBoxPasswordBackupLocation.Enabled = false;
            }
        }

        /// <summary>
        /// The chosen folder is converted to its UNC form before display. Setting Text raises
        /// TextChanged, which enables the credential boxes when the result is a network path.
        /// </summary>
        private void buttonBrowseDatabaseLocation_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                string selectedPath = Utility.GetUNCPath(folderBrowserDialog1.SelectedPath);
                textBoxDatabaseLocation.Text = selectedPath;
            }
        }

        /// <summary>
        /// Shares one folder dialog with the database browse button, so the previously selected
        /// path is where the dialog starts.
        /// </summary>
        private void buttonBrowseDatabaseBackupLocation_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                string selectedPath = Utility.GetUNCPath(folderBrowserDialog1.SelectedPath);
                textBoxDatabaseBackupLocation.Text = selectedPath;
            }
        }

        #endregion
    }
}
