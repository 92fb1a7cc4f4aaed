/*
 * Handles horizontal scrolling of the detail chart, toggling of the cursor, owner-drawn vertical
 * tab labels and the printed column of value indicators for the HiDataChart form. Scrolling moves
 * a window over the scrollInfo boundary dates and loads data only when scrollCount reaches the
 * bar's value. It then redraws the chart, the tables and the zoom state. radHScrollBar2_Scroll
 * sends end-of-scroll events either to DoScroll or to the package path. The cursor button moves
 * currentCursorsShown between none, one and back from two, and removing the cursor clears the
 * pane's graph objects, so ShowMaxMinFill rebuilds the max/min fills. Shared form fields carry
 * state between these handlers, such as hiDataChartFlags.isScrollEvent, scrollCount and the scroll
 * bar limits.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;

using LightGraph;
using ZedGraph;
using ValueIndicator;
using Telerik.WinControls.UI;


namespace DataManagerProfessional
{
    /// <summary>
    /// DataManager form - 
    /// Provides a detail view of the data collected by the DataManager application.
    /// </summary>
    public partial class HiDataChart : Form
    {
        #region Value Indicator Printing
        /// <summary>
        /// Draws a 180-pixel-wide frame to the right of the chart pane, as tall as the pane, at the
        /// pane width plus the left margin. The visible value indicators are stacked inside it as
        /// 160x60 boxes, 10 pixels in from the frame's left edge.
        /// </summary>
        private void PrintValueIndicators(PrintPageEventArgs e, MasterPane mPane)
        {
            e.Graphics.DrawRectangle(new Pen(Color.Black), mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top, 180f, mPane.Rect.Height);

            int x = (int)mPane.Rect.Width + e.MarginBounds.Left + 10;
            // The first box starts 5 pixels below the pane top.
            int y = (int)mPane.Rect.Top + 5;
            Rectangle rectangle;

            if (valueIndicatorControl1.Visible)
            {
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e,valueIndicatorControl1, rectangle);
            }

            if (valueIndicatorControl2.Visible)
            {
                // Each visible indicator from 2 onward moves y down 62 pixels (a 60-pixel box plus
                // a 2-pixel gap) before drawing. A hidden one leaves y unchanged, so the boxes
                // pack together. Example: with indicators 1 and 3 visible and the pane top at 100,
                // they land at y 105 and 167.
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl2, rectangle);
            }

            if (valueIndicatorControl3.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl3, rectangle);
            }

            if (valueIndicatorControl4.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl4, rectangle);
            }

            if (valueIndicatorControl5.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl5, rectangle);
            }

            if (valueIndicatorControl6.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl6, rectangle);
            }

            if (valueIndicatorControl7.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl7, rectangle);
            }

            if (valueIndicatorControl8.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl8, rectangle);
            }

            if (valueIndicatorControl9.Visible)
            {
                // When firstValueIndicator is 9, this box restarts 10 pixels below the pane top
                // instead of following the previous box.
                if (firstValueIndicator == 9)
                    y = (int)mPane.Rect.Top + 10;
                else
                    y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl9, rectangle);
            }

            if (valueIndicatorControl10.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl10, rectangle);
            }

            if (valueIndicatorControl11.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl11, rectangle);
            }

            if (valueIndicatorControl12.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl12, rectangle);
            }

            if (valueIndicatorControl13.Visible)
            {
                // Indicator 13 restarts at the top in the same way when firstValueIndicator is 13.
                if (firstValueIndicator == 13)
                    y = (int)mPane.Rect.Top + 10;
                else
                    y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl13, rectangle);
            }

            if (valueIndicatorControl14.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl14, rectangle);
            }

            if (valueIndicatorControl15.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl15, rectangle);
            }

            if (valueIndicatorControl16.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl16, rectangle);
            }

            if (valueIndicatorControl17.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl17, rectangle);
            }

            if (valueIndicatorControl18.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl18, rectangle);
            }

            if (valueIndicatorControl19.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl19, rectangle);
            }

            if (valueIndicatorControl20.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl20, rectangle);
            }

            if (valueIndicatorControl21.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl21, rectangle);
            }

            if (valueIndicatorControl22.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl22, rectangle);
            }

            if (valueIndicatorControl23.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl23, rectangle);
            }

            if (valueIndicatorControl24.Visible)
            {
                y = y + 60 + 2;
                rectangle = new Rectangle(x, y, 160, 60);
                PrintValueIndicator(e, valueIndicatorControl24, rectangle);

            }
        }

        #endregion
       
        #region Tab Drawing

        /// <summary>
        /// Owner-draws each tab label. The text rectangle is the tab's rectangle moved down 10
        /// pixels, and the text is written vertically.
        /// </summary>
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush TextBrush;
            // Get the item from the collection.
            TabPage _TabPage = this.tabControl1.TabPages[e.Index];

            // Get the real bounds for the tab rectangle.
            Rectangle _TabBounds = this.tabControl1.GetTabRect(e.Index);
            _TabBounds.Y = _TabBounds.Y + 10;
            // The equality test matches only when Selected is the sole state flag. In that case
            // the label is red on a gray fill of the item bounds; otherwise it uses the item's
            // fore colour over the default background.
            if (e.State == DrawItemState.Selected)
            {
                // Draw a different background color, and don't paint a focus rectangle.
                TextBrush = new SolidBrush(Color.Red);
                g.FillRectangle(Brushes.Gray, e.Bounds);
            }
            else
            {
                TextBrush = new System.Drawing.SolidBrush(e.ForeColor);
                e.DrawBackground();
            }

            // Use our own font. Because we CAN.
            Font _TabFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
            StringFormat _StringFlags = new StringFormat();
            _StringFlags.Alignment = StringAlignment.Center;
            _StringFlags.LineAlignment = StringAlignment.Center;
            // Draws the tab text with a vertical-direction StringFormat, so it runs top to bottom
            // inside the shifted bounds.
            g.DrawString(_TabPage.Text, _TabFont, TextBrush, _TabBounds, new StringFormat(StringFormatFlags.DirectionVertical));
        }

        #endregion

        #region Printing
        
        /// <summary>
        /// printSource is assigned before PrintPreview is called, so any read of it during the
        /// preview sees Chart.
        /// </summary>
        private void toolStripButtonPrintPreview_Click(object sender, EventArgs e)
        {
            printSource = PrintSource.Chart;
            PrintPreview();
        }
       
        #endregion
                
        #region Toolbar Event Handlers

        /// <summary>
        /// Toggles the cursor, using currentCursorsShown as the state. From 0 (none) it goes to one
        /// cursor, from 2 (dual) it drops back to one cursor, and from 1 it removes the cursor. Any
        /// running chart operation is cancelled first.
        /// </summary>
        void toolStripButtonShowCursor_Click(object sender, EventArgs e)
        {
            CancelChartOperation();
            int tracesCount = serializableObject.dataTableTraceList.Rows.Count;
            // With no rows in the trace list, the button and its menu item are unchecked and
            // nothing else changes.
            if (tracesCount == 0)
            {
                if (toolStripButtonShowCursor.Checked)
                {
                    toolStripButtonShowCursor.Checked = false;
                    singleCursorToolStripMenuItem1.Checked = false;
                }
                return;
            }
            // isDual briefly mirrors the button's checked state. The branches that switch to one
            // cursor or to none set it back to false.
            hiDataChartFlags.isDual = toolStripButtonShowCursor.Checked;
            if (currentCursorsShown == 0)
            {
                // On the first show, the cursor colours are read from the stored ARGB settings and
                // the cursor is created. isDualCursorAdded and isDualCursor keep this setup from
                // running again.
                if (!isDualCursor)
                {
                    chartSettingsUIInfo.cursor1Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor1Color);
                    chartSettingsUIInfo.cursor2Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor2Color);
                    if (!isDualCursorAdded)
                    {
                        DisplayCursor();
                        // Setup continues only if DisplayCursor produced a first cursor; otherwise
                        // the button and menu item are unchecked.
                        if (chartCursors.Cursor1 != null)
                        {
                            isDualCursorAdded = true;
                            UpdateValueIndicatorX(chartCursors.Cursor1X);
                            HighlightCursorPositionRow();
                            // Numbers value indicators from 1 across all traces and channels in
                            // order. For CSV channel files only selected channels get an
                            // indicator, and index1 counts those selected channels. For other
                            // files every channel gets one and index1 stays 0. Example: a CSV
                            // trace with channels 1 and 3 of 3 selected gives indicators 1 and 2,
                            // with index1 0 and 1.
                            int valueIndicatorCount = 1;
                            for (int i = 1; i <= chartTraceInfo.arChartList.Count; i++)
                            {
                                PointPairListWithHeader list = (PointPairListWithHeader)chartTraceInfo.arChartList[i - 1];
                                var dataFileHeader = list.dataFileHeader;
                                int index1 = 0;
                                for (int j = 1; j <= list.dataFileHeader.ChannelHeaderData.Length; j++)
                                {
                                    if (dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                                    {
                                        if (list.dataFileHeader.ChannelHeaderData[j - 1].ChannelSelected)
                                        {
                                            ShowHideValueIndicatorText(valueIndicatorCount, j, list, index1);
                                            index1++;
                                            valueIndicatorCount++;
                                        }
                                    }
                                    else
                                    {
                                        ShowHideValueIndicatorText(valueIndicatorCount, j, list,index1);
                                        valueIndicatorCount++;
                                    }
                                }
                            }
                            isDualCursor = true;
                            ShowDualCursor(true);
                            currentCursorsShown = 1;
                            hiDataChartFlags.isDual = false;
                            toolStripButtonShowCursor.Checked = true;
                            singleCursorToolStripMenuItem1.Checked = true;
                          
                            string value = LanguageStringManager.GetNlsString("hide_cursors");
                            toolStripButtonShowCursor.ToolTipText = value;
                            value = LanguageStringManager.GetNlsString("show_dual_cursor");
                            toolStripButtonShowDualCursor.ToolTipText = value;
                            toolStripButtonShowDualCursor.Checked = false;
                            dualCursorToolStripMenuItem1.Checked = false;
                            // The timer is started only when the helper returns a positive count
                            // for the trace list.
                            int index = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(serializableObject.dataTableTraceList.Rows.Count, serializableObject.dataTableTraceList);
                            if (index > 0)
                            {
                                timer1.Enabled = true;
                            }
                        }
                        else
                        {
                            toolStripButtonShowCursor.Checked = false;
                            singleCursorToolStripMenuItem1.Checked = false;
                        }
                    }
                }
                // Whenever the button ends up checked, the single-cursor state is applied. On a
                // first show this runs after the setup above, repeating its ShowDualCursor call
                // and tooltip changes.
                if (toolStripButtonShowCursor.Checked)
                {
                    ShowDualCursor(true);
                    currentCursorsShown = 1;
                    hiDataChartFlags.isDual = false;
                    toolStripButtonShowCursor.Checked = true;
                    singleCursorToolStripMenuItem1.Checked = true;
                    string value = LanguageStringManager.GetNlsString("hide_cursors");
                    toolStripButtonShowCursor.ToolTipText = value;
                    value = LanguageStringManager.GetNlsString("show_dual_cursor");
                    toolStripButtonShowDualCursor.ToolTipText = value;
                    toolStripButtonShowDualCursor.Checked = false;
                    dualCursorToolStripMenuItem1.Checked = false;
                    int index = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(serializableObject.dataTableTraceList.Rows.Count, serializableObject.dataTableTraceList);
                    if (index > 0)
                    {
                        timer1.Enabled = true;
                    }
                }
            }
            else if (currentCursorsShown == 2)
            {
                // Going from two cursors to one: the count is 0 during ShowDualCursor(true) and 1
                // afterwards. The second cursor's date picker and goto button are disabled, the
                // statistics grid is hidden, and the position and time-difference texts are
                // cleared.
                currentCursorsShown = 0;
                ShowDualCursor(true);
                currentCursorsShown = 1;
                hiDataChartFlags.isDual = false;
                toolStripButtonShowCursor.Checked = true;
                singleCursorToolStripMenuItem1.Checked = true;
                string value = LanguageStringManager.GetNlsString("hide_cursors");
                toolStripButtonShowCursor.ToolTipText = value;
                value = LanguageStringManager.GetNlsString("show_dual_cursor");
                toolStripButtonShowDualCursor.ToolTipText = value;
                toolStripButtonShowDualCursor.Checked = false;
                dualCursorToolStripMenuItem1.Checked = false;
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;
                buttonCursor1Goto.Enabled = false;
                buttonCursor2Goto.Enabled = false;

                dataGridViewDualCursorStatistics.Visible = false;
                textBoxCursor2Position.Text = string.Empty;
                labelTimeDifference.Text = string.Empty;
            }
            else if (currentCursorsShown == 1)
            {
                // Going from one cursor to none: the count reads 2 during ShowDualCursor(false)
                // and 0 afterwards.
                currentCursorsShown = 2;
                ShowDualCursor(false);               
                hiDataChartFlags.isDual = false;
                currentCursorsShown = 0;
                toolStripButtonShowCursor.Checked = false;
                singleCursorToolStripMenuItem1.Checked = false;
                string value = LanguageStringManager.GetNlsString("show_cursor");
                toolStripButtonShowCursor.ToolTipText = value;
                timer1.Enabled = false;
                // Clearing the first pane's GraphObjList removes every graph object on that pane.
                // ShowMaxMinFill then rebuilds the max/min fills, and the other objects are
                // restored while isScrollEvent is held true.
                GraphPane graphPane = lightGraph1.MasterPane.PaneList[0];
                graphPane.GraphObjList.Clear();
                isValueIndicatorAdded = false;
                ShowMaxMinFill();
                hiDataChartFlags.isScrollEvent = true;
                ResetGraphObjListSettings();
                RestoreChartGraphObjectsAfterScroll();
                hiDataChartFlags.isScrollEvent = false;

            }           
        }
        /// <summary>
        /// Method which adds maxmin graph when add/remove cursor event is triggered
        /// </summary>

        private void ShowMaxMinFill()
        {
            // Rows of the trace list and entries of chartTraceInfo.arChartList are matched by
            // index. Both must therefore stay in the same order, and arChartList needs at least as
            // many entries as there are rows.
            for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
            {
                // Column 18 of a trace row holds the filter type as an integer; only MaxMin traces
                // get a fill.
                FilterType filterType = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[i][18]);

                if (filterType == FilterType.MaxMin)
                {
                    PointPairListWithHeader list = (PointPairListWithHeader)chartTraceInfo.arChartList[i];
                    PointPairList ppList = list.pointPairList[0];
                    DataFileHeader dataFileHeader = list.dataFileHeader;
                    PointPairList minList = new PointPairList();
                    PointPairList maxList = new PointPairList();
                    // indexValue picks which channel header describes the trace. It is 0 for
                    // non-CSV files and for an opened package. Otherwise it is the first channel
                    // in ChannelStatus whose status is "TRUE" and whose tag matches a header tag,
                    // and it stays 0 if none matches.
                    int indexValue = 0;
                    if (dataFileHeader.FileType != ArchivedFileTypes.CsvChannelDataFile)
                        indexValue = 0;
                    else if (hiDataChartFlags.isOpenPackage)
                        indexValue = 0;
                    else
                    {
                        CsvAnalogFileParser csvAnalogFileParser = (CsvAnalogFileParser)list.pointPairFileParser;
                        bool isChnSelected = false;
                        foreach (string channel in csvAnalogFileParser.ChannelStatus.Keys)
                        {
                            if (csvAnalogFileParser.ChannelStatus[channel] == "TRUE")
                            {
                                for (int k = 0; k < dataFileHeader.ChannelHeaderData.Length; k++)
                                {
                                    if (channel == dataFileHeader.ChannelHeaderData[k].Tag)
                                    {
                                        indexValue = k;
                                        isChnSelected = true;
                                        break;
                                    }
                                }
                            }
                            if (isChnSelected)
                                break;
                        }
                    }
                    // Digital channels get no fill. The points alternate min, max, min and so on:
                    // even indices go to minList and odd ones to maxList. The break stops an
                    // odd-length list before reading past its end. Example: five points p0 to p4
                    // give min p0, p2, p4 and max p1, p3.
                    if (dataFileHeader.ChannelHeaderData[indexValue].ChannelType != ChannelType.Digital)
                    {
                        for (int j = 0; j < ppList.Count; j += 2)
                        {
                            minList.Add(ppList[j]);
                            if (j >= ppList.Count - 1)
                                break;
                            maxList.Add(ppList[j + 1]);
                        }

                        // sNo is the 1-based trace number passed on to AddMaxMinGraphObj.
                        int sNo = i + 1;
                        bool IsDaylightSavingEnabled = false;
                        // The daylight-saving flag is true only for non-CSV files whose header
                        // marks them as daylight-saving files.
                        IsDaylightSavingEnabled = ((dataFileHeader.FileType != ArchivedFileTypes.CsvChannelDataFile) && dataFileHeader.IsDaylightSavingFile);
                        int colValue = Convert.ToInt32(serializableObject.dataTableTraceList.Rows[i]["ColorValue"]);
                        Color color = Color.FromArgb(colValue);
                        string colorName = serializableObject.dataTableTraceList.Rows[i][6].ToString();

                        // The legend joins the serial number, instrument tag, process group,
                        // channel tag and daylight-saving flag with commas. A non-empty column 6
                        // value is appended straight after the flag with no separator, for example
                        // "...,False" followed by that value.
                        string legend = string.Empty;
                        if (string.IsNullOrEmpty(colorName))
                        {
                            legend = dataFileHeader.InstrumentSerialNumber + "," + dataFileHeader.InstrumentTag + "," + dataFileHeader.ProcessGroupName + "," + dataFileHeader.ChannelHeaderData[indexValue].Tag + "," + IsDaylightSavingEnabled;
                        }
                        else
                        {
                            legend = dataFileHeader.InstrumentSerialNumber + "," + dataFileHeader.InstrumentTag + "," + dataFileHeader.ProcessGroupName + "," + dataFileHeader.ChannelHeaderData[indexValue].Tag + "," + IsDaylightSavingEnabled + colorName;
                        }
                        AddMaxMinGraphObj(maxList, minList, color, legend, sNo);
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads and redraws the chart for the scroll bar's new position. scrollCount is the
        /// position last loaded, and the loaded window runs from scrollInfo[scrollInfoStartIndex]
        /// to scrollInfo[scrollInfoEndIndex]. The bar and chart buttons are disabled while loading
        /// and enabled again at the end.
        /// </summary>
        private void DoScroll(object sender)
        {
            // Opened packages scroll through DoScrollChartPackage instead.
            if (hiDataChartFlags.isOpenPackage)
                return;

            RadHScrollBar scrollBar1 = (RadHScrollBar)sender;
            // Nothing to do when the bar is already at the loaded position.
            if (scrollBar1.Value == scrollCount)
                return;
            toolStripStatusLabelStatusMessage.Visible = true;
            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
            toolStripProgressBar.Visible = true;
            radHorizScrollBar.Enabled = false;
            EnableChartOperationButtons(false);
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = false;
            hiDataChartFlags.isScrollEvent = true;
            // On the first scroll after a horizontal zoom, the chart start and end take the zoomed
            // X range of the current zoom level. IsScrolledAfterZoom keeps this from repeating on
            // later scrolls.
            if ((!objXZoomDetails.IsScrolledAfterZoom) && (objXZoomDetails.HZoomEnabled != null) && (((bool)objXZoomDetails.HZoomEnabled[xZoomLevel]) == true))
            {
                chartDetailsInfo.chartStartDate = (double)objXZoomDetails.xMin[xZoomLevel];
                chartDetailsInfo.chartEndDate = (double)objXZoomDetails.xMax[xZoomLevel];
                objXZoomDetails.IsScrolledAfterZoom = true;

            }
            if (scrollBar1.Value < scrollCount)
            {
                // Scrolling left moves one step at a time until scrollCount reaches the bar's
                // value. Each step shifts the window back one boundary: the end becomes the old
                // start plus 1 and the start one below that, so start 4, end 6 becomes start 3,
                // end 5. The start is clamped at 0, a zero-width window is widened to two steps,
                // and the end is capped at the last index.
                while (scrollBar1.Value < scrollCount)
                {

                    scrollPosition--;
                    scrollCount--;
                    actualScrollCount++;
                    scrollInfoEndIndex = scrollInfoStartIndex + 1;
                    scrollInfoStartIndex = scrollInfoEndIndex - 2;

                    if (scrollInfoStartIndex < 0)
                        scrollInfoStartIndex = 0;

                    if (scrollInfoStartIndex == scrollInfoEndIndex)
                        scrollInfoEndIndex = scrollInfoStartIndex + 2;

                    if (scrollInfoEndIndex > (scrollInfo.Count - 1))
                        scrollInfoEndIndex = scrollInfo.Count - 1;

                    DateTime dateStart = scrollInfo[scrollInfoStartIndex];
                    DateTime dateEnd = scrollInfo[scrollInfoEndIndex];

                    // Data is loaded only on the final step, so a jump of several steps loads one
                    // range rather than one per step.
                    if (scrollBar1.Value == scrollCount)
                    {
                        ModifyDataForSelectedDateRange(dateStart, dateEnd);
                        // Both dates drop their milliseconds before comparing. If scrollInfo
                        // starts before the loaded start and the bar sits at its minimum, the
                        // minimum is lowered by 1 so scrolling left can continue. Once the first
                        // date is reached, the minimum is pinned to the current position and the
                        // loop ends.
                        DateTime firstdt = scrollInfo[0];
                        firstdt = firstdt.AddMilliseconds(-firstdt.Millisecond);
                        DateTime xLdt = XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
                        xLdt = xLdt.AddMilliseconds(-xLdt.Millisecond);
                        if ((firstdt < xLdt) && radHorizScrollBar.Value == radHorizScrollBar.Minimum)
                            radHorizScrollBar.Minimum = radHorizScrollBar.Minimum - 1;
                        else if ((firstdt == xLdt) && radHorizScrollBar.Minimum < radHorizScrollBar.Value)
                        {
                            radHorizScrollBar.Minimum = scrollCount;
                            break;
                        }
                    }

                }
            }

            // Scrolling right mirrors the left case: start 3, end 5 becomes start 4, end 6. The
            // end is capped at the last index, and if that makes it equal the start, the start
            // moves back two steps. For example, with 6 dates a start of 4 becomes 5, end 7 is
            // capped to 5, and the start falls back to 3.
            while (scrollBar1.Value > scrollCount)
            {

                scrollPosition++;
                scrollCount++;
                actualScrollCount--;
                scrollInfoStartIndex = scrollInfoStartIndex + 1;
                scrollInfoEndIndex = scrollInfoStartIndex + 2;
                if (scrollInfoEndIndex > (scrollInfo.Count - 1))
                    scrollInfoEndIndex = scrollInfo.Count - 1;

                if (scrollInfoStartIndex == scrollInfoEndIndex)
                    scrollInfoStartIndex = scrollInfoEndIndex - 2;
                if (scrollInfoStartIndex < 0)
                    scrollInfoStartIndex = 0;

                DateTime dateStart = scrollInfo[scrollInfoStartIndex];
                DateTime dateEnd = scrollInfo[scrollInfoEndIndex];
                if (scrollBar1.Value == scrollCount)
                {
                    ModifyDataForSelectedDateRange(dateStart, dateEnd);
                    // At the final step the last date is compared with the loaded end. If more
                    // data lies beyond it and the bar is at its maximum, the maximum grows by 1.
                    // When the last date is reached, the maximum is pinned to the current
                    // position.
                    DateTime lastdt = scrollInfo[scrollInfo.Count - 1];
                    lastdt = lastdt.AddMilliseconds(-lastdt.Millisecond);
                    DateTime xLdt = XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate);
                    xLdt = xLdt.AddMilliseconds(-xLdt.Millisecond);
                    if ((lastdt > xLdt) && radHorizScrollBar.Value == radHorizScrollBar.Maximum)
                        radHorizScrollBar.Maximum = radHorizScrollBar.Maximum + 1;
                    else if ((lastdt == xLdt) && radHorizScrollBar.Maximum > radHorizScrollBar.Value)
                    {
                        radHorizScrollBar.Maximum = scrollCount;
                        break;
                    }

                }

            }
            // If isClosing is set after redrawing, the method returns here, before the controls
            // below are enabled again.
            DrawChart();
            LoadTraceTemplate(chartSettingsUIInfo.chartSettings);
            if (isClosing)
                return;
            // Channel data and its grid are refreshed only when the second panel is expanded and
            // tab index 4 is selected.
            if (!splitContainer1.Panel2Collapsed && tabControl1.SelectedIndex == 4)
            {
                GetChannelData();
                PopulateChannelGridView();
            }
            UpdateTabularData();          
            // Repeats the left-edge check after redrawing: when the loaded start equals the first
            // boundary to the second, the bar's minimum is set to the current position.
            DateTime first = scrollInfo[0];
            first = first.AddMilliseconds(-first.Millisecond);
            DateTime xDt = XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
            xDt = xDt.AddMilliseconds(-xDt.Millisecond);
            if (first == xDt)
                radHorizScrollBar.Minimum = scrollCount;

            radHorizScrollBar.Enabled = true;
            hiDataChartFlags.isScrollEvent = false;
            toolStripProgressBar.Visible = false;
            toolStripStatusLabelStatusMessage.Visible = false;
            EnableChartOperationButtons(true);
            toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;
            // While a create-chart background worker is still busy, the add-trace, go-to and zoom
            // controls are disabled again and the progress indicators stay visible.
            if (isCreateChart)
            {
                if (createChart != null && createChart.backgroundWorker1.IsBusy)
                {
                    toolStripButtonAddTrace.Enabled = false;
                    editChartToolStripMenuItem1.Enabled = false;
                    toolStripMenuItemGoToRange.Enabled = false;
                    goToRangeToolStripMenuItem.Enabled = false;
                    goToToolStripMenuItem.Enabled = false;
                    goToToolStripMenuItem1.Enabled = false;
                    toolStripButtonZoomX.Enabled = false;
                    toolStripButtonZoomY.Enabled = false;
                    toolStripButtonZoomXY.Enabled = false;
                    toolStripProgressBar.Visible = true;
                    toolStripStatusLabelStatusMessage.Visible = true;
                }
            }
            // Calls SetYScale when vertical zoom is enabled at the current zoom level.
            if ((objXZoomDetails.ZoomLevel != null) && (((bool)objXZoomDetails.VZoomEnabled[xZoomLevel]) == true))
                SetYScale();

        }
        #endregion

        /// <summary>
        /// Handles every scroll event but loads data only on EndScroll, so dragging the thumb does
        /// not reload on each move. For opened packages, each event also counts steps in
        /// scrollSteps: +1 for a move left and -1 for a move right. The package path then refreshes
        /// the channel grid and tabular data here, as DoScroll does for itself.
        /// </summary>
        private void radHScrollBar2_Scroll(object sender, ScrollEventArgs e)
        {
            if (hiDataChartFlags.isOpenPackage)
            {
                if (e.NewValue < e.OldValue)
                    scrollSteps++;
                else if (e.NewValue > e.OldValue)
                    scrollSteps--;
            }
            if (e.Type == ScrollEventType.EndScroll)
            {
                if (hiDataChartFlags.isOpenPackage)
                {
                    DoScrollChartPackage(sender);
                    if (!splitContainer1.Panel2Collapsed && tabControl1.SelectedIndex == 4)
                    {
                        GetChannelData();
                        PopulateChannelGridView();
                    }
                    UpdateTabularData();
                }
                else
                {
                    DoScroll(sender);
                }
            }

            // The bar is repainted after every event, including intermediate ones.
            RadHScrollBar scrollBar1 = sender as RadHScrollBar;

            scrollBar1.Invalidate();
            scrollBar1.Refresh();
        }

    }
}
