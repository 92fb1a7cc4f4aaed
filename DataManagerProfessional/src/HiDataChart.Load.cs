/*
 * Sets up the historical chart form when it loads, applies localized text to every label, menu
 * item and tooltip, and loads chart data in one of several modes. HiDataChart_Load calls SetLabels
 * first. It then picks one loading path: a new chart, a batch chart, a saved .pro or .pkg file, a
 * package, or a quick view of temp-folder files. Chart operation buttons stay disabled while data
 * loads and are re-enabled afterwards, then narrowed again for modes that cannot be edited.
 * Opening a saved chart deserializes the shared serializableObject and chartTraceInfo state.
 * UpdateDataTableTraceList then refreshes each trace's file list from the database before the
 * graph is drawn.
 */
#region Using System

using System;
using System.Drawing;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;


using DataManagerPro.BusinessLogic;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;

using Telerik.WinControls.UI;

using LightGraph;
using ZedGraph;

using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using DataManagerProfessional.Properties;

#endregion

namespace DataManagerProfessional
{
    /// <summary>
    /// <para>Class name    : HiDataChart</para>
    /// <para>Purpose       : Displays charts of historical channel data.</para>
    /// </summary> 
    public partial class HiDataChart : Form
    {
        #region Private Methods

        /// <summary>
        /// Sets the UI elements with the strings of the appropriate (default or current) regional settings.
        /// </summary>
        public void SetLabels()
        {
            #region Form Labels

            // Every text comes from LanguageStringManager by key, so calling this again after a
            // regional-setting change relabels the form in place.
            this.label4.Text = LanguageStringManager.GetNlsString("tabular_data_pane");
            groupBoxTraceValueIndicator.Text = LanguageStringManager.GetNlsString("value_indicators");
            label13.Text = LanguageStringManager.GetNlsString("instrument");
            label14.Text = LanguageStringManager.GetNlsString("instrument");
            label15.Text = LanguageStringManager.GetNlsString("process_group");
            label16.Text = LanguageStringManager.GetNlsString("instrument");
            label8.Text = LanguageStringManager.GetNlsString("process_group");
            labelLoadingChannelTabularData.Text = LanguageStringManager.GetNlsString("loading_channel_data_please_wait");
            label1.Text = LanguageStringManager.GetNlsString("dual_cursor_statistics");
            label2.Text = LanguageStringManager.GetNlsString("cursor_one_position");
            label3.Text = LanguageStringManager.GetNlsString("cursor_two_position");
            label7.Text = LanguageStringManager.GetNlsString("time_difference");
            lblInstrumentF0Totalizer.Text = LanguageStringManager.GetNlsString("instrument");
            lblPgF0Totalizer.Text = LanguageStringManager.GetNlsString("process_group");
            lblf0statusmessage.Text = LanguageStringManager.GetNlsString("loading_channel_data_please_wait");

            #endregion

            #region Batch labels

            label6.Text = LanguageStringManager.GetNlsString("batch_info_menu");
            groupBoxBatchInformation.Text = LanguageStringManager.GetNlsString("batch_information");
            label30.Text = LanguageStringManager.GetNlsString("batch_no");
            labelStart.Text = LanguageStringManager.GetNlsString("start");
            labelStop.Text = LanguageStringManager.GetNlsString("stop");
            labelOperator.Text = LanguageStringManager.GetNlsString("operator1");
            // The batch ID labels take their text from batchDetail fields rather than the language
            // strings, so batchDetail must be populated before this method runs.
            labelBatchId1.Text = batchDetail.batchID1field;
            labelBatchId2.Text = batchDetail.batchID2field;
            labelBatchId3.Text = batchDetail.batchID3field;

            #endregion

            #region LoadingToolStrip

            this.toolStripSplitButtonCancelLoading.Text = LanguageStringManager.GetNlsString("cancel_loading");
            this.toolStripSplitButtonBacktoChart.Text = LanguageStringManager.GetNlsString("return_to_original_chart");
            #endregion

            #region Tab Page Names

            // Each tab caption gets a trailing space appended to the localized text.
            tabPageValueIndicators.Text = LanguageStringManager.GetNlsString("value_indicators") + " ";
            tabPageAuditLog.Text = LanguageStringManager.GetNlsString("audit_log") + " ";
            tabPageAlarmLog.Text = LanguageStringManager.GetNlsString("alarm_log") + " ";
            tabPageTotalizerLog.Text = LanguageStringManager.GetNlsString("totalizer_log") + " ";
            tabPageChannelData.Text = LanguageStringManager.GetNlsString("channel_data") + " ";
            tabDualCursorStatistics.Text = LanguageStringManager.GetNlsString("cursor_statistics") + " ";
            tabPageF0TotalizerLog.Text = LanguageStringManager.GetNlsString("F0_Totalizer_log") + " ";
            #endregion

            #region Windows menu item strings

            toolStripMenuItem1.Text = LanguageStringManager.GetNlsString("file_menu");
            saveChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("save_chart_as_data_file");
            toolStripMenuItemSaveChartAsImage.Text = LanguageStringManager.GetNlsString("save_chart_as_image");
            toolStripMenuItemSaveChartAsPackage.Text = LanguageStringManager.GetNlsString("save_chart_as_package");
            exportToExcelToolStripMenuItem.Text = LanguageStringManager.GetNlsString("export_to_excel_menu");
            pageSetupToolStripMenuItem.Text = LanguageStringManager.GetNlsString("page_setup_menu");
            printPreviewToolStripMenuItem.Text = LanguageStringManager.GetNlsString("print_preview_menu");
            printToolStripMenuItem.Text = LanguageStringManager.GetNlsString("print_menu");

            viewToolStripMenuItem.Text = LanguageStringManager.GetNlsString("view_menu");
            toolbarsToolStripMenuItem.Text = LanguageStringManager.GetNlsString("toolbars_menu");
            chartToolbarToolStripMenuItem.Text = LanguageStringManager.GetNlsString("chart_toolbar_menu");
            batchInfoToolStripMenuItem.Text = LanguageStringManager.GetNlsString("batch_info_menu");
            statusBarToolStripMenuItem.Text = LanguageStringManager.GetNlsString("status_bar_menu");

            editToolStripMenuItem.Text = LanguageStringManager.GetNlsString("edit_menu");
            copyToolStripMenuItem.Text = LanguageStringManager.GetNlsString("copy_chart_menu");
            // The "..." suffix is added here in code rather than taken from the language string.
            goToToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("go_to") + "...";
            goToRangeToolStripMenuItem.Text = LanguageStringManager.GetNlsString("go_to_fixedrange");

            chartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("chart_menu");
            editChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("edit_chart_menu");
            showCursorValueToolStripMenuItem.Text = LanguageStringManager.GetNlsString("show_point_values_menu");
            toolStripMenuItemChartAnnotations.Text = LanguageStringManager.GetNlsString("chart_annotations_menu");
            auditLogDataToolStripMenuItem.Text = LanguageStringManager.GetNlsString("audit_log_menu");
            alarmEventDataToolStripMenuItem.Text = LanguageStringManager.GetNlsString("alarm_event_log_menu");
            totalizerLogDataToolStripMenuItem.Text = LanguageStringManager.GetNlsString("totalizer_log_menu");
            batchLogDataToolStripMenuItem.Text = LanguageStringManager.GetNlsString("batch_log_menu");
            applicationChartSignatureToolStripMenuItem.Text = LanguageStringManager.GetNlsString("application_chart_signature_menu");

            tabularDataPaneToolStripMenuItem.Text = LanguageStringManager.GetNlsString("tabular_data_pane_menu");
            channelDataToolStripMenuItem2.Text = LanguageStringManager.GetNlsString("channel_data");
            auditLogToolStripMenuItem.Text = LanguageStringManager.GetNlsString("audit_log");
            alarmLogToolStripMenuItem.Text = LanguageStringManager.GetNlsString("alarm_log");
            totalizerLogToolStripMenuItem.Text = LanguageStringManager.GetNlsString("totalizer_log");
            f0TotalizerLogToolStripMenuItem.Text = LanguageStringManager.GetNlsString("F0_Totalizer_log");
            // The "..." suffix is appended to whatever the chart_settings_dot_dot_dot string
            // already holds.
            chartSettingsToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("chart_settings_dot_dot_dot")+ "...";
            scaleSelectToolStripMenuItem.Text = LanguageStringManager.GetNlsString("scale_select");
            scaleSelectOffToolStripMenuItem.Text = LanguageStringManager.GetNlsString("scale_off");

            chartToolStripMenuItem2.Text = LanguageStringManager.GetNlsString("chart");
            channelDataToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("channel_data");
            #endregion

            #region Tootltip of toolbars
            //file toolbar
            toolStripButtonSaveChart.ToolTipText = LanguageStringManager.GetNlsString("save_chart_as_data_file");
            // File toolbar tooltips reuse the same keys as the matching File menu items, so the
            // two show identical wording.
            toolStripButtonSaveChartAsPackage.ToolTipText = LanguageStringManager.GetNlsString("save_chart_as_package");
            toolStripButtonSaveChartAsImage.ToolTipText = LanguageStringManager.GetNlsString("save_chart_as_image");
            toolStripButtonPrintPreview.ToolTipText = LanguageStringManager.GetNlsString("print_preview");
            toolStripButtonPrintChart.ToolTipText = LanguageStringManager.GetNlsString("print_chart");

            //edit toolbar
            toolStripButtonCopyChart.ToolTipText = LanguageStringManager.GetNlsString("copy_chart");

            //Functions toolbar
            toolStripButtonShowCursor.ToolTipText = LanguageStringManager.GetNlsString("show_cursor");
            toolStripButtonShowDualCursor.ToolTipText = LanguageStringManager.GetNlsString("show_dual_cursors");
            toolStripButtonShowDualCursorStatistics.ToolTipText = LanguageStringManager.GetNlsString("show_dual_cursor_statistics");
            toolStripButtonShowMarkers.ToolTipText = LanguageStringManager.GetNlsString("show_markers");
            toolStripButtonScaleSelect.ToolTipText = LanguageStringManager.GetNlsString("scale_select");



            // Zoom, pan, signature and cancel buttons live on the functions toolbar, and
            // EnableChartOperationButtons toggles them in HiDataChart_Load.
            toolStripButtonZoomX.ToolTipText = LanguageStringManager.GetNlsString("enable_zoom_x");
            toolStripButtonZoomY.ToolTipText = LanguageStringManager.GetNlsString("enable_zoom_y");
            toolStripButtonZoomXY.ToolTipText = LanguageStringManager.GetNlsString("enable_xy_zoom");
            toolStripButtonZoomOutInStages.ToolTipText = LanguageStringManager.GetNlsString("zoom_out_in_stages");
            toolStripButtonZoomOutAll.ToolTipText = LanguageStringManager.GetNlsString("zoom_out_all");
            toolStripButtonPan.ToolTipText = LanguageStringManager.GetNlsString("pan");
            toolStripButtonChartSignature.ToolTipText = LanguageStringManager.GetNlsString("chart_signature");
            toolStripButtonArrow.ToolTipText = LanguageStringManager.GetNlsString("cancel_operation");

            // These buttons toggle chart annotations for each log type. The toolbar further down
            // opens the same logs in tabular form.
            tsbAuditLog.ToolTipText = LanguageStringManager.GetNlsString("show_audit_log_annotation");
            toolStripButtonShowAlarmLog.ToolTipText = LanguageStringManager.GetNlsString("show_alarm_log_annotation");
            toolStripButtonShowTotalizerLog.ToolTipText = LanguageStringManager.GetNlsString("show_totalizer_log_annotation");
            toolStripButtonShowBatchLog.ToolTipText = LanguageStringManager.GetNlsString("show_batch_log_annotation");
            toolStripButtonValueIndicator.ToolTipText = LanguageStringManager.GetNlsString("value_indicators");

            //annotation toolbar
            toolStripButtonAuditLog.ToolTipText = LanguageStringManager.GetNlsString("tabular_audit_log");
            toolStripButtonAlarmLog.ToolTipText = LanguageStringManager.GetNlsString("tabular_alarm_log");
            toolStripButtonTotalizerLog.ToolTipText = LanguageStringManager.GetNlsString("tabular_totalizer_log");
            toolStripButtonChannelData.ToolTipText = LanguageStringManager.GetNlsString("tabular_channel_data");

            toolStripButtonBatchInfo.ToolTipText = LanguageStringManager.GetNlsString("display_batch_info");
            toolStripButtonAddTrace.ToolTipText = LanguageStringManager.GetNlsString("edit_chart");
            toolStripButtonChartSettings.ToolTipText = LanguageStringManager.GetNlsString("chart_settings_dot_dot_dot");

            //export buton tool tip
            toolStripButtonExport.ToolTipText = LanguageStringManager.GetNlsString("export_to_excel");
            //totalizer Log tool tip
            toolStripButtonF0TotalizerLog.ToolTipText = LanguageStringManager.GetNlsString("F0_Totalizer_log");
            #endregion

            #region Right Click menu item strings

            // Context menu entries mostly reuse the toolbar keys; a few, such as
            // save_chart_as_image_menu and go_to_dateTime, use their own.
            testToolStripMenuItem.Text = LanguageStringManager.GetNlsString("copy_chart");
            saveChartAsDataFileToolStripMenuItem.Text = LanguageStringManager.GetNlsString("save_chart_as_data_file");
            saveChartAsImageFileToolStripMenuItem.Text = LanguageStringManager.GetNlsString("save_chart_as_image_menu");
            printToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("print");
            goToToolStripMenuItem.Text = LanguageStringManager.GetNlsString("go_to_dateTime") + "...";
            toolStripMenuItemGoToRange.Text = LanguageStringManager.GetNlsString("go_to_fixedrange");
            editChartToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("edit_chart");
            showPointValuesToolStripMenuItem.Text = LanguageStringManager.GetNlsString("show_point_values");
            tabularDataPaneToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("tabular_data_pane");
            singleCursorToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("show_cursor");
            dualCursorToolStripMenuItem1.Text = LanguageStringManager.GetNlsString("show_dual_cursors");
            undoAllZoomPanToolStripMenuItem.Text = LanguageStringManager.GetNlsString("undo_all_zoom_pan");
            showLegendsToolStripMenuItem.Text = LanguageStringManager.GetNlsString("show_legends");
            showYAxisTitleToolStripMenuItem.Text = LanguageStringManager.GetNlsString("show_yaxis_title");
            chartSettingsToolStripMenuItem.Text = LanguageStringManager.GetNlsString("chart_settings_dot_dot_dot") +"...";

            fullScreenToolStripMenuItem.Text = LanguageStringManager.GetNlsString("full_screen_menu");
            backToOriginalChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("return_to_original_chart");
            signTheChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("sign_the_chart");
            showSignaturesToolStripMenuItem.Text = LanguageStringManager.GetNlsString("show_signatures");
            #endregion

            //tooltip for backtochart
            toolStripButtonBackToChart.ToolTipText = LanguageStringManager.GetNlsString("return_to_original_chart");

            //tool tip for numericUpDownSampleInterval
            toolTip1.SetToolTip(this.numericUpDownSampleInterval, "Maximum Sample Interval : 600");
        }

