/*
 * Exports chart channel data, or an audit, alarm/event or totalizer log, to an .xls workbook
 * through SpreadSheetGenerator. On load the dialog runs a protection check, fills the data-type
 * list according to ExportDataType, lists up to five remembered folders and resets the date
 * pickers to the trace's start and end. okButton_Click normalizes and checks the folder and file
 * name, records the folder, and then either writes a log workbook on the UI thread or starts
 * ExportChartData on a worker thread while pumping messages until that thread ends. GetChannelData
 * must run before the sheet layout code, because it fills _channelHeaderCollection and
 * _sampleRateType, which the header and format steps read. buttonClose_Click can abort the worker,
 * and _isExportCancelled and _isExportSuccessful then decide which status message appears.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerProfessional.Classes;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.UI
{
    public partial class DataExportUI : Form
    {
        /// <summary>
        /// Holds the table of chart rows. ExportChartData overwrites it with the result of
        /// GetChannelData, so for chart exports a value set through DataTableToExport is replaced
        /// before it is read.
        /// </summary>
        private DataTable _dataTableToExport;
        private SampleRateType _sampleRateType;
        /// <summary>
        /// Reachable only through FileList. ExportChartData receives the file headers from
        /// GetChannelData in a local variable rather than in this field.
        /// </summary>
        private ArrayList _fileList;

        /// <summary>
        /// The folder and file name are copied here by okButton_Click just before the worker
        /// starts, because ExportChartData runs as a parameterless thread start and reads the path
        /// from these fields.
        /// </summary>
        private string _exportLocation;
        private string _exportFileName;
        /// <summary>
        /// Must be set before the form loads: DataExportUI_Load fills the combo box from it and
        /// okButton_Click uses it to choose the export routine.
        /// </summary>
        private ExportDataType _exportDataType;
        /// <summary>
        /// Reset to false at the start of okButton_Click and set from CloseSpreadsheet by each
        /// export routine. Any export that returns early leaves it false, so the final message
        /// reports a failure.
        /// </summary>
        private bool _isExportSuccessful;
        /// <summary>
        /// Set to true only by buttonClose_Click after the user confirms the cancel. It suppresses
        /// the final status message and triggers the Excel cleanup in okButton_Click.
        /// </summary>
        private bool _isExportCancelled;
        /// <summary>
        /// Copy of DataTypecomboBox.SelectedIndex taken on the UI thread before the worker starts;
        /// it is handed to GetChannelData as its selectedIndex argument.
        /// </summary>
        private int _selectedIndex;

        /// <summary>
        /// The worker running ExportChartData. buttonClose_Click checks IsAlive to decide whether a
        /// cancel prompt is needed at all.
        /// </summary>
        private Thread _exportThread;
        /// <summary>
        /// Points at the chart export's generator while its workbook is open and is set back to
        /// null after the normal close. A non-null value after a cancel tells okButton_Click that
        /// Excel still has to be ended.
        /// </summary>
        private SpreadSheetGenerator _exportSpreadsheet;
        private readonly Ekc.InstantKeyCheck _kc;
        #region Data Members
        /// <summary>
        /// Chart context taken from the constructor. The chart and trace start and end values are
        /// Excel date numbers that ZedGraph's XDate.XLDateToDateTime converts to DateTime; the
        /// flags steer the batch and integrity rows of the chart sheet.
        /// </summary>
        ChartDetailsInfo _chartDetailsInfo;
        ChartTraceInfo _chartTraceInfo;
        SerializableObjects _serializableObject;
        HiDataChartFlags _hiDataChartFlag;
        /// <summary>
        /// Passed by ref to GetCurrentChartData, so that call can change it.
        /// </summary>
        private double _min;
        private readonly double _max;
        /// <summary>
        /// Only the number of keys is read: it sizes the generator and importer arrays in
        /// ExportChartData, so it must be assigned before a chart export.
        /// </summary>
        private Hashtable _instrumentCurveCount;
        /// <summary>
        /// The log tables are supplied by the caller; each log export returns at once, with nothing
        /// written, when its table is null.
        /// </summary>
        private DataTable _dtAuditLog;
        private DataTable _dtAlarmLog;
        private DataTable _totalizerLogTable;
        /// <summary>
        /// Split at '(' and ')' by the log exports. For "Tank (1234)" the pieces are "Tank ",
        /// "1234" and "", so B1 gets "1234" and B2 gets "Tank "; the name needs a '(' for index 1
        /// to exist.
        /// </summary>
        private string _instrumentName;
        public ChartSettingsUIInfo chartSettingsUIInfo;

        /// <summary>
        /// Written to cell B3 by the alarm log export only.
        /// </summary>
        string _processGroup;
        /// <summary>
        /// Built in DataExportUI_Load from the culture's short date pattern plus " HH:mm:ss" and
        /// used as the custom format of both pickers.
        /// </summary>
        string _dateTimeFormat = string.Empty;
        #endregion
        #region Properties
        /// <summary>
        /// Selects both the items offered in DataTypecomboBox and the export routine that
        /// okButton_Click runs.
        /// </summary>
        public ExportDataType ExportDataType
        {
            get { return _exportDataType; }
            set { _exportDataType = value; }
        }
        /// <summary>
        /// Read by ExportTotalizerLogData, which does nothing when it is null.
        /// </summary>
        public DataTable TotalizerLogTable
        {
            get { return _totalizerLogTable; }
            set { _totalizerLogTable = value; }
        }
        public ArrayList FileList
        {
            get { return _fileList; }
            set { _fileList = value; }
        }
        public SampleRateType SampleRateType
        {
            get { return _sampleRateType; }
            set { _sampleRateType = value; }
        }
        public DataTable DataTableToExport
        {
            get { return _dataTableToExport; }
            set { _dataTableToExport = value; }
        }
        /// <summary>
        /// Write-only switch for the data-type combo box, so a caller can lock the selection.
        /// </summary>
        public bool DataTypeComboEnabled
        {
            set { DataTypecomboBox.Enabled = value; }
        }

        public string ProcessGroup
        {
            set { _processGroup = value; }
        }
        public string InstrumentName
        {
            set { _instrumentName = value; }
        }
        public DataTable AuditLogTable
        {
            set { _dtAuditLog = value; }
        }
        public DataTable AlarmLogTable
        {
            set { _dtAlarmLog = value; }
        }
        public Hashtable InstrumentCurveCount
        {
            set { _instrumentCurveCount = value; }
        }
        #endregion
        #region Constructor
        public DataExportUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ref parameters are only read here; nothing is written back to the caller. The
        /// protection object is configured before InitializeComponent, and DataExportUI_Load uses
        /// it before any other setup.
        /// </summary>
        public DataExportUI(ref ChartDetailsInfo chartDetailsInfo, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref HiDataChartFlags hiDataChartFlags, ref double min, ref double max)
        {
            _kc = new Ekc.InstantKeyCheck { KeyID = 1204578694u, ProgramID = 0, ModuleID = 10, AppPath = Application.ExecutablePath, SystemImageFile = Application.StartupPath + "\\Prg0.sif" };
            InitializeComponent();
            _chartDetailsInfo = chartDetailsInfo;
            _chartTraceInfo = chartTraceInfo;
            _serializableObject = serializableObjects;
            _hiDataChartFlag = hiDataChartFlags;
            _min = min;
            _max = max;
        }
        #endregion
        #region Events
        /// <summary>
        /// The protection check comes first, so nothing else is set up when it fails; ErrStr is
        /// shown only when it has text, and the form closes. After that the combo box is filled and
        /// selected, the labels and folders are loaded, and the pickers get their format and trace
        /// range.
        /// </summary>
        private void DataExportUI_Load(object sender, EventArgs e)
        {
            if (!_kc.InstantProtection(Handle))
            {
                if (_kc.ErrStr != "")
                {
                    MessageBox.Show(_kc.ErrStr, LanguageStringManager.GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                Close();
                return;
            }

            // Chart data offers two entries: index 0 is the current chart window and index 1 a
            // date range; GetChannelData uses the same indexes to choose its query.
            if (_exportDataType == ExportDataType.ChannelData)
            {
                string currentChart = LanguageStringManager.GetNlsString("current_chart");
                string specifiedRange = LanguageStringManager.GetNlsString("specified_range");

                DataTypecomboBox.Items.Add(currentChart);
                DataTypecomboBox.Items.Add(specifiedRange);
            }
            else if (_exportDataType == ExportDataType.AuditLog)
            {
                string auditLog = LanguageStringManager.GetNlsString("audit_log");
                DataTypecomboBox.Items.Add(auditLog);
            }
            else if (_exportDataType == ExportDataType.AlarmLog)
            {
                string alarmEventLog = LanguageStringManager.GetNlsString("alarm_slash_event_log");
                DataTypecomboBox.Items.Add(alarmEventLog);
            }
            else if (_exportDataType == ExportDataType.TotalizerLog)
            {
                string totalizerLog = LanguageStringManager.GetNlsString("totalizer_log");
                DataTypecomboBox.Items.Add(totalizerLog);
            }

            // Moving from -1 to 0 raises DataTypecomboBox_SelectedIndexChanged, which disables the
            // radio buttons and pickers and resets the dates. The list must have at least one
            // item, so an ExportDataType outside the four handled values makes this assignment
            // throw ArgumentOutOfRangeException.
            DataTypecomboBox.SelectedIndex = 0;

            // The log types have a single item at index 0, which the handler above has just
            // treated as the chart window and disabled; this turns the radio buttons back on. The
            // pickers stay disabled because radioButtonAll starts checked.
            if (_exportDataType == ExportDataType.AuditLog ||
                _exportDataType == ExportDataType.AlarmLog ||
                _exportDataType == ExportDataType.TotalizerLog)
            {
                radioButtonAll.Enabled = true;
                radioButtonSpecifyDateRange.Enabled = true;
            }

            SetLabels();
            // Selecting index 0 replaces the text set by GetExportLocations. If ExportLocation1 is
            // empty but ExportLocation2 is "D:\Out", the desktop path first written to the text is
            // replaced by "D:\Out"; with no stored folders the desktop path stays.
            GetExportLocations();

            if (comboBoxLocation.Items.Count > 0)
            {
                comboBoxLocation.SelectedIndex = 0;
            }

            fileNameTextBox.Text = LanguageStringManager.GetNlsString("untitled");
            // The time part is always 24-hour. A culture whose pattern is "dd/MM/yyyy" gives
            // "dd/MM/yyyy HH:mm:ss".
            string currentCulture = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            _dateTimeFormat = currentCulture + " HH:mm:ss";
            dateTimePicker1.CustomFormat = _dateTimeFormat;
            dateTimePicker2.CustomFormat = _dateTimeFormat;
            // Puts the trace start and end into the pickers again, after their custom format is
            // set.
            AssignOriginalDateTimeValue();


        }

        /// <summary>
        /// Rebuilds the folder list from the five settings in slot order. Slot 1 is added whenever
        /// it has text; slots 2 to 5 are added only when no item matches them ignoring case. Slots
        /// "C:\Data", "c:\data" and "D:\Out" give the items "C:\Data" and "D:\Out". The combo text
        /// is set only from slot 1 or, when slot 1 is empty, the desktop path.
        /// </summary>
        private void GetExportLocations()
        {
            comboBoxLocation.Items.Clear();
            bool flag;
            var tempLocation = Properties.Settings.Default.ExportLocation1;

            if (!string.IsNullOrEmpty(tempLocation))
            {
                comboBoxLocation.Items.Add(tempLocation);
                comboBoxLocation.Text = tempLocation;
            }
            else
            {
                // The desktop path is shown as text only and is not added as an item.
                comboBoxLocation.Text = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory );
            }

            tempLocation = Properties.Settings.Default.ExportLocation2;
            if (!string.IsNullOrEmpty(tempLocation))
            {
                flag = false;
                foreach (string item in comboBoxLocation.Items)
                {
                    if (string.Compare(item, tempLocation, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    comboBoxLocation.Items.Add(tempLocation);
                }
            }

            tempLocation = Properties.Settings.Default.ExportLocation3;
            if (!string.IsNullOrEmpty(tempLocation))
            {
                flag = false;
                foreach (string item in comboBoxLocation.Items)
                {
                    if (string.Compare(item, tempLocation, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    comboBoxLocation.Items.Add(tempLocation);
                }
            }

            tempLocation = Properties.Settings.Default.ExportLocation4;
            if (!string.IsNullOrEmpty(tempLocation))
            {
                flag = false;
                foreach (string item in comboBoxLocation.Items)
                {
                    if (string.Compare(item, tempLocation, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    comboBoxLocation.Items.Add(tempLocation);
                }
            }

            tempLocation = Properties.Settings.Default.ExportLocation5;
            if (!string.IsNullOrEmpty(tempLocation))
            {
                flag = false;
                foreach (string item in comboBoxLocation.Items)
                {
                    if (string.Compare(item, tempLocation, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    comboBoxLocation.Items.Add(tempLocation);
                }
            }
        }

        /// <summary>
        /// Replaces the designer's resource texts with strings looked up by key in
        /// LanguageStringManager; it does not touch the combo box items, which the load handler
        /// adds separately.
        /// </summary>
        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("data_export");
            labelDataType.Text = LanguageStringManager.GetNlsString("data_range");
            groupBoxDataRange.Text = LanguageStringManager.GetNlsString("Data Range");
            radioButtonAll.Text = LanguageStringManager.GetNlsString("all");
            radioButtonSpecifyDateRange.Text = LanguageStringManager.GetNlsString("specify_date_range");
            labelFrom.Text = LanguageStringManager.GetNlsString("from");
            labelTo.Text = LanguageStringManager.GetNlsString("to");
            labelExportLocation.Text = LanguageStringManager.GetNlsString("export_location");
            labelFileName.Text = LanguageStringManager.GetNlsString("file_name");
            buttonExportToExcel.Text = LanguageStringManager.GetNlsString("export_to_excel");
            buttonClose.Text = LanguageStringManager.GetNlsString("cancel");
        }

        /// <summary>
        /// Runs on the worker thread. It fetches the rows and headers, opens location\name.xls and
        /// makes one sheet per 65,000 rows. For each sheet it writes the signature, channel and
        /// batch rows, the channel column headers and that sheet's slice of data. It then applies
        /// date and number formats and column widths, closes the workbook and ends Excel.
        /// </summary>
        private void ExportChartData()
        {
            //Assign the CurrentThread UI from the GlobalCulture to use in case no settings have been found
            if (GlobalData.globalCultureInfo != null) 
                Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;

            ArrayList fileList;
            // Must come before any sheet work: this call also fills _channelHeaderCollection and
            // _sampleRateType, which the header loop and the format steps read.
            _dataTableToExport = GetChannelData(out _sampleRateType, out fileList, _selectedIndex);

            int rowCount = _dataTableToExport.Rows.Count;
            // Only element 0, indexed through arrayCount, is used. A table with no keys gives
            // zero-length arrays, and indexing element 0 then throws IndexOutOfRangeException.
            SpreadSheetGenerator[] spreadSheetGenerator = new SpreadSheetGenerator[_instrumentCurveCount.Keys.Count];
            ExcelArrayImporter[] excelArrayImporter = new ExcelArrayImporter[_instrumentCurveCount.Keys.Count];
            int arrayCount = 0;

            excelArrayImporter[arrayCount] = new ExcelArrayImporter();
            // One less than the table's column count; CreateHeaderColumns uses it as the number of
            // extra InsertValue calls.
            int columnCount = _dataTableToExport.Columns.Count - 1;


            spreadSheetGenerator[arrayCount] = new SpreadSheetGenerator();
            _exportSpreadsheet = spreadSheetGenerator[arrayCount];
            spreadSheetGenerator[arrayCount].OpenSpreadsheet(_exportLocation + "\\" + _exportFileName + ".xls");
            // Each sheet takes at most 65,000 data rows. For example, 130,001 rows give
            // Math.Ceiling(2.00002) = 3 sheets, while an empty table gives 0 sheets, so the
            // per-sheet loop does not run.
            int nSheets = (int)Math.Ceiling(rowCount / 65000.0);

            try
            {
                //Open Spreadsheet adds 3 Sheets by default
                if (nSheets > 3)
                {
                    // With 5 sheets needed this adds 2 sheets. If Excel refuses, the method
                    // returns with the workbook still open, _exportSpreadsheet still set and
                    // _isExportSuccessful false, so okButton_Click reports that the export failed.
                    spreadSheetGenerator[arrayCount].AddSheets(nSheets - 3);
                }
            }
            catch (COMException)
            {
                string str = LanguageStringManager.GetNlsString("num_sheets_excel_extend");
                string caption = LanguageStringManager.GetNlsString("export_to_excel");
                MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            //this will get start index of batch details header
            int columnHeaderBatchDetailIndex = _dataTableToExport.Columns.Count + 3;
            //--If form is from batch the start index of batch details header will increase by 3
            if (_hiDataChartFlag.isFromBatch)
            {
                // Three rows are shifted down to fit the two batch rows and a blank row above the
                // channel column headers. For a table of 5 columns the header row is 8, or 11 with
                // a batch; the batch labels then go to row 8, their values to row 9, the headers
                // to rows 11 to 13 and the data from row 14.
                columnHeaderBatchDetailIndex = columnHeaderBatchDetailIndex + 3;
            }
            // This test excludes isFromBatch, so together with the test above the header row moves
            // down by at most three rows.
            if (_hiDataChartFlag.isOpenPackage && !_hiDataChartFlag.isFromBatch && !string.IsNullOrEmpty(_serializableObject.batchDetail.batchNumber))
            {
                columnHeaderBatchDetailIndex = columnHeaderBatchDetailIndex + 3;
            }

            //This is start index of dgv row data
            int tempRowCount = 0;
            // The header rows are rewritten on every sheet, so each sheet carries its own copy of
            // the layout above its slice of data.
            for (int nSpread = 0; nSpread < nSheets; nSpread++)
            {
                //this will get start index of each channel header
                int nColHeaderIndex = 65;
                //this will get start index for channel header properties
                int Counter = 3;

                CreateHeaderColumns(spreadSheetGenerator[arrayCount], columnCount, nSpread + 1);

                if (_hiDataChartFlag.isFromBatch)
                {
                    CreateBatchHeaderColumns(spreadSheetGenerator[arrayCount], columnHeaderBatchDetailIndex - 3, nSpread + 1);
                }

                if (_hiDataChartFlag.isOpenPackage && !_hiDataChartFlag.isFromBatch && !string.IsNullOrEmpty(_serializableObject.batchDetail.batchNumber))
                {
                    CreateBatchHeaderColumns(spreadSheetGenerator[arrayCount], columnHeaderBatchDetailIndex - 3, nSpread + 1);
                }

                string date = LanguageStringManager.GetNlsString("date_slash_time");
                // Cell A at the header row, for example "A8", receives the date/time caption.
                spreadSheetGenerator[arrayCount].WriteToSpreadsheet(date, ((char)nColHeaderIndex) + columnHeaderBatchDetailIndex.ToString(), false, true, nSpread + 1);

                //boolen for max min
                bool tempIsMin = false;
                int nHeaderCurveCount;
                for (nHeaderCurveCount = 0; nHeaderCurveCount < _channelHeaderCollection.Count; nHeaderCurveCount++)
                {
                    //--This  loop will fill only 23 channel headers, other channel headers will not be filled
                    if (nHeaderCurveCount < 23)
                    {
                        //Get current channelHeader
                        ChannelHeader currentHeader = (ChannelHeader)_channelHeaderCollection[nHeaderCurveCount];

                        //Fill current headerColumn
                        FillHeader(spreadSheetGenerator[arrayCount], currentHeader, Counter, nSpread + 1);
                        // Moves the FillHeader target down one row for the next channel.
                        Counter++;

                        // ChannelName stands in when ShortTag is null or empty.
                        string tag = string.IsNullOrEmpty(currentHeader.ShortTag) ? currentHeader.ChannelName : currentHeader.ShortTag;
                        ChartSettingsUIInfo chartSettingsInfo = new ChartSettingsUIInfo();
                        ChartSettingsUI chartSettingsUI = new ChartSettingsUI();
                        chartSettingsUI.LoadConfigurationFromConfigFile(ref chartSettingsInfo.chartSettings);
                        // The settings are read from the configuration file again for every
                        // channel on every sheet. The trace colour is picked by the channel's
                        // position, so TraceColorCollection needs an entry for each written
                        // channel; Color.FromArgb unpacks the stored integer into a Color.
                        Color foreColor = Color.FromArgb(chartSettingsInfo.chartSettings.TraceColorCollection[nHeaderCurveCount].traceColor);
                       
                        // Each channel column gets three header rows: the coloured tag on the
                        // header row, the unit on the next row and the filter label on the row
                        // after that.
                        spreadSheetGenerator[arrayCount].WriteToSpreadsheet(tag, ((char)(nColHeaderIndex + 1)) + columnHeaderBatchDetailIndex.ToString(), false, true, nSpread + 1,foreColor);

                        string unit = currentHeader.Unit;
                        spreadSheetGenerator[arrayCount].WriteToSpreadsheet(unit, ((char)(nColHeaderIndex + 1)) + (columnHeaderBatchDetailIndex + 1).ToString(), false, true, nSpread + 1);

                        if (currentHeader.ChannelFilterType == FilterType.MaxMin)
                        {
                            if (!tempIsMin)
                            {
                                string max = LanguageStringManager.GetNlsString("max");
                                spreadSheetGenerator[arrayCount].WriteToSpreadsheet(max, ((char)(nColHeaderIndex + 1)) + (columnHeaderBatchDetailIndex + 2).ToString(), false, true, nSpread + 1);
                                tempIsMin = true;
                            }
                            else
                            {
                                string min = LanguageStringManager.GetNlsString("min");
                                spreadSheetGenerator[arrayCount].WriteToSpreadsheet(min, ((char)(nColHeaderIndex + 1)) + (columnHeaderBatchDetailIndex + 2).ToString(), false, true, nSpread + 1);
                                tempIsMin = false;
                            }

                        }
                        else
                        {
                            // Filter types other than MaxMin are written as their enum names.
                            string filterType = currentHeader.ChannelFilterType.ToString();
                            spreadSheetGenerator[arrayCount].WriteToSpreadsheet(filterType, ((char)(nColHeaderIndex + 1)) + (columnHeaderBatchDetailIndex + 2).ToString(), false, true, nSpread + 1);
                        }

                        nColHeaderIndex++;
                    }
                }

                object[,] dataArray = null;
                //--This loop is to insert dgv data

                if (radioButtonAll.Checked)
                {
                    // Takes the data from row tempRowCount of the table; the second sheet starts
                    // at row 65,000. Both radio branches make the same call and advance by the
                    // same step.
                    dataArray = excelArrayImporter[arrayCount].GetPointPairData(_dataTableToExport, tempRowCount, _sampleRateType);
                    // --temprowcount is to get first index of dgv row
                    tempRowCount = tempRowCount + 65000;
                }
                else
                {
                    dataArray = excelArrayImporter[arrayCount].GetPointPairData(_dataTableToExport, tempRowCount, _sampleRateType);
                    // --temprowcount is to get first index of dgv row
                    tempRowCount = tempRowCount + 65000;
                }
                try
                {
                    // Data starts three rows below the header row. When writing fails, nSheets is
                    // cut to the current sheet count so the loop ends, a limit message appears,
                    // and the formatting and close below still run.
                    spreadSheetGenerator[arrayCount].WriteArrayToSpreadSheet(dataArray, columnHeaderBatchDetailIndex + 3, nSpread + 1);
                }
                catch
                {
                    nSheets = nSpread + 1;
                    string str = LanguageStringManager.GetNlsString("data_export_limit_exceeded");
                    string caption = LanguageStringManager.GetNlsString("export_to_excel");
                    MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            Application.DoEvents();
            //--Date
            string currentCulture = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            // Only the tenth-second rate adds a fraction: with "dd/MM/yyyy" it yields "dd/MM/yyyy
            // HH:mm:ss.0", while every other rate yields "dd/MM/yyyy HH:mm:ss" for column 1.
            switch (_sampleRateType)
            {
                case SampleRateType.OneTenthOfSecond:
                    spreadSheetGenerator[arrayCount].ApplyFormat(1, currentCulture + " HH:mm:ss.0");
                    break;
                case SampleRateType.Second:
                    spreadSheetGenerator[arrayCount].ApplyFormat(1, currentCulture + " HH:mm:ss");
                    break;
                case SampleRateType.Minute:
                    spreadSheetGenerator[arrayCount].ApplyFormat(1, currentCulture + " HH:mm:ss");
                    break;
                case SampleRateType.Hour:
                    spreadSheetGenerator[arrayCount].ApplyFormat(1, currentCulture + " HH:mm:ss");
                    break;
                case SampleRateType.Day:
                    spreadSheetGenerator[arrayCount].ApplyFormat(1, currentCulture + " HH:mm:ss");
                    break;
                default:
                    spreadSheetGenerator[arrayCount].ApplyFormat(1, currentCulture + " HH:mm:ss");
                    break;
            }

            // Channel n is formatted in column n + 2, after the date column, and every header in
            // the collection gets a format, including those past the 23 that receive header text.
            // Log-scale channels use scientific notation; the rest use the channel's decimal
            // places.
            for (int nColCount = 0; nColCount < _channelHeaderCollection.Count; nColCount++)
            {
                var header = (ChannelHeader)_channelHeaderCollection[nColCount];
                var dps = header.EngRangeDps;
                string numberFormat = ((ChannelHeader)_channelHeaderCollection[nColCount]).IsLogScale ? "0.00E+00" : GetNumberFormat(dps);
                spreadSheetGenerator[arrayCount].ApplyFormat(nColCount + 2, numberFormat);
            }


            // Columns 1 to 25 (A to Y) are set to width 20.
            for (int nColCount = 1; nColCount <= 25; nColCount++)
            {
                spreadSheetGenerator[arrayCount].SetSpreadsheetCellWidth(nColCount, 20);
            }

            Application.DoEvents();

            //This will be skipped if batch details for specific package were not written
            if (_batchDetailsRowIndex > 0)
            {

                string dateTimeFormat = currentCulture + " HH:mm:ss";

                spreadSheetGenerator[arrayCount].ApplyFormat(_batchDetailsRowIndex, 2, dateTimeFormat);
                spreadSheetGenerator[arrayCount].ApplyFormat(_batchDetailsRowIndex, 3, dateTimeFormat);


            }
            // The success flag comes from CloseSpreadsheet. Clearing _exportSpreadsheet afterwards
            // keeps okButton_Click from repeating the Excel shutdown.
            _isExportSuccessful = spreadSheetGenerator[arrayCount].CloseSpreadsheet();
            spreadSheetGenerator[arrayCount].KillExcelProcess();
            spreadSheetGenerator[arrayCount].KillProcess("Excel");
            spreadSheetGenerator[arrayCount] = null;
            _exportSpreadsheet = null;
            arrayCount = arrayCount + 1;
        }

        /// <summary>
        /// Set to the batch values row by CreateBatchHeaderColumns. It stays 0 when no batch rows
        /// were written in this dialog, which skips the batch date formatting.
        /// </summary>
        int _batchDetailsRowIndex = 0;

        //======this function will add 1 rows of batch details======-//
        private void CreateBatchHeaderColumns(SpreadSheetGenerator spreadSheetGenerator, int columnHeaderIndex, int sheetCount)
        {
            //--Reset batchDetailsRowIndex to 0
            _batchDetailsRowIndex = 0;
            string batchNumber = LanguageStringManager.GetNlsString("batch_no");
            string startTime = LanguageStringManager.GetNlsString("start");
            string endTime = LanguageStringManager.GetNlsString("stop");
            string userName = LanguageStringManager.GetNlsString("operator1");
            spreadSheetGenerator.WriteToSpreadsheet(batchNumber, "A" + columnHeaderIndex.ToString(), false, true, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(startTime, "B" + columnHeaderIndex.ToString(), false, true, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(endTime, "C" + columnHeaderIndex.ToString(), false, true, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(userName, "D" + columnHeaderIndex.ToString(), false, true, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchID1field, "E" + columnHeaderIndex.ToString(), false, true, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchID2field, "F" + columnHeaderIndex.ToString(), false, true, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchID3field, "G" + columnHeaderIndex.ToString(), false, true, sheetCount);

            columnHeaderIndex = columnHeaderIndex + 1;
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchNumber, "A" + columnHeaderIndex.ToString(), false, false, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.startDate, "B" + columnHeaderIndex.ToString(), false, false, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.endDate, "C" + columnHeaderIndex.ToString(), false, false, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.operatorID, "D" + columnHeaderIndex.ToString(), false, false, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchID1, "E" + columnHeaderIndex.ToString(), false, false, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchID2, "F" + columnHeaderIndex.ToString(), false, false, sheetCount);
            spreadSheetGenerator.WriteToSpreadsheet(GlobalData.batchDetail.batchID3, "G" + columnHeaderIndex.ToString(), false, false, sheetCount);

            _batchDetailsRowIndex = columnHeaderIndex;
        }


        /// <summary>
        /// For 1 to 10 decimal places the result is "0." followed by that many zeros, so 3 gives
        /// "0.000". Zero, negative values and values above 10 give the integer format "0".
        /// </summary>
        private static string GetNumberFormat(int dps)
        {
            int tmp = dps;
            switch (tmp)
            {
                case 1:
                    return "0.0";
                case 2:
                    return "0.00";
                case 3:
                    return "0.000";
                case 4:
                    return "0.0000";
                case 5:
                    return "0.00000";
                case 6:
                    return "0.000000";
                case 7:
                    return "0.0000000";
                case 8:
                    return "0.00000000";
                case 9:
                    return "0.000000000";
                case 10:
                    return "0.0000000000";
                default:
                    return "0";
            }
        }
        /// <summary>
        /// Writes one row per channel: the tag merged across A:B, the unit in C and, for analog
        /// channels only, the engineering range in D. With 2 decimal places a range of 0 to 100
        /// becomes "0.00 - 100.00"; a log-scale low value of 0.001 becomes "1.00E-03". With 0
        /// decimal places the values use their default ToString.
        /// </summary>
        private static void FillHeader(SpreadSheetGenerator sgen, ChannelHeader channelHeader, int rowCounter, int sheetNo)
        {

            sgen.WriteToSpreadsheet(channelHeader.Tag, "A" + rowCounter.ToString() + ":B" + rowCounter.ToString(), true, sheetNo);
            sgen.WriteToSpreadsheet(channelHeader.Unit, "C" + rowCounter.ToString(), sheetNo);


            if (channelHeader.ChannelType == ChannelType.Analog)
            {
                int dps = channelHeader.EngRangeDps;
                StringBuilder valueFormat = new StringBuilder();
                valueFormat.Append("0.");
                string lower;
                string upper;

                if (channelHeader.IsLogScale)
                {
                    lower = channelHeader.EngRangeLow.ToString("0.00E+00");
                    upper = channelHeader.EngRangeHigh.ToString("0.00E+00");
                }
                else if (dps != 0)
                {
                    for (int i = 1; i <= dps; i++)
                    {
                        valueFormat.Append("0");
                    }

                    string valueFormatString = valueFormat.ToString();
                    lower = channelHeader.EngRangeLow.ToString(valueFormatString);
                    upper = channelHeader.EngRangeHigh.ToString(valueFormatString);
                }
                else
                {
                    lower = channelHeader.EngRangeLow.ToString();
                    upper = channelHeader.EngRangeHigh.ToString();
                }
                sgen.WriteToSpreadsheet(lower + " - " + upper, "D" + rowCounter.ToString(), sheetNo);
            }
        }

        //This method will create Tag column headers
        private void CreateHeaderColumns(SpreadSheetGenerator spreadSheetGenerator, Int32 listCount, int sheetNo)
        {
            //These empty rows are to display max/min
            spreadSheetGenerator.InsertValue("", "A2:B2", false, true, sheetNo);
            spreadSheetGenerator.InsertValue("", "A2:B2", false, true, sheetNo);
            spreadSheetGenerator.InsertValue("", "A2:B2", false, true, sheetNo);

            // One further InsertValue call per listCount, after the three fixed ones above.
            for (int nCount = 0; nCount < listCount; nCount++)
            {
                spreadSheetGenerator.InsertValue("", "A2:B2", false, true, sheetNo);
            }


            WriteSignatureInfo(spreadSheetGenerator, sheetNo);

            string channelTag = LanguageStringManager.GetNlsString("channel_tag");
            string unit = LanguageStringManager.GetNlsString("unit");
            string range = LanguageStringManager.GetNlsString("range");

            // Captions line up with FillHeader's columns: tag across A:B, unit in C and range in
            // D.
            spreadSheetGenerator.WriteToSpreadsheet(channelTag, "A2:B2", true, true, sheetNo);
            spreadSheetGenerator.WriteToSpreadsheet(unit, "C2", false, true, sheetNo);
            spreadSheetGenerator.WriteToSpreadsheet(range, "D2", false, true, sheetNo);
        }

        //======THIS PART WILL FILL THE SIGNATURE INFO ROW=========---------------------
        private void WriteSignatureInfo(SpreadSheetGenerator spreadSheetGenerator, int sheetNo)
        {
            // --Batch detail isIntegrityOK, isChecksumValid
            string dataIntegrity;
            Color foreColour;
            if (_hiDataChartFlag.isFileIntegrityOK && _hiDataChartFlag.isCheckSumValid)
            {
                dataIntegrity = LanguageStringManager.GetNlsString("data_integrity_valid");
                foreColour = Color.White;
            }
            else
            {
                dataIntegrity = LanguageStringManager.GetNlsString("data_integrity_invalid");
                foreColour = Color.Red;
            }
            spreadSheetGenerator.WriteToSpreadsheet(dataIntegrity, "A1:C1", true, true, sheetNo, foreColour, Color.DarkBlue);

        }

        /// <summary>
        /// Shifts a five-slot list of recent folders. Slots A, B, C, D, E with the combo text F
        /// become F, A, B, C, D, so E is dropped. The raw combo text is stored, not the normalized
        /// folder, and repeats are not removed; GetExportLocations collapses them when reading the
        /// settings.
        /// </summary>
        private void SaveExportLocation()
        {
            //resetting all entries by assigning existing value to the next item

            Properties.Settings.Default.ExportLocation5 = Properties.Settings.Default.ExportLocation4;
            Properties.Settings.Default.ExportLocation4 = Properties.Settings.Default.ExportLocation3;
            Properties.Settings.Default.ExportLocation3 = Properties.Settings.Default.ExportLocation2;
            Properties.Settings.Default.ExportLocation2 = Properties.Settings.Default.ExportLocation1;
            Properties.Settings.Default.ExportLocation1 = comboBoxLocation.Text;
            Properties.Settings.Default.Save();
        }


        private void okButton_Click(object sender, EventArgs e)
        {
            //If location ends with double backslash, then it creates problem in file save. Insert cods to remove double backslash if any.
            string tempLocation = comboBoxLocation.Text.Trim();
            // Returns inside this block keep the dialog open for another try; all other paths
            // reach the Close call at the end, including a successful export and the two caught
            // exception types.
            try
            {
                // Every doubled backslash is collapsed, except the one that starts a network path,
                // and a trailing one is removed, so the "\\" added before the file name gives a
                // single separator.
                if (tempLocation.Contains(@"\\"))
                {
                    tempLocation = (tempLocation.StartsWith(@"\\") ? @"\" : "") + tempLocation.Replace(@"\\", @"\");
                }

                // The trailing separator is dropped, so "C:\Data\" becomes "C:\Data" and a drive
                // root "C:\" becomes "C:"; the later "\\" plus name then gives "C:\name.xls".
                if (tempLocation.EndsWith(@"\"))
                {
                    tempLocation = tempLocation.Remove(tempLocation.Length - 1);
                }

                // Both flags are cleared before any check, so a leftover result from an earlier
                // export cannot decide this export's message.
                _isExportSuccessful = false;
                _isExportCancelled = false;
                string message;
                string caption;
                

                if (string.IsNullOrEmpty(tempLocation))
                {
                    message = LanguageStringManager.GetNlsString("please_select_a_location");
                    caption = LanguageStringManager.GetNlsString("select_location");
                    MessageBox.Show(message, caption);
                    comboBoxLocation.Focus();
                    return;
                }

                string tempFileName = fileNameTextBox.Text.Trim();

                // Trims the text again; the result equals tempFileName.
                if (string.IsNullOrEmpty(fileNameTextBox.Text.Trim()))
                {
                    message = LanguageStringManager.GetNlsString("provide_the_name_of_the_file");
                    caption = LanguageStringManager.GetNlsString("file_name_missing");
                    MessageBox.Show(message, caption);
                    fileNameTextBox.Focus();
                    return;
                }


                // A folder that does not exist is created. An IOException, ArgumentException or
                // UnauthorizedAccessException from the creation shows its message and keeps the
                // dialog open.
                if (!Directory.Exists(tempLocation))
                {
                    try
                    {
                        Directory.CreateDirectory(tempLocation);
                    }
                    catch (IOException ex)
                    {
                        string errorCaption = LanguageStringManager.GetNlsString("error");
                        MessageBox.Show(ex.Message, errorCaption);
                        return;
                    }
                    catch (ArgumentException ex)
                    {
                        string errorCaption = LanguageStringManager.GetNlsString("error");
                        MessageBox.Show(ex.Message, errorCaption);
                        return;
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        string errorCaption = LanguageStringManager.GetNlsString("error");
                        MessageBox.Show(ex.Message, errorCaption);
                        return;
                    }
                }


                // Runs before the overwrite question and before the export, so the folder is
                // recorded even when the user then declines to replace the file.
                SaveExportLocation();
                var info = new FileInfo(tempLocation + "\\" + tempFileName + ".xls");

                //---Excel FILE EXIST-------
                //----if file exist then check for user choice
                if (info.Exists)
                {
                    message = LanguageStringManager.GetNlsString("file_exists_replace");
                    caption = LanguageStringManager.GetNlsString("file_exists");
                    // No and Cancel both return without exporting and leave the dialog open.
                    if (MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }
                }

                //----Check whether the location already exists or not
                int itemExist = comboBoxLocation.Items.IndexOf(tempLocation);
                if (itemExist == -1)
                {
                    if (comboBoxLocation.Items.Count < 5)
                    {
                        comboBoxLocation.Items.Add(comboBoxLocation.Text);
                    }
                    else
                    {
                        comboBoxLocation.Items.RemoveAt(comboBoxLocation.Items.Count - 1);
                        comboBoxLocation.Items.Add(comboBoxLocation.Text);
                    }
                }

                // The three log exports run on the UI thread and return only when their workbook
                // is closed; the progress bar stays hidden for them.
                if (_exportDataType == ExportDataType.AuditLog)
                {
                    ExportAuditLogData(tempLocation, tempFileName);
                }
                else if (_exportDataType == ExportDataType.AlarmLog)
                {
                    ExportAlarmLogData(tempLocation, tempFileName);
                }
                else if (_exportDataType == ExportDataType.TotalizerLog)
                {
                    ExportTotalizerLogData(tempLocation, tempFileName);
                }
                else
                {

                    if ((radioButtonSpecifyDateRange.Checked))
                    {
                        //-- To get startDate and end Date and its Format for the Specify Date
                        string errormessage = LanguageStringManager.GetNlsString("selected_dates_are_outside_the_range") + " "
                                 + ZedGraph.XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate) + " " + LanguageStringManager.GetNlsString("and") + " "
                            + ZedGraph.XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);
                        // Each picker must lie within the trace's start and end, inclusive. The
                        // message names the chart's start and end instead. The start check shows
                        // an OK-only box, so the branch is always taken: the start picker is set
                        // to the chart start and the click ends. For the end picker, OK sets it to
                        // the chart end, and OK or Cancel both end the click.
                        if (dateTimePicker1.Value >= ZedGraph.XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate) && dateTimePicker1.Value <= ZedGraph.XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate))
                        {
                            // The value passes through PrintDG.FormatDate and back through
                            // DateTime.Parse, so _startDate keeps only what that text carries.
                            _startDate = DateTime.Parse(PrintDG.FormatDate(dateTimePicker1.Value));
                        }
                        else if (MessageBox.Show(errormessage, LanguageStringManager.GetNlsString("data_export"), MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK)
                        {
                            dateTimePicker1.Value = DateTime.Parse(PrintDG.FormatDate(ZedGraph.XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate)));
                            return;
                        }
                        if (dateTimePicker2.Value >= ZedGraph.XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate) && dateTimePicker2.Value <= ZedGraph.XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate))
                        {
                            _endDate = DateTime.Parse(PrintDG.FormatDate(dateTimePicker2.Value));

                        }
                        else
                        {
                            if (MessageBox.Show(errormessage, LanguageStringManager.GetNlsString("data_export"), MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                            {
                                dateTimePicker2.Value = DateTime.Parse(PrintDG.FormatDate(ZedGraph.XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate)));
                            }
                            return;
                        }
                    }
                    // For "all", the disabled pickers still hold the trace start and end from
                    // AssignOriginalDateTimeValue, and those become the query range.
                    if ((radioButtonAll.Checked))
                    {
                        _startDate = DateTime.Parse(PrintDG.FormatDate(dateTimePicker1.Value));
                        _endDate = DateTime.Parse(PrintDG.FormatDate(dateTimePicker2.Value));
                    }
                    LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("data_export_started"), true);
                    LogManager.ApplicationLog.CloseLogFile();
                    // Set right before the thread starts, because ExportChartData reads its path
                    // from these fields.
                    _exportLocation = tempLocation;
                    _exportFileName = tempFileName;

                    // Copied on the UI thread so that GetChannelData gets the index as an
                    // argument.
                    _selectedIndex = DataTypecomboBox.SelectedIndex;
                    _exportThread = new Thread(ExportChartData);
                    progressBar1.Visible = true;
                    buttonExportToExcel.Enabled = false;
                    // The export button is disabled before the message pump below, so a second
                    // click cannot start another export while this one runs; the Marquee progress
                    // bar animates meanwhile.
                    _exportThread.Start();

                    // Pumping messages keeps the form responsive, and buttonClose_Click runs
                    // inside this loop; it sets _isExportCancelled during the DoEvents call,
                    // before IsAlive is tested again.
                    while (_exportThread.IsAlive)
                    {
                        Application.DoEvents();
                    }
                    // A cancel aborts the worker before its own cleanup, so its unsaved workbook's
                    // Excel is released and ended here.
                    if (_isExportCancelled && _exportSpreadsheet != null)
                    {
                        _exportSpreadsheet.KillExcelProcess();
                        _exportSpreadsheet.KillProcess("Excel");
                    }

                    progressBar1.Visible = false;

                    buttonExportToExcel.Enabled = true;
                    LogManager.ApplicationLog.Write(LanguageStringManager.GetNlsString("data_export_finished"), true);
                    LogManager.ApplicationLog.CloseLogFile();
                }

                // The status message appears only when the export was not cancelled. A log export
                // that stopped early, for example with a "data unavailable" box, still leaves
                // _isExportSuccessful false and so also shows the failure message.
                if (_isExportCancelled == false)
                {
                    if (_isExportSuccessful)
                    {
                        message = LanguageStringManager.GetNlsString("export_completed");
                        caption = LanguageStringManager.GetNlsString("export_status");
                        MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        message = LanguageStringManager.GetNlsString("export_failed");
                        caption = LanguageStringManager.GetNlsString("export_status");
                        MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (IOException ex)
            {
                // Both handlers show the message and log it under the code ERR-154001, then fall
                // through to Close.
                MessageBox.Show(ex.Message);
                LogManager.ApplicationLog.Write("ERR-154001: " + ex.Message, true);
                LogManager.ApplicationLog.CloseLogFile();
            }
            catch (ThreadStateException ex)
            {
                MessageBox.Show(ex.Message);
                LogManager.ApplicationLog.Write("ERR-154001: " + ex.Message, true);
                LogManager.ApplicationLog.CloseLogFile();
            }
            Close();
        }

        /// <summary>
        /// Works on a copy of the alarm table with its last two columns removed, so the caller's
        /// table is left unchanged. The layout is instrument serial, tag and process group in B1 to
        /// B3, captions on row 5 and data from row 6. A null table or an empty date range returns
        /// before any workbook is opened, leaving the success flag false.
        /// </summary>
        private void ExportAlarmLogData(string location, string fileName)
        {
            if (_dtAlarmLog == null)
            {
                return;
            }

            var spreadsheetGenerator = new SpreadSheetGenerator();
            var excelArrayImporter = new ExcelArrayImporter();
            progressBar1.Minimum = 0;
            object[,] logDataInArray;

            DataTable copyTable = _dtAlarmLog.Copy();

            copyTable.Columns.RemoveAt(copyTable.Columns.Count - 1);
            copyTable.Columns.RemoveAt(copyTable.Columns.Count - 1);

            // The maximum counts the rows of the whole table; this method does not move the bar's
            // value.
            progressBar1.Maximum = _dtAlarmLog.Rows.Count;
            if ((radioButtonSpecifyDateRange.Checked))
            {
                DataView view = copyTable.DefaultView;
                // Compares column DateTime1 with both picker values written as text in single
                // quotes; both ends are inclusive.
                string filter = "DateTime1 >= '" + dateTimePicker1.Value + "' and DateTime1 <='" + dateTimePicker2.Value + "'";
                view.RowFilter = filter;
                DataTable dt = view.ToTable();
                logDataInArray = excelArrayImporter.GetLogDatainArray(dt);

                // The array has already been built at this point, but an empty result returns
                // before the workbook is opened, so no file is written.
                if (dt.Rows.Count == 0)
                {
                    UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("data_unavailable"));
                    return;
                }
            }
            else
            {
                logDataInArray = excelArrayImporter.GetLogDatainArray(copyTable);
            }

            spreadsheetGenerator.OpenSpreadsheet(location + "\\" + fileName + ".xls");
            string[] tempString = _instrumentName.Split(new[] { '(', ')' });
            // The data goes in from row 6, and the captions follow afterwards on rows 1 to 5, so
            // the two parts do not overlap.
            spreadsheetGenerator.WriteArrayToSpreadSheet(logDataInArray, 6, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tempString[1], "B1", false, false, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tempString[0], "B2", false, false, 1);
            spreadsheetGenerator.WriteToSpreadsheet(_processGroup, "B3", false, false, 1);

            CreateAlarmLogHeader(spreadsheetGenerator);

            // Columns A to H get width 20, matching the eight captions in A5 to H5.
            spreadsheetGenerator.SetSpreadsheetCellWidth(1, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(2, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(3, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(4, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(5, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(6, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(7, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(8, 20);

            string currentCulture = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;

            string dateTimeFormat = currentCulture + " HH:mm:ss";
            // Column 1 carries the log timestamps and gets the culture's short date followed by
            // 24-hour time.
            spreadsheetGenerator.ApplyFormat(1, dateTimeFormat);

            _isExportSuccessful = spreadsheetGenerator.CloseSpreadsheet();
            spreadsheetGenerator.KillExcelProcess();
        }

        /// <summary>
        /// Writes the labels for the three info rows in A1 to A3 and eight column captions in A5 to
        /// H5.
        /// </summary>
        private static void CreateAlarmLogHeader(SpreadSheetGenerator spreadsheetGenerator)
        {
            string instSerialNumber = LanguageStringManager.GetNlsString("instrument_serial_number");
            string instTag = LanguageStringManager.GetNlsString("instrument_tag");
            string processGroup = LanguageStringManager.GetNlsString("process_group");
            string date = LanguageStringManager.GetNlsString("date_slash_time");
            string eventStr = LanguageStringManager.GetNlsString("event1");
            string description = LanguageStringManager.GetNlsString("description");
            string opId = LanguageStringManager.GetNlsString("operator_id");
            string tripValue = LanguageStringManager.GetNlsString("trip_value");
            string units = LanguageStringManager.GetNlsString("units");
            string state = LanguageStringManager.GetNlsString("state");
            string ack = LanguageStringManager.GetNlsString("ack");

            spreadsheetGenerator.WriteToSpreadsheet(instSerialNumber, "A1", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(instTag, "A2", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(processGroup, "A3", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(date, "A5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(eventStr, "B5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(description, "C5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(opId, "D5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tripValue, "E5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(units, "F5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(state, "G5", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(ack, "H5", false, true, 1);
        }

        /// <summary>
        /// Same flow as the alarm export with three differences: no columns are removed, the "all"
        /// case hands the caller's table itself to the importer rather than the copy, and the
        /// layout is shifted up one row, with B1 and B2 for serial and tag, captions on row 4 and
        /// data from row 5.
        /// </summary>
        private void ExportAuditLogData(string location, string fileName)
        {
            if (_dtAuditLog == null)
            {
                return;
            }

            var spreadsheetGenerator = new SpreadSheetGenerator();
            var excelArrayImporter = new ExcelArrayImporter();
            progressBar1.Minimum = 0;
            progressBar1.Maximum = _dtAuditLog.Rows.Count;
            object[,] logDataInArray;

            DataTable copyTable = _dtAuditLog.Copy();

            if ((radioButtonSpecifyDateRange.Checked))
            {
                DataView view = copyTable.DefaultView;
                string filter = "DateTime1 >= '" + dateTimePicker1.Value + "' and DateTime1 <='" + dateTimePicker2.Value + "'";
                view.RowFilter = filter;
                DataTable dt = view.ToTable();
                logDataInArray = excelArrayImporter.GetLogDatainArray(dt);

                if (dt.Rows.Count == 0)
                {
                    UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("data_unavailable"));
                    return;
                }
            }
            else
            {
                // Uses _dtAuditLog directly; only the filtered branch reads through the copy.
                logDataInArray = excelArrayImporter.GetLogDatainArray(_dtAuditLog);
            }

            spreadsheetGenerator.OpenSpreadsheet(location + "\\" + fileName + ".xls");
            string[] tempString = _instrumentName.Split(new[] { '(', ')' });
            spreadsheetGenerator.WriteArrayToSpreadSheet(logDataInArray, 5, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tempString[1], "B1", false, false, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tempString[0], "B2", false, false, 1);
            // The captions are written after the data, in A1, A2 and on row 4.
            CreateAuditLogHeader(spreadsheetGenerator);

            spreadsheetGenerator.SetSpreadsheetCellWidth(1, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(2, 25);
            spreadsheetGenerator.SetSpreadsheetCellWidth(3, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(4, 20);

            string currentCulture = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string dateTimeFormat = currentCulture + " HH:mm:ss";
            spreadsheetGenerator.ApplyFormat(1, dateTimeFormat);

            _isExportSuccessful = spreadsheetGenerator.CloseSpreadsheet();
            spreadsheetGenerator.KillExcelProcess();
        }

        /// <summary>
        /// Writes the serial and tag labels in A1 and A2 and five column captions in A4 to E4.
        /// </summary>
        private static void CreateAuditLogHeader(SpreadSheetGenerator spreadsheetGenerator)
        {
            string instSerialNo = LanguageStringManager.GetNlsString("instrument_serial_number");
            string instTag = LanguageStringManager.GetNlsString("instrument_tag");
            string date = LanguageStringManager.GetNlsString("date_slash_time");
            string eventStr = LanguageStringManager.GetNlsString("event1");
            string description = LanguageStringManager.GetNlsString("description");
            string opId = LanguageStringManager.GetNlsString("operator_id");
            string instrument = LanguageStringManager.GetNlsString("instrument");

            spreadsheetGenerator.WriteToSpreadsheet(instSerialNo, "A1", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(instTag, "A2", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(date, "A4", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(eventStr, "B4", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(description, "C4", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(opId, "D4", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(instrument, "E4", false, true, 1);
        }

        /// <summary>
        /// Same shape as the audit export, reading TotalizerLogTable: B1 and B2 hold serial and
        /// tag, captions go on row 4 and data from row 5. Its column captions come from
        /// CreateTotalizerLogHeader.
        /// </summary>
        private void ExportTotalizerLogData(string location, string fileName)
        {
            if (TotalizerLogTable == null)
            {
                return;
            }

            var spreadsheetGenerator = new SpreadSheetGenerator();
            var excelArrayImporter = new ExcelArrayImporter();

            progressBar1.Minimum = 0;
            progressBar1.Maximum = TotalizerLogTable.Rows.Count;
            object[,] logDataInArray;

            DataTable copyTable = TotalizerLogTable.Copy();

            if ((radioButtonSpecifyDateRange.Checked))
            {
                DataView view = copyTable.DefaultView;
                string filter = "DateTime1 >= '" + dateTimePicker1.Value + "' and DateTime1 <='" + dateTimePicker2.Value + "'";
                view.RowFilter = filter;
                DataTable dt = view.ToTable();
                logDataInArray = excelArrayImporter.GetLogDatainArray(dt);

                if (dt.Rows.Count == 0)
                {
                    UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("data_unavailable"));
                    return;
                }
            }
            else
            {
                logDataInArray = excelArrayImporter.GetLogDatainArray(TotalizerLogTable);
            }

            spreadsheetGenerator.OpenSpreadsheet(location + "\\" + fileName + ".xls");
            string[] tempString = _instrumentName.Split(new[] { '(', ')' });
            spreadsheetGenerator.WriteArrayToSpreadSheet(logDataInArray, 5, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tempString[1], "B1", false, false, 1);
            spreadsheetGenerator.WriteToSpreadsheet(tempString[0], "B2", false, false, 1);
            CreateTotalizerLogHeader(spreadsheetGenerator);

            spreadsheetGenerator.SetSpreadsheetCellWidth(1, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(2, 25);
            spreadsheetGenerator.SetSpreadsheetCellWidth(3, 20);
            spreadsheetGenerator.SetSpreadsheetCellWidth(4, 20);

            string currentCulture = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string dateTimeFormat = currentCulture + " HH:mm:ss";
            spreadsheetGenerator.ApplyFormat(1, dateTimeFormat);

            _isExportSuccessful = spreadsheetGenerator.CloseSpreadsheet();
            spreadsheetGenerator.KillExcelProcess();
        }

        /// <summary>
        /// Writes the serial and tag labels and the date caption in A4. columnCounter starts at 66
        /// ('B') and rises once per caption, so the 16 remaining captions fill B4 to Q4, with
        /// "process_group" last in Q4.
        /// </summary>
        private void CreateTotalizerLogHeader(SpreadSheetGenerator spreadsheetGenerator)
        {
            string instSerialNo = LanguageStringManager.GetNlsString("instrument_serial_number");
            string instTag = LanguageStringManager.GetNlsString("instrument_tag");
            string date = LanguageStringManager.GetNlsString("date_slash_time");

            spreadsheetGenerator.WriteToSpreadsheet(instSerialNo, "A1", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(instTag, "A2", false, true, 1);
            spreadsheetGenerator.WriteToSpreadsheet(date, "A4", false, true, 1);

            int columnCounter = 66;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("totalize_tag"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("source_tag"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("batch_total"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("total_units"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("max_value"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("max_date"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("max_time"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("min_value"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("min_date"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("min_time"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("average"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("units"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("secure_total"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("events"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("instrument"), (char)(columnCounter) + "4", false, true, 1);
            columnCounter++;
            spreadsheetGenerator.WriteToSpreadsheet(LanguageStringManager.GetNlsString("process_group"), (char)(columnCounter) + "4", false, true, 1);
        }

        /// <summary>
        /// Each handler acts only when its own button becomes checked. The two buttons share a
        /// group, so checking one unchecks the other, both events fire, and the pickers follow
        /// whichever is checked.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if ((radioButtonSpecifyDateRange.Checked))
            {
                dateTimePicker1.Enabled = true;
                dateTimePicker2.Enabled = true;
            }
        }

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if ((radioButtonAll.Checked))
            {
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
            }
        }


        /// <summary>
        /// Only the text changes here; the folder joins the list and the saved settings when an
        /// export is started.
        /// </summary>
        private void browseButton_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                comboBoxLocation.Text = folderBrowserDialog1.SelectedPath;
            }
        }


        /// <summary>
        /// Index 0, the current chart window or a log type's single entry, turns off every date
        /// control. Index 1 enables the radio buttons and lets the pickers follow them. Both paths
        /// reset the pickers to the trace range, so a range typed earlier is discarded.
        /// </summary>
        private void DataTypecomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DataTypecomboBox.SelectedIndex == 0)
            {
                radioButtonAll.Enabled = false;
                radioButtonSpecifyDateRange.Enabled = false;
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
                AssignOriginalDateTimeValue();
            }
            else
            {
                radioButtonAll.Enabled = true;
                radioButtonSpecifyDateRange.Enabled = true;

                if ((radioButtonAll.Checked))
                {
                    dateTimePicker1.Enabled = false;
                    dateTimePicker2.Enabled = false;
                }
                else
                {
                    dateTimePicker1.Enabled = true;
                    dateTimePicker2.Enabled = true;
                }
                AssignOriginalDateTimeValue();
            }
        }

        /// <summary>
        /// The trace start and end are Excel date numbers, converted by ZedGraph before they are
        /// put into the pickers.
        /// </summary>
        private void AssignOriginalDateTimeValue()
        {
            dateTimePicker1.Value = ZedGraph.XDate.XLDateToDateTime(_chartTraceInfo.traceStartDate);
            dateTimePicker2.Value = ZedGraph.XDate.XLDateToDateTime(_chartTraceInfo.traceEndDate);
        }
        #endregion

        //========THIS IS TO GET DATA AND CHANNEL HEADER==================
        ArrayList _channelHeaderCollection = new ArrayList();
        /// <summary>
        /// Set by okButton_Click before the worker starts, then passed by ref to the tabular data
        /// query, which can change them.
        /// </summary>
        DateTime _startDate = DateTime.Now;
        DateTime _endDate = DateTime.Now;
        /// <summary>
        /// Index 0 queries the chart window, using local copies of the chart start and end so that
        /// changes made through ref do not reach any field; _min is also passed by ref. Otherwise
        /// both radio choices run the same query over _startDate to _endDate at the slowest sample
        /// rate. The header collections and the sample rate are read from tabularChannelData after
        /// whichever query ran.
        /// </summary>
        private DataTable GetChannelData(out SampleRateType sampleRateType, out ArrayList fileHeaderCollection, int selectedIndex)
        {
            var tabularChannelData = new TabularChannelData();
            var dt = new DataTable();

            if (selectedIndex == 0)
            {
                DateTime startDate = ZedGraph.XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate);
                DateTime endDate = ZedGraph.XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);

                dt = tabularChannelData.GetCurrentChartData(ref _hiDataChartFlag, ref _chartTraceInfo, ref _serializableObject, ref _chartDetailsInfo, ref startDate, ref endDate, ref _min);
            }
            else if (radioButtonAll.Checked)
            {
                dt = tabularChannelData.GetDataForSpecificDateRangeAndTabularDataAll(ref _hiDataChartFlag, ref _chartTraceInfo, ref _serializableObject, ref _startDate, ref _endDate, _chartDetailsInfo.slowestSampleRate);
            }
            else if (radioButtonSpecifyDateRange.Checked)
            {
                dt = tabularChannelData.GetDataForSpecificDateRangeAndTabularDataAll(ref _hiDataChartFlag, ref _chartTraceInfo, ref _serializableObject, ref _startDate, ref _endDate, _chartDetailsInfo.slowestSampleRate);
            }

            fileHeaderCollection = tabularChannelData.FileHeaderCollection;
            _channelHeaderCollection = tabularChannelData.ChannelHeaderCollection;
            Application.DoEvents();
            sampleRateType = tabularChannelData.SampleRateType;

            return dt;
        }

        /// <summary>
        /// The button's DialogResult is Cancel and it is the form's CancelButton, so closing does
        /// not depend on this handler. While the worker is alive, Yes aborts it, skipping the
        /// worker's own close and Excel shutdown, and marks the export cancelled for
        /// okButton_Click; No clears the flag and the export goes on.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            if (_exportThread != null && _exportThread.IsAlive)
            {
                string message = LanguageStringManager.GetNlsString("are_you_sure_to_cancel_the_export");
                string caption = LanguageStringManager.GetNlsString("export_cancel");

                if (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _exportThread.Abort();
                    _isExportCancelled = true;
                }
                else
                {
                    _isExportCancelled = false;
                }
            }
        }
    }
}
