/*
 * Gathers F0 totalizer log tables for the charted traces, filters them to the visible time range,
 * and builds row-downsampled tabular channel data for the grid, printing and export.
 * ShowF0LogTabularData derives one log folder per trace and parses each distinct folder once
 * through GetF0TabularLogData. That call also registers the trace's instrument in hashInstrument
 * and the F0 instrument combo. FilterF0LogData then narrows dtF0TotalizerLogData by the selected
 * instrument, process group and x-axis range. The downsampling methods share dt_DownSampled,
 * sampleinterval and tabularChannelDataTable with the print handler, which reuses an already built
 * dt_DownSampled.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using DataManagerPro.BusinessLogic;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using System.Collections.Generic;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region -- Fields --

        /// <summary>
        /// Declare delegate
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="chartIndex"></param>
        public delegate void LoadFileMethod(string fileName, int chartIndex);

        #endregion -- Fields ---

        #region -- Private methods --

        /// <summary>
        /// Collects the F0 totalizer log data of the charted traces
        /// </summary>
        /// <returns></returns>
        private DataSet ShowF0LogTabularData()
        {
            // Works on a snapshot of the trace list's default view, so that view's sort and filter
            // decide row order; in the loop below, row N is read for chart trace N.
            DataTable dt = new DataTable();
            dt.Clear();
            dt = serializableObject.dataTableTraceList.DefaultView.ToTable();

            List<string> lstFolderName = new List<string>();
            DataSet ds = new DataSet();

            // Outside an open package, the instrument lookup and the instrument and process group
            // combos are emptied so they are rebuilt from the current traces. With a package open,
            // existing entries stay and new ones are added to them.
            if (!hiDataChartFlags.isOpenPackage)
            {
                hashInstrument.Clear();
                cmbInstrumentAlarmLog.Items.Clear();
                cmbProcessGroup.Items.Clear();
                comboBoxInstrumentTotalizer.Items.Clear();
                cmbTotalizerProcessGroup.Items.Clear();
                comboBoxF0InstrumentTotalizer.Items.Clear();
                cmbF0TotalizerProcessGroup.Items.Clear();
            }


            // Requires the trace list to have at least as many rows as arChartList. Column 6 holds
            // the trace's full file path, and column 14 selects how the log folder is derived.
            for (int count = 0; count < chartTraceInfo.arChartList.Count; count++)
            {
                bool isFolderExists = false;
                string directoryFullName = dt.Rows[count][6].ToString();
                string[] directoryaname = directoryFullName.Split('\\');

                string directoryName = string.Empty;

                // With flag 1 the log folder is the file's own directory; otherwise it is the
                // "Totalizer Log" folder beside that directory. Example: for C:\Data\PG1\file.csv,
                // flag 1 gives C:\Data\PG1\ and any other value gives C:\Data\Totalizer Log\. Both
                // forms end with a backslash, which GetF0TabularLogData relies on when it appends
                // file names.
                if (Convert.ToInt32(dt.Rows[count][14]) == 1)
                {
                    //remove filename from path
                    for (int j = 0; j < directoryaname.Length - 1; j++)
                    {
                        directoryName += directoryaname[j] + '\\';

                    }
                }
                else
                {
                    //remove filename and folder name 
                    for (int j = 0; j < directoryaname.Length - 2; j++)
                    {
                        directoryName += directoryaname[j] + '\\';

                    }
                    directoryName += "Totalizer Log" + '\\';
                }

                // Each folder is parsed only once, matched by exact string, and only for the first
                // trace that maps to it. Later traces sharing the folder neither add tables nor
                // register their instrument here.
                if (lstFolderName.Count > 0)
                {
                    for (int i = 0; i < lstFolderName.Count; i++)
                    {
                        if (lstFolderName[i] == directoryName)
                        {
                            isFolderExists = true;
                            break;
                        }
                    }
                }

                if (!isFolderExists)
                {
                    lstFolderName.Add(directoryName);

                    System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(directoryName);

                    if (directoryInfo.Exists)
                    {
                        // Only top-level files whose extension starts with T are considered; a
                        // folder without such files adds nothing.
                        System.IO.FileInfo[] fileInfo = directoryInfo.GetFiles("*.T*", System.IO.SearchOption.TopDirectoryOnly);

                        if (fileInfo.Length > 0)
                        {
                            DataSet dsLogData = GetF0TabularLogData(directoryName, count);
                            for (int z = 0; z < dsLogData.Tables.Count; z++)
                            {
                                DataTable newDt = new DataTable();
                                newDt = dsLogData.Tables[z].Copy();
                                // DataSet table names must be unique, so the running table count
                                // is appended: the first copied table gets suffix 0 and the next
                                // gets 1. Copy is needed because a table can belong to only one
                                // DataSet.
                                newDt.TableName = dsLogData.Tables[z].TableName + ds.Tables.Count;
                                ds.Tables.Add(newDt);
                            }

                        }

                    }
                }
            }

            return ds;
        }

        /// <summary>
        /// Parses the totalizer logs in one folder that belong to the trace at traceCount and
        /// returns one table per matching file. TotalizerLogParser reads each file's header, which
        /// is compared with the trace's header on serial number, tag and process group; only
        /// matches are parsed by F0TotalizerLogParser. Afterwards the trace's instrument is
        /// registered for the F0 totalizer selectors whether or not any file matched, unless the
        /// folder has no candidate files at all.
        /// </summary>
        private DataSet GetF0TabularLogData(string directoryName, int traceCount)
        {
            int count = 0;
            DataSet ds = new DataSet();
            DataTable dtHeader = new DataTable();

            DataManagerProfessional.Classes.TotalizerLogParser tlogParser = new DataManagerProfessional.Classes.TotalizerLogParser();
            DataManagerProfessional.Classes.F0TotalizerLogParser f0tlogParser = new DataManagerProfessional.Classes.F0TotalizerLogParser();

            System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(directoryName);
            System.IO.FileInfo[] fileInfo = directoryInfo.GetFiles("*.T*", System.IO.SearchOption.TopDirectoryOnly);

            // With no candidate files the method returns early and skips the instrument
            // registration below.
            if (fileInfo.Length == 0)
            {
                return ds;
            }

            // The chart list entry is cast to PointPairListWithHeader; its dataFileHeader is the
            // reference that each log file header must match.
            PointPairListWithHeader pointPairListWithheader = (PointPairListWithHeader)chartTraceInfo.arChartList[traceCount];
            DataManagerPro.BusinessLogic.DTO.DataFileHeader dataFileHeaderInfoforDisplay = pointPairListWithheader.dataFileHeader;

            for (int i = 0; i < fileInfo.Length; i++)
            {
                // Files of unknown archive type are skipped before any header is read.
                if (FileTypeChecker.CheckFileType(fileInfo[i].Name) == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.UnknownArchiveFileType || FileTypeChecker.CheckFileType(fileInfo[i].Name) == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.UnknownArchiveFileType)
                {
                    continue;
                }
                // FileHeaderManager and tlogParser both read this file's header.
                // tlogParser.fileHeader is overwritten for each file and holds the values compared
                // below.
                DataManagerProfessional.Classes.FileHeaderManager fileHeaderManager = new DataManagerProfessional.Classes.FileHeaderManager(directoryName + fileInfo[i].Name);
                tlogParser.ReadFileHeader(directoryName + fileInfo[i].Name);

                // Needs at least eight comma-separated fields in the first channel header line,
                // with field 7 taken as the timestamp; a shorter line throws and ends the scan.
                string[] currentTimeStamp = fileHeaderManager.csvChanneldataHeaderLines[0].Split(',');
                string dateTime = currentTimeStamp[7];

                System.Globalization.DateTimeFormatInfo csvDateForamatInfo = Utility.GetDateFormatInfo(dateTime);
                csvDateForamatInfo.ShortTimePattern = "HH:mm:ss";

                // The match is exact and case-sensitive on all three fields, so a file from the
                // same instrument but another process group is skipped.
                if (dataFileHeaderInfoforDisplay.InstrumentSerialNumber == tlogParser.fileHeader.InstrumentSerialNumber
                    && dataFileHeaderInfoforDisplay.InstrumentTag == tlogParser.fileHeader.InstrumentTag
                    && dataFileHeaderInfoforDisplay.ProcessGroupName == tlogParser.fileHeader.ProcessGroupName
                    )
                {
                    DataManagerPro.BusinessLogic.DTO.DataFileHeader dataHeader;

                    // A null result adds no table. count numbers only the tables actually added,
                    // so their names get suffixes 0, 1, 2 in order of addition.
                    dtHeader = f0tlogParser.ParseF0TotalizerFile(directoryName + fileInfo[i].Name, out dataHeader);

                    if (dtHeader != null)
                    {
                        DataTable newDt = new DataTable();
                        newDt = dtHeader.Copy();
                        newDt.TableName = newDt.TableName + count;
                        ds.Tables.Add(newDt);
                        count = count + 1;

                    }
                }
            }

            // Keys have the form "Tag (Serial)" and values are process group names. A new key is
            // added with this trace's group and shown in the F0 instrument combo. For an existing
            // key, the group is appended with a comma, e.g. "PG1" becomes "PG1,PG2", unless some
            // entry's whole value already equals this group.
            if (!hashInstrument.Contains(dataFileHeaderInfoforDisplay.InstrumentTag + " (" + dataFileHeaderInfoforDisplay.InstrumentSerialNumber + ")"))
            {
                comboBoxF0InstrumentTotalizer.Items.Add(dataFileHeaderInfoforDisplay.InstrumentTag + " (" + dataFileHeaderInfoforDisplay.InstrumentSerialNumber + ")");
                hashInstrument.Add(dataFileHeaderInfoforDisplay.InstrumentTag + " (" + dataFileHeaderInfoforDisplay.InstrumentSerialNumber + ")", dataFileHeaderInfoforDisplay.ProcessGroupName);
            }
            else if (!hashInstrument.ContainsValue(dataFileHeaderInfoforDisplay.ProcessGroupName))
            {
                hashInstrument[dataFileHeaderInfoforDisplay.InstrumentTag + " (" + dataFileHeaderInfoforDisplay.InstrumentSerialNumber + ")"] =
                    hashInstrument[dataFileHeaderInfoforDisplay.InstrumentTag + " (" + dataFileHeaderInfoforDisplay.InstrumentSerialNumber + ")"]
                    + "," + dataFileHeaderInfoforDisplay.ProcessGroupName;
            }
           
            return ds;
        }

        /// <summary>
        /// Returns the F0 totalizer rows for the selected instrument and process group whose time
        /// lies within the first pane's visible x range. Returns null when either F0 combo is empty
        /// or no log data is loaded. It enables the F0 print button only when rows remain.
        /// </summary>
        private DataTable FilterF0LogData()
        {
            var filteredTable = new DataTable();
            DataView dv;

            var selectedGraphPane = lightGraph1.MasterPane.PaneList[0];

            // ZedGraph holds x values as XL dates; they are converted to DateTime and formatted by
            // Utility.DateTimeToSystemDateFormat for sampleRateType, for use as literals in the
            // row filter.
            var xMinValue = ZedGraph.XDate.XLDateToDateTime(selectedGraphPane.XAxis.Scale.Min);
            var xMaxValue = ZedGraph.XDate.XLDateToDateTime(selectedGraphPane.XAxis.Scale.Max);

            string xMinValueString = Utility.DateTimeToSystemDateFormat(xMinValue, sampleRateType);
            string xMaxValueString = Utility.DateTimeToSystemDateFormat(xMaxValue, sampleRateType);

            if (comboBoxF0InstrumentTotalizer.Items.Count == 0 || cmbF0TotalizerProcessGroup.Items.Count == 0)
                return null;

            if (dtF0TotalizerLogData != null && dtF0TotalizerLogData.Rows.Count > 0)
            {
                dv = dtF0TotalizerLogData.DefaultView;
                // This filter stays set on dtF0TotalizerLogData's default view after the method
                // returns, so other users of that view see only the selected instrument and group.
                dv.RowFilter = "[Instrument]='" + strF0InstrumentTotalizer + "' and [PG]='" + strF0TotalizerProcessGroup + "'";
                filteredTable = dv.ToTable();
                // The date filter is applied to the copy's view, so it narrows the instrument
                // result without touching the shared view.
                dv = filteredTable.DefaultView;
            }
            else
            {
                return null;
            }

            // Both bounds are inclusive.
            string filterExpDate = "F0TotalizerDateTime >= '" + xMinValueString + "' and F0TotalizerDateTime <='" + xMaxValueString + "'";

            dv.RowFilter = filterExpDate;

            filteredTable = dv.ToTable();

            btnF0TotalizerPrint.Enabled = filteredTable != null && filteredTable.Rows.Count > 0 ? true : false;

            return filteredTable;
        }

        /// <summary>
        /// Adds subscribes to background worker events for background download chart
        /// </summary>
        public void SubscribeBackgroundWorkerforCreateChart()
        {
            // Each call adds another handler pair, so calls must alternate with
            // UnSubscribeBackgroundWorkerforCreateChart for each handler to run once per event.
            createChart.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            createChart.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(RunWorkerProgressChange);

        }

        /// <summary>
        /// Adds Unsubscribes to background worker events for background download chart
        /// </summary>
        public void UnSubscribeBackgroundWorkerforCreateChart()
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method; removing a handler that is not subscribed does nothing.
            createChart.backgroundWorker1.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(RunWorkerCompleted);
            createChart.backgroundWorker1.ProgressChanged -= new ProgressChangedEventHandler(RunWorkerProgressChange);
        }

        
        #endregion -- Private methods --

        #region - Control Events -

        /// <summary>
        /// Calls DoExport
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTabularDataExport_Click(object sender, EventArgs e)
        {
            // Creating the Excel COM object only checks that Excel is installed; on failure a
            // localized message is shown and nothing is exported.
            try
            {
                Excel.ApplicationClass excelApplication = new Excel.ApplicationClass();
            }
            catch (System.Exception)
            {
                string message = (DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("excel_not_installed"));
                Utility.ErrorMessageBox(message);
                return;
            }

            DoExport();
        }

        /// <summary>
        /// Calls DoPrint
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnTabularDataPrint_Click(object sender, EventArgs e)
        {
            // In batch mode, padding is undone while the range dialog is shown and redone right
            // after it closes, before any print work.
            if (hiDataChartFlags.isFromBatch)
            {
                UndoPadding();
            }

            DataManagerProfessional.UI.RangeSelect rangeSelect = new DataManagerProfessional.UI.RangeSelect(
                ref chartTraceInfo, ref chartDetailsInfo, ref serializableObject, ref hiDataChartFlags);
            // The specify-date-range option is hidden for this dialog and shown again in the
            // finally block, which runs only on the print path.
            rangeSelect.radioButtonSpecifyDateRange.Visible = false;
            rangeSelect.ShowDialog();


            if (hiDataChartFlags.isFromBatch)
            {
                DoPadding();
            }
            if (rangeSelect.PrintAction == DataManagerPro.BusinessLogic.DTO.PrintAction.Print)
            {
                try
                {
                    toolStripStatusLabelStatusMessage.Visible = true;
                    this.toolStripStatusLabelStatusMessage.Text = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("preparing_data_for_print") + "...";
                    this.toolStripProgressBar.Visible = true;

                    // Batch mode reads the chosen range on a worker thread, then prints
                    // tabularChannelDataSelectedRange and returns before the status label and
                    // progress bar are hidden.
                    if (hiDataChartFlags.isFromBatch)
                    {
                        thread = new Thread(GetSelectedRangeChannelData);
                        thread.Start(rangeSelect);

                        // Keeps the UI message loop running until the worker thread has finished.
                        // Only after that is tabularChannelDataSelectedRange read and printed.
                        while (thread.IsAlive)
                        {
                            Application.DoEvents();
                        }
                        PrintChannelData(tabularChannelDataSelectedRange);
                        return;
                    }

                    // Only selection 0 prints from here: dt_DownSampled is first built from the
                    // current chart if it is missing or empty, then printed if it has rows. Other
                    // selections print nothing.
                    int radioSelect = rangeSelect.RadioSelection;
                    if (radioSelect == 0)
                    {
                        if (dt_DownSampled == null || dt_DownSampled.Rows.Count == 0)
                        {
                            FillDataGridDownSampledWithSampleInterval();
                        }
                        if (dt_DownSampled != null && dt_DownSampled.Rows.Count > 0 && dt_DownSampled!=null)
                            PrintChannelData(dt_DownSampled);
                    }

                    toolStripStatusLabelStatusMessage.Visible = false;
                    this.toolStripStatusLabelStatusMessage.Text = string.Empty;
                    this.toolStripProgressBar.Visible = false;



                }
                catch (Exception)
                {
                }
                finally
                {
                    rangeSelect.radioButtonSpecifyDateRange.Visible = true;
                }

            }
        }

        private void btnSampleInterval_Click(object sender, EventArgs e)
        {
            DownSampleTabularDataPane();
        }
        /// <summary>
        /// It Re-fills the Datagrid in the selected order by applying chosen Sample Interval.
        /// </summary>
        private void DownSampleTabularDataPane()
        {
            // Controls are disabled during the rebuild and re-enabled afterwards. sampleinterval
            // is reset before FillDataGridDownSampledWithSampleInterval reads it again from the
            // numeric control.
            btnSampleInterval.Enabled = false;
            btnTabularDataExport.Enabled = false;
            btnTabularDataPrint.Enabled = false;
            btnSampleInterval.Enabled = false;
            numericUpDownSampleInterval.Enabled = false;

            sampleinterval = 0;
            dataGridViewChannelData.DataSource = FillDataGridDownSampledWithSampleInterval();
            btnTabularDataExport.Enabled = true;
            btnTabularDataPrint.Enabled = true;
            btnSampleInterval.Enabled = true;
            numericUpDownSampleInterval.Enabled = true;
        }

        /// <summary>
        /// It Re-fills the DT_DownSampled with datatable the selected order by applying chosen Sample Interval.
        /// </summary>
        private DataTable FillDataGridDownSampledWithSampleInterval()
        {
            DataManagerProfessional.Classes.TabularChannelData clstabularChanneldata = new DataManagerProfessional.Classes.TabularChannelData();

            // Current chart data is fetched for the full chart date span, with the visible x-axis
            // minimum passed as start; the result replaces tabularChannelDataTable.
            DateTime sDateTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
            DateTime eDateTime = ZedGraph.XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate);
            ZedGraph.GraphPane gp = lightGraph1.GraphPane;
            double start = gp.XAxis.Scale.Min;
            tabularChannelDataTable = clstabularChanneldata.GetCurrentChartData(ref hiDataChartFlags, ref chartTraceInfo, ref serializableObject, ref chartDetailsInfo, ref sDateTime, ref eDateTime, ref start);

            int maxvalue = tabularChannelDataTable.Rows.Count;

            sampleinterval = Convert.ToInt32(numericUpDownSampleInterval.Value);
            // Clone copies only the columns, so an interval not handled below, such as one above
            // the row count, returns an empty table.
            dt_DownSampled = tabularChannelDataTable.Clone();

           
            // Interval 1 binds the grid directly and makes dt_DownSampled the same table object as
            // tabularChannelDataTable, not a copy.
            if (sampleinterval == 1)
            {

                dataGridViewChannelData.DataSource = tabularChannelDataTable;
                dt_DownSampled = tabularChannelDataTable;
            }
            else if (sampleinterval <= maxvalue & sampleinterval > 1)
            {
                // Keeps rows 0, N, 2N and so on; for example, 10 rows with interval 3 keep rows 0,
                // 3, 6 and 9, which is 4 rows.
                for (int rowNo = 0; rowNo < maxvalue; rowNo = rowNo + sampleinterval)
                {
                    DataRow dt_Row = dt_DownSampled.NewRow();
                    dt_Row = tabularChannelDataTable.Rows[rowNo];
                    // ImportRow copies the source row's values into dt_DownSampled, because a row
                    // owned by another table cannot be added directly.
                    dt_DownSampled.ImportRow(dt_Row);
                }
            }

            return dt_DownSampled;
        }

        /// <summary>
        /// It Re-fills the DT_DownSampled with datatable (tabulardata) the selected order by applying chosen Sample Interval.
        /// </summary>
        private DataTable FillDataTableDownSampledWithSampleInterval(DataTable tabulardata)
        {
            // Uses the same stepping as FillDataGridDownSampledWithSampleInterval, but over a
            // supplied table and with no interval-1 case. Only intervals from 2 up to the row
            // count copy rows; otherwise the result has the columns but no rows. The result also
            // replaces dt_DownSampled.
            int maxvalue = tabulardata.Rows.Count;
            sampleinterval = Convert.ToInt32(numericUpDownSampleInterval.Value);
            dt_DownSampled = tabulardata.Clone();

     

            if (sampleinterval <= maxvalue & sampleinterval > 1)
            {
                for (int rowNo = 0; rowNo < maxvalue; rowNo = rowNo + sampleinterval)
                {
                    DataRow dt_Row = dt_DownSampled.NewRow();
                    dt_Row = tabulardata.Rows[rowNo];
                    dt_DownSampled.ImportRow(dt_Row);
                }
            }

            return dt_DownSampled;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components and is disposed only on an explicit
            // dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    #endregion -- Control Events --
}
