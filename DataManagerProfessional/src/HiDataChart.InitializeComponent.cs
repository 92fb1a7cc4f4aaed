/*
 * Builds the chart window's controls in code: InitializeComponent creates the menus, toolbar,
 * status bar, chart, tabular tab pages and 24 value indicators, and attaches their handlers. Small
 * helpers create each control, store it in its field through an out parameter and return it, so
 * the control can sit inline in an AddRange list. Bar and Place lay controls out in wrapping rows,
 * and Page builds a tab page around a read-only grid. ShowYValueforCheckBoxValueIndicator formats
 * an indicator's value at the cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using LightGraph;
using Telerik.WinControls.UI;
using ValueIndicator;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace DataManagerProfessional
{
    /// <summary>
    /// The chart window's controls (declared in HiDataChart.cs) laid out and wired to the handlers
    /// of the pieces; no designer file of the chart was left. Toolbar buttons show a short text
    /// where the program has pictures.
    /// </summary>
    public partial class HiDataChart
    {
        /// <summary>
        /// The totalizer log files of the folder GetTotalizerLogTabularData reads.
        /// </summary>
        private FileInfo[] filesInfo;

        /// <summary>
        /// The value of indicator indicatorIndex at the cursor: the point of its trace that
        /// nearestPointArray holds (the first when no cursor point is stored), as the on or off
        /// tag for a digital channel, otherwise with the channel's decimals. A gap marker
        /// (double.MaxValue) or an index past the list shows nothing.
        /// </summary>
        private string ShowYValueforCheckBoxValueIndicator(int indicatorIndex, int pointPairCount, PointPairListWithHeader pointPairWithHeader, int csvChannelCount)
        {
            PointPairList pair = pointPairWithHeader.pointPairList[csvChannelCount];
            // Indicators count from 1, so indicator n reads nearestPointArray[n - 1]. With 2
            // stored points and n = 3, the test 2 < 3 falls back to point 0; with 3 stored points
            // it reads entry 2.
            int dataIndex = nearestPointArray.Count < indicatorIndex ? 0 : (int)nearestPointArray[indicatorIndex - 1];
            if (dataIndex < 0 || dataIndex >= pair.Count || pair[dataIndex].Y == double.MaxValue)
                return string.Empty;
            // Here pointPairCount is one-based, while csvChannelCount is used directly as a
            // zero-based index into the point lists.
            ChannelHeader header = pointPairWithHeader.dataFileHeader.ChannelHeaderData[pointPairCount - 1];
            double y = pair[dataIndex].Y;
            if (header.ChannelType == ChannelType.Digital)
                return y != 0 ? header.OnTag : header.OffTag;
            // A log-scale channel shows a two-decimal mantissa, so 12345 becomes 1.23E+04.
            // Otherwise EngRangeDps sets the decimals: 2 gives "N2", and 1234.5 becomes 1,234.50
            // in an English culture.
            return header.IsLogScale ? y.ToString("0.00E+00") : y.ToString("N" + header.EngRangeDps);
        }

        /// <summary>
        /// Layout stays suspended while the controls are added and is performed once at the end.
        /// The indicators sit in two columns 156 apart and rows 66 apart, so the sixth (i = 5) is
        /// at (160, 150).
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            lightGraph1 = new LightGraphControl();
            radHorizScrollBar = new RadHScrollBar();
            splitContainer1 = new SplitContainer();
            tabControl1 = new TabControl();
            menuStrip1 = new MenuStrip();
            contextMenuStrip1 = new ContextMenuStrip(components);
            toolStrip1 = new ToolStrip();
            statusStrip1 = new StatusStrip();
            TopToolStripPanel = new ToolStripPanel(); BottomToolStripPanel = new ToolStripPanel();
            LeftToolStripPanel = new ToolStripPanel(); RightToolStripPanel = new ToolStripPanel();
            ContentPanel = new ToolStripContentPanel();
            toolTip1 = new ToolTip(components);
            errorProvider1 = new ErrorProvider(components);
            timer1 = new Timer(components);
            printDocument1 = new PrintDocument();
            saveFileDialog1 = new SaveFileDialog();
            openFileDialog1 = new OpenFileDialog();
            openFileDialog2 = new OpenFileDialog();
            backgroundWorker1 = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            backgroundWorker2 = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            backgroundWorker3 = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            SuspendLayout();

            // Menus: File, Edit, View and Chart, merged into the main window's menu.
            menuStrip1.Items.AddRange(new ToolStripItem[] {
                Item(out toolStripMenuItem1, null,
                    Item(out saveChartToolStripMenuItem, saveChartToolStripMenuItem_Click),
                    Item(out toolStripMenuItemSaveChartAsImage, toolStripMenuItem2_Click),
                    Item(out toolStripMenuItemSaveChartAsPackage, toolStripMenuItemSaveChartAsPackage_Click),
                    Separator(out toolStripSeparator7),
                    Item(out exportToExcelToolStripMenuItem, exportToExcelToolStripMenuItem_Click),
                    Item(out pageSetupToolStripMenuItem, pageSetupToolStripMenuItem_Click),
                    Item(out printPreviewToolStripMenuItem, printPreviewToolStripMenuItem_Click),
                    Item(out printToolStripMenuItem, printToolStripMenuItem_Click)),
                Item(out editToolStripMenuItem, null,
                    Item(out copyToolStripMenuItem, copyToolStripMenuItem_Click),
                    Item(out goToToolStripMenuItem1, goToToolStripMenuItem1_Click),
                    Item(out goToRangeToolStripMenuItem, goToRangeToolStripMenuItem_Click),
                    Item(out backToOriginalChartToolStripMenuItem, backToOriginalChartToolStripMenuItem_Click)),
                Item(out viewToolStripMenuItem, null,
                    Item(out toolbarsToolStripMenuItem, null,
                        Item(out chartToolbarToolStripMenuItem, chartToolbarToolStripMenuItem_Click),
                        Item(out batchInfoToolStripMenuItem, batchInfoToolStripMenuItem_Click),
                        Item(out statusBarToolStripMenuItem, statusBarToolStripMenuItem_Click)),
                    Separator(out toolStripMenuItem2),
                    Item(out fullScreenToolStripMenuItem, fullScreenToolStripMenuItem_Click)),
                Item(out chartToolStripMenuItem, null,
                    Item(out editChartToolStripMenuItem, editChartToolStripMenuItem_Click),
                    Item(out showCursorValueToolStripMenuItem, showCursorValueToolStripMenuItem_Click),
                    Item(out toolStripMenuItemChartAnnotations, null,
                        Item(out auditLogDataToolStripMenuItem, auditLogDataToolStripMenuItem_Click),
                        Item(out alarmEventDataToolStripMenuItem, alarmEventDataToolStripMenuItem_Click),
                        Item(out totalizerLogDataToolStripMenuItem, totalizerLogDataToolStripMenuItem_Click),
                        Item(out batchLogDataToolStripMenuItem, batchLogDataToolStripMenuItem_Click),
                        Item(out applicationChartSignatureToolStripMenuItem, applicationChartSignatureToolStripMenuItem_Click)),
                    Item(out tabularDataPaneToolStripMenuItem, null,
                        Item(out channelDataToolStripMenuItem2, channelDataToolStripMenuItem2_Click),
                        Item(out auditLogToolStripMenuItem, auditLogToolStripMenuItem_Click_1),
                        Item(out alarmLogToolStripMenuItem, alarmLogToolStripMenuItem_Click),
                        Item(out totalizerLogToolStripMenuItem, totalizerLogToolStripMenuItem_Click),
                        Item(out f0TotalizerLogToolStripMenuItem, f0TotalizerLogToolStripMenuItem_Click)),
                    Separator(out toolStripMenuItem4),
                    Item(out chartSettingsToolStripMenuItem1, chartSettingsToolStripMenuItem1_Click))});
            chartToolbarToolStripMenuItem.Checked = true;
            statusBarToolStripMenuItem.Checked = statusBarToolStripMenuItem.CheckOnClick = true;
            menuStrip1.Visible = false;

            // The chart's context menu.
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                Item(out testToolStripMenuItem, testToolStripMenuItem_Click),
                Item(out saveChartAsDataFileToolStripMenuItem, saveChartAsDataFileToolStripMenuItem_Click),
                Item(out saveChartAsImageFileToolStripMenuItem, saveChartAsImageFileToolStripMenuItem_Click),
                Item(out printToolStripMenuItem1, printToolStripMenuItem1_Click),
                Separator(out toolStripMenuItem3),
                Item(out goToToolStripMenuItem, goToToolStripMenuItem_Click),
                Item(out toolStripMenuItemGoToRange, toolStripMenuItemGoToRange_Click),
                Item(out editChartToolStripMenuItem1, editChartToolStripMenuItem1_Click),
                Item(out showPointValuesToolStripMenuItem, showPointValuesToolStripMenuItem_Click),
                Item(out tabularDataPaneToolStripMenuItem1, tabularDataPaneToolStripMenuItem1_Click),
                Separator(out singleCursorToolStripMenuItem),
                Item(out singleCursorToolStripMenuItem1, singleCursorToolStripMenuItem1_Click),
                Item(out dualCursorToolStripMenuItem1, dualCursorToolStripMenuItem1_Click),
                Separator(out toolStripMenuItem5),
                Item(out undoAllZoomPanToolStripMenuItem, undoAllZoomPanToolStripMenuItem_Click),
                Item(out showLegendsToolStripMenuItem, showLegendsToolStripMenuItem_Click),
                Item(out showYAxisTitleToolStripMenuItem, showYAxisTitleToolStripMenuItem_Click),
                Separator(out toolStripMenuItem6),
                Item(out chartSettingsToolStripMenuItem, chartSettingsToolStripMenuItem_Click),
                Separator(out toolStripMenuItem8)});
            showLegendsToolStripMenuItem.Checked = true;
            contextMenuStrip1.Opened += contextMenuStrip1_Opened;

            // The chart toolbar.
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                Tool(out toolStripButtonSaveChart, "Save", tsbSavechart_Click),
                Tool(out toolStripButtonSaveChartAsPackage, "Package", toolStripButtonSaveChartAsPackage_Click),
                Tool(out toolStripButtonSaveChartAsImage, "Image", toolStripButtonSaveChart_Click),
                Tool(out toolStripButtonPrintPreview, "Preview", toolStripButtonPrintPreview_Click),
                Split(out toolStripButtonPrintChart, "Print", null,
                    Item(out chartToolStripMenuItem2, chartToolStripMenuItem2_Click),
                    Item(out channelDataToolStripMenuItem1, channelDataToolStripMenuItem1_Click)),
                Tool(out toolStripButtonCopyChart, "Copy", toolStripButton1_Click),
                Separator(out toolStripSeparator1),
                Tool(out toolStripButtonAddTrace, "Edit", toolStripButtonAddTrace_Click),
                Tool(out toolStripButtonChartSettings, "Settings", tsbChartSettings_Click),
                Separator(out toolStripSeparator2),
                Tool(out toolStripButtonShowCursor, "Cursor", toolStripButtonShowCursor_Click, true),
                Tool(out toolStripButtonShowDualCursor, "Dual", tsbShowDualCursor_Click, true),
                Tool(out toolStripButtonShowDualCursorStatistics, "Stats", tsbDualCursorStatistics_Click),
                Tool(out toolStripButtonShowMarkers, "Markers", tsbShowMarkers_Click),
                Split(out toolStripButtonScaleSelect, "Scale", null,
                    Item(out scaleSelectToolStripMenuItem, scaleSelectToolStripMenuItem_Click),
                    Item(out scaleSelectOffToolStripMenuItem, scaleSelectOffToolStripMenuItem_Click)),
                Separator(out toolStripSeparator3),
                Tool(out toolStripButtonZoomX, "Zoom X", tsbZoomX_Click, true),
                Tool(out toolStripButtonZoomY, "Zoom Y", tsbZoomY_Click, true),
                Tool(out toolStripButtonZoomXY, "Zoom XY", tsbZoomXY_Click, true),
                Tool(out toolStripButtonZoomOutInStages, "Out", tsbZoomOutInStages_Click),
                Tool(out toolStripButtonZoomOutAll, "Out all", tsbZoomOutAll_Click),
                Split(out toolStripButtonPan, "Pan", null,
                    Item(out horizontalPanToolStripMenuItem, horizontalPanToolStripMenuItem_Click),
                    Item(out verticalPanToolStripMenuItem, verticalPanToolStripMenuItem_Click)),
                Split(out toolStripButtonChartSignature, "Sign", toolStripButton10_Click,
                    Item(out signTheChartToolStripMenuItem, signTheChartToolStripMenuItem_Click),
                    Item(out showSignaturesToolStripMenuItem, showSignaturesToolStripMenuItem_Click)),
                Tool(out toolStripButtonArrow, "Arrow", toolStripButton7_Click),
                Separator(out toolStripSeparator4),
                Tool(out tsbAuditLog, "Audit", tsbAuditLog_Click, true),
                Tool(out toolStripButtonShowAlarmLog, "Alarm", tsbShowAlarmLog_Click, true),
                Tool(out toolStripButtonShowTotalizerLog, "Totalizer", tsbShowTotalizerLog_Click, true),
                Tool(out toolStripButtonShowBatchLog, "Batch", tsbShowBatchLog_Click, true),
                Separator(out toolStripSeparator5),
                Tool(out toolStripButtonValueIndicator, "Values", toolStripButton3_Click),
                Tool(out toolStripButtonChannelData, "Data", toolStripButtonChannelData_Click),
                Tool(out toolStripButtonAuditLog, "Audit log", toolStripButtonAuditLog_Click),
                Tool(out toolStripButtonAlarmLog, "Alarm log", toolStripButtonAlarmLog_Click),
                Tool(out toolStripButtonTotalizerLog, "Totalizer log", toolStripButtonTotalizerLog_Click),
                Tool(out toolStripButtonF0TotalizerLog, "F0 log", toolStripButtonF0Totalizer_Click),
                Tool(out toolStripButtonBatchInfo, "Batch info", toolStripButtonBatchInfo_Click),
                Tool(out toolStripButtonExport, "Excel", toolStripButton2_Click),
                Separator(out toolStripSeparator6),
                Tool(out toolStripButtonBackToChart, "Back", toolStripButtonBackToChart_Click),
                toolStripCursorIndicator = new ToolStripTextBox { ReadOnly = true, Width = 140 }});
            horizontalPanToolStripMenuItem.Text = LanguageStringManager.GetNlsString("horizontal_pan");
            verticalPanToolStripMenuItem.Text = LanguageStringManager.GetNlsString("vertical_pan");
            toolStripButtonBackToChart.Enabled = false;
            TopToolStripPanel.Dock = DockStyle.Top;
            TopToolStripPanel.Join(toolStrip1);
            BottomToolStripPanel.Dock = DockStyle.Bottom;
            LeftToolStripPanel.Dock = DockStyle.Left;
            RightToolStripPanel.Dock = DockStyle.Right;

            // The status bar: message, progress and the two loading buttons.
            statusStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripStatusLabelStatusMessage = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft },
                toolStripProgressBar = new ToolStripProgressBar { Visible = false, Style = ProgressBarStyle.Marquee },
                Split(out toolStripSplitButtonCancelLoading, null, toolStripSplitButtonCancelLoading_ButtonClick),
                Split(out toolStripSplitButtonBacktoChart, null, toolStripSplitButtonBacktoChart_ButtonClick)});
            toolStripSplitButtonCancelLoading.Visible = false;
            toolStripSplitButtonBacktoChart.Visible = false;

            // The chart fills the left of the split; the scroll bar and the batch panel sit below it.
            lightGraph1.Dock = DockStyle.Fill;
            lightGraph1.ContextMenuStrip = contextMenuStrip1;
            lightGraph1.MouseDownEvent += zedGraphControl1_MouseDownEvent;
            lightGraph1.MouseUpEvent += zedGraphControl1_MouseUpEvent;
            lightGraph1.ZoomEvent += zedGraphControl1_ZoomEvent;
            lightGraph1.MouseMove += zedGraphControl1_MouseMove;
            lightGraph1.MouseClick += zedGraphControl1_MouseClick;
            lightGraph1.KeyDown += zedGraphControl1_KeyDown;
            radHorizScrollBar.Dock = DockStyle.Bottom;
            radHorizScrollBar.Scroll += radHScrollBar2_Scroll;
            radHorizScrollBar.MouseMove += radHScrollBar2_MouseMove;
            radHorizScrollBar.MouseLeave += radHScrollBar2_MouseLeave;
            panel1 = Bar(DockStyle.Bottom, 110);
            panel1.Visible = false;
            panel17 = Bar(DockStyle.Top, 20, Make(out label6, 150), Make(out labelBatchInfoClose, 20));
            labelBatchInfoClose.Text = "X";
            labelBatchInfoClose.Click += labelBatchInfoClose_Click;
            groupBoxBatchInformation = new GroupBox { Dock = DockStyle.Fill };
            Place(groupBoxBatchInformation, 460, Make(out label30), Make(out textBoxBatchNo), Make(out labelStart), Make(out textBoxStart),
                Make(out labelStop), Make(out textBoxStop), Make(out labelOperator), Make(out textBoxOperator), Make(out labelBatchId1),
                Make(out textBoxBatchID1), Make(out labelBatchId2), Make(out textBoxBatchID2), Make(out labelBatchId3), Make(out textBoxBatchID3));
            panel1.Controls.Add(groupBoxBatchInformation);
            panel1.Controls.Add(panel17);
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Panel1.Controls.AddRange(new Control[] { lightGraph1, radHorizScrollBar, panel1 });
            splitContainer1.Panel2.Controls.AddRange(new Control[] { tabControl1,
                panelTitle = Bar(DockStyle.Top, 20, Make(out label4, 250), Make(out label5, 20)) });
            splitContainer1.Panel2Collapsed = true;
            label5.Text = "X";
            label5.Click += label5_Click;

            // The tabular pane: tabs on the right, drawn by tabControl1_DrawItem; the tab indexes
            // are the ones the pieces use (4 channel data, 5 dual cursor statistics).
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Alignment = TabAlignment.Right;
            tabControl1.Multiline = true;
            tabControl1.SizeMode = TabSizeMode.Fixed;
            tabControl1.ItemSize = new Size(110, 22);
            tabControl1.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabControl1.DrawItem += tabControl1_DrawItem;
            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            tabControl1.TabPages.AddRange(new[] {
                tabPageValueIndicators = new TabPage { AutoScroll = true }, tabPageAuditLog = new TabPage(), tabPageAlarmLog = new TabPage(),
                tabPageTotalizerLog = new TabPage(), tabPageChannelData = new TabPage(), tabDualCursorStatistics = new TabPage(),
                tabPageF0TotalizerLog = new TabPage() });

            // The 24 value indicators, two a row, each wired to its own CheckBoxClicked handler.
            groupBoxTraceValueIndicator = new GroupBox { Location = new Point(0, 0), Size = new Size(320, 12 * 66 + 24) };
            ValueIndicatorControl[] indicators = {
                valueIndicatorControl1 = new ValueIndicatorControl(), valueIndicatorControl2 = new ValueIndicatorControl(),
                valueIndicatorControl3 = new ValueIndicatorControl(), valueIndicatorControl4 = new ValueIndicatorControl(),
                valueIndicatorControl5 = new ValueIndicatorControl(), valueIndicatorControl6 = new ValueIndicatorControl(),
                valueIndicatorControl7 = new ValueIndicatorControl(), valueIndicatorControl8 = new ValueIndicatorControl(),
                valueIndicatorControl9 = new ValueIndicatorControl(), valueIndicatorControl10 = new ValueIndicatorControl(),
                valueIndicatorControl11 = new ValueIndicatorControl(), valueIndicatorControl12 = new ValueIndicatorControl(),
                valueIndicatorControl13 = new ValueIndicatorControl(), valueIndicatorControl14 = new ValueIndicatorControl(),
                valueIndicatorControl15 = new ValueIndicatorControl(), valueIndicatorControl16 = new ValueIndicatorControl(),
                valueIndicatorControl17 = new ValueIndicatorControl(), valueIndicatorControl18 = new ValueIndicatorControl(),
                valueIndicatorControl19 = new ValueIndicatorControl(), valueIndicatorControl20 = new ValueIndicatorControl(),
                valueIndicatorControl21 = new ValueIndicatorControl(), valueIndicatorControl22 = new ValueIndicatorControl(),
                valueIndicatorControl23 = new ValueIndicatorControl(), valueIndicatorControl24 = new ValueIndicatorControl() };
            ValueIndicatorControl.CheckBoxClickHandler[] indicatorClicks = {
                valueIndicatorControl1_CheckBoxClicked, valueIndicatorControl2_CheckBoxClicked, valueIndicatorControl3_CheckBoxClicked,
                valueIndicatorControl4_CheckBoxClicked, valueIndicatorControl5_CheckBoxClicked, valueIndicatorControl6_CheckBoxClicked,
                valueIndicatorControl7_CheckBoxClicked, valueIndicatorControl8_CheckBoxClicked, valueIndicatorControl9_CheckBoxClicked,
                valueIndicatorControl10_CheckBoxClicked, valueIndicatorControl11_CheckBoxClicked, valueIndicatorControl12_CheckBoxClicked,
                valueIndicatorControl13_CheckBoxClicked, valueIndicatorControl14_CheckBoxClicked, valueIndicatorControl15_CheckBoxClicked,
                valueIndicatorControl16_CheckBoxClicked, valueIndicatorControl17_CheckBoxClicked, valueIndicatorControl18_CheckBoxClicked,
                valueIndicatorControl19_CheckBoxClicked, valueIndicatorControl20_CheckBoxClicked, valueIndicatorControl21_CheckBoxClicked,
                valueIndicatorControl22_CheckBoxClicked, valueIndicatorControl23_CheckBoxClicked, valueIndicatorControl24_CheckBoxClicked };
            for (int i = 0; i < indicators.Length; i++)
            {
                indicators[i].Location = new Point(4 + i % 2 * 156, 18 + i / 2 * 66);
                indicators[i].Enabled = false;
                indicators[i].CheckBoxClicked += indicatorClicks[i];
                groupBoxTraceValueIndicator.Controls.Add(indicators[i]);
            }
            tabPageValueIndicators.Controls.Add(groupBoxTraceValueIndicator);

            // Audit, alarm and totalizer logs: choices on top, export and print below, the table between.
            Page(tabPageAuditLog, dataGridAuditLogView = new DataGridView(), out panel3,
                panel2 = Bar(DockStyle.Top, 0, Make(out label13), Make(out cmbInstrument, 200)),
                panel8 = Bar(DockStyle.Bottom, 0, Make(out btnAuditLogExport, btnAuditLogExport_Click), Make(out buttonPrintAuditLog, buttonPrintAuditLog_Click)));
            cmbInstrument.SelectedIndexChanged += cmbInstrument_SelectedIndexChanged;
            Page(tabPageAlarmLog, dataGridAlarmLogView = new DataGridView(), out panel5,
                panel4 = Bar(DockStyle.Top, 0, Make(out label14), Make(out cmbInstrumentAlarmLog, 200), Make(out label15), Make(out cmbProcessGroup, 200)),
                panel10 = Bar(DockStyle.Bottom, 0, Make(out btnAlarmLogExport, btnAlarmLogExport_Click), Make(out btnPrintAlarmLogData, btnPrintAlarmLogData_Click)));
            cmbInstrumentAlarmLog.SelectedIndexChanged += cmbInstrumentAlarmLog_SelectedIndexChanged;
            cmbProcessGroup.SelectedIndexChanged += cmbProcessGroup_SelectedIndexChanged;
            Page(tabPageTotalizerLog, totalizerLogGridView = new DataGridView(), out panel13,
                panel12 = Bar(DockStyle.Top, 0, Make(out label16), Make(out comboBoxInstrumentTotalizer, 200), Make(out label8), Make(out cmbTotalizerProcessGroup, 200)),
                panel9 = Bar(DockStyle.Bottom, 0, Make(out buttonTotalizerLogExport, buttonTotalizerLogExport_Click), Make(out buttonTotalizerLogPrint, buttonTotalizerLogPrint_Click)));
            comboBoxInstrumentTotalizer.SelectedIndexChanged += comboBoxInstrumentTotalizer_SelectedIndexChanged;
            cmbTotalizerProcessGroup.SelectedIndexChanged += cmbTotalizerProcessGroup_SelectedIndexChanged;
            Page(tabPageF0TotalizerLog, f0TotalizerdataGridView = new DataGridView(), out panel18,
                panel11 = Bar(DockStyle.Top, 0, Make(out lblInstrumentF0Totalizer), Make(out comboBoxF0InstrumentTotalizer, 200),
                    Make(out lblPgF0Totalizer), Make(out cmbF0TotalizerProcessGroup, 200), Make(out btnF0TotalizerPrint, btnF0TotalizerPrint_Click)),
                Bar(DockStyle.Bottom, 0, Make(out lblf0statusmessage, 200), f0progressBar = new ProgressBar { Size = new Size(100, 16) }));
            comboBoxF0InstrumentTotalizer.SelectedIndexChanged += comboBoxF0InstrumentTotalizer_SelectedIndexChanged;
            cmbF0TotalizerProcessGroup.SelectedIndexChanged += cmbF0TotalizerProcessGroup_SelectedIndexChanged;

            // Channel data: print, export and down-sampling on top, the pages below.
            Page(tabPageChannelData, dataGridViewChannelData = new DataGridView(), out panel7,
                panel19 = Bar(DockStyle.Top, 0, Make(out btnTabularDataPrint, btnTabularDataPrint_Click), Make(out btnTabularDataExport, btnTabularDataExport_Click),
                    Make(out lblDownSamplingRange, 200), numericUpDownSampleInterval = new NumericUpDown { Size = new Size(60, 20), Minimum = 1, Maximum = 100000 },
                    Make(out btnSampleInterval, btnSampleInterval_Click)),
                panel6 = Bar(DockStyle.Bottom, 0, Make(out firstPageButton, null), Make(out previousPageButton, null), Make(out pageNumberTextBox, 40),
                    Make(out nextPageButton, null), Make(out lastPageButton, null),
                    Make(out labelLoadingChannelTabularData, 200), progressBarTabularChannelData = new ProgressBar { Size = new Size(100, 16), Visible = false }));
            dataGridViewChannelData.CellMouseDoubleClick += dataGridViewChannelData_CellMouseDoubleClick;
            panel7.Controls.Add(Make(out labelChannelData, 0));
            labelChannelData.Visible = false;
            panel7.Controls.Add(dataGrid1 = new DataGrid { Visible = false });
            firstPageButton.Text = "|<"; previousPageButton.Text = "<"; nextPageButton.Text = ">"; lastPageButton.Text = ">|";

            // Dual cursor statistics: the two cursor positions with their go-to buttons, the time
            // between them, and the statistics of each trace.
            Page(tabDualCursorStatistics, dataGridViewDualCursorStatistics = new DataGridView(), out panel16,
                panel14 = Bar(DockStyle.Top, 0, Make(out label1, 300)),
                panel15 = Bar(DockStyle.Top, 0, Make(out label2, 300), dateTimePicker1 = new DateTimePicker(), Make(out buttonCursor1Goto, buttonCursor1Goto_Click),
                    Make(out textBoxCursor1Position, 200), Make(out label3, 300), dateTimePicker2 = new DateTimePicker(),
                    Make(out buttonCursor2Goto, buttonCursor2Goto_Click), Make(out textBoxCursor2Position, 200), Make(out label7), Make(out labelTimeDifference, 200)));
            foreach (DateTimePicker picker in new[] { dateTimePicker1, dateTimePicker2 })
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.Width = 200;
                picker.Enabled = false;
            }
            dateTimePicker1.ValueChanged += dateTimePicker1_ValueChanged;
            dateTimePicker2.ValueChanged += dateTimePicker2_ValueChanged;
            textBoxCursor1Position.TextChanged += textBoxCursor1Position_TextChanged;
            textBoxCursor2Position.TextChanged += textBoxCursor2Position_TextChanged;
            textBoxCursor1Position.Visible = textBoxCursor2Position.Visible = false;
            buttonCursor1Goto.Enabled = buttonCursor2Goto.Enabled = false;
            buttonCursor1Goto.Text = buttonCursor2Goto.Text = btnSampleInterval.Text = LanguageStringManager.GetNlsString("go_to");
            btnAuditLogExport.Text = btnAlarmLogExport.Text = buttonTotalizerLogExport.Text = btnTabularDataExport.Text = LanguageStringManager.GetNlsString("export_to_excel");
            buttonPrintAuditLog.Text = btnPrintAlarmLogData.Text = buttonTotalizerLogPrint.Text = btnF0TotalizerPrint.Text = btnTabularDataPrint.Text = LanguageStringManager.GetNlsString("print");

            timer1.Tick += timer1_Tick;
            printDocument1.PrintPage += printDocument1_PrintPage;
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.ProgressChanged += backgroundWorker1_ProgressChanged;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            backgroundWorker2.DoWork += backgroundWorker2_DoWork;
            backgroundWorker2.ProgressChanged += backgroundWorker2_ProgressChanged;
            backgroundWorker2.RunWorkerCompleted += backgroundWorker2_RunWorkerCompleted;
            backgroundWorker3.DoWork += backgroundWorker3_DoWork;
            backgroundWorker3.ProgressChanged += backgroundWorker3_ProgressChanged;
            backgroundWorker3.RunWorkerCompleted += backgroundWorker3_RunWorkerCompleted;

            // The form: the chart area between the toolbar and the status bar.
            ContentPanel.Dock = DockStyle.Fill;
            ContentPanel.Controls.Add(splitContainer1);
            Controls.AddRange(new Control[] { ContentPanel, LeftToolStripPanel, RightToolStripPanel, BottomToolStripPanel,
                TopToolStripPanel, statusStrip1, menuStrip1 });
            MainMenuStrip = menuStrip1;
            ClientSize = new Size(1000, 700);
            KeyPreview = true;
            Name = "HiDataChart";
            Load += HiDataChart_Load;
            FormClosing += HiDataChart_FormClosing;
            FormClosed += HiDataChart_FormClosed;
            Resize += frmChart_Resize;
            ResumeLayout(false);
            PerformLayout();
        }

        private static ToolStripMenuItem Item(out ToolStripMenuItem item, EventHandler click, params ToolStripItem[] items)
        {
            item = new ToolStripMenuItem();
            // Sub-items are added before returning, so nested Item calls build each menu tree from
            // the inside out.
            item.DropDownItems.AddRange(items);
            if (click != null)
                item.Click += click;
            return item;
        }

        private static ToolStripSeparator Separator(out ToolStripSeparator separator)
        {
            return separator = new ToolStripSeparator();
        }

        private static ToolStripButton Tool(out ToolStripButton button, string text, EventHandler click, bool checkOnClick = false)
        {
            // Toggle buttons pass checkOnClick, so a click flips Checked before the Click handler
            // runs.
            button = new ToolStripButton(text) { DisplayStyle = ToolStripItemDisplayStyle.Text, CheckOnClick = checkOnClick };
            button.Click += click;
            return button;
        }

        private static ToolStripSplitButton Split(out ToolStripSplitButton button, string text, EventHandler buttonClick, params ToolStripItem[] items)
        {
            button = new ToolStripSplitButton(text) { DisplayStyle = ToolStripItemDisplayStyle.Text };
            button.DropDownItems.AddRange(items);
            if (buttonClick != null)
                button.ButtonClick += buttonClick;
            return button;
        }

        private static Label Make(out Label label, int width = 100)
        {
            return label = new Label { Size = new Size(width, 20), TextAlign = ContentAlignment.MiddleLeft };
        }

        private static TextBox Make(out TextBox textBox, int width = 100)
        {
            return textBox = new TextBox { Width = width, ReadOnly = true };
        }

        private static ComboBox Make(out ComboBox comboBox, int width)
        {
            return comboBox = new ComboBox { Width = width, DropDownStyle = ComboBoxStyle.DropDownList };
        }

        private static Button Make(out Button button, EventHandler click)
        {
            // AutoSize sizes the button to its text, which InitializeComponent sets after
            // creation.
            button = new Button { AutoSize = true };
            if (click != null)
                button.Click += click;
            return button;
        }

        /// <summary>
        /// A panel docked at one side holding the controls in rows; height 0 fits the rows.
        /// </summary>
        private static Panel Bar(DockStyle dock, int height, params Control[] controls)
        {
            Panel panel = new Panel { Dock = dock, Height = height };
            int bottom = Place(panel, 320, controls);
            // Rows ending at 48 give a panel height of 52.
            if (height == 0)
                panel.Height = bottom + 4;
            return panel;
        }

        /// <summary>
        /// Puts the controls left to right, starting a new row where the width is used up;
        /// returns the bottom of the last row.
        /// </summary>
        private static int Place(Control parent, int width, params Control[] controls)
        {
            int x = 4, y = 4, rowHeight = 0;
            foreach (Control control in controls)
            {
                // The x > 4 test keeps a row's first control on that row even when it is too wide.
                // With width 320 and two 200-wide, 20-high controls, the second wraps to y = 28
                // and the method returns 48.
                if (x > 4 && x + control.Width > width)
                {
                    x = 4;
                    y += rowHeight + 4;
                    rowHeight = 0;
                }
                control.Location = new Point(x, y);
                parent.Controls.Add(control);
                x += control.Width + 4;
                rowHeight = Math.Max(rowHeight, control.Height);
            }
            return y + rowHeight;
        }

        /// <summary>
        /// A tab page: the bars at their sides and the table filling the panel between them.
        /// </summary>
        private static void Page(TabPage page, DataGridView grid, out Panel fill, params Panel[] bars)
        {
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.ReadOnly = true;
            fill = new Panel { Dock = DockStyle.Fill };
            fill.Controls.Add(grid);
            // The fill panel is added before the bars. Docked controls lay out in reverse of the
            // order they were added, so the bars take their sides first and the grid's panel gets
            // the rest.
            page.Controls.Add(fill);
            page.Controls.AddRange(bars);
        }
    }
}
