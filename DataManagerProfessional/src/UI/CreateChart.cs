/*
 * Builds the dialog that defines a chart's traces, type and start, and prepares the scroll points
 * the chart pages through. The trace table is the state all handlers share. Add, Delete and
 * Template replace or change it and redisplay it through ShowTraces, which also takes the earliest
 * start and latest end with FindTraceDates; Edit changes the selected row in place. OK checks the
 * start against those dates, stores the results and calls the owner's unsubscribe and subscribe
 * delegates before it starts the worker. The worker counts samples with CountSamples and publishes
 * ScrollInfo, ScrollInfoPoints and ScrollBarMax.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// The owner assigns these delegate types to the public fields below; this dialog only invokes
    /// them.
    /// </summary>
    public delegate void SubscribeBackgroundWorkerforCreateChart();
    public delegate void UnSubscribeBackgroundWorkerforCreateChart();
    public delegate bool DeserializeFile(string fileName);
    public delegate void InstantKeyForTemplate();

    /// <summary>
    /// The new-chart dialog: the chart title (ChartTitleInput), its traces (added from the
    /// database with SourceData, edited with EditTrace), the chart type and the start date. OK
    /// refuses a chart without traces or a start outside the traces' dates; otherwise it sets the
    /// chart's range and starts backgroundWorker1, which works out the scroll steps (ScrollInfo):
    /// the times at which each step of half MaximumRecordsRead samples begins, counted back from
    /// the newest sample, with the chart's first time and the chosen start among them.
    /// </summary>
    public class CreateChart : Form
    {
        /// <summary>
        /// Taken from the constructor's ref arguments. The dialog sets flags on the first and the
        /// chart range on the third, and reads the duplicate trace table from the fourth after a
        /// template loads.
        /// </summary>
        private readonly HiDataChartFlags _hiDataChartFlags;
        private readonly ChartSettingsUIInfo _chartSettingsUIInfo;
        private readonly ChartDetailsInfo _chartDetailsInfo;
        private readonly ChartTraceInfo _chartTraceInfo;
        /// <summary>
        /// Set by FindTraceDates. They are valid only after it has run on a non-empty trace list.
        /// </summary>
        private DateTime _chartMin;
        private DateTime _chartMax;

        public SubscribeBackgroundWorkerforCreateChart SubscribeBackgroundworkerDelegate;
        public UnSubscribeBackgroundWorkerforCreateChart UnsubscribeBackgroundworkerDelegate;
        public DeserializeFile DelegateFile;
        public InstantKeyForTemplate InstantKeyDelegate;

        /// <summary>
        /// Columns read or written here: StartDate, EndDate, FileList (an ArrayList of file names),
        /// Range, RangeLow, RangeHigh, Width, ColorValue and TraceID.
        /// </summary>
        public DataTable DataTableTraceList = HiDataChartHelper.CreateTraceListTableStructure();
        public ArrayList ChartList = new ArrayList();
        public int SelectedChartType;
        /// <summary>
        /// 0: the traces come from the database (a chart of them can be saved).
        /// </summary>
        public int SelectedDataSource;
        public DateTime SelectedChartStartDate;
        /// <summary>
        /// Parallel lists: entry i of the start list and entry i of the end list bound one
        /// daylight-saving period, which DoWork tests in that order.
        /// </summary>
        public ArrayList DLSavingStartTimeArray = new ArrayList();
        public ArrayList DLSavingEndTimeArray = new ArrayList();
        /// <summary>
        /// Ascending and free of duplicates once the worker finishes. ScrollInfoPoints is a
        /// separate list holding the same times.
        /// </summary>
        public List<DateTime> ScrollInfo = new List<DateTime>();
        public List<DateTime> ScrollInfoPoints = new List<DateTime>();
        /// <summary>
        /// Two less than the number of scroll points; 7 points give 5.
        /// </summary>
        public int ScrollBarMax;
        public BackgroundWorker backgroundWorker1 = new BackgroundWorker();

        private readonly TextBox textBoxTitle = new TextBox { ReadOnly = true, Location = new Point(110, 12), Width = 330 };
        private readonly DataGridView dataGridViewTraces = new DataGridView { Location = new Point(12, 44), Size = new Size(520, 220),
            ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private readonly ComboBox comboBoxChartType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(140, 306), Width = 160 };
        private readonly DateTimePicker dateTimePickerStartDate = new DateTimePicker { Format = DateTimePickerFormat.Custom, Location = new Point(140, 336), Width = 200 };
        internal readonly Label labelMessage = new Label { ForeColor = Color.Red, Location = new Point(12, 368), Size = new Size(520, 32) };

        public CreateChart(ref HiDataChartFlags hiDataChartFlags, ref ChartSettingsUIInfo chartSettingsUIInfo, ref ChartDayLightRange chartDayLightRange,
            ref ChartDetailsInfo chartDetailsInfo, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObject)
        {
            _hiDataChartFlags = hiDataChartFlags;
            _chartSettingsUIInfo = chartSettingsUIInfo;
            _chartDetailsInfo = chartDetailsInfo;
            _chartTraceInfo = chartTraceInfo;
            // Only the step calculation is attached here; the owner's handlers arrive through
            // SubscribeBackgroundworkerDelegate on OK.
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;

            Button buttonTitle = new Button { Text = "...", Location = new Point(446, 10), Width = 40 };
            buttonTitle.Click += buttonTitle_Click;
            Button buttonAdd = new Button { Text = LanguageStringManager.GetNlsString("add"), Location = new Point(12, 272), AutoSize = true };
            buttonAdd.Click += buttonAdd_Click;
            Button buttonEdit = new Button { Text = LanguageStringManager.GetNlsString("edit_trace"), Location = new Point(112, 272), AutoSize = true };
            buttonEdit.Click += buttonEdit_Click;
            Button buttonRemove = new Button { Text = LanguageStringManager.GetNlsString("delete"), Location = new Point(212, 272), AutoSize = true };
            buttonRemove.Click += buttonRemove_Click;
            Button buttonTemplate = new Button { Text = LanguageStringManager.GetNlsString("template"), Location = new Point(312, 272), AutoSize = true };
            buttonTemplate.Click += buttonTemplate_Click;
            Button buttonOK = new Button { Text = LanguageStringManager.GetNlsString("ok"), Location = new Point(366, 408), Width = 80 };
            buttonOK.Click += buttonOK_Click;
            Button buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), Location = new Point(452, 408), Width = 80, DialogResult = DialogResult.Cancel };
            comboBoxChartType.Items.AddRange(new object[] { LanguageStringManager.GetNlsString("linear"), LanguageStringManager.GetNlsString("logarithmic") });
            dateTimePickerStartDate.CustomFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " HH:mm:ss";
            textBoxTitle.Text = LanguageStringManager.GetNlsString("untitled");

            Controls.AddRange(new Control[] {
                new Label { Text = LanguageStringManager.GetNlsString("chart_title"), Location = new Point(12, 14), Width = 95 }, textBoxTitle, buttonTitle,
                dataGridViewTraces, buttonAdd, buttonEdit, buttonRemove, buttonTemplate,
                new Label { Text = LanguageStringManager.GetNlsString("chart_type"), Location = new Point(12, 308), Width = 125 }, comboBoxChartType,
                new Label { Text = LanguageStringManager.GetNlsString("start_date"), Location = new Point(12, 338), Width = 125 }, dateTimePickerStartDate,
                labelMessage, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(544, 444);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageStringManager.GetNlsString("new_chart");
            Load += CreateChart_Load;
        }

        /// <summary>
        /// Shows the traces the chart has (an edit passes them in DataTableTraceList) and its type
        /// and start; a trace list only changes with Add or Delete.
        /// </summary>
        private void CreateChart_Load(object sender, EventArgs e)
        {
            _hiDataChartFlags.isTraceListChanged = false;
            labelMessage.Text = string.Empty;
            // Any type other than 1 shows as linear.
            comboBoxChartType.SelectedIndex = SelectedChartType == 1 ? 1 : 0;
            ShowTraces(SelectedChartStartDate);
        }

        private void ShowTraces(DateTime startDate)
        {
            dataGridViewTraces.DataSource = DataTableTraceList;
            foreach (DataGridViewColumn column in dataGridViewTraces.Columns)
                column.Visible = column.Index >= 1 && column.Index <= 8 && column.Index != 6;
            if (DataTableTraceList.Rows.Count > 0)
                FindTraceDates();
            // A given start wins. Add, Delete and Template pass MinValue, so the picker resets to
            // the earliest trace start, or to now when no trace is left.
            dateTimePickerStartDate.Value = startDate != DateTime.MinValue ? startDate : DataTableTraceList.Rows.Count > 0 ? _chartMin : DateTime.Now;
        }

        /// <summary>
        /// The chart's first and last times: the earliest start and the latest end of the traces.
        /// </summary>
        private void FindTraceDates()
        {
            // Seeded inverted so the first row sets both bounds. With no rows they would stay
            // MaxValue and MinValue, which is why both callers check for rows first.
            _chartMin = DateTime.MaxValue;
            _chartMax = DateTime.MinValue;
            foreach (DataRow row in DataTableTraceList.Rows)
            {
                if ((DateTime)row["StartDate"] < _chartMin)
                    _chartMin = (DateTime)row["StartDate"];
                if ((DateTime)row["EndDate"] > _chartMax)
                    _chartMax = (DateTime)row["EndDate"];
            }
        }

        private void buttonTitle_Click(object sender, EventArgs e)
        {
            ChartTitleInput chartTitleInput = new ChartTitleInput { ChartTitle = textBoxTitle.Text };
            chartTitleInput.ShowDialog(this);
            // An empty answer from the title dialog keeps the current title.
            if (!string.IsNullOrEmpty(chartTitleInput.ChartTitle))
                textBoxTitle.Text = chartTitleInput.ChartTitle;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // A readonly field cannot be passed by ref, so SourceData receives a local variable.
            ChartSettingsUIInfo chartSettingsUIInfo = _chartSettingsUIInfo;
            SourceData sourceData = new SourceData(textBoxTitle.Text, DataTableTraceList, ref chartSettingsUIInfo);
            if (sourceData.ShowDialog(this) != DialogResult.OK)
                return;
            // The returned table replaces the bound one; ShowTraces rebinds the grid to it.
            DataTableTraceList = sourceData.DtTraceList.Copy();
            SelectedDataSource = 0;
            _hiDataChartFlags.isTraceListChanged = true;
            ShowTraces(DateTime.MinValue);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (dataGridViewTraces.SelectedRows.Count == 0)
                return;
            EditTrace editTrace = new EditTrace(dataGridViewTraces.SelectedRows)
            {
                AxisType = comboBoxChartType.SelectedIndex == 1 ? AxisType.Log : AxisType.Linear,
                IsEditChart = _hiDataChartFlags.isEditChart
            };
            if (editTrace.ShowDialog(this) != DialogResult.OK)
                return;
            // The table row is found by the selected grid row's index.
            DataRow row = DataTableTraceList.Rows[dataGridViewTraces.SelectedRows[0].Index];
            // A range containing "/" is left as it is. Any other range is rebuilt from the edited
            // bounds in invariant culture, so 0 and 100 give "0 - 100".
            if (!row["Range"].ToString().Contains("/"))
            {
                row["RangeLow"] = editTrace.RangeLow.ToString(CultureInfo.InvariantCulture);
                row["RangeHigh"] = editTrace.RangeHigh.ToString(CultureInfo.InvariantCulture);
                row["Range"] = row["RangeLow"] + " - " + row["RangeHigh"];
            }
            row["Width"] = editTrace.width;
            row["ColorValue"] = editTrace.Tracecolor.ToArgb();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (dataGridViewTraces.SelectedRows.Count == 0)
                return;
            // TraceIDs are renumbered from 1 in row order, so removing the second of three traces
            // leaves IDs 1 and 2.
            DataTableTraceList.Rows.RemoveAt(dataGridViewTraces.SelectedRows[0].Index);
            for (int i = 0; i < DataTableTraceList.Rows.Count; i++)
                DataTableTraceList.Rows[i]["TraceID"] = i + 1;
            _hiDataChartFlags.isTraceListChanged = true;
            ShowTraces(DateTime.MinValue);
        }

        /// <summary>
        /// A saved chart (.pro) as the new chart's template: the chart loads it through the licence
        /// check (InstantKeyDelegate, then DelegateFile), which shows its message when it refuses.
        /// A loaded template's traces (the chart's duplicateDataTableTraceList) become the dialog's.
        /// </summary>
        private void buttonTemplate_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Filter = "Chart File (*.pro)|*.pro", InitialDirectory = Path.Combine(DatabaseParameters.databaseLocation, "SavedCharts") };
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            // The licence step runs before loading. When DelegateFile returns false, the current
            // trace list stays unchanged.
            InstantKeyDelegate();
            if (!DelegateFile(openFileDialog.FileName))
                return;
            DataTableTraceList = _chartTraceInfo.duplicateDataTableTraceList.Copy();
            _hiDataChartFlags.isTraceListChanged = true;
            ShowTraces(DateTime.MinValue);
        }

        /// <summary>
        /// Refuses, with the reason under the traces, a chart without traces or a start outside
        /// the traces' dates. Otherwise the chart takes the title, type, start and range, the
        /// daylight-saving periods of the traces' files are found, the chart's handlers are put on
        /// backgroundWorker1 and the scroll steps are worked out in it.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (DataTableTraceList.Rows.Count == 0)
            {
                labelMessage.Text = LanguageStringManager.GetNlsString("no_trace_selected");
                return;
            }
            FindTraceDates();
            DateTime startDate = dateTimePickerStartDate.Value;
            // Milliseconds are cut from the earliest start, so a picker value on that same second
            // passes even if it is a fraction earlier.
            if (startDate < _chartMin.AddMilliseconds(-_chartMin.Millisecond))
            {
                labelMessage.Text = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_less_than") + " " + _chartMin;
                return;
            }
            if (startDate > _chartMax)
            {
                labelMessage.Text = LanguageStringManager.GetNlsString("chart_start_date_should_not_be_greater_than") + " " + _chartMax;
                return;
            }

            ChartList = new ArrayList { textBoxTitle.Text };
            SelectedChartType = comboBoxChartType.SelectedIndex;
            // A start that passed only because of that cut is raised to the exact first time: a
            // first time of 10:00:00.400 and a pick of 10:00:00.000 give 10:00:00.400.
            SelectedChartStartDate = startDate < _chartMin ? _chartMin : startDate;
            // The range is stored as ZedGraph XDate doubles, not as DateTime.
            _chartDetailsInfo.chartMin = XDate.DateTimeToXLDate(_chartMin);
            _chartDetailsInfo.chartMax = XDate.DateTimeToXLDate(_chartMax);
            // A holder carrying only the trace list lets the utility compute the periods by ref.
            // Only its two arrays are kept.
            SerializableObjects regions = new SerializableObjects { dataTableTraceList = DataTableTraceList };
            Utility.CalculateDayLightSavingRegions(ref regions);
            DLSavingStartTimeArray = regions.DLSavingStartTimeArray;
            DLSavingEndTimeArray = regions.DLSavingEndTimeArray;

            // The owner's handlers are removed and then added before RunWorkerAsync, so they are
            // in place when the worker runs. The null-conditional skips either delegate when it is
            // unset.
            UnsubscribeBackgroundworkerDelegate?.Invoke();
            SubscribeBackgroundworkerDelegate?.Invoke();
            // Cleared before the worker starts, so a reader waiting for the start never sees the
            // previous run's list.
            ScrollInfo = new List<DateTime>();
            backgroundWorker1.RunWorkerAsync();
            // Setting the result closes the modal dialog while the worker keeps running.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The steps run back from the newest sample in equal times, one for each half
        /// MaximumRecordsRead samples of the trace with the most samples. The chosen start goes in
        /// as the chart takes it (an hour earlier inside a daylight-saving period), because the
        /// chart waits until ScrollInfo holds it.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // A trace's count is the sum over its files, and the largest trace decides. Trace A
            // with 3000 + 4000 samples and trace B with 9000 give 9000.
            int samples = 0;
            foreach (DataRow row in DataTableTraceList.Rows)
            {
                int traceSamples = 0;
                foreach (string fileName in (ArrayList)row["FileList"])
                    traceSamples += CountSamples(fileName);
                samples = Math.Max(samples, traceSamples);
            }
            // Half of MaximumRecordsRead is held to at least 1 to avoid dividing by zero, and
            // there is always at least one step even with no samples. For example, 25000 samples
            // with MaximumRecordsRead 10000 give ceil(25000 / 5000) = 5 steps.
            int steps = Math.Max(1, (int)Math.Ceiling(samples / (double)Math.Max(1, _chartDetailsInfo.MaximumRecordsRead / 2)));
            List<DateTime> scrollInfo = new List<DateTime> { _chartMin };
            for (int step = 0; step < steps; step++)
                scrollInfo.Add(_chartMax - TimeSpan.FromTicks((_chartMax - _chartMin).Ticks / steps * step));

            DateTime start = SelectedChartStartDate;
            for (int i = 0; i < DLSavingStartTimeArray.Count; i++)
            {
                DateTime from = (DateTime)DLSavingStartTimeArray[i];
                DateTime to = (DateTime)DLSavingEndTimeArray[i];
                // Milliseconds are cut from both period bounds but not from the start. Only the
                // first matching period shifts the start, by exactly one hour.
                if (start.Ticks >= from.AddMilliseconds(-from.Millisecond).Ticks && start.Ticks <= to.AddMilliseconds(-to.Millisecond).Ticks)
                {
                    start = start.AddHours(-1);
                    break;
                }
            }
            scrollInfo.Add(start);
            // The sorted set orders the points and merges a start equal to an existing point. With
            // a start of 03:00, the example holds 7 points.
            scrollInfo = new List<DateTime>(new SortedSet<DateTime>(scrollInfo));
            ScrollBarMax = scrollInfo.Count - 2;
            ScrollInfoPoints = new List<DateTime>(scrollInfo);
            // The published list is assigned last, after ScrollBarMax and ScrollInfoPoints are
            // set.
            ScrollInfo = scrollInfo;
        }

        /// <summary>
        /// The samples in a channel file: the lines after the 16 header lines of a CSV file, the
        /// samples of every block of a binary one.
        /// </summary>
        private static int CountSamples(string fileName)
        {
            // CSV files are counted from the parser's record count; other files are read as
            // binary, digital or analog by their channel type.
            if (FileTypeChecker.CheckFileType(fileName) == ArchivedFileTypes.CsvChannelDataFile)
            {
                CsvAnalogFileParser csvParser = new CsvAnalogFileParser();
                csvParser.ReadCsvFile(fileName);
                return csvParser.RecordCounts - 15;
            }
            int samples = 0;
            if (ArchiveFileParser.GetChannelType(fileName) == ChannelType.Digital)
            {
                BinaryDigitalFileParser digitalParser = new BinaryDigitalFileParser();
                digitalParser.ReadFileHeader(fileName);
                // The whole file is loaded before its blocks are counted. Blocks are numbered from
                // 1 to BlockCount inclusive.
                digitalParser.BinaryFileContent = File.ReadAllBytes(fileName);
                for (int block = 1; block <= digitalParser.BlockCount; block++)
                    samples += digitalParser.GetSamplesInBlock(block);
            }
            else
            {
                // Same block loop as the digital case, using the analog parser's header and
                // blocks.
                BinaryAnalogFileParser analogParser = new BinaryAnalogFileParser();
                analogParser.ReadFileHeader(fileName);
                analogParser.BinaryFileContent = File.ReadAllBytes(fileName);
                for (int block = 1; block <= analogParser.BlockCount; block++)
                    samples += analogParser.GetSamplesInBlock(block);
            }
            return samples;
        }
    }
}
