/*
 * Builds and drives a chart form's quick view, menus, printing and log panes. The quick-view
 * loader reads one archive file's header, binary or CSV, and adds rows to the shared trace list
 * table, up to 24 rows in all. Colour comes from the file's batch id, the saved chart settings or
 * a default palette. Most menu handlers flip a menu item together with its matching toolbar button
 * and then call the toolbar handler, so both stay in step. Channel data is gathered on a worker
 * thread for printing, and the audit and alarm log grids are filtered and exported from their
 * combo boxes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;
using Telerik.WinControls;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic.ENUMS;
using DataManagerPro.BusinessLogic.ENUMS.PRIDERIX;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;

namespace DataManagerProfessional
{
    /// <summary>
    /// Hi Quality Chart form which uses the Light Graph for plotting the graphs
    /// </summary>
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Adds the given file to serializableObject.dataTableTraceList as quick-view traces: one
        /// row for a binary file, or one row per channel for a CSV file. Returns false only when a
        /// binary file has no content, or when the file type matches neither branch. Reaching the
        /// 24-row limit still returns true, with flag24channels set.
        /// </summary>
        private bool RetriveChartDataFromFilesForQuickView(string fileName, int tracecount)
        {
            // Stays false for any file type that is neither binary nor CSV, because neither branch
            // below then sets it.
            bool isChartDataRetrieved = false;
            DataFileHeader tempFileHeader = new DataFileHeader();
            ArchiveFileParser archiveFileParser = new ArchiveFileParser();
            // Both the file type and the channel type are worked out from the path alone, before
            // any parser reads the file.
            ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileName);
            ChannelType channelType = ArchiveFileParser.GetChannelType(fileName);
            // A one-element list holding this file, which is stored as the row's FileList.
            ArrayList localArrFileName = new ArrayList();
            localArrFileName.Add(fileName);

            // Both stay 0 unless a binary file reports the legacy status. With status 0, the
            // colour logic further down takes the saved-settings or default branch.
            int status = 0;
            int batchId = 0;

            switch (fileType)
            {
                // Both binary file types share the same header handling. Only channel 0 of the
                // header is used for the trace.
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:

                    if (channelType == ChannelType.Analog)
                    {
                        var binaryAnalogFileParser = new BinaryAnalogFileParser();

                        binaryAnalogFileParser.ReadFileHeader(fileName);

                        // A file with no content adds no trace, and the method reports failure
                        // straight away.
                        if (binaryAnalogFileParser.BinaryFileContent.Length < 1)
                        {
                            return false;
                        }

                        // Only the first channel is marked selected, because the quick view plots
                        // a single channel from a binary file.
                        binaryAnalogFileParser.fileHeader.ChannelHeaderData[0].ChannelSelected = true;

                        tempFileHeader = binaryAnalogFileParser.FileHeader;

                        // Determine the status of the file to check whether this is a legacy PRIDERIX file
                        status = binaryAnalogFileParser.BinaryFileContent[1];

                        // The status is the second byte of the raw file content. For this status,
                        // the batch id is a 32-bit integer stored at byte offset 464.
                        if (status == 8) //Legacy PRIDERIX merged file
                        {
                            //Retrieve the batch id from the file
                            batchId = BitConverter.ToInt32(binaryAnalogFileParser.BinaryFileContent, 464);
                        }
                    }
                    else if (channelType == ChannelType.Digital)
                    {
                        var binaryDigitalFileParser = new BinaryDigitalFileParser();

                        binaryDigitalFileParser.ReadFileHeader(fileName);

                        if (binaryDigitalFileParser.BinaryFileContent.Length < 1)
                        {
                            return false;
                        }

                        binaryDigitalFileParser.fileHeader.ChannelHeaderData[0].ChannelSelected = true;

                        tempFileHeader = binaryDigitalFileParser.FileHeader;

                        // Same legacy status and batch id check as the analog branch, applied to
                        // the digital file's raw bytes.
                        status = binaryDigitalFileParser.BinaryFileContent[1];

                        if (status == 8)
                        {
                            batchId = BitConverter.ToInt32(binaryDigitalFileParser.BinaryFileContent, 464);
                        }
                    }

                    break;

                case ArchivedFileTypes.CsvChannelDataFile:
                    // The CSV parser is kept in a field rather than a local, because the CSV
                    // row-building block below reads its header and ChannelStatus again after the
                    // switch.
                    csvAnlgParser = new CsvAnalogFileParser();

                    csvAnlgParser.ReadFileHeader(fileName);
                    tempFileHeader = csvAnlgParser.FileHeader;

                    break;
            }

            if (fileType == ArchivedFileTypes.BinaryChannelDataFile || fileType == ArchivedFileTypes.BinaryBatchDataFile)
            {
                // The chart list is created the first time it is needed, so later code can add to
                // it without a null check.
                if (chartTraceInfo.arChartList == null)
                {
                    chartTraceInfo.arChartList = new ArrayList();
                }
                var dataView = serializableObject.dataTableTraceList.DefaultView;
                // ToTable copies only the rows the default view shows, so the 24-row limit counts
                // visible traces, not rows hidden by a filter.
                var dataTable = dataView.ToTable();

                // At most 24 trace rows are allowed. With 24 already present, no row is added and
                // the else branch sets flag24channels instead.
                if (dataTable.Rows.Count < 24)
                {
                    DataRow newTraceRow = serializableObject.dataTableTraceList.NewRow();
                    newTraceRow["ChartName"] = "Chart - Quick View";
                    // The trace id is one more than the count passed in by the caller. For
                    // example, tracecount 2 gives TraceID 3.
                    newTraceRow["TraceID"] = tracecount + 1;
                    newTraceRow["InstrumentTag"] = tempFileHeader.InstrumentTag;
                    newTraceRow["SerialNumber"] = tempFileHeader.InstrumentSerialNumber;
                    newTraceRow["PG"] = tempFileHeader.ProcessGroupName;
                    newTraceRow["ChannelTag"] = tempFileHeader.ChannelHeaderData[0].Tag;
                    newTraceRow["FileName"] = fileName;
                    // The data is not read yet. "0" marks the row as still waiting for its file to
                    // be loaded.
                    newTraceRow["FileLoaded"] = "0";
                    newTraceRow["FileList"] = localArrFileName;

                    // A digital range is written as "OnTag/OffTag", e.g. "Open/Closed". The off
                    // tag becomes the original low value and the on tag the original high value.
                    if (channelType == ChannelType.Digital)
                    {
                        //For Digital OnTag and OffTags are added with "/"
                        newTraceRow["Range"] = tempFileHeader.ChannelHeaderData[0].OnTag + @"/" + tempFileHeader.ChannelHeaderData[0].OffTag;

                        newTraceRow["OriginalRangeLow"] = tempFileHeader.ChannelHeaderData[0].OffTag;
                        newTraceRow["OriginalRangeHigh"] = tempFileHeader.ChannelHeaderData[0].OnTag;
                    }
                    else
                    {
                        // An analog range is written as "low - high", e.g. EngRangeLow 0 and
                        // EngRangeHigh 100 give "0 - 100". Both limits are also kept as strings in
                        // OriginalRangeLow and OriginalRangeHigh.
                        newTraceRow["Range"] = tempFileHeader.ChannelHeaderData[0].EngRangeLow + @" - " +
                                     tempFileHeader.ChannelHeaderData[0].EngRangeHigh;

                        newTraceRow["OriginalRangeLow"] = tempFileHeader.ChannelHeaderData[0].EngRangeLow.ToString();
                        newTraceRow["OriginalRangeHigh"] = tempFileHeader.ChannelHeaderData[0].EngRangeHigh.ToString();
                    }
                    newTraceRow["Units"] = tempFileHeader.ChannelHeaderData[0].Unit;
                    newTraceRow["Color"] = string.Empty;
                    newTraceRow["Width"] = "1";

                    // Chart settings are loaded only once; after that the stored object is reused
                    // for every trace.
                    if (chartSettingsUIInfo.chartSettings == null)
                    {
                        chartSettingsUIInfo.chartSettings = DeserializeChartSettings();
                    }

                    // Legacy merged files take their trace colour from the batch id. For all other
                    // files the colour is picked by the current row position.
                    if (status == 8)
                    {
                        // A white or black batch id does not use its own colour. The palette entry
                        // at tracecount is written into the settings' colour collection instead.
                        if (batchId == (int)PRIDERIXTraceColorType.White ||
                            batchId == (int)PRIDERIXTraceColorType.Black)
                        {
                            AddTraceColors();

                            if (chartSettingsUIInfo.chartSettings != null)
                            {
                                chartSettingsUIInfo.chartSettings.TraceColorCollection[tracecount].traceColor =
                                    Convert.ToInt32(traceColor[tracecount]);
                            }
                        }
                        else if (Enum.IsDefined(typeof(PRIDERIXTraceColorType), batchId))
                        {
                            var temVar = (PRIDERIXTraceColorType)batchId;
                            string stringColor = temVar.ToString();
                            Color predefinedColors = Color.FromName(stringColor);
                            newTraceRow["ColorValue"] = predefinedColors.ToArgb();

                            if (chartSettingsUIInfo.chartSettings != null)
                            {
                                chartSettingsUIInfo.chartSettings.TraceColorCollection[tracecount].traceColor = predefinedColors.ToArgb();
                            }
                        }

                        newTraceRow["Width"] = "1";
                    }
                    else
                    {
                        if (chartSettingsUIInfo.chartSettings != null)
                        {
                            // The settings entry is picked by the number of rows already present.
                            // For example, with 3 rows the new trace takes entry 3's colour and
                            // width.
                            newTraceRow["ColorValue"] = chartSettingsUIInfo.chartSettings.TraceColorCollection[dataTable.Rows.Count].traceColor;
                            newTraceRow["Width"] = chartSettingsUIInfo.chartSettings.TraceColorCollection[dataTable.Rows.Count].traceWidth;
                        }
                        else
                        {
                            // Without saved settings, the default palette is filled and colour
                            // number rowCount + 1 is used, with width 1.
                            AddTraceColors();
                            Color defaultColor = GetChannelColor(dataTable.Rows.Count + 1);
                            newTraceRow["ColorValue"] = defaultColor.ToArgb();
                            newTraceRow["Width"] = "1";
                        }
                    }

                    newTraceRow["RangeLow"] = tempFileHeader.ChannelHeaderData[0].EngRangeLow.ToString();
                    newTraceRow["RangeHigh"] = tempFileHeader.ChannelHeaderData[0].EngRangeHigh.ToString();
                    newTraceRow["Location"] = 1;
                    newTraceRow["IsFileTypeChanged"] = false;
                    // The filter type is read for channel 0 only, matching the single channel this
                    // binary trace shows.
                    newTraceRow["FilterType"] = (int)archiveFileParser.GetFilterType(fileName, 0);

                    var fileHM = new FileHeaderManager(fileName);
                    // RecordStartDate is taken as a tick count and turned into a DateTime.
                    // RecordEndDate, below, is stored as it is.
                    var tempStart = new DateTime(fileHM.RecordStartDate);

                    newTraceRow["StartDate"] = tempStart;

                    // The header manager is closed before a new one is opened for the end date, so
                    // only one holds the file at a time.
                    fileHM.CloseFiles();

                    // The end date is read from the last file in the list. Here that is the same
                    // single file added at the start.
                    fileName = (string)localArrFileName[localArrFileName.Count - 1];

                    fileHM = new FileHeaderManager(fileName);
                    var tempEnd = fileHM.RecordEndDate;
                    newTraceRow["EndDate"] = tempEnd;
                    newTraceRow["ChannelType"] = channelType;
                    fileHM.CloseFiles();

                    // The row is added only after every column is set, so the table never holds a
                    // half-filled trace.
                    serializableObject.dataTableTraceList.Rows.Add(newTraceRow);
                    isChartDataRetrieved = true;
                }
                else
                {
                    // Hitting the limit counts as success, so the caller goes ahead with the
                    // traces that already exist. The flag lets it report the limit.
                    flag24channels = true;
                    isChartDataRetrieved = true;
                }
            }
            else if (fileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                // A CSV header with no channel data adds no rows but still returns true.
                if (csvAnlgParser.FileHeader.ChannelHeaderData != null)
                {
                    for (int channelCount = 0; channelCount < csvAnlgParser.FileHeader.ChannelHeaderData.Length; channelCount++)
                    {
                        csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].ChannelSelected = true;
                        // Each channel is marked selected both in the header and in the parser's
                        // ChannelStatus map, keyed by the channel tag.
                        csvAnlgParser.ChannelStatus[csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].Tag] = "TRUE";

                        DataRow newTraceRow = serializableObject.dataTableTraceList.NewRow();

                        var dataView = serializableObject.dataTableTraceList.DefaultView;
                        // The table is copied again for every channel, so the count includes rows
                        // added by earlier passes of this loop.
                        var dataTable = dataView.ToTable();

                        // Channels are added in header order until 24 rows exist. The first
                        // channel that would go over the limit sets the flag and stops the loop.
                        if (dataTable.Rows.Count < 24)
                        {
                            newTraceRow["ChartName"] = "Chart - Quick View";
                            // CSV trace ids number the channels within this file from 1, without
                            // using tracecount.
                            newTraceRow["TraceID"] = channelCount + 1;
                            newTraceRow["InstrumentTag"] = csvAnlgParser.FileHeader.InstrumentTag;
                            newTraceRow["SerialNumber"] = csvAnlgParser.FileHeader.InstrumentSerialNumber;
                            newTraceRow["PG"] = csvAnlgParser.FileHeader.ProcessGroupName;
                            newTraceRow["ChannelTag"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].Tag;
                            newTraceRow["FileName"] = fileName;
                            newTraceRow["FileLoaded"] = "0";
                            newTraceRow["FileList"] = localArrFileName;
                            if (csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].ChannelType == ChannelType.Digital)
                            {
                                newTraceRow["Range"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].OnTag +
                                                       @"/" + csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].OffTag;
                                newTraceRow["OriginalRangeLow"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].OffTag;
                                newTraceRow["OriginalRangeHigh"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].OnTag;
                            }
                            else
                            {
                                newTraceRow["Range"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].EngRangeLow + @" - " +
                                         csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].EngRangeHigh;
                                newTraceRow["OriginalRangeLow"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].EngRangeLow.ToString();
                                newTraceRow["OriginalRangeHigh"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].EngRangeHigh.ToString();
                            }

                            newTraceRow["Units"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].Unit;
                            newTraceRow["Color"] = string.Empty;

                            if (chartSettingsUIInfo.chartSettings == null)
                            {
                                DeserializeChartSettings();
                            }

                            // When settings exist, colour and width come from the entry at the
                            // current row count, the same as in the binary branch.
                            if (chartSettingsUIInfo.chartSettings != null)
                            {
                                newTraceRow["ColorValue"] = chartSettingsUIInfo.chartSettings.TraceColorCollection[dataTable.Rows.Count].traceColor;
                                newTraceRow["Width"] = chartSettingsUIInfo.chartSettings.TraceColorCollection[dataTable.Rows.Count].traceWidth;
                            }
                            else
                            {
                                AddTraceColors();
                                Color defaultColor = GetChannelColor(dataTable.Rows.Count + 1);
                                newTraceRow["ColorValue"] = defaultColor.ToArgb();
                                newTraceRow["Width"] = "1";
                            }

                            newTraceRow["RangeLow"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].EngRangeLow.ToString();
                            newTraceRow["RangeHigh"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].EngRangeHigh.ToString();
                            newTraceRow["Location"] = 1;
                            newTraceRow["IsFileTypeChanged"] = false;
                            // The filter type is looked up per channel index, so each CSV channel
                            // can have its own filter.
                            newTraceRow["FilterType"] = (int)archiveFileParser.GetFilterType(fileName, channelCount);
                            newTraceRow["ChannelType"] = csvAnlgParser.FileHeader.ChannelHeaderData[channelCount].ChannelType;
                            serializableObject.dataTableTraceList.Rows.Add(newTraceRow);
                        }
                        else
                        {
                            flag24channels = true;
                            break;
                        }
                    }
                }

                // CSV handling always reports success, whether it added all channels, only some,
                // or none.
                isChartDataRetrieved = true;
            }

            return isChartDataRetrieved;
        }

        /// <summary>
        /// print Preview
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }

        /// <summary>
        /// print
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Print();
        }

        /// <summary>
        /// save Chart As Image
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Saving is refused while the form is minimized. A localized message asks the user to
            // restore the window first.
            if (WindowState != FormWindowState.Minimized)
                SaveChartAsImage();
            else
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"), LanguageStringManager.GetNlsString("datamanagerpro"),
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// test Toolstrip MenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopyChart();
        }

        /// <summary>
        /// save Chart As Image File ToolStrip MenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void saveChartAsImageFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveChartAsImage();
        }

        /// <summary>
        /// print Toolstrip MenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void printToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Print();
        }

        /// <summary>
        /// edit Chart Toolstrip MenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void editChartToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            EditChart();
        }

        /// <summary>
        /// show Point Value sToolstrip MenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void showPointValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowPointValues();
        }

        /// <summary>
        /// chart Settings ToolStrip MenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void chartSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenChartSettingsDialog();
        }

        /// <summary>
        /// undo AllZoomPan ToolStripMenuItem
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void undoAllZoomPanToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reuses the zoom-out-all toolbar handler with null sender and args, so that handler
            // must not read them.
            tsbZoomOutAll_Click(null, null);
        }

        private void singleCursorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The toolbar button and the menu item are toggled together, and then the button
            // handler runs, so both controls show the same cursor state.
            toolStripButtonShowCursor.Checked = !toolStripButtonShowCursor.Checked;
            singleCursorToolStripMenuItem1.Checked = !singleCursorToolStripMenuItem1.Checked;
            toolStripButtonShowCursor_Click(this, new EventArgs());
        }

        private void dualCursorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Same pattern as the single cursor: both controls flip, then the toolbar handler
            // applies the change.
            toolStripButtonShowDualCursor.Checked = !toolStripButtonShowDualCursor.Checked;
            dualCursorToolStripMenuItem1.Checked = !dualCursorToolStripMenuItem1.Checked;
            tsbShowDualCursor_Click(this, new EventArgs());
        }

        private void batchInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The batch info panel's visibility follows the menu's state before the click. The
            // menu item and the toolbar button are both set to match.
            if (!batchInfoToolStripMenuItem.Checked)
            {
                panel1.Visible = true;
                batchInfoToolStripMenuItem.Checked = true;
                toolStripButtonBatchInfo.Checked = true;
            }
            else
            {
                panel1.Visible = false;
                batchInfoToolStripMenuItem.Checked = false;
                toolStripButtonBatchInfo.Checked = false;
            }
        }

        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The status strip is shown exactly when the menu item is checked.
            statusStrip1.Visible = statusBarToolStripMenuItem.Checked;
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Each printed page draws the rows of the channel data grid view through the print
            // manager.
            printManager.PrintTabularData(e.Graphics, dataGridViewChannelData.Rows);
        }

        private void channelDataToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // For a batch chart, the padding is removed while the range dialog is open and put
            // back after it closes.
            if (hiDataChartFlags.isFromBatch)
                UndoPadding();

            // The dialog receives the chart state by reference, so any changes it makes there stay
            // in this form's state.
            var rangeSelecterForm = new RangeSelect(ref chartTraceInfo, ref chartDetailsInfo, ref serializableObject, ref hiDataChartFlags);

            rangeSelecterForm.ShowDialog();

            if (hiDataChartFlags.isFromBatch)
                DoPadding();

            // Nothing is printed unless the dialog's print action is Print. Cancelling leaves the
            // status bar as it was.
            if (rangeSelecterForm.PrintAction == DataManagerPro.BusinessLogic.DTO.PrintAction.Print)
            {
                toolStripStatusLabelStatusMessage.Visible = true;
                toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("preparing_data_for_print") + @"...";
                toolStripProgressBar.Visible = true;
                if (hiDataChartFlags.isFromBatch)
                {
                    // The data is gathered on a worker thread while DoEvents keeps the form
                    // responsive. The loop exits once the thread has finished, and
                    // then the table filled by the thread is printed.
                    thread = new Thread(GetSelectedRangeChannelData);
                    thread.Start(rangeSelecterForm);
                    // This busy-wait runs on the UI thread. DoEvents keeps painting and input
                    // working until the worker fills the table.
                    while (thread.IsAlive)
                    {
                        Application.DoEvents();
                    }
                    PrintChannelData(tabularChannelDataSelectedRange);
                }
                else
                {
                    // RadioSelection 0 prints all channel data and 1 prints only the selected
                    // range. Any other value prints nothing.
                    switch (rangeSelecterForm.RadioSelection)
                    {
                        case 0:
                            thread = new Thread(GetChannelData);
                            thread.Start();
                            while (thread.IsAlive)
                            {
                                Application.DoEvents();
                            }
                            PrintChannelData(tabularChannelDataTable);
                            break;

                        case 1:
                            thread = new Thread(GetSelectedRangeChannelData);
                            thread.Start(rangeSelecterForm);
                            while (thread.IsAlive)
                            {
                                Application.DoEvents();
                            }
                            PrintChannelData(tabularChannelDataSelectedRange);
                            break;
                    }
                }

                // The status message and progress bar are hidden again after every print path,
                // including when RadioSelection matched no case.
                toolStripStatusLabelStatusMessage.Visible = false;
                toolStripStatusLabelStatusMessage.Text = string.Empty;
                toolStripProgressBar.Visible = false;
            }
        }

        /// <summary>
        /// Sets the chart's start, end, min and max to the exact batch start and end dates held in
        /// GlobalData.batchDetail.
        /// </summary>
        private void UndoPadding()
        {
            // DateTime.Parse uses the current culture, so these date strings must be in a format
            // that culture can read.
            DateTime batchStart = DateTime.Parse(GlobalData.batchDetail.startDate);
            DateTime batchEnd = DateTime.Parse(GlobalData.batchDetail.endDate);
            // XDate turns each DateTime into the double the graph axes use, so the chart limits
            // are in axis units.
            double batchStartDate = (double)new XDate(batchStart);
            double batchEndDate = (double)new XDate(batchEnd);
            chartDetailsInfo.chartStartDate = batchStartDate;
            chartDetailsInfo.chartEndDate = batchEndDate;
            chartDetailsInfo.chartMin = chartDetailsInfo.chartStartDate;
            chartDetailsInfo.chartMax = chartDetailsInfo.chartEndDate;
        }

        /// <summary>
        /// Binds the table to dataGrid1, gives each channel column a header, alignment and number
        /// format, then sends the grid to PrintDG for printing.
        /// </summary>
        private void PrintChannelData(DataTable dataTable)
        {
            dataGrid1.DataSource = dataTable;
            // Old styles are cleared so that the single style added below is always at index 0,
            // which the loop then uses.
            dataGrid1.TableStyles.Clear();

            // The style's MappingName must equal the table name, or the grid will not apply this
            // style to the bound table.
            var indent = new DataGridTableStyle
            {
                MappingName = dataTable.TableName
            };

            dataGrid1.TableStyles.Add(indent);

            // Max/min channels come in pairs. This flag makes the first of each pair "[Min]" and
            // the second "[Max]", then starts again.
            bool ismax = false;

            for (int channelHeaderCount = 0; channelHeaderCount < channelHeaderCollection.Count; channelHeaderCount++)
            {
                var curChannel = (ChannelHeader)channelHeaderCollection[channelHeaderCount];

                string header;

                if (curChannel.ChannelFilterType == FilterType.MaxMin)
                {
                    if (!ismax)
                    {
                        header = curChannel.ShortTag + " (" + curChannel.Unit + ")[Min]";
                        ismax = true;
                    }
                    else
                    {
                        header = curChannel.ShortTag + " (" + curChannel.Unit + ")[Max]";
                        ismax = false;
                    }
                }
                else
                {
                    // Other channels show their filter type's name, e.g. "TT01 (degC)[Average]"
                    // for a channel whose filter type is Average.
                    header = curChannel.ShortTag + " (" + curChannel.Unit + ")[" + curChannel.ChannelFilterType + "]";
                }

                // Column 0 holds the time, so channel i maps to grid column i + 1. This needs the
                // table to have a column for every channel header.
                dataGrid1.TableStyles[0].GridColumnStyles[channelHeaderCount + 1].HeaderText = header;
                dataGrid1.TableStyles[0].GridColumnStyles[channelHeaderCount + 1].Alignment = HorizontalAlignment.Right;
                ((DataGridTextBoxColumn)(dataGrid1.TableStyles[0].GridColumnStyles[channelHeaderCount + 1])).Format = "n" + curChannel.EngRangeDps;
            }

            dataGrid1.TableStyles[0].PreferredRowHeight = 10;

            // The rows selected in the channel data pane (matched by their time) are the grid's
            // selected rows, which the print options can print alone. Every grid print shares
            // this grid, so they are unselected once the print is done.
            var selectedTimes = new HashSet<object>();
            foreach (DataGridViewRow selectedRow in dataGridViewChannelData.SelectedRows)
                selectedTimes.Add(selectedRow.Cells[0].Value);
            for (int row = 0; row < dataTable.DefaultView.Count; row++)
            {
                if (selectedTimes.Contains(dataTable.DefaultView[row][0]))
                    dataGrid1.Select(row);
            }
            string strdataintlabel = string.Empty;
            // The printout carries a localized label saying whether the file integrity check
            // passed.
            strdataintlabel = LanguageStringManager.GetNlsString(hiDataChartFlags.isFileIntegrityOK ? "data_integrity_valid" : "data_integrity_invalid");

            toolStripStatusLabelStatusMessage.Visible = false;
            toolStripStatusLabelStatusMessage.Text = string.Empty;
            toolStripProgressBar.Visible = false;
            // The status bar is cleared before the print call, so it is not left showing progress
            // while the print runs.
            PrintDG.Print_DataGrid(dataGrid1, channelHeaderCollection, strdataintlabel);
            // Unselects every row in the view once the print has finished.
            for (int row = 0; row < dataTable.DefaultView.Count; row++)
                dataGrid1.UnSelect(row);
        }

        /// <summary>
        /// Instrumnetname selected index changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void cmbInstrument_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1, with nothing selected, leaves the audit log grid as it is.
            if (cmbInstrument.SelectedIndex == -1)
                return;

            // Single quotes are doubled so the name can sit inside a quoted literal, e.g. Tank'A
            // becomes Tank''A.
            if (cmbInstrument.Items[cmbInstrument.SelectedIndex].ToString().Contains("\'") && cmbInstrument.SelectedIndex != -1)
            {
                strinstrument = cmbInstrument.Items[cmbInstrument.SelectedIndex].ToString();
                strinstrument = strinstrument.Replace("'", "''");
            }
            else
            {
                strinstrument = cmbInstrument.Items[cmbInstrument.SelectedIndex].ToString();
            }

            // The audit grid is refreshed only after the audit log data has been loaded.
            if (dataTableAuditLog != null)
            {
                // Rebinding to the filtered table rebuilds the columns, so the header, format,
                // width and hidden column below are set again on every change.
                dataGridAuditLogView.DataSource = FilterLogData(LogType.AuditLog);

                if (dataGridAuditLogView.Columns.Count > 0)
                {
                    dataGridAuditLogView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                }
                //Bug fix - 3435 - DST and Date/time changes not reflecting at view screens
                dataGridAuditLogView.Columns[0].DefaultCellStyle.Format = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);
                dataGridAuditLogView.Columns[0].Width = 125;
                // Column 4 is hidden. The index assumes the filtered table has at least five
                // columns.
                dataGridAuditLogView.Columns[4].Visible = false;
            }
        }

        /// <summary>
        /// Instrument name Alarm log selected index changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void cmbInstrumentAlarmLog_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 leaves the process group list and the alarm grid unchanged.
            if (cmbInstrumentAlarmLog.SelectedIndex == -1)
                return;

            if (cmbInstrumentAlarmLog.Items[cmbInstrumentAlarmLog.SelectedIndex].ToString().Contains("\'")
                && cmbInstrumentAlarmLog.SelectedIndex != -1)
            {
                strinstrumentAlarmLog = cmbInstrumentAlarmLog.Items[cmbInstrumentAlarmLog.SelectedIndex].ToString();
                strinstrumentAlarmLog = strinstrumentAlarmLog.Replace("'", "''");
            }
            else
            {
                strinstrumentAlarmLog = cmbInstrumentAlarmLog.Items[cmbInstrumentAlarmLog.SelectedIndex].ToString();
            }

            if (dtAlrmLogData != null)
            {
                // hashInstrument maps the instrument to a comma-separated list of process groups.
                // For example, "PG1,PG2" fills the combo with two entries.
                string temp = hashInstrument[cmbInstrumentAlarmLog.Items[cmbInstrumentAlarmLog.SelectedIndex]].ToString();
                string[] strPGs = temp.Split(',');
                cmbProcessGroup.Items.Clear();
                for (int iCounter = 0; iCounter < strPGs.Length; iCounter++)
                {
                    cmbProcessGroup.Items.Add(strPGs[iCounter]);
                }
                // Selecting the first group raises cmbProcessGroup_SelectedIndexChanged, which
                // refilters the alarm log grid for this instrument.
                cmbProcessGroup.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Process Group Name Alarm Log Selected Index Changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void cmbProcessGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 leaves the alarm log grid as it is.
            if (cmbProcessGroup.SelectedIndex == -1)
                return;

            if (cmbProcessGroup.Items[cmbProcessGroup.SelectedIndex].ToString().Contains("\'") && cmbProcessGroup.SelectedIndex != -1)
            {
                strProcessGroup = cmbProcessGroup.Items[cmbProcessGroup.SelectedIndex].ToString();
                strProcessGroup = strProcessGroup.Replace("'", "''");
            }
            else
            {
                strProcessGroup = cmbProcessGroup.Items[cmbProcessGroup.SelectedIndex].ToString();
            }

            if (dtAlrmLogData != null)
            {
                // The alarm grid is rebuilt from the quote-escaped instrument and process group
                // strings held in the form's fields.
                dataGridAlarmLogView.DataSource = FilterLogData(LogType.AlarmLog);
                if (dataGridAlarmLogView.Columns.Count > 0)
                {
                    dataGridAlarmLogView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                }
                //Bug fix - 3435 - DST and Date/time changes not reflecting at view screens
                dataGridAlarmLogView.Columns[0].DefaultCellStyle.Format = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);
                dataGridAlarmLogView.Columns[0].Width = 125;
                // Columns 8 and 9 are hidden, so the filtered alarm table must have at least ten
                // columns.
                dataGridAlarmLogView.Columns[8].Visible = false;
                dataGridAlarmLogView.Columns[9].Visible = false;
            }
        }

        private void chartSettingsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            OpenChartSettingsDialog();
        }

        private void auditLogDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button are toggled together before the audit log
            // annotations are redrawn.
            auditLogDataToolStripMenuItem.Checked = !auditLogDataToolStripMenuItem.Checked;
            tsbAuditLog.Checked = !tsbAuditLog.Checked;
            AuditLogAnnotation();
        }

        /// <summary>
        /// Alarm log data toolstrip menu item
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void alarmEventDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pairing for alarm events: both controls flip, then the alarm annotations are
            // redrawn.
            alarmEventDataToolStripMenuItem.Checked = !alarmEventDataToolStripMenuItem.Checked;
            toolStripButtonShowAlarmLog.Checked = !toolStripButtonShowAlarmLog.Checked;
            AlarmLogAnnotation();
        }

        /// <summary>
        /// Tabular data pane Toolstrip menu item
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void tabularDataPaneToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // A checked item collapses the tabular pane and unchecks its buttons. Otherwise the
            // value-indicator path opens it.
            if (tabularDataPaneToolStripMenuItem1.Checked)
            {
                splitContainer1.Panel2Collapsed = true;
                UnCheckTabularViewButtons();
            }
            else
            {
                ValueIndicatorClick();
            }
        }

        private void btnAuditLogExport_Click(object sender, EventArgs e)
        {
            // The current visible X range is passed as the batch limits. With no graph pane, both
            // default to 0.0.
            double batchMinDate = lightGraph1.GraphPane?.XAxis.Scale.Min ?? 0.0;

            double batchMaxDate = lightGraph1.GraphPane?.XAxis.Scale.Max ?? 0.0;

            // The export dialog is fixed to audit log data with its type combo disabled. It
            // receives the parsed audit log table and the selected instrument name.
            var exportUi = new DataExportUI(ref chartDetailsInfo, ref chartTraceInfo, ref serializableObject, ref hiDataChartFlags, ref batchMinDate, ref batchMaxDate)
            {
                AuditLogTable = ParseLogDataFromDataSet(dsAuditLog),
                InstrumentName = cmbInstrument.Text,
                ExportDataType = ExportDataType.AuditLog,
                DataTypeComboEnabled = false
            };

            exportUi.ShowDialog();
        }

        private void btnAlarmLogExport_Click(object sender, EventArgs e)
        {
            double batchMinDate = lightGraph1.GraphPane?.XAxis.Scale.Min ?? 0.0;

            double batchMaxDate = lightGraph1.GraphPane?.XAxis.Scale.Max ?? 0.0;

            // Same as the audit export, but for alarm log data. The selected process group is also
            // passed.
            var exportUi = new DataExportUI(ref chartDetailsInfo, ref chartTraceInfo, ref serializableObject, ref hiDataChartFlags, ref batchMinDate, ref batchMaxDate)
            {
                AlarmLogTable = ParseLogDataFromDataSet(dsAlarmLog),
                InstrumentName = cmbInstrumentAlarmLog.Text,
                ProcessGroup = cmbProcessGroup.Text,
                ExportDataType = ExportDataType.AlarmLog,
                DataTypeComboEnabled = false
            };

            exportUi.ShowDialog();
        }
    }
}