        /// <summary>
        /// Initializes the form and displays the chart when it is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HiDataChart_Load(object sender, EventArgs e)
        {
            // Pan stays hidden for the whole session; nothing in this file makes it visible again.
            this.toolStripButtonPan.Visible = false;

            //Set the RadioButton Images
            System.Drawing.Bitmap bmpGotoIcon = DataManagerProfessional.Properties.Resources.Goto;
            // Magenta pixels in the Goto bitmap become transparent, and the same Bitmap instance
            // is shared by both cursor Goto buttons.
            bmpGotoIcon.MakeTransparent(System.Drawing.Color.Magenta);
            this.buttonCursor1Goto.Image = bmpGotoIcon;
            this.buttonCursor2Goto.Image = bmpGotoIcon;

            // The picker shows the culture's short date followed by a 24-hour time; for example, a
            // short date pattern of "M/d/yyyy" gives the custom format "M/d/yyyy HH:mm:ss".
            if (System.Globalization.DateTimeFormatInfo.CurrentInfo != null)
            {
                const string timeFormat = " HH:mm:ss";
                String shortDatePattern = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                String customFormatString = shortDatePattern + timeFormat;
                this.dateTimePicker1.CustomFormat = customFormatString;
            }

            // Chart operations, scrolling and chart editing are disabled before any data is
            // loaded, and they are re-enabled only after the loading branch below finishes.
            EnableChartOperationButtons(false);
            this.radHorizScrollBar.Enabled = false;
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = false;
            // The temp folder is cleared before any chart is built, so leftovers from an earlier
            // session cannot be picked up.
            CleanTempFolderData();
            // The full-screen check is on the parent form, and it only sets the menu check mark;
            // it does not resize anything here.
            if (fullScreenFlag(this.ParentForm))
            {
                fullScreenToolStripMenuItem.Checked = true;
            }

            labelTimeDifference.Text = string.Empty;
            // The record-read limit is copied from global settings into the chart details before
            // any loading path reads it.
            chartDetailsInfo.MaximumRecordsRead = GlobalData.globalSettings.MaximumRecordsRead;

            // Labels and trace colors must be set before the master pane and default axes are
            // created, because the chart code that follows builds on them.
            SetLabels();
            AddTraceColors();
            WindowState = FormWindowState.Maximized;
            //Adjust the dialog position and size based on stored position
            SetSize();
            //Create a panel
            CreateMasterPaneChart();

            SetDefaultAxis();

            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("status_message");

            // DoEvents lets the form and graph paint before the loading code, which may be slow,
            // starts running.
            this.lightGraph1.BringToFront();
            Application.DoEvents();

            // The branches are checked in this order and only the first match runs: create, batch,
            // open file, open package, quick view. A form that matches none of them still reaches
            // the signature and button setup with an empty chart.
            if (IsCreateChart)
            {
                if (!CreateNewChart())
                {
                    // Closing is queued with BeginInvoke so that the form closes after the Load
                    // handler returns. The return skips all of the button setup for a chart that
                    // will not be shown.
                    this.BeginInvoke(new MethodInvoker(this.CloseForm));
                    return;
                }
            }
            else if (hiDataChartFlags.isFromBatch)
            {
                this.CreateBatchChart();
                // The title of the first pane is recorded in the chart list after the batch chart
                // is built, so the pane and its title must already exist at this point.
                serializableObject.chartList.Add(((GraphPane)(this.lightGraph1.MasterPane.PaneList)[0]).Title.Text);
            }
            else if (isOpenChart)
            {
                // The extension test is ordinal and case-sensitive: only names ending exactly in
                // ".pro" or ".pkg" are opened, and any other name loads nothing.
                if (chartFileName.EndsWith(".pro", StringComparison.Ordinal))
                {
                    this.OpenSavedChart();
                    // Scroll points are stored at index 0 only for .pro files; the package path
                    // does not call this method.
                    StoringScrollPointsInMemory(0, scrollInfo);
                }
                else if (chartFileName.EndsWith(".pkg", StringComparison.Ordinal))
                {
                    this.OpenChartPackage();
                }
            }
            else if (hiDataChartFlags.isOpenPackage)
            {
                this.OpenChartPackage();
            }
            else if (IsQuickView)
            {
                this.CreateQuickViewChart();
            }
            // The application chart signature is shown for every loading path, including the case
            // where no branch matched.
            ShowApplicationChartSignature();

            EnableChartOperationButtons(true);
            toolStripButtonAddTrace.Enabled = true;
            editChartToolStripMenuItem1.Enabled = true;
            // If the create-chart background worker is still busy, editing, go-to and zoom stay
            // disabled even though the general re-enable above has already run.
            if (isCreateChart && createChart != null && createChart.backgroundWorker1.IsBusy)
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
            }

