/*
 * Shows one data-grid trace row in a dialog and returns the user's chosen axis range, line width
 * and colour through public fields. Load copies fixed cell positions of the first selected row
 * into the controls. Unless IsEditChart is set, it first opens the row's file header to decide
 * whether the start and end times move by an hour. AxisType chooses whether the range is edited as
 * plain numbers in text boxes or as power-of-ten exponents in up-downs. OK runs SetRange and then
 * stores the width and colour before closing; the colour button runs a restricted colour dialog
 * seeded from the current colour.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using LightGraph;
using ZedGraph;
using Label = System.Windows.Forms.Label;
using Math = System.Math;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Shows the selected trace's details. After OK, the chosen range, width and colour are left in
    /// RangeLow, RangeHigh, width and Tracecolor.
    /// </summary>
    public class EditTrace : Form
    {
        /// <summary>
        /// Kept from construction and read only in Load, and only at index 0; an empty selection
        /// fails on the first cell read.
        /// </summary>
        private readonly DataGridViewSelectedRowCollection _selectedRow;
        /// <summary>
        /// Written only by SetRange, so on a new form it is 0 until OK succeeds with an enabled
        /// range box.
        /// </summary>
        internal double RangeLow;
        internal double RangeHigh;
        /// <summary>
        /// Set only in btnOk_Click from the colour button's background, so cancelling leaves it at
        /// its default.
        /// </summary>
        internal Color Tracecolor;
        /// <summary>
        /// Copied from the width up-down on OK, so it is always an integer from 1 to 5.
        /// </summary>
        internal int width;
        private ZedGraph.AxisType _axisType;
        private bool _isEditChart;
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox textBoxUnit;
        private TextBox textBoxRangeLow;
        private TextBox textBoxChannelTag;
        private TextBox textBoxProcessGroup;
        private TextBox textBoxInstrumentSlNumber;
        private TextBox textBoxInstrumentTag;
        private TextBox textBoxTraceID;
        private Label lblWidth;
        private Label lblColor;
        private Label lblRangelow;
        private Label lblChannelTag;
        private Label lblProcessGroup;
        private Label lblInstrumentSlNumber;
        private Label lblInstrumentTag;
        private Label lblTraceID;
        private Button buttonOK;
        private Button buttonCancel;
        private Button buttonTraceColor;
        private ColorDialog colorDialog1;
        private TextBox textBoxRangeHigh;
        private NumericUpDown widthNumericUpDown;
        private Label lblUnit;
        private NumericUpDown numericUpDownLogHighRange;
        private NumericUpDown numericUpDownLogLowRange;
        private Label labelTenPower2;
        private Label labelTenPower1;
        private Label label4;
        private DateTimePicker dateTimePickerStartDate;
        private Label lblchannelEndDate;
        private Label lblchannelStartDate;
        private DateTimePicker dateTimePickerEndDate;

        /// <summary>
        /// Read in Load and SetRange. A value other than Linear or Log matches no switch case
        /// there, so neither range controls are filled nor bounds written.
        /// </summary>
        public ZedGraph.AxisType AxisType
        {
            get => _axisType;
            set => _axisType = value;
        }

        /// <summary>
        /// When true, Load takes the stored dates as they are and never constructs a
        /// FileHeaderManager.
        /// </summary>
        public bool IsEditChart
        {
            get => _isEditChart;
            set => _isEditChart = value;
        }
        /// <summary>
        /// Set AxisType and IsEditChart before showing the form, since Load reads them once.
        /// </summary>
        public EditTrace(DataGridViewSelectedRowCollection selectedGridRow)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Only the reference is kept; the rows are read when the form loads, not here.
            _selectedRow = selectedGridRow;
        }

        private void EditTrace_Load(object sender, EventArgs e)
        {
            // Labels are set first, so they are in place even if a cell read below throws.
            SetLabels();
            // Only the first selected row is read, and the fixed column order of the grid is
            // relied on. Each cell used here must be non-null, or ToString throws.
            textBoxTraceID.Text = _selectedRow[0].Cells[1].Value.ToString();
            textBoxInstrumentTag.Text = _selectedRow[0].Cells[2].Value.ToString();
            textBoxInstrumentSlNumber.Text = _selectedRow[0].Cells[3].Value.ToString();
            textBoxProcessGroup.Text = _selectedRow[0].Cells[4].Value.ToString();
            textBoxChannelTag.Text = _selectedRow[0].Cells[5].Value.ToString();
            // Used only on the non-chart path, where it is passed to the FileHeaderManager
            // constructor.
            string fileName = _selectedRow[0].Cells[6].Value.ToString();
            // Chart edits show the stored dates unchanged. Only the other path opens the file
            // header to decide on a one-hour shift.
            if (_isEditChart)
            {
                // Convert.ToDateTime returns DateTime.MinValue for a null cell, and assigning that
                // to a DateTimePicker throws because it lies below the picker's MinDate.
                dateTimePickerEndDate.Value = Convert.ToDateTime(_selectedRow[0].Cells[19].Value, DateTimeFormatInfo.CurrentInfo);
                dateTimePickerStartDate.Value = Convert.ToDateTime(_selectedRow[0].Cells[18].Value, DateTimeFormatInfo.CurrentInfo);
            }
            else
            {
                // The header is opened only to read flags; every flag used below is read before
                // CloseFiles.
                FileHeaderManager fileHeaderManager = new FileHeaderManager(fileName);
                if (!fileHeaderManager.IsPRIDERIXFile)
                {
                    // Non-PRIDERIX files move both start and end forward one hour when the header flags
                    // daylight saving. Monthly averaging files are never shifted. Example: 02:30
                    // is shown as 03:30.
                    if (fileHeaderManager.IsDaylightSavingFile && fileHeaderManager.FileType != ArchivedFileTypes.UnknownArchiveFileType)
                    {
                        // AddHours also carries across midnight: a stored end of 23:30 is shown as
                        // 00:30 on the next day.
                        DateTime startTIme = Convert.ToDateTime(_selectedRow[0].Cells[18].Value, DateTimeFormatInfo.CurrentInfo);
                        DateTime endTime = Convert.ToDateTime(_selectedRow[0].Cells[19].Value, DateTimeFormatInfo.CurrentInfo);
                        startTIme = startTIme.AddHours(1);
                        endTime = endTime.AddHours(1);
                        dateTimePickerEndDate.Value = endTime;
                        dateTimePickerStartDate.Value = startTIme;
                    }
                    else
                    {
                        dateTimePickerEndDate.Value = Convert.ToDateTime(_selectedRow[0].Cells[19].Value, DateTimeFormatInfo.CurrentInfo);
                        dateTimePickerStartDate.Value = Convert.ToDateTime(_selectedRow[0].Cells[18].Value, DateTimeFormatInfo.CurrentInfo);
                    }
                }
                else
                {
                    // PRIDERIX files shift only the end whose block lies in daylight saving. A start
                    // block moves the start alone and an end block moves the end alone. Monthly
                    // averaging files are never shifted.
                    if ((fileHeaderManager.IsDayLightSavingStartBlock || fileHeaderManager.IsDayLightSavingEndBlock)
                        && fileHeaderManager.FileType != ArchivedFileTypes.UnknownArchiveFileType)
                    {
                        DateTime startTIme = Convert.ToDateTime(_selectedRow[0].Cells[18].Value, DateTimeFormatInfo.CurrentInfo);
                        DateTime endTime = Convert.ToDateTime(_selectedRow[0].Cells[19].Value, DateTimeFormatInfo.CurrentInfo);
                        // The two checks are independent, so a file flagged for both blocks moves
                        // start and end by one hour each.
                        if (fileHeaderManager.IsDayLightSavingStartBlock)
                        {
                            startTIme = startTIme.AddHours(1);
                        }
                        if (fileHeaderManager.IsDayLightSavingEndBlock)
                        {
                            endTime = endTime.AddHours(1);
                        }
                        dateTimePickerEndDate.Value = endTime;
                        dateTimePickerStartDate.Value = startTIme;
                    }
                    else
                    {
                        dateTimePickerEndDate.Value = Convert.ToDateTime(_selectedRow[0].Cells[19].Value, DateTimeFormatInfo.CurrentInfo);
                        dateTimePickerStartDate.Value = Convert.ToDateTime(_selectedRow[0].Cells[18].Value, DateTimeFormatInfo.CurrentInfo);
                    }
                }
                // Runs after every header flag has been read, on both the PRIDERIX and
                // non-PRIDERIX paths.
                fileHeaderManager.CloseFiles();
            }
            // Combines the culture's short date with 24-hour time, e.g. "M/d/yyyy HH:mm:ss" under
            // en-US.
            string shortDate = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string dateTimeString = shortDate + " HH:mm:ss";
            dateTimePickerStartDate.CustomFormat = dateTimeString;
            dateTimePickerEndDate.CustomFormat = dateTimeString;

            // Cell 7 only decides how the bounds are displayed; the plain numeric bounds come from
            // cells 12 and 13.
            var range = _selectedRow[0].Cells[7].Value.ToString();

            // A plain range shows the bounds from cells 12 and 13. A "low/high" range such as
            // "0/100" is shown split but read-only. An empty range leaves both boxes empty and
            // disabled.
            if (!string.IsNullOrEmpty(range) && !range.Contains("/"))
            {
                switch (_axisType)
                {
                    case ZedGraph.AxisType.Linear:
                        textBoxRangeLow.Text = _selectedRow[0].Cells[12].Value.ToString();
                        textBoxRangeHigh.Text = _selectedRow[0].Cells[13].Value.ToString();
                        break;
                    case ZedGraph.AxisType.Log:
                            double actualRangeLow = Convert.ToDouble(_selectedRow[0].Cells[12].Value);
                            double actualRangeHigh = Convert.ToDouble(_selectedRow[0].Cells[13].Value);
                            // A zero bound maps to exponent 1, not 0. Other bounds round the
                            // exponent up: 250 gives log10 2.398, ceiling 3, and SetRange turns
                            // that back into 1000. The exponent must lie within -9..9, or
                            // assigning Value throws.
                            double rangeLow = actualRangeLow == 0 ? 1 : Math.Log10(actualRangeLow);
                            double rangeHigh = actualRangeHigh == 0 ? 1 : Math.Log10(actualRangeHigh);
                            // Values below 1 round toward zero: 0.05 gives log10 -1.301, ceiling
                            // -1, shown as 10 to the power -1. A negative bound gives NaN, and
                            // Convert.ToDecimal then throws OverflowException.
                            rangeLow = Math.Ceiling(rangeLow);
                            rangeHigh = Math.Ceiling(rangeHigh);
                            numericUpDownLogLowRange.Value = Convert.ToDecimal(rangeLow);
                            numericUpDownLogHighRange.Value = Convert.ToDecimal(rangeHigh);
                            break;
                }
            }
            else
            {
                // Only the first two parts are used: "10/" shows "10" and an empty high box, and a
                // third part is ignored.
                if(range.Contains("/"))
                {
                    var rangeSplit = range.Split('/');
                    textBoxRangeLow.Text = rangeSplit[0];
                    textBoxRangeHigh.Text = rangeSplit[1];
                }

                // In log mode the exponent up-downs stay visible and can be changed, but SetRange
                // ignores them because it tests the text box's Enabled flag.
                textBoxRangeLow.Enabled = false;
                textBoxRangeHigh.Enabled = false;
            }
            textBoxUnit.Text = _selectedRow[0].Cells[8].Value.ToString();
            // The width cell must hold an integer from 1 to 5, the up-down's limits, or assigning
            // Value throws.
            widthNumericUpDown.Value = int.Parse(_selectedRow[0].Cells[10].Value.ToString());
            // Cell 11 holds the colour as a signed ARGB integer.
            buttonTraceColor.BackColor = Color.FromArgb(Convert.ToInt32(_selectedRow[0].Cells[11].Value));
            // The linear axis hides the exponent controls. The log axis hides the text boxes but
            // leaves them enabled, which SetRange relies on.
            switch (_axisType)
            {
                case ZedGraph.AxisType.Linear:
                    labelTenPower1.Visible = false;
                    labelTenPower2.Visible = false;
                    numericUpDownLogLowRange.Visible = false;
                    numericUpDownLogHighRange.Visible = false;
                    break;
                case ZedGraph.AxisType.Log:
                    textBoxRangeLow.Visible = false;
                    textBoxRangeHigh.Visible = false;
                    break;
            }
        }
        private void SetLabels()
        {
            // Each text, including the form caption, is looked up by key through
            // LanguageStringManager.
            Text = LanguageStringManager.GetNlsString("edit_trace");
            lblTraceID.Text = LanguageStringManager.GetNlsString("trace_id");
            lblInstrumentTag.Text = LanguageStringManager.GetNlsString("instrument_tag");
            lblInstrumentSlNumber.Text = LanguageStringManager.GetNlsString("instrument_sl_number");
            lblProcessGroup.Text = LanguageStringManager.GetNlsString("process_group");
            lblChannelTag.Text = LanguageStringManager.GetNlsString("channel_tag");
            lblUnit.Text = LanguageStringManager.GetNlsString("unit");
            lblRangelow.Text = LanguageStringManager.GetNlsString("range");
            lblchannelStartDate.Text = LanguageStringManager.GetNlsString("channel_start_date");
            lblchannelEndDate.Text = LanguageStringManager.GetNlsString("channel_end_date");
            lblWidth.Text = LanguageStringManager.GetNlsString("width");
            lblColor.Text = LanguageStringManager.GetNlsString("color");
            buttonOK.Text = LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
        }
        /// <summary>
        /// Reached by clicking OK or pressing Enter, since InitializeComponent makes buttonOK the
        /// AcceptButton.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // buttonOK has no DialogResult of its own, so a failed parse leaves the dialog open.
            // DialogResult is set only after both bounds parse.
            if (!SetRange())
                return;
            // The decimal value is cast directly; the up-down limits keep it in the 1 to 5 range.
            width = (int)widthNumericUpDown.Value;
            Tracecolor = buttonTraceColor.BackColor;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Returns false at the first bound that fails to parse. If the low bound succeeds and the
        /// high one fails, RangeLow has already been overwritten. The bounds are parsed
        /// independently, so a low above the high passes here.
        /// </summary>
        private bool SetRange() // This method sets the range for chart
        {
            try
            {
                // Enabled, not Visible, gates both axis types. In log mode the text box is hidden
                // but still enabled, so the exponent is read. When Load disabled the boxes,
                // RangeLow keeps its previous value.
                if (textBoxRangeLow.Enabled)
                {
                    switch (_axisType)
                    {
                        case ZedGraph.AxisType.Linear:
                            // Parsed with the current culture, so "1,5" reads as 1.5 under a
                            // comma-decimal culture. An empty box throws FormatException and takes
                            // the catch branch.
                            RangeLow = Convert.ToDouble(textBoxRangeLow.Text);
                            break;
                        case ZedGraph.AxisType.Log:
                            var rangeLowLog = Convert.ToInt32(numericUpDownLogLowRange.Value);
                            // The exponent becomes the bound: 3 gives 1000 and -2 gives 0.01.
                            RangeLow = Math.Pow(10, rangeLowLog);
                            break;
                    }
                }
            }
            catch (FormatException)
            {
                var message = LanguageStringManager.GetNlsString("value_in_range_Low_is_not_in_correct_format");
                var title = LanguageStringManager.GetNlsString("wrong_value");
                Utility.ErrorMessageBox(message, title);
                // Focus goes back to the failing box and the dialog stays open.
                textBoxRangeLow.Focus();
                return false;
            }
            try
            {
                // Same rule as the low bound: a disabled box leaves RangeHigh unchanged.
                if (textBoxRangeHigh.Enabled)
                {
                    switch (_axisType)
                    {
                        case ZedGraph.AxisType.Linear:
                            RangeHigh = Convert.ToDouble(textBoxRangeHigh.Text);
                            break;
                        case ZedGraph.AxisType.Log:
                            var rangeHighLog = Convert.ToInt32(numericUpDownLogHighRange.Value);
                            // The exponent limits give bounds from 1e-9 up to 1e9; 9 gives
                            // 1000000000.
                            RangeHigh = Math.Pow(10, rangeHighLog);
                            break;
                    }

                }
            }
            catch (FormatException)
            {
                var message = LanguageStringManager.GetNlsString("value_in_range_high_is_not_in_correct_format");
                var title = LanguageStringManager.GetNlsString("wrong_value");
                Utility.ErrorMessageBox(message, title);
                textBoxRangeHigh.Focus();
                return false;
            }
            return true;
        }



        /// <summary>
        /// Exact match against the listed ARGB values, alpha included, so the same RGB with another
        /// alpha does not match.
        /// </summary>
        private static bool IsBasicColor(int argbValue)
        {
            // The table is searched linearly and is rebuilt on every call.
            var basic = new[] { -32640, -128, -8323200, -16711808, -8323073, -16744193, -32576, -32513, -65536, -256, -8323328, -16711872, -16711681, -16744256, -8355648, -65281, -8372160, -32704, -16711936, -16744320, -16760704, -8355585, -8388544, -65408, -8388608, -32768, -16744448, -16744384, -16776961, -16777056, -8388480, -8388353, -12582912, -8372224, -16760832, -16760768, -16777088, -16777152, -12582848, -12582784, -16777216, -8355840, -8355776, -8355712, -12550016, -4144960, -12582848, -1 };
            for (int i = 0; i < basic.Length; ++i)
            {
                if (argbValue == basic[i])
                {
                    return true;
                }
            }
            return false;
        }

        private void buttonTraceColor_Click(object sender, EventArgs e)
        {
            ChangeTraceColor();
        }

        private void ChangeTraceColor()
        {
            // With full open disabled, the dialog offers no custom colour editor, only the preset
            // and custom slots.
            colorDialog1.AllowFullOpen = false;
            var currentColor = buttonTraceColor.BackColor;
            // Listed colours are preselected in the dialog. Any other colour goes into the custom
            // colour slots, so it can still be picked while full open is disabled.
            if (IsBasicColor(currentColor.ToArgb()))
            {
                // The custom colour list keeps whatever an earlier call set.
                colorDialog1.Color = currentColor;
            }
            else
            {
                // Here colorDialog1.Color is not set, so it keeps its previous value, and the
                // custom colour list is replaced by a single entry built from the current colour.
                var argb = currentColor.ToArgb();
                var hex = argb.ToString("X", CultureInfo.InvariantCulture);
                argb = int.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                var customColors = new[] { argb };
                colorDialog1.CustomColors = customColors;
            }
            // The button changes only on OK; Cancel or closing the colour dialog keeps the current
            // colour.
            var dialogResult = colorDialog1.ShowDialog();
            if (dialogResult == DialogResult.OK)
                buttonTraceColor.BackColor = colorDialog1.Color;
        }

        /// <summary>
        /// components is disposed only when disposing is true and it was created; base.Dispose then
        /// releases the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control, applies sizes, positions and texts from the form's resources, and
        /// wires Load, the OK click and the colour click. The exponent up-downs get limits -9 and
        /// 9; in the decimal bits constructor the high bit of the last element marks the value
        /// negative, so {9, 0, 0, int.MinValue} is -9. Cancel carries DialogResult.Cancel and is
        /// the CancelButton, so Escape closes the dialog without running SetRange.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditTrace));
            groupBox1 = new GroupBox();
            lblchannelEndDate = new Label();
            lblchannelStartDate = new Label();
            dateTimePickerEndDate = new DateTimePicker();
            dateTimePickerStartDate = new DateTimePicker();
            label4 = new Label();
            labelTenPower2 = new Label();
            labelTenPower1 = new Label();
            textBoxRangeHigh = new TextBox();
            numericUpDownLogHighRange = new NumericUpDown();
            textBoxRangeLow = new TextBox();
            numericUpDownLogLowRange = new NumericUpDown();
            lblUnit = new Label();
            widthNumericUpDown = new NumericUpDown();
            buttonTraceColor = new Button();
            textBoxUnit = new TextBox();
            textBoxChannelTag = new TextBox();
            textBoxProcessGroup = new TextBox();
            textBoxInstrumentSlNumber = new TextBox();
            textBoxInstrumentTag = new TextBox();
            textBoxTraceID = new TextBox();
            lblWidth = new Label();
            lblColor = new Label();
            lblRangelow = new Label();
            lblChannelTag = new Label();
            lblProcessGroup = new Label();
            lblInstrumentSlNumber = new Label();
            lblInstrumentTag = new Label();
            lblTraceID = new Label();
            buttonOK = new Button();
            buttonCancel = new Button();
            colorDialog1 = new ColorDialog();
            groupBox1.SuspendLayout();
            ((ISupportInitialize)numericUpDownLogHighRange).BeginInit();
            ((ISupportInitialize)numericUpDownLogLowRange).BeginInit();
            ((ISupportInitialize)widthNumericUpDown).BeginInit();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(lblchannelEndDate);
            groupBox1.Controls.Add(lblchannelStartDate);
            groupBox1.Controls.Add(dateTimePickerEndDate);
            groupBox1.Controls.Add(dateTimePickerStartDate);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(labelTenPower2);
            groupBox1.Controls.Add(labelTenPower1);
            groupBox1.Controls.Add(textBoxRangeHigh);
            groupBox1.Controls.Add(numericUpDownLogHighRange);
            groupBox1.Controls.Add(textBoxRangeLow);
            groupBox1.Controls.Add(numericUpDownLogLowRange);
            groupBox1.Controls.Add(lblUnit);
            groupBox1.Controls.Add(widthNumericUpDown);
            groupBox1.Controls.Add(buttonTraceColor);
            groupBox1.Controls.Add(textBoxUnit);
            groupBox1.Controls.Add(textBoxChannelTag);
            groupBox1.Controls.Add(textBoxProcessGroup);
            groupBox1.Controls.Add(textBoxInstrumentSlNumber);
            groupBox1.Controls.Add(textBoxInstrumentTag);
            groupBox1.Controls.Add(textBoxTraceID);
            groupBox1.Controls.Add(lblWidth);
            groupBox1.Controls.Add(lblColor);
            groupBox1.Controls.Add(lblRangelow);
            groupBox1.Controls.Add(lblChannelTag);
            groupBox1.Controls.Add(lblProcessGroup);
            groupBox1.Controls.Add(lblInstrumentSlNumber);
            groupBox1.Controls.Add(lblInstrumentTag);
            groupBox1.Controls.Add(lblTraceID);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // lblchannelEndDate
            // 
            resources.ApplyResources(lblchannelEndDate, "lblchannelEndDate");
            lblchannelEndDate.Name = "lblchannelEndDate";
            // 
            // lblchannelStartDate
            // 
            resources.ApplyResources(lblchannelStartDate, "lblchannelStartDate");
            lblchannelStartDate.Name = "lblchannelStartDate";
            // 
            // dateTimePickerEndDate
            // 
            resources.ApplyResources(dateTimePickerEndDate, "dateTimePickerEndDate");
            dateTimePickerEndDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerEndDate.Name = "dateTimePickerEndDate";
            // 
            // dateTimePickerStartDate
            // 
            resources.ApplyResources(dateTimePickerStartDate, "dateTimePickerStartDate");
            dateTimePickerStartDate.Format = DateTimePickerFormat.Custom;
            dateTimePickerStartDate.Name = "dateTimePickerStartDate";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // labelTenPower2
            // 
            resources.ApplyResources(labelTenPower2, "labelTenPower2");
            labelTenPower2.Name = "labelTenPower2";
            // 
            // labelTenPower1
            // 
            resources.ApplyResources(labelTenPower1, "labelTenPower1");
            labelTenPower1.Name = "labelTenPower1";
            // 
            // textBoxRangeHigh
            // 
            resources.ApplyResources(textBoxRangeHigh, "textBoxRangeHigh");
            textBoxRangeHigh.Name = "textBoxRangeHigh";
            // 
            // numericUpDownLogHighRange
            // 
            resources.ApplyResources(numericUpDownLogHighRange, "numericUpDownLogHighRange");
            numericUpDownLogHighRange.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            numericUpDownLogHighRange.Minimum = new decimal(new int[] { 9, 0, 0, -2147483648 });
            numericUpDownLogHighRange.Name = "numericUpDownLogHighRange";
            // 
            // textBoxRangeLow
            // 
            resources.ApplyResources(textBoxRangeLow, "textBoxRangeLow");
            textBoxRangeLow.Name = "textBoxRangeLow";
            // 
            // numericUpDownLogLowRange
            // 
            resources.ApplyResources(numericUpDownLogLowRange, "numericUpDownLogLowRange");
            numericUpDownLogLowRange.Maximum = new decimal(new int[] { 9, 0, 0, 0 });
            numericUpDownLogLowRange.Minimum = new decimal(new int[] { 9, 0, 0, -2147483648 });
            numericUpDownLogLowRange.Name = "numericUpDownLogLowRange";
            // 
            // lblUnit
            // 
            resources.ApplyResources(lblUnit, "lblUnit");
            lblUnit.Name = "lblUnit";
            // 
            // widthNumericUpDown
            // 
            widthNumericUpDown.BackColor = Color.White;
            resources.ApplyResources(widthNumericUpDown, "widthNumericUpDown");
            widthNumericUpDown.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            widthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            widthNumericUpDown.Name = "widthNumericUpDown";
            widthNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // buttonTraceColor
            // 
            resources.ApplyResources(buttonTraceColor, "buttonTraceColor");
            buttonTraceColor.Name = "buttonTraceColor";
            buttonTraceColor.UseVisualStyleBackColor = true;
            buttonTraceColor.Click += buttonTraceColor_Click;
            // 
            // textBoxUnit
            // 
            resources.ApplyResources(textBoxUnit, "textBoxUnit");
            textBoxUnit.Name = "textBoxUnit";
            // 
            // textBoxChannelTag
            // 
            resources.ApplyResources(textBoxChannelTag, "textBoxChannelTag");
            textBoxChannelTag.Name = "textBoxChannelTag";
            // 
            // textBoxProcessGroup
            // 
            resources.ApplyResources(textBoxProcessGroup, "textBoxProcessGroup");
            textBoxProcessGroup.Name = "textBoxProcessGroup";
            // 
            // textBoxInstrumentSlNumber
            // 
            resources.ApplyResources(textBoxInstrumentSlNumber, "textBoxInstrumentSlNumber");
            textBoxInstrumentSlNumber.Name = "textBoxInstrumentSlNumber";
            // 
            // textBoxInstrumentTag
            // 
            resources.ApplyResources(textBoxInstrumentTag, "textBoxInstrumentTag");
            textBoxInstrumentTag.Name = "textBoxInstrumentTag";
            // 
            // textBoxTraceID
            // 
            resources.ApplyResources(textBoxTraceID, "textBoxTraceID");
            textBoxTraceID.Name = "textBoxTraceID";
            // 
            // lblWidth
            // 
            resources.ApplyResources(lblWidth, "lblWidth");
            lblWidth.Name = "lblWidth";
            // 
            // lblColor
            // 
            resources.ApplyResources(lblColor, "lblColor");
            lblColor.Name = "lblColor";
            // 
            // lblRangelow
            // 
            resources.ApplyResources(lblRangelow, "lblRangelow");
            lblRangelow.Name = "lblRangelow";
            // 
            // lblChannelTag
            // 
            resources.ApplyResources(lblChannelTag, "lblChannelTag");
            lblChannelTag.Name = "lblChannelTag";
            // 
            // lblProcessGroup
            // 
            resources.ApplyResources(lblProcessGroup, "lblProcessGroup");
            lblProcessGroup.Name = "lblProcessGroup";
            // 
            // lblInstrumentSlNumber
            // 
            resources.ApplyResources(lblInstrumentSlNumber, "lblInstrumentSlNumber");
            lblInstrumentSlNumber.Name = "lblInstrumentSlNumber";
            // 
            // lblInstrumentTag
            // 
            resources.ApplyResources(lblInstrumentTag, "lblInstrumentTag");
            lblInstrumentTag.Name = "lblInstrumentTag";
            // 
            // lblTraceID
            // 
            resources.ApplyResources(lblTraceID, "lblTraceID");
            lblTraceID.Name = "lblTraceID";
            // 
            // buttonOK
            // 
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.Name = "buttonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += btnOk_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // EditTrace
            // 
            AcceptButton = buttonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditTrace";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += EditTrace_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((ISupportInitialize)numericUpDownLogHighRange).EndInit();
            ((ISupportInitialize)numericUpDownLogLowRange).EndInit();
            ((ISupportInitialize)widthNumericUpDown).EndInit();
            ResumeLayout(false);
        }

    }
}
