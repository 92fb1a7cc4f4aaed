/*
 * Adds, views, edits and deletes transfer schedules, each kept as one GARRERIA row plus one
 * ScheduleTimeandDays row per chosen weekday. Load fills the schedule grid from CommonDatabase and
 * then, by Mode, either fetches blank tables with new ids and defaults or loads the chosen
 * schedule into the controls. The grid's context menu and double click switch between view, add,
 * modify, delete and refresh, and they all read the row under the grid's CurrencyManager. Connect
 * logs in to the instrument over FTP, looks for a known .cfg file in up to three configured
 * storage folders, downloads it, and reads fixed byte offsets listed in
 * applicationconfiguration.xml to fill the tag, type, format, enables and group fields. Save runs
 * its checks in a fixed order, copies the controls into _dtGarreria and the day table, writes both
 * through CommonDatabase, and then resets ids, controls and grid for another add.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using LogManager;
using Application = System.Windows.Forms.Application;

namespace DataManagerProfessional.UI
{
    /// <summary>
    ///     Summary description for AddSchedule.
    /// </summary>
    public class AddSchedule : Form
    {
        #region Variables

        /// <summary>
        /// FTP session taken from FtpConnectionManager.GetConnectionManager on each Connect click
        /// and closed at the end of that click; the download helpers receive it as a parameter
        /// rather than reading this field.
        /// </summary>
        private FtpConnectionManager _conManagerInstance;
        /// <summary>
        /// Read-only stream over the downloaded cfg copy. ReadConfigurationFile seeks on it, so
        /// OpenDownloadedCFGFileStream must have opened it before any offset is read, and
        /// DownLoadConfigFileandSetText closes it in its finally block.
        /// </summary>
        private FileStream _fsDownloadedCfgFile;
        /// <summary>
        /// Local path of the cfg copy that is opened for reading; DownLoadConfigFileandSetText sets
        /// it either to the plain file name or to an Enhanced file name, depending on the offset
        /// argument and the file name.
        /// </summary>
        private string _strDownloadedFilePath;
        /// <summary>
        /// Mapping document from applicationconfiguration.xml in the startup folder; each value's
        /// node carries its offset, length and type as attributes 0, 1 and 2, which both
        /// GetAttributes overloads read by position.
        /// </summary>
        private XmlDocument _xdMappingCfgFile;
        /// <summary>
        /// Holds the single GARRERIA row being viewed, added or edited. Most readers index it as
        /// Rows[0] by column number, so its column order must match what
        /// CommonDatabase.GetGarreriaDetails returns.
        /// </summary>
        private DataTable _dtGarreria;
        /// <summary>
        /// Table bound to the schedule grid; FillDataset replaces it with a fresh table from
        /// GetGarreriaSchedules on load, after each save and on refresh.
        /// </summary>
        private DataTable _garreriaDatatable;
        /// <summary>
        /// Day rows of the current schedule, one per chosen weekday, with ScheduleDayTimeId in
        /// column 0 and DayofWeek ("0" Sunday to "6" Saturday) in column 2; FillScheduleDayRow
        /// rebuilds it before each save.
        /// </summary>
        private DataTable _scheduleTimeandDaysDataTable;
        private readonly DataTable _dtScheduleTimeandDaysTable;
        /// <summary>
        /// Id of the schedule being added or edited. In Add mode Load takes it from
        /// CommonDatabase.FindMaxID on GARRERIA, and every row built by FillGarreriaRow and
        /// FillScheduleDayRow is stamped with it.
        /// </summary>
        private int _scheduleId;
        /// <summary>
        /// Next id for a day row, seeded from FindMaxID on ScheduleTimeandDays. FillScheduleDayRow
        /// post-increments it once per checked day, so Monday and Friday from a start of 40 give
        /// rows 40 and 41 and leave it at 42.
        /// </summary>
        private int _scheduleDayTimeId;
        /// <summary>
        /// Sentinel for an unused time: FillGarreriaRow writes "01/01/1901 00:00" for any slot that
        /// is off, and RefreshAddSceduleControls compares each parsed stored time against this
        /// value.
        /// </summary>
        private readonly DateTime _zeroDate = new DateTime(1901, 01, 01, 00, 00, 00);
        /// <summary>
        /// Decides in Load, InitializeDataTable, LoadSchedule, FillGarreriaRow and
        /// FillScheduleDayRow whether rows are created or changed in place; SetIds puts it back to
        /// Add after every save.
        /// </summary>
        private Mode _mode;
        /// <summary>
        /// Binding manager of the grid's data source, fetched again on each mouse down or double
        /// click. View, modify and delete read its Current row, so those menu actions depend on an
        /// earlier click on the grid.
        /// </summary>
        private CurrencyManager _cm;
        /// <summary>
        /// While true, cm_PositionChanged leaves the controls alone. Save sets it on entry and
        /// clears it on both its success and its error path.
        /// </summary>
        private bool _isSaving;
        /// <summary>
        /// One ArrayList per instrument group at index groupNum - 1, holding the strings read for
        /// that group's offset elements in document order; SetTextboxValue and
        /// cbGroup_SelectedIndexChanged pick fields from it by slot number.
        /// </summary>
        private ArrayList[] _groupDetails;
        /// <summary>
        /// Designer container that owns the context menu; Dispose releases it.
        /// </summary>
        private IContainer components;

        #endregion

        #region Constructors

        /// <summary>
        /// Starts every table field with an empty DataTable so none is null before Load;
        /// FillDataset and InitializeDataTable later replace the grid, schedule and day tables with
        /// tables from CommonDatabase.
        /// </summary>
        public AddSchedule()
        {
            InitializeComponent();
            _garreriaDatatable = new DataTable();
            _dtScheduleTimeandDaysTable = new DataTable();
            _scheduleTimeandDaysDataTable = new DataTable();
            _dtGarreria = new DataTable();
        }

        /// <summary>
        /// The caller sets this before the form is shown. Load reads it to choose between the add
        /// defaults and loading a stored schedule; View mode takes neither branch there.
        /// </summary>
        public Mode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Write-only; a caller sets it before Edit so InitializeDataTable fetches that schedule.
        /// In Add mode Load overwrites it with the value from FindMaxID.
        /// </summary>
        public int ScheduleId
        {
            set { _scheduleId = value; }
        }

        #endregion

        #region Event delegates and Handlers

        /// <summary>
        /// Runs when the form is shown and again from the Add menu item. It reloads the grid, reads
        /// the next day-time id, and then prepares the controls by mode: Add fetches blank tables
        /// and a new schedule id and sets port 21, Off hours and "00" minutes, while Edit fetches
        /// the stored rows and fills the controls from them. Captions are set last, so the
        /// translated texts replace the resource texts.
        /// </summary>
        private  void AddSchedule_Load(object sender, EventArgs e)
        {
            // To initialize the dataset GARRERIA

            FillDataset();

            // When the GarreriaPro process is not running, a prompt is shown before the form continues.
            if (!Utility.CheckProcessExist("GarreriaPro"))
            {
                // The prompt is modal, so Load waits here until the user closes it before filling
                // the rest of the form.
                var garreriaProPrompt = new GarreriaProPrompt();
                garreriaProPrompt.ShowDialog();
            }

            // The target database box is read-only and shows DatabaseParameters.databaseLocation,
            // not a value from the schedule row.
            targetDbTextBox.Text = DatabaseParameters.databaseLocation;

            scheduleNameTextBox.Focus();

            // Read in every mode; FillScheduleDayRow counts up from this value when it builds day
            // rows.
            _scheduleDayTimeId = CommonDatabase.FindMaxID("ScheduleTimeandDays", "ScheduleDayTimeID");

            if (_mode == Mode.Add)
            {
                InitializeDataTable();
                // A new schedule takes the id returned by FindMaxID on GARRERIA; after each save
                // SetIds moves it on for the next add.
                _scheduleId = CommonDatabase.FindMaxID("GARRERIA", "ScheduleID");

                targetDbTextBox.Text = DatabaseParameters.databaseLocation;

                // default parameter loading

                portTextBox.Text = "21";
                // In the second to fourth hour lists index 0 is treated as Off, and
                // FillGarreriaRow stores such a slot as the 1901 sentinel; the first list has no
                // such entry.
                secondTransferHrsComboBox.SelectedIndex = 0;
                thirdTransferHrsComboBox.SelectedIndex = 0;
                fourthTransferHrsComboBox.SelectedIndex = 0;

                // Minutes start at "00" so the parse in ValidateDataEntry succeeds as soon as an
                // hour is picked.
                firstTransferMinsTextBox.Text = "00";
                secondTransferMinsTextBox.Text = "00";
                thirdTransferMinsTextBox.Text = "00";
                fourthTransferMinsTextBox.Text = "00";

                // The hourly start and end stay disabled because the designer checks the
                // fixed-time option by default.
                hourlyGroupBox.Enabled = false;
            }
            else if (_mode == Mode.Edit)
            {
                // Edit needs the stored row and its day rows in place before LoadControls reads
                // _dtGarreria.Rows[0].
                InitializeDataTable();
                LoadControls();
            }


            // Captions are reapplied on every run of Load, including the run started by the Add
            // menu item.
            SetLabels();
        }

        /// <summary>
        /// Replaces each caption with the string LanguageStringManager returns for its key; the
        /// form title uses the add key in every mode.
        /// </summary>
        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("add_schedule_menu");
            labelScheduleName.Text = LanguageStringManager.GetNlsString("schedule_name");
            labelIpAddress.Text = LanguageStringManager.GetNlsString("ip_address");
            labelPort.Text = LanguageStringManager.GetNlsString("port");
            labelUserName.Text = LanguageStringManager.GetNlsString("user_name");
            labelPassword.Text = LanguageStringManager.GetNlsString("password");
            labelInstrumentTag.Text = LanguageStringManager.GetNlsString("instrument_tag");
            labelInstrumentType.Text = LanguageStringManager.GetNlsString("instrument_type");
            labelGroup.Text = LanguageStringManager.GetNlsString("group");
            labelArchiveFileFormat.Text = LanguageStringManager.GetNlsString("archive_file_format");
            labelWrap.Text = LanguageStringManager.GetNlsString("wrap");
            labelTargetDirectory.Text = LanguageStringManager.GetNlsString("target_database");
            labelFirstTransferTime.Text = LanguageStringManager.GetNlsString("first_transfer_at");
            labelSecondTransferTime.Text = LanguageStringManager.GetNlsString("second_transfer_at");
            labelThirdTransferTime.Text = LanguageStringManager.GetNlsString("third_transfer_at");
            labelFourthTransferTime.Text = LanguageStringManager.GetNlsString("fourth_transfer_at");
            labelStartingAt.Text = LanguageStringManager.GetNlsString("starting_at");
            labelEndingAt.Text = LanguageStringManager.GetNlsString("ending_at");
            groupBoxSchedule.Text = LanguageStringManager.GetNlsString("schedule");
            groupBoxArchiveConfiguration.Text = LanguageStringManager.GetNlsString("instrument_archive_configuration");
            groupBoxArchiveFileEnables.Text = LanguageStringManager.GetNlsString("archive_file_enables");
            groupBoxScheduleOn.Text = LanguageStringManager.GetNlsString("schedule_on");
            groupBoxScheduleAt.Text = LanguageStringManager.GetNlsString("schedule_at");
            connectButton.Text = LanguageStringManager.GetNlsString("connect");
            saveButton.Text = LanguageStringManager.GetNlsString("save");
            closeButton.Text = LanguageStringManager.GetNlsString("close");
            channelDataFileEnableCheckBox.Text = LanguageStringManager.GetNlsString("channel_data_file_enable_parenthes_star_d");
            alarmEventLogEnableCheckBox.Text = LanguageStringManager.GetNlsString("alarm_event_log_enable_parenthes_star_e");
            totalizerLogEnableCheckBox.Text = LanguageStringManager.GetNlsString("totalizer_log_file_enable_parenthes_star_t");
            auditLogFileEnableCheckBox.Text = LanguageStringManager.GetNlsString("audit_log_file_enable_parenthes_star_a");
            onProgramStartCheckBox.Text = LanguageStringManager.GetNlsString("on_program_start");
            sundayCheckBox.Text = LanguageStringManager.GetNlsString("sunday");
            mondayCheckBox.Text = LanguageStringManager.GetNlsString("monday");
            tuesdayCheckBox.Text = LanguageStringManager.GetNlsString("tuesday");
            wednesdayCheckBox.Text = LanguageStringManager.GetNlsString("wednesday");
            thursdayCheckBox.Text = LanguageStringManager.GetNlsString("thursday");
            fridayCheckBox.Text = LanguageStringManager.GetNlsString("friday");
            saturdayCheckBox.Text = LanguageStringManager.GetNlsString("saturday");
            atFixedTimeRadioButton.Text = LanguageStringManager.GetNlsString("at_fixed_time");
            hourlyRadioButton.Text = LanguageStringManager.GetNlsString("hourly");
            viewToolStripMenuItem.Text = LanguageStringManager.GetNlsString("view");
            addToolStripMenuItem.Text = LanguageStringManager.GetNlsString("add");
            modifyToolStripMenuItem.Text = LanguageStringManager.GetNlsString("modify");
            deleteToolStripMenuItem.Text = LanguageStringManager.GetNlsString("delete");
            refreshToolStripMenuItem.Text = LanguageStringManager.GetNlsString("refresh");
        }

        /// <summary>
        /// Fills the controls from the grid row at _cm.Current for the view menu item. Name, IP and
        /// decrypted credentials come from that grid row; the hourly start and end, or the fixed
        /// transfer times through RefreshAddSceduleControls, come from _dtGarreria; the weekday
        /// boxes come from the day table. It does nothing while _isSaving is set.
        /// </summary>
        private void cm_PositionChanged()
        {
            // Make sure actual Save occurs first.
            if (!_isSaving)
            {
                scheduleNameTextBox.Text = ((DataRowView)_cm.Current).Row["ScheduleName"].ToString();
                ipAddressTextBox.Text = ((DataRowView)_cm.Current).Row["UnitIPAddress"].ToString();
                var encryptedUsername = ((DataRowView)_cm.Current).Row["UserName"].ToString();
                var encryptedPassword = ((DataRowView)_cm.Current).Row["InstrumentPassword"].ToString();
                // Stored credentials are encrypted; an empty stored value is shown as empty and is
                // not passed to Decrypt.
                userNameTextBox.Text = string.IsNullOrEmpty(encryptedUsername)
                    ? string.Empty
                    : DecryptEncryptManager.Decrypt(encryptedUsername);
                passwordTextBox.Text = string.IsNullOrEmpty(encryptedPassword)
                    ? string.Empty
                    : DecryptEncryptManager.Decrypt(encryptedPassword);

                // The Hourly column must hold a bool for this cast to work; a DBNull value there
                // cannot be cast.
                if ((bool) ((DataRowView)_cm.Current).Row["Hourly"])
                {
                    // Reset controls to default values

                    firstTransferHrsComboBox.SelectedIndex = -1;
                    // On these drop-down lists, setting Text selects the entry whose text is Off.
                    secondTransferHrsComboBox.Text = @"Off";
                    thirdTransferHrsComboBox.Text = @"Off";
                    fourthTransferHrsComboBox.Text = @"Off";

                    hourlyRadioButton.Checked = true;

                    // The hourly start and end come from _dtGarreria row 0, columns 13 and 14, not from
                    // the grid row at _cm.Position. The caller must load _dtGarreria for that schedule
                    // first, as the view branch does with InitializeDataTable.
                    var tempHourlyStart = DateTime.Parse(_dtGarreria.Rows[0][13].ToString());
                    var tempHourlyEnd = DateTime.Parse(_dtGarreria.Rows[0][14].ToString());

                    // HH and mm give two-digit 24-hour parts, so a stored 14:05 puts "14" in the
                    // hour list text and "05" in the minutes box.
                    startingAtHrsComboBox.Text = tempHourlyStart.ToString("HH");
                    startingAtMinsTextBox.Text = tempHourlyStart.ToString("mm");

                    endingAtHrsComboBox.Text = tempHourlyEnd.ToString("HH");
                    endingAtMinsTextBox.Text = tempHourlyEnd.ToString("mm");
                }
                else
                {
                    // Clearing the hourly hours before checking the fixed option keeps values from
                    // an earlier hourly row out of view.
                    startingAtHrsComboBox.SelectedIndex = -1;
                    endingAtHrsComboBox.SelectedIndex = -1;
                    atFixedTimeRadioButton.Checked = true;
                    RefreshAddSceduleControls();
                }
                // The weekday boxes are cleared and then checked from
                // _scheduleTimeandDaysDataTable, which the view branch loads through
                // InitializeDataTable before calling this method.
                LoadDaysSchedule();
            }
        }

        /// <summary>
        ///     This Method Initializes the Dataset GARRERIA and sets the column widths of the data grid view
        /// </summary>
        private void FillDataset()
        {
            // The old table is emptied and the grid repainted before the field is replaced by the
            // fresh table from CommonDatabase.
            _garreriaDatatable.Clear();
            dataGridView1.Refresh();
            _dtScheduleTimeandDaysTable.Clear();
            _garreriaDatatable = CommonDatabase.GetGarreriaSchedules();
            dataGridView1.DataSource = _garreriaDatatable;
            dataGridView1.DataMember = _garreriaDatatable.TableName;
            // Visibility and headers are set after binding because the grid builds its columns
            // from the newly bound table.
            SetGridColumnWidth();
        }

        /// <summary>
        ///     This method sets the column width for the data grid view
        /// </summary>
        private void SetGridColumnWidth()
        {
            // Only the name, tag, IP and port columns stay visible; every other column of the
            // schedule table, including the ids and the encrypted credentials, is hidden.
            for (var intCount = 0; intCount < dataGridView1.Columns.Count; intCount++)
            {
                if (dataGridView1.Columns[intCount].Name == "ScheduleName" ||
                    dataGridView1.Columns[intCount].Name == "InstrumentTag" ||
                    dataGridView1.Columns[intCount].Name == "UnitIPAddress" ||
                    dataGridView1.Columns[intCount].Name == "PortNumber")
                {
                    dataGridView1.Columns[intCount].Visible = true;
                }
                else
                {
                    dataGridView1.Columns[intCount].Visible = false;
                }
            }
            // The header positions assume the column order returned by GetGarreriaSchedules: 1 name, 2
            // tag, 6 IP, 7 port.
            dataGridView1.Columns[1].HeaderText = LanguageStringManager.GetNlsString("name1");
            dataGridView1.Columns[2].HeaderText = LanguageStringManager.GetNlsString("instrument_tag");
            dataGridView1.Columns[6].HeaderText = LanguageStringManager.GetNlsString("recorder_ip");
            dataGridView1.Columns[7].HeaderText = LanguageStringManager.GetNlsString("port");
            // FillWeight defaults to 100, so in Fill mode the port column gets about 55 percent of
            // the width share of each other visible column.
            dataGridView1.Columns[7].FillWeight = 55;
            dataGridView1.Columns[7].DefaultCellStyle.Alignment =
                DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>
        ///     This method SetFTPPropertiesandConnect instance and then connects to 
        ///     FTP Server
        /// </summary>
        /// <param name="ftpConnectionManager"></param>
        /// <param name="strErrMsg"></param>
        /// <returns></returns>
        private int SetFTPPropertiesandConnect(FtpConnectionManager ftpConnectionManager, out string strErrMsg)
        {
            ftpConnectionManager.IPAddress = ipAddressTextBox.Text;
            // A blank port falls back to 21, the FTP default. Any other text goes through
            // short.Parse, so a value above 32767 such as 70000 raises OverflowException, which
            // connectButton_Click reports through its general catch.
            ftpConnectionManager.PortNumber = string.IsNullOrEmpty(portTextBox.Text)
                ? short.Parse("21", CultureInfo.InvariantCulture)
                : short.Parse(portTextBox.Text, CultureInfo.InvariantCulture);
            ftpConnectionManager.UserName = userNameTextBox.Text;
            ftpConnectionManager.Password = passwordTextBox.Text;

            // connectButton_Click treats a non-zero result as a successful connection; on zero it
            // shows strErrMsg.
            var intErrorCode = ftpConnectionManager.ConnectToServer(out strErrMsg);

            return intErrorCode;
        }

        /// <summary>
        ///     This method searches in the internal storage location for the '*.cfg'files
        /// </summary>
        /// <param name="searchFile"></param>
        /// <param name="dtInternalFileDetails"></param>
        /// <param name="folderPath"></param>
        /// <returns></returns>
        private static string SearchInInternalStorage(ref string searchFile, DataTable dtInternalFileDetails,
            string folderPath)
        {
            // DeviceToLook gives the count N of the app settings Device1 to DeviceN. In each comma
            // list field 0 is the cfg file name to look for, field 1 is the value returned, and
            // field 3 is a folder whose first character is dropped before comparing; for example
            // "A.cfg,T,x,/dir" returns "T" when a listed file is named A.cfg and folderPath is
            // "dir".
            var deviceNameCount = int.Parse(ConfigurationManager.AppSettings["DeviceToLook"], CultureInfo.InvariantCulture);

            for (var intCount = 1; intCount <= deviceNameCount; intCount++)
            {
                var instrumentType = ConfigurationManager.AppSettings["Device" + intCount.ToString(CultureInfo.InvariantCulture)];
                // searchFile is passed by ref, so the caller receives the file name of the setting
                // tried last; with no match it holds the last device's file name, not an empty
                // string.
                searchFile = instrumentType.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)[0];
                var instrumentTag = instrumentType.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)[1];
                // RemoveEmptyEntries drops empty fields and moves the later ones down, so every
                // Device setting needs at least four non-empty fields for index 3 to exist.
                var folder = instrumentType.Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries)[3].Substring(1);

                for (var intFile = 0; intFile < dtInternalFileDetails.Rows.Count; intFile++)
                {
                    // Column 1 of the file listing holds the file name; both the file and folder
                    // comparisons ignore case.
                    if (string.Compare(dtInternalFileDetails.Rows[intFile][1].ToString(), searchFile, StringComparison.OrdinalIgnoreCase) == 0 &&
                        (string.Compare(folderPath, folder, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        // The first match in device order wins, so the order of the Device
                        // settings decides which cfg file is used when several match.
                        return instrumentTag;
                    }
                }
            }
            // Empty when no device setting matches a listed file in this folder.
            return string.Empty;
        }

        /// <summary>
        ///     This method downloads the configuration file and sets the intrument type,archive configuration and group name
        /// </summary>
        /// <param name="internalStorageFolder"></param>
        /// <param name="configFileName"></param>
        /// <param name="connectionManagerInstance"></param>
        /// <param name="offset"></param>
        private void DownLoadConfigFileandSetText(string internalStorageFolder, string configFileName,
            FtpConnectionManager connectionManagerInstance, string offset)
        {
            //To download and configure the cfg file
            if (!string.IsNullOrEmpty(configFileName))
            {
                try
                {
                    // The local name can differ from the remote one: for the two types tested in
                    // GetlocalConfigFilePathAsperSpecialLocation, a file found under a Flash_Disk2
                    // folder is saved as <type>Enhanced.cfg.
                    var localConfigFilePath = GetlocalConfigFilePathAsperSpecialLocation
                        (internalStorageFolder, configFileName);

                    // The remote path is "/" + folder + "/" + file; as with ConnectToServer, a
                    // non-zero result from DownLoadFile counts as success.
                    var retVal = connectionManagerInstance.DownLoadFile(@"/" + internalStorageFolder + @"/" +
                                                                        configFileName, localConfigFilePath);

                    if (retVal != 0)
                    {
                        if (offset == "7828") // checking for A305 or SM500 enhanced
                        {
                            if (string.Compare(configFileName, @"A305.cfg", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // The path opened later must be the name the download was saved
                                // under; when the two differ the file open raises an IOException,
                                // handled below.
                                _strDownloadedFilePath = Application.StartupPath + "\\A305Enhanced.cfg";
                            }
                            else
                            {
                                _strDownloadedFilePath = Application.StartupPath + @"\SM500Enhanced.cfg";
                            }
                        }
                        else
                        {
                            _strDownloadedFilePath = Application.StartupPath + @"\" + configFileName;
                        }

                        // The type is the text before the first dot, so "ABC.cfg" gives "ABC"; the
                        // same value fills the type box and selects the mapping node in
                        // SetTextboxValue.
                        var instrumentType = configFileName.Split('.')[0];
                        instrumentTypeTextBox.Text = instrumentType;
                        // The stream must be open and the mapping document loaded before
                        // SetTextboxValue, because every value it reads seeks on the stream using
                        // offsets from the document.
                        OpenDownloadedCFGFileStream();

                        LoadxmlMappingFile();

                        SetTextboxValue(instrumentType);
                    }
                    else
                    {
                        var str = LanguageStringManager.GetNlsString("problem_retrieving_device_information");
                        var caption = LanguageStringManager.GetNlsString("information");
                        Utility.InformationMessageBox(str, caption);
                    }
                }
                catch (IOException ex)
                {
                    // IO and index failures close the FTP connection here; connectButton_Click
                    // also calls CloseConnection after this method returns.
                    Utility.ErrorMessageBox("ERR-144390: " + ex.Message);
                    connectionManagerInstance.CloseConnection();
                }
                catch (IndexOutOfRangeException ex)
                {
                    Utility.ErrorMessageBox(ex.Message);
                    connectionManagerInstance.CloseConnection();
                }
                catch
                {
                    Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                }
                finally
                {
                    // Runs on every path so the cfg file is not held open after its values are
                    // read; the next Connect opens it again.
                    CloseFileStream();
                }
            }
            else
            {
                var str = LanguageStringManager.GetNlsString("file_name_is_empty");
                Utility.ErrorMessageBox(str);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads length bytes at the absolute offset in the open cfg stream and converts them by
        /// the mapping type name. For example, offset 10, length 2 and "WORD" read bytes 10 and 11
        /// as a UInt16 in the machine's byte order and return its decimal text.
        /// </summary>
        private string ReadConfigurationFile(int intOffset, int length, string datatype)
        {
            var bElementValue = new byte[length];

            long offset = intOffset;

            //Set the position from where we have to read the file
            _fsDownloadedCfgFile.Seek(offset, SeekOrigin.Begin);
            // When fewer than length bytes remain, the unread tail of the buffer stays zero and is
            // converted along with the rest.
            _fsDownloadedCfgFile.Read(bElementValue, 0, length);

            var strElementValue = ConvertByteArrayToType(datatype, bElementValue);

            return strElementValue;
        }

        /// <summary>
        /// Matches the type name in upper case under the invariant culture, converts the bytes with
        /// the matching BitConverter call and returns the value as invariant-culture text. Unknown
        /// names and SINGLE return an empty string. A buffer too short for the type makes
        /// BitConverter throw ArgumentException, which is shown in a message box, and the result is
        /// then an empty string.
        /// </summary>
        private static string ConvertByteArrayToType(string dataType, byte[] bElementValue)
        {
            var strElementValue = string.Empty;
            try
            {
                switch (dataType.ToUpper(CultureInfo.InvariantCulture))
                {
                    case "USHORT":
                    case "WORD":
                        {
                            var ushELementValue = BitConverter.ToUInt16(bElementValue, 0);
                            strElementValue = ushELementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "DWORD":
                        {
                            var uiElementValue = BitConverter.ToUInt32(bElementValue, 0);
                            strElementValue = uiElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    // Wide chars are decoded as UTF-16 little-endian, two bytes each, so a 32-byte
                    // field gives 16 chars, any trailing NUL chars included.
                    case "WCHAR_T":
                    case "WCHAR":
                        {
                            var encoding = Encoding.Unicode;
                            strElementValue = encoding.GetString(bElementValue);
                            break;
                        }
                    // ToBoolean looks only at the first byte: any non-zero value gives "1" and
                    // zero gives "0".
                    case "BOOL":
                        {
                            var bIsEQual = BitConverter.ToBoolean(bElementValue, 0);
                            strElementValue = bIsEQual ? "1" : "0";
                            break;
                        }
                    case "SHORT":
                        {
                            var nElementValue = BitConverter.ToInt16(bElementValue, 0);
                            strElementValue = nElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "FLOAT":
                        {
                            var floELementValue = BitConverter.ToSingle(bElementValue, 0);
                            strElementValue = floELementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "DOUBLE":
                        {
                            var dblElementValue = BitConverter.ToDouble(bElementValue, 0);
                            strElementValue = dblElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    // ULONG is read as four bytes, the same as DWORD.
                    case "ULONG":
                        {
                            var uiElementValue = BitConverter.ToUInt32(bElementValue, 0);
                            strElementValue = uiElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "INT":
                    case "UNSIGNED INT":
                    case "ENUM":
                        {
                            var nElementValue = BitConverter.ToInt32(bElementValue, 0);
                            strElementValue = nElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    // BYTE and UCHAR both return the first byte as a number from 0 to 255.
                    case "BYTE":
                        {
                            var bbElementValue = bElementValue[0];
                            strElementValue = bbElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "UCHAR":
                        {
                            var bbElementValue = bElementValue[0];
                            strElementValue = bbElementValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        }
                    case "SINGLE":
                        break;
                }
            }
            catch (ArgumentException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
            catch
            {
                Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
            }
            return strElementValue;
        }

        /// <summary>
        /// Starts a new list for the group and fills it from the mapping node at nodeName.
        /// _groupDetails must already be sized to cover groupNum, and a path with no node leaves
        /// xnNode null before FindChildNodesValue walks it.
        /// </summary>
        private void GetGroupDetails(string nodeName, int groupNum)
        {
            var xnNode = _xdMappingCfgFile.SelectSingleNode(nodeName);
            _groupDetails[groupNum] = new ArrayList();
            FindChildNodesValue(xnNode, groupNum);
        }

        /// <summary>
        /// Walks the group node depth first and reads each leaf element whose name is one of the
        /// listed offsets, appending the values in document order. A value's slot in the list
        /// therefore follows the order of these elements in the mapping file, not the name. An
        /// element with any child node, such as text content, is descended into and not read
        /// itself, so offset elements must be empty elements.
        /// </summary>
        private void FindChildNodesValue(XmlNode xnGroupNode, int groupNum)
        {
            foreach (XmlNode xnElement in xnGroupNode.ChildNodes)
            {
                if (xnElement.ChildNodes.Count > 0)
                {
                    FindChildNodesValue(xnElement, groupNum);
                }
                else
                {
                    // Every listed name is handled the same way and any other leaf name is
                    // ignored, so adding a name to this switch shifts the slots of all the
                    // elements after it in the file.
                    switch (xnElement.Name)
                    {
                        case "ArchiveFileFormatOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "ChanneldataEnabledOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "AlarmEventLogFileEnabledOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "TotalizerLogFileEnabledOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "AuditLogFileEnabledOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "DataFileNameOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "NewFileIntervalOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "WrapEnabledOffset":
                            GetAttributes(xnElement, groupNum);
                            break;
                        case "ProcessGroupTag":
                            GetAttributes(xnElement, groupNum);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Takes the attributes by position, 0 offset, 1 length and 2 type, so their order in the
        /// mapping file matters; the converted value is appended to that group's list.
        /// </summary>
        private void GetAttributes(XmlNode xnElement, int groupnum)
        {
            var intOffset = int.Parse(xnElement.Attributes[0].Value, CultureInfo.InvariantCulture);
            var intLength = int.Parse(xnElement.Attributes[1].Value, CultureInfo.InvariantCulture);
            var valType = xnElement.Attributes[2].Value;
            _groupDetails[groupnum].Add(ReadConfigurationFile(intOffset, intLength, valType));
        }

        /// <summary>
        /// For the two types tested here, byte 0 of the cfg file read as UCHAR picks the mapping
        /// node: a value of "60" selects the Enhanced node and any other value keeps the plain
        /// type. It reads the open stream, so OpenDownloadedCFGFileStream must run first.
        /// </summary>
        private string GetAppConfigDeviceNodeAsPerSchemaNumber(string instrumentType)
        {
            if (instrumentType == "SM500" || instrumentType == "A305")
            {
                var schemaNumber = ReadConfigurationFile(0, 1, "UCHAR");
                if (schemaNumber == "60")
                    return instrumentType + "Enhanced";
                else
                    return instrumentType;
            }

            return instrumentType;
        }

        /// <summary>
        /// Builds the local download path in the startup folder. Only the two types tested here can
        /// get the Enhanced name, and only when the storage folder contains Flash_Disk2; for
        /// example a folder "x/Flash_Disk2" and a file "T.cfg" of such a type give
        /// StartupPath\TEnhanced.cfg, while every other case keeps the remote file name.
        /// </summary>
        private string GetlocalConfigFilePathAsperSpecialLocation(string internalStorage, string configFileName)
        {
            var processedString = configFileName.Split('.')[0];

            if (processedString != "SM500" && processedString != "A305")
            {
                return Application.StartupPath + "\\" + configFileName;
            }
            if (internalStorage.Contains("Flash_Disk2"))
            {
                return Application.StartupPath + "\\" + processedString + "Enhanced.cfg";
            }
            return Application.StartupPath + "\\" + configFileName;
        }

        /// <summary>
        /// Fills the archive fields from the open cfg stream using offsets from the mapping
        /// document: first the instrument tag, then the group count, then each group's values into
        /// _groupDetails, with group 1 also setting the format, enable boxes and wrap. The node
        /// path is built from the type, which the schema byte may switch to its Enhanced node.
        /// </summary>
        private void SetTextboxValue(string instrumentType)
        {
            int intOffset, length;
            string valType;
            var branchtag = "ApplicationSettings/FileInfo/CFGFileInfo/ ";
            branchtag = branchtag + GetAppConfigDeviceNodeAsPerSchemaNumber(instrumentType) + "/";
            GetAttributes(branchtag + "InstrumentTagOffset", out intOffset, out length, out valType);
            instrumentTagTextBox.Text = ReadConfigurationFile(intOffset, length, valType);

            GetAttributes(branchtag + "NoofGroupOffset", out intOffset, out length, out valType);
            var readNoofGroups = ReadConfigurationFile(intOffset, length, valType);
            // The group count read from the file sizes _groupDetails; int.Parse throws when the
            // read text is empty, as happens when ConvertByteArrayToType does not handle the
            // mapped type.
            var intGroups = int.Parse(readNoofGroups, CultureInfo.InvariantCulture);

            // Created anew on each download, so group values from a previously read instrument do
            // not carry over.
            _groupDetails = new ArrayList[intGroups];

            // Groups are numbered from 1 in node paths and labels but stored at groupNum - 1: with
            // 3 groups the nodes end in Group1 to Group3 and the lists go to indexes 0 to 2.
            for (var groupNum = 1; groupNum <= intGroups; groupNum++)
            {
                if (string.Compare(instrumentType, "PRIDERIX200", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    // All types except the one compared here get labels "Group1", "Group2" and so
                    // on before their values are read.
                    listBoxGroups.Items.Add("Group" + groupNum.ToString(CultureInfo.InvariantCulture));
                }
                var branchGroupTag = branchtag + "/Group" + groupNum.ToString(CultureInfo.InvariantCulture);
                GetGroupDetails(branchGroupTag, groupNum - 1);

                if (groupNum == 1)
                {
                    var textFormat = LanguageStringManager.GetNlsString("text_format");
                    var binaryFormat = LanguageStringManager.GetNlsString("binary_format");
                    if (string.Compare(instrumentType, "SM3000", StringComparison.OrdinalIgnoreCase) == 0 ||
                        string.Compare(instrumentType, "PRIDERIX200", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Text format does not exist for SM3000
                        archiveFileFormatTextBox.Text = binaryFormat;
                    }
                    else
                    {
                        // For non-PRIDERIX200 instruments, slot 0 of group 1 is the archive file
                        // format, because it is the first offset element found in document order.
                        // A value of "1" means binary and anything else means text.
                        archiveFileFormatTextBox.Text = _groupDetails[0][0].ToString() == "1"
                            ? binaryFormat
                            : textFormat;
                    }

                    // The PRIDERIX200 mapping stores values at different positions than the other
                    // instruments: its enables start at index 0, wrap is at 4, and the group name
                    // is at 5. The indexes follow the order in which FindChildNodesValue meets the
                    // elements.
                    if (string.Compare(instrumentType, "PRIDERIX200", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        channelDataFileEnableCheckBox.Checked = _groupDetails[0][0].ToString() == "1";
                        alarmEventLogEnableCheckBox.Checked = _groupDetails[0][1].ToString() == "1";
                        totalizerLogEnableCheckBox.Checked = _groupDetails[0][2].ToString() == "1";
                        auditLogFileEnableCheckBox.Checked = _groupDetails[0][3].ToString() == "1";
                        wrapTextBox.Text = _groupDetails[0][4].ToString() == "1" ? "On" : "Off";
                    }
                    else
                    {
                        channelDataFileEnableCheckBox.Checked = _groupDetails[0][1].ToString() == "1";
                        alarmEventLogEnableCheckBox.Checked = _groupDetails[0][2].ToString() == "1";
                        totalizerLogEnableCheckBox.Checked = _groupDetails[0][3].ToString() == "1";
                        auditLogFileEnableCheckBox.Checked = _groupDetails[0][4].ToString() == "1";
                        wrapTextBox.Text = _groupDetails[0][7].ToString() == "1" ? "On" : "Off";
                    }
                }
                if (string.Compare(instrumentType, "PRIDERIX200", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // PRIDERIX200 lists groups by the name read from the file, where the other
                    // instruments use the "GroupN" labels.
                    listBoxGroups.Items.Add(_groupDetails[groupNum - 1][5].ToString());
                }
            }
        }

        /// <summary>
        ///     This method opens in read mode the CFG file
        ///     already downloaded to the application folder
        /// </summary>
        private void OpenDownloadedCFGFileStream()
        {
            // Any earlier stream is closed first so only one handle stays open; FileShare.Read
            // lets other readers open the same file meanwhile.
            if (_fsDownloadedCfgFile != null)
                _fsDownloadedCfgFile.Close();

            _fsDownloadedCfgFile = new FileStream(_strDownloadedFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        ///     This method closes already existing filestream
        /// </summary>
        private void CloseFileStream()
        {
            // The field keeps the closed stream until the next OpenDownloadedCFGFileStream
            // replaces it.
            if (_fsDownloadedCfgFile != null)
                _fsDownloadedCfgFile.Close();
        }

        private void LoadxmlMappingFile()
        {
            _xdMappingCfgFile = new XmlDocument();
            // Loaded again on every download; a missing file raises an IOException, which
            // DownLoadConfigFileandSetText catches.
            _xdMappingCfgFile.Load(Application.StartupPath + @"\applicationconfiguration.xml");
        }

        /// <summary>
        /// Overload for single values such as the tag and the group count: it reads the same three
        /// positional attributes as the XmlNode overload and returns them instead of reading the
        /// cfg file.
        /// </summary>
        private void GetAttributes(string strInstrumentTagElementName, out int offset, out int length, out string type)
        {
            var xnNode = _xdMappingCfgFile.SelectSingleNode(strInstrumentTagElementName);
            offset = int.Parse(xnNode.Attributes[0].Value, CultureInfo.InvariantCulture);
            length = int.Parse(xnNode.Attributes[1].Value, CultureInfo.InvariantCulture);
            type = xnNode.Attributes[2].Value;
        }

        /// <summary>
        ///     This method validates the entries done by user for Scheduling
        /// </summary>
        /// <returns></returns>
        private bool ValidateDataEntry()
        {
            var tempTime = -1;
            // In fixed-time mode each transfer's minutes must parse as an integer from 0 to 59; in
            // hourly mode the start and end minutes must. The first failure focuses its text box,
            // shows a message and returns false.
            if (atFixedTimeRadioButton.Checked)
            {
                if (firstTransferHrsComboBox.SelectedIndex != -1 &&
                    (!int.TryParse(firstTransferMinsTextBox.Text, out tempTime)))
                {
                    firstTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_first_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (tempTime < 0 || tempTime > 59)
                {
                    firstTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_first_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }

                if (secondTransferHrsComboBox.SelectedIndex > 0 &&
                    (!int.TryParse(secondTransferMinsTextBox.Text, out tempTime)))
                {
                    secondTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_second_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (tempTime < 0 || tempTime > 59)
                {
                    secondTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_second_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }

                if (thirdTransferHrsComboBox.SelectedIndex > 0 &&
                    (!int.TryParse(thirdTransferMinsTextBox.Text, out tempTime)))
                {
                    thirdTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_third_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (tempTime < 0 || tempTime > 59)
                {
                    thirdTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_third_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }

                if (fourthTransferHrsComboBox.SelectedIndex > 0 &&
                    (!int.TryParse(fourthTransferMinsTextBox.Text, out tempTime)))
                {
                    fourthTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_fourth_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (tempTime < 0 || tempTime > 59)
                {
                    fourthTransferMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_the_fourth_transfer");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
            }
            else if (hourlyRadioButton.Checked)
            {
                // Hourly mode checks only the minutes here; the hour lists are checked later by
                // ValidateTime.
                if (!int.TryParse(startingAtMinsTextBox.Text, out tempTime))
                {
                    startingAtMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_starting_at");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (tempTime < 0 || tempTime > 59)
                {
                    startingAtMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_starting_at");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (!int.TryParse(endingAtMinsTextBox.Text, out tempTime))
                {
                    endingAtMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_ending_at");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
                if (tempTime < 0 || tempTime > 59)
                {
                    endingAtMinsTextBox.Focus();
                    var str = LanguageStringManager.GetNlsString("invalid_time_for_ending_at");
                    var caption = LanguageStringManager.GetNlsString("invalid_time");
                    Utility.ErrorMessageBox(str, caption);
                    return false;
                }
            }
            return true;
        }



        private void btnSave_Click(object sender, EventArgs e)
        {
            // The order matters: ValidateDayTimeEntry fills _dtGarreria and the day table, which
            // ValidateTables and ValidateScheduleName then read.
            if (!ValidateDataEntry())
            {
                return;
            }
            if (!ValidateDayTimeEntry())
            {
                return;
            }
            if (!ValidateBeforeConnect())
            {
                return;
            }
            if (!ValidateTables())
                return;
            // Name uniqueness is checked only when adding, so an edit can keep its own name.
            if (_mode == Mode.Add && !ValidateScheduleName())
                return;

            var ipAddress = ipAddressTextBox.Text.Trim();
            var port = portTextBox.Text.Trim();
            int iPort;
            // A port that is blank or not a number falls back to 21, the same default FillGarreriaRow
            // stores.
            var valid = int.TryParse(port, out iPort);
            if (!valid)
            {
                iPort = 21;
            }
            // The IP-and-port duplicate test also runs only for Add; an IP entered with a blank
            // port is tested with port 21.
            if (_mode == Mode.Add && CommonDatabase.CheckIfInstrumentAlreadyExists(ipAddress, iPort))
            {
                var message = LanguageStringManager.GetNlsString("instrument_with_same_ip_port_already_exists");
                var caption = LanguageStringManager.GetNlsString("add_error");
                Utility.ErrorMessageBox(message, caption);
                return;
            }
            // Reached only after every check above has passed.
            Save();
        }

        /// <summary>
        ///     This method saves the scheduling information to GARRERIA,
        ///     ScheduletimeandDay and ScheduleGroup
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void Save()
        {
            // Setting _isSaving before writing blocks cm_PositionChanged from refilling the
            // controls while the tables are being replaced. The flag is passed out so
            // CommonDatabase can update it.
            _isSaving = true;
            // Disabling Save keeps a second click from starting another write while this one runs;
            // it is turned back on after the tables and controls are reset.
            saveButton.Enabled = false;

            try
            {
                // An edit's stored day rows are replaced by the rows built from the checkboxes.
                if (_mode == Mode.Edit)
                    CommonDatabase.DeleteDaysDetails(_scheduleId);
                // GARRERIA is written before the day rows; both calls receive _mode and
                // _scheduleId together with their table.
                CommonDatabase.UpdateGarreriaDetails(_mode, _scheduleId, out _isSaving, _dtGarreria);
                CommonDatabase.UpdateScheduleTimeandDaysDetails(_mode, _scheduleId, out _isSaving,
                    _scheduleTimeandDaysDataTable);

                // DoEvents lets the form repaint between the writes and the reset, while _isSaving
                // keeps position events from reloading the controls.
                Application.DoEvents();

                // SetIds must run before the day table is cleared, because it reads the id of the
                // last day row.
                SetIds();

                //clear the data tables
                _scheduleTimeandDaysDataTable.Rows.Clear();
                _dtGarreria.Rows.Clear();
                _garreriaDatatable.Rows.Clear();

                //Set controls in local machine to default values
                ClearAll(this);
                // After ClearAll has blanked every control, this restores port 21, "00" minutes
                // and Off hours for the next add.
                SetDefaultValues();

                //Enable the Save button
                saveButton.Enabled = true;

                // The grid is reloaded from the database so the new or changed schedule appears in
                // it.
                FillDataset();

                dataGridView1.Refresh();
                Application.DoEvents();

                _isSaving = false;
            }
            catch
            {
                // Any failure shows a generic message and clears _isSaving.
                Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                _isSaving = false;
            }
        }

        /// <summary>
        ///     This method sets default values to the controls
        /// </summary>
        private void SetDefaultValues()
        {
            // Default Minute Values

            firstTransferMinsTextBox.Text = "00";
            secondTransferMinsTextBox.Text = "00";
            thirdTransferMinsTextBox.Text = "00";
            fourthTransferMinsTextBox.Text = "00";

            // Default Hour Values

            secondTransferHrsComboBox.SelectedIndex = 0;
            thirdTransferHrsComboBox.SelectedIndex = 0;
            fourthTransferHrsComboBox.SelectedIndex = 0;
            // The second hour list stays disabled until a first hour is chosen, which
            // cbFirstTransferHrs_SelectedIndexChanged handles.
            secondTransferHrsComboBox.Enabled = false;

            // The groups list is cleared here because ClearAll resets only text, masked, combo and
            // check boxes and grids.
            listBoxGroups.Items.Clear();
            portTextBox.Text = "21";
        }

        private void SetIds()
        {
            // This moves to the next schedule id and to one past the last day-time id written,
            // ready for another add, after an edit too: an edited schedule's id + 1 may be taken, so
            // the next id then comes from the table, as Add gets it.
            ScheduleId = _mode == Mode.Edit ? CommonDatabase.FindMaxID("GARRERIA", "ScheduleID") : _scheduleId + 1;
            // After any save the form returns to Add mode for the next entry.
            _mode = Mode.Add;
            // Needs at least one day row, which the Save checks ensure; for example, if the last
            // row written had id 41, the next day row starts at 42.
            _scheduleDayTimeId = int.Parse(_scheduleTimeandDaysDataTable.Rows[_scheduleTimeandDaysDataTable.Rows.Count - 1][0].ToString(), CultureInfo.InvariantCulture) + 1;
        }

        /// <summary>
        /// Recurses through the controls: any control with children is descended into and not reset
        /// itself, while leaves are reset by type, text and masked boxes to empty, combo boxes to
        /// no selection, check boxes to unchecked and a grid's bound DataTable to no rows. Radio
        /// buttons, list boxes and labels keep their state.
        /// </summary>
        private void ClearAll(System.Windows.Forms.Control formControls)
        {
            foreach (System.Windows.Forms.Control strControl in formControls.Controls)
            {
                if (strControl.Controls.Count > 0)
                {
                    ClearAll(strControl);
                }
                else if (strControl is System.Windows.Forms.TextBox)
                {
                    strControl.Text = string.Empty;
                }
                else if (strControl is System.Windows.Forms.MaskedTextBox)
                {
                    strControl.Text = string.Empty;
                }
                else
                {
                    var strComboBox = strControl as System.Windows.Forms.ComboBox;
                    if (strComboBox != null)
                    {
                        // When this changes the selection it raises the combo's
                        // SelectedIndexChanged, so the transfer handlers run during the clear and
                        // can enable boxes, refill minutes with "00" or check the fixed-time
                        // option.
                        strComboBox.SelectedIndex = -1;
                    }
                    else
                    {
                        var strCheckBox = strControl as System.Windows.Forms.CheckBox;
                        if (strCheckBox != null)
                        {
                            strCheckBox.Checked = false;
                        }
                        else
                        {
                            var dataGridView = strControl as System.Windows.Forms.DataGridView;
                            if (dataGridView != null)
                            {
                                // The cast relies on the grid being bound directly to a DataTable,
                                // as FillDataset binds it.
                                var datatable = ((DataTable)dataGridView.DataSource);
                                datatable.Rows.Clear();
                                dataGridView.Refresh();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     This method Validates whether all the required entries are done for proper execution. It also ensures that the
        ///     controls are within their proper range.
        /// </summary>
        /// <returns></returns>
        private bool ValidateTables()
        {
            // Returns true only when day rows exist and row 0 of _dtGarreria has a schedule name;
            // with no day rows it shows an error box, and a missing name with an empty text box
            // shows an information box.
            var isValid = false;
            if (_scheduleTimeandDaysDataTable.Rows.Count == 0) //To check all the Schedule days and time are selected
            {
                var str = LanguageStringManager.GetNlsString("no_days_or_time_selected_for_download");
                var caption = LanguageStringManager.GetNlsString("data_incomplete");
                MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, 0);
            }
            else if (string.IsNullOrEmpty(_dtGarreria.Rows[0][1].ToString())) //To check Schedule Name is selected
            {
                if (!string.IsNullOrEmpty(scheduleNameTextBox.Text))
                {
                    _garreriaDatatable.Rows[0][1] = scheduleNameTextBox.Text;
                }
                else
                {
                    var str = LanguageStringManager.GetNlsString("schedule_name_cannot_be_blank");
                    var caption = LanguageStringManager.GetNlsString("data_incomplete");
                    Utility.InformationMessageBox(str, caption);
                }
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        ///     This method validates whether the schedule name provided is unique
        /// </summary>
        /// <returns></returns>
        private bool ValidateScheduleName()
        {
            //To check the ScheduleName is Unique
            var isValid = CommonDatabase.ValidateDuplicateScheduleName(_dtGarreria.Rows[0][1].ToString());

            // The name checked is the trimmed value FillGarreriaRow wrote to row 0; on a duplicate
            // this method returns false and moves focus to the name box without showing a message
            // itself.
            if (!isValid)
            {
                scheduleNameTextBox.Focus();
            }
            return isValid;
        }

        /// <summary>
        ///     This method initializes the Data Table for Edit
        /// </summary>
        private void InitializeDataTable()
        {
            // Both branches make the same two calls, passing _mode and _scheduleId through to
            // CommonDatabase; any other mode leaves the tables unchanged.
            if (_mode == Mode.Add)
            {
                // Getting blank GARRERIA datatable
                _dtGarreria = CommonDatabase.GetGarreriaDetails(_mode, _scheduleId);
                // Getting blank schedule time and days table
                _scheduleTimeandDaysDataTable = CommonDatabase.GetScheduleTimeandDaysDetails(_mode, _scheduleId);
            }
            else if (_mode == Mode.Edit || _mode == Mode.View)
            {
                // Getting only one GARRERIA row for edit mode
                _dtGarreria = CommonDatabase.GetGarreriaDetails(_mode, _scheduleId);
                // Getting filled ScheduleTimeDay table
                _scheduleTimeandDaysDataTable = CommonDatabase.GetScheduleTimeandDaysDetails(_mode, _scheduleId);
            }
        }

        /// <summary>
        /// Copies row 0 of _dtGarreria into the connection and archive fields by column number, 1
        /// name, 6 IP, 4 and 5 encrypted user and password, 2 tag and 3 type, while the port is
        /// read by name; LoadSchedule then fills the time and day controls.
        /// </summary>
        private void LoadControls()
        {
            //Filling all the controls from the datatables
            scheduleNameTextBox.Text = _dtGarreria.Rows[0][1].ToString();
            ipAddressTextBox.Text = _dtGarreria.Rows[0][6].ToString();
            userNameTextBox.Text = string.IsNullOrEmpty(_dtGarreria.Rows[0][4].ToString())
                ? string.Empty
                : DecryptEncryptManager.Decrypt(_dtGarreria.Rows[0][4].ToString());
            passwordTextBox.Text = string.IsNullOrEmpty(_dtGarreria.Rows[0][5].ToString())
                ? string.Empty
                : DecryptEncryptManager.Decrypt(_dtGarreria.Rows[0][5].ToString());
            instrumentTagTextBox.Text = _dtGarreria.Rows[0][2].ToString();
            instrumentTypeTextBox.Text = _dtGarreria.Rows[0][3].ToString();
            portTextBox.Text = _dtGarreria.Rows[0]["PortNumber"].ToString();
            // Groups are cleared because they come only from a cfg file read by Connect.
            listBoxGroups.Items.Clear();

            LoadSchedule();
        }

        /// <summary>
        /// Shows the four fixed transfer times from row 0, columns 9 to 12. Each value is parsed,
        /// and any time other than the sentinel is split into hour and minute text, so "01/01/2000
        /// 07:30" sets hour "07", minutes "30" and enables that hour list.
        /// </summary>
        private void RefreshAddSceduleControls()
        {
            //Transfer time is not specified show blank control
            var tempFirstTransferTime = DateTime.Parse(_dtGarreria.Rows[0][9].ToString());
            var tempSecondTransferTime = DateTime.Parse(_dtGarreria.Rows[0][10].ToString());
            var tempThirdTransferTime = DateTime.Parse(_dtGarreria.Rows[0][11].ToString());
            var tempFourthTransferTime = DateTime.Parse(_dtGarreria.Rows[0][12].ToString());

            // _zeroDate, 1901-01-01 00:00, is the sentinel written by FillGarreriaRow for a transfer
            // that is not used. Matching it shows the slot as blank (first transfer) or "Off" (the
            // others).
            if (tempFirstTransferTime != _zeroDate)
            {
                firstTransferHrsComboBox.Text = tempFirstTransferTime.ToString("HH");
                firstTransferMinsTextBox.Text = tempFirstTransferTime.ToString("mm");
                firstTransferHrsComboBox.Enabled = true;
            }
            else
            {
                firstTransferHrsComboBox.SelectedIndex = -1;
                firstTransferMinsTextBox.Text = "00";
            }
            if (tempSecondTransferTime != _zeroDate)
            {
                secondTransferHrsComboBox.Text = tempSecondTransferTime.ToString("HH");
                secondTransferMinsTextBox.Text = tempSecondTransferTime.ToString("mm");
                secondTransferHrsComboBox.Enabled = true;
            }
            else
            {
                secondTransferHrsComboBox.SelectedIndex = 0; // Off
                secondTransferMinsTextBox.Text = "00";
            }
            if (tempThirdTransferTime != _zeroDate)
            {
                thirdTransferHrsComboBox.Text = tempThirdTransferTime.ToString("HH");
                thirdTransferMinsTextBox.Text = tempThirdTransferTime.ToString("mm");
                thirdTransferHrsComboBox.Enabled = true;
            }
            else
            {
                thirdTransferHrsComboBox.SelectedIndex = 0; // Off
                thirdTransferMinsTextBox.Text = "00";
            }
            if (tempFourthTransferTime != _zeroDate)
            {
                fourthTransferHrsComboBox.Text = tempFourthTransferTime.ToString("HH");
                fourthTransferMinsTextBox.Text = tempFourthTransferTime.ToString("mm");
                fourthTransferHrsComboBox.Enabled = true;
            }
            else
            {
                fourthTransferHrsComboBox.SelectedIndex = 0; // Off
                fourthTransferMinsTextBox.Text = "00";
            }
        }

        /// <summary>
        ///     This method loads the schedule from the data table
        /// </summary>
        private void LoadSchedule()
        {
            // Only Edit loads the time and day controls here; other modes just disable the hourly
            // box. In row 0, column 8 is the hourly flag, 13 and 14 are the hourly start and end,
            // and 15 is the on-start flag.
            if (_mode == Mode.Edit)
            {
                try
                {
                    if (_dtGarreria.Rows[0][8].Equals(false))
                    {
                        // Fixed-time branch: clears the hourly fields so they show no leftover
                        // values, then fills the four transfer slots from the stored times.
                        atFixedTimeGroupBox.Enabled = true;

                        startingAtHrsComboBox.SelectedIndex = -1;
                        endingAtHrsComboBox.SelectedIndex = -1;
                        startingAtMinsTextBox.Text = string.Empty;
                        endingAtMinsTextBox.Text = string.Empty;
                        firstTransferHrsComboBox.SelectedIndex = -1;

                        atFixedTimeRadioButton.Checked = true;
                        hourlyGroupBox.Enabled = false;

                        //Transfer time is not specified show blank control
                        RefreshAddSceduleControls();
                    }
                    else
                    {
                        // Hourly branch: sets the fixed slots to unset and Off before filling the
                        // start and end from columns 13 and 14.
                        hourlyGroupBox.Enabled = true;

                        firstTransferHrsComboBox.SelectedIndex = -1;
                        secondTransferHrsComboBox.SelectedIndex = 0;
                        thirdTransferHrsComboBox.SelectedIndex = 0;
                        fourthTransferHrsComboBox.SelectedIndex = 0;

                        hourlyRadioButton.Checked = true;

                        var tempHourlyStart = DateTime.Parse(_dtGarreria.Rows[0][13].ToString());
                        var tempHourlyEnd = DateTime.Parse(_dtGarreria.Rows[0][14].ToString());

                        startingAtHrsComboBox.Text = tempHourlyStart.ToString("HH");
                        startingAtMinsTextBox.Text = tempHourlyStart.ToString("mm");

                        endingAtHrsComboBox.Text = tempHourlyEnd.ToString("HH");
                        endingAtMinsTextBox.Text = tempHourlyEnd.ToString("mm");
                    }

                    if (_dtGarreria.Rows[0][15].Equals(true))
                    {
                        onProgramStartCheckBox.Checked = true;
                    }
                    LoadDaysSchedule();
                }
                catch (IndexOutOfRangeException)
                {
                    // A missing column index is reported as a load error; any other exception gets
                    // the generic message.
                    Utility.ErrorMessageBox("ERR-144" + LanguageStringManager.GetNlsString("err_002"), LanguageStringManager.GetNlsString("load_error"));

                }
                catch
                {
                    Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                }
            }
            else
            {
                hourlyGroupBox.Enabled = false;
            }
        }

        /// <summary>
        /// Unchecks all weekday boxes, then checks one box per day row according to column 2, "0"
        /// Sunday to "6" Saturday; other values are ignored and a repeated day just checks the same
        /// box again.
        /// </summary>
        private void LoadDaysSchedule()
        {
            ClearCheckBoxes();

            foreach (DataRow row in _scheduleTimeandDaysDataTable.Rows)
            {
                switch (row[2].ToString())
                {
                    case "0":
                        sundayCheckBox.Checked = true;
                        break;
                    case "1":
                        mondayCheckBox.Checked = true;
                        break;
                    case "2":
                        tuesdayCheckBox.Checked = true;
                        break;
                    case "3":
                        wednesdayCheckBox.Checked = true;
                        break;
                    case "4":
                        thursdayCheckBox.Checked = true;
                        break;
                    case "5":
                        fridayCheckBox.Checked = true;
                        break;
                    case "6":
                        saturdayCheckBox.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// The hard cast needs every control in the weekday group box to be a CheckBox; the
        /// designer adds only the seven day boxes there.
        /// </summary>
        private void ClearCheckBoxes()
        {
            foreach (var groupBoxScheduleDayControl in groupBoxScheduleOn.Controls)
            {
                ((CheckBox)groupBoxScheduleDayControl).Checked = false;
            }
        }

        /// <summary>
        ///     This method adds DayTime schedule controls to the data table
        /// </summary>
        private void FillScheduleDayRow()
        {
            // The table is rebuilt from scratch on every call, so repeated calls do not duplicate
            // days, but each call takes fresh ids from _scheduleDayTimeId.
            _scheduleTimeandDaysDataTable.Rows.Clear();
            DataRow row;
            CheckBox chk;
            // Add walks the days in fixed Sunday-to-Saturday order, so ids rise with the day
            // number: Tuesday and Thursday from id 50 get 50 and 51.
            if (_mode == Mode.Add)
            {
                if (sundayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "0";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
                if (mondayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "1";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
                if (tuesdayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "2";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
                if (wednesdayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "3";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
                if (thursdayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "4";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
                if (fridayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "5";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
                if (saturdayCheckBox.Checked)
                {
                    row = _scheduleTimeandDaysDataTable.NewRow();
                    row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                    row["ScheduleId"] = _scheduleId;
                    row["DayofWeek"] = "6";
                    _scheduleTimeandDaysDataTable.Rows.Add(row);
                }
            }
            else if (_mode == Mode.Edit)
            {
                // Edit walks the group box's Controls in the order the designer added them,
                // Saturday, Friday, Thursday, Wednesday, Monday, Tuesday, Sunday, so ids are given
                // in that order and not by day number.
                foreach (var groupBoxScheduleDayControl in groupBoxScheduleOn.Controls)
                {
                    // Relies on every child of the group box being a CheckBox, since the result of
                    // as is used without a null test.
                    chk = groupBoxScheduleDayControl as CheckBox;
                    var checkValue = chk.Checked.ToString(CultureInfo.InvariantCulture);
                    switch (checkValue)
                    {
                        case "True":
                            row = _scheduleTimeandDaysDataTable.NewRow();
                            row["ScheduleDayTimeId"] = _scheduleDayTimeId++;
                            row["ScheduleId"] = _scheduleId;
                            switch (chk.Name)
                            {
                                case "sundayCheckBox":
                                    row["DayofWeek"] = "0";
                                    break;
                                case "mondayCheckBox":
                                    row["DayofWeek"] = "1";
                                    break;
                                case "tuesdayCheckBox":
                                    row["DayofWeek"] = "2";
                                    break;
                                case "wednesdayCheckBox":
                                    row["DayofWeek"] = "3";
                                    break;
                                case "thursdayCheckBox":
                                    row["DayofWeek"] = "4";
                                    break;
                                case "fridayCheckBox":
                                    row["DayofWeek"] = "5";
                                    break;
                                case "saturdayCheckBox":
                                    row["DayofWeek"] = "6";
                                    break;
                            }
                            _scheduleTimeandDaysDataTable.Rows.Add(row);
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///     This method adds schedule parameters to GARRERIA table from the controls
        /// </summary>

        private void FillGarreriaRow()
        {
            // Copies the controls into the schedule row: Add builds a new row and Edit overwrites
            // row 0. Credentials are stored through Utility.Encrypt, the port falls back to 21,
            // each time is written as the text "01/01/2000 HH:mm", and unused slots get
            // "01/01/1901 00:00".
            DataRow row;
            if (_mode == Mode.Add)
            {
                // Add mode keeps at most one row. The blank row returned by GetGarreriaDetails is
                // replaced, so row 0 is always the schedule being saved.
                if (_dtGarreria.Rows.Count == 1)
                {
                    _dtGarreria.Rows.Remove(_dtGarreria.Rows[0]);
                }
                row = _dtGarreria.NewRow();
                row["ScheduleId"] = _scheduleId;

                row["ScheduleName"] = scheduleNameTextBox.Text.Trim();
                row["InstrumentTag"] = instrumentTagTextBox.Text.Trim();
                row["InstrumentType"] = instrumentTypeTextBox.Text;

                var userName = Utility.Encrypt(userNameTextBox.Text);
                row["UserName"] = userName;

                var password = Utility.Encrypt(passwordTextBox.Text);
                row["InstrumentPassword"] = password;
                row["UnitIPAddress"] = ipAddressTextBox.Text.Trim();

                int iPort;
                var strPort = portTextBox.Text.Trim();
                if (string.IsNullOrEmpty(strPort))
                {
                    iPort = 21;
                }
                else
                {
                    var isValid = int.TryParse(strPort, out iPort);
                    if (!isValid)
                    {
                        iPort = 21;
                    }
                }
                row["PortNumber"] = iPort;

                //Setting Transfer Values
                if (atFixedTimeRadioButton.Checked)
                {
                    string strHour, strMin;
                    var strTemp = string.Empty;
                    if (firstTransferHrsComboBox.SelectedIndex != -1)
                    {
                        strHour = firstTransferHrsComboBox.Text;
                        strMin = firstTransferMinsTextBox.Text;
                        // Hour "07" and minutes "30" give "01/01/2000 07:30"; the date part is the
                        // same fixed text for every stored time.
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    row["FirstTransfer"] = strTemp;

                    // In slots 2 to 4, index 0 is Off, so only an index above 0 records a time.
                    if (secondTransferHrsComboBox.SelectedIndex > 0)
                    {
                        strHour = secondTransferHrsComboBox.Text;
                        strMin = secondTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    else
                    {
                        strTemp = string.Empty;
                    }
                    // strTemp is reset in each else branch, so an unused slot gets the sentinel
                    // and not the previous slot's time.
                    row["SecondTransfer"] = (string.IsNullOrEmpty(strTemp)) ? "01/01/1901 00:00" : strTemp;

                    if (thirdTransferHrsComboBox.SelectedIndex > 0)
                    {
                        strHour = thirdTransferHrsComboBox.Text;
                        strMin = thirdTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    else
                    {
                        strTemp = string.Empty;
                    }
                    row["ThirdTransfer"] = (string.IsNullOrEmpty(strTemp)) ? "01/01/1901 00:00" : strTemp;

                    if (fourthTransferHrsComboBox.SelectedIndex > 0)
                    {
                        strHour = fourthTransferHrsComboBox.Text;
                        strMin = fourthTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    else
                    {
                        strTemp = string.Empty;
                    }
                    row["FourthTransfer"] = (string.IsNullOrEmpty(strTemp)) ? "01/01/1901 00:00" : strTemp;
                }
                else
                {
                    row["FirstTransfer"] = "01/01/1901 00:00";
                    row["SecondTransfer"] = "01/01/1901 00:00";
                    row["ThirdTransfer"] = "01/01/1901 00:00";
                    row["FourthTransfer"] = "01/01/1901 00:00";
                }

                // The hourly start and end use the same fixed-date text; hour 08 and minutes 15
                // give "01/01/2000 08:15".
                if (hourlyRadioButton.Checked)
                {
                    row["Hourly"] = true;
                    row["HourlyStart"] = "01/01/2000 " + startingAtHrsComboBox.Text + ":" + startingAtMinsTextBox.Text;
                    row["HourlyEnd"] = "01/01/2000 " + endingAtHrsComboBox.Text + ":" + endingAtMinsTextBox.Text;
                }
                else
                {
                    row["Hourly"] = false;
                    row["HourlyStart"] = "01/01/1901 00:00";
                    row["HourlyEnd"] = "01/01/1901 00:00";
                }

                if (onProgramStartCheckBox.Checked)
                {
                    row["OnProgramStart"] = true;
                }
                else
                {
                    row["OnProgramStart"] = false;
                }
                // The row is added only after every column is set, so the table never holds a
                // half-filled new row.
                _dtGarreria.Rows.Add(row);
            }
            else if (_mode == Mode.Edit)
            {
                // Edit mode changes row 0 in place; the port falls back to 21 as in Add mode.
                row = _dtGarreria.Rows[0];

                row["ScheduleName"] = scheduleNameTextBox.Text.Trim();
                row["InstrumentTag"] = instrumentTagTextBox.Text.Trim();
                row["InstrumentType"] = instrumentTypeTextBox.Text;
                // Credentials are encrypted again from the text boxes on every edit; those boxes
                // hold the decrypted values LoadControls put there.
                row["UserName"] = Utility.Encrypt(userNameTextBox.Text);
                row["InstrumentPassword"] = Utility.Encrypt(passwordTextBox.Text);
                row["UnitIPAddress"] = ipAddressTextBox.Text.Trim();
                int port;
                row["PortNumber"] = int.TryParse(portTextBox.Text.Trim(), out port) ? port : 21;

                if (atFixedTimeRadioButton.Checked)
                {
                    string strHour, strMin;
                    var strTemp = string.Empty;
                    if (firstTransferHrsComboBox.SelectedIndex != -1)
                    {
                        strHour = firstTransferHrsComboBox.Text;
                        strMin = firstTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    row["FirstTransfer"] = strTemp;

                    if (secondTransferHrsComboBox.SelectedIndex > 0) //2nd Tranfer checked
                    {
                        strHour = secondTransferHrsComboBox.Text;
                        strMin = secondTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    else
                    {
                        strTemp = string.Empty;
                    }
                    row["SecondTransfer"] = (string.IsNullOrEmpty(strTemp)) ? "01/01/1901 00:00" : strTemp;

                    if (thirdTransferHrsComboBox.SelectedIndex > 0) //3rd Transfer checked
                    {
                        strHour = thirdTransferHrsComboBox.Text;
                        strMin = thirdTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    else
                    {
                        strTemp = string.Empty;
                    }
                    row["ThirdTransfer"] = (string.IsNullOrEmpty(strTemp)) ? "01/01/1901 00:00" : strTemp;

                    if (fourthTransferHrsComboBox.SelectedIndex > 0) //4th Transfer checked
                    {
                        strHour = fourthTransferHrsComboBox.Text;
                        strMin = fourthTransferMinsTextBox.Text;
                        strTemp = "01/01/2000 " + strHour + ":" + strMin;
                    }
                    else
                    {
                        strTemp = string.Empty;
                    }
                    row["FourthTransfer"] = (string.IsNullOrEmpty(strTemp)) ? "01/01/1901 00:00" : strTemp;
                }
                else
                {
                    row["FirstTransfer"] = "01/01/1901 00:00";
                    row["SecondTransfer"] = "01/01/1901 00:00";
                    row["ThirdTransfer"] = "01/01/1901 00:00";
                    row["FourthTransfer"] = "01/01/1901 00:00";
                }

                if (hourlyRadioButton.Checked) //Hourly Transfer
                {
                    row["Hourly"] = true;
                    row["HourlyStart"] = "01/01/2000 " + startingAtHrsComboBox.Text + ":" + startingAtMinsTextBox.Text;
                    row["HourlyEnd"] = "01/01/2000 " + endingAtHrsComboBox.Text + ":" + endingAtMinsTextBox.Text;
                }
                else
                {
                    row["Hourly"] = false;
                    row["HourlyStart"] = "01/01/1901 00:00";
                    row["HourlyEnd"] = "01/01/1901 00:00";
                }

                if (onProgramStartCheckBox.Checked) //OnProgram start
                {
                    row["OnProgramStart"] = true;
                }
                else
                {
                    row["OnProgramStart"] = false;
                }
            }
        }

        /// <summary>
        /// Used by the Add menu item to empty the day table; a null table or one with no rows is
        /// left alone.
        /// </summary>
        private static void RemoveRows(DataTable scheduleTables)
        {
            if ((scheduleTables != null) && (scheduleTables.Rows.Count > 0))
            {
                scheduleTables.Rows.Clear();
            }
        }

        #endregion

        /// <summary>
        ///     This method validates the date and time for scheduling
        /// </summary>
        /// <returns></returns>
        private bool ValidateDayTimeEntry()
        {
            // Both tables are refilled from the current controls before any check here, so each
            // Save click rebuilds them even when a later check fails.
            FillGarreriaRow();
            FillScheduleDayRow();
            if (_scheduleTimeandDaysDataTable.Rows.Count == 0)
            {
                var str = LanguageStringManager.GetNlsString("select_day_and_time_for_download");
                var caption = LanguageStringManager.GetNlsString("select_files");
                Utility.InformationMessageBox(str, caption);
                // Setting DialogResult to None keeps the form from closing after the message.
                DialogResult = DialogResult.None;
                return false;
            }
            else
            {
                // ValidateTime runs only once at least one day is chosen.
                if (!ValidateTime())
                {
                    var str = LanguageStringManager.GetNlsString("select_time_for_download");
                    var caption = LanguageStringManager.GetNlsString("select_files");
                    Utility.InformationMessageBox(str, caption);
                    DialogResult = DialogResult.None;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     This method validates the time for downloading the files
        /// </summary>
        /// <returns></returns>
        private bool ValidateTime()
        {
            // Rejects fixed mode when none of the four hour lists has a selection, and hourly mode
            // when both the start and end hour lists are at index 0; every other combination
            // passes.
            bool isTimeselected;
            if ((atFixedTimeRadioButton.Checked) &&
                (firstTransferHrsComboBox.SelectedIndex == -1) &&
                (secondTransferHrsComboBox.SelectedIndex == -1) &&
                (thirdTransferHrsComboBox.SelectedIndex == -1) &&
                (fourthTransferHrsComboBox.SelectedIndex == -1))
                //Transfer schedule has not been set
            {
                isTimeselected = false;
            }
            else if ((hourlyRadioButton.Checked) &&
                     (startingAtHrsComboBox.SelectedIndex == 0) &&
                     (endingAtHrsComboBox.SelectedIndex == 0))
            {
                isTimeselected = false;
            }
            else
            {
                isTimeselected = true;
            }
            return isTimeselected;
        }

        /// <summary>
        /// Validates the login fields, opens an FTP session, looks in up to three storage folders
        /// from the app settings for a known cfg file, and on a match downloads it and fills the
        /// archive fields. The session is closed before the cursor is reset.
        /// </summary>
        private void connectButton_Click(object sender, EventArgs e)
        {
            var retVal = 0;
            var errMsg = string.Empty;
            var isSM500File = false;
            var isA305File = false;
            var isOtherInstrumentFile = false;
            try
            {
                if (!ValidateBeforeConnect())
                {
                    return;
                }

                Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                //Close Active File Stream
                CloseFileStream();

                // The first folder tried comes from InternalStorageLocation; the fallbacks below
                // overwrite this variable, so the last folder listed is the one passed to the
                // search and the download.
                var internalStorageLocation = ConfigurationManager.AppSettings["InternalStorageLocation"];

                // A null manager leaves retVal at 0, which is reported as a failed connection with
                // an empty message.
                _conManagerInstance = FtpConnectionManager.GetConnectionManager();

                if (_conManagerInstance != null)
                {
                    retVal = SetFTPPropertiesandConnect(_conManagerInstance, out errMsg);
                }
                if (retVal != 0)
                {
                    // Column 1 of the listing holds file names; the loop stops at the first file
                    // of the two types with an Enhanced variant but keeps scanning after the other
                    // known names.
                    var dtInternalFileDetails = _conManagerInstance.GetFileList(internalStorageLocation);
                    var searchFile = string.Empty;

                    // A null or empty listing skips the scan and leaves all three flags false,
                    // which sends the search to the enhanced folder next.
                    if (dtInternalFileDetails != null && dtInternalFileDetails.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtInternalFileDetails.Rows)
                        {
                            if (string.Compare(row.ItemArray[1].ToString(), @"SM500.cfg", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                isSM500File = true;
                                break;
                            }
                            if (string.Compare(row.ItemArray[1].ToString(), @"A305.cfg", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                isA305File = true;
                                break;
                            }

                            if (string.Compare(row.ItemArray[1].ToString(), @"SM1000.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"SM2000.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"SM3000.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"NAVIGATOR600.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"AZTEC600.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"A310.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"A320.cfg", StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(row.ItemArray[1].ToString(), @"A330.cfg", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                isOtherInstrumentFile = true;
                            }
                        }
                    }

                    // If no known cfg file was found in the first storage location, the enhanced
                    // location is listed next. If that listing comes back empty, the PRIDERIX location
                    // is tried as a last step.
                    if (!isSM500File && !isA305File && !isOtherInstrumentFile)
                    {
                        internalStorageLocation = ConfigurationManager.AppSettings["InternalStorageLocationEnahanced"];
                        dtInternalFileDetails = _conManagerInstance.GetFileList(internalStorageLocation);
                    }
                    if ((dtInternalFileDetails != null) && (dtInternalFileDetails.Rows.Count == 0))
                    {
                        internalStorageLocation = ConfigurationManager.AppSettings["PRIDERIXInternalStorageLocation"];
                        dtInternalFileDetails = _conManagerInstance.GetFileList(internalStorageLocation);
                    }

                    string instrumentTag;
                    if (dtInternalFileDetails != null)
                    {
                        // SearchInInternalStorage fills searchFile, and the tag it returns is
                        // passed on as the offset argument that picks the Enhanced local file
                        // name.
                        instrumentTag = SearchInInternalStorage(ref searchFile, dtInternalFileDetails,
                            internalStorageLocation);
                        // The old archive fields are cleared before the download so that a failed
                        // read does not leave the previous instrument's values on screen.
                        ClearFields();
                        Application.DoEvents();
                        DownLoadConfigFileandSetText(internalStorageLocation, searchFile, _conManagerInstance,
                            instrumentTag);
                    }

                    // Closed after every successful connection, whether or not a file was found.
                    _conManagerInstance.CloseConnection();
                }
                else
                {
                    Utility.ErrorMessageBox(errMsg, LanguageStringManager.GetNlsString("connection_failed"));
                }
                Cursor = Cursors.Default;
                Application.DoEvents();
            }
            catch (IOException)
            {
                // IOExceptions from listing or downloading show a specific message; any other
                // error, including a port overflow from short.Parse, shows the generic one.
                Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("err_144001"));
            }
            catch
            {
                Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
            }
        }

        /// <summary>
        /// Checks in order the IP with spaces removed, a port that is blank or parses as an int, a
        /// non-blank user name and a non-blank password; only the first failure is reported and
        /// focused. Save runs this too, so a schedule cannot be stored without credentials.
        /// </summary>
        private bool ValidateBeforeConnect()
        {
            int x;
            var valid = false;
            string msg;
            string caption;
            if (!Utility.ValidateIP(ipAddressTextBox.Text.Replace(" ", "")))
            {
                msg = LanguageStringManager.GetNlsString("ip_not_valid");
                caption = LanguageStringManager.GetNlsString("invalid_ip");
                Utility.InformationMessageBox(msg, caption);
                ipAddressTextBox.Focus();
            }
            else if (!int.TryParse(portTextBox.Text, out x) && !string.IsNullOrEmpty(portTextBox.Text))
            {
                msg = LanguageStringManager.GetNlsString("invalid_port_value");
                caption = LanguageStringManager.GetNlsString("invalid_port");
                Utility.InformationMessageBox(msg, caption);
                portTextBox.Focus();
            }
            else if (string.IsNullOrEmpty(userNameTextBox.Text.Trim()))
            {
                msg = LanguageStringManager.GetNlsString("user_name_cannot_be_blank");
                caption = LanguageStringManager.GetNlsString("invalid_user_name");
                Utility.InformationMessageBox(msg, caption);
                userNameTextBox.Focus();
            }
            else if (string.IsNullOrEmpty(passwordTextBox.Text.Trim()))
            {
                msg = LanguageStringManager.GetNlsString("password_cannot_be_blank");
                caption = LanguageStringManager.GetNlsString("invalid_password");
                Utility.InformationMessageBox(msg, caption);
                passwordTextBox.Focus();
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Resets only the archive fields a download fills; the instrument tag and the connection
        /// fields keep their values.
        /// </summary>
        private void ClearFields()
        {
            listBoxGroups.Items.Clear();
            archiveFileFormatTextBox.Text = string.Empty;
            wrapTextBox.Text = string.Empty;
            instrumentTypeTextBox.Text = string.Empty;

            alarmEventLogEnableCheckBox.Checked = false;
            auditLogFileEnableCheckBox.Checked = false;
            channelDataFileEnableCheckBox.Checked = false;
            totalizerLogEnableCheckBox.Checked = false;
        }

        /// <summary>
        /// Shows the enables and wrap of the chosen group from _groupDetails by slot. Group 0 reads
        /// audit from slot 4 and wrap from slot 7; later groups disable the audit box and read wrap
        /// from slot 6, following the element order in the mapping file. A selection before any
        /// download, or a list shorter than the slot, ends in one of the catch blocks.
        /// </summary>
        private void cbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index;
            index = processGroupComboBox.SelectedIndex;
            var grpNum = index;
            if (index >= 0)
            {
                try
                {
                    channelDataFileEnableCheckBox.Checked = _groupDetails[grpNum][1].ToString() == "1";
                    alarmEventLogEnableCheckBox.Checked = _groupDetails[grpNum][2].ToString() == "1";
                    totalizerLogEnableCheckBox.Checked = _groupDetails[grpNum][3].ToString() == "1";

                    if (index == 0)
                    {
                        auditLogFileEnableCheckBox.Checked = _groupDetails[grpNum][4].ToString() == "1";
                        auditLogFileEnableCheckBox.Enabled = true;
                        wrapTextBox.Text = _groupDetails[grpNum][7].ToString() == "1" ? "On" : "Off";
                    }
                    else
                    {
                        auditLogFileEnableCheckBox.Checked = false;
                        auditLogFileEnableCheckBox.Enabled = false;
                        wrapTextBox.Text = _groupDetails[grpNum][6].ToString() == "1" ? "On" : "Off";
                    }
                }
                catch (ArgumentOutOfRangeException aex0)
                {
                    Utility.ErrorMessageBox(aex0.Message);
                }
                catch
                {
                    Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                }
            }
        }

        /// <summary>
        /// Chooses the action by the clicked item's position, which the designer sets as view, add,
        /// modify, delete, refresh (0 to 4); reordering the menu items changes which action runs.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(2))
                {
                    // Modify clears the loaded tables and reloads the schedule under the grid
                    // cursor in Edit mode.
                    _dtGarreria.Clear();
                    _scheduleTimeandDaysDataTable.Clear();
                    Mode = Mode.Edit;
                    ScheduleId = _scheduleId;
                    ModifySchedule();
                    saveButton.Enabled = true;
                }
                else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(3))
                {

                    // Delete acts on _cm.Current, so it needs an earlier mouse down on the grid to
                    // have set _cm.
                    DeleteSchedule();

                }
                else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(1))
                {
                    _mode = Mode.Add;
                    ClearAll(this);
                    saveButton.Enabled = true;
                    RemoveRows(_scheduleTimeandDaysDataTable);
                    // Add reruns the Load handler to reset ids and defaults. That also repeats the
                    // GarreriaPro process check and reloads the grid.
                    AddSchedule_Load(null, null);
                }
                else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(4))
                {
                    // Refresh reloads the grid without changing the mode or the loaded schedule.
                    FillDataset();
                }
                else if (contextMenuStrip1.Items.IndexOf(e.ClickedItem).Equals(0))
                {
                    _mode = Mode.View;
                    _dtGarreria.Clear();
                    _scheduleTimeandDaysDataTable.Clear();
                    // View takes the id from the current grid row, loads that schedule's tables,
                    // fills the controls through cm_PositionChanged and then disables Save so
                    // nothing is written.
                    ScheduleId = int.Parse(((DataRowView)_cm.Current).Row["ScheduleID"].ToString(), CultureInfo.InvariantCulture);

                    InitializeDataTable();
                    cm_PositionChanged();
                    saveButton.Enabled = false;
                }
            }
            catch (IOException ex)
            {
                // IO and data errors are written to the application log, not shown; any other
                // error is shown in a message box.
                LogManager.ApplicationLog.Write("ERR-144002: " + ex.Message, true);
                LogManager.ApplicationLog.CloseLogFile();
            }
            catch (DataException ex)
            {
                LogManager.ApplicationLog.Write("ERR-144002: " + ex.Message, true);
                LogManager.ApplicationLog.CloseLogFile();
            }
            catch (Exception ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Needs a non-empty grid and _cm set by a click. It takes the id of the current row, seeds
        /// the day-time id again from the table, loads that schedule's rows and fills the controls;
        /// with an empty grid nothing changes.
        /// </summary>
        private void ModifySchedule()
        {
            if (_garreriaDatatable.Rows.Count > 0)
            {
                _scheduleTimeandDaysDataTable.Rows.Clear();
                ScheduleId = int.Parse(((DataRowView)_cm.Current).Row["ScheduleID"].ToString(), CultureInfo.InvariantCulture);

                _scheduleDayTimeId = CommonDatabase.FindMaxID("ScheduleTimeandDays", "ScheduleDayTimeID");

                InitializeDataTable();
                LoadControls();
            }
        }

        /// <summary>
        /// Choosing a first hour enables the second hour list and the first minutes box. Clearing
        /// it disables the second list only when that list also has no selection, and disables the
        /// first minutes box either way. Every change checks the fixed-time option.
        /// </summary>
        private void cbFirstTransferHrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (firstTransferHrsComboBox.SelectedIndex != -1)
            {
                secondTransferHrsComboBox.Enabled = true;
                firstTransferMinsTextBox.Enabled = true;
            }
            else
            {
                if (secondTransferHrsComboBox.SelectedIndex == -1)
                {
                    secondTransferHrsComboBox.Enabled = false;
                }
                firstTransferMinsTextBox.Enabled = false;
            }

            if (string.IsNullOrEmpty(firstTransferMinsTextBox.Text.Trim()))
            {
                firstTransferMinsTextBox.Text = "00";
            }

            atFixedTimeRadioButton.Checked = true;
        }

        /// <summary>
        /// The same chain one step later: an hour above index 0 (Off) enables the third list, and
        /// the minutes fall back to "00" only when an hour is set.
        /// </summary>
        private void cbSecondTransferHrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (secondTransferHrsComboBox.SelectedIndex > 0)
            {
                thirdTransferHrsComboBox.Enabled = true;
                secondTransferMinsTextBox.Enabled = true;
            }
            else
            {
                if (thirdTransferHrsComboBox.SelectedIndex == -1)
                {
                    thirdTransferHrsComboBox.Enabled = false;
                }
                secondTransferMinsTextBox.Enabled = false;
            }

            if ((secondTransferHrsComboBox.SelectedIndex > 0) &&
                (string.IsNullOrEmpty(secondTransferMinsTextBox.Text.Trim())))
            {
                secondTransferMinsTextBox.Text = "00";
            }

            atFixedTimeRadioButton.Checked = true;
        }

        /// <summary>
        /// The same chain from the third slot to the fourth: an hour above Off enables the fourth
        /// list and the third minutes box.
        /// </summary>
        private void cbThirdTransferHrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (thirdTransferHrsComboBox.SelectedIndex > 0)
            {
                fourthTransferHrsComboBox.Enabled = true;
                thirdTransferMinsTextBox.Enabled = true;
            }
            else
            {
                if (fourthTransferHrsComboBox.SelectedIndex == -1)
                {
                    fourthTransferHrsComboBox.Enabled = false;
                }
                thirdTransferMinsTextBox.Enabled = false;
            }

            if ((thirdTransferHrsComboBox.SelectedIndex > 0) &&
                (string.IsNullOrEmpty(thirdTransferMinsTextBox.Text.Trim())))
            {
                thirdTransferMinsTextBox.Text = "00";
            }

            atFixedTimeRadioButton.Checked = true;
        }

        /// <summary>
        /// The last slot has nothing further to enable; its minutes box is enabled only for an hour
        /// above Off.
        /// </summary>
        private void cbFourthTransferHrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            fourthTransferMinsTextBox.Enabled = fourthTransferHrsComboBox.SelectedIndex > 0;

            if (string.IsNullOrEmpty(fourthTransferMinsTextBox.Text.Trim()))
            {
                fourthTransferMinsTextBox.Text = "00";
            }

            atFixedTimeRadioButton.Checked = true;
        }

        /// <summary>
        /// Picking a start hour fills empty minutes with "00" and switches to the hourly option.
        /// </summary>
        private void cbStartingAtHrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(startingAtMinsTextBox.Text.Trim()))
            {
                startingAtMinsTextBox.Text = "00";
            }

            hourlyRadioButton.Checked = true;
        }

        /// <summary>
        /// Picking an end hour does the same for the end minutes and also switches to the hourly
        /// option.
        /// </summary>
        private void cbEndingAtHrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(endingAtMinsTextBox.Text.Trim()))
            {
                endingAtMinsTextBox.Text = "00";
            }

            hourlyRadioButton.Checked = true;
        }

        #region Mouse Click Event

        /// <summary>
        /// Takes the grid's CurrencyManager on every press so menu actions have _cm. A left press
        /// stops there and leaves normal selection to the grid; any other button selects the row
        /// under the pointer and moves _cm to it before the context menu opens.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            _cm = (CurrencyManager)BindingContext[dataGridView1.DataSource];
            if (e.Button == MouseButtons.Left)
            {
                return;
            }
            // Deselect already selected item.
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Selected = false;
            }

            // Select the node under the mouse pointer
            var info = dataGridView1.HitTest(e.X, e.Y);
            if (info.Type == DataGridViewHitTestType.Cell)
            {
                dataGridView1.Rows[info.RowIndex].Selected = true;
                // Moving Position makes this row _cm.Current for the view, modify and delete
                // actions.
                _cm.Position = info.RowIndex;
            }
        }

        #endregion

        #region Right Click Context menu

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// View, modify and delete are enabled exactly when the grid has rows; add and refresh are
        /// not changed here.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (dataGridView1.Rows.Count == 0)
            {
                viewToolStripMenuItem.Enabled = false;
                modifyToolStripMenuItem.Enabled = false;
                deleteToolStripMenuItem.Enabled = false;
            }
            else
            {
                viewToolStripMenuItem.Enabled = true;
                modifyToolStripMenuItem.Enabled = true;
                deleteToolStripMenuItem.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        ///     This method Deletes all the information related
        ///     to the selected Schedule from the GARRERIA table
        /// </summary>
        private void DeleteSchedule()
        {
            // Removes the current row from the bound table, then deletes that schedule and its day
            // rows in the database by id; an id of 0, as with an empty grid, skips the database
            // calls.
            var scheduleID = 0;

            if (_garreriaDatatable.Rows.Count > 0)
            {
                // Column 0 of the grid table holds the schedule id.
                var strScheduleId = ((DataRowView)_cm.Current).Row[0].ToString();
                scheduleID = int.Parse(strScheduleId, CultureInfo.InvariantCulture);
                ((DataRowView)_cm.Current).Row.Delete();
                dataGridView1.Refresh();
                if (_garreriaDatatable.Rows.Count == 0)
                {
                    addToolStripMenuItem.Enabled = false;
                    deleteToolStripMenuItem.Enabled = false;
                    contextMenuStrip1.Refresh();
                }
            }

            if (scheduleID != 0)
            {
                try
                {
                    // The bound table is passed by ref, so CommonDatabase can replace it; the day
                    // rows are deleted after the schedule row.
                    CommonDatabase.DeleteGarreriaSchedules(scheduleID, ref _garreriaDatatable);
                    CommonDatabase.DeleteDaysDetails(scheduleID);
                }
                catch (DataException ex)
                {
                    Utility.ErrorMessageBox("ERR-144-333-" + ex.Message);
                }
                catch
                {
                    Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                }
            }
        }

        #region At fixed and Hourly transfer radiobutton click

        /// <summary>
        /// Switching to fixed time enables the four transfer slots and disables the hourly start
        /// and end.
        /// </summary>
        private void atFixedTimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            hourlyGroupBox.Enabled = false;
            atFixedTimeGroupBox.Enabled = true;
        }

        /// <summary>
        /// Switching to hourly enables the start and end and disables the four transfer slots.
        /// </summary>
        private void hourlyRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            hourlyGroupBox.Enabled = true;
            atFixedTimeGroupBox.Enabled = false;
        }

        #endregion

        #region Double Click Event

        /// <summary>
        /// A left double click on a cell moves _cm to that row and loads the schedule for editing,
        /// as the modify menu item does; right double clicks are ignored.
        /// </summary>
        private void dataGridView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            _cm = (CurrencyManager)BindingContext[dataGridView1.DataSource];
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            // Deselect already selected item.
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {
                row.Selected = false;
            }

            // Select the given row
            var info = dataGridView1.HitTest(e.X, e.Y);
            if (info.Type == DataGridViewHitTestType.Cell)
            {
                dataGridView1.Rows[info.RowIndex].Selected = true;
                _cm.Position = info.RowIndex;
                _dtGarreria.Clear();
                _scheduleTimeandDaysDataTable.Clear();
                Mode = Mode.Edit;
                ScheduleId = _scheduleId;
                ModifySchedule();
                saveButton.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Releases the designer container, which owns the context menu, then lets the base form
        /// dispose of its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (AddSchedule));
            var dataGridViewCellStyle1 = new DataGridViewCellStyle();
            panel1 = new Panel();
            groupBoxArchiveConfiguration = new GroupBox();
            listBoxGroups = new ListBox();
            labelWrap = new Label();
            instrumentTypeTextBox = new TextBox();
            instrumentTagTextBox = new TextBox();
            labelGroup = new Label();
            processGroupComboBox = new ComboBox();
            wrapTextBox = new TextBox();
            archiveFileFormatTextBox = new TextBox();
            groupBoxArchiveFileEnables = new GroupBox();
            auditLogFileEnableCheckBox = new CheckBox();
            totalizerLogEnableCheckBox = new CheckBox();
            alarmEventLogEnableCheckBox = new CheckBox();
            channelDataFileEnableCheckBox = new CheckBox();
            labelInstrumentTag = new Label();
            labelInstrumentType = new Label();
            labelArchiveFileFormat = new Label();
            targetDbTextBox = new TextBox();
            labelTargetDirectory = new Label();
            groupBoxSchedule = new GroupBox();
            labelPort = new Label();
            connectButton = new Button();
            portTextBox = new TextBox();
            scheduleNameTextBox = new TextBox();
            labelScheduleName = new Label();
            passwordTextBox = new TextBox();
            userNameTextBox = new TextBox();
            labelIpAddress = new Label();
            labelPassword = new Label();
            labelUserName = new Label();
            ipAddressTextBox = new TextBox();
            groupBoxScheduleOn = new GroupBox();
            saturdayCheckBox = new CheckBox();
            fridayCheckBox = new CheckBox();
            thursdayCheckBox = new CheckBox();
            wednesdayCheckBox = new CheckBox();
            mondayCheckBox = new CheckBox();
            tuesdayCheckBox = new CheckBox();
            sundayCheckBox = new CheckBox();
            groupBoxScheduleAt = new GroupBox();
            atFixedTimeGroupBox = new GroupBox();
            fourthTransferMinsTextBox = new TextBox();
            fourthTransferHrsComboBox = new ComboBox();
            thirdTransferMinsTextBox = new TextBox();
            thirdTransferHrsComboBox = new ComboBox();
            labelFirstTransferTime = new Label();
            lblFirstColon = new Label();
            secondTransferMinsTextBox = new TextBox();
            secondTransferHrsComboBox = new ComboBox();
            labelThirdTransferTime = new Label();
            label5 = new Label();
            firstTransferMinsTextBox = new TextBox();
            firstTransferHrsComboBox = new ComboBox();
            labelSecondTransferTime = new Label();
            label4 = new Label();
            label3 = new Label();
            labelFourthTransferTime = new Label();
            hourlyGroupBox = new GroupBox();
            endingAtMinsTextBox = new TextBox();
            startingAtMinsTextBox = new TextBox();
            lblEndingAtColon = new Label();
            lblStartingAtColon = new Label();
            endingAtHrsComboBox = new ComboBox();
            startingAtHrsComboBox = new ComboBox();
            labelStartingAt = new Label();
            labelEndingAt = new Label();
            onProgramStartCheckBox = new CheckBox();
            hourlyRadioButton = new RadioButton();
            atFixedTimeRadioButton = new RadioButton();
            closeButton = new Button();
            saveButton = new Button();
            ofdSelectDb = new OpenFileDialog();
            panel2 = new Panel();
            dataGridView1 = new DataGridView();
            contextMenuStrip1 = new ContextMenuStrip(components);
            viewToolStripMenuItem = new ToolStripMenuItem();
            addToolStripMenuItem = new ToolStripMenuItem();
            modifyToolStripMenuItem = new ToolStripMenuItem();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            refreshToolStripMenuItem = new ToolStripMenuItem();
            panel1.SuspendLayout();
            groupBoxArchiveConfiguration.SuspendLayout();
            groupBoxArchiveFileEnables.SuspendLayout();
            groupBoxSchedule.SuspendLayout();
            groupBoxScheduleOn.SuspendLayout();
            groupBoxScheduleAt.SuspendLayout();
            atFixedTimeGroupBox.SuspendLayout();
            hourlyGroupBox.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize) (dataGridView1)).BeginInit();
            contextMenuStrip1.SuspendLayout();
            SuspendLayout();
            //
            // panel1
            //
            panel1.Controls.Add(groupBoxArchiveConfiguration);
            panel1.Controls.Add(targetDbTextBox);
            panel1.Controls.Add(labelTargetDirectory);
            panel1.Controls.Add(groupBoxSchedule);
            panel1.Controls.Add(groupBoxScheduleOn);
            panel1.Controls.Add(groupBoxScheduleAt);
            panel1.Controls.Add(closeButton);
            panel1.Controls.Add(saveButton);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            //
            // groupBoxArchiveConfiguration
            //
            groupBoxArchiveConfiguration.Controls.Add(listBoxGroups);
            groupBoxArchiveConfiguration.Controls.Add(labelWrap);
            groupBoxArchiveConfiguration.Controls.Add(instrumentTypeTextBox);
            groupBoxArchiveConfiguration.Controls.Add(instrumentTagTextBox);
            groupBoxArchiveConfiguration.Controls.Add(labelGroup);
            groupBoxArchiveConfiguration.Controls.Add(processGroupComboBox);
            groupBoxArchiveConfiguration.Controls.Add(wrapTextBox);
            groupBoxArchiveConfiguration.Controls.Add(archiveFileFormatTextBox);
            groupBoxArchiveConfiguration.Controls.Add(groupBoxArchiveFileEnables);
            groupBoxArchiveConfiguration.Controls.Add(labelInstrumentTag);
            groupBoxArchiveConfiguration.Controls.Add(labelInstrumentType);
            groupBoxArchiveConfiguration.Controls.Add(labelArchiveFileFormat);
            resources.ApplyResources(groupBoxArchiveConfiguration, "groupBoxArchiveConfiguration");
            groupBoxArchiveConfiguration.Name = "groupBoxArchiveConfiguration";
            groupBoxArchiveConfiguration.TabStop = false;
            //
            // listBoxGroups
            //
            listBoxGroups.BackColor = SystemColors.Control;
            listBoxGroups.FormattingEnabled = true;
            resources.ApplyResources(listBoxGroups, "listBoxGroups");
            listBoxGroups.Name = "listBoxGroups";
            //
            // labelWrap
            //
            resources.ApplyResources(labelWrap, "labelWrap");
            labelWrap.Name = "labelWrap";
            //
            // instrumentTypeTextBox
            //
            resources.ApplyResources(instrumentTypeTextBox, "instrumentTypeTextBox");
            instrumentTypeTextBox.Name = "instrumentTypeTextBox";
            //
            // instrumentTagTextBox
            //
            resources.ApplyResources(instrumentTagTextBox, "instrumentTagTextBox");
            instrumentTagTextBox.Name = "instrumentTagTextBox";
            //
            // labelGroup
            //
            resources.ApplyResources(labelGroup, "labelGroup");
            labelGroup.Name = "labelGroup";
            //
            // processGroupComboBox
            //
            processGroupComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            processGroupComboBox.FormattingEnabled = true;
            resources.ApplyResources(processGroupComboBox, "processGroupComboBox");
            processGroupComboBox.Name = "processGroupComboBox";
            processGroupComboBox.SelectedIndexChanged += cbGroup_SelectedIndexChanged;
            //
            // wrapTextBox
            //
            resources.ApplyResources(wrapTextBox, "wrapTextBox");
            wrapTextBox.Name = "wrapTextBox";
            //
            // archiveFileFormatTextBox
            //
            resources.ApplyResources(archiveFileFormatTextBox, "archiveFileFormatTextBox");
            archiveFileFormatTextBox.Name = "archiveFileFormatTextBox";
            //
            // groupBoxArchiveFileEnables
            //
            groupBoxArchiveFileEnables.Controls.Add(auditLogFileEnableCheckBox);
            groupBoxArchiveFileEnables.Controls.Add(totalizerLogEnableCheckBox);
            groupBoxArchiveFileEnables.Controls.Add(alarmEventLogEnableCheckBox);
            groupBoxArchiveFileEnables.Controls.Add(channelDataFileEnableCheckBox);
            resources.ApplyResources(groupBoxArchiveFileEnables, "groupBoxArchiveFileEnables");
            groupBoxArchiveFileEnables.Name = "groupBoxArchiveFileEnables";
            groupBoxArchiveFileEnables.TabStop = false;
            //
            // auditLogFileEnableCheckBox
            //
            resources.ApplyResources(auditLogFileEnableCheckBox, "auditLogFileEnableCheckBox");
            auditLogFileEnableCheckBox.Name = "auditLogFileEnableCheckBox";
            auditLogFileEnableCheckBox.UseVisualStyleBackColor = true;
            //
            // totalizerLogEnableCheckBox
            //
            resources.ApplyResources(totalizerLogEnableCheckBox, "totalizerLogEnableCheckBox");
            totalizerLogEnableCheckBox.Name = "totalizerLogEnableCheckBox";
            totalizerLogEnableCheckBox.UseVisualStyleBackColor = true;
            //
            // alarmEventLogEnableCheckBox
            //
            resources.ApplyResources(alarmEventLogEnableCheckBox, "alarmEventLogEnableCheckBox");
            alarmEventLogEnableCheckBox.Name = "alarmEventLogEnableCheckBox";
            alarmEventLogEnableCheckBox.UseVisualStyleBackColor = true;
            //
            // channelDataFileEnableCheckBox
            //
            resources.ApplyResources(channelDataFileEnableCheckBox, "channelDataFileEnableCheckBox");
            channelDataFileEnableCheckBox.Name = "channelDataFileEnableCheckBox";
            channelDataFileEnableCheckBox.UseVisualStyleBackColor = true;
            //
            // labelInstrumentTag
            //
            resources.ApplyResources(labelInstrumentTag, "labelInstrumentTag");
            labelInstrumentTag.Name = "labelInstrumentTag";
            //
            // labelInstrumentType
            //
            resources.ApplyResources(labelInstrumentType, "labelInstrumentType");
            labelInstrumentType.Name = "labelInstrumentType";
            //
            // labelArchiveFileFormat
            //
            resources.ApplyResources(labelArchiveFileFormat, "labelArchiveFileFormat");
            labelArchiveFileFormat.Name = "labelArchiveFileFormat";
            //
            // targetDbTextBox
            //
            resources.ApplyResources(targetDbTextBox, "targetDbTextBox");
            targetDbTextBox.Name = "targetDbTextBox";
            targetDbTextBox.ReadOnly = true;
            targetDbTextBox.TabStop = false;
            //
            // labelTargetDirectory
            //
            resources.ApplyResources(labelTargetDirectory, "labelTargetDirectory");
            labelTargetDirectory.Name = "labelTargetDirectory";
            //
            // groupBoxSchedule
            //
            groupBoxSchedule.Controls.Add(labelPort);
            groupBoxSchedule.Controls.Add(connectButton);
            groupBoxSchedule.Controls.Add(portTextBox);
            groupBoxSchedule.Controls.Add(scheduleNameTextBox);
            groupBoxSchedule.Controls.Add(labelScheduleName);
            groupBoxSchedule.Controls.Add(passwordTextBox);
            groupBoxSchedule.Controls.Add(userNameTextBox);
            groupBoxSchedule.Controls.Add(labelIpAddress);
            groupBoxSchedule.Controls.Add(labelPassword);
            groupBoxSchedule.Controls.Add(labelUserName);
            groupBoxSchedule.Controls.Add(ipAddressTextBox);
            resources.ApplyResources(groupBoxSchedule, "groupBoxSchedule");
            groupBoxSchedule.Name = "groupBoxSchedule";
            groupBoxSchedule.TabStop = false;
            //
            // labelPort
            //
            resources.ApplyResources(labelPort, "labelPort");
            labelPort.Name = "labelPort";
            //
            // connectButton
            //
            resources.ApplyResources(connectButton, "connectButton");
            connectButton.Name = "connectButton";
            connectButton.UseVisualStyleBackColor = true;
            connectButton.Click += connectButton_Click;
            //
            // portTextBox
            //
            resources.ApplyResources(portTextBox, "portTextBox");
            portTextBox.Name = "portTextBox";
            //
            // scheduleNameTextBox
            //
            resources.ApplyResources(scheduleNameTextBox, "scheduleNameTextBox");
            scheduleNameTextBox.Name = "scheduleNameTextBox";
            //
            // labelScheduleName
            //
            resources.ApplyResources(labelScheduleName, "labelScheduleName");
            labelScheduleName.Name = "labelScheduleName";
            //
            // passwordTextBox
            //
            resources.ApplyResources(passwordTextBox, "passwordTextBox");
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.UseSystemPasswordChar = true;
            //
            // userNameTextBox
            //
            resources.ApplyResources(userNameTextBox, "userNameTextBox");
            userNameTextBox.Name = "userNameTextBox";
            //
            // labelIpAddress
            //
            resources.ApplyResources(labelIpAddress, "labelIpAddress");
            labelIpAddress.Name = "labelIpAddress";
            //
            // labelPassword
            //
            resources.ApplyResources(labelPassword, "labelPassword");
            labelPassword.Name = "labelPassword";
            //
            // labelUserName
            //
            resources.ApplyResources(labelUserName, "labelUserName");
            labelUserName.Name = "labelUserName";
            //
            // ipAddressTextBox
            //
            resources.ApplyResources(ipAddressTextBox, "ipAddressTextBox");
            ipAddressTextBox.Name = "ipAddressTextBox";
            //
            // groupBoxScheduleOn
            //
            groupBoxScheduleOn.Controls.Add(saturdayCheckBox);
            groupBoxScheduleOn.Controls.Add(fridayCheckBox);
            groupBoxScheduleOn.Controls.Add(thursdayCheckBox);
            groupBoxScheduleOn.Controls.Add(wednesdayCheckBox);
            groupBoxScheduleOn.Controls.Add(mondayCheckBox);
            groupBoxScheduleOn.Controls.Add(tuesdayCheckBox);
            groupBoxScheduleOn.Controls.Add(sundayCheckBox);
            resources.ApplyResources(groupBoxScheduleOn, "groupBoxScheduleOn");
            groupBoxScheduleOn.Name = "groupBoxScheduleOn";
            groupBoxScheduleOn.TabStop = false;
            //
            // saturdayCheckBox
            //
            resources.ApplyResources(saturdayCheckBox, "saturdayCheckBox");
            saturdayCheckBox.Name = "saturdayCheckBox";
            saturdayCheckBox.UseVisualStyleBackColor = true;
            //
            // fridayCheckBox
            //
            resources.ApplyResources(fridayCheckBox, "fridayCheckBox");
            fridayCheckBox.Name = "fridayCheckBox";
            fridayCheckBox.UseVisualStyleBackColor = true;
            //
            // thursdayCheckBox
            //
            resources.ApplyResources(thursdayCheckBox, "thursdayCheckBox");
            thursdayCheckBox.Name = "thursdayCheckBox";
            thursdayCheckBox.UseVisualStyleBackColor = true;
            //
            // wednesdayCheckBox
            //
            resources.ApplyResources(wednesdayCheckBox, "wednesdayCheckBox");
            wednesdayCheckBox.Name = "wednesdayCheckBox";
            wednesdayCheckBox.UseVisualStyleBackColor = true;
            //
            // mondayCheckBox
            //
            resources.ApplyResources(mondayCheckBox, "mondayCheckBox");
            mondayCheckBox.Name = "mondayCheckBox";
            mondayCheckBox.UseVisualStyleBackColor = true;
            //
            // tuesdayCheckBox
            //
            resources.ApplyResources(tuesdayCheckBox, "tuesdayCheckBox");
            tuesdayCheckBox.Name = "tuesdayCheckBox";
            tuesdayCheckBox.UseVisualStyleBackColor = true;
            //
            // sundayCheckBox
            //
            resources.ApplyResources(sundayCheckBox, "sundayCheckBox");
            sundayCheckBox.Name = "sundayCheckBox";
            sundayCheckBox.UseVisualStyleBackColor = true;
            //
            // groupBoxScheduleAt
            //
            groupBoxScheduleAt.Controls.Add(atFixedTimeGroupBox);
            groupBoxScheduleAt.Controls.Add(hourlyGroupBox);
            groupBoxScheduleAt.Controls.Add(onProgramStartCheckBox);
            groupBoxScheduleAt.Controls.Add(hourlyRadioButton);
            groupBoxScheduleAt.Controls.Add(atFixedTimeRadioButton);
            resources.ApplyResources(groupBoxScheduleAt, "groupBoxScheduleAt");
            groupBoxScheduleAt.Name = "groupBoxScheduleAt";
            groupBoxScheduleAt.TabStop = false;
            //
            // atFixedTimeGroupBox
            //
            atFixedTimeGroupBox.Controls.Add(fourthTransferMinsTextBox);
            atFixedTimeGroupBox.Controls.Add(fourthTransferHrsComboBox);
            atFixedTimeGroupBox.Controls.Add(thirdTransferMinsTextBox);
            atFixedTimeGroupBox.Controls.Add(thirdTransferHrsComboBox);
            atFixedTimeGroupBox.Controls.Add(labelFirstTransferTime);
            atFixedTimeGroupBox.Controls.Add(lblFirstColon);
            atFixedTimeGroupBox.Controls.Add(secondTransferMinsTextBox);
            atFixedTimeGroupBox.Controls.Add(secondTransferHrsComboBox);
            atFixedTimeGroupBox.Controls.Add(labelThirdTransferTime);
            atFixedTimeGroupBox.Controls.Add(label5);
            atFixedTimeGroupBox.Controls.Add(firstTransferMinsTextBox);
            atFixedTimeGroupBox.Controls.Add(firstTransferHrsComboBox);
            atFixedTimeGroupBox.Controls.Add(labelSecondTransferTime);
            atFixedTimeGroupBox.Controls.Add(label4);
            atFixedTimeGroupBox.Controls.Add(label3);
            atFixedTimeGroupBox.Controls.Add(labelFourthTransferTime);
            resources.ApplyResources(atFixedTimeGroupBox, "atFixedTimeGroupBox");
            atFixedTimeGroupBox.Name = "atFixedTimeGroupBox";
            atFixedTimeGroupBox.TabStop = false;
            //
            // fourthTransferMinsTextBox
            //
            resources.ApplyResources(fourthTransferMinsTextBox, "fourthTransferMinsTextBox");
            fourthTransferMinsTextBox.Name = "fourthTransferMinsTextBox";
            //
            // fourthTransferHrsComboBox
            //
            fourthTransferHrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(fourthTransferHrsComboBox, "fourthTransferHrsComboBox");
            fourthTransferHrsComboBox.FormattingEnabled = true;
            fourthTransferHrsComboBox.Items.AddRange(new object[]
            {
                resources.GetString("fourthTransferHrsComboBox.Items"),
                resources.GetString("fourthTransferHrsComboBox.Items1"),
                resources.GetString("fourthTransferHrsComboBox.Items2"),
                resources.GetString("fourthTransferHrsComboBox.Items3"),
                resources.GetString("fourthTransferHrsComboBox.Items4"),
                resources.GetString("fourthTransferHrsComboBox.Items5"),
                resources.GetString("fourthTransferHrsComboBox.Items6"),
                resources.GetString("fourthTransferHrsComboBox.Items7"),
                resources.GetString("fourthTransferHrsComboBox.Items8"),
                resources.GetString("fourthTransferHrsComboBox.Items9"),
                resources.GetString("fourthTransferHrsComboBox.Items10"),
                resources.GetString("fourthTransferHrsComboBox.Items11"),
                resources.GetString("fourthTransferHrsComboBox.Items12"),
                resources.GetString("fourthTransferHrsComboBox.Items13"),
                resources.GetString("fourthTransferHrsComboBox.Items14"),
                resources.GetString("fourthTransferHrsComboBox.Items15"),
                resources.GetString("fourthTransferHrsComboBox.Items16"),
                resources.GetString("fourthTransferHrsComboBox.Items17"),
                resources.GetString("fourthTransferHrsComboBox.Items18"),
                resources.GetString("fourthTransferHrsComboBox.Items19"),
                resources.GetString("fourthTransferHrsComboBox.Items20"),
                resources.GetString("fourthTransferHrsComboBox.Items21"),
                resources.GetString("fourthTransferHrsComboBox.Items22"),
                resources.GetString("fourthTransferHrsComboBox.Items23"),
                resources.GetString("fourthTransferHrsComboBox.Items24")
            });
            fourthTransferHrsComboBox.Name = "fourthTransferHrsComboBox";
            fourthTransferHrsComboBox.SelectedIndexChanged += cbFourthTransferHrs_SelectedIndexChanged;
            //
            // thirdTransferMinsTextBox
            //
            resources.ApplyResources(thirdTransferMinsTextBox, "thirdTransferMinsTextBox");
            thirdTransferMinsTextBox.Name = "thirdTransferMinsTextBox";
            //
            // thirdTransferHrsComboBox
            //
            thirdTransferHrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(thirdTransferHrsComboBox, "thirdTransferHrsComboBox");
            thirdTransferHrsComboBox.FormattingEnabled = true;
            thirdTransferHrsComboBox.Items.AddRange(new object[]
            {
                resources.GetString("thirdTransferHrsComboBox.Items"),
                resources.GetString("thirdTransferHrsComboBox.Items1"),
                resources.GetString("thirdTransferHrsComboBox.Items2"),
                resources.GetString("thirdTransferHrsComboBox.Items3"),
                resources.GetString("thirdTransferHrsComboBox.Items4"),
                resources.GetString("thirdTransferHrsComboBox.Items5"),
                resources.GetString("thirdTransferHrsComboBox.Items6"),
                resources.GetString("thirdTransferHrsComboBox.Items7"),
                resources.GetString("thirdTransferHrsComboBox.Items8"),
                resources.GetString("thirdTransferHrsComboBox.Items9"),
                resources.GetString("thirdTransferHrsComboBox.Items10"),
                resources.GetString("thirdTransferHrsComboBox.Items11"),
                resources.GetString("thirdTransferHrsComboBox.Items12"),
                resources.GetString("thirdTransferHrsComboBox.Items13"),
                resources.GetString("thirdTransferHrsComboBox.Items14"),
                resources.GetString("thirdTransferHrsComboBox.Items15"),
                resources.GetString("thirdTransferHrsComboBox.Items16"),
                resources.GetString("thirdTransferHrsComboBox.Items17"),
                resources.GetString("thirdTransferHrsComboBox.Items18"),
                resources.GetString("thirdTransferHrsComboBox.Items19"),
                resources.GetString("thirdTransferHrsComboBox.Items20"),
                resources.GetString("thirdTransferHrsComboBox.Items21"),
                resources.GetString("thirdTransferHrsComboBox.Items22"),
                resources.GetString("thirdTransferHrsComboBox.Items23"),
                resources.GetString("thirdTransferHrsComboBox.Items24")
            });
            thirdTransferHrsComboBox.Name = "thirdTransferHrsComboBox";
            thirdTransferHrsComboBox.SelectedIndexChanged += cbThirdTransferHrs_SelectedIndexChanged;
            //
            // labelFirstTransferTime
            //
            resources.ApplyResources(labelFirstTransferTime, "labelFirstTransferTime");
            labelFirstTransferTime.Name = "labelFirstTransferTime";
            //
            // lblFirstColon
            //
            resources.ApplyResources(lblFirstColon, "lblFirstColon");
            lblFirstColon.Name = "lblFirstColon";
            //
            // secondTransferMinsTextBox
            //
            resources.ApplyResources(secondTransferMinsTextBox, "secondTransferMinsTextBox");
            secondTransferMinsTextBox.Name = "secondTransferMinsTextBox";
            //
            // secondTransferHrsComboBox
            //
            secondTransferHrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(secondTransferHrsComboBox, "secondTransferHrsComboBox");
            secondTransferHrsComboBox.FormattingEnabled = true;
            secondTransferHrsComboBox.Items.AddRange(new object[]
            {
                resources.GetString("secondTransferHrsComboBox.Items"),
                resources.GetString("secondTransferHrsComboBox.Items1"),
                resources.GetString("secondTransferHrsComboBox.Items2"),
                resources.GetString("secondTransferHrsComboBox.Items3"),
                resources.GetString("secondTransferHrsComboBox.Items4"),
                resources.GetString("secondTransferHrsComboBox.Items5"),
                resources.GetString("secondTransferHrsComboBox.Items6"),
                resources.GetString("secondTransferHrsComboBox.Items7"),
                resources.GetString("secondTransferHrsComboBox.Items8"),
                resources.GetString("secondTransferHrsComboBox.Items9"),
                resources.GetString("secondTransferHrsComboBox.Items10"),
                resources.GetString("secondTransferHrsComboBox.Items11"),
                resources.GetString("secondTransferHrsComboBox.Items12"),
                resources.GetString("secondTransferHrsComboBox.Items13"),
                resources.GetString("secondTransferHrsComboBox.Items14"),
                resources.GetString("secondTransferHrsComboBox.Items15"),
                resources.GetString("secondTransferHrsComboBox.Items16"),
                resources.GetString("secondTransferHrsComboBox.Items17"),
                resources.GetString("secondTransferHrsComboBox.Items18"),
                resources.GetString("secondTransferHrsComboBox.Items19"),
                resources.GetString("secondTransferHrsComboBox.Items20"),
                resources.GetString("secondTransferHrsComboBox.Items21"),
                resources.GetString("secondTransferHrsComboBox.Items22"),
                resources.GetString("secondTransferHrsComboBox.Items23"),
                resources.GetString("secondTransferHrsComboBox.Items24")
            });
            secondTransferHrsComboBox.Name = "secondTransferHrsComboBox";
            secondTransferHrsComboBox.SelectedIndexChanged += cbSecondTransferHrs_SelectedIndexChanged;
            //
            // labelThirdTransferTime
            //
            resources.ApplyResources(labelThirdTransferTime, "labelThirdTransferTime");
            labelThirdTransferTime.Name = "labelThirdTransferTime";
            //
            // label5
            //
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            //
            // firstTransferMinsTextBox
            //
            resources.ApplyResources(firstTransferMinsTextBox, "firstTransferMinsTextBox");
            firstTransferMinsTextBox.Name = "firstTransferMinsTextBox";
            //
            // firstTransferHrsComboBox
            //
            firstTransferHrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            firstTransferHrsComboBox.FormattingEnabled = true;
            firstTransferHrsComboBox.Items.AddRange(new object[]
            {
                resources.GetString("firstTransferHrsComboBox.Items"),
                resources.GetString("firstTransferHrsComboBox.Items1"),
                resources.GetString("firstTransferHrsComboBox.Items2"),
                resources.GetString("firstTransferHrsComboBox.Items3"),
                resources.GetString("firstTransferHrsComboBox.Items4"),
                resources.GetString("firstTransferHrsComboBox.Items5"),
                resources.GetString("firstTransferHrsComboBox.Items6"),
                resources.GetString("firstTransferHrsComboBox.Items7"),
                resources.GetString("firstTransferHrsComboBox.Items8"),
                resources.GetString("firstTransferHrsComboBox.Items9"),
                resources.GetString("firstTransferHrsComboBox.Items10"),
                resources.GetString("firstTransferHrsComboBox.Items11"),
                resources.GetString("firstTransferHrsComboBox.Items12"),
                resources.GetString("firstTransferHrsComboBox.Items13"),
                resources.GetString("firstTransferHrsComboBox.Items14"),
                resources.GetString("firstTransferHrsComboBox.Items15"),
                resources.GetString("firstTransferHrsComboBox.Items16"),
                resources.GetString("firstTransferHrsComboBox.Items17"),
                resources.GetString("firstTransferHrsComboBox.Items18"),
                resources.GetString("firstTransferHrsComboBox.Items19"),
                resources.GetString("firstTransferHrsComboBox.Items20"),
                resources.GetString("firstTransferHrsComboBox.Items21"),
                resources.GetString("firstTransferHrsComboBox.Items22"),
                resources.GetString("firstTransferHrsComboBox.Items23")
            });
            resources.ApplyResources(firstTransferHrsComboBox, "firstTransferHrsComboBox");
            firstTransferHrsComboBox.Name = "firstTransferHrsComboBox";
            firstTransferHrsComboBox.SelectedIndexChanged += cbFirstTransferHrs_SelectedIndexChanged;
            //
            // labelSecondTransferTime
            //
            resources.ApplyResources(labelSecondTransferTime, "labelSecondTransferTime");
            labelSecondTransferTime.Name = "labelSecondTransferTime";
            //
            // label4
            //
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            //
            // label3
            //
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            //
            // labelFourthTransferTime
            //
            resources.ApplyResources(labelFourthTransferTime, "labelFourthTransferTime");
            labelFourthTransferTime.Name = "labelFourthTransferTime";
            //
            // hourlyGroupBox
            //
            hourlyGroupBox.Controls.Add(endingAtMinsTextBox);
            hourlyGroupBox.Controls.Add(startingAtMinsTextBox);
            hourlyGroupBox.Controls.Add(lblEndingAtColon);
            hourlyGroupBox.Controls.Add(lblStartingAtColon);
            hourlyGroupBox.Controls.Add(endingAtHrsComboBox);
            hourlyGroupBox.Controls.Add(startingAtHrsComboBox);
            hourlyGroupBox.Controls.Add(labelStartingAt);
            hourlyGroupBox.Controls.Add(labelEndingAt);
            resources.ApplyResources(hourlyGroupBox, "hourlyGroupBox");
            hourlyGroupBox.Name = "hourlyGroupBox";
            hourlyGroupBox.TabStop = false;
            //
            // endingAtMinsTextBox
            //
            resources.ApplyResources(endingAtMinsTextBox, "endingAtMinsTextBox");
            endingAtMinsTextBox.Name = "endingAtMinsTextBox";
            //
            // startingAtMinsTextBox
            //
            resources.ApplyResources(startingAtMinsTextBox, "startingAtMinsTextBox");
            startingAtMinsTextBox.Name = "startingAtMinsTextBox";
            //
            // lblEndingAtColon
            //
            resources.ApplyResources(lblEndingAtColon, "lblEndingAtColon");
            lblEndingAtColon.Name = "lblEndingAtColon";
            //
            // lblStartingAtColon
            //
            resources.ApplyResources(lblStartingAtColon, "lblStartingAtColon");
            lblStartingAtColon.Name = "lblStartingAtColon";
            //
            // endingAtHrsComboBox
            //
            endingAtHrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            endingAtHrsComboBox.FormattingEnabled = true;
            endingAtHrsComboBox.Items.AddRange(new object[]
            {
                resources.GetString("endingAtHrsComboBox.Items"), resources.GetString("endingAtHrsComboBox.Items1"),
                resources.GetString("endingAtHrsComboBox.Items2"), resources.GetString("endingAtHrsComboBox.Items3"),
                resources.GetString("endingAtHrsComboBox.Items4"), resources.GetString("endingAtHrsComboBox.Items5"),
                resources.GetString("endingAtHrsComboBox.Items6"), resources.GetString("endingAtHrsComboBox.Items7"),
                resources.GetString("endingAtHrsComboBox.Items8"), resources.GetString("endingAtHrsComboBox.Items9"),
                resources.GetString("endingAtHrsComboBox.Items10"), resources.GetString("endingAtHrsComboBox.Items11"),
                resources.GetString("endingAtHrsComboBox.Items12"), resources.GetString("endingAtHrsComboBox.Items13"),
                resources.GetString("endingAtHrsComboBox.Items14"), resources.GetString("endingAtHrsComboBox.Items15"),
                resources.GetString("endingAtHrsComboBox.Items16"), resources.GetString("endingAtHrsComboBox.Items17"),
                resources.GetString("endingAtHrsComboBox.Items18"), resources.GetString("endingAtHrsComboBox.Items19"),
                resources.GetString("endingAtHrsComboBox.Items20"), resources.GetString("endingAtHrsComboBox.Items21"),
                resources.GetString("endingAtHrsComboBox.Items22"), resources.GetString("endingAtHrsComboBox.Items23")
            });
            resources.ApplyResources(endingAtHrsComboBox, "endingAtHrsComboBox");
            endingAtHrsComboBox.Name = "endingAtHrsComboBox";
            endingAtHrsComboBox.SelectedIndexChanged += cbEndingAtHrs_SelectedIndexChanged;
            //
            // startingAtHrsComboBox
            //
            startingAtHrsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            startingAtHrsComboBox.FormattingEnabled = true;
            startingAtHrsComboBox.Items.AddRange(new object[]
            {
                resources.GetString("startingAtHrsComboBox.Items"), resources.GetString("startingAtHrsComboBox.Items1"),
                resources.GetString("startingAtHrsComboBox.Items2"), resources.GetString("startingAtHrsComboBox.Items3"),
                resources.GetString("startingAtHrsComboBox.Items4"), resources.GetString("startingAtHrsComboBox.Items5"),
                resources.GetString("startingAtHrsComboBox.Items6"), resources.GetString("startingAtHrsComboBox.Items7"),
                resources.GetString("startingAtHrsComboBox.Items8"), resources.GetString("startingAtHrsComboBox.Items9"),
                resources.GetString("startingAtHrsComboBox.Items10"),
                resources.GetString("startingAtHrsComboBox.Items11"),
                resources.GetString("startingAtHrsComboBox.Items12"),
                resources.GetString("startingAtHrsComboBox.Items13"),
                resources.GetString("startingAtHrsComboBox.Items14"),
                resources.GetString("startingAtHrsComboBox.Items15"),
                resources.GetString("startingAtHrsComboBox.Items16"),
                resources.GetString("startingAtHrsComboBox.Items17"),
                resources.GetString("startingAtHrsComboBox.Items18"),
                resources.GetString("startingAtHrsComboBox.Items19"),
                resources.GetString("startingAtHrsComboBox.Items20"),
                resources.GetString("startingAtHrsComboBox.Items21"),
                resources.GetString("startingAtHrsComboBox.Items22"), resources.GetString("startingAtHrsComboBox.Items23")
            });
            resources.ApplyResources(startingAtHrsComboBox, "startingAtHrsComboBox");
            startingAtHrsComboBox.Name = "startingAtHrsComboBox";
            startingAtHrsComboBox.SelectedIndexChanged += cbStartingAtHrs_SelectedIndexChanged;
            //
            // labelStartingAt
            //
            resources.ApplyResources(labelStartingAt, "labelStartingAt");
            labelStartingAt.Name = "labelStartingAt";
            //
            // labelEndingAt
            //
            resources.ApplyResources(labelEndingAt, "labelEndingAt");
            labelEndingAt.Name = "labelEndingAt";
            //
            // onProgramStartCheckBox
            //
            resources.ApplyResources(onProgramStartCheckBox, "onProgramStartCheckBox");
            onProgramStartCheckBox.Name = "onProgramStartCheckBox";
            onProgramStartCheckBox.TabStop = false;
            onProgramStartCheckBox.UseVisualStyleBackColor = true;
            //
            // hourlyRadioButton
            //
            resources.ApplyResources(hourlyRadioButton, "hourlyRadioButton");
            hourlyRadioButton.Name = "hourlyRadioButton";
            hourlyRadioButton.UseVisualStyleBackColor = true;
            hourlyRadioButton.CheckedChanged += hourlyRadioButton_CheckedChanged;
            //
            // atFixedTimeRadioButton
            //
            resources.ApplyResources(atFixedTimeRadioButton, "atFixedTimeRadioButton");
            atFixedTimeRadioButton.Checked = true;
            atFixedTimeRadioButton.Name = "atFixedTimeRadioButton";
            atFixedTimeRadioButton.TabStop = true;
            atFixedTimeRadioButton.UseVisualStyleBackColor = true;
            atFixedTimeRadioButton.CheckedChanged += atFixedTimeRadioButton_CheckedChanged;
            //
            // closeButton
            //
            resources.ApplyResources(closeButton, "closeButton");
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Name = "closeButton";
            closeButton.UseVisualStyleBackColor = true;
            //
            // saveButton
            //
            resources.ApplyResources(saveButton, "saveButton");
            saveButton.Name = "saveButton";
            saveButton.UseVisualStyleBackColor = true;
            saveButton.Click += btnSave_Click;
            //
            // ofdSelectDb
            //
            resources.ApplyResources(ofdSelectDb, "ofdSelectDb");
            //
            // panel2
            //
            panel2.Controls.Add(dataGridView1);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            //
            // dataGridView1
            //
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridView1.AllowUserToOrderColumns = true;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(((int) (((byte) (224)))), ((int) (((byte) (224)))),
                ((int) (((byte) (224)))));
            dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.ContextMenuStrip = contextMenuStrip1;
            resources.ApplyResources(dataGridView1, "dataGridView1");
            dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersVisible = false;
            dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dataGridView1.MouseDown += dataGridView1_MouseDown;
            dataGridView1.MouseDoubleClick += dataGridView1_MouseDoubleClick;
            //
            // contextMenuStrip1
            //
            contextMenuStrip1.Items.AddRange(new ToolStripItem[]
            {viewToolStripMenuItem, addToolStripMenuItem, modifyToolStripMenuItem, deleteToolStripMenuItem, refreshToolStripMenuItem});
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            contextMenuStrip1.ItemClicked +=
                contextMenuStrip1_ItemClicked;
            contextMenuStrip1.Opening += contextMenuStrip1_Opening;
            //
            // viewToolStripMenuItem
            //
            viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(viewToolStripMenuItem, "viewToolStripMenuItem");
            //
            // addToolStripMenuItem
            //
            addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(addToolStripMenuItem, "addToolStripMenuItem");
            //
            // modifyToolStripMenuItem
            //
            modifyToolStripMenuItem.Name = "modifyToolStripMenuItem";
            resources.ApplyResources(modifyToolStripMenuItem, "modifyToolStripMenuItem");
            //
            // deleteToolStripMenuItem
            //
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(deleteToolStripMenuItem, "deleteToolStripMenuItem");
            deleteToolStripMenuItem.Click += deleteToolStripMenuItem_Click;
            //
            // refreshToolStripMenuItem
            //
            refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            resources.ApplyResources(refreshToolStripMenuItem, "refreshToolStripMenuItem");
            //
            // AddSchedule
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeButton;
            Controls.Add(panel2);
            Controls.Add(panel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddSchedule";
            ShowInTaskbar = false;
            Load += AddSchedule_Load;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBoxArchiveConfiguration.ResumeLayout(false);
            groupBoxArchiveConfiguration.PerformLayout();
            groupBoxArchiveFileEnables.ResumeLayout(false);
            groupBoxArchiveFileEnables.PerformLayout();
            groupBoxSchedule.ResumeLayout(false);
            groupBoxSchedule.PerformLayout();
            groupBoxScheduleOn.ResumeLayout(false);
            groupBoxScheduleOn.PerformLayout();
            groupBoxScheduleAt.ResumeLayout(false);
            groupBoxScheduleAt.PerformLayout();
            atFixedTimeGroupBox.ResumeLayout(false);
            atFixedTimeGroupBox.PerformLayout();
            hourlyGroupBox.ResumeLayout(false);
            hourlyGroupBox.PerformLayout();
            panel2.ResumeLayout(false);
            ((ISupportInitialize) (dataGridView1)).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        #region Controls

        /// <summary>
        /// Controls created by InitializeComponent. Their names matter beyond layout:
        /// FillScheduleDayRow matches the day boxes by Name, and ClearCheckBoxes expects
        /// groupBoxScheduleOn to hold only check boxes.
        /// </summary>
        private Panel panel1;
        private OpenFileDialog ofdSelectDb;
        private Panel panel2;
        private Label labelTargetDirectory;
        private GroupBox groupBoxSchedule;
        private TextBox portTextBox;
        private TextBox scheduleNameTextBox;
        private Label labelScheduleName;
        private TextBox passwordTextBox;
        private TextBox userNameTextBox;
        private Label labelIpAddress;
        private Label labelPassword;
        private Label labelUserName;
        private TextBox ipAddressTextBox;
        private GroupBox groupBoxScheduleAt;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lblFirstColon;
        private Label labelFirstTransferTime;
        private Label labelFourthTransferTime;
        private Label labelSecondTransferTime;
        private Label labelThirdTransferTime;
        private Button closeButton;
        private Button saveButton;
        private DataGridView dataGridView1;
        private GroupBox groupBoxArchiveConfiguration;
        private TextBox instrumentTypeTextBox;
        private TextBox instrumentTagTextBox;
        private Label labelGroup;
        /// <summary>
        /// Its SelectedIndex is used directly as the _groupDetails index in
        /// cbGroup_SelectedIndexChanged.
        /// </summary>
        private ComboBox processGroupComboBox;
        private TextBox wrapTextBox;
        private TextBox archiveFileFormatTextBox;
        private GroupBox groupBoxArchiveFileEnables;
        private CheckBox auditLogFileEnableCheckBox;
        private CheckBox totalizerLogEnableCheckBox;
        private CheckBox alarmEventLogEnableCheckBox;
        private CheckBox channelDataFileEnableCheckBox;
        private Label labelInstrumentType;
        private Label labelArchiveFileFormat;
        private Button connectButton;
        private Label labelInstrumentTag;
        private Label labelWrap;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem modifyToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private Label labelPort;
        private GroupBox hourlyGroupBox;
        private Label lblEndingAtColon;
        private Label lblStartingAtColon;
        private Label labelStartingAt;
        private Label labelEndingAt;
        private GroupBox atFixedTimeGroupBox;
        private CheckBox sundayCheckBox;
        private CheckBox saturdayCheckBox;
        private CheckBox fridayCheckBox;
        private CheckBox thursdayCheckBox;
        private CheckBox wednesdayCheckBox;
        private CheckBox mondayCheckBox;
        private CheckBox tuesdayCheckBox;
        /// <summary>
        /// The first hour list has 24 entries and no Off entry, so -1 means unset; the second to
        /// fourth lists have 25, and their index 0 is treated as Off.
        /// </summary>
        private ComboBox firstTransferHrsComboBox;
        private TextBox fourthTransferMinsTextBox;
        private TextBox thirdTransferMinsTextBox;
        private TextBox secondTransferMinsTextBox;
        private TextBox firstTransferMinsTextBox;
        private ComboBox fourthTransferHrsComboBox;
        private ComboBox thirdTransferHrsComboBox;
        private ComboBox secondTransferHrsComboBox;
        private CheckBox onProgramStartCheckBox;
        private TextBox endingAtMinsTextBox;
        private TextBox startingAtMinsTextBox;
        private ComboBox endingAtHrsComboBox;
        private ComboBox startingAtHrsComboBox;
        private GroupBox groupBoxScheduleOn;
        private RadioButton hourlyRadioButton;
        private RadioButton atFixedTimeRadioButton;
        private TextBox targetDbTextBox;
        /// <summary>
        /// Lists one label per group read from the cfg file; LoadControls, ClearFields and
        /// SetDefaultValues empty it.
        /// </summary>
        private ListBox listBoxGroups;
        #endregion
    }
}