            //Added to hide all chart functionality buttons, when no data is there
            GraphPane pane = (GraphPane)this.lightGraph1.MasterPane.PaneList[0];
            // A chart with no curves loses its operation buttons again, but batch charts are
            // exempt even when the first pane is empty.
            if (pane.CurveList.Count <= 0 && !hiDataChartFlags.isFromBatch)
            {
                EnableChartOperationButtons(false);
            }
            // Batch charts cannot be edited or repositioned, and they open with the batch info
            // panel checked.
            if (hiDataChartFlags.isFromBatch)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
                batchInfoToolStripMenuItem.Checked = true;
                toolStripButtonBatchInfo.Checked = true;
                goToToolStripMenuItem.Enabled = false;
                goToToolStripMenuItem1.Enabled = false;
                toolStripMenuItemGoToRange.Enabled = false;
                goToRangeToolStripMenuItem.Enabled = false;
            }
            // A package that carries a batch number gets the same restrictions as a batch chart.
            // It also explicitly keeps the batch info controls enabled, which the quick-view path
            // disabled.
            if (!string.IsNullOrEmpty(GlobalData.batchDetail.batchNumber))
            {
                if (hiDataChartFlags.isOpenPackage)
                {
                    editChartToolStripMenuItem.Enabled = false;
                    editChartToolStripMenuItem1.Enabled = false;
                    toolStripButtonAddTrace.Enabled = false;
                    editChartToolStripMenuItem1.Enabled = false;
                    batchInfoToolStripMenuItem.Checked = true;
                    toolStripButtonBatchInfo.Checked = true;
                    goToToolStripMenuItem.Enabled = false;
                    goToToolStripMenuItem1.Enabled = false;
                    toolStripMenuItemGoToRange.Enabled = false;
                    goToRangeToolStripMenuItem.Enabled = false;
                    batchInfoToolStripMenuItem.Enabled = true;
                    toolStripButtonBatchInfo.Enabled = true;
                }
            }
            //disable chart editing and the F0 totalizer log when the chart is QuickView or package
            if (isQuickView || hiDataChartFlags.isOpenPackage )
            {
                toolStripButtonAddTrace.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                editChartToolStripMenuItem.Enabled = false;
                toolStripButtonF0TotalizerLog.Enabled = false;
                f0TotalizerLogToolStripMenuItem.Enabled = false;
                tabControl1.TabPages.RemoveAt(6);
                
            }
            
