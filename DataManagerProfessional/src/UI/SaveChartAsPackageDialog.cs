/*
 * Builds a chart package file from the current chart: the user picks the whole chart or a date
 * range, and chooses which logs and signatures to include. Load runs the protection check through
 * _kc and seeds the date pickers from the chart range, shifting any end point that falls inside a
 * daylight-saving interval by one hour. buttonSave_Click asks for a .pkg path and runs SavePackage
 * on a worker thread, and Cancel can abort that thread. SavePackage gathers the channel data
 * table, the audit, alarm and totalizer logs, and the chart signatures. It turns each table into
 * star-separated text lines and writes everything with Utility.SerializeBinary. The log files are
 * found on disk by GetLogFileCollection and matched to the chart's traces by instrument serial
 * number and tag.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using DataManagerProfessional.Classes;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;
using System.Windows.Forms;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using Label = System.Windows.Forms.Label;


namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Holds the chart state passed in by its creator, the controls built in InitializeComponent,
    /// and the thread and result flag shared between buttonSave_Click, SavePackage and
    /// buttonClose_Click.
    /// </summary>
    public class SaveChartAsPackageDialog : Form
    {
        public ArrayList FileList;
        /// <summary>
        /// Output buffer of DataTableToCsv, which puts a new list here on each call. SavePackage
        /// moves each result into the package and then sets the field to null, so its content only
        /// means something between a DataTableToCsv call and that handoff.
        /// </summary>
        System.Collections.ArrayList _csvLines = new ArrayList();
        /// <summary>
        /// Worker running SavePackage. It is set to null as soon as buttonSave_Click stops waiting,
        /// which is how buttonClose_Click tells a running save from an idle dialog.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// SavePackage sets this false at its start and true only when SerializeBinary reports
        /// success. buttonSave_Click reads it after the worker ends to decide between closing the
        /// dialog and re-enabling Save.
        /// </summary>
        private bool _isPackageSaved;

        //added for security
        private readonly Ekc.InstantKeyCheck _kc;

        /// <summary>
        /// Chart state supplied through the constructor. SavePackage passes several of these by ref
        /// into TabularChannelData, so those calls may replace the values held here.
        /// </summary>
        private HiDataChartFlags _hiDataChartFlags;
        private ChartTraceInfo _chartTraceInfo;
        private ChartDetailsInfo _chartDetailsInfo;
        private SerializableObjects _serializableObjects;
        private readonly BatchDetail _batchDetail;
        private readonly string _chartTitle;
        private readonly HiDataChartHelper _hiDataChartHelper = new HiDataChartHelper();
        /// <summary>
        /// Kept writable because GetCurrentChartData takes it by ref; _max is only read, in Load.
        /// </summary>
        private double _min;
        private readonly double _max;

        private bool isSingleRVGFIle = false;
        /// <summary>
        /// Range the save works with. SavePackage copies the pickers into these, the data calls may
        /// change them through ref, and the audit, alarm and totalizer row filters then use
        /// whatever they hold at that point.
        /// </summary>
        private DateTime _startDate = DateTime.Now;
        private DateTime _endDate = DateTime.Now;

        private IContainer components;
        private RadioButton radioButtonAll;
        private ProgressBar progressBar1;
        private Button buttonClose;
        private Button buttonSave;
        private RadioButton radioButtonSpecifyDateRange;
        private GroupBox groupBoxDataRange;
        private Label labelTo;
        private Label labelFrom;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private GroupBox groupBox1;
        private CheckBox checkBoxTotalizerLog;
        private CheckBox checkBoxAlarmLog;
        private CheckBox checkBoxAuditLog;
        private CheckBox checkBoxChartSignatures;
        private FolderBrowserDialog folderBrowserDialog1;
        private SaveFileDialog saveFileDialog1;

        /// <summary>
        /// Taking the arguments by ref does not link the dialog to the caller's variables. Each
        /// field receives the argument's value at construction, so later reassignment of a field
        /// such as _min stays inside the dialog. InitializeComponent runs last, after every field
        /// it could indirectly need has been set.
        /// </summary>
        public SaveChartAsPackageDialog(ref HiDataChartFlags hiDataChartFlags, ref ChartTraceInfo chartTraceInfo, ref ChartDetailsInfo chartDetailsInfo, ref SerializableObjects serializableObjects, ref BatchDetail batchDetail, string chartTitle, ref double min, ref double max)
        {
            // Configures the protection checker with fixed identifiers, the executable path and a
            // .sif file in the startup folder; SaveChartAsPackageDialog_Load calls
            // InstantProtection on it before anything else.
            _kc = new Ekc.InstantKeyCheck();
            _kc.KeyID = 1204578694u;
            _kc.ProgramID = 0;
            _kc.ModuleID = 7;
            _kc.AppPath = Application.ExecutablePath;
            _kc.SystemImageFile = Application.StartupPath + "\\Prg0.sif";

            _hiDataChartFlags = hiDataChartFlags;
            _chartTraceInfo = chartTraceInfo;
            _chartDetailsInfo = chartDetailsInfo;
            _serializableObjects = serializableObjects;
            _batchDetail = batchDetail;
            _chartTitle = chartTitle;
            _min = min;
            _max = max;
            InitializeComponent();
        }

        /// <summary>
        /// Runs the whole save: it picks a file name, starts SavePackage on a worker thread, waits
        /// by pumping messages, then closes on success or restores the controls for another try.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The flag is raised for the duration of the save and lowered again below, whether the
            // user saved, cancelled the file dialog or aborted.
            _hiDataChartFlags.isSaveChartAsPackage = true;

            string fileName = _chartTitle;
            fileName = fileName.Replace(":", string.Empty);
            fileName = fileName.Replace("/", "_");
            saveFileDialog1.Filter = "Package File (*.pkg)|*.pkg";
            saveFileDialog1.FileName = fileName;
            // If the file dialog is cancelled, no thread starts, and the flag check further down
            // re-enables Save because _isPackageSaved is still false (it is false initially, and a
            // successful save closes the dialog).
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                progressBar1.Visible = true;
                buttonSave.Enabled = false;
                var path = saveFileDialog1.FileName;

                // Daylight-saving regions are recalculated into _serializableObjects before the
                // worker starts, except for a chart that came from an opened package.
                if (!_hiDataChartFlags.isOpenPackage)
                {
                    Utility.CalculateDayLightSavingRegions(ref _serializableObjects);
                }

                // The save runs on a worker thread. This loop keeps pumping window messages until
                // the thread has finished, so the marquee bar animates and Cancel can
                // still be clicked.
                _thread = new Thread(SavePackage);
                _thread.Start(path);                
                while (_thread.IsAlive)
                {
                    Application.DoEvents();
                }
            }
            // Cleared so that buttonClose_Click, from now on, closes the dialog instead of trying
            // to abort a thread.
            _thread = null;

            _hiDataChartFlags.isSaveChartAsPackage = false;

            // A failed, aborted or empty save leaves the dialog open with Save enabled and the
            // progress bar hidden again.
            if (!_isPackageSaved)
            {
                buttonSave.Enabled = true;
                progressBar1.Visible = false;
                return;
            }
            Close();
        }

        /// <summary>
        /// Runs on the worker thread with the chosen path as its argument. It reads the selected
        /// data, converts each part to text lines, fills a ChartPackage and serializes it. Any
        /// early return leaves _isPackageSaved false.
        /// </summary>
        private void SavePackage(object fileName)
        {
            // A new thread does not take over the culture set on another thread, so the worker is
            // given GlobalData.globalCultureInfo explicitly when one is set.
            if (GlobalData.globalCultureInfo != null)
            {
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            }

            _isPackageSaved = false;
            var tabularChannelData = new TabularChannelData();
            DataTable dataTable = new DataTable();
            // Both branches start from the picker values. "Chart data" asks GetCurrentChartData,
            // which may adjust the dates and _min through ref. "Specify date range" asks for
            // exactly that range at the chart's slowest sample rate. If neither radio button is
            // checked, dataTable stays empty and the no-data message below is shown.
            if (radioButtonAll.Checked)
            {
                _startDate = dateTimePicker1.Value;
                _endDate = dateTimePicker2.Value;
                dataTable = tabularChannelData.GetCurrentChartData(ref _hiDataChartFlags, ref _chartTraceInfo, ref _serializableObjects, ref _chartDetailsInfo, ref _startDate, ref _endDate, ref _min);
            }
            else if (radioButtonSpecifyDateRange.Checked)
            {
                _startDate = dateTimePicker1.Value;
                _endDate = dateTimePicker2.Value;
                dataTable = tabularChannelData.GetDataForSpecificDateRangeAndTabularDataAll(ref _hiDataChartFlags, ref _chartTraceInfo, ref _serializableObjects, ref _startDate, ref _endDate, _chartDetailsInfo.slowestSampleRate);
            }

            // TabularChannelData reports running out of memory through this flag instead of
            // throwing, so the size-limit message is shown and nothing is written.
            if (tabularChannelData.IsOutOfMemoryException)
            {
                string messageText = LanguageStringManager.GetNlsString("save_package_limit_exceed");
                string caption = LanguageStringManager.GetNlsString("save_chart_package");
                MessageBox.Show(messageText, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // An empty result is reported to the user and nothing is written.
            if (dataTable.Rows.Count <= 0)
            {
                string messageText = LanguageStringManager.GetNlsString("no_valid_data_available_for_chart_package");
                string caption = LanguageStringManager.GetNlsString("save_chart_package");
                MessageBox.Show(messageText, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ArrayList fileHeaderCollection = tabularChannelData.FileHeaderCollection;
            ArrayList channelHeaderCollection = tabularChannelData.ChannelHeaderCollection;
            var chartPackage = new ChartPackage { serializableObjects = _serializableObjects };
            // For a batch chart, the package also carries the batch details, and the data rows are
            // trimmed to the chart's own start and end via the DateTime1 column. The DateTime
            // values are placed in the filter text using their default ToString.
            if (_hiDataChartFlags.isFromBatch)
            {
                chartPackage.serializableObjects.batchDetail = _batchDetail;

                var dataView = dataTable.DefaultView;
                DateTime chartStartDateTime = XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate);
                DateTime chartEndDateTime = XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);
                if (dataTable.Rows != null && dataTable.Rows.Count > 0)
                {
                    dataView.RowFilter = "DateTime1 >= '" + chartStartDateTime + "' and DateTime1 <='" + chartEndDateTime + "'";
                }
                dataTable = dataView.ToTable();
            }

            // DataTableToCsv leaves its output in _csvLines, which is taken into the package right
            // after and then cleared.
            DataTableToCsv(dataTable);

            chartPackage.serializableObjects.fileHeaderCollection = fileHeaderCollection;
            chartPackage.serializableObjects.channelHeaderCollection = channelHeaderCollection;
            chartPackage.csvLines = _csvLines;
            _csvLines = null;

            // Each optional log follows the same order: build the table, restrict it to
            // _startDate.._endDate (inclusive) when it has rows, convert it, take _csvLines and
            // clear it. An unchecked log leaves its package field null.
            if (checkBoxAuditLog.Checked)
            {
                var auditLog = GetAuditLog();
                var dataView = auditLog.DefaultView;
                if (auditLog.Rows != null && auditLog.Rows.Count > 0)
                {
                    dataView.RowFilter = "DateTime1 >= '" + _startDate + "' and DateTime1 <='" + _endDate + "'";
                }
                auditLog = dataView.ToTable();
                DataTableToCsv(auditLog);
                chartPackage.auditLogData = _csvLines;
                _csvLines = null;
            }
            else
            {
                chartPackage.auditLogData = null;
            }

            if (checkBoxAlarmLog.Checked)
            {
                var alarmLog = GetAlarmLog();
                var dataView = alarmLog.DefaultView;
                if (alarmLog.Rows != null && alarmLog.Rows.Count > 0)
                {
                    dataView.RowFilter = "DateTime1 >= '" + _startDate + "' and DateTime1 <='" + _endDate + "'";
                }
                alarmLog = dataView.ToTable();
                DataTableToCsv(alarmLog);
                chartPackage.alarmLogData = _csvLines;
                _csvLines = null;
            }
            else
            {
                chartPackage.alarmLogData = null;
            }

            if (checkBoxTotalizerLog.Checked)
            {
                var totalizerLog = GetTotalizerLog();
                var dataView = totalizerLog.DefaultView;
                if (totalizerLog.Rows != null && totalizerLog.Rows.Count > 0)
                {
                    dataView.RowFilter = "DateTime1 >= '" + _startDate + "' and DateTime1 <='" + _endDate + "'";
                }
                totalizerLog = dataView.ToTable();
                DataTableToCsv(totalizerLog);
                chartPackage.totalizerLogData = _csvLines;
                _csvLines = null;
            }
            else
            {
                chartPackage.totalizerLogData = null;
            }

            // Signatures are not filtered by date; they are limited only to the chart's traces in
            // FilterChartSignatures.
            chartPackage.chartSignatures = checkBoxChartSignatures.Checked ? SignatureTableToCsv(GetChartSignatures()) : null;
            chartPackage.slowestSampleRate = _chartDetailsInfo.slowestSampleRate;
            chartPackage.version = AboutBox.AssemblyVersion;
            chartPackage.isCheckSumValid = _hiDataChartFlags.isCheckSumValid;

            // _isPackageSaved becomes true only here, and only if SerializeBinary returns true.
            if (Utility.SerializeBinary((string)fileName, chartPackage))
            {
                _isPackageSaved = true;
            }

            //save memory
            chartPackage.alarmLogData = null;
            chartPackage.auditLogData = null;
            chartPackage.chartSignatures = null;
            chartPackage.totalizerLogData = null;
            chartPackage.serializableObjects.dataTable = null;
        }

        /// <summary>
        /// Converts the signature table to star-separated lines: first the column names, then one
        /// line per row. Columns 2 and 4 must hold DateTime values and are written as "dd/MM/yy
        /// HH:mm:ss.f". Columns 0, 1 and 3 use ToString, and any columns from 5 on are appended as
        /// they are. A table with fewer than five columns but any rows cannot be converted, while a
        /// table with no columns gives a single empty header line.
        /// </summary>
        private static ArrayList SignatureTableToCsv(DataTable dataTable)
        {
            var csvLines = new ArrayList();
            var builder = new StringBuilder();
            var seperator = string.Empty;
            foreach (DataColumn myDataColumn in dataTable.Columns)
            {
                builder.Append(seperator).Append(myDataColumn.ColumnName);
                seperator = "*";
            }
            csvLines.Add(builder.ToString());

            foreach (DataRow myDataRow in dataTable.Rows)
            {
                seperator = string.Empty;
                builder = new StringBuilder();
                DataColumn myDataColumn = dataTable.Columns[0];
                string myDataString = myDataRow[myDataColumn.ColumnName].ToString();
                builder.Append(seperator).Append(myDataString);
                seperator = "*";

                myDataColumn = dataTable.Columns[1];
                myDataString = myDataRow[myDataColumn.ColumnName].ToString();
                builder.Append(seperator).Append(myDataString);

                myDataColumn = dataTable.Columns[2];
                var myDateTime = (DateTime)myDataRow[myDataColumn.ColumnName];
                // The ".f" keeps one digit of fractional seconds, so 14:05:09 plus 370 ms prints
                // as 14:05:09.3. "/" in a custom format is replaced by the current culture's date
                // separator.
                myDataString = myDateTime.ToString("dd/MM/yy HH:mm:ss.f");
                builder.Append(seperator).Append(myDataString);

                myDataColumn = dataTable.Columns[3];
                myDataString = myDataRow[myDataColumn.ColumnName].ToString();
                builder.Append(seperator).Append(myDataString);

                myDataColumn = dataTable.Columns[4];
                myDateTime = (DateTime)myDataRow[myDataColumn.ColumnName];
                myDataString = myDateTime.ToString("dd/MM/yy HH:mm:ss.f");
                builder.Append(seperator).Append(myDataString);

                for (int i = 5; i < dataTable.Columns.Count; i++)
                {
                    myDataColumn = dataTable.Columns[i];
                    builder.Append(seperator).Append(myDataRow[myDataColumn.ColumnName]);
                }

                csvLines.Add(builder.ToString());
            }

            return csvLines;
        }

        /// <summary>
        /// Converts a table whose first column holds DateTime values into star-separated lines (a
        /// header of column names, then one line per row) and stores them in _csvLines instead of
        /// returning them. For example, columns DateTime1, A, B give the header "DateTime1*A*B".
        /// </summary>
        private void DataTableToCsv(DataTable dataTable)
        {
            StringBuilder sb = new StringBuilder();
            _csvLines = new ArrayList();
            string delimiter = string.Empty;
            // For a null table, _csvLines ends up as an empty list, so the caller still gets a
            // non-null result.
            if (dataTable != null)
            {
                foreach (DataColumn dataColumn in dataTable.Columns)
                {
                    sb.Append(delimiter).Append(dataColumn.ColumnName);
                    delimiter = "*";
                }
                _csvLines.Add(sb.ToString());

                foreach (DataRow dataRow in dataTable.Rows)
                {
                    delimiter = string.Empty;
                    sb = new StringBuilder();
                    DataColumn dataColumn = dataTable.Columns[0];
                    // The cast throws if column 0 of a row is not a DateTime, including DBNull;
                    // the other columns go through ToString, so DBNull becomes an empty field.
                    DateTime myDateTime = (DateTime)dataRow[dataColumn.ColumnName];
                    string myDataString = myDateTime.ToString("dd/MM/yy HH:mm:ss.f");
                    sb.Append(delimiter).Append(myDataString);
                    delimiter = "*";
                    string odc;
                    for (int i = 1; i < dataTable.Columns.Count; i++)
                    {
                        dataColumn = dataTable.Columns[i];
                        odc = dataRow[dataColumn.ColumnName].ToString();
                        sb.Append(delimiter).Append(odc);
                    }
                    _csvLines.Add(sb.ToString());
                }
            }   
        }

        #region FORM_LOAD

        /// <summary>
        /// Runs the protection check first; on failure the dialog cancels itself before any other
        /// setup. Otherwise it localizes the labels, sets the picker format and shows the chart's
        /// _min.._max range, with daylight-saving adjustment.
        /// </summary>
        private void SaveChartAsPackageDialog_Load(object sender, EventArgs e)
        {
            if (!_kc.InstantProtection(Handle))
            {
                if (_kc.ErrStr != "")
                {
                    MessageBox.Show(_kc.ErrStr, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Not Close: under Mono it validates the date pickers, still unset, whose refusal keeps the dialog open.
                DialogResult = DialogResult.Cancel;
                return;
            }

            SetLabels();

            // Replaces the designer's fixed picker format with the user's short date pattern plus
            // a 24-hour time.
            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                string shortDateformat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                string format = shortDateformat + " HH:mm:ss";

                dateTimePicker1.CustomFormat = format;
                dateTimePicker2.CustomFormat = format;
            }

            // DLSavingStartTimeArray and DLSavingEndTimeArray are parallel: index i of each bounds
            // one interval, and both ends count as inside. Only the first interval containing the
            // time adds one hour. For example, a start inside a summer interval moves from 10:00
            // to 11:00, while a start outside every interval is left as it is.
            DateTime startDateTime = XDate.XLDateToDateTime(_min);
            for (int i = 0; i < _serializableObjects.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlStart = (DateTime)_serializableObjects.DLSavingStartTimeArray[i];
                DateTime dlEnd = (DateTime)_serializableObjects.DLSavingEndTimeArray[i];
                if (startDateTime.Ticks >= dlStart.Ticks && startDateTime.Ticks <= dlEnd.Ticks)
                {
                    startDateTime = startDateTime.AddHours(1);
                    break;
                }
            }

            // Setting Value here does not raise Validating; those checks run only when a picker
            // loses focus.
            dateTimePicker1.Value = startDateTime;

            DateTime endDateTime = XDate.XLDateToDateTime(_max);

            for (int i = 0; i < _serializableObjects.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlStart = (DateTime)_serializableObjects.DLSavingStartTimeArray[i];
                DateTime dlEnd = (DateTime)_serializableObjects.DLSavingEndTimeArray[i];
                if (endDateTime.Ticks >= dlStart.Ticks && endDateTime.Ticks <= dlEnd.Ticks)
                {
                    endDateTime = endDateTime.AddHours(1);
                    break;
                }
            }

            dateTimePicker2.Value = endDateTime;

        }
        #endregion

        #region SET_CULTURE_STRING_LABELS
        /// <summary>
        /// Fills every visible caption from LanguageStringManager, replacing the designer's English
        /// texts.
        /// </summary>
        internal void SetLabels()
        {
            this.Text = LanguageStringManager.GetNlsString("save_chart_as_package");
            labelFrom.Text = LanguageStringManager.GetNlsString("from");
            labelTo.Text = LanguageStringManager.GetNlsString("to");
            buttonSave.Text = LanguageStringManager.GetNlsString("save");
            buttonClose.Text = LanguageStringManager.GetNlsString("cancel");
            groupBoxDataRange.Text = LanguageStringManager.GetNlsString("data_range");
            radioButtonAll.Text = LanguageStringManager.GetNlsString("chart_data");
            radioButtonSpecifyDateRange.Text = LanguageStringManager.GetNlsString("specify_date_range");
            groupBox1.Text = LanguageStringManager.GetNlsString("include_these");
            checkBoxAuditLog.Text = LanguageStringManager.GetNlsString("audit_log");
            checkBoxAlarmLog.Text = LanguageStringManager.GetNlsString("alarm_log");
            checkBoxTotalizerLog.Text = LanguageStringManager.GetNlsString("totalizer_log");
            checkBoxChartSignatures.Text = LanguageStringManager.GetNlsString("chart_signature");
        }
        #endregion

        #region GET_FILE_COLLECTION
        /// <summary>
        /// Returns the full paths of the log files of one type that belong to the traces in
        /// dataTableTraceList, with each path listed once. Column 6 of a trace row holds the data
        /// file path, and column 14 decides where the logs are looked for.
        /// </summary>
        private ArrayList GetLogFileCollection(LogType logType)
        {
            ArrayList logFileCollection = new ArrayList();

            // No traces gives an empty list, and every Get*Log method then returns an empty table
            // of its structure.
            if (_serializableObjects.dataTableTraceList.Rows.Count <= 0)
            {
                return logFileCollection;
            }

            // DataView.ToTable copies the rows in the default view's current order and filter, so
            // any RowFilter set on that view limits which traces are searched.
            var dataView = _serializableObjects.dataTableTraceList.DefaultView;
            DataTable dataTableTraceList = dataView.ToTable();
            for (int i = 0; i < dataTableTraceList.Rows.Count; i++)
            {
               
                    string fileName = dataTableTraceList.Rows[i][6].ToString();
                    string[] columns = fileName.Split('\\');

                    StringBuilder sbLogFileNamePath = new StringBuilder();
                    // When column 14 is 1, the logs are searched in the data file's own folder.
                    // For a path a\b\c\d\e (five parts), the first four are joined to give
                    // a\b\c\d\.
                    if(Convert.ToInt32(dataTableTraceList.Rows[i][14]) == 1)
                    {
                        for (int j = 0; j < columns.Length - 1; j++)
                        {
                            sbLogFileNamePath.Append(columns[j]);
                            sbLogFileNamePath.Append("\\");
                        }
                    }
                    else
                    {
                        // Otherwise the search climbs out of the data folder into a named sibling
                        // folder. With the same five parts, audit keeps Length-3 = 2 parts and
                        // gives a\b\Audit Log\, while alarm and totalizer keep 3 parts, giving
                        // a\b\c\Alarm Log\ or a\b\c\Totalizer Log\. Paths that are too short
                        // produce just the folder name.
                        switch (logType)
                        {
                            case LogType.AuditLog:
                                for (int j = 0; j < columns.Length - 3; j++)
                                {
                                    sbLogFileNamePath.Append(columns[j]);
                                    sbLogFileNamePath.Append("\\");
                                }
                                sbLogFileNamePath.Append("Audit Log");
                                sbLogFileNamePath.Append("\\");
                                break;
                            case LogType.AlarmLog:
                                for (int j = 0; j < columns.Length - 2; j++)
                                {
                                    sbLogFileNamePath.Append(columns[j]);
                                    sbLogFileNamePath.Append("\\");
                                }
                                sbLogFileNamePath.Append("Alarm Log");
                                sbLogFileNamePath.Append("\\");
                                break;
                            case LogType.TotalizerLog:
                                for (int j = 0; j < columns.Length - 2; j++)
                                {
                                    sbLogFileNamePath.Append(columns[j]);
                                    sbLogFileNamePath.Append("\\");
                                }
                                sbLogFileNamePath.Append("Totalizer Log");
                                sbLogFileNamePath.Append("\\");
                                break;
                        }
                    }
                    
                    string sbLogFileNamePathNew = sbLogFileNamePath.ToString();
                    // Folders that do not exist are skipped quietly, so a trace without logs adds
                    // nothing.
                    if (Directory.Exists(sbLogFileNamePathNew))
                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(sbLogFileNamePathNew);
                        string searchPattern = "*";
                        // Each type is found by the first letter of its file extension: A for
                        // audit, E for alarm, T for totalizer. The default branch is never reached
                        // by the three LogType values handled here.
                        switch (logType)
                        {
                            case LogType.AuditLog:
                                searchPattern = "*.A*";
                                break;
                            case LogType.AlarmLog:
                                searchPattern = "*.E*";
                                break;
                            case LogType.TotalizerLog:
                                searchPattern = "*.T*";
                                break;
                            default:
                                searchPattern = "*.A*";
                                break;
                        }
                        FileInfo[] fileInfo = directoryInfo.GetFiles(searchPattern,
                                                                    SearchOption.TopDirectoryOnly);
                        foreach (var item in fileInfo)
                        {
                            // Several traces often share a folder, so the Contains check keeps
                            // each file once even though the folder is listed again for every
                            // trace.
                            if (!logFileCollection.Contains(item.FullName))
                            {
                                logFileCollection.Add(item.FullName);
                            }
                        }
                    }
                
            }
            return logFileCollection;
        }
        #endregion

        #region GET_ALARM_LOG
        /// <summary>
        /// Parses every alarm log file found for the chart and copies the rows belonging to
        /// matching traces into the alarm log structure. Column 8 of each copied row gets the
        /// instrument label and column 9 the process group name.
        /// </summary>
        private DataTable GetAlarmLog()
        {
            bool first = true;

            var alarmLog = _hiDataChartHelper.CreateAlarmLogTableStructure();

            ArrayList logFileCollection = GetLogFileCollection(LogType.AlarmLog);

            int columnCount = 0;

            List<int> addedProcessGroupNumber = new List<int>();

            // Returning before the parser is created keeps the empty structure, with its columns,
            // as the result.
            if (logFileCollection.Count == 0)
            {
                return alarmLog;
            }

            var alarmLogParser = new AlarmLogParser();

            for (int fileIndex = 0; fileIndex < logFileCollection.Count; fileIndex++)
            {
                var fileName = (string)logFileCollection[fileIndex];

                // The header is read first because it decides the parser and supplies the serial
                // number, tag and group name that the traces are matched against.
                alarmLogParser.ReadFileHeader(fileName);

                // The two parsers differ in their input: one takes `first` by ref, and the
                // variable is shared over all files of this call so it can carry state from one
                // file to the next.
                DataTable inputAlarmLogData = alarmLogParser.fileHeader.IsPRIDERIXFile ? LogFileParser.AlarmLogParser.ParseFile(fileName, ref first) : AlarmLogParser.ParseFile(fileName);
                
                for (int i = 0; i < _chartTraceInfo.arChartList.Count; i++)
                {
                    var pointPairList = (PointPairListWithHeader)_chartTraceInfo.arChartList[i];
                    var dataFileHeader = pointPairList.dataFileHeader;
                    // The second alternative drops only the group-name test, so a trace matches
                    // whenever serial number and tag agree.
                    if ((dataFileHeader.InstrumentSerialNumber == alarmLogParser.fileHeader.InstrumentSerialNumber &&
                            dataFileHeader.InstrumentTag == alarmLogParser.fileHeader.InstrumentTag &&
                            dataFileHeader.ProcessGroupName == alarmLogParser.fileHeader.ProcessGroupName) ||
                            (dataFileHeader.InstrumentSerialNumber == alarmLogParser.fileHeader.InstrumentSerialNumber &&
                            dataFileHeader.InstrumentTag == alarmLogParser.fileHeader.InstrumentTag))
                    {
                        // A process group is filled only while it is not yet in
                        // addedProcessGroupNumber. A trace's group is added once it has matched a
                        // file, so later files add no rows for groups already filled.
                        if (!addedProcessGroupNumber.Contains(dataFileHeader.ProcessGroupNumber))
                        {
                            for (int j = 0; j < inputAlarmLogData.Rows.Count; j++)
                            {
                                DataRow dataRow = inputAlarmLogData.Rows[j];
                                if (alarmLogParser.fileHeader.IsPRIDERIXFile)
                                {
                                    //InputDataRow contains rows of same instrument and associated processGroup, cache it in a list
                                    List<int> myList = new List<int>();
                                    // In these files, column 10 lists the row's process group
                                    // numbers separated by commas. Empty pieces are skipped, so
                                    // "1,3," gives [1, 3], and the row is copied only for a trace
                                    // whose group number is in that list.
                                    string[] pgNumbers = dataRow[10].ToString().Split(',');
                                    foreach (string pgNo in pgNumbers)
                                    {
                                        if (!string.IsNullOrEmpty(pgNo))
                                        {
                                            myList.Add(Convert.ToInt32(pgNo));
                                        }
                                    }
                                    if (!myList.Contains(dataFileHeader.ProcessGroupNumber))
                                    {
                                        continue;
                                    }
                                }
                                DataRow row = alarmLog.NewRow();
                                row[0] = dataRow[0];
                                row[1] = dataRow[1];
                                row[2] = dataRow[2];
                                row[3] = dataRow[3];
                                row[4] = dataRow[4];
                                row[5] = dataRow[5];
                                row[6] = dataRow[6];
                                row[7] = dataRow[7];
                                // The instrument label is "Tag (Serial)", built from the trace's
                                // header, not from the file's header.
                                row[8] = dataFileHeader.InstrumentTag + " (" + dataFileHeader.InstrumentSerialNumber + ")";
                                if (alarmLogParser.fileHeader.IsPRIDERIXFile)
                                {
                                    row[9] = (columnCount == 7) ? LanguageStringManager.GetNlsString("default_processGroup") : dataFileHeader.ProcessGroupName;
                                }
                                else
                                {
                                    row[9] = dataFileHeader.ProcessGroupName;
                                }

                                alarmLog.Rows.Add(row);
                            }
                        }

                        // The group is recorded after a match even when no row was copied, so it
                        // is closed for all later files as well.
                        if (!addedProcessGroupNumber.Contains(dataFileHeader.ProcessGroupNumber))
                        {
                            addedProcessGroupNumber.Add(dataFileHeader.ProcessGroupNumber);
                        }
                    }
                }
            }

            return alarmLog;
        }
        #endregion

        #region GET_TOTALIZER_LOG
        /// <summary>
        /// Parses every totalizer log file found for the chart into the totalizer log structure,
        /// using two different ways of matching depending on the file kind reported by the header.
        /// </summary>
        private DataTable GetTotalizerLog()
        {
            ArrayList logFileCollection = GetLogFileCollection(LogType.TotalizerLog);
            DataTable totalizerLog = HiDataChartHelper.CreateTotalizerLogTableStructure();

            List<int> addedProcessGroupNumber = new List<int>();

            if (logFileCollection.Count == 0)
            {
                return totalizerLog;
            }
            bool first = true;

            var totalizerLogParser = new TotalizerLogParser();
            for (int fileIndex = 0; fileIndex < logFileCollection.Count; fileIndex++)
            {
                var fileName = (string)logFileCollection[fileIndex];

                totalizerLogParser.ReadFileHeader(fileName);

                DataTable inputTotalizerLogData = totalizerLogParser.fileHeader.IsPRIDERIXFile ? LogFileParser.TotalizerLogParser.ParseFile(fileName, ref first) : totalizerLogParser.ParseFile(fileName);

                for (int i = 0; i < _chartTraceInfo.arChartList.Count; i++)
                {
                    var pointPairList = (PointPairListWithHeader)_chartTraceInfo.arChartList[i];
                    var dataFileHeader = pointPairList.dataFileHeader;

                    // For these files, serial number and tag must match. Each row's own group
                    // number is then compared, and a trace group is filled only once across all
                    // files.
                    if (totalizerLogParser.fileHeader.IsPRIDERIXFile)
                    {
                        if (dataFileHeader.InstrumentSerialNumber == totalizerLogParser.fileHeader.InstrumentSerialNumber &&
                            dataFileHeader.InstrumentTag == totalizerLogParser.fileHeader.InstrumentTag)
                        {
                            if (!addedProcessGroupNumber.Contains(dataFileHeader.ProcessGroupNumber))
                            {
                                for (int l = 0; l < inputTotalizerLogData.Rows.Count; l++)
                                {
                                    DataRow dataRow = inputTotalizerLogData.Rows[l];
                                    // Column 16 holds the row's process group number. Rows with
                                    // group 7 are kept for every matching trace, and their group
                                    // column gets the "default_processGroup" text instead of the
                                    // trace's group name.
                                    int pgNumber = Convert.ToInt32(dataRow[16]);
                                    if (dataFileHeader.ProcessGroupNumber == pgNumber || pgNumber == 7)
                                    {

                                        DataRow row = totalizerLog.NewRow();
                                        row[0] = dataRow[0];
                                        row[1] = dataRow[1];
                                        row[2] = dataRow[2];
                                        row[3] = dataRow[3];
                                        row[4] = dataRow[4];
                                        row[5] = dataRow[5];
                                        row[6] = dataRow[6];
                                        row[7] = dataRow[7];
                                        row[8] = dataRow[8];
                                        row[9] = dataRow[9];
                                        row[10] = dataRow[10];
                                        row[11] = dataRow[11];
                                        row[12] = dataRow[12];
                                        row[13] = dataRow[13];
                                        row[14] = dataRow[14];
                                        row[15] = dataFileHeader.InstrumentTag + " (" + dataFileHeader.InstrumentSerialNumber + ")";
                                        row[16] = (pgNumber == 7) ? LanguageStringManager.GetNlsString("default_processGroup") : dataFileHeader.ProcessGroupName; ;
                                        totalizerLog.Rows.Add(row);
                                    }
                                }
                            }

                            if (!addedProcessGroupNumber.Contains(dataFileHeader.ProcessGroupNumber))
                            {
                                addedProcessGroupNumber.Add(dataFileHeader.ProcessGroupNumber);
                            }
                        }
                    }
                    else if (dataFileHeader.InstrumentSerialNumber == totalizerLogParser.fileHeader.InstrumentSerialNumber &&
                        dataFileHeader.InstrumentTag == totalizerLogParser.fileHeader.InstrumentTag &&
                            dataFileHeader.ProcessGroupName == totalizerLogParser.fileHeader.ProcessGroupName)
                    {
                        for (int l = 0; l < inputTotalizerLogData.Rows.Count; l++)
                        {
                            totalizerLog.ImportRow(inputTotalizerLogData.Rows[l]);
                        }
                        break;
                    }
                }
            }

            return totalizerLog;
        }
        #endregion

        #region GET_CHART_SIGNATURES
        /// <summary>
        /// Loads all stored chart signatures from CommonDatabase and keeps only those belonging to
        /// the chart's traces.
        /// </summary>
        private DataTable GetChartSignatures()
        {
            DataTable chartSignaturesTable = CommonDatabase.GetApplicationChartSignature();

            chartSignaturesTable = FilterChartSignatures(chartSignaturesTable);

            return chartSignaturesTable;
        }

        /// <summary>
        /// For each trace, selects the signature rows whose instrument tag, serial number, process
        /// group and channel tag match it, and appends them to one result table. The channel tag is
        /// that of the first selected channel, or empty if none is selected, so that trace then
        /// matches only rows with an empty ChannelTag.
        /// </summary>
        private DataTable FilterChartSignatures(DataTable chartSignaturesTable)
        {
            DataTable filteredTable = new DataTable();

            for (int i = 0; i < _chartTraceInfo.arChartList.Count; i++)
            {
                var dataView = chartSignaturesTable.DefaultView;
                var pointPairList = (PointPairListWithHeader)_chartTraceInfo.arChartList[i];
                var dataFileHeader = pointPairList.dataFileHeader;

                string tag = dataFileHeader.InstrumentTag;
                string serialNumber = dataFileHeader.InstrumentSerialNumber;
                string processGroup = dataFileHeader.ProcessGroupName;
                string channelTag = string.Empty;

                //refer flag if any channel is referenced
                for (int j = 0; j < dataFileHeader.ChannelHeaderData.Length; j++)
                {
                    // Only the first selected channel is used, so signatures made for other
                    // selected channels of the same trace are not selected.
                    if (dataFileHeader.ChannelHeaderData[j].ChannelSelected)
                    {
                        channelTag = dataFileHeader.ChannelHeaderData[j].Tag;
                        break;
                    }
                }

                // Single quotes are doubled because RowFilter wraps string literals in single
                // quotes; a tag such as A'B becomes 'A''B'.
                dataView.RowFilter = string.Format("InstrumentTag='{0}'", tag.Replace("'", "''")) +
                                    " and " +
                                    string.Format("InstrumentSerialNumber='{0}'", serialNumber.Replace("'", "''")) +
                                    " and " +
                                    string.Format("ProcessGroup='{0}'", processGroup.Replace("'", "''")) +
                                    " and " +
                                    string.Format("ChannelTag='{0}'", channelTag.Replace("'", "''"));

                DataTable resultTable = dataView.ToTable();

                // filteredTable starts with no columns, and Merge adds the schema of the first
                // result. With no traces at all, the method returns a table without columns.
                filteredTable.Merge(resultTable);
            }

            return filteredTable;
        }
        #endregion

        #region GET_AUDIT_LOG
        /// <summary>
        /// Parses every audit log file found for the chart and copies each file's rows, with an
        /// instrument label, for the first trace whose serial number and tag match the file header.
        /// Files that match no trace add nothing.
        /// </summary>
        internal DataTable GetAuditLog()
        {
            bool first = true;

            ArrayList logFileCollection = GetLogFileCollection(LogType.AuditLog);
            DataTable auditLogTable = HiDataChartHelper.CreateAuditLogTableStructure();

            if (logFileCollection.Count == 0)
            {
                return auditLogTable;
            }

            var auditLogParser = new AuditLogParser();
            for (int fileIndex = 0; fileIndex < logFileCollection.Count; fileIndex++)
            {
                var fileName = (string)logFileCollection[fileIndex];

                auditLogParser.ReadFileHeader(fileName);

                DataTable inputAuditLogFile = auditLogParser.fileHeader.IsPRIDERIXFile ? LogFileParser.AuditLogParser.ParseFile(fileName, ref first) :   AuditLogParser.ParseFile(fileName);
                
                for (int i = 0; i < _chartTraceInfo.arChartList.Count; i++)
                {
                    var pointPairList = (PointPairListWithHeader)_chartTraceInfo.arChartList[i];
                    var dataFileHeader = pointPairList.dataFileHeader;

                    if (dataFileHeader.InstrumentSerialNumber == auditLogParser.fileHeader.InstrumentSerialNumber &&
                        dataFileHeader.InstrumentTag == auditLogParser.fileHeader.InstrumentTag)
                    {
                        for (int j = 0; j < inputAuditLogFile.Rows.Count; j++)
                        {
                            DataRow dataRow = inputAuditLogFile.Rows[j];
                            DataRow row = auditLogTable.NewRow();
                            row[0] = dataRow[0];
                            row[1] = dataRow[1];
                            row[2] = dataRow[2];
                            row[3] = dataRow[3];
                            // Only the first four columns of the parsed row are kept, followed by
                            // the "Tag (Serial)" label of the matching trace.
                            row[4] = dataFileHeader.InstrumentTag + " (" + dataFileHeader.InstrumentSerialNumber + ")";
                            auditLogTable.Rows.Add(row);
                        }
                        // Stops at the first matching trace, so each file is added once even when
                        // several traces share the instrument.
                        break;
                    }
                }
            }
            return auditLogTable;
        }
        #endregion

        #region BUTTON_CLOSE_CLICK
        /// <summary>
        /// While a save is running, Cancel aborts the worker instead of closing. The wait loop in
        /// buttonSave_Click then sees the thread end and uses _isPackageSaved to decide what
        /// happens next. With no save in progress, the dialog closes.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (_thread != null)
            {
                if (_thread.IsAlive)
                {
                    _thread.Abort();
                }
                else
                {
                    Close();
                }
            }
            else
            {
                Close();
            }
        }
        #endregion

        #region RADIO_BUTTON_SPECIFY_DATE_RANGE_CHECKED_CHANGED
        /// <summary>
        /// Enables the pickers and resets them to the full trace range, taken from _chartTraceInfo.
        /// Unlike the "Chart data" handler, it applies no daylight-saving shift.
        /// </summary>
        private void radioButtonSpecifyDateRange_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePicker1.Enabled = true;
            dateTimePicker2.Enabled = true;
            dateTimePicker1.Value = XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate);
            dateTimePicker2.Value = XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate);
        }
        #endregion

        #region RADIO_BUTTON_ALL_CHECKED_CHANGED
        /// <summary>
        /// Disables the pickers and shows the chart's start and end, each moved forward one hour
        /// when it falls inside a daylight-saving interval, with the same rule as in Load.
        /// </summary>
        private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePicker1.Enabled = false;
            dateTimePicker2.Enabled = false;
            DateTime startDateTime = XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate);
            for (int i = 0; i < _serializableObjects.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlStart = (DateTime)_serializableObjects.DLSavingStartTimeArray[i];
                DateTime dlEnd = (DateTime)_serializableObjects.DLSavingEndTimeArray[i];
                if (startDateTime.Ticks >= dlStart.Ticks && startDateTime.Ticks <= dlEnd.Ticks)
                {
                    startDateTime = startDateTime.AddHours(1);
                    break;
                }
            }

            dateTimePicker1.Value = startDateTime;
            DateTime endDateTime = XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);

            for (int i = 0; i < _serializableObjects.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlStart = (DateTime)_serializableObjects.DLSavingStartTimeArray[i];
                DateTime dlEnd = (DateTime)_serializableObjects.DLSavingEndTimeArray[i];
                if (endDateTime.Ticks >= dlStart.Ticks && endDateTime.Ticks <= dlEnd.Ticks)
                {
                    endDateTime = endDateTime.AddHours(1);
                    break;
                }
            }

            dateTimePicker2.Value = endDateTime;
        }
        #endregion

        #region DATE_TIME_PICKER1_VALIDATING
        /// <summary>
        /// Keeps the start picker inside the trace range and not after the end picker. An
        /// out-of-range value is reset to the nearer bound. In every failing case, e.Cancel keeps
        /// focus on the picker.
        /// </summary>
        private void dateTimePicker1_Validating(object sender, CancelEventArgs e)
        {
            if (dateTimePicker1.Value < XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate))
            {
                string messageText = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_less_than");
                MessageBox.Show(messageText + " " + Utility.FormatDate(XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate)),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                    0);
                dateTimePicker1.Value = XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate);
                e.Cancel = true;
                return;
            }

            if (dateTimePicker1.Value > XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate))
            {
                string messageText = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_greater_than");
                MessageBox.Show(messageText + " " + Utility.FormatDate(XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate)),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                    0);
                dateTimePicker1.Value = XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate);
                e.Cancel = true;
                return;
            }

            // Here the value is not reset: the user must correct the start or the end before focus
            // can leave.
            if (dateTimePicker1.Value > dateTimePicker2.Value)
            {
                string messageText = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_greater_than");
                MessageBox.Show(messageText + " " + Utility.FormatDate(dateTimePicker2.Value),
                            Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                            0);
                e.Cancel = true;
            }
        }
        #endregion

        #region DATE_TIME_PICKER2_VALIDATING
        /// <summary>
        /// Mirrors the start-picker check for the end picker: it resets the value to the trace
        /// bound when it is outside the range, and only cancels, without resetting, when the end is
        /// before the start.
        /// </summary>
        private void dateTimePicker2_Validating(object sender, CancelEventArgs e)
        {
            if (dateTimePicker2.Value < XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate))
            {
                string messageText = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_less_than");
                MessageBox.Show(messageText + " " + Utility.FormatDate(XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate)),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                    0);
                dateTimePicker2.Value = XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate);
                e.Cancel = true;
                return;
            }

            if (dateTimePicker2.Value > XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate))
            {
                string messageText = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_greater_than");
                MessageBox.Show(messageText + " " + Utility.FormatDate(XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate)),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                    0);
                dateTimePicker2.Value = XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate);
                e.Cancel = true;
                return;
            }

            if (dateTimePicker2.Value < dateTimePicker1.Value)
            {
                string messageText = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_less_than");
                MessageBox.Show(messageText + " " + Utility.FormatDate(dateTimePicker1.Value),
                    Text, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                    0);
                e.Cancel = true;
            }
        }
        #endregion

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base form's
        /// own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls. radioButtonAll starts checked and both pickers start disabled, and
        /// the CheckedChanged handler is attached only after Checked is set, so it does not run
        /// here. All four include boxes start checked, and the marquee bar is hidden until a save
        /// starts. Enter and Escape are mapped to Save and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonAll = new RadioButton();
            this.progressBar1 = new ProgressBar();
            this.buttonClose = new Button();
            this.buttonSave = new Button();
            this.radioButtonSpecifyDateRange = new RadioButton();
            this.groupBoxDataRange = new GroupBox();
            this.labelTo = new Label();
            this.labelFrom = new Label();
            this.dateTimePicker2 = new DateTimePicker();
            this.dateTimePicker1 = new DateTimePicker();
            this.groupBox1 = new GroupBox();
            this.checkBoxChartSignatures = new CheckBox();
            this.checkBoxTotalizerLog = new CheckBox();
            this.checkBoxAlarmLog = new CheckBox();
            this.checkBoxAuditLog = new CheckBox();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.saveFileDialog1 = new SaveFileDialog();
            this.groupBoxDataRange.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonAll
            // 
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Checked = true;
            this.radioButtonAll.ImeMode = ImeMode.NoControl;
            this.radioButtonAll.Location = new Point(20, 24);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.Size = new Size(76, 17);
            this.radioButtonAll.TabIndex = 6;
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.Text = "Chart Data";
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.CheckedChanged += new EventHandler(this.radioButtonAll_CheckedChanged);
            // 
            // progressBar1
            // 
            this.progressBar1.ImeMode = ImeMode.NoControl;
            this.progressBar1.Location = new Point(9, 189);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(159, 17);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 7;
            this.progressBar1.Visible = false;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = DialogResult.Cancel;
            this.buttonClose.ImeMode = ImeMode.NoControl;
            this.buttonClose.Location = new Point(349, 189);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(92, 28);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Cancel";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.ImeMode = ImeMode.NoControl;
            this.buttonSave.Location = new Point(243, 189);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(100, 28);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // radioButtonSpecifyDateRange
            // 
            this.radioButtonSpecifyDateRange.AutoSize = true;
            this.radioButtonSpecifyDateRange.ImeMode = ImeMode.NoControl;
            this.radioButtonSpecifyDateRange.Location = new Point(136, 24);
            this.radioButtonSpecifyDateRange.Name = "radioButtonSpecifyDateRange";
            this.radioButtonSpecifyDateRange.Size = new Size(121, 17);
            this.radioButtonSpecifyDateRange.TabIndex = 7;
            this.radioButtonSpecifyDateRange.Text = "Specify Date Range";
            this.radioButtonSpecifyDateRange.UseVisualStyleBackColor = true;
            this.radioButtonSpecifyDateRange.CheckedChanged += new EventHandler(this.radioButtonSpecifyDateRange_CheckedChanged);
            // 
            // groupBoxDataRange
            // 
            this.groupBoxDataRange.Controls.Add(this.radioButtonSpecifyDateRange);
            this.groupBoxDataRange.Controls.Add(this.radioButtonAll);
            this.groupBoxDataRange.Controls.Add(this.labelTo);
            this.groupBoxDataRange.Controls.Add(this.labelFrom);
            this.groupBoxDataRange.Controls.Add(this.dateTimePicker2);
            this.groupBoxDataRange.Controls.Add(this.dateTimePicker1);
            this.groupBoxDataRange.Location = new Point(4, 8);
            this.groupBoxDataRange.Name = "groupBoxDataRange";
            this.groupBoxDataRange.Size = new Size(438, 84);
            this.groupBoxDataRange.TabIndex = 4;
            this.groupBoxDataRange.TabStop = false;
            this.groupBoxDataRange.Text = "Data Range";
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.ImeMode = ImeMode.NoControl;
            this.labelTo.Location = new Point(248, 54);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new Size(20, 13);
            this.labelTo.TabIndex = 5;
            this.labelTo.Text = "To";
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.ImeMode = ImeMode.NoControl;
            this.labelFrom.Location = new Point(20, 54);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new Size(30, 13);
            this.labelFrom.TabIndex = 4;
            this.labelFrom.Text = "From";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "dd/MMM/yyyy HH:mm:ss";
            this.dateTimePicker2.Enabled = false;
            this.dateTimePicker2.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new Point(274, 50);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new Size(150, 20);
            this.dateTimePicker2.TabIndex = 3;
            this.dateTimePicker2.Validating += new CancelEventHandler(this.dateTimePicker2_Validating);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd/MMM/yyyy HH:mm:ss";
            this.dateTimePicker1.Enabled = false;
            this.dateTimePicker1.Format = DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new Point(83, 50);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new Size(150, 20);
            this.dateTimePicker1.TabIndex = 2;
            this.dateTimePicker1.Validating += new CancelEventHandler(this.dateTimePicker1_Validating);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxChartSignatures);
            this.groupBox1.Controls.Add(this.checkBoxTotalizerLog);
            this.groupBox1.Controls.Add(this.checkBoxAlarmLog);
            this.groupBox1.Controls.Add(this.checkBoxAuditLog);
            this.groupBox1.Location = new Point(5, 98);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(436, 74);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Include these";
            // 
            // checkBoxChartSignatures
            // 
            this.checkBoxChartSignatures.AutoSize = true;
            this.checkBoxChartSignatures.Checked = true;
            this.checkBoxChartSignatures.CheckState = CheckState.Checked;
            this.checkBoxChartSignatures.Location = new Point(229, 46);
            this.checkBoxChartSignatures.Name = "checkBoxChartSignatures";
            this.checkBoxChartSignatures.Size = new Size(104, 17);
            this.checkBoxChartSignatures.TabIndex = 3;
            this.checkBoxChartSignatures.Text = "Chart Signatures";
            this.checkBoxChartSignatures.UseVisualStyleBackColor = true;
            // 
            // checkBoxTotalizerLog
            // 
            this.checkBoxTotalizerLog.AutoSize = true;
            this.checkBoxTotalizerLog.Checked = true;
            this.checkBoxTotalizerLog.CheckState = CheckState.Checked;
            this.checkBoxTotalizerLog.Location = new Point(19, 46);
            this.checkBoxTotalizerLog.Name = "checkBoxTotalizerLog";
            this.checkBoxTotalizerLog.Size = new Size(87, 17);
            this.checkBoxTotalizerLog.TabIndex = 2;
            this.checkBoxTotalizerLog.Text = "Totalizer Log";
            this.checkBoxTotalizerLog.UseVisualStyleBackColor = true;
            // 
            // checkBoxAlarmLog
            // 
            this.checkBoxAlarmLog.AutoSize = true;
            this.checkBoxAlarmLog.Checked = true;
            this.checkBoxAlarmLog.CheckState = CheckState.Checked;
            this.checkBoxAlarmLog.Location = new Point(229, 23);
            this.checkBoxAlarmLog.Name = "checkBoxAlarmLog";
            this.checkBoxAlarmLog.Size = new Size(73, 17);
            this.checkBoxAlarmLog.TabIndex = 1;
            this.checkBoxAlarmLog.Text = "Alarm Log";
            this.checkBoxAlarmLog.UseVisualStyleBackColor = true;
            // 
            // checkBoxAuditLog
            // 
            this.checkBoxAuditLog.AutoSize = true;
            this.checkBoxAuditLog.Checked = true;
            this.checkBoxAuditLog.CheckState = CheckState.Checked;
            this.checkBoxAuditLog.Location = new Point(19, 23);
            this.checkBoxAuditLog.Name = "checkBoxAuditLog";
            this.checkBoxAuditLog.Size = new Size(71, 17);
            this.checkBoxAuditLog.TabIndex = 0;
            this.checkBoxAuditLog.Text = "Audit Log";
            this.checkBoxAuditLog.UseVisualStyleBackColor = true;
            // 
            // SaveChartAsPackageDialog
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(448, 223);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxDataRange);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveChartAsPackageDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Save Chart As Package";
            this.Load += new EventHandler(this.SaveChartAsPackageDialog_Load);
            this.groupBoxDataRange.ResumeLayout(false);
            this.groupBoxDataRange.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
