/*
 * Loads batch start and stop records into a grid, pairs each start with a stop, lets the user
 * filter the rows by text, by one date or by a date range, and opens a chart window for each
 * selected batch. Load builds the 14 columns of _dataTable, fills them through GetBatchLog and
 * keeps the bound table in _originalData so that ClearFilter can restore it. Every search binds a
 * filtered copy of the grid's current DataSource, so successive filters narrow one another until
 * ClearFilter runs. For a right-click filter, MouseDown stores the clicked cell in _columnIndex
 * and _clickedCellValue, and the menu handler passes them to Search with _searchByContextMenu set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using DataManagerProfessional.Classes;

using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic.ENUMS.PRIDERIX;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;

using DataManagerProfessional.Properties;


namespace DataManagerProfessional.UI
{
    public partial class BatchLog : Form
    {
        /// <summary>
        /// InitializeComponent runs first so that the designer controls exist. The date-time style
        /// joins the culture's short date pattern to a 24-hour time, so en-US gives "M/d/yyyy
        /// HH:mm:ss".
        /// </summary>
        public BatchLog()
        {
            InitializeComponent();
            string currentDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string dateTimeFormat = currentDateFormat + " HH:mm:ss";
            _datetimeCellStyle.Format = dateTimeFormat;
        }

        /// <summary>
        /// The columns are added here, before GetBatchLog runs, because GetBatchLog writes each row
        /// by index 0 to 13 in _columnNames order. Only StartTime and EndTime are typed DateTime,
        /// so date comparisons in RowFilter apply only to those two columns.
        /// </summary>
        private void BatchData_Load(object sender, EventArgs e)
        {
            //Creating temporary datatable
            _dataTable.Columns.Add(_columnNames[0], typeof(DateTime));
            _dataTable.Columns.Add(_columnNames[1], typeof(DateTime));
            // The remaining twelve columns take the default string type.
            _dataTable.Columns.Add(_columnNames[2]);
            _dataTable.Columns.Add(_columnNames[3]);
            _dataTable.Columns.Add(_columnNames[4]);
            _dataTable.Columns.Add(_columnNames[5]);
            _dataTable.Columns.Add(_columnNames[6]);
            _dataTable.Columns.Add(_columnNames[7]);
            _dataTable.Columns.Add(_columnNames[8]);
            _dataTable.Columns.Add(_columnNames[9]);
            _dataTable.Columns.Add(_columnNames[10]);
            _dataTable.Columns.Add(_columnNames[11]);
            _dataTable.Columns.Add(_columnNames[12]);
            _dataTable.Columns.Add(_columnNames[13]);

            // GetBatchLog returns _dataTable itself, so the grid generates its columns in
            // _columnNames order and the indexes used below line up with that array.
            dataGridView1.DataSource = GetBatchLog ();

            //hide unwanted cols
            dataGridView1.Columns[8].Visible = false;
            // Columns 8 to 13 hold the batch ID field labels, the operator and the two daylight
            // flags. They stay bound while hidden because GetFileForSelectedBatch and
            // CreateBatchChart read them from the row cells.
            dataGridView1.Columns[9].Visible = false;
            dataGridView1.Columns[10].Visible = false;
            dataGridView1.Columns[11].Visible = false;
            dataGridView1.Columns[12].Visible = false;
            dataGridView1.Columns[13].Visible = false;

            // _originalData points at the same table that was just bound. ClearFilter copies its
            // rows to undo every filter.
            _originalData = (DataTable)dataGridView1.DataSource;
            dataGridView1.RowHeadersVisible = false;
            int totalWidth = dataGridView1.Width;
            // One eighth of the grid width is the base. For an 800-pixel grid, columnWidth is 100,
            // columns 0 to 2 get 130, column 3 gets 70, columns 4 to 6 get 75, and column 7 gets
            // 800 minus 700, that is 100.
            int columnWidth = totalWidth / 8;

            dataGridView1.Columns[0].Width = columnWidth + 30;
            dataGridView1.Columns[1].Width = columnWidth + 30;
            dataGridView1.Columns[2].Width = columnWidth + 30;
            dataGridView1.Columns[3].Width = columnWidth - 30;
            dataGridView1.Columns[4].Width = columnWidth - 25;
            dataGridView1.Columns[5].Width = columnWidth - 25;
            dataGridView1.Columns[6].Width = columnWidth - 25;
            dataGridView1.Columns[7].Width = totalWidth - (columnWidth*7);

            // The constructor's culture format is set first, and both date columns are then given
            // the format that Utility.GetSystemDateFormat returns for the tenth-of-second rate.
            dataGridView1.Columns[0].DefaultCellStyle = _datetimeCellStyle;
            dataGridView1.Columns[1].DefaultCellStyle = _datetimeCellStyle;
            string fullTimeFormat = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);
            dataGridView1.Columns[0].DefaultCellStyle.Format = fullTimeFormat;
            dataGridView1.Columns[1].DefaultCellStyle.Format = fullTimeFormat;
            dataGridView1.Refresh();

            // Moving from -1 to 0 raises comboBoxSearchBy_SelectedIndexChanged, which sets the
            // picker formats and fills comboBoxColumn. The two calls after it then set the
            // eight-entry column list again and select its first entry.
            comboBoxSearchBy.SelectedIndex = 0;
            PopulateColumnCombo();
            comboBoxColumn.SelectedIndex = 0;
            // Enter anywhere on the form now runs the Search button.
            AcceptButton = buttonSearch;
            // SetLabels has to run after the binding, because it writes header text into grid
            // columns 0 to 7, and those columns exist only once DataSource is set.
            SetLabels();

            // Chart creation stays disabled until the grid reports a selected row.
            // dataGridView1_SelectionChanged turns it on and nothing here turns it off again.
            if(dataGridView1.SelectedRows.Count == 0)
            {
                buttonCreateChart.Enabled = false;
                createChartToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// Replaces the designer texts of the form, labels, buttons, the eight visible headers and
        /// the menu items with strings that LanguageStringManager looks up by key.
        /// </summary>
        private void SetLabels ()
        {
            Text = LanguageStringManager.GetNlsString ("batch_log");
            searchUtilityGroupBox.Text = LanguageStringManager.GetNlsString ("search_utility");
            searchByLabel.Text = LanguageStringManager.GetNlsString ("search_by");
            fromLabel.Text = LanguageStringManager.GetNlsString ("from");
            toLabel.Text = LanguageStringManager.GetNlsString ("to");
            inLabel1.Text = LanguageStringManager.GetNlsString ("in_text");
            inLabel2.Text = LanguageStringManager.GetNlsString ("in_text");
            // The status text is set here, but the label only becomes visible in StartBatchChart.
            labelstatusMessage.Text = LanguageStringManager.GetNlsString ("rendering_chart_please_wait");
            buttonSearch.Text = LanguageStringManager.GetNlsString ("search_f3");
            buttonClearFilter.Text = LanguageStringManager.GetNlsString ("clear_filter_f12");
            buttonCreateChart.Text = LanguageStringManager.GetNlsString ("create_chart");
            buttonClose.Text = LanguageStringManager.GetNlsString ("close");
            dataGridView1.Columns [0].HeaderText = LanguageStringManager.GetNlsString ("start_time");
            dataGridView1.Columns [1].HeaderText = LanguageStringManager.GetNlsString ("end_time");
            dataGridView1.Columns [2].HeaderText = LanguageStringManager.GetNlsString ("instrument_serialnumber");
            dataGridView1.Columns [3].HeaderText = LanguageStringManager.GetNlsString ("group");
            dataGridView1.Columns [4].HeaderText = LanguageStringManager.GetNlsString ("batch_no");
            dataGridView1.Columns [5].HeaderText = LanguageStringManager.GetNlsString ("batch_id_1");
            dataGridView1.Columns [6].HeaderText = LanguageStringManager.GetNlsString ("batch_id_2");
            dataGridView1.Columns [7].HeaderText = LanguageStringManager.GetNlsString ("batch_id_3");
            filterToolStripMenuItem.Text = LanguageStringManager.GetNlsString ("filter");
            clearFilterToolStripMenuItem.Text = LanguageStringManager.GetNlsString ("clear_filter");
            createChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString ("create_chart");
        }

        /// <summary>
        /// Clears the column list first so that repeated calls do not add duplicates. The eight
        /// entries match _columnNames 0 to 7 by index, and Search depends on that because it turns
        /// the selected index into a column name.
        /// </summary>
        private void PopulateColumnCombo()
        {
            comboBoxColumn.Items.Clear();
            comboBoxColumn.Items.Add ("Start Time");
            comboBoxColumn.Items.Add ("End Time");
            comboBoxColumn.Items.Add ("Instrument");
            comboBoxColumn.Items.Add ("Group");
            comboBoxColumn.Items.Add ("Batch No");
            comboBoxColumn.Items.Add ("Batch ID 1");
            comboBoxColumn.Items.Add ("Batch ID 2");
            comboBoxColumn.Items.Add ("Batch ID 3");
        }

        /// <summary>
        /// Adds one grid row to _dataTable for each start record, in the order
        /// BatchData.GetStartBatches returns them, so a second call would append. Start-record
        /// columns are moved into grid order: 1 becomes Instrument, 3 Group, 10 BatchNo, 5, 7 and 9
        /// BatchID1 to BatchID3, 4, 6 and 8 the field labels, 11 OperatorID and 13 daylightStart.
        /// The end time and daylightEnd come from the stop record that FindMatchingStop returns.
        /// </summary>
        private DataTable GetBatchLog()
        {
            DataTable startBatchLogs = BatchData.GetStartBatches();
            DataTable stopBatchLogs = BatchData.GetStopBatches();

            int i = 0;
            int count = 0;
            while (i < startBatchLogs.Rows.Count)
            {
                DataRow dataRow1 = startBatchLogs.Rows[i];
                DataRow newRow = _dataTable.NewRow();
                
                // A daylight flag of 1 in column 13 adds one hour to the stored time before it is
                // shown, so a stored 10:15:00 with flag 1 appears as 11:15:00. CreateBatchChart
                // takes the hour back off using grid cells 12 and 13. An empty or non-numeric flag
                // makes Int32.Parse throw.
                int dayLightStart = Int32.Parse(startBatchLogs.Rows[i][13].ToString(), CultureInfo.InvariantCulture);
                if (dayLightStart == 1)
                {
                    // The time is turned into text and parsed back with the current culture, and
                    // the result goes into the DateTime column as a string.
                    DateTime dtDayLightStart = DateTime.Parse(startBatchLogs.Rows[i][0].ToString());
                    dtDayLightStart = dtDayLightStart.AddHours(1);
                    newRow[0] = dtDayLightStart.ToString();
                }
                else
                    newRow[0] = startBatchLogs.Rows[i][0].ToString();

                newRow[2] = dataRow1[1].ToString();
                newRow[3] = dataRow1[3].ToString();
                newRow[4] = dataRow1[10].ToString();
                newRow[5] = dataRow1[5].ToString();
                newRow[6] = dataRow1[7].ToString();
                newRow[7] = dataRow1[9].ToString();
                newRow[8] = dataRow1[4].ToString();
                newRow[9] = dataRow1[6].ToString();
                newRow[10] = dataRow1[8].ToString();
                newRow[11] = dataRow1[11].ToString();
                newRow[12] = dataRow1[13].ToString();

                // A return of -1 means no stop record matches this start record.
                int rowPosition = FindMatchingStop(dataRow1, stopBatchLogs);
                if (rowPosition != -1)
                {
                    dataRow1 = stopBatchLogs.Rows[rowPosition];
                    dayLightStart = Int32.Parse(dataRow1[13].ToString(), CultureInfo.InvariantCulture);
                    // When no stop matches, daylightEnd stays DBNull along with EndTime.
                    // ValidateDateRange then rejects the row before CreateBatchChart tries to
                    // parse this flag.
                    newRow[13] = dataRow1[13].ToString();
                    if (dayLightStart == 1)
                    {
                        DateTime dtDayLightStart = DateTime.Parse(dataRow1[0].ToString());
                        dtDayLightStart = dtDayLightStart.AddHours(1);
                        newRow[1] = dtDayLightStart.ToString();
                    }
                    else
                    {
                        newRow[1] = dataRow1[0].ToString();
                    }
                }
                else
                {
                    // A DBNull end time shows as an empty cell. ValidateDateRange,
                    // ChangeDataTableToString and the mouse handler all treat its empty text as
                    // having no date.
                    newRow[1] = DBNull.Value;
                }
                _dataTable.Rows.Add(newRow);
                i++;
                count++;
            }
            return _dataTable;
        }

        /// <summary>
        /// Scans the stop records in order and returns the index of the first one whose columns 1,
        /// 3, 4, 5 and 10 equal the start row's, ignoring case, or -1 if none does. Times are not
        /// compared, so two start rows that share those five values pair with the same first stop
        /// row. The cost is the number of start rows times the number of stop rows.
        /// </summary>
        private static int FindMatchingStop(DataRow startBatch, DataTable stopBatchLogs)
        {
            int i = 0;
            while (i < stopBatchLogs.Rows.Count)
            {
                DataRow dataRow = stopBatchLogs.Rows[i];
                if (string.Compare(startBatch[1].ToString(), dataRow[1].ToString(), StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(startBatch[3].ToString(), dataRow[3].ToString(), StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(startBatch[4].ToString(), dataRow[4].ToString(), StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(startBatch[5].ToString(), dataRow[5].ToString(), StringComparison.OrdinalIgnoreCase) == 0 &&
                    String.Compare(startBatch[10].ToString(), dataRow[10].ToString(), StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Chooses the search from comboBoxSearchBy. Index 3 goes to SearchDateRange. Indexes 0 and
        /// 1 use the typed text. Index 2 uses the first picker's value as DateTime.ToString text in
        /// the current culture, and any other index searches with an empty string. F3 also reaches
        /// this handler, with null arguments.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            //SearchUsingDateandText
            if (comboBoxSearchBy.SelectedIndex == 3)
            {
                SearchDateRange();
                return;
            }
            string text = string.Empty;
            if (comboBoxSearchBy.SelectedIndex == 0 || comboBoxSearchBy.SelectedIndex == 1)
            {
                text = textBoxSearchText.Text;
            }
            else if (comboBoxSearchBy.SelectedIndex == 2)
            {
                text = dateTimePicker1.Value.ToString();
            }
            // When the column text with its spaces removed is "All", every column is searched.
            // Otherwise the selected index picks a single column.
            string columnText = comboBoxColumn.Text.Replace(" ", "");
            int columnIndexValue = comboBoxColumn.SelectedIndex;
            if (columnText.Equals ("All"))
            {
                SearchAll (text);
            }
            else
            {
                //SearchColumnByID
                if (columnIndexValue == -1)
                {
                    string errorMessage = LanguageStringManager.GetNlsString ("no_columns_selected_please_select_a_column");
                    string errorCaption = LanguageStringManager.GetNlsString ("no_columns_selected");
                    Utility.ErrorMessageBox (errorMessage, errorCaption);
                    comboBoxColumn.Focus();
                    return;
                }
                // Search receives the index, not the text, so the order of comboBoxColumn's items
                // must follow _columnNames.
                Search(columnIndexValue, text);
            }
        }
        
        /// <summary>
        /// Keeps the rows whose first chosen column is at or after the first picker and whose
        /// second chosen column is at or before the second picker. With the defaults, Start Time
        /// and End Time, a From of 1 March and a To of 5 March keep batches that start on or after
        /// 1 March and end on or before 5 March. The picker values go into the filter as their
        /// ToString text. The filtered copy becomes the new DataSource, so later searches narrow it
        /// further.
        /// </summary>
        private void SearchDateRange()
        {
            string fromText, toText;
            DataGridViewCellStyle searchTextFontColor = new DataGridViewCellStyle();
            fromText = dateTimePicker1.Value.ToString();
            toText = dateTimePicker2.Value.ToString();

            DataTable dataTable = (DataTable)dataGridView1.DataSource;
            DataView dataview = dataTable.DefaultView;
            string columnName = _columnNames[comboBoxColumn.SelectedIndex];
            // In this mode both column lists hold only Start Time and End Time, so indexes 0 and 1
            // pick "StartTime" and "EndTime".
            string columnName2 = _columnNames[comboBoxColumn2.SelectedIndex];

            string rowFilter = columnName + ">='" + fromText + "' and " + columnName2 + "<='" + toText + "'";
            dataview.RowFilter = rowFilter;
            dataGridView1.DataSource = dataview.ToTable();

            //will set search text color
            searchTextFontColor.ForeColor = Color.Red;
            // The highlighted columns get a fixed day/month/year pattern, not the culture or
            // tenth-of-second formats used elsewhere.
            searchTextFontColor.Format = "dd/MM/yyyy HH:mm:ss";
            dataGridView1.Columns[comboBoxColumn.SelectedIndex].DefaultCellStyle = searchTextFontColor;
            dataGridView1.Columns[comboBoxColumn.SelectedIndex].HeaderCell.Style.ForeColor = Color.Red;

            dataGridView1.Columns[comboBoxColumn2.SelectedIndex].DefaultCellStyle = searchTextFontColor;
            dataGridView1.Columns[comboBoxColumn2.SelectedIndex].HeaderCell.Style.ForeColor = Color.Red;
        }

        /// <summary>
        /// Returns a copy of the table in which StartTime and EndTime are string columns holding
        /// the tenth-of-second text, so that a LIKE filter can match part of a date as it is
        /// displayed. ImportRow first copies each raw value into the string columns, and the two
        /// date cells are then overwritten with formatted text. Empty cells keep what was imported.
        /// Row i of the copy lines up with row i of the source because each import adds exactly one
        /// row.
        /// </summary>
        private DataTable ChangeDataTableToString(DataTable datatable)
        {
            DataTable tableCopy = new DataTable();
            // String comparisons on the copy follow the invariant culture.
            tableCopy.Locale = CultureInfo.InvariantCulture;
            tableCopy.Columns.Add(_columnNames[0], typeof(string));
            tableCopy.Columns.Add(_columnNames[1], typeof(string));
            tableCopy.Columns.Add(_columnNames[2]);
            tableCopy.Columns.Add(_columnNames[3]);
            tableCopy.Columns.Add(_columnNames[4]);
            tableCopy.Columns.Add(_columnNames[5]);
            tableCopy.Columns.Add(_columnNames[6]);
            tableCopy.Columns.Add(_columnNames[7]);
            tableCopy.Columns.Add(_columnNames[8]);
            tableCopy.Columns.Add(_columnNames[9]);
            tableCopy.Columns.Add(_columnNames[10]);
            tableCopy.Columns.Add(_columnNames[11]);
            tableCopy.Columns.Add(_columnNames[12]);
            tableCopy.Columns.Add(_columnNames[13]);
            string fullTimeFormat = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);

            for (int i = 0; i < datatable.Rows.Count; i++)
            {
                DataRow dataRow = datatable.Rows[i];
                tableCopy.ImportRow(dataRow);
                if (!string.IsNullOrEmpty(dataRow[0].ToString()))
                {
                    DateTime temp = Convert.ToDateTime(dataRow[0]);
                    string startTime = temp.ToString(fullTimeFormat);
                    tableCopy.Rows[i][0] = startTime;
                }

                if (!string.IsNullOrEmpty(dataRow[1].ToString()))
                {
                    DateTime temp = Convert.ToDateTime(dataRow[1]);
                    string endTime = temp.ToString(fullTimeFormat);
                    tableCopy.Rows[i][1] = endTime;
                }
            }
            return tableCopy;
        }

        /// <summary>
        /// Binds a copy of the current DataSource filtered on one column. For the Start Time
        /// column, a context-menu search or search mode 2 or 3 uses &gt;=. For the End Time column
        /// the same cases use &lt;=. Every other case uses LIKE '%text%', so the text "12" on
        /// BatchNo matches 112 and 1203. A context-menu value on any other column is also matched
        /// with LIKE, so it keeps every row that contains the value. An index of -1 means no target
        /// and returns at once.
        /// </summary>
        private void Search(int columnIndexValue, string text)
        {
            if (columnIndexValue == -1)
                return;

            if (text != null)
            {
                // Single quotes are doubled so the value stays inside the quoted filter literal,
                // turning O'Hara into O''Hara.
                text = text.Replace("'", "''");
            }

            DataGridViewCellStyle searchTextFontColor = new DataGridViewCellStyle();
            DataTable dataTable = (DataTable)dataGridView1.DataSource;

            // For button searches in modes 0 and 1, the dates are first turned into text so LIKE
            // can match them. Mode 1 also makes the comparison case sensitive. Context-menu
            // searches keep the current column types.
            if (!_searchByContextMenu)
            {
                if (comboBoxSearchBy.SelectedIndex <= 1)
                {
                    dataTable = ChangeDataTableToString (dataTable);
                }
                if (comboBoxSearchBy.SelectedIndex == 1)
                {
                    dataTable.CaseSensitive = true;
                }
            }

            DataView dataview = dataTable.DefaultView;

            string columnName = _columnNames[columnIndexValue];

            string rowFilter;
            switch (columnIndexValue)
            {
                case 0://Starttime
                if (_searchByContextMenu)
                {
                    rowFilter = columnName + ">='" + text + "'";
                    break;
                }
                if (comboBoxSearchBy.SelectedIndex == 2 || comboBoxSearchBy.SelectedIndex == 3)
                {
                    rowFilter = columnName + ">='" + text + "'";
                }
                else
                {
                    rowFilter = columnName + " like '%" + text + "%'";
                }
                    break;

                case 1://Endtime
                if (_searchByContextMenu)
                {
                    rowFilter = columnName + "<='" + text + "'";
                    break;
                }
                if (comboBoxSearchBy.SelectedIndex == 2 || comboBoxSearchBy.SelectedIndex == 3)
                    {
                        rowFilter = columnName + "<='" + text + "'";
                    }
                    else
                    {
                        rowFilter = columnName + " like '%" + text + "%'";
                    }
                    break;

                default:
                    rowFilter = columnName + " like '%" + text + "%'";
                    break;
            }
            // Columns 0 and 1 return to the culture date pattern with a 24-hour time, replacing
            // the tenth-of-second format set at load.
            string currentDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            string dateTimeFormat = currentDateFormat + " HH:mm:ss";
            searchTextFontColor.Format = dateTimeFormat;
            dataview.RowFilter = rowFilter;
            DataTable dt = dataview.ToTable();
            dataGridView1.DataSource = dt;
            searchTextFontColor.ForeColor = Color.Red;
            // The columns are found by name, which is the DataColumn name because the grid
            // generates its columns from the table. If the searched column is a date column, the
            // red style's format is then set again by the lines after it.
            dataGridView1.Columns[columnName].DefaultCellStyle = searchTextFontColor;
            dataGridView1.Columns[0].DefaultCellStyle.Format = dateTimeFormat;
            dataGridView1.Columns[1].DefaultCellStyle.Format = dateTimeFormat;
            dataGridView1.Columns[columnName].HeaderCell.Style.ForeColor = Color.Red;
            dataGridView1.Refresh();
        }

        /// <summary>
        /// Builds a prefix match across all 14 columns, hidden ones included, joined by Or. The
        /// text "AB" gives "StartTime like 'AB%' Or ... Or daylightEnd like 'AB%'". The loop stops
        /// one column short so the last term carries no trailing Or. Every column is then shown in
        /// red.
        /// </summary>
        private void SearchAll(string searchText)
        {
            if (searchText != null)
            {
                searchText = searchText.Replace("'", "''");
            }
            DataTable dataTable = (DataTable)dataGridView1.DataSource;
            DataView dataview = dataTable.DefaultView;
            string rowFilter = string.Empty;
            int i;
            for (i = 0; i < _columnNames.Length - 1; i++)
            {
                rowFilter = rowFilter + _columnNames[i] + " like '" + searchText + "%' Or ";
            }
            rowFilter = rowFilter + _columnNames[i] + " like '" + searchText + "%'";
            dataview.RowFilter = rowFilter;
            dataGridView1.DataSource = dataview.ToTable();
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.ForeColor = Color.Red;
            foreach (DataGridViewColumn dataGridColumn in dataGridView1.Columns)
            {
                dataGridColumn.DefaultCellStyle = dataGridViewCellStyle;
                dataGridColumn.HeaderCell.Style.ForeColor = Color.Red;
            }
        }

        private void btnClearFilter_Click(object sender, EventArgs e)
        {
            ClearFilter();
        }

        /// <summary>
        /// Clone copies only the schema, and ImportRow adds each stored row, so filters on the new
        /// table never change _originalData's rows. The new binding regenerates the columns, so
        /// columns 8 to 13 are hidden again and the colours go back to black. The date columns then
        /// get the tenth-of-second format.
        /// </summary>
        private void ClearFilter()
        {
            DataTable newTable = _originalData.Clone();
            foreach (DataRow dataRow in _originalData.Rows)
            {
                newTable.ImportRow(dataRow);
            }
            dataGridView1.DataSource = newTable;
            dataGridView1.Columns[8].Visible = false;
            dataGridView1.Columns[9].Visible = false;
            dataGridView1.Columns[10].Visible = false;
            dataGridView1.Columns[11].Visible = false;
            dataGridView1.Columns[12].Visible = false;
            dataGridView1.Columns[13].Visible = false;
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            dataGridViewCellStyle.ForeColor = Color.Black;
            foreach (DataGridViewColumn dataGridColumn in dataGridView1.Columns)
            {
                dataGridColumn.DefaultCellStyle = dataGridViewCellStyle;
                dataGridColumn.HeaderCell.Style.ForeColor = Color.Black;
            }
            dataGridViewCellStyle.Format = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);
            dataGridView1.Columns[0].DefaultCellStyle = dataGridViewCellStyle;
            dataGridView1.Columns[1].DefaultCellStyle = dataGridViewCellStyle;
        }

        /// <summary>
        /// Both pickers first take the culture date pattern with a 24-hour time. Modes 0 and 1 show
        /// the text box with all eight columns. Mode 2 shows one picker, limits the column list to
        /// Start Time and End Time, and labels it with the "after" string. Mode 3 enables a second
        /// picker and column list, with the second list defaulting to End Time. Items.Clear resets
        /// the selection to -1, so setting index 0 or 1 afterwards raises the column handlers,
        /// which rewrite fromLabel and toLabel in modes 2 and 3.
        /// </summary>
        private void comboBoxSearchBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DateTimeFormatInfo.CurrentInfo != null)
            {
                string currentDateFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                string dateTimeFormat = currentDateFormat + " HH:mm:ss";
                dateTimePicker1.CustomFormat = dateTimeFormat;
                dateTimePicker2.CustomFormat = dateTimeFormat;
            }

            switch (comboBoxSearchBy.SelectedIndex)
            {
                case 0://Atleast
                case 1://Exact
                    PopulateColumnCombo();
                    textBoxSearchText.Visible = true;
                    dateTimePicker1.Visible = false;
                    comboBoxColumn.SelectedIndex = 0;
                    fromLabel.Visible = false;
                    toLabel.Visible = false;
                    dateTimePicker2.Enabled = false;
                    inLabel2.Enabled = false;
                    comboBoxColumn2.Enabled = false;
                    break;

                case 2://After
                    textBoxSearchText.Visible = false;
                    dateTimePicker1.Visible = true;
                    comboBoxColumn.Items.Clear();
                    comboBoxColumn.Items.Add ("Start Time");
                    comboBoxColumn.Items.Add ("End Time");
                    comboBoxColumn.SelectedIndex = 0;
                    fromLabel.Text = LanguageStringManager.GetNlsString ("after");
                    toLabel.Enabled = false;
                    toLabel.Visible = false;
                    fromLabel.Enabled = true;
                    fromLabel.Visible = true;
                    dateTimePicker2.Enabled = false;
                    inLabel2.Enabled = false;
                    comboBoxColumn2.Enabled = false;
                    break;

                case 3://From - To
                    textBoxSearchText.Visible = false;
                    toLabel.Enabled = true;
                    fromLabel.Enabled = true;
                    toLabel.Visible = true;
                    fromLabel.Visible = true;
                    fromLabel.Text = LanguageStringManager.GetNlsString ("from");
                    dateTimePicker1.Visible = true;
                    dateTimePicker2.Enabled = true;
                    inLabel2.Enabled = true;
                    comboBoxColumn2.Enabled = true;
                    comboBoxColumn.Items.Clear();
                    comboBoxColumn.Items.Add ("Start Time");
                    comboBoxColumn.Items.Add ("End Time");
                    comboBoxColumn.SelectedIndex = 0;
                    comboBoxColumn2.Items.Clear();
                    comboBoxColumn2.Items.Add ("Start Time");
                    comboBoxColumn2.Items.Add ("End Time");
                    comboBoxColumn2.SelectedIndex = 1;
                    break;

                default:
                    PopulateColumnCombo();
                    textBoxSearchText.Visible = true;
                    dateTimePicker1.Visible = false;
                    comboBoxColumn.SelectedIndex = 0;
                    break;
            }
        }

        /// <summary>
        /// Runs on any mouse button before the context menu opens, so the filter item describes the
        /// cell under the pointer. A DBNull, empty or single-space cell detaches the menu so that
        /// no menu appears, and the next non-empty cell attaches it again.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            var hit = dataGridView1.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.Cell)
            {
                var cell = dataGridView1.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
                if (cell.Value == DBNull.Value || string.IsNullOrEmpty(cell.Value.ToString()) || cell.Value.ToString() == " ")
                {
                    dataGridView1.ContextMenuStrip = null;
                    return;
                }
                dataGridView1.ContextMenuStrip = contextMenuStrip1;
                string fullTimeFormat = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);

                string filterString = LanguageStringManager.GetNlsString("filter_by");

                // Date cells are formatted with the tenth-of-second pattern, so the text in the
                // menu item is the same text Search receives later. Start Time is shown with >=,
                // End Time with <= and other columns with =.
                if (hit.ColumnIndex == 0)
                {
                    DateTime temp = Convert.ToDateTime(cell.Value);
                    _clickedCellValue = temp.ToString(fullTimeFormat);
                    filterToolStripMenuItem.Text = filterString + ": \"" + _columnNames[cell.ColumnIndex] + " >= " + _clickedCellValue + "\"";
                    filterToolStripMenuItem.Enabled = true;
                }
                else if (hit.ColumnIndex == 1)
                {
                    DateTime temp = Convert.ToDateTime(cell.Value);
                    _clickedCellValue = temp.ToString(fullTimeFormat);
                    filterToolStripMenuItem.Text = filterString + ": \"" + _columnNames[cell.ColumnIndex] + " <= " + _clickedCellValue + "\"";
                    filterToolStripMenuItem.Enabled = true;
                }
                else
                {
                    _clickedCellValue = cell.Value.ToString();
                    filterToolStripMenuItem.Text = filterString + ": \"" + _columnNames[cell.ColumnIndex] + " = " + _clickedCellValue + "\"";
                    filterToolStripMenuItem.Enabled = true;
                }
                // These two fields keep this cell as the target until the next MouseDown, and
                // searchToolStripMenuItem_Click reads them.
                _columnIndex = cell.ColumnIndex;

                // In mode 2, a click on either date column copies that date into the first picker.
                // In mode 3, the date goes to each picker whose column list names the clicked
                // column, so both pickers change when both lists name the same column.
                // DateTime.Parse reads back the text formatted above.
                if (comboBoxSearchBy.SelectedIndex == 2)
                {
                    if (_columnIndex == 0 || _columnIndex == 1)
                    {
                        dateTimePicker1.Value = DateTime.Parse(_clickedCellValue);
                    }
                }
                if (comboBoxSearchBy.SelectedIndex == 3)
                {
                    if ((comboBoxColumn.SelectedIndex == 0 && _columnIndex == 0))
                    {
                        dateTimePicker1.Value = DateTime.Parse(_clickedCellValue);
                    }

                    if ((comboBoxColumn.SelectedIndex == 1 && _columnIndex == 1))
                    {
                        dateTimePicker1.Value = DateTime.Parse(_clickedCellValue);
                    }
                    if ((comboBoxColumn2.SelectedIndex == 1 && _columnIndex == 1))
                    {
                        dateTimePicker2.Value = DateTime.Parse(_clickedCellValue);
                    }

                    if ((comboBoxColumn2.SelectedIndex == 0 && _columnIndex == 0))
                    {
                        dateTimePicker2.Value = DateTime.Parse(_clickedCellValue);
                    }
                }
            }
            else
            {
                // A click on a header or on empty grid space clears the target, and the filter
                // item is disabled with the "filter_by_none" text.
                _columnIndex = -1;
                _clickedCellValue = string.Empty;
                string filterString = LanguageStringManager.GetNlsString("filter_by_none");
                filterToolStripMenuItem.Text = filterString;
                filterToolStripMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// The flag is true only for this call, so Search uses the &gt;= and &lt;= rules for the
        /// date columns and skips the text conversion. Button searches then follow comboBoxSearchBy
        /// again.
        /// </summary>
        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _searchByContextMenu = true;
            Search(_columnIndex, _clickedCellValue);
            _searchByContextMenu = false;
        }

        private void clearFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearFilter();
        }

        private void btnCreateChart_Click(object sender, EventArgs e)
        {
            StartBatchChart();
        }

        /// <summary>
        /// A row counts as usable only if both date cells have text. An unmatched start row holds
        /// DBNull as its end time, which becomes an empty string here, so the row is rejected.
        /// </summary>
        private static bool ValidateDateRange(DataGridViewRow dataRow)
        {
            string startDate = dataRow.Cells[0].Value.ToString();
            string endDate = dataRow.Cells[1].Value.ToString();
            if (String.IsNullOrEmpty(startDate) || String.IsNullOrEmpty(endDate))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the status label and progress bar, disables the buttons, and calls DoEvents so
        /// they paint before the long loop. The bar's Maximum is the number of selected rows and it
        /// steps by one per row. A row without both dates sets result to false and gets no chart.
        /// CreateBatchChart reports its own missing-file errors and does not change result. At the
        /// end, one message covers every rejected row, and the form closes.
        /// </summary>
        private void StartBatchChart()
        {
            labelstatusMessage.Visible = true;
            progressBar1.Visible = true;
            EnableControls(false);
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            DataGridViewSelectedRowCollection rows = dataGridView1.SelectedRows;
            progressBar1.Maximum = rows.Count;
            bool result = true;
            foreach (DataGridViewRow dataGridViewRow in rows)
            {
                if (ValidateDateRange(dataGridViewRow))
                {
                    CreateBatchChart(dataGridViewRow);
                }
                else
                {
                    result = false;
                }
                progressBar1.PerformStep();
            }
            {
                if (!result)
                {
                    string errorMessage = LanguageStringManager.GetNlsString("one_or_more_batch_chart_failed_to_create");
                    string errorCaption = LanguageStringManager.GetNlsString("create_chart_failed");
                    Utility.ErrorMessageBox(errorMessage, errorCaption);
                }
                EnableControls(true);
                Close();
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Only the four buttons change state. The combo boxes, the grid and the context menu stay
        /// usable.
        /// </summary>
        private void EnableControls(bool isEnable)
        {
            buttonClose.Enabled = isEnable;
            buttonCreateChart.Enabled = isEnable;
            buttonSearch.Enabled = isEnable;
            buttonClearFilter.Enabled = isEnable;
        }

        /// <summary>
        /// Sorts the file list in column 16 of the given trace row so that the earliest
        /// RecordStartDate comes first, and works only when there is more than one file. For start
        /// dates 3, 1, 2, pass n=2 swaps the first and last files to get 2, 1, 3. Pass n=1 swaps
        /// again to get 1, 2, 3. Each comparison opens both headers and closes them. Column 6 then
        /// takes the first file, and every other trace row whose header matches on instrument tag,
        /// serial number, process group and channel tag is pointed at the same sorted list.
        /// </summary>
        private static void SortFiles (int rowPosition, ref HiDataChart chartForm)
        {
            DataRow dataRow = chartForm.serializableObject.dataTableTraceList.Rows [rowPosition];
            int numberOfFiles = ((ArrayList)dataRow[16]).Count;
            if (numberOfFiles > 1)
            {
                
                string temp;
                for (int n = numberOfFiles - 1; n > 0; n--)
                {
                    for (int c = 0; c < n; c++)
                    {
                        FileHeaderManager fileHeader1 = new FileHeaderManager (((ArrayList)dataRow[16])[n].ToString ());
                        FileHeaderManager fileHeader2 = new FileHeaderManager (((ArrayList)dataRow[16])[c].ToString ());
                        if (fileHeader1.RecordStartDate < fileHeader2.RecordStartDate)
                        {
                            temp = ((ArrayList)dataRow[16])[n].ToString ();
                            ((ArrayList)chartForm.serializableObject.dataTableTraceList.Rows[rowPosition][16])[n] = ((ArrayList)dataRow[16])[c].ToString ();
                            ((ArrayList)chartForm.serializableObject.dataTableTraceList.Rows[rowPosition][16])[c] = temp;
                        }
                        fileHeader1.CloseFiles ();
                        fileHeader2.CloseFiles ();
                    }
                }
                dataRow[6] = ((ArrayList)dataRow[16])[0].ToString ();
                FileHeaderManager fileHeader = new FileHeaderManager (dataRow[6].ToString ());
                for (int i = 0; i < chartForm.serializableObject.dataTableTraceList.Rows.Count; i++)
                {
                    // Rows whose column 6 already names the same file are skipped, the row itself
                    // included.
                    if (chartForm.serializableObject.dataTableTraceList.Rows [rowPosition][6].ToString () != chartForm.serializableObject.dataTableTraceList.Rows [i][6].ToString ())
                    {
                        FileHeaderManager fileHeader1 = new FileHeaderManager (chartForm.serializableObject.dataTableTraceList.Rows [i][6].ToString ());
                        if (fileHeader.InstrumentTag == fileHeader1.InstrumentTag &&
                            fileHeader.InstrumentSerialNumber == fileHeader1.InstrumentSerialNumber &&
                            fileHeader.ProcessGroup == fileHeader1.ProcessGroup &&
                            fileHeader.ChannelTag == fileHeader1.ChannelTag)
                        {
                            chartForm.serializableObject.dataTableTraceList.Rows [i][6] = ((ArrayList)chartForm.serializableObject.dataTableTraceList.Rows [rowPosition][16])[0].ToString ();
                            chartForm.serializableObject.dataTableTraceList.Rows [i][16] = chartForm.serializableObject.dataTableTraceList.Rows [rowPosition][16];
                            fileHeader1.CloseFiles ();
                        }
                        fileHeader1.CloseFiles ();
                    }
                }
                fileHeader.CloseFiles ();
            }
        }

        /// <summary>
        /// Creates one chart window for the given grid row. Each channel group from
        /// GetFileForSelectedBatch adds one trace row, which SortFiles orders and UpdateDataRow
        /// rewrites from the earliest file, and GetData loads its data. After the last group, the
        /// batch time window is padded, the daylight flags are applied, the chart range is set and
        /// any gaps in digital traces are filled. If no groups are found, the error message is
        /// shown and the new HiDataChart is never shown.
        /// </summary>
        private void CreateBatchChart (DataGridViewRow dataGridViewRow)
        {
            string errorMessage;

            HiDataChart hiDataChart = new HiDataChart();
            hiDataChart.fullScreenShowUpHiDataChart = FullScreenShowUpHiDataChart;
            hiDataChart.fullScreenFlag = FullScreenFlag;
            hiDataChart.chartTraceInfo.arChartList = new ArrayList();

            var fileList = GetFileForSelectedBatch (out errorMessage, dataGridViewRow);
            hiDataChart.batchDetail = _batchDetail;
            if (fileList == null || fileList.Count == 0)
            {
                Utility.ErrorMessageBox(errorMessage);
                return;
            }
            // The window Tag is one more than the count that ChildFormCount returns, so three open
            // children give the Tag "4".
            int pos = ChildFormCount.Invoke();
            pos++;
            hiDataChart.Tag = pos.ToString ();
            hiDataChart.hiDataChartFlags.isFromBatch = true;
            hiDataChart.MdiParent = GlobalData.mdiForm;
            hiDataChart.Text = LanguageStringManager.GetNlsString("batch_chart_colon") + " " + dataGridViewRow.Cells[4].Value;

            int count = 0;
            int colorIndex = 0;
            foreach (var obj in fileList)
            {
                count++;
                var list = (ArrayList)obj;
                ArrayList fileNameList = new ArrayList ();
                var fileDetail = string.Empty;
                foreach (object item in list)
                {
                    // When the inner loop ends, fileDetail holds the group's last file, and the
                    // header reads below use that file.
                    fileDetail = item.ToString ();
                    fileNameList.Add (fileDetail);
                }
                // The MDI form's panel1 is hidden and the chart window is shown during each group,
                // before its trace row is added.
                GlobalData.mdiForm.Controls ["panel1"].Visible = false;
                hiDataChart.Show ();
                var bi = new BinaryAnalogFileParser ();
                bi.ReadFileHeader (fileDetail);
                bi.fileHeader.ChannelHeaderData[0].ChannelSelected = true;
                FileHeaderManager fileHeader = new FileHeaderManager (fileDetail);
                DataView dataView = hiDataChart.serializableObject.dataTableTraceList.DefaultView;
                DataTable dataTable = dataView.ToTable ();
                DataRow dataRow = hiDataChart.serializableObject.dataTableTraceList.NewRow ();
                dataRow["ChartName"] = "Batch Data Chart";
                dataRow["TraceID"] = 1;
                dataRow["InstrumentTag"] = fileHeader.InstrumentTag;
                dataRow["SerialNumber"] = fileHeader.InstrumentSerialNumber;
                dataRow["PG"] = fileHeader.ProcessGroup;
                dataRow["ChannelTag"] = fileHeader.ChannelTag;
                dataRow["FileName"] = fileDetail;
                dataRow["FileList"] = fileNameList;
                dataRow["FileLoaded"] = "0";
                float lowRange = fileHeader.EngLow;
                string strLowRange = lowRange.ToString ();
                string strHighRange = fileHeader.EngHigh.ToString ();
                dataRow["Range"] = strLowRange + " - " + strHighRange;
                dataRow["Units"] = fileHeader.Unit;
                dataRow["Color"] = string.Empty;
                // The chart settings are loaded once into GlobalData and reused by later groups
                // and charts.
                if (GlobalData.chartSettings == null)
                {
                    GlobalData.chartSettings = hiDataChart.DeserializeChartSettings ();
                }
                // Only schema 8 files carry a colour code at byte 464. Codes 26 and 27 take the
                // chart's own trace colours. Other codes that are defined in PRIDERIXTraceColorType are
                // turned into a colour by matching the enum name to a known colour name.
                if (bi.FileSchema == 8)
                {
                    int colortype = BitConverter.ToInt32 (bi.BinaryFileContent, 464);

                    if (colortype == 26 || colortype == 27)
                    {
                        hiDataChart.AddTraceColors ();
                        if (GlobalData.chartSettings != null)
                        {
                            // colorIndex goes up once per group, so group k writes entry k of
                            // TraceColorCollection.
                            GlobalData.chartSettings.TraceColorCollection[colorIndex].traceColor = Convert.ToInt32 (hiDataChart.traceColor[colorIndex]);
                        }
                    }
                    else if (Enum.IsDefined (typeof(PRIDERIXTraceColorType), colortype))
                    {
                        var colorString = (PRIDERIXTraceColorType)colortype;
                        string colorVal = colorString.ToString ();
                        Color color = Color.FromName (colorVal);
                        dataRow["ColorValue"] = color.ToArgb ();
                        if (GlobalData.chartSettings != null)
                        {
                            GlobalData.chartSettings.TraceColorCollection[colorIndex].traceColor = color.ToArgb ();
                        }
                    }
                }
                else if (GlobalData.chartSettings != null)
                {
                    // The new trace's colour comes from its position, one more than the trace-list
                    // snapshot taken before the row is added. With two existing rows, the new
                    // trace uses GetChannelColor(3). The else branch below does the same.
                    Color color = hiDataChart.GetChannelColor (dataTable.Rows.Count + 1);
                    dataRow["ColorValue"] = color.ToArgb ();
                }
                else
                {
                    Color color = hiDataChart.GetChannelColor (dataTable.Rows.Count + 1);
                    dataRow["ColorValue"] = color.ToArgb ();
                }
                colorIndex++;
                dataRow["Width"] = "1";
                dataRow["RangeLow"] = strLowRange;
                dataRow["OriginalRangeLow"] = strLowRange;
                dataRow["RangeHigh"] = strHighRange;
                dataRow["OriginalRangeHigh"] = strHighRange;
                dataRow["Location"] = 0;
                dataRow["IsFileTypeChanged"] = false;
                var fileParser = new ArchiveFileParser ();
                dataRow["FilterType"] = (int)fileParser.GetFilterType (fileDetail, 0);
                dataRow["EndDate"] = fileHeader.RecordEndDate;
                // EndDate came from the group's last file, while StartDate comes from its first
                // file as listed. After SortFiles, UpdateDataRow takes both dates again from the
                // sorted first file.
                fileDetail = fileNameList[0].ToString();
                fileHeader.CloseFiles();
                fileHeader = new FileHeaderManager (fileDetail);
                dataRow["StartDate"] = new DateTime (fileHeader.RecordStartDate);
                dataRow["ChannelType"] = ChannelType.Analog;
                fileHeader.CloseFiles ();
                hiDataChart.serializableObject.dataTableTraceList.Rows.Add (dataRow);

                // The row just added is the last one, so SortFiles gets its index.
                SortFiles (hiDataChart.serializableObject.dataTableTraceList.Rows.Count - 1, ref hiDataChart);

                // Column 16 now holds the sorted list, which may also be shared by matching rows.
                list = (ArrayList)hiDataChart.serializableObject.dataTableTraceList.Rows [hiDataChart.serializableObject.dataTableTraceList.Rows.Count - 1][16];
                
                if (hiDataChart.chartTraceInfo.arChartList == null)
                {
                    hiDataChart.chartTraceInfo.arChartList = new ArrayList ();
                }
                // GetData loads the new trace, and the result goes into arChartList in the same
                // order as the trace rows.
                hiDataChart.chartTraceInfo.arChartList.Add (hiDataChart.GetData (hiDataChart.serializableObject.dataTableTraceList.Rows.Count - 1));

                // UpdateDataRow always writes the last trace row, so it has to follow the Rows.Add
                // above. Index 0 is the earliest file after sorting.
                UpdateDataRow (list, 0, ref hiDataChart);
                // GetFileForSelectedBatch has already published this row's batch to
                // GlobalData.batchDetail. The grid text is parsed with the current culture and
                // changed to ZedGraph XDate day counts. For a 10:00 to 12:00 batch with
                // BatchPadding 10, the span is 0.0833 days. The start moves back 12 minutes to
                // 9:48, and because temp keeps the unpadded start, the end moves on 12 minutes to
                // 12:12.
                DateTime startDate = DateTime.Parse(GlobalData.batchDetail.startDate);
                DateTime endDate = DateTime.Parse(GlobalData.batchDetail.endDate);
                double startDateDouble = new ZedGraph.XDate (startDate);
                double endDateDouble = new ZedGraph.XDate(endDate);
                NegativePadding (ref startDateDouble, endDateDouble);

                double temp = new ZedGraph.XDate (startDate);
                PositivePadding (temp, ref endDateDouble);

                DateTime convertedStartDate = ZedGraph.XDate.XLDateToDateTime (startDateDouble);
                DateTime convertedEndDate = ZedGraph.XDate.XLDateToDateTime(endDateDouble);

                // Cells 12 and 13 hold the start and stop daylight flags. A flag of 1 removes the
                // hour GetBatchLog added for display and marks the chart, so a padded start of
                // 11:03 becomes 10:03.
                int dayLight = int.Parse(dataGridViewRow.Cells[12].Value.ToString ());
                if (dayLight == 1)
                {
                    convertedStartDate = convertedStartDate.AddHours(-1);
                    hiDataChart.isdayLightSavingBatchStartDate = true;
                }
                dayLight = int.Parse(dataGridViewRow.Cells[13].Value.ToString());
                if (dayLight == 1)
                {
                    convertedEndDate= convertedEndDate.AddHours(-1);
                    hiDataChart.isdayLightSavingBatchEndDate = true;
                }

                // The range is set and the digital traces are fixed only after the last group,
                // when arChartList holds every trace. For traces read by BinaryDigitalFileParser,
                // breaks are filled and their first point list is sorted before being stored back.
                if (count == fileList.Count)
                {
                    hiDataChart.chartDetailsInfo.chartStartDate = (double)new ZedGraph.XDate(convertedStartDate);
                    hiDataChart.chartDetailsInfo.chartEndDate = (double)new ZedGraph.XDate(convertedEndDate);

                    ArrayList arrayList = new ArrayList();
                    arrayList.Add(convertedStartDate);
                    arrayList.Add(convertedEndDate);
                    hiDataChart.GetChartRangeData(arrayList);

                    for (int chartIndex = 0; chartIndex < hiDataChart.chartTraceInfo.arChartList.Count; chartIndex++)
                    {
                        var channelData = (PointPairListWithHeader)hiDataChart.chartTraceInfo.arChartList[chartIndex];
                        if (channelData.pointPairFileParser.GetType() == typeof(BinaryDigitalFileParser))
                        {
                            hiDataChart.FillBreaksInDigitalData(ref channelData, chartIndex);
                            channelData.pointPairList[0].Sort();
                            hiDataChart.chartTraceInfo.arChartList[chartIndex] = channelData;
                        }
                    }
                }
            }
            // AddChart runs once per window, after all groups, with the fixed chart name.
            var ans = new ArrayList();
            ans.Add("Batch Data Chart");
            hiDataChart.AddChart (ans);
        }

        /// <summary>
        /// Moves the end later by BatchPadding percent of the span. The start is passed by value,
        /// so a start already padded by the caller would widen the span.
        /// </summary>
        private static void PositivePadding (double startDateDouble, ref double endDateDouble)
        {
            endDateDouble = endDateDouble + ((endDateDouble - startDateDouble) * Settings.Default.BatchPadding / 100);
        }

        /// <summary>
        /// Moves the start earlier by BatchPadding percent of the span, measured against the end
        /// that is passed in.
        /// </summary>
        private static void NegativePadding (ref double startDateDouble, double endDateDouble)
        {
            startDateDouble = startDateDouble - ((endDateDouble - startDateDouble) * Settings.Default.BatchPadding / 100);
        }
            
        /// <summary>
        /// Always rewrites the last trace row from the header of the chosen file: channel tag, file
        /// name, file list, loaded index, ranges, units, filter type and both dates. Low and high
        /// ranges go into both the current and the original fields. The header is closed when it is
        /// done.
        /// </summary>
        private static void UpdateDataRow(ArrayList fileNameList, int fileLoadedIndex, ref HiDataChart chartForm)
        {
            string fileName = fileNameList[fileLoadedIndex].ToString();
            FileHeaderManager fileHeaderManagerPg = new FileHeaderManager(fileName);
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["ChannelTag"] = fileHeaderManagerPg.ChannelTag;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["FileName"] = fileName;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["FileList"] = fileNameList;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["FileLoaded"] = fileLoadedIndex.ToString();
            float lowRange = fileHeaderManagerPg.EngLow;
            string strLowRange = lowRange.ToString();
            string strHighRange = fileHeaderManagerPg.EngHigh.ToString();
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["Range"] = strLowRange + " - " + strHighRange;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["Units"] = fileHeaderManagerPg.Unit;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["RangeLow"] = strLowRange;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["OriginalRangeLow"] = strLowRange;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["RangeHigh"] = strHighRange;
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["OriginalRangeHigh"] = strHighRange;
            var archieve = new ArchiveFileParser();
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["FilterType"] = (int)archieve.GetFilterType(fileName, 0);
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["StartDate"] = (new DateTime(fileHeaderManagerPg.RecordStartDate));
            chartForm.serializableObject.dataTableTraceList.Rows[chartForm.serializableObject.dataTableTraceList.Rows.Count - 1]["EndDate"] = fileHeaderManagerPg.RecordEndDate;
            fileHeaderManagerPg.CloseFiles();
        }

        /// <summary>
        /// Copies the row's cells into _batchDetail and GlobalData.batchDetail, once for each
        /// selected row but always from the row passed in. Then it reads the channel folders under
        /// the database location and groups their files into one ArrayList of paths per channel. It
        /// returns null, with errorMessage naming the batch number, when the folder is missing or
        /// holds no Ch* folders. Otherwise the list holds one entry per channel key.
        /// </summary>
        private ArrayList GetFileForSelectedBatch(out string errorMessage, DataGridViewRow dataGridViewRow)
        {
            var fileDetails = new ArrayList();
            errorMessage = string.Empty;
            DataGridViewSelectedRowCollection rows = dataGridView1.SelectedRows;
            for (int i = 0; i < rows.Count; i++)
            {
                string startDate = dataGridViewRow.Cells[0].Value.ToString();
                _batchDetail.startDate = startDate;

                string endate = dataGridViewRow.Cells[1].Value.ToString();
                _batchDetail.endDate = endate;

                _batchDetail.instrumentDetails = dataGridViewRow.Cells[2].Value.ToString();
                _batchDetail.processGroup = dataGridViewRow.Cells[3].Value.ToString();
                _batchDetail.batchNumber = dataGridViewRow.Cells[4].Value.ToString();
                _batchDetail.batchID1 = dataGridViewRow.Cells[5].Value.ToString();
                _batchDetail.batchID2 = dataGridViewRow.Cells[6].Value.ToString();
                _batchDetail.batchID3 = dataGridViewRow.Cells[7].Value.ToString();
                _batchDetail.batchID1field = dataGridViewRow.Cells[8].Value.ToString();
                // An empty or all-blank label cell falls back to the default name, so an unnamed
                // first ID reads "Batch ID 1".
                if (string.IsNullOrEmpty(_batchDetail.batchID1field.Trim()))
                {
                    _batchDetail.batchID1field = "Batch ID 1";
                }
                _batchDetail.batchID2field = dataGridViewRow.Cells[9].Value.ToString();
                if (string.IsNullOrEmpty(_batchDetail.batchID2field.Trim()))
                {
                    _batchDetail.batchID2field = "Batch ID 2";
                }
                _batchDetail.batchID3field = dataGridViewRow.Cells[10].Value.ToString();
                if (string.IsNullOrEmpty(_batchDetail.batchID3field.Trim()))
                {
                    _batchDetail.batchID3field = "Batch ID 3";
                }
                _batchDetail.operatorID = dataGridViewRow.Cells[11].Value.ToString();

                GlobalData.batchDetail = _batchDetail;
            }

            var c = DataManagerPro.DataAccess.DTO.DatabaseParameters.databaseLocation + "\\";
            // Slashes in the instrument text become underscores in the path, so instrument "A/12"
            // and group "G1" give "<databaseLocation>\A_12\G1".
            var newString1 = _batchDetail.instrumentDetails.Replace('/', '_');
            var finalPath = c + newString1 + "\\" + _batchDetail.processGroup;
            var ch = new DirectoryInfo(finalPath);
            // The first listing only turns a missing folder into the null return. The listing is
            // then read again for use.
            try
            {
                var dir = ch.GetDirectories("Ch*");
            } catch (DirectoryNotFoundException)
            {
                errorMessage = LanguageStringManager.GetNlsString("no_batch_data_file_found");
                errorMessage = errorMessage + " " + LanguageStringManager.GetNlsString("for_batch_number") + ": " + _batchDetail.batchNumber;
                return null;
            }
            var dir1 = ch.GetDirectories("Ch*");
            if (dir1.Length == 0)
            {
                errorMessage = LanguageStringManager.GetNlsString("no_batch_data_file_found");
                errorMessage = errorMessage + " " + LanguageStringManager.GetNlsString("for_batch_number") + ": " + _batchDetail.batchNumber;
                return null;
            }

            var valuePairs = new Dictionary<string, ArrayList>();
            for (int i = 0; i < dir1.Length; i++)
            {
                //Parse the file headers and seprate analog and digital 
                var dir = dir1[i].FullName;
                if (Directory.Exists(dir))
                {
                    // Each channel folder gives its "*.v*" files, or its "*.DX0" files when there
                    // are none.
                    var dir2 = Directory.GetFiles(dir, "*.v*");
                    if (dir2.Length == 0)
                    {
                        dir2 = Directory.GetFiles(dir, "*.DX0");
                    }
                    if (dir2.Length > 0)
                    {
                        foreach (var myFile in dir2)
                        {
                            var fileHeaderManager = new FileHeaderManager(myFile);
                            // A file without a channel tag is keyed by its channel name alone.
                            // Otherwise the key is tag, space and name, so tag "T1" and name
                            // "Flow" give "T1 Flow". Files with the same key in different Ch
                            // folders join one group. The digital and analog branches group files
                            // in the same way.
                            if (fileHeaderManager.ChannelTag == string.Empty)
                            {
                                bool isDigital = fileHeaderManager.CheckBinaryFileTypeForAnalogorDigital();
                                if (isDigital)
                                {
                                    if (!valuePairs.ContainsKey(fileHeaderManager.ChannelName))
                                    {
                                        ArrayList list = new ArrayList();
                                        list.Add(myFile);
                                        valuePairs.Add(fileHeaderManager.ChannelName, list);
                                    }
                                    else
                                    {
                                        ArrayList localList;
                                        // The file is added to the existing list, and removing and
                                        // adding the key stores that same list again.
                                        valuePairs.TryGetValue(fileHeaderManager.ChannelName, out localList);
                                        if (localList != null)
                                        {
                                            localList.Add(myFile);
                                            valuePairs.Remove(fileHeaderManager.ChannelName);
                                            valuePairs.Add(fileHeaderManager.ChannelName, localList);
                                        }

                                    }
                                } else
                                {
                                    if (!valuePairs.ContainsKey(fileHeaderManager.ChannelName))
                                    {
                                        ArrayList list = new ArrayList();
                                        list.Add(myFile);
                                        valuePairs.Add(fileHeaderManager.ChannelName, list);
                                    }
                                    else
                                    {
                                        ArrayList localList;
                                        valuePairs.TryGetValue(fileHeaderManager.ChannelName, out localList);
                                        if (localList != null)
                                        {
                                            localList.Add(myFile);
                                            valuePairs.Remove(fileHeaderManager.ChannelName);
                                            valuePairs.Add(fileHeaderManager.ChannelName, localList);
                                        }

                                    }
                                }
                            } else
                            {
                                var isDigital = fileHeaderManager.CheckBinaryFileTypeForAnalogorDigital();
                                if (isDigital)
                                {
                                    if (!valuePairs.ContainsKey(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName))
                                    {
                                        var list = new ArrayList();
                                        list.Add(myFile);
                                        valuePairs.Add(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName, list);
                                    }
                                    else
                                    {
                                        ArrayList localList;
                                        valuePairs.TryGetValue(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName, out localList);
                                        if (localList != null)
                                        {
                                            localList.Add(myFile);
                                            valuePairs.Remove(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName);
                                            valuePairs.Add(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName, localList);
                                        }
                                    }
                                } else
                                {
                                    if (!valuePairs.ContainsKey(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName))
                                    {
                                        var list = new ArrayList();
                                        list.Add(myFile);
                                        valuePairs.Add(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName, list);
                                    }
                                    else
                                    {
                                        ArrayList localList;
                                        valuePairs.TryGetValue(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName, out localList);
                                        if (localList != null)
                                        {
                                            localList.Add(myFile);
                                            valuePairs.Remove(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName);
                                            valuePairs.Add(fileHeaderManager.ChannelTag + " " + fileHeaderManager.ChannelName, localList);
                                        }
                                    }
                                }
                            }
                            // Each header is closed once its tag and name have been read.
                            fileHeaderManager.CloseFiles();
                        }
                    }
                }
            }
            // Groups come out in dictionary enumeration order. Files within a group keep their
            // listing order until SortFiles reorders them.
            foreach (KeyValuePair<string, ArrayList> kv in valuePairs)
            {
                fileDetails.Add(kv.Value);
            }

            return fileDetails;
        }
       
        private void createChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StartBatchChart();
        }

        /// <summary>
        /// KeyPreview is set, so F3 and F12 reach the form even when a child control has focus. F3
        /// follows the same path as the Search button.
        /// </summary>
        private void BatchData_KeyDown (object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                btnSearch_Click (null, null);
            }
            if (e.KeyCode == Keys.F12)
            {
                ClearFilter ();
            }
        }

        /// <summary>
        /// Enables both chart actions whenever at least one row is selected. An empty selection
        /// leaves them as they are.
        /// </summary>
        private void dataGridView1_SelectionChanged (object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
            {
                buttonCreateChart.Enabled = true;
                createChartToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// In modes 2 and 3, the first column's label takes the "after" string for Start Time and
        /// the "before" string for End Time. The handler also runs when
        /// comboBoxSearchBy_SelectedIndexChanged resets the list.
        /// </summary>
        private void comboBoxColumn_SelectedIndexChanged (object sender, EventArgs e)
        {
            if (comboBoxSearchBy.SelectedIndex >= 2)
            {
                switch (comboBoxColumn.SelectedIndex)
                {
                    case 0:
                        fromLabel.Text = LanguageStringManager.GetNlsString ("after");
                        break;

                    case 1:
                        fromLabel.Text = LanguageStringManager.GetNlsString ("before");
                        break;
                }
            }
        }

        /// <summary>
        /// In modes 2 and 3, the second column's label follows the same rule for the second column
        /// list.
        /// </summary>
        private void comboBoxColumn2_SelectedIndexChanged (object sender, EventArgs e)
        {
            if (comboBoxSearchBy.SelectedIndex >= 2)
            {
                switch (comboBoxColumn2.SelectedIndex)
                {
                    case 0:
                        toLabel.Text = LanguageStringManager.GetNlsString ("after");
                        break;

                    case 1:
                        toLabel.Text = LanguageStringManager.GetNlsString ("before");
                        break;
                }
            }
        }
    }

    #region Declaration

    public partial class BatchLog
    {
        /// <summary>
        /// CreateBatchChart invokes ChildFormCount without a null check, so the creator has to set
        /// it before any chart is made. The two full-screen members are passed on to every
        /// HiDataChart.
        /// </summary>
        public ChildFormCounter ChildFormCount;
        public FullScreenShowUpHiDataChart FullScreenShowUpHiDataChart;
        public FullScreenFlag FullScreenFlag;

        /// <summary>
        /// Load replaces this empty table with a reference to the bound _dataTable.
        /// </summary>
        private DataTable _originalData = new DataTable();
        /// <summary>
        /// Given columns once in Load and filled by GetBatchLog.
        /// </summary>
        private readonly DataTable _dataTable = new DataTable();
        /// <summary>
        /// -1 means no cell is targeted, and Search then returns at once.
        /// </summary>
        private int _columnIndex = -1;
        private string _clickedCellValue = string.Empty;

        /// <summary>
        /// Column names in table and grid order. Entries 0 to 7 are the visible columns and match
        /// comboBoxColumn's full list by index. All fourteen appear in SearchAll's filter.
        /// </summary>
        private readonly string[] _columnNames = new[] {"StartTime", "EndTime", "Instrument", "Group", "BatchNo", "BatchID1", "BatchID2", "BatchID3",
                                                "BatchID1field1", "BatchID2field2", "BatchID3field3", "OperatorID", "daylightStart", "daylightEnd"};

        /// <summary>
        /// True only while searchToolStripMenuItem_Click is calling Search.
        /// </summary>
        private bool _searchByContextMenu = false;
        /// <summary>
        /// Given its culture-based date-time format in the constructor.
        /// </summary>
        private readonly DataGridViewCellStyle _datetimeCellStyle = new DataGridViewCellStyle();

        /// <summary>
        /// Filled by GetFileForSelectedBatch, published through GlobalData.batchDetail, which
        /// CreateBatchChart reads back, and handed to each chart window.
        /// </summary>
        private DataManagerPro.BusinessLogic.DTO.BatchDetail _batchDetail;
    }

    #endregion
}
