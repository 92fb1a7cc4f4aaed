/*
 * Builds the form's tabular log views and toggles the side pane that shows them and the value
 * indicators. The Get...TabularData methods scan one directory for totalizer (*.T*), audit (*.A*)
 * or alarm (*.E*) files. They keep the files whose header matches the trace at a given index in
 * chartTraceInfo.arChartList and return one DataTable per kept file inside a DataSet. The
 * Show...InGrid methods merge such a set, or one table restored from an open package, into the
 * form-level tables behind the grids, and they fill the instrument combo boxes. hashInstrument is
 * shared by the totalizer and alarm paths and maps a "Tag (Serial)" key to a comma-joined list of
 * process-group names. The toolbar handlers open or collapse the second panel of splitContainer1,
 * select a tab and keep buttons and menu items checked together.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region Tabular View DataTable
        /// <summary>
        /// Generate Tabular view from totalizer log files.
        /// </summary>
        /// <param name="directoryName">DirectoryName to get all the totalizer log files.</param>
        /// <param name="traceCount">Trace count associated with the totalizer log files.</param>
        /// <returns>Data set containing tabular view data.</returns>
        private DataSet GetTotalizerLogTabularData(string directoryName, int traceCount)
        {
            // Counts the tables added so far, so each added table gets a distinct numeric suffix
            // on its name.
            int tabCount = 0;
            DataSet dataSet = new DataSet();
            TotalizerLogParser totalizerLogParser = new TotalizerLogParser();
            // File paths below are built as directoryName + file name, so directoryName must end
            // with a path separator for the paths to resolve.
            DirectoryInfo dir = new DirectoryInfo(directoryName);
            #region FileHeader

            // The listing goes into the form field filesInfo, not a local, so each call replaces
            // it. The pattern takes any extension starting with T, and CheckFileType below drops
            // the types it does not recognise.
            filesInfo = dir.GetFiles("*.T*", SearchOption.TopDirectoryOnly);
            // An empty directory returns an empty set and also skips the hashInstrument update at
            // the end, so the instrument is not offered in the totalizer combo.
            if (filesInfo.Length == 0)
                return dataSet;

            // traceCount is a zero-based index into arChartList, and the entry must be a
            // PointPairListWithHeader or the cast throws. Its header is the reference that every
            // file header is matched against.
            PointPairListWithHeader pointList =
                (PointPairListWithHeader)chartTraceInfo.arChartList[traceCount];
            DataFileHeader dataHdr = pointList.dataFileHeader;
            for (int i = 0; i < filesInfo.Length; i++)
            {
                // The type check looks only at the file name; the header is read only for files
                // that pass it.
                if (FileTypeChecker.CheckFileType(filesInfo[i].Name) != ArchivedFileTypes.UnknownArchiveFileType)
                {
                    // Reading the header refills totalizerLogParser.fileHeader. The same parser
                    // object is reused for every file, so the match below always sees the header
                    // of the file just read.
                    totalizerLogParser.ReadFileHeader(directoryName + filesInfo[i].Name);
                    // A file belongs to this trace when serial number, tag and process group all
                    // match the trace header. For PRIDERIX files only serial number and tag must match,
                    // because process-group filtering is done by the PRIDERIX parser.
                    if (dataHdr.InstrumentSerialNumber == totalizerLogParser.fileHeader.InstrumentSerialNumber &&
                        dataHdr.InstrumentTag == totalizerLogParser.fileHeader.InstrumentTag &&
                        dataHdr.ProcessGroupName == totalizerLogParser.fileHeader.ProcessGroupName ||
                        dataHdr.InstrumentSerialNumber == totalizerLogParser.fileHeader.InstrumentSerialNumber &&
                        dataHdr.InstrumentTag == totalizerLogParser.fileHeader.InstrumentTag &&
                        totalizerLogParser.fileHeader.IsPRIDERIXFile)
                    {
                        // PRIDERIX files are parsed by PRIDERIXTotalizerFileRecord for the trace's
                        // ProcessGroupNumber; other files are parsed by the same parser whose
                        // header was just read.
                        DataTable tempDataTable = !totalizerLogParser.fileHeader.IsPRIDERIXFile ?
                            totalizerLogParser.ParseFile(directoryName + filesInfo[i].Name) :
                            new PRIDERIXTotalizerFileRecord(directoryName + filesInfo[i].Name).ParsePRIDERIXLogFileContentForDataPane(dataHdr.ProcessGroupNumber);
                        // Copy gives a table that belongs to no DataSet, because a DataTable can
                        // belong to only one set. The suffix keeps names unique within the set,
                        // which Tables.Add requires: two files parsed into tables named N become
                        // N0 and N1.
                        DataTable dataTable = tempDataTable.Copy();
                        dataTable.TableName = dataTable.TableName + tabCount;
                        dataSet.Tables.Add(dataTable);
                        tabCount++;
                    }
                }
            }

            #endregion
            // The key is "Tag (Serial)". On the first sighting it goes into the combo and the
            // table with the trace's group. After that, the group is appended only when no stored
            // value, under any key, equals it as a whole string. For example, "G1" followed by a
            // trace of group "G2" becomes "G1,G2".
            if (!hashInstrument.Contains(dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"))
            {
                comboBoxInstrumentTotalizer.Items.Add(dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")");
                hashInstrument.Add((dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"), dataHdr.ProcessGroupName);
            }
            else if (!hashInstrument.ContainsValue(dataHdr.ProcessGroupName))
            {
                hashInstrument[dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"] = hashInstrument[dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"] + "," + dataHdr.ProcessGroupName;
            }

            return dataSet;
        }

        /// <summary>
        /// Returns one table per audit file whose serial number and tag match the trace at
        /// traceCount; the process group is not compared. Each table uses the
        /// CreateAuditLogTableStructure layout, with column 4 set to the trace's "Tag (Serial)"
        /// key. As a side effect, the key is added to cmbInstrument. With no *.A* files the
        /// returned set is empty.
        /// </summary>
        private DataSet GetAuditLogTabularData(string directoryName, int traceCount)
        {
            bool isUpgradedHardware = true;
            DirectoryInfo dir = new DirectoryInfo(directoryName);
            FileInfo[] fileinfo;
            fileinfo = dir.GetFiles("*.A*", SearchOption.TopDirectoryOnly);
            DataSet dataSet = new DataSet();
            if (fileinfo.Length > 0)
            {
                AuditLogParser tempobjAuditLogParser = new AuditLogParser();
                PointPairListWithHeader pointPairListWith =
                    (PointPairListWithHeader)chartTraceInfo.arChartList[traceCount];
                DataFileHeader dataHdr = pointPairListWith.dataFileHeader;
                for (int i = 0; i < fileinfo.Length; i++)
                {
                    if (FileTypeChecker.CheckFileType(fileinfo[i].Name) != ArchivedFileTypes.UnknownArchiveFileType)
                    {
                        string filename = directoryName + fileinfo[i].Name;
                        tempobjAuditLogParser.ReadFileHeader(filename);
                        // PRIDERIX files go to the LogFileParser variant. It may clear
                        // isUpgradedHardware, and the flag then carries over to later files in
                        // this loop. Every qualifying file is parsed before the header match is
                        // checked.
                        DataTable dt = tempobjAuditLogParser.fileHeader.IsPRIDERIXFile ? LogFileParser.AuditLogParser.ParseFile(filename, ref isUpgradedHardware) : AuditLogParser.ParseFile(filename);
                        // Only serial number and tag are compared, so audit rows from every
                        // process group of the instrument land in the table.
                        if (dataHdr.InstrumentSerialNumber == tempobjAuditLogParser.fileHeader.InstrumentSerialNumber
                            && dataHdr.InstrumentTag == tempobjAuditLogParser.fileHeader.InstrumentTag)
                        {
                            DataTable tempDataTable;
                            // A fresh table per matching file. Only columns 0 to 3 of the parsed
                            // rows are carried over.
                            tempDataTable = HiDataChartHelper.CreateAuditLogTableStructure();
                            for (int m = 0; m < dt.Rows.Count; m++)
                            {
                                DataRow tempDataRow = dt.Rows[m];
                                DataRow dtrow = tempDataTable.NewRow();
                                // Column 0 of each parsed row must hold a DateTime; a DBNull or
                                // any other type makes the cast throw.
                                DateTime dtime = (DateTime)tempDataRow[0];
                                dtrow[0] = dtime;
                                dtrow[1] = tempDataRow[1];
                                dtrow[2] = tempDataRow[2];
                                dtrow[3] = tempDataRow[3];
                                // Taken from the trace header rather than the file header; the two
                                // agree here because of the match above.
                                dtrow[4] = dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")";
                                tempDataTable.Rows.Add(dtrow);
                            }
                            dataSet.Tables.Add(tempDataTable);
                            // Audit instruments are deduplicated through the combo items
                            // themselves, not through hashInstrument as in the totalizer and alarm
                            // paths.
                            if (!cmbInstrument.Items.Contains(dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"))
                            {
                                cmbInstrument.Items.Add(dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")");
                            }

                        }
                    }
                }
            }
            return dataSet;
        }

        private void toolStripButtonAlarmLog_Click(object sender, EventArgs e)
        {
            ShowTabularAlarmLog();
        }
        /// <summary>
        /// Toggles the alarm log pane. Opening it also loads alarm data, either from the package
        /// table or from the log files, and pushes that data into the grid table.
        /// </summary>
        private void ShowTabularAlarmLog()
        {
            // The button's Checked state stands for whether this tab's pane is open, so an
            // unchecked button means open it.
            if (!toolStripButtonAlarmLog.Checked)
            {
                splitContainer1.Panel2Collapsed = false;
                // Leaves about 325 pixels for the second panel; for example, a container 1200 wide
                // gets a SplitterDistance of 875.
                splitContainer1.SplitterDistance = splitContainer1.Width - 325;
                tabControl1.SelectedTab = tabPageAlarmLog;
                // UnCheckTabularViewButtons clears every tabular button and menu item, including
                // the ones set on the next lines, so it must run before they are checked again.
                UnCheckTabularViewButtons();
                toolStripButtonAlarmLog.Checked = true;
                alarmLogToolStripMenuItem.Checked = true;
                tabularDataPaneToolStripMenuItem1.Checked = true;
                // With no traces the method returns with the pane open but skips UpdateTabularData
                // at the end. Each later early return does the same.
                if (serializableObject.dataTableTraceList.Rows.Count <= 0)
                    return;
                dsAlarmLog = new DataSet();
                // In a package the alarm data comes from the restored alarmLogTable. The set gets
                // a copy, so the grid method works on the copy and alarmLogTable itself is left
                // unchanged.
                if (hiDataChartFlags.isOpenPackage)
                {
                    dsAlarmLog.Tables.Clear();
                    if (alarmLogTable == null)
                        return;
                    dsAlarmLog.Tables.Add(alarmLogTable.Copy());
                }
                else
                {
                    // Outside a package the set is built from the log files for LogType.AlarmLog.
                    dsAlarmLog = ShowLogTabularData(LogType.AlarmLog);
                }
                if (dsAlarmLog == null)
                    return;
                // An empty set leaves the previous grid table and combo contents in place.
                if (dsAlarmLog.Tables.Count > 0)
                {
                    ShowAlarmLogTabularDataInGrid(dsAlarmLog, hiDataChartFlags.isOpenPackage);
                }

            }
            else
            {
                // Closing only collapses the pane and clears the checks; the loaded tables are
                // kept.
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonAlarmLog.Checked = false;
                alarmLogToolStripMenuItem.Checked = false;
                tabularDataPaneToolStripMenuItem1.Checked = false;

            }
            // Runs after both opening and closing, but not after any of the early returns above.
            UpdateTabularData();
        }
        /// <summary>
        /// Builds dataTableAuditLog, sorted by time, from either one package table or every table
        /// of a file-built set. It then selects the first instrument and sets localized grid
        /// headers.
        /// </summary>
        private void ShowAuditLogTabularDataInGrid(DataSet dsauditlog, bool isOpenPackage)
        {

            dataTableAuditLog = new DataTable();
            if (isOpenPackage)
            {
                // The package branch uses table 0 as it is, with no copy, and ignores any other
                // tables. Column 4 of each row supplies the instrument entries for the combo.
                dataTableAuditLog = dsauditlog.Tables[0];
                for (int m = 0; m < dataTableAuditLog.Rows.Count; m++)
                {
                    string instrument = dataTableAuditLog.Rows[m][4].ToString();
                    if (!cmbInstrument.Items.Contains(instrument))
                    {
                        cmbInstrument.Items.Add(instrument);
                    }
                }
            }
            else
            {
                // Outside a package, all tables are merged into one five-column table. The name
                // DateTime1 matters because it is the sort key below, and a package table must use
                // the same name.
                dataTableAuditLog.Columns.Add("DateTime1", typeof(DateTime));
                dataTableAuditLog.Columns.Add("Event");
                dataTableAuditLog.Columns.Add("Description");
                dataTableAuditLog.Columns.Add("OperatorId");
                dataTableAuditLog.Columns.Add("Instrument");
                for (int i = 0; i < dsauditlog.Tables.Count; i++)
                {
                    for (int m = 0; m < dsauditlog.Tables[i].Rows.Count; m++)
                    {
                        DataRow rw = dataTableAuditLog.NewRow();
                        // Values are copied by position, so each source table needs at least five
                        // columns in the order GetAuditLogTabularData produces. The rows of all
                        // tables are concatenated, and the sort below sets their final order.
                        rw[0] = dsauditlog.Tables[i].Rows[m][0];
                        rw[1] = dsauditlog.Tables[i].Rows[m][1];
                        rw[2] = dsauditlog.Tables[i].Rows[m][2];
                        rw[3] = dsauditlog.Tables[i].Rows[m][3];
                        rw[4] = dsauditlog.Tables[i].Rows[m][4];
                        dataTableAuditLog.Rows.Add(rw);
                    }
                }
            }
            // Sorting the view and calling ToTable yields a new table in ascending DateTime1
            // order, which replaces the reference. For example, 10:05 from one file and 09:00 from
            // another end up as 09:00 then 10:05. The package's own table is not reordered.
            DataView dv = dataTableAuditLog.DefaultView;
            dv.Sort = "DateTime1";
            dataTableAuditLog = dv.ToTable();
            // dataTableAuditLog is already final at this point, so any SelectedIndexChanged
            // handler raised by this assignment sees the merged and sorted data.
            if (cmbInstrument.Items.Count > 0)
            {
                cmbInstrument.SelectedIndex = 0;
            }
            // Only the first four headers are localized. The guard skips this step when the grid
            // has no columns yet.
            if (dataGridAuditLogView != null && dataGridAuditLogView.Columns.Count > 0)
            {
                dataGridAuditLogView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                dataGridAuditLogView.Columns[1].HeaderText = LanguageStringManager.GetNlsString("event1");
                dataGridAuditLogView.Columns[2].HeaderText = LanguageStringManager.GetNlsString("description");
                dataGridAuditLogView.Columns[3].HeaderText = LanguageStringManager.GetNlsString("operator_id");
            }

        }

        /// <summary>
        /// Builds dtAlrmLogData from either one package table or every table of a file-built set.
        /// In the package case it also rebuilds hashInstrument and the alarm combo from the rows.
        /// Unlike the audit grid method, it does not sort the rows.
        /// </summary>
        private void ShowAlarmLogTabularDataInGrid(DataSet dsalarmlog, bool isOpenPackage)
        {
            // Outside a package, this empty structure receives the copied rows; in a package it is
            // replaced at once by the package table.
            dtAlrmLogData = hiDataChartHelper.CreateAlarmLogTableStructure();
            if (isOpenPackage)
            {
                // Clearing here also discards any hashInstrument entries made by the totalizer
                // path, so the table then holds only instruments found in the package rows.
                hashInstrument.Clear();
                cmbInstrumentAlarmLog.Items.Clear();
                dtAlrmLogData = dsalarmlog.Tables[0];
                for (int j = 0; j < dtAlrmLogData.Rows.Count; j++)
                {
                    // Column 8 holds the "Tag (Serial)" key and column 9 holds the process-group
                    // name.
                    string instrument = dtAlrmLogData.Rows[j][8].ToString();
                    string processgroup = dtAlrmLogData.Rows[j][9].ToString();
                    if (!hashInstrument.Contains(instrument))
                    {
                        cmbInstrumentAlarmLog.Items.Add(instrument);
                        hashInstrument.Add(instrument, processgroup);
                    }
                    else
                    {
                        // The stored list is split and the group is added only if it is missing.
                        // For example, rows (A,G1), (A,G2), (A,G1) leave A mapped to "G1,G2".
                        string[] processarray = hashInstrument[instrument].ToString().Split(',');
                        int index = Array.IndexOf(processarray, processgroup);
                        if (index == -1)
                        {
                            hashInstrument[instrument] = hashInstrument[instrument] + "," + processgroup;
                        }
                    }
                }
            }
            else
            {
                // Outside a package, GetAlarmLogTabularData has already filled the combo and
                // hashInstrument. Here columns 0 to 9 are copied by position, keeping file order
                // and then table order.
                for (int i = 0; i < dsalarmlog.Tables.Count; i++)
                {
                    for (int j = 0; j < dsalarmlog.Tables[i].Rows.Count; j++)
                    {
                        DataRow rw = dtAlrmLogData.NewRow();
                        rw[0] = dsalarmlog.Tables[i].Rows[j][0];
                        rw[1] = dsalarmlog.Tables[i].Rows[j][1];
                        rw[2] = dsalarmlog.Tables[i].Rows[j][2];
                        rw[3] = dsalarmlog.Tables[i].Rows[j][3];
                        rw[4] = dsalarmlog.Tables[i].Rows[j][4];
                        rw[5] = dsalarmlog.Tables[i].Rows[j][5];
                        rw[6] = dsalarmlog.Tables[i].Rows[j][6];
                        rw[7] = dsalarmlog.Tables[i].Rows[j][7];
                        rw[8] = dsalarmlog.Tables[i].Rows[j][8];
                        rw[9] = dsalarmlog.Tables[i].Rows[j][9];
                        dtAlrmLogData.Rows.Add(rw);
                    }
                }
            }
            // Selecting the first instrument happens after dtAlrmLogData is set, so a
            // SelectedIndexChanged handler sees the new rows.
            if (cmbInstrumentAlarmLog.Items.Count > 0)
            {
                cmbInstrumentAlarmLog.SelectedIndex = 0;
            }
            // Columns 0 to 7 get localized headers; the instrument and process-group columns 8 and
            // 9 are left as they are.
            if (dataGridAlarmLogView != null && dataGridAlarmLogView.Columns.Count > 0)
            {
                dataGridAlarmLogView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                dataGridAlarmLogView.Columns[1].HeaderText = LanguageStringManager.GetNlsString("type");
                dataGridAlarmLogView.Columns[2].HeaderText = LanguageStringManager.GetNlsString("event_tag");
                dataGridAlarmLogView.Columns[3].HeaderText = LanguageStringManager.GetNlsString("source_tag");
                dataGridAlarmLogView.Columns[4].HeaderText = LanguageStringManager.GetNlsString("trip_value");
                dataGridAlarmLogView.Columns[5].HeaderText = LanguageStringManager.GetNlsString("units");
                dataGridAlarmLogView.Columns[6].HeaderText = LanguageStringManager.GetNlsString("state");
                dataGridAlarmLogView.Columns[7].HeaderText = LanguageStringManager.GetNlsString("ack");
            }
        }

        /// <summary>
        /// Generate Tabular view from alarm log files.
        /// </summary>
        /// <param name="directoryName">DirectoryName to get all the alarm log files.</param>
        /// <param name="traceCount">Trace count associated with the alarm log files.</param>
        /// <returns>Data set containing tabular view data.</returns>
        private DataSet GetAlarmLogTabularData(string directoryName, int traceCount)
        {
            // Starts true and is passed by reference to every PRIDERIX parse in the loop, so a
            // value cleared by one file carries over to later files.
            bool isUpgradedHardware = true;
            DirectoryInfo dir = new DirectoryInfo(directoryName);
            FileInfo[] fileinfo;
            // Any extension starting with E; unrecognised types are dropped by CheckFileType
            // below.
            fileinfo = dir.GetFiles("*.E*", SearchOption.TopDirectoryOnly);
            DataSet dataSet = new DataSet();
            if (fileinfo.Length > 0)
            {
                AlarmLogParser tempobjAlarmLogParser = new AlarmLogParser();
                PointPairListWithHeader pointPairListWith =
                    (PointPairListWithHeader)chartTraceInfo.arChartList[traceCount];
                DataFileHeader dataHdr = pointPairListWith.dataFileHeader;
                for (int i = 0; i < fileinfo.Length; i++)
                {
                    string filename = directoryName + fileinfo[i].Name;

                    if (FileTypeChecker.CheckFileType(filename) != ArchivedFileTypes.UnknownArchiveFileType)
                    {
                        tempobjAlarmLogParser.ReadFileHeader(filename);
                        // Every recognised file is parsed before its header is matched against the
                        // trace.
                        DataTable dt = tempobjAlarmLogParser.fileHeader.IsPRIDERIXFile ? LogFileParser.AlarmLogParser.ParseFile(filename, ref isUpgradedHardware) : AlarmLogParser.ParseFile(filename);

                        // A file belongs to this trace when serial number, tag and process group
                        // all match the trace header. For PRIDERIX files only serial number and tag
                        // must match, because process groups are filtered per row below.
                        if ((dataHdr.InstrumentSerialNumber == tempobjAlarmLogParser.fileHeader.InstrumentSerialNumber
                             && dataHdr.InstrumentTag == tempobjAlarmLogParser.fileHeader.InstrumentTag && dataHdr.ProcessGroupName == tempobjAlarmLogParser.fileHeader.ProcessGroupName) || (dataHdr.InstrumentSerialNumber == tempobjAlarmLogParser.fileHeader.InstrumentSerialNumber
                             && dataHdr.InstrumentTag == tempobjAlarmLogParser.fileHeader.InstrumentTag && tempobjAlarmLogParser.fileHeader.IsPRIDERIXFile))
                        {
                            DataTable tempDataTable;
                            // One table per matching file. The table is added even when every row
                            // is filtered out, so the set can hold empty tables.
                            tempDataTable = hiDataChartHelper.CreateAlarmLogTableStructure();

                            for (int m = 0; m < dt.Rows.Count; m++)
                            {
                                DataRow tempDataRow = dt.Rows[m];

                                // A PRIDERIX row lists its process-group numbers in column 10,
                                // separated by commas. Empty pieces are skipped, so "2,5," yields
                                // [2,5]: a trace of group 5 keeps the row and a trace of group 3
                                // skips it. A non-numeric piece makes Convert.ToInt32 throw a
                                // FormatException.
                                if (tempobjAlarmLogParser.fileHeader.IsPRIDERIXFile)
                                {
                                    List<int> processNumberTemp = new List<int>();
                                    string[] processArrayTemp = tempDataRow[10].ToString().Split(',');
                                    foreach (string eachTemp in processArrayTemp)
                                    {
                                        if (!String.IsNullOrEmpty(eachTemp))
                                        {
                                            processNumberTemp.Add(Convert.ToInt32(eachTemp));
                                        }
                                    }
                                    if (!processNumberTemp.Contains(dataHdr.ProcessGroupNumber))
                                    {
                                        continue;
                                    }
                                }
                                // The row is built here, but it is added only if canShow becomes
                                // true below.
                                DataRow dtrow = tempDataTable.NewRow();
                                dtrow[0] = tempDataRow[0];
                                dtrow[1] = tempDataRow[1];
                                dtrow[2] = tempDataRow[2];

                                // Columns 3, 5 and 1 must hold strings, because a DBNull value
                                // fails the cast. The row's tag is compared untrimmed, while the
                                // trace tags are trimmed.
                                string tempStrShortTag = (string)tempDataRow[3];
                                string tempStrUnit = (string)tempDataRow[5];
                                string tempStr = (string)tempDataRow[1];
                                // Hide the alarms/events of traces that are not shown
                                bool canShow = false;
                                // Rows with neither a short tag nor a unit are tied to no channel
                                // and are always shown.
                                if (string.IsNullOrEmpty(tempStrShortTag) && string.IsNullOrEmpty(tempStrUnit))
                                {
                                    canShow = true;
                                }
                                else if (string.IsNullOrEmpty(tempStrUnit) && string.Compare(tempStr, LanguageStringManager.GetNlsString("start_batch"), StringComparison.OrdinalIgnoreCase) == 0 ||
                                  string.Compare(tempStr, LanguageStringManager.GetNlsString("stop_batch"), StringComparison.OrdinalIgnoreCase) == 0 ||
                                string.Compare(tempStr, LanguageStringManager.GetNlsString("operator_message"), StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    // Because && binds tighter than ||, a start-batch event needs
                                    // an empty unit to be shown here, while stop-batch and
                                    // operator-message events qualify whatever their unit is.
                                    // Event names are compared case-insensitively with the
                                    // localized strings.
                                    canShow = true;
                                }
                                else
                                {
                                    // Otherwise the row is shown only if some trace on the chart
                                    // matches it. PRIDERIX rows match on channel number from column 9,
                                    // and other rows match on short tag.
                                    for (int j = 0; j < chartTraceInfo.arChartList.Count; j++)
                                    {
                                        // Each chart entry must be a PointPairListWithHeader; the
                                        // loop stops at the first trace that lets the row through.
                                        PointPairListWithHeader point = (PointPairListWithHeader)chartTraceInfo.arChartList[j];
                                        DataFileHeader dataHeader = point.dataFileHeader;
                                        // For PRIDERIX files the row's channel number in column 9
                                        // must convert to an int. A mismatch moves on to the next
                                        // trace, so the short-tag checks below never run for
                                        // PRIDERIX rows.
                                        if (tempobjAlarmLogParser.fileHeader.IsPRIDERIXFile)
                                        {
                                            int channelNumber = dataHeader.ChannelNumber;
                                            int fromfile = Convert.ToInt32(tempDataRow[9]);
                                            if (channelNumber != fromfile)
                                                continue;
                                            canShow = true;
                                            break;

                                        }
                                        // A CSV trace with more than one channel lets the row
                                        // through if any of its channels has the same short tag.
                                        if (dataHeader.ChannelHeaderData != null && dataHeader.FileType == ArchivedFileTypes.CsvChannelDataFile && dataHeader.ChannelHeaderData.Length > 1)
                                        {
                                            for (int k = 0; k < dataHeader.ChannelHeaderData.Length; k++)
                                            {
                                                if (string.Compare(tempStrShortTag, dataHeader.ChannelHeaderData[k].ShortTag.Trim(), StringComparison.OrdinalIgnoreCase) == 0)
                                                {
                                                    canShow = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Every other trace is matched on its first channel
                                            // only, so ChannelHeaderData must be non-null and
                                            // non-empty here or the indexing throws.
                                            string shortTags = (dataHeader.ChannelHeaderData[0].ShortTag.Trim());
                                            if (string.Compare(tempStrShortTag, shortTags, StringComparison.OrdinalIgnoreCase) == 0)
                                            {
                                                canShow = true;
                                                break;
                                            }
                                        }
                                        // The inner break leaves only the channel loop; this break
                                        // also stops the scan over traces.
                                        if (canShow)
                                            break;

                                    }
                                }
                                // Rows that matched no shown trace are dropped, not added as blank
                                // rows.
                                if (canShow)
                                {
                                    dtrow[3] = tempStrShortTag;
                                    dtrow[4] = tempDataRow[4];
                                    dtrow[5] = tempStrUnit;
                                    dtrow[6] = tempDataRow[6];
                                    dtrow[7] = tempDataRow[7];
                                    // Column 8 gets the same "Tag (Serial)" key that the combo and
                                    // hashInstrument use.
                                    dtrow[8] = dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")";
                                    if (tempobjAlarmLogParser.fileHeader.IsPRIDERIXFile)
                                    {
                                        // PRIDERIX rows keep the localized default process-group name
                                        // when the file reports it. Otherwise the trace's own
                                        // group name is used, so rows from one file can carry two
                                        // different group values.
                                        dtrow[9] = String.Compare(tempDataRow[8].ToString(), LanguageStringManager.GetNlsString("default_processGroup"), StringComparison.OrdinalIgnoreCase) == 0 ?
                                            LanguageStringManager.GetNlsString("default_processGroup") : dataHdr.ProcessGroupName;
                                    }
                                    else
                                    {
                                        // Non-PRIDERIX rows always take the group name of the
                                        // trace being loaded.
                                        dtrow[9] = dataHdr.ProcessGroupName;
                                    }
                                    tempDataTable.Rows.Add(dtrow);
                                }
                            }
                            dataSet.Tables.Add(tempDataTable);
                        }
                    }
                }
                // This update runs only when the directory has *.E* files, but it runs even if
                // none of them matched. hashInstrument is shared with the totalizer path, so a key
                // already added there keeps this instrument out of cmbInstrumentAlarmLog.
                if (!hashInstrument.Contains(dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"))
                {
                    cmbInstrumentAlarmLog.Items.Add(dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")");
                    hashInstrument.Add((dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"), dataHdr.ProcessGroupName);
                }
                else if (!hashInstrument.ContainsValue(dataHdr.ProcessGroupName))
                {
                    hashInstrument[dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"] = hashInstrument[dataHdr.InstrumentTag + " (" + dataHdr.InstrumentSerialNumber + ")"] + "," + dataHdr.ProcessGroupName;
                }
            }
            return dataSet;
        }
        #endregion

        #region toolstripclicked methods
        private void toolStripButtonTotalizerLog_Click(object sender, EventArgs e)
        {
            ShowTabularTotalizerLog();
        }
        /// <summary>
        /// Toggles the totalizer pane. Unlike the alarm toggle, it loads no data here and only sets
        /// the pane, the tab and the check states before calling UpdateTabularData.
        /// </summary>
        private void ShowTabularTotalizerLog()
        {
            if (!toolStripButtonTotalizerLog.Checked)
            {
                splitContainer1.Panel2Collapsed = false;
                splitContainer1.SplitterDistance = splitContainer1.Width - 325;
                tabControl1.SelectedTab = tabPageTotalizerLog;
                UnCheckTabularViewButtons();
                toolStripButtonTotalizerLog.Checked = true;
                totalizerLogToolStripMenuItem.Checked = true;
                tabularDataPaneToolStripMenuItem1.Checked = true;
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonTotalizerLog.Checked = false;
                totalizerLogToolStripMenuItem.Checked = false;
                tabularDataPaneToolStripMenuItem1.Checked = false;
            }
            UpdateTabularData();
        }
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            ValueIndicatorClick();
        }
        /// <summary>
        /// Toggles the value-indicator pane. The first opening builds the indicators; later
        /// openings only refresh their texts. The timer runs while the pane is open and the helper
        /// reports a positive count.
        /// </summary>
        private void ValueIndicatorClick()
        {
            if (!toolStripButtonValueIndicator.Checked)
            {
                splitContainer1.Panel2Collapsed = false;
                splitContainer1.SplitterDistance = splitContainer1.Width - 325;
                tabControl1.SelectedTab = tabPageValueIndicators;
                UnCheckTabularViewButtons();
                toolStripButtonValueIndicator.Checked = true;
                tabularDataPaneToolStripMenuItem1.Checked = true;
                // isFirstTime is cleared even when ShowValueIndicator returns early for an empty
                // chart, so every later opening takes the refresh branch.
                if (isFirstTime)
                {
                    ShowValueIndicator();
                    isFirstTime = false;
                }
                else
                {
                    // Indicator numbers run from 1 across all traces. CSV traces count only
                    // selected channels, and gb counts them within the trace. Example: a CSV trace
                    // with channels 1 and 3 selected gives VI 1 (j=1, gb=0) and VI 2 (j=3, gb=1);
                    // a following non-CSV trace with one channel gives VI 3 (j=1, gb=0).
                    int showViWhichTraceNumber = 1;
                    for (int i = 1; i <= (chartTraceInfo.arChartList.Count); i++)
                    {
                        PointPairListWithHeader pointList = (PointPairListWithHeader)chartTraceInfo.arChartList[i - 1];
                        DataFileHeader dataHdr = pointList.dataFileHeader;
                        int gb = 0;
                        for (int j = 1; j <= (pointList.dataFileHeader.ChannelHeaderData.Length); j++)
                        {
                            if (dataHdr.FileType == ArchivedFileTypes.CsvChannelDataFile)
                            {
                                if (pointList.dataFileHeader.ChannelHeaderData[j - 1].ChannelSelected)
                                {
                                    ShowHideValueIndicatorText(showViWhichTraceNumber, j, pointList, gb);
                                    gb++;
                                    showViWhichTraceNumber++;
                                }
                            }
                            else
                            {
                                ShowHideValueIndicatorText(showViWhichTraceNumber, j, pointList, gb);
                                showViWhichTraceNumber++;
                            }
                        }
                    }
                    // The timer is started only when the helper's count over dataTableTraceList is
                    // above zero; closing the pane stops it.
                    int maxMinTraceCountBeforeTraceCount = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(serializableObject.dataTableTraceList.Rows.Count, serializableObject.dataTableTraceList);
                    if (maxMinTraceCountBeforeTraceCount > 0)
                        timer1.Enabled = true;
                }
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonValueIndicator.Checked = false;
                tabularDataPaneToolStripMenuItem1.Checked = false;
                timer1.Enabled = false;
            }
        }
        /// <summary>
        /// Clears all of the checkmarks on the tabular data view buttons.
        /// </summary>
        private void UnCheckTabularViewButtons()
        {
            // Clears every tabular button and menu item. Callers check their own button
            // afterwards, so this call must come first.
            toolStripButtonValueIndicator.Checked = false;
            toolStripButtonChannelData.Checked = false;
            toolStripButtonAlarmLog.Checked = false;
            toolStripButtonAuditLog.Checked = false;
            toolStripButtonTotalizerLog.Checked = false;
            toolStripButtonChannelData.Checked = false;
            toolStripButtonShowDualCursorStatistics.Checked = false;
            toolStripButtonF0TotalizerLog.Checked = false;
            channelDataToolStripMenuItem2.Checked = false;
            auditLogToolStripMenuItem.Checked = false;
            alarmLogToolStripMenuItem.Checked = false;
            totalizerLogToolStripMenuItem.Checked = false;
            tabularDataPaneToolStripMenuItem1.Checked = false;
            f0TotalizerLogToolStripMenuItem.Checked = false;
        }
        #endregion

        #region ValueIndicator
        /// <summary>
        /// Display value indicators
        /// </summary>
        private void ShowValueIndicator()
        {
            // Clearing first means stale indicators are removed even when the early return below
            // is taken.
            ClearValueIndicators();
            GraphPane tempPane = lightGraph1.MasterPane.PaneList[0];
            // Only the first pane of the master pane is checked for curves; with none, the group
            // box is not shown.
            if (tempPane.CurveList.Count == 0)
                return;
            ShowHideValueIndicatorGroupBox(true);
            IdentifyAndEnableValueIndicator();

            // The same timer rule as in ValueIndicatorClick: it is started only for a positive
            // count.
            int maxMinTraceCountBeforeTraceCount = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(serializableObject.dataTableTraceList.Rows.Count, serializableObject.dataTableTraceList);
            if (maxMinTraceCountBeforeTraceCount > 0)
                timer1.Enabled = true;
        }
        /// <summary>
        /// Identify the Value Indicators for the corresponding traces to be displayed.
        /// </summary>
        private void IdentifyAndEnableValueIndicator()
        {
            // The numbering must follow the same rules as the refresh loops, so that indicator N
            // stays bound to the same channel when it is updated.
            int showViWhichTraceNumber = 1;
            // With no chart list, nothing is enabled.
            if (chartTraceInfo.arChartList != null)
                for (int i = 1; i <= chartTraceInfo.arChartList.Count; i++)
                {
                    PointPairListWithHeader pointList = (PointPairListWithHeader)chartTraceInfo.arChartList[i - 1];
                    DataFileHeader dataHdr = pointList.dataFileHeader;
                    int gb = 0;
                    for (int j = 1; j <= (pointList.dataFileHeader.ChannelHeaderData.Length); j++)
                    {
                        if (dataHdr.FileType == ArchivedFileTypes.CsvChannelDataFile)
                        {
                            if (pointList.dataFileHeader.ChannelHeaderData[j - 1].ChannelSelected)
                            {
                                EnableValueIndicator(showViWhichTraceNumber, dataHdr, j, pointList, gb);
                                gb++;
                                showViWhichTraceNumber++;
                            }
                        }
                        else
                        {
                            EnableValueIndicator(showViWhichTraceNumber, dataHdr, j, pointList, gb);
                            showViWhichTraceNumber++;
                        }
                    }
                }
        }

        /// <summary>
        /// Refreshes indicator texts with the same numbering as IdentifyAndEnableValueIndicator.
        /// Unlike that method, it reads arChartList without a null check.
        /// </summary>
        private void IdentifyAndUpdateValueIndicatorMouseMove()
        {
            int showViWhichTraceNumber = 1;
            for (int i = 1; i <= (chartTraceInfo.arChartList.Count); i++)
            {

                PointPairListWithHeader pointList = (PointPairListWithHeader)chartTraceInfo.arChartList[i - 1];
                DataFileHeader dataHdr = pointList.dataFileHeader;
                int gb = 0;
                for (int j = 1; j <= (pointList.dataFileHeader.ChannelHeaderData.Length); j++)
                {
                    if (dataHdr.FileType == ArchivedFileTypes.CsvChannelDataFile)
                    {
                        if (pointList.dataFileHeader.ChannelHeaderData[j - 1].ChannelSelected)
                        {
                            ShowHideValueIndicatorText(showViWhichTraceNumber, j, pointList, gb);
                            gb++;
                            showViWhichTraceNumber++;
                        }
                    }
                    else
                    {
                        ShowHideValueIndicatorText(showViWhichTraceNumber, j, pointList, gb);
                        showViWhichTraceNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// traceCount is the one-based indicator number from the numbering loops. Only 1 to 24 map
        /// to a control, and any other value, including 0, changes nothing.
        /// </summary>
        private void EnableDisableGroupBox(int traceCount, bool isVisible)
        {
            int viNumber = traceCount;
            switch (viNumber)
            {
                case 1:
                    valueIndicatorControl1.Visible = isVisible;
                    break;
                case 2:
                    valueIndicatorControl2.Visible = isVisible;
                    break;
                case 3:
                    valueIndicatorControl3.Visible = isVisible;
                    break;
                case 4:
                    valueIndicatorControl4.Visible = isVisible;
                    break;
                case 5:
                    valueIndicatorControl5.Visible = isVisible;
                    break;
                case 6:
                    valueIndicatorControl6.Visible = isVisible;
                    break;
                case 7:
                    valueIndicatorControl7.Visible = isVisible;
                    break;
                case 8:
                    valueIndicatorControl8.Visible = isVisible;
                    break;
                case 9:
                    valueIndicatorControl9.Visible = isVisible;
                    break;
                case 10:
                    valueIndicatorControl10.Visible = isVisible;
                    break;
                case 11:
                    valueIndicatorControl11.Visible = isVisible;
                    break;
                case 12:
                    valueIndicatorControl12.Visible = isVisible;
                    break;
                case 13:
                    valueIndicatorControl13.Visible = isVisible;
                    break;
                case 14:
                    valueIndicatorControl14.Visible = isVisible;
                    break;
                case 15:
                    valueIndicatorControl15.Visible = isVisible;
                    break;
                case 16:
                    valueIndicatorControl16.Visible = isVisible;
                    break;
                case 17:
                    valueIndicatorControl17.Visible = isVisible;
                    break;
                case 18:
                    valueIndicatorControl18.Visible = isVisible;
                    break;
                case 19:
                    valueIndicatorControl19.Visible = isVisible;
                    break;
                case 20:
                    valueIndicatorControl20.Visible = isVisible;
                    break;
                case 21:
                    valueIndicatorControl21.Visible = isVisible;
                    break;
                case 22:
                    valueIndicatorControl22.Visible = isVisible;
                    break;
                case 23:
                    valueIndicatorControl23.Visible = isVisible;
                    break;
                case 24:
                    valueIndicatorControl24.Visible = isVisible;
                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
