/*
 * Lets the user jump the chart to a chosen date, handles several menu, toolbar and grid events of
 * the chart form, and prints the chart. For a jump, ShowGoToDialog gets a date from the GoTo
 * dialog and passes it to ShowModifiedData. That method moves the horizontal scroll bar, sets the
 * shared fields scrollCount, scrollInfoStartIndex and scrollInfoEndIndex, and reloads data through
 * ModifyDataForSelectedDateRange while isGoToFunction is true. DoPageSetup, DoPrintPreview and
 * DoPrint copy margins and orientation from the application settings into PrintDocument.
 * Graph_PrintPage draws one page by resizing the shared master pane to the page, drawing it with
 * its extras, then putting back the screen size and scaling flags.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;
using DataManagerProfessional.Classes;
using System.Drawing.Printing;
using System.Drawing;
using DataManagerProfessional.UI;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using Telerik.WinControls.UI;
using DataManagerPro.BusinessLogic.DTO;
using ValueIndicator;

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Gives the GoTo dialog the chart's min and max as its limits. Only an OK result acts;
        /// cancel leaves the chart as it is. isGoToFunction is true only while ShowModifiedData
        /// runs, so code it calls can tell a go-to load from a normal scroll. The status label and
        /// progress bar stay up for the length of that synchronous load.
        /// </summary>
        private void ShowGoToDialog()
        {
            GoTo goTo = new GoTo();
            goTo.ChartMin = chartDetailsInfo.chartMin;
            goTo.ChartMax = chartDetailsInfo.chartMax;
            if (goTo.ShowDialog() == DialogResult.OK)
            {
                isGoToFunction = true;
                toolStripStatusLabelStatusMessage.Visible = true;
                toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
                toolStripProgressBar.Visible = true;

                ShowModifiedData(goTo.SelectedDate);

                toolStripProgressBar.Visible = false;
                toolStripStatusLabelStatusMessage.Visible = false;

                isGoToFunction = false;
            }

        }

        /// <summary>
        /// Turns the picked date into a scroll position and a data range. The time is first moved
        /// back one hour, and that shift is kept only if it lands inside one of the saved start/end
        /// intervals. The last scrollInfo boundary at or before the time picks the scroll bar
        /// value, and the data is then reloaded from the time up to a boundary two steps further
        /// on.
        /// </summary>
        private void ShowModifiedData(DateTime dateTime)
        {

            DateTime dtime = dateTime;
            // A trial value; if the checks below find no matching interval, the hour is added
            // back.
            dtime = dtime.AddHours(-1);

            bool isFound = false;

            // DLSavingStartTimeArray and DLSavingEndTimeArray are read in pairs by index, so the
            // end array must have at least as many entries as the start array. Both bounds are
            // inclusive, because the test compares ticks with >= and <=.
            for (int index = 0; index < serializableObject.DLSavingStartTimeArray.Count; index++)
            {
                DateTime startTime = (DateTime)serializableObject.DLSavingStartTimeArray[index];
                DateTime endTime = (DateTime)serializableObject.DLSavingEndTimeArray[index];

                if (dtime.Ticks >= startTime.Ticks && dtime.Ticks <= endTime.Ticks)
                {
                    isFound = true;
                    break;
                }
            }

            // Example: a pick of 10:30 is tested as 09:30. If 09:30 is in no saved interval, the
            // value goes back to 10:30.
            if (!isFound)
                dtime = dtime.AddHours(1);

            // Scans from the newest boundary back, so the first match is the latest boundary that
            // is not after the time. If the time is before every boundary, nothing matches and
            // scrollCount keeps its earlier value.
            for (int i = scrollInfo.Count - 1; i >= 0; i--)
            {
                if (dtime >= scrollInfo[i])
                {
                    // Clamps the found index to the scroll bar's range, so setting Value never
                    // goes outside Minimum..Maximum. scrollCount always follows the value that is
                    // set.
                    if (i > radHorizScrollBar.Maximum)
                    {
                        radHorizScrollBar.Value = radHorizScrollBar.Maximum;
                        scrollCount = radHorizScrollBar.Maximum;
                    }
                    else if (i < radHorizScrollBar.Minimum)
                    {
                        radHorizScrollBar.Value = radHorizScrollBar.Minimum;
                        scrollCount = radHorizScrollBar.Minimum;
                    }
                    else
                    {
                        radHorizScrollBar.Value = i;
                        scrollCount = i;

                    }
                    break;
                }
            }

            // The window is meant to cover three boundaries, from scrollCount to scrollCount + 2.
            // Example: scrollCount 4 gives start 4 and end 6.
            scrollInfoEndIndex = scrollCount + 2;
            scrollInfoStartIndex = scrollInfoEndIndex - 2;

            if (scrollInfoStartIndex < 0)
            {
                scrollInfoStartIndex = 0;
                scrollInfoEndIndex = scrollInfoStartIndex + 2;
            }

            // Near the end of the list the window moves back. Example: with 10 boundaries and
            // scrollCount 8, end 10 becomes 9 and start becomes 7.
            if (scrollInfoEndIndex > scrollInfo.Count - 1)
            {
                scrollInfoEndIndex = scrollInfo.Count - 1;
                scrollInfoStartIndex = scrollInfoEndIndex - 2;
            }

            // The range starts at the adjusted time itself, not at a boundary, so the reload
            // begins exactly at the chosen point. Only the end index is used here.
            DateTime rangeStart = dtime;
            DateTime rangeEnd = scrollInfo[scrollInfoEndIndex];

            //To Modify the data based on the scroll range 
            ModifyDataForSelectedDateRange(rangeStart, rangeEnd);


        }

        private void goToToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ShowGoToDialog();
        }
        /// <summary>
        /// Returns the index of the first row, in table order, whose column-0 timestamp is at or
        /// after selectedDate. It returns -1 when no row qualifies, including when the table is
        /// empty.
        /// </summary>
        private int FindDateInChartPackage(DateTime selectedDate)
        {
            DataTable chartDataTable = serializableObject.dataTable;

            for (int i = 0; i < chartDataTable.Rows.Count; i++)
            {
                DateTime dtime = (DateTime)chartDataTable.Rows[i][0];
                // Milliseconds are dropped before the compare. Example: a row at 10:00:00.750
                // counts as 10:00:00, so it matches a selected time of 10:00:00.
                dtime = dtime.AddMilliseconds(-dtime.Millisecond);

                if (dtime >= selectedDate)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The four tabular-view handlers below act only when the form is not minimized. Otherwise
        /// they show a localized message asking the user to restore the window.
        /// </summary>
        private void channelDataToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                ShowTabularChannelData();
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"),
                             LanguageStringManager.GetNlsString("datamanagerpro"), MessageBoxButtons.OK,
                     MessageBoxIcon.Information);
            }
        }

        private void auditLogToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                ShowTabularAuditLog();
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"),
                            LanguageStringManager.GetNlsString("datamanagerpro"), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

        }
        private void alarmLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                ShowTabularAlarmLog();
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"),
                            LanguageStringManager.GetNlsString("datamanagerpro"), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }
        private void totalizerLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.WindowState != FormWindowState.Minimized)
            {
                ShowTabularTotalizerLog();
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("window_restore"),
                            LanguageStringManager.GetNlsString("datamanagerpro"), MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Closes the tabular panel: the view buttons are unchecked, then the split container's
        /// lower/right panel is collapsed.
        /// </summary>
        private void label5_Click(object sender, EventArgs e)
        {
            UnCheckTabularViewButtons();
            splitContainer1.Panel2Collapsed = true;
        }





        /// <summary>
        /// Hides the batch info panel and unchecks both the menu item and the toolbar button, so
        /// both stay in step with the panel.
        /// </summary>
        private void labelBatchInfoClose_Click(object sender, EventArgs e)
        {
            panel1.Visible = false;
            batchInfoToolStripMenuItem.Checked = false;
            toolStripButtonBatchInfo.Checked = false;
        }

        /// <summary>
        /// Both cursor text boxes trigger the same recompute. The recompute reads the two date
        /// pickers, not the text boxes.
        /// </summary>
        private void textBoxCursor1Position_TextChanged(object sender, EventArgs e)
        {
            CalculateTimeDifference();
        }

        private void textBoxCursor2Position_TextChanged(object sender, EventArgs e)
        {
            CalculateTimeDifference();
        }

        /// <summary>
        /// Shows dateTimePicker2 minus dateTimePicker1 as hh:mm:ss, with days in front only when
        /// they are not zero. Example: 1 day 2 h 3 min 4 s shows as "1 Day(s) and 02:03:04", and 2
        /// h 5 min shows as "02:05:00". If picker 2 is earlier, each part is negative and prints
        /// with a minus sign.
        /// </summary>
        private void CalculateTimeDifference()
        {
            DateTime sTime = dateTimePicker1.Value;
            DateTime eTime = dateTimePicker2.Value;
            TimeSpan diff = eTime - sTime;
            if (diff.Days != 0)
            {
                labelTimeDifference.Text = diff.Days + " Day(s) and " + diff.Hours.ToString("00") + ":" + diff.Minutes.ToString("00") + ":" + diff.Seconds.ToString("00");

            }
            else
            {
                labelTimeDifference.Text = diff.Hours.ToString("00") + ":" + diff.Minutes.ToString("00") + ":" + diff.Seconds.ToString("00");
            }
        }

        /// <summary>
        /// Copies the toolbar button state to the menu item before the annotation is refreshed, so
        /// BatchLogAnnotation sees both in the same state.
        /// </summary>
        private void tsbShowBatchLog_Click(object sender, EventArgs e)
        {
            batchLogDataToolStripMenuItem.Checked = toolStripButtonShowBatchLog.Checked;
            BatchLogAnnotation();
        }

        private void saveChartAsDataFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveChartAsDataFile();
        }
        private void showYAxisTitleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the check first, so the loop and the saved flag use the new state.
            showYAxisTitleToolStripMenuItem.Checked = !showYAxisTitleToolStripMenuItem.Checked;

            GraphPane graphPane = (GraphPane)lightGraph1.MasterPane.PaneList[0];
            // Starts at index 1, so the first Y axis keeps its title whatever the setting. The
            // choice is stored in serializableObject, and Invalidate forces a repaint so the
            // change shows.
            for (int i = 1; i < graphPane.YAxisList.Count; ++i)
            {
                graphPane.YAxisList[i].Title.IsVisible = showYAxisTitleToolStripMenuItem.Checked;
            }
            serializableObject.isShowYAxisTitles = showYAxisTitleToolStripMenuItem.Checked;
            lightGraph1.Invalidate();
        }

        private void tsbSavechart_Click(object sender, EventArgs e)
        {
            SaveChartAsDataFile();
        }

        /// <summary>
        /// Stores the selected totalizer process group, then re-filters and rebinds the totalizer
        /// grid if its data has been loaded.
        /// </summary>
        private void cmbTotalizerProcessGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbTotalizerProcessGroup.SelectedIndex == -1)
            {
                return;
            }
            // Single quotes are doubled, the form a single-quoted string literal needs. Example:
            // Tank 'A' is stored as Tank ''A''. Names without a quote are stored unchanged.
            if (cmbTotalizerProcessGroup.Items[cmbTotalizerProcessGroup.SelectedIndex].ToString().Contains("'") && cmbTotalizerProcessGroup.SelectedIndex != -1)
            {
                strInstrumentTotalizerProcessGroup = cmbTotalizerProcessGroup.Items[cmbTotalizerProcessGroup.SelectedIndex].ToString();
                strInstrumentTotalizerProcessGroup = strInstrumentTotalizerProcessGroup.Replace("'", "''");
            }
            else
            {
                strInstrumentTotalizerProcessGroup = cmbTotalizerProcessGroup.Items[cmbTotalizerProcessGroup.SelectedIndex].ToString();
            }
            // Rebinding replaces the columns. The date column header, its tenth-of-a-second format
            // and its width are set again, and the Instrument and PG columns are hidden again.
            if (dtTotalizerLogData != null)
            {
                totalizerLogGridView.DataSource = FilterLogData(LogType.TotalizerLog);
                if (totalizerLogGridView.Columns.Count > 0)
                { 
                totalizerLogGridView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                    }
                totalizerLogGridView.Columns[0].DefaultCellStyle.Format = Utility.GetSystemDateFormat(SampleRateType.OneTenthOfSecond);
                totalizerLogGridView.Columns[0].Width = 125;
                totalizerLogGridView.Columns["Instrument"].Visible = false;
                totalizerLogGridView.Columns["PG"].Visible = false;
            }
        }

        /// <summary>
        /// Does nothing when there is no PrintDocument. After OK, the margins and orientation are
        /// read back from the application settings into a new PageSettings. Settings are in inches
        /// and PageSettings margins are in hundredths of an inch, so 0.5 becomes 50; the cast
        /// truncates, so 0.755 becomes 75. Because the object is new, values not set here are the
        /// defaults. Any exception is shown in an error box and not rethrown.
        /// </summary>
        public void DoPageSetup()
        {
            PrintDocument doc = this.PrintDocument;
            try
            {
                if (doc != null)
                {
                    CustomPageSetupDialog pageSetup = new CustomPageSetupDialog();

                    if (pageSetup.ShowDialog() == DialogResult.OK)
                    {
                        PageSettings ps = new PageSettings();
                        ps.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100);
                        ps.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100);
                        ps.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100);
                        ps.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100);
                        ps.Landscape = Properties.Settings.Default.Landscape;

                        doc.DefaultPageSettings = ps;
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Applies the stored orientation and margins to the document's existing page settings,
        /// then opens a modeless preview owned by this form. Errors are shown in a message box.
        /// </summary>
        public void DoPrintPreview()
        {
            try
            {
                PrintDocument doc = this.PrintDocument;

                if (doc != null)
                {
                    doc.DefaultPageSettings.Landscape = Properties.Settings.Default.Landscape;
                    doc.DefaultPageSettings.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100);
                    doc.DefaultPageSettings.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100);
                    doc.DefaultPageSettings.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100);
                    doc.DefaultPageSettings.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100);
                    PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
                    printPreviewDialog.Document = doc;
                    printPreviewDialog.Show(this);
                }
            }
            catch (Exception ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Always sets landscape here, whatever the Landscape setting; margins come from the
        /// settings as in preview. Printing happens only if the print dialog returns OK.
        /// </summary>
        public void DoPrint()
        {
            try
            {
                PrintDocument doc = this.PrintDocument;
                if (doc != null)
                {
                    doc.DefaultPageSettings.Landscape = true;
                    doc.DefaultPageSettings.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100);
                    doc.DefaultPageSettings.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100);
                    doc.DefaultPageSettings.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100);
                    doc.DefaultPageSettings.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100);
                    PrintDialog printDialog = new PrintDialog();
                    printDialog.Document = doc;

                    if (printDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Mono's print preview leaves its preview controller on the document it shows.
                        doc.PrintController = new StandardPrintController();
                        doc.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Print function of displayed chart
        /// </summary>
        /// <param name="sender">PrintDialog class object</param>
        /// <param name="e">PrintPageEventArgs class object</param>

        public void Graph_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Pages are drawn by temporarily resizing the master pane that the screen uses.
            // Everything changed here is put back at the end of the method.
            MasterPane myPane = lightGraph1.MasterPane;

            // Index 0 holds the master pane's flags, and index i + 1 holds those of sub-pane i, so
            // the arrays have one more slot than there are panes.
            bool[] tmpMasterScale = new bool[myPane.PaneList.Count + 1];
            bool[] tmpMasterFonts = new bool[myPane.PaneList.Count + 1];
            tmpMasterScale[0] = myPane.IsPenWidthScaled;
            tmpMasterFonts[0] = myPane.IsFontsScaled;
            for (int i = 0; i < myPane.PaneList.Count; ++i)
            {
                tmpMasterScale[i + 1] = myPane[i].IsPenWidthScaled;
                tmpMasterFonts[i + 1] = myPane[i].IsFontsScaled;
            }

            // Hold the old rect to restore it back after print is finished
            RectangleF tmpRect = myPane.Rect;

            // Resize for this graphics device
            SizeF sz = myPane.Rect.Size;

            // Increase the size of the chart on the printed page to the full page size
            sz = e.MarginBounds.Size;

            // With header and footer on, the chart is moved down 25 units and made 50 units
            // shorter. This leaves a 25-unit band above it for the header and below it for the
            // footer.
            if (Properties.Settings.Default.IsPrintChartHeaderFooter)
            {
                myPane.ReSize(e.Graphics, new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top + 25, sz.Width, sz.Height - 50));
            }
            else
            {
                myPane.ReSize(e.Graphics, new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, sz.Width, sz.Height));
                // Without header and footer, a PrintImage setting of 1 draws the logo file, if it
                // exists, in a 100 x 25 box at the chart's bottom-right, just below the chart.
                int print = Properties.Settings.Default.PrintImage;
                if (print == 1)
                {
                    string imagePath = Properties.Settings.Default.ChartLogoPath;
                    if (!string.IsNullOrEmpty(imagePath) && System.IO.File.Exists(imagePath))
                    {
                        Image image = Image.FromFile(imagePath);

                        Rectangle imageRect = new Rectangle((int)(myPane.Rect.Right - 100), (int)(myPane.Rect.Bottom), 100, 25);

                        e.Graphics.DrawImage(image, imageRect);
                    }
                }
            }

            // Each later ReSize replaces the rectangle set before it, so the last one that applies
            // decides where Draw puts the chart. A batch chart keeps the page top and gives up 50
            // units at the bottom for the batch box drawn later.
            if (hiDataChartFlags.isFromBatch)
                myPane.ReSize(e.Graphics, new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, sz.Width, sz.Height - 50));

            // When the side panel is open, the chart is narrowed by 180 units for tab 0 or 440
            // units for tab 5. That strip of the margin bounds is left free for the content drawn
            // after the chart; other tabs narrow nothing.
            if (!this.splitContainer1.Panel2Collapsed)
            {
                int width = 0;
                if (tabControl1.SelectedIndex == 0)
                {
                    width = 180;
                }
                else if (tabControl1.SelectedIndex == 5)
                {
                    width = 440;
                }

                myPane.ReSize(e.Graphics, new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, sz.Width - width, sz.Height));
            }


            myPane.Draw(e.Graphics);

            // Tab 0 prints the value indicators and tab 5 prints the dual-cursor statistics. Both
            // are given myPane so they can place themselves against the resized chart.
            if (!this.splitContainer1.Panel2Collapsed)
            {
                if (tabControl1.SelectedIndex == 0)
                {
                    PrintValueIndicators(e, myPane);
                }
                else if (tabControl1.SelectedIndex == 5)
                {
                    // The print manager is given the cursor positions, the time difference text
                    // and the statistics grid before it draws.
                    PrintManager printmanager = new PrintManager();
                    printmanager.CursorStatisticsData.cursor1Position = dateTimePicker1.Text;
                    printmanager.CursorStatisticsData.cursor2Position = dateTimePicker2.Text;
                    printmanager.CursorStatisticsData.timeDifference = labelTimeDifference.Text;
                    printmanager.CursorStatisticsData.dataGridViewCursorStatistics = dataGridViewDualCursorStatistics;



                    printmanager.PrintDualCursorStatistics(e, myPane);
                }
            }


            // Draws a 50-unit box starting 10 units below the chart, with the batch text 20 units
            // below the chart. The text is 9 pt in landscape and 8 pt in portrait, matching the
            // wider or narrower padding from PrepareBatchData.
            if (hiDataChartFlags.isFromBatch)
            {
                string batchBarData = PrepareBatchData();
                PointF location = new PointF(myPane.Rect.Left, myPane.Rect.Bottom + 20);
                e.Graphics.DrawRectangle(new Pen(Color.Black), myPane.Rect.Left, myPane.Rect.Bottom + 10, myPane.Rect.Width, 50);
                PageSettings ps = PrintDocument.DefaultPageSettings;
                e.Graphics.DrawString(batchBarData, ps.Landscape ? new Font("Lucida Console", 9, FontStyle.Regular) : new Font("Lucida Console", 8, FontStyle.Regular), Brushes.Black, location);
            }
            if (Properties.Settings.Default.IsPrintChartHeaderFooter)
            {
                string chartHeader = Properties.Settings.Default.ChartHeader;
                string chartFooter = Properties.Settings.Default.ChartFooter;
                int HeaderFooterAlignment = Properties.Settings.Default.ChartHeaderFooterAlignment;
                Font headerFooterFont = new Font("Times New Roman", 10);


                // An alignment of -1 is treated as 0, left.
                if (HeaderFooterAlignment == -1)
                {
                    HeaderFooterAlignment = 0;
                }

                SizeF size;
                PointF location;
                if (!string.IsNullOrEmpty(chartHeader))
                {
                    location = new PointF(myPane.Rect.Left, myPane.Rect.Top - 25);
                    size = e.Graphics.MeasureString(chartHeader, headerFooterFont);
                    // Trim the string to the length of the print area
                    while (size.Width > myPane.Rect.Width)
                    {
                        int pos = chartHeader.LastIndexOf(" ", StringComparison.Ordinal);

                        if (pos == -1)
                        {
                            break;
                        }

                        chartHeader = chartHeader.Substring(0, pos);
                        size = e.Graphics.MeasureString(chartHeader, headerFooterFont);
                    }

                    // 0 aligns left and 1 aligns right. 2 centres: with Left 50, Right 850 and
                    // text width 200, half width is 400 and the offset is 300, so x = 350. Any
                    // other value aligns left.
                    switch (HeaderFooterAlignment)
                    {
                        case 0:
                            location = new PointF(myPane.Rect.Left, myPane.Rect.Top - 25);
                            break;
                        case 1:
                            location =
                                new PointF(myPane.Rect.Right - size.Width, myPane.Rect.Top - 25);

                            break;
                        case 2:
                            float width = (myPane.Rect.Right - myPane.Rect.Left) / 2;
                            float moveWidth = width - size.Width / 2;

                            location =
                                new PointF(myPane.Rect.Left + moveWidth, myPane.Rect.Top - 25);
                            break;
                        default:
                            location = new PointF(myPane.Rect.Left, myPane.Rect.Top - 25);
                            break;
                    }

                    PageSettings ps = PrintDocument.DefaultPageSettings;
                    // Both orientations draw the header. Only in landscape is the logo added at
                    // the chart's bottom-right.
                    if (ps.Landscape)
                    {
                        e.Graphics.DrawString(chartHeader, headerFooterFont, Brushes.Black, location);

                        int print = Properties.Settings.Default.PrintImage;
                        if (print == 1)
                        {
                            string imagePath = Properties.Settings.Default.ChartLogoPath;
                            if (!string.IsNullOrEmpty(imagePath) && System.IO.File.Exists(imagePath))
                            {
                                Image image = Image.FromFile(imagePath);

                                Rectangle imageRect = new Rectangle((int)(myPane.Rect.Right - 100), (int)(myPane.Rect.Bottom), 100, 25);

                                e.Graphics.DrawImage(image, imageRect);
                            }
                        }
                    }
                    else
                    {
                        e.Graphics.DrawString(chartHeader, headerFooterFont, Brushes.Black, location);
                    }
                }

                // The footer goes 20 units below the chart, is trimmed by whole words like the
                // header, and uses the same alignment rules.
                if (!string.IsNullOrEmpty(chartFooter))
                {
                    location = new PointF(myPane.Rect.Left, myPane.Rect.Bottom + 20);
                    size = e.Graphics.MeasureString(chartFooter, headerFooterFont);
                    // Trim the string to the length of the print area
                    while (size.Width > myPane.Rect.Width)
                    {
                        int pos = chartFooter.LastIndexOf(" ");

                        if (pos == -1)
                        {
                            break;
                        }

                        chartFooter = chartFooter.Substring(0, pos);
                        size = e.Graphics.MeasureString(chartFooter, headerFooterFont);
                    }
                    switch (HeaderFooterAlignment)
                    {
                        case 0:
                            location = new PointF(myPane.Rect.Left, myPane.Rect.Bottom + 20);
                            break;
                        case 1:
                            location =
                                new PointF(myPane.Rect.Right - size.Width, myPane.Rect.Bottom + 20);

                            break;
                        case 2:
                            float width = (myPane.Rect.Right - myPane.Rect.Left) / 2;
                            float moveWidth = width - size.Width / 2;

                            location =
                                new PointF(myPane.Rect.Left + moveWidth, myPane.Rect.Bottom + 20);
                            break;
                        default:
                            location = new PointF(myPane.Rect.Left, myPane.Rect.Bottom + 20);
                            break;
                    }


                    PageSettings ps = PrintDocument.DefaultPageSettings;
                    if (ps.Landscape)
                    {
                        e.Graphics.DrawString(chartFooter, headerFooterFont, Brushes.Black, location);
                    }
                    else
                    {
                        e.Graphics.DrawString(chartFooter, headerFooterFont, Brushes.Black, location);
                    }
                }
                // With no header, the landscape logo is drawn here instead. Together with the
                // header branch, this puts the logo on landscape pages whether or not a header is
                // set.
                if (string.IsNullOrEmpty(chartHeader))
                {
                    PageSettings ps = PrintDocument.DefaultPageSettings;
                    if (ps.Landscape)
                    {
                        int print = Properties.Settings.Default.PrintImage;
                        if (print == 1)
                        {
                            string imagePath = Properties.Settings.Default.ChartLogoPath;
                            if (!string.IsNullOrEmpty(imagePath) && System.IO.File.Exists(imagePath))
                            {
                                Image image = Image.FromFile(imagePath);

                                Rectangle imageRect = new Rectangle((int)(myPane.Rect.Right - 100), (int)(myPane.Rect.Bottom), 100, 25);

                                e.Graphics.DrawImage(image, imageRect);
                            }
                        }
                    }
                }
            }
            
            // Reset the DPI of the form to the graphicsform so that the values of rect is not
            // affected by print's DPI and hence translation reacts
            using (Graphics graphics = this.CreateGraphics())
            {
                // Resizing with a screen Graphics gives the pane back its screen rectangle.
                myPane.ReSize(graphics, tmpRect);
            }

            // Restore the old master pane and sub panes
            myPane.IsPenWidthScaled = tmpMasterScale[0];
            // Puts back the pen-width and font scaling flags saved at entry, for the master pane
            // and for each sub-pane by index.
            myPane.IsFontsScaled = tmpMasterFonts[0];

            for (int i = 0; i < myPane.PaneList.Count; ++i)
            {
                myPane[i].IsPenWidthScaled = tmpMasterScale[i + 1];
                myPane[i].IsFontsScaled = tmpMasterFonts[i + 1];
            }
        }

        /// <summary>
        /// Builds the batch text for the printed batch box. Values from GlobalData.batchDetail are
        /// joined with commas and then split into seven slots: number, operator, start, end and the
        /// three optional fields. The slots are then padded into columns. A blank optional field
        /// still takes its slot as an empty string. Positions come from the split, so each value
        /// has to be free of commas to stay in its slot.
        /// </summary>
        string PrepareBatchData()
        {
            string batchNumber = string.Empty;
            string clint = string.Empty;
            string product = string.Empty;
            string specfic = string.Empty;
            string start = string.Empty;
            string stop = string.Empty;
            string user = string.Empty;
            string field1 = string.Empty;
            string field2 = string.Empty;
            string field3 = string.Empty;

            // An optional field is shown as "label: value" only when its value is not blank after
            // trimming.
            if (!string.IsNullOrEmpty(GlobalData.batchDetail.batchID1.Trim()))
            {
                field1 = GlobalData.batchDetail.batchID1field + ": " + GlobalData.batchDetail.batchID1;
            }
            if (!string.IsNullOrEmpty(GlobalData.batchDetail.batchID2.Trim()))
            {
                field2 = GlobalData.batchDetail.batchID2field + ": " + GlobalData.batchDetail.batchID2;
            }
            if (!string.IsNullOrEmpty(GlobalData.batchDetail.batchID3.Trim()))
            {
                field3 = GlobalData.batchDetail.batchID3field + ": " + GlobalData.batchDetail.batchID3;
            }


            string batchFullData = "Batch No.: " + GlobalData.batchDetail.batchNumber + ",Operator: " + GlobalData.batchDetail.operatorID + ",Start: " + GlobalData.batchDetail.startDate + ",End: " + GlobalData.batchDetail.endDate + "," + field1 + "," + field2 + "," + field3;

            string[] arrData = batchFullData.Split(',');

            // Landscape uses widths 23/25/32 for the first line, with slots 0 to 3, and 23/25 for
            // the second line, with slots 4 to 6. The last item on each line is not padded, so the
            // columns line up under each other in the monospaced font used when printing.
            if (PrintDocument.DefaultPageSettings.Landscape)
            {
                batchNumber = arrData[0].PadRight(23);
                clint = arrData[1].PadRight(25);
                product = arrData[2].PadRight(32);
                specfic = arrData[3];

                start = arrData[4].PadRight(23);
                stop = arrData[5].PadRight(25);
                user = arrData[6];
            }
            else
            {

                // Portrait puts two items per line over three lines, with slot 1 and slot 3
                // unpadded at the end of their lines.
                batchNumber = arrData[0].PadRight(35);
                clint = arrData[1];
                product = arrData[2].PadRight(35);
                specfic = arrData[3];

                start = arrData[4].PadRight(35);
                stop = arrData[5].PadRight(30);
                user = arrData[6];
            }

            string fullData = string.Empty;
            if (PrintDocument.DefaultPageSettings.Landscape)
            {
                fullData = batchNumber + clint + product + specfic + Environment.NewLine +
                               start + stop + user;
            }
            else
            {
                fullData = batchNumber + clint + Environment.NewLine +
                      product + specfic + Environment.NewLine +
                      start + stop + user;
            }
            return fullData;
        }
        /// <summary>
        /// Draws one value indicator as a gray box with the channel tag at the top. Inside is a
        /// white panel with the value in 14 pt, the range at its bottom-left, the unit at its
        /// bottom-right, and a 13 x 13 checkbox in the top-right corner showing the Checked state.
        /// </summary>
        private static void PrintValueIndicator(PrintPageEventArgs e, ValueIndicatorControl valueIndicatorControl, Rectangle rect)
        {
            Font arial8 = new Font("Times New Roman", 8);
            Font arial10 = new Font("Times New Roman", 10);
            Font arial14 = new Font("Times New Roman", 14);

            PointF point = new PointF();

            string range = valueIndicatorControl.range;

            e.Graphics.DrawRectangle(new Pen(Color.Black), rect);
            e.Graphics.FillRectangle(Brushes.LightGray, rect);

            e.Graphics.DrawRectangle(new Pen(Color.Black), rect);

            point.X = rect.X + 2;
            point.Y = rect.Top + 2;

            e.Graphics.DrawString(valueIndicatorControl.ChannelTag, arial10, Brushes.Black, point);

            // The inner panel is inset 5 units on each side, starts 20 units below the top and
            // ends 2 units above the bottom. Example: a box at 0,0 sized 120 x 60 gives a panel at
            // 5,20 sized 110 x 38.
            Rectangle RectToFill = new Rectangle(rect.X + 5, rect.Top + 20, rect.Width - 10, rect.Height - 22);

            e.Graphics.FillRectangle(Brushes.White, RectToFill);
            e.Graphics.DrawRectangle(new Pen(Color.Black), RectToFill);

            point.X = RectToFill.X + 5;
            point.Y = RectToFill.Top + 5;
            e.Graphics.DrawString(valueIndicatorControl.Value, arial14, Brushes.Black, point);

            // The unit starts 40 units left of the panel's right edge and 15 units above its
            // bottom. For the 120 x 60 example that is 75, 43.
            point.X = RectToFill.Width + RectToFill.Left - 40;
            point.Y = RectToFill.Height + RectToFill.Top - 15;
            e.Graphics.DrawString(valueIndicatorControl.Unit, arial10, Brushes.Black, point);

            point.X = RectToFill.X + 5;
            point.Y = RectToFill.Height + RectToFill.Top - 15;
            e.Graphics.DrawString(range, arial8, Brushes.Black, point);

            Rectangle CheckboxRect = new Rectangle();
            // The checkbox's right edge lines up with the panel's right edge, and it sits 5 units
            // below the outer box's top.
            CheckboxRect.X = RectToFill.X + RectToFill.Width - 13;
            CheckboxRect.Y = rect.Y + 5;
            CheckboxRect.Width = 13;
            CheckboxRect.Height = 13;
            System.Windows.Forms.ControlPaint.DrawCheckBox(e.Graphics, CheckboxRect,
                            valueIndicatorControl.Checked ? System.Windows.Forms.ButtonState.Checked : System.Windows.Forms.ButtonState.Normal);
        }
    }
}