            if (hiDataChartFlags.isOpenPackage)
            {
                editChartToolStripMenuItem.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
                toolStripButtonF0TotalizerLog.Enabled = false;
                f0TotalizerLogToolStripMenuItem.Enabled = false;
                // This second removal runs only while more than six pages remain, so an earlier
                // removal in the block above does not make it fail on a six-page control.
                if ((tabControl1.TabPages != null) && tabControl1.TabPages.Count > 6)
                {
                    tabControl1.TabPages.RemoveAt(6);
                }
            }
            // The data-unavailable check is controlled by a user setting and runs only after the
            // chart has been fully loaded.
            if (DataManagerProfessional.Properties.Settings.Default.ShowTraceNotInRange)
            {
                ShowMessageDataUnavailable();
            }
            this.Refresh();
            
        }

        /// <summary>
        /// Show Message Data Unavailable to user if trace data is not present for that range.
        /// </summary>
        private void ShowMessageDataUnavailable()
        {
            // With no chart list there is nothing to check and no dialog is shown.
            if (chartTraceInfo.arChartList == null)
            {
                return;
            }
            // The flag starts true and is cleared as soon as any trace's first point list holds
            // two points or fewer. The dialog appears only when the flag has been cleared. For
            // example, traces with 500, 2 and 800 points stop the loop at the second trace and
            // show the dialog. An empty list leaves the flag true and shows no dialog.
            bool isDataNotAvailable = true;
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                // Only pointPairList[0] of each entry is examined; any other lists in the entry do
                // not affect the decision.
                if (((PointPairListWithHeader)chartTraceInfo.arChartList[i]).pointPairList[0].Count <= 2)
                {
                    isDataNotAvailable = false;
                    break;
                }
            }

            if (!isDataNotAvailable)
            {
                // The dialog receives the shared trace, serializable and flag objects by
                // reference, so changes it makes to them are visible to this form afterwards.
                MessageBoxDlg messageBox = new MessageBoxDlg(ref chartTraceInfo, ref serializableObject, ref hiDataChartFlags);
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Creates chart for the files in the temp folder.
        /// </summary>
        private void CreateQuickViewChart()
        {
            // Quick-view charts cannot be edited and have no batch info, so these controls are
            // disabled before the data is read.
            toolStripButtonAddTrace.Enabled = false;
            editChartToolStripMenuItem1.Enabled = false;
            editChartToolStripMenuItem.Enabled = false;
            toolStripButtonBatchInfo.Enabled = false;

            // Start and end are set to the current time, and min and max are reset to
            // DateTime.MinValue, before the quick-view structure is filled.
            chartDetailsInfo.chartStartDate = new XDate(DateTime.Now);
            chartDetailsInfo.chartEndDate =    new XDate(DateTime.Now);
            chartDetailsInfo.chartMin =        new XDate(DateTime.MinValue);
            chartDetailsInfo.chartMax =        new XDate(DateTime.MinValue);

            // The trace table's columns are created only when the table has none, so a table that
            // already has columns keeps them.
            if (serializableObject.dataTableTraceList.Columns.Count == 0)
            {
                this.CreateColumnsForDataTableTraceList();
            }
            // On success, the chart list is replaced by the single quick-view entry before the
            // graph is drawn, and the scroll points are stored at index 0 afterwards.
            if (FillObjectStructureForQuickView())
            {
                serializableObject.chartList.Clear();
                serializableObject.chartList.Add("Chart - Quick View");
                ShowDataOnGraph();
                toolStripProgressBar.Visible = false;
                this.Cursor = Cursors.Default;
                if (IsQuickView)
                {
                    StoringScrollPointsInMemory(0, scrollInfo);
                }
            }
            else
            {
                // On failure the buttons stay disabled, the progress bar and cursor are reset, and
                // the close is queued so that it runs after the current handler returns.
                EnableChartOperationButtons(false);
                toolStripProgressBar.Visible = false;
                this.Cursor = Cursors.Default;
                this.BeginInvoke(new MethodInvoker(this.CloseForm));
            }
        }

        /// <summary>
        /// Opens file to render graph using datamarks and annotations.
        /// </summary>
        private void OpenSavedChart()
        {
            toolStripProgressBar.Visible = true;

            toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
            // DeserializeBinary fills the shared state from the file. When it returns false,
            // nothing else is changed and the form is queued to close.
            if (DeserializeBinary(chartFileName))
            {
                this.Cursor = Cursors.WaitCursor;
                // Scrolling, the context menu and both zoom directions are blocked, and
                // loadingDataPoints is set, for as long as the data points are being loaded.
                this.radHorizScrollBar.Enabled = false;
                this.contextMenuStrip1.Enabled = false;
                lightGraph1.IsEnableHZoom = false;
                lightGraph1.IsEnableVZoom = false;
                this.loadingDataPoints = true;

                // The trace file lists are refreshed against the database before the chart range
                // is computed, so the range reflects the current files.
                this.UpdateDataTableTraceList();
                selectedDataSource = 0;
                hiDataChartFlags.isShowingSavedChart = true;

                // The chart min and max computed here become the trace start and end dates, and
                // ShowDataOnGraph reads them when drawing.
                CalculateChartMinChartMax();

                chartTraceInfo.traceStartDate = chartDetailsInfo.chartMin;
                chartTraceInfo.traceEndDate = chartDetailsInfo.chartMax;

                this.ShowDataOnGraph();

                // Tab control data is restored only after the graph exists, and the Y-axis title
                // check mark is then synced from the saved object.
                RestoreTabControlDataAfterEditChart();

                showYAxisTitleToolStripMenuItem.Checked = serializableObject.isShowYAxisTitles;

                toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points_complete");
                this.Cursor = Cursors.Default;
                // Scrolling and the context menu are turned back on and the loading flag is
                // cleared; zoom is not re-enabled in this method.
                this.radHorizScrollBar.Enabled = true;
                this.contextMenuStrip1.Enabled = true;
                this.loadingDataPoints = false;
            }
            else
            {
                this.BeginInvoke(new MethodInvoker(this.CloseForm));
            }
            toolStripProgressBar.Visible = false;
            // The form title becomes the chart file name on both the success path and the failure
            // path.
            this.Text = chartFileName;
        }

        /// <summary>
        /// Re-resolves each trace row's data files from the database. Row columns are read by fixed
        /// index: 2 to 5 give the names and channel tag, 6 the file path, 24 the channel set ID,
        /// and 16 the ArrayList of files.
        /// </summary>
        private void UpdateDataTableTraceList()
        {
            for (int i = 0; i < serializableObject.dataTableTraceList.Rows.Count; i++)
            {
                string jdName = serializableObject.dataTableTraceList.Rows[i][2].ToString();
                string pgName = serializableObject.dataTableTraceList.Rows[i][3].ToString();
                string insName = serializableObject.dataTableTraceList.Rows[i][4].ToString();
                string chTag = serializableObject.dataTableTraceList.Rows[i][5].ToString();
                string chSetID = serializableObject.dataTableTraceList.Rows[i][24].ToString();
                string filePath = serializableObject.dataTableTraceList.Rows[i][6].ToString();
                // For non-CSV files the channel tag is replaced by the long tag from the file
                // header. Either way, the header files are closed before the database lookup.
                FileHeaderManager fileManager = new FileHeaderManager(filePath);
                if (fileManager.FileType != ArchivedFileTypes.CsvChannelDataFile)
                {
                    chTag = fileManager.LongChannelTag;
                    fileManager.CloseFiles();
                }
                else
                {
                    fileManager.CloseFiles();
                    CsvAnalogFileParser parser = new CsvAnalogFileParser();
                    parser.ReadFileHeader(filePath);
                    // For CSV files, header lines from index 4 onward hold one line per channel.
                    // The first field, with '.' changed to '_', is compared with the stored tag,
                    // and on a match the tag becomes the second field. For example, "A.B,Flow,..."
                    // matches the stored tag "A_B", and the tag becomes "Flow".
                    if (!string.IsNullOrEmpty(chTag))
                    {
                        string fileChTag = string.Empty;
                        for (int channelIndex = 0; channelIndex < parser.FileHeader.ChannelHeaderData.Length; channelIndex++)
                        {
                            fileChTag = parser.CsvChanneldataHeaderLines[4 + channelIndex].Split(',')[0];
                            fileChTag = fileChTag.Replace('.', '_');
                            if (fileChTag == chTag)
                            {
                                chTag = parser.CsvChanneldataHeaderLines[4 + channelIndex].Split(',')[1];
                                break;
                            }
                        }
                    }
                }
                // The database list for the instrument is narrowed to the files related to this
                // channel tag and channel set ID.
                DataTable fileListFromDataBase = DataManagerProDatabase.GetSelectedFileDetails(jdName, pgName, insName);
                fileListFromDataBase = GetRelatedFilesPath(jdName, pgName, insName, chTag, fileListFromDataBase, chSetID);
                ArrayList arFiles = new ArrayList();
                string dbLocation = DatabaseParameters.databaseLocation;
                for (int jj = 0; jj < fileListFromDataBase.Rows.Count; jj++)
                {
                    // Full paths are built from the database location and column 4 of each file
                    // row. Only the four channel and batch data file types are kept; every other
                    // type is dropped.
                    string filePathName = dbLocation + "\\" + fileListFromDataBase.Rows[jj][4];
                    ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(filePathName);
                    switch (fileType)
                    {
                        case ArchivedFileTypes.BinaryBatchDataFile:
                        case ArchivedFileTypes.CsvChannelDataFile:
                        case ArchivedFileTypes.EncryptedPRIDERIXBinaryFile:
                        case ArchivedFileTypes.BinaryChannelDataFile:
                            arFiles.Add(filePathName);
                            break;
                    }
                }
                // The stored list is replaced and re-sorted only when its file count differs. For
                // example, 3 stored files against 5 found causes replacement, while a list with
                // the same count is left as it is even if the files differ.
                if (((ArrayList)serializableObject.dataTableTraceList.Rows[i][16]).Count != arFiles.Count)
                {
                    serializableObject.dataTableTraceList.Rows[i][16] = arFiles;
                    this.SortFiles(i);
                }
            }
        }
        #endregion  
    }
}
