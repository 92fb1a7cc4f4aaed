/*
 * Handles chart export, signing and the tabular side pane of the chart form. It saves the chart
 * area as an image file, copies it to the clipboard with a batch footer, starts signing mode, and
 * sets which Y axes are visible. Selecting a tab in tabControl1 loads that tab's data: value
 * indicators, audit, alarm or totalizer logs, channel data, dual-cursor statistics or the F0
 * totalizer. Log data comes from in-memory tables when a package is open
 * (hiDataChartFlags.isOpenPackage), or else from ShowLogTabularData, which finds one log folder
 * per trace in serializableObject.dataTableTraceList and merges the tables read from each folder.
 */
using DataManagerProfessional.UI;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using LightGraph;
using ZedGraph;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Linq.Expressions;
using Telerik.WinControls.UI;
using System.Threading;
using System.Globalization;
using LogManager;
using DataManagerPro;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Shows the axis selection dialog and, on OK, rebuilds Y-axis visibility from
        /// serializableObject.selectedYAxes. Each axis from index 1 up is hidden first, then only
        /// the listed indices are shown again. Cancelling leaves visibility as it was.
        /// </summary>
        public void ScaleSelect(ZedGraph.GraphPane graphPane)
        {
            // The selection field is passed by ref, and the list is read back from the same field
            // after the dialog closes.
            DataManagerProfessional.UI.ScaleSelect scaleSelect = new DataManagerProfessional.UI.ScaleSelect(graphPane.YAxisList, ref serializableObject.selectedYAxes);
            scaleSelect.AxisList = graphPane.YAxisList;
            scaleSelect.ArChartList = chartTraceInfo.arChartList;
            // The axis count is taken before the dialog opens, and the hiding loop below uses this
            // count.
            int recordCount = graphPane.YAxisList.Count;
            if (scaleSelect.ShowDialog() == DialogResult.OK)
            {
                // A selection is now in force, so the menu item for turning scale selection off is
                // cleared.
                scaleSelectOffToolStripMenuItem.Checked = false;
                ArrayList selectedYAxesList = serializableObject.selectedYAxes;
                int i;
                // Starts at 1, so the first Y axis keeps whatever visibility it already had.
                for (i = 1; i < recordCount; i++)
                    ((ZedGraph.Axis)graphPane.YAxisList[i]).IsVisible = false;
                foreach (Object a in selectedYAxesList)
                {
                    // Each entry is parsed from its string form. For example, an entry "2" makes
                    // YAxisList[2] visible. An entry that isn't an integer, or one at or past the
                    // axis count, throws here.
                    int index = int.Parse(a.ToString());
                    ((ZedGraph.Axis)graphPane.YAxisList[index]).IsVisible = true;
                }

            }
        }

        /// <summary>
        /// Toolbar entry point for signing; all the logic is in SignTheChart.
        /// </summary>
        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            SignTheChart();
        }

        /// <summary>
        /// Puts the chart into signing mode, where the user picks a point to sign. Signing is
        /// refused with an error box while an opened package is being viewed.
        /// </summary>
        private void SignTheChart()
        {
            if (hiDataChartFlags.isOpenPackage == false)
            {
                // Point-value display and any running chart operation are switched off first, so
                // the next click on the chart is handled only as the signing point.
                isShowPointValues = false;
                showPointValuesToolStripMenuItem.Checked = false;
                showCursorValueToolStripMenuItem.Checked = false;
                hiDataChartHelper.CancelAllChartOperations(this.lightGraph1);

                string signStatusMessage = LanguageStringManager.GetNlsString("select_a_point_on_the_chart_dot_dot_dot");
                toolStripStatusLabelStatusMessage.Text = signStatusMessage;
                // The chart control reads this flag to treat the next chart click as the signing
                // point.
                this.lightGraph1.IsChartSigning = true;
                isShowCursorValues = true;
            }
            else
            {
                // Both the title and the message are localised through the NLS string table.
                string dialogTitle = LanguageStringManager.GetNlsString("sign_chart_Error_message");
                string dialogMessage = LanguageStringManager.GetNlsString("sign_chart_failed");
                Utility.ErrorMessageBox(dialogTitle, dialogMessage);
            }
        }

        /// <summary>
        /// Toolbar entry point for saving; all the logic is in SaveChartAsImage.
        /// </summary>
        private void toolStripButtonSaveChart_Click(object sender, EventArgs e)
        {
            SaveChartAsImage();
        }

        /// <summary>
        /// Captures the whole splitContainer1 area as a bitmap and writes it to a file the user
        /// picks. The capture includes the tabular pane when that pane is open, not just the graph.
        /// The chart title is offered as the default file name.
        /// </summary>
        private void SaveChartAsImage()
        {
            MasterPane chartGraph = lightGraph1.MasterPane;

            // The title of the first pane in the MasterPane becomes the suggested file name.
            string chartTitle = ((GraphPane)chartGraph.PaneList[0]).Title.Text;
            int width = splitContainer1.Width;
            int height = splitContainer1.Height;
            // The bitmap is taken before the dialog opens, so it shows the screen as it was when
            // the button was pressed.
            Bitmap bmp = new Bitmap(width, height);
            splitContainer1.DrawToBitmap(bmp, new Rectangle(0, 0, width, height));


            if (chartGraph != null)
            {
                // The order of the filter entries fixes the FilterIndex values checked in the
                // switch below: PNG is 1, BMP 2, GIF 3, JPEG 4 and TIFF 5.
                saveFileDialog1.Filter = "PNG Format (*.png)|*.png"
                  + "|Bmp Format (*.bmp)|*.bmp|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg"
                  + "|Tiff Format (*.tif)|*.tif";

                string filterNewName = chartTitle;
                char[] invalidPathChars = System.IO.Path.GetInvalidFileNameChars();
                foreach (Char c in invalidPathChars)
                {
                    string s = c.ToString();
                    filterNewName = filterNewName.Replace(s, string.Empty);
                }
                saveFileDialog1.FileName = filterNewName;
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // OpenFile creates or overwrites the chosen file and returns a writable stream
                    // for it.
                    System.IO.Stream fs = saveFileDialog1.OpenFile();
                    System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
                    if (fs != null)
                    {
                        // The format is chosen from the filter the user picked, not from the
                        // extension typed in the name. For example, choosing the JPEG filter and
                        // typing "a.png" still writes JPEG data. Any other index falls back to
                        // BMP.
                        switch (saveFileDialog1.FilterIndex)
                        {
                            case 1:
                                format = System.Drawing.Imaging.ImageFormat.Png;
                                break;

                            case 2:
                                format = System.Drawing.Imaging.ImageFormat.Bmp;
                                break;

                            case 3:
                                format = System.Drawing.Imaging.ImageFormat.Gif;
                                break;

                            case 4:
                                format = System.Drawing.Imaging.ImageFormat.Jpeg;
                                break;

                            case 5:
                                format = System.Drawing.Imaging.ImageFormat.Tiff;
                                break;

                            default:
                                format = System.Drawing.Imaging.ImageFormat.Bmp;
                                break;
                        }

                        // The stream is closed right after the encode so the file is released.
                        bmp.Save(fs, format);
                        fs.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Thin wrapper kept so callers can print without knowing about DoPrint.
        /// </summary>
        private void Print()
        {
            DoPrint();
        }

        /// <summary>
        /// Toolbar entry point for copying; all the logic is in CopyChart.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            CopyChart();
        }

        /// <summary>
        /// Copies the chart to the clipboard. For batch charts it then reads the clipboard image
        /// back, draws a footer with the batch fields onto it, and puts it back on the clipboard.
        /// </summary>
        private void CopyChart()
        {
            lightGraph1.Copy(false);
            // Only charts opened from a batch get the footer, because only they fill the batch
            // text boxes.
            if (hiDataChartFlags.isFromBatch)
            {
                Image CopiedImage = Clipboard.GetImage();
                // If the clipboard holds no image after the copy, the plain copy is left
                // untouched.
                if (CopiedImage != null)
                {
                    Graphics graph = Graphics.FromImage(CopiedImage);
                    System.Drawing.Font Font1 = new Font("Arial", 8, FontStyle.Regular);
                    // Draw Rectangle
                    Rectangle rect = new Rectangle(0, Convert.ToInt32(CopiedImage.Height * 0.97),
                                    CopiedImage.Width, Convert.ToInt32(CopiedImage.Height * 0.04));
                    // The frame starts at 97% of the image height and is 4% of the height tall, so
                    // it runs a little past the bottom edge. For example, with a 500 px high image
                    // it spans y 485 to 505.
                    graph.DrawRectangle(Pens.Black, rect);

                    // Sign
                    graph.DrawString("Batch No : " + this.textBoxBatchNo.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.05), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    // Each label sits at a fixed fraction of the width (0.05, 0.2, 0.35, 0.5,
                    // 0.65, 0.75, 0.85) on the baseline at 97.5% of the height. Spacing does not
                    // depend on the text length.
                    graph.DrawString("Start : " + this.textBoxStart.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.2), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    graph.DrawString("Stop : " + this.textBoxStop.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.35), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    graph.DrawString("Operator : " + this.textBoxOperator.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.5), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    graph.DrawString("BatchID 1 : " + this.textBoxBatchID1.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.65), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    graph.DrawString("BatchID 2 : " + this.textBoxBatchID2.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.75), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    graph.DrawString("BatchID 3 : " + this.textBoxBatchID3.Text, Font1, Brushes.Black,
                        new Point(Convert.ToInt32(CopiedImage.Width * 0.85), Convert.ToInt32(CopiedImage.Height * 0.975)));
                    // Puts the annotated image back, replacing the plain copy made above.
                    Clipboard.SetImage(CopiedImage);
                }
            }
        }

        /// <summary>
        /// Tab indices map to: 0 value indicators, 1 audit log, 2 alarm log, 3 totalizer log, 4
        /// channel data, 5 dual-cursor statistics, 6 F0 totalizer. The matching toolbar button and
        /// menu items are checked for each tab.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every switch clears all tabular toolbar checks and stops timer1. Only the
            // value-indicator tab can start the timer again.
            UnCheckTabularViewButtons();
            timer1.Enabled = false;
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    toolStripButtonValueIndicator.Checked = true;
                    tabularDataPaneToolStripMenuItem1.Checked = true;

                    // The first visit builds the indicators through ShowValueIndicator. Later
                    // visits only refresh the existing indicator text.
                    if (isFirstTime == true)
                    {
                        ShowValueIndicator();
                        isFirstTime = false;
                    }
                    else
                    {
                        // cnt is a running 1-based indicator number across all charts. count is
                        // the position among selected channels within one chart.
                        int cnt = 1;
                        for (int i = 1; i <= chartTraceInfo.arChartList.Count; i++)
                        {
                            PointPairListWithHeader tempPointPairWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[i - 1];
                            DataFileHeader tempDataHeader = tempPointPairWithHeader.dataFileHeader;
                            int count = 0;
                            for (int j = 1; j <= tempPointPairWithHeader.dataFileHeader.ChannelHeaderData.Length; j++)
                            {
                                // In CSV channel files, only selected channels have an indicator,
                                // and count advances only for them. In other file types every
                                // channel gets one, and count stays 0. Example: a CSV chart with
                                // channels 1 and 3 of 3 selected, then a non-CSV chart with 2
                                // channels, gives the calls (cnt 1, j 1, count 0), (2, 3, 1), (3,
                                // 1, 0), (4, 2, 0).
                                if (tempDataHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                                {
                                    if (tempPointPairWithHeader.dataFileHeader.ChannelHeaderData[j - 1].ChannelSelected)
                                    {
                                        ShowHideValueIndicatorText(cnt, j, tempPointPairWithHeader, count);
                                        count = count + 1;
                                        cnt = cnt + 1;
                                    }
                                }
                                else
                                {
                                    ShowHideValueIndicatorText(cnt, j, tempPointPairWithHeader, count);
                                    cnt = cnt + 1;
                                }
                            }
                        }
                        // timer1 is started again only when the helper returns a positive count
                        // for the current trace list.
                        int maxMinPointCount = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(serializableObject.dataTableTraceList.Rows.Count, serializableObject.dataTableTraceList);
                        if (maxMinPointCount > 0)
                        {
                            timer1.Enabled = true;
                        }
                    }

                    break;

                case 1:
                    toolStripButtonAuditLog.Checked = true;
                    tabularDataPaneToolStripMenuItem1.Checked = true;
                    auditLogToolStripMenuItem.Checked = true;

                    // With no traces loaded, the audit tab keeps its previous contents.
                    if (serializableObject.dataTableTraceList.Rows.Count > 0)
                    {
                        // A fresh DataSet is made on every visit, so tables from an earlier visit
                        // are not carried over.
                        dsAuditLog = new DataSet();

                        if (hiDataChartFlags.isOpenPackage)
                        {
                            dsAuditLog.Tables.Clear();
                            // A return, not a break, leaves the whole handler, so no grid update
                            // happens when the package has no audit table.
                            if (auditLogTable == null)
                                return;
                            // A copy is added because a DataTable can belong to only one DataSet,
                            // and auditLogTable may be in another.
                            dsAuditLog.Tables.Add(auditLogTable.Copy());
                        }
                        else
                        {
                            // Outside package mode, the logs are read from the log folders next to
                            // each trace's file.
                            dsAuditLog = ShowLogTabularData(LogType.AuditLog);
                        }

                        // A null result leaves the grid as it was.
                        if (dsAuditLog == null)
                            break;
                        if (dsAuditLog.Tables.Count > 0)
                        {
                            ShowAuditLogTabularDataInGrid(dsAuditLog, hiDataChartFlags.isOpenPackage);
                        }
                    }
                    break;

                case 2:
                    toolStripButtonAlarmLog.Checked = true;
                    tabularDataPaneToolStripMenuItem1.Checked = true;
                    alarmLogToolStripMenuItem.Checked = true;

                    // Same flow as the audit tab, using the alarm-log table and readers.
                    if (serializableObject.dataTableTraceList.Rows.Count > 0)
                    {
                        dsAlarmLog = new DataSet();

                        if (hiDataChartFlags.isOpenPackage)
                        {
                            dsAlarmLog.Tables.Clear();
                            if (alarmLogTable == null)
                                return;
                            // Copied for the same reason as the audit table, since a table can sit
                            // in only one DataSet.
                            dsAlarmLog.Tables.Add(alarmLogTable.Copy());
                        }
                        else
                        {
                            dsAlarmLog = ShowLogTabularData(LogType.AlarmLog);
                        }

                        if (dsAlarmLog == null)
                            break;
                        if (dsAlarmLog.Tables.Count > 0)
                        {
                            ShowAlarmLogTabularDataInGrid(dsAlarmLog, hiDataChartFlags.isOpenPackage);
                        }
                    }
                    break;

                case 3:
                    LoadTotalizerLog();
                    break;

                case 4:
                    toolStripButtonChannelData.Checked = true;
                    tabularDataPaneToolStripMenuItem1.Checked = true;
                    channelDataToolStripMenuItem2.Checked = true;
                    // Channel data is loaded only while the pane isn't marked visible.
                    // ShowTabularChannelData sets that flag and loads the data itself.
                    if (!tabularChannelDataVisible)
                    {
                        LoadChannelData();
                    }
                    break;
                case 5:
                    toolStripButtonShowDualCursorStatistics.Checked = true;
                    tabularDataPaneToolStripMenuItem1.Checked = true;
                    ShowDualCursorStatistics();
                    break;
                case 6:
                    // The grid and its print button are hidden while the F0 log reloads, so stale
                    // rows are not shown during loading.
                    if (f0TotalizerdataGridView != null)
                    {
                        f0TotalizerdataGridView.Visible = false;
                        btnF0TotalizerPrint.Visible = false;
                        f0TotalizerdataGridView.Refresh();
                    }
                    // The progress bar and label are shown only for the time LoadF0TotalizerLog
                    // runs on this thread.
                    this.f0progressBar.Visible = true;
                    this.lblf0statusmessage.Visible = true;
                    LoadF0TotalizerLog();
                    this.f0progressBar.Visible = false;
                    this.lblf0statusmessage.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Loads the totalizer log into dataSetTotalizerLog and shows it in the grid. It takes the
        /// package's totalizerLogTable when a package is open, or else reads the log folders
        /// through ShowLogTabularData.
        /// </summary>
        private void LoadTotalizerLog()
        {
            toolStripButtonTotalizerLog.Checked = true;
            tabularDataPaneToolStripMenuItem1.Checked = true;
            totalizerLogToolStripMenuItem.Checked = true;
            if (serializableObject.dataTableTraceList.Rows.Count > 0)
            {
                if (hiDataChartFlags.isOpenPackage)
                {
                    // Unlike the audit and alarm paths, this reuses the existing dataset, clears
                    // it and adds totalizerLogTable itself rather than a copy. The dataset and the
                    // field then hold the same table.
                    dataSetTotalizerLog.Tables.Clear();
                    if (totalizerLogTable == null)
                        return;
                    dataSetTotalizerLog.Tables.Add(totalizerLogTable);
                }
                else
                {
                    dataSetTotalizerLog = ShowLogTabularData(LogType.TotalizerLog);
                }
                if (dataSetTotalizerLog == null)
                    return;
                if (dataSetTotalizerLog.Tables.Count > 0)
                {
                    ShowTotalizerTabularDataInGrid(dataSetTotalizerLog, hiDataChartFlags.isOpenPackage);
                }
            }
        }
        /// <summary>
        /// Builds dtTotalizerLogData from the given log tables and sets the grid's localised
        /// headers. Column 0 is typed DateTime, and all other columns get the DataTable default
        /// string type.
        /// </summary>
        private void ShowTotalizerTabularDataInGrid(DataSet dsTotalizerLog, bool isOpenPackage)
        {
            dtTotalizerLogData = new System.Data.DataTable();
            for (int k = 0; k < dsTotalizerLog.Tables[0].Columns.Count; k++)
            {
                if (k == 0)
                {
                    System.Data.DataColumn dataColumn = new System.Data.DataColumn(dsTotalizerLog.Tables[0].Columns[k].ColumnName, typeof(System.DateTime));
                    dtTotalizerLogData.Columns.Add(dataColumn);
                }
                else
                {
                    dtTotalizerLogData.Columns.Add(dsTotalizerLog.Tables[0].Columns[k].ColumnName);
                }
            }
            // In package mode the source table replaces the table built above. The instrument
            // index is also rebuilt from the rows.
            if (isOpenPackage)
            {
                hashInstrument.Clear();
                comboBoxInstrumentTotalizer.Items.Clear();
                dtTotalizerLogData = dsTotalizerLog.Tables[0];
                for (int k = 0; k < dtTotalizerLogData.Rows.Count; k++)
                {
                    // Column 15 holds the instrument tag and column 16 the process group. The
                    // table must have at least 17 columns.
                    string instrumentTag = dtTotalizerLogData.Rows[k][15].ToString();
                    string processGroup = dtTotalizerLogData.Rows[k][16].ToString();
                    // hashInstrument maps each tag to a comma-joined list of distinct process
                    // groups. Example: rows (T1,G1), (T1,G2), (T1,G1), (T2,G1) give T1 "G1,G2" and
                    // T2 "G1", and the combo lists T1 then T2.
                    if (!hashInstrument.Contains(instrumentTag))
                    {
                        comboBoxInstrumentTotalizer.Items.Add(instrumentTag);
                        hashInstrument.Add(instrumentTag, processGroup);
                    }
                    else
                    {
                        string[] arrProcessGroup = hashInstrument[instrumentTag].ToString().Split(',');
                        int index = Array.IndexOf(arrProcessGroup, processGroup);
                        if (index == -1)
                            hashInstrument[instrumentTag] = hashInstrument[instrumentTag] + "," + processGroup;
                    }
                }
            }
            else
            {
                // Outside package mode, rows from all log folders are merged into one table in
                // folder order.
                for (int i = 0; i < dsTotalizerLog.Tables.Count; i++)
                {
                    for (int j = 0; j < dsTotalizerLog.Tables[i].Rows.Count; j++)
                    {
                        System.Data.DataRow row = dtTotalizerLogData.NewRow();
                        for (int k = 0; k < dsTotalizerLog.Tables[i].Columns.Count; k++)
                        {
                            if (k == 0)
                            {
                                // The timestamp text is parsed with the current culture, so it
                                // must be in a format that culture accepts, or Parse throws.
                                System.DateTime dateTime = System.DateTime.Parse(dsTotalizerLog.Tables[i].Rows[j][k].ToString());
                                row[k] = dateTime;
                            }
                            else
                            {
                                row[k] = dsTotalizerLog.Tables[i].Rows[j][k];
                            }
                        }
                        dtTotalizerLogData.Rows.Add(row);
                    }
                }
                // The sort applies only to DefaultView, so the Rows collection keeps its merge
                // order. The source must have a column named DateTime1.
                dtTotalizerLogData.DefaultView.Sort = "DateTime1 ASC";
                // Walks the rows in their stored order and rewrites column 0 through
                // Utility.FormatDate.
                for (int k = 0; k < dtTotalizerLogData.Rows.Count; k++)
                {
                    System.DateTime dateTime = System.DateTime.Parse(dtTotalizerLogData.Rows[k][0].ToString());
                    dtTotalizerLogData.Rows[k][0] = Utility.FormatDate(System.Convert.ToDateTime(dateTime));
                }
            }
            // Setting SelectedIndex raises the combo's SelectedIndexChanged event. The first
            // instrument is picked only when the list has entries.
            if (comboBoxInstrumentTotalizer.Items.Count > 0)
            {
                comboBoxInstrumentTotalizer.SelectedIndex = 0;
            }
            // Headers are set by fixed position, so a grid with any columns must have at least 15
            // of them, in this order.
            if (totalizerLogGridView != null)
            {
                if (totalizerLogGridView.Columns.Count > 0)
                {
                    totalizerLogGridView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                    totalizerLogGridView.Columns[1].HeaderText = LanguageStringManager.GetNlsString("totalize_tag");
                    totalizerLogGridView.Columns[2].HeaderText = LanguageStringManager.GetNlsString("source_tag");
                    totalizerLogGridView.Columns[3].HeaderText = LanguageStringManager.GetNlsString("batch_total");
                    totalizerLogGridView.Columns[4].HeaderText = LanguageStringManager.GetNlsString("total_units");
                    totalizerLogGridView.Columns[5].HeaderText = LanguageStringManager.GetNlsString("max_value");
                    totalizerLogGridView.Columns[6].HeaderText = LanguageStringManager.GetNlsString("max_date");
                    totalizerLogGridView.Columns[7].HeaderText = LanguageStringManager.GetNlsString("max_time");
                    totalizerLogGridView.Columns[8].HeaderText = LanguageStringManager.GetNlsString("min_value");
                    totalizerLogGridView.Columns[9].HeaderText = LanguageStringManager.GetNlsString("min_date");
                    totalizerLogGridView.Columns[10].HeaderText = LanguageStringManager.GetNlsString("min_time");
                    totalizerLogGridView.Columns[11].HeaderText = LanguageStringManager.GetNlsString("average");
                    totalizerLogGridView.Columns[12].HeaderText = LanguageStringManager.GetNlsString("units");
                    totalizerLogGridView.Columns[13].HeaderText = LanguageStringManager.GetNlsString("secure_total");
                    totalizerLogGridView.Columns[14].HeaderText = LanguageStringManager.GetNlsString("events");
                }
            }
        }
        /// <summary>
        /// Fills the channel-data grid from a worker thread. Controls that read the data stay
        /// disabled while it loads.
        /// </summary>
        private void LoadChannelData()
        {
            toolStripButtonChannelData.Checked = true;
            tabularDataPaneToolStripMenuItem1.Checked = true;
            channelDataToolStripMenuItem2.Checked = true;
            // These controls stay disabled if there are no traces, because the re-enable below
            // only runs after a load.
            btnSampleInterval.Enabled = false;
            btnTabularDataExport.Enabled = false;
            btnTabularDataPrint.Enabled = false;
            numericUpDownSampleInterval.Enabled = false;
            if (serializableObject.dataTableTraceList.Rows.Count > 0)
            {
                // GetChannelData runs on its own thread and fills tabularChannelDataTable.
                thread = new Thread(new ThreadStart(GetChannelData));
                thread.Start();
                // The worker thread is polled while DoEvents pumps messages so the form keeps
                // repainting. The grid is filled only after the thread is no longer alive,
                // so GetChannelData has to finish writing tabularChannelDataTable before then.
                while (thread.IsAlive)
                {
                    Application.DoEvents();
                }
                // PopulateChannelGridView binds the table, and UpdateTabularData runs only after
                // that, once the grid has its columns.
                PopulateChannelGridView();
                UpdateTabularData();
                btnSampleInterval.Enabled = true;
                btnTabularDataExport.Enabled = true;
                btnTabularDataPrint.Enabled = true;
                numericUpDownSampleInterval.Enabled = true;
            }
        }

        /// <summary>
        /// Binds tabularChannelDataTable to the grid, then sets the localised headers and number
        /// and date formats. Column 0 is the timestamp. Data column i + 1 is described by
        /// channelHeaderCollection[i], so the collection must follow the table's column order.
        /// </summary>
        private void PopulateChannelGridView()
        {
            labelLoadingChannelTabularData.Visible = false;
            progressBarTabularChannelData.Visible = false;
            // An empty table means the worker produced nothing, and the grid keeps its previous
            // binding.
            if (tabularChannelDataTable.Columns.Count == 0)
                return;
            dataGridViewChannelData.DataSource = tabularChannelDataTable;
            //Set Time stamp column
            dataGridViewChannelData.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
            dataGridViewChannelData.Columns[0].Width = 125;
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            bool isLowRange = false;
            // The loop covers every column after the timestamp.
            for (int i = 0; i < tabularChannelDataTable.Columns.Count - 1; i++)
            {
                ChannelHeader header = (ChannelHeader)channelHeaderCollection[i];
                string columnHeaderText = string.Empty;
                string channelTag = string.Empty;

                //Set channel header in the Tabular Data
                channelTag = (string.IsNullOrEmpty(header.Tag)) ? header.ChannelName : header.Tag;
                // A MaxMin channel fills two adjacent columns. isLowRange alternates, so the first
                // gets "[Max]" and the next "[Min]". Example: headers A(MaxMin), A(MaxMin),
                // B(other) give "A (unit)\n[Max]", "A (unit)\n[Min]", "B (unit)\n[filter name]".
                if (header.ChannelFilterType == FilterType.MaxMin)
                {
                    if (isLowRange == false)
                    {
                        if (header.ChannelType == ChannelType.Analog)
                            columnHeaderText = channelTag + " (" + header.Unit + ")" + Environment.NewLine + "[Max]";
                        else
                            columnHeaderText = channelTag + Environment.NewLine + "[Max]";
                        isLowRange = true;
                    }
                    else
                    {
                        if (header.ChannelType == ChannelType.Analog)
                            columnHeaderText = channelTag + " (" + header.Unit + ")" + Environment.NewLine + "[Min]";
                        else
                            columnHeaderText = channelTag + Environment.NewLine + "[Min]";
                        isLowRange = false;
                    }
                }
                else
                {
                    // All other filter types put the enum name of the filter in brackets, with the
                    // unit only for analog channels.
                    if (header.ChannelType == ChannelType.Analog)
                        columnHeaderText = channelTag + " (" + header.Unit + ")" + Environment.NewLine + "[" + header.ChannelFilterType.ToString() + "]";
                    else
                        columnHeaderText = channelTag + Environment.NewLine + "[" + header.ChannelFilterType.ToString() + "]";
                }
                dataGridViewChannelData.Columns[i + 1].HeaderText = columnHeaderText;

                style = new DataGridViewCellStyle();
                style.Alignment = DataGridViewContentAlignment.MiddleRight;
                // Analog values use scientific format on log scales. Otherwise they get "n" plus
                // the decimal places: for example, EngRangeDps 2 gives "n2", so 1234.567 shows as
                // 1,234.57. Non-analog columns are only right-aligned.
                if (header.ChannelType == ChannelType.Analog)
                {
                    if (header.IsLogScale)
                        style.Format = "0.00E+00";
                    else
                        style.Format = "n" + header.EngRangeDps.ToString();
                }
                dataGridViewChannelData.Columns[i + 1].DefaultCellStyle = style;
            }
            // The timestamp uses the culture's short date followed by a 24-hour time. Only the
            // tenth-of-a-second rate shows fractions, and a rate not listed leaves the format
            // empty.
            string CurrentLanguageDateFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            style = new DataGridViewCellStyle();
            switch (sampleRateType)
            {
                case SampleRateType.OneTenthOfSecond: 
                    style.Format = CurrentLanguageDateFormat + " HH:mm:ss.f";
                    break;
                case SampleRateType.Second:
                    style.Format = CurrentLanguageDateFormat + " HH:mm:ss";
                    break;
                case SampleRateType.Minute:
                    style.Format = CurrentLanguageDateFormat + " HH:mm:ss";
                    break;
                case SampleRateType.Hour:
                    style.Format = CurrentLanguageDateFormat + " HH:mm:ss";
                    break;
                case SampleRateType.Day:
                    style.Format = CurrentLanguageDateFormat + " HH:mm:ss";
                    break;
            }
            dataGridViewChannelData.Columns[0].DefaultCellStyle = style;
        }

        /// <summary>
        /// Toggles the channel-data pane. When it is shown, the pane opens, the tab switches, the
        /// check marks are set and the data loads. When it is hidden, the pane collapses and all
        /// the check marks are cleared.
        /// </summary>
        private void ShowTabularChannelData()
        {
            if (!toolStripButtonChannelData.Checked)
            {
                splitContainer1.Panel2Collapsed = false;
                // The splitter is placed 325 px from the right edge, which gives the pane about
                // that width.
                splitContainer1.SplitterDistance = splitContainer1.Width - 325;
                // Setting SelectedTab can raise tabControl1_SelectedIndexChanged, which reads
                // tabularChannelDataVisible before the flag is set below.
                tabControl1.SelectedTab = tabPageChannelData;
                UnCheckTabularViewButtons();
                toolStripButtonChannelData.Checked = true;
                channelDataToolStripMenuItem2.Checked = true;
                tabularDataPaneToolStripMenuItem1.Checked = true;
                tabularChannelDataVisible = true;
                LoadChannelData();
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonChannelData.Checked = false;
                tabularDataPaneToolStripMenuItem1.Checked = false;
                channelDataToolStripMenuItem2.Checked = false;
                tabularChannelDataVisible = false;
            }
        }

        private void toolStripButtonAuditLog_Click(object sender, EventArgs e)
        {
            ShowTabularAuditLog();
        }

        /// <summary>
        /// Toggles the audit-log pane, using the same show and hide pattern as the channel pane. On
        /// show, the audit log is reloaded from the package table or from the log folders.
        /// </summary>
        private void ShowTabularAuditLog()
        {
            if (!toolStripButtonAuditLog.Checked)
            {
                splitContainer1.Panel2Collapsed = false;
                splitContainer1.SplitterDistance = splitContainer1.Width - 325;
                tabControl1.SelectedTab = tabPageAuditLog;
                UnCheckTabularViewButtons();
                toolStripButtonAuditLog.Checked = true;
                auditLogToolStripMenuItem.Checked = true;
                tabularDataPaneToolStripMenuItem1.Checked = true;

                if (serializableObject.dataTableTraceList.Rows.Count > 0)
                {
                    dsAuditLog = new DataSet();

                    if (hiDataChartFlags.isOpenPackage)
                    {
                        // With no audit table in the package, the method returns before
                        // UpdateTabularData runs.
                        if (auditLogTable == null)
                            return;
                        dsAuditLog.Tables.Add(auditLogTable.Copy());
                    }
                    else
                    {
                        dsAuditLog = ShowLogTabularData(LogType.AuditLog);
                    }

                    if (dsAuditLog == null)
                        return;
                    if (dsAuditLog.Tables.Count > 0)
                    {
                        ShowAuditLogTabularDataInGrid(dsAuditLog, false);
                    }
                }
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonAuditLog.Checked = false;
                auditLogToolStripMenuItem.Checked = false;
                tabularDataPaneToolStripMenuItem1.Checked = false;
            }
            // Runs after both showing and hiding, but not after the early returns above.
            UpdateTabularData();
        }

        /// <summary>
        /// Collects one log folder per trace and merges the tables read from each distinct folder
        /// into one DataSet. Row iChart of the view's table is taken to describe
        /// arChartList[iChart]. The result is never null, but it can be empty.
        /// </summary>
        private DataSet ShowLogTabularData(LogType logType)
        {
            // ToTable copies the rows as the DefaultView shows them, so the view's sort and filter
            // decide which row matches each chart.
            DataView view = serializableObject.dataTableTraceList.DefaultView;
            DataTable dtTraceInformation = view.ToTable();
            List<String> directories = new List<string>();
            DataSet dsLog = new DataSet();
            // Instrument and process-group combos are cleared only outside package mode. In
            // package mode ShowTotalizerTabularDataInGrid fills them from the table instead.
            if (hiDataChartFlags.isOpenPackage == false)
            {
                hashInstrument.Clear();
                cmbInstrumentAlarmLog.Items.Clear();
                cmbProcessGroup.Items.Clear();
                comboBoxInstrumentTotalizer.Items.Clear();
                cmbTotalizerProcessGroup.Items.Clear();
                comboBoxF0InstrumentTotalizer.Items.Clear();
                cmbF0TotalizerProcessGroup.Items.Clear();
            }
            for (int iChart = 0; iChart < chartTraceInfo.arChartList.Count; iChart++)
            {
                bool isDuplicated = false;

                // Column 6 holds the trace's backslash-separated file path.
                string locationPath = dtTraceInformation.Rows[iChart][6].ToString();
                string[] arrLocationFolders = locationPath.Split('\\');
                string directory = string.Empty;
                // For a recorder session, the log folder is the trace file's own folder. Example:
                // C:\Data\Unit\Group\file gives C:\Data\Unit\Group\.
                if (Convert.ToInt32(dtTraceInformation.Rows[iChart][14]) == 1)   //Recorder Session
                {
                    for (int arrCnt = 0; arrCnt < arrLocationFolders.Length - 1; arrCnt++)
                    {
                        directory = directory + arrLocationFolders[arrCnt] + "\\";
                    }
                }
                else
                {
                    // Other traces go up two levels (three for the audit log) and add the log's
                    // folder name. With the same path, the alarm log becomes C:\Data\Unit\Alarm
                    // Log\ and the audit log becomes C:\Data\Audit Log\.
                    if (logType != LogType.AuditLog)
                    {
                        for (int arrCnt = 0; arrCnt < arrLocationFolders.Length - 2; arrCnt++)
                        {
                            directory = directory + arrLocationFolders[arrCnt] + "\\";
                        }
                    }
                    else
                    {
                        for (int arrCnt = 0; arrCnt < arrLocationFolders.Length - 3; arrCnt++)
                        {
                            directory = directory + arrLocationFolders[arrCnt] + "\\";
                        }
                    }
                    switch (logType)
                    {
                        case LogType.TotalizerLog: directory = directory + "Totalizer Log" + "\\"; break;
                        case LogType.AuditLog: directory = directory + "Audit Log" + "\\"; break;
                        case LogType.AlarmLog: directory = directory + "Alarm Log" + "\\"; break;
                    }
                }
                // Folders are compared as exact, case-sensitive strings. A later chart sharing a
                // folder is skipped, so each folder is read once, with the index of the first
                // chart that named it.
                if (directories.Count > 0)
                {
                    for (int d = 0; d < directories.Count; d++)
                    {
                        if (directories[d] == directory)
                        {
                            isDuplicated = true;
                            break;
                        }
                    }
                }

                if (!isDuplicated)
                {
                    directories.Add(directory);
                    DirectoryInfo d1 = new DirectoryInfo(directory);
                    // A folder that doesn't exist is skipped without error.
                    if (d1.Exists)
                    {
                        FileInfo[] fs1 = null;
                        switch (logType)
                        {
                            case LogType.TotalizerLog:
                                // The readers are called only when the folder holds a file whose
                                // extension starts with the log's letter: T for totalizer, A for
                                // audit, E for alarm.
                                fs1 = d1.GetFiles("*.T*", System.IO.SearchOption.TopDirectoryOnly);
                                if (fs1.Length > 0)
                                {
                                    DataSet dsTotalizer = GetTotalizerLogTabularData(directory, iChart);
                                    for (int i = 0; i < dsTotalizer.Tables.Count; i++)
                                    {
                                        DataTable dt = dsTotalizer.Tables[i].Copy();
                                        // DataSet table names must be unique, so the current table
                                        // count is appended. Two tables named "Log" become "Log0"
                                        // and "Log1".
                                        dt.TableName = dsTotalizer.Tables[i].TableName + dsLog.Tables.Count;
                                        dsLog.Tables.Add(dt);
                                    }
                                }
                                break;
                            case LogType.AuditLog:
                                fs1 = d1.GetFiles("*.A*", System.IO.SearchOption.TopDirectoryOnly);
                                if (fs1.Length > 0)
                                {
                                    DataSet dsAudit = GetAuditLogTabularData(directory, iChart);
                                    for (int i = 0; i < dsAudit.Tables.Count; i++)
                                    {
                                        DataTable dt = dsAudit.Tables[i].Copy();
                                        dt.TableName = dsAudit.Tables[i].TableName + dsLog.Tables.Count;
                                        dsLog.Tables.Add(dt);
                                    }
                                }
                                break;
                            case LogType.AlarmLog:
                                fs1 = d1.GetFiles("*.E*", System.IO.SearchOption.TopDirectoryOnly);
                                if (fs1.Length > 0)
                                {
                                    DataSet dsAlarm = GetAlarmLogTabularData(directory, iChart);
                                    for (int i = 0; i < dsAlarm.Tables.Count; i++)
                                    {
                                        DataTable dt = dsAlarm.Tables[i].Copy();
                                        dt.TableName = dsAlarm.Tables[i].TableName + dsLog.Tables.Count;
                                        dsLog.Tables.Add(dt);
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            return dsLog;
        }
    }
}
