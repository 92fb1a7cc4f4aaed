/*
 * Handles editing an open chart and applying chart settings, and toggles the alarm, batch and
 * audit log annotations, markers and the dual-cursor statistics panel. EditChart runs the
 * CreateChart dialog. If the trace count still matches the drawn curves, ReDrawChart restyles the
 * existing pane in place; otherwise CreateModifiedChart rebuilds it. Each annotation kind keeps
 * two flags: one records that its objects were built, the other that they are shown. Annotations
 * come from package tables when a package is open, otherwise from folders derived from each
 * trace's source path. OpenChartSettingsDialog applies settings, then ApplyAnnotationSettings
 * tears down built annotations and rebuilds the checked ones.
 */
#region Using Directives
using DataManagerProfessional.UI;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

using LightGraph;
using ZedGraph;

using Microsoft.Win32;

using System;
using System.Linq;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
#endregion Using Directives

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        #region Methods

         /// <summary>
         /// Runs the edit dialog and writes its results back into the serialized chart state, then
         /// picks a cheap in-place restyle or a full rebuild.
         /// </summary>
         private void EditChart()
        {
            // The dialog is only created here for an opened chart or a batch chart; otherwise an
            // existing createChart instance must already be present, or the whole edit is skipped.
            if (isOpenChart || hiDataChartFlags.isFromBatch)
            {
                if (createChart == null)
                {                    
                    // The form's shared state objects are handed over by ref, and the delegates
                    // route background-worker subscription, binary deserialization and the
                    // template key check back to this form.
                    createChart = new CreateChart(ref hiDataChartFlags, ref chartSettingsUIInfo, ref chartDayLightRange, ref chartDetailsInfo, ref chartTraceInfo, ref serializableObject);
                    createChart.SubscribeBackgroundworkerDelegate=new SubscribeBackgroundWorkerforCreateChart(SubscribeBackgroundWorkerforCreateChart);
                    createChart.UnsubscribeBackgroundworkerDelegate = new UnSubscribeBackgroundWorkerforCreateChart(UnSubscribeBackgroundWorkerforCreateChart);
                    createChart.DelegateFile = new DeserializeFile(DeserializeBinary);
                    createChart.InstantKeyDelegate=new InstantKeyForTemplate(InstantKeyCheckForTemplates);
                }
            }
            if (createChart != null)
            {
                hiDataChartFlags.isEditChart = true;
                // The dialog works on a copy of the duplicate trace list, so cancelling leaves
                // chartTraceInfo.duplicateDataTableTraceList as it was.
                createChart.SelectedChartType = (int)chartDetailsInfo.chartType;
                createChart.DataTableTraceList = chartTraceInfo.duplicateDataTableTraceList.Copy();
                // Stays false unless the user confirms with OK below.
                isCreateChartOK = false;

                if (createChart.ShowDialog() == DialogResult.OK)
                {
                    isFirstTime = true;
                    selectedDataSource = createChart.SelectedDataSource;
                    // The serialized trace list and the duplicate each get their own copy of the
                    // dialog's table, so later edits to one do not reach the other.
                    serializableObject.dataTableTraceList = createChart.DataTableTraceList.Copy();
                    chartTraceInfo.duplicateDataTableTraceList = createChart.DataTableTraceList.Copy();
                    serializableObject.chartList = createChart.ChartList;
                    chartDetailsInfo.selectedChartType = createChart.SelectedChartType;
                    isCreateChartOK = true;
                    // Fast path: the trace list is not flagged as changed and the dialog's row
                    // count equals the number of curves on the first pane, e.g. 3 rows and 3
                    // curves. Only colours, widths and ranges are restyled, and the method returns
                    // before the status bar, the arChartList reset and the isTraceListChanged
                    // reset below. With 3 rows and 4 curves the full rebuild runs instead.
                    if (hiDataChartFlags.isTraceListChanged == false)
                    {
                        // Assumes the master pane holds at least one pane; indexing an empty
                        // PaneList throws before the null check.
                        GraphPane pane = lightGraph1.MasterPane.PaneList[0];
                        if (pane != null && createChart.DataTableTraceList != null && pane.CurveList != null)
                        {
                            if (createChart.DataTableTraceList.Rows.Count == pane.CurveList.Count)
                            {                              
                                ReDrawChart();
                                return;
                            }
                        }
                    }

                    // Shows progress and disables chart operations before the rebuild, which can
                    // take a while with many data points.
                    toolStripStatusLabelStatusMessage.Visible = true;
                    toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
                    toolStripProgressBar.Visible = true;
                    EnableChartOperationButtons(false);

                    #region Optimization
                    // Empties and drops the cached chart list so the rebuild does not reuse stale
                    // entries.
                    if (chartTraceInfo.arChartList != null)
                        chartTraceInfo.arChartList.Clear();
                    chartTraceInfo.arChartList = null;
                    #endregion Optimization

                    CreateModifiedChart();

                    // Edit mode ends here on the rebuild path; on the fast path ReDrawChart clears
                    // it.
                    isFirstTime = false;
                    hiDataChartFlags.isEditChart = false;
                    
                    // If the dialog's background worker is still loading, the status message and
                    // progress bar stay visible.
                    if (createChart.backgroundWorker1.IsBusy == false)
                    {
                        toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points_complete");

                        toolStripProgressBar.Visible = false;
                    }
                    hiDataChartFlags.isTraceListChanged = false;
                }
                else
                {
                    // Cancel only leaves edit mode; chart and trace state are untouched.
                    hiDataChartFlags.isEditChart = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the chart from serializableObject.dataTableTraceList. An empty list gives a
        /// blank chart with operations disabled. Otherwise the data is drawn with scrolling and
        /// editing locked during the work, and controls are unlocked afterwards.
        /// </summary>
        private void CreateModifiedChart()
        {
            if (serializableObject.dataTableTraceList.Rows.Count == 0)
            {
                #region TRACE WIDTH & GRADIENT FILL

                // Clearing both lists removes every pane and overlay, so the value indicator flag
                // must be reset before the empty chart is added.
                lightGraph1.MasterPane.GraphObjList.Clear();
                lightGraph1.MasterPane.PaneList.Clear();

                isValueIndicatorAdded = false;
                AddEmptyChart();
                lightGraph1.AxisChange();
                lightGraph1.Invalidate();

                #endregion

                EnableChartOperationButtons(false);
            }
            else
            {
                // Scrolling, trace adding and editing are blocked while the data, tab contents and
                // scroll position are restored.
                radHorizScrollBar.Enabled = false;
                toolStripButtonAddTrace.Enabled = false;
                editChartToolStripMenuItem1.Enabled = false;

                ShowDataOnGraph();
                RestoreTabControlDataAfterEditChart();
                CorrectScrollBarPosition();
                #region FIX_FOR_1352
                // During an edit, the stored scroll entry at key 0 is replaced with the current
                // scrollInfo, so the base scroll position reflects the edited chart.
                if (hiDataChartFlags.isEditChart && scrollDictionary.ContainsKey(0))
                {
                    scrollDictionary.Remove(0);
                    StoringScrollPointsInMemory(0, scrollInfo);// Storing a static value "0" as the very first time , for the zoomed x,y axis values
                }
                #endregion FIX_FOR_1352
                // Runs after the key-0 entry is stored, so duplicates including the new entry are
                // removed before the scroll bar is corrected.
                RemoveDuplicateEntriesScrollInfo();
                ReCorrectScrollBarPosition();

                this.EnableChartOperationButtons(true);
                toolStripButtonAddTrace.Enabled = true;
                editChartToolStripMenuItem1.Enabled = true;
                // The batch info entries are disabled after every rebuild that has traces.
                batchInfoToolStripMenuItem.Enabled = false;
                toolStripButtonBatchInfo.Enabled = false;
                radHorizScrollBar.Enabled = true;
            }

            // This runs after the enabling above and overrides it: while the edit dialog's worker
            // is still loading, adding, editing, go-to and zoom stay disabled.
            if (hiDataChartFlags.isEditChart && createChart != null && createChart.backgroundWorker1.IsBusy)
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
        }

        /// <summary>
        /// ReDraw the chart after edit chart is done.
        /// </summary>
        private void ReDrawChart()
        {
            // Expects YAxisList to hold one more axis than there are trace rows. Axis 0 and axis 1
            // both take the first trace's range, and trace i drives axis i + 1.
            GraphPane pane = lightGraph1.MasterPane.PaneList[0];
           
            #region Trace-wise changes like YAxis,CurveColor,Width...,Min,Max

            // Each row carries min and max in columns 12 and 13, the colour as an ARGB integer in
            // column 11 and the filter type in column 18.
            for (int i = 0; i < createChart.DataTableTraceList.Rows.Count; i++)
            {
                DataRow dr = createChart.DataTableTraceList.Rows[i];

                // Min and max are parsed as float in the current culture and widened to double;
                // Width and the filter type are parsed with the invariant culture.
                double minValue = float.Parse(dr[12].ToString(),CultureInfo.CurrentCulture);
                double maxValue = float.Parse(dr[13].ToString(),CultureInfo.CurrentCulture);
                int traceWidth = int.Parse(dr["Width"].ToString(),CultureInfo.InvariantCulture);
                
                #region For No Discontinuity
                Color traceColor = Color.FromArgb(Convert.ToInt32(dr[11]));
                FilterType filterType = (FilterType)int.Parse(dr[18].ToString(), CultureInfo.InvariantCulture);

                // Only the first trace also sets axis 0, so the base Y axis shares the first
                // trace's scale.
                if (i == 0)
                {
                    pane.YAxisList[i].Scale.Min = minValue;
                    pane.YAxisList[i].Scale.Max = maxValue;
                    pane.YAxisList[i].Scale.BaseTic = minValue;
                    //if maximun and minimum range have same values
                    if (pane.YAxisList[i].Scale.Min == pane.YAxisList[i].Scale.Max)
                        pane.YAxisList[i].Scale.Max = pane.YAxisList[i].Scale.Min + 100;

                }

                // A zero-width range is widened by 100, e.g. min 5 and max 5 become 5 to 105, so
                // the axis can still draw a scale.
                pane.YAxisList[i + 1].Scale.Min = minValue;
                pane.YAxisList[i + 1].Scale.Max = maxValue;
                pane.YAxisList[i + 1].Scale.BaseTic = minValue;

                //if maximun and minimum range have same values
                if (pane.YAxisList[i + 1].Scale.Min == pane.YAxisList[i + 1].Scale.Max)
                    pane.YAxisList[i + 1].Scale.Max = pane.YAxisList[i + 1].Scale.Min + 100;

                // A MaxMin trace owns two consecutive curves (i + count and i + count + 1), so the
                // helper's count shifts later traces' curve indexes. For example, if trace 0 is
                // MaxMin and the count for i = 1 is 1, trace 1's line is curve 2.
                int count = hiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(i, serializableObject.dataTableTraceList);
                
                ((LineItem)pane.CurveList[i + count]).Line.Width = traceWidth;
                ((LineItem)pane.CurveList[i + count]).Line.Color = traceColor;

                // The axis line, labels and tics take the trace colour, so each axis can be
                // matched to its curve.
                pane.YAxisList[i + 1].Color = traceColor;
                pane.YAxisList[i + 1].Scale.FontSpec.FontColor = traceColor;
                pane.YAxisList[i + 1].MajorTic.Color = traceColor;
                pane.YAxisList[i + 1].MinorTic.Color = traceColor;
                #endregion
                #region for maximun minimum And avg
                // For MaxMin traces the second curve is restyled as well, and its polygon overlay
                // is redrawn for trace i.
                if (filterType == FilterType.MaxMin)
                {
                    ((LineItem)pane.CurveList[i + count + 1]).Line.Width = traceWidth;
                    ((LineItem)pane.CurveList[i + count + 1]).Line.Color = traceColor;
                    ReDrawMaxMinPolyObj(i);
                }
                #endregion
                // Set on every iteration to the same value, the first ChartList entry; the window
                // caption becomes "Chart - " plus that title.
                pane.Title.Text = createChart.ChartList[0].ToString();
                this.Text = "Chart" + " - " + pane.Title.Text;
            }

            #endregion

            SetChartDivisions(pane);
            // Walks backwards so that removing an item does not shift the next one to be visited.
            // Only objects whose exact type is PolyObj are kept, which preserves the MaxMin
            // polygons just redrawn; the calls after the loop then run on the trimmed list.
            for (int pointCount = pane.GraphObjList.Count - 1; pointCount >= 0; pointCount--)
            {
                GraphObj obj = pane.GraphObjList[pointCount];
                if (obj.GetType() != typeof(PolyObj))
                {
                    pane.GraphObjList.Remove(obj);
                }
            }
            ResetGraphObjListSettings();
            RestoreChartGraphObjectsAfterScroll();
            lightGraph1.Invalidate();
            // This is where the fast path in EditChart leaves edit mode.
            hiDataChartFlags.isEditChart = false;
        }

        /// <summary>
        /// Toggles the alarm log annotation. The menu item first mirrors toolStripButtonAlarmLog,
        /// then for a package the state is driven by IsAlarmLog.
        /// </summary>
        private void tsbShowAlarmLog_Click(object sender, EventArgs e)
        {
            alarmEventDataToolStripMenuItem.Checked = toolStripButtonAlarmLog.Checked;

            String nlsString;
            // With an open package, annotations are built once from alarmLogTable; later clicks
            // only show or hide them.
            if (hiDataChartFlags.isOpenPackage)
            {

                if (isAlarmLogAdded == false)
                {
                    AddAlarmLogAnnotation(alarmLogTable, false);
                    isAlarmLogAdded = true;
                }

                if (IsAlarmLog == false)
                {
                    ShowAlarmLog(true);
                    alarmEventDataToolStripMenuItem.Checked = true;
                    toolStripButtonShowAlarmLog.Checked = true;

                    nlsString = LanguageStringManager.GetNlsString("hide_alarm_log_annotation");
                    toolStripButtonShowAlarmLog.ToolTipText = nlsString;
                    IsAlarmLog = true;
                }
                else
                {
                    ShowAlarmLog(false);
                    alarmEventDataToolStripMenuItem.Checked = false;
                    toolStripButtonShowAlarmLog.Checked = false;

                    nlsString = LanguageStringManager.GetNlsString("show_alarm_log_annotation");
                    toolStripButtonShowAlarmLog.ToolTipText = nlsString;
                    IsAlarmLog = false;
                }
            }
            else
            {
                // Without a package, alarm files are found on disk by AlarmLogAnnotation.
                AlarmLogAnnotation();
            }
        }

        /// <summary>
        /// Toggles alarm annotations for charts not opened from a package. On the first show it
        /// scans the alarm folders derived from the trace source paths; on later shows and on hides
        /// it only switches visibility.
        /// </summary>
        private void AlarmLogAnnotation()
        {
            String nlsString;
            if (IsAlarmLog == false)
            {
                if (isAlarmLogAdded == false)
                {
                    // With no traces there is nothing to scan, and the method returns before
                    // IsAlarmLog and the tooltip change.
                    if(serializableObject.dataTableTraceList.Rows.Count <= 0)
                        return;

                    DataView dataViewTemp = serializableObject.dataTableTraceList.DefaultView;
                    DataTable dataTableTemp = dataViewTemp.ToTable();
                    List<String> alarmArchivedFolderNames = new List<string>();
                    List<String> alarmFileNames = new List<string>();
                    bool isAvoided = false;
                    // The annotation list is replaced before the scan, so objects from an earlier
                    // build are no longer tracked here.
                    chartAnnotation.ChartAnnotationsInfo.alarmLogAnnotationList = new ArrayList();
                    for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                    {
                        bool isFolderAvailable = false;
                        // Column 6 holds the source path and column 14 a flag. With flag 1, the
                        // folder is the path minus its last segment. Otherwise the last two
                        // segments are dropped and "Alarm Log\" is appended, e.g.
                        // C:\Data\Dev\Sub\file.x becomes C:\Data\Dev\Alarm Log\.
                        string tempPath = dataTableTemp.Rows[i][6].ToString();
                        string[] sourceSplitPath = tempPath.Split('\\');
                        string currentAlarmFolder = string.Empty;
                        if (Convert.ToInt32(dataTableTemp.Rows[i][14]) == 1)
                        {
                            for (int folderCount = 0; folderCount < sourceSplitPath.Length - 1; folderCount++)
                            {
                                currentAlarmFolder = currentAlarmFolder + sourceSplitPath[folderCount] + "\\";                                
                            }
                        }
                        else
                        {
                            // A path with two or fewer segments leaves only "Alarm Log\", which
                            // Directory.Exists resolves against the current directory.
                            for (int folderCount = 0; folderCount < sourceSplitPath.Length - 2; folderCount++)
                            {
                                currentAlarmFolder = currentAlarmFolder + sourceSplitPath[folderCount] + "\\";
                            }
                            currentAlarmFolder = currentAlarmFolder + "Alarm Log\\";
                        }

                        if (Directory.Exists(currentAlarmFolder))
                        {
                            // Folders already scanned for an earlier trace are skipped, so traces
                            // sharing a folder add its annotations once.
                            if (alarmArchivedFolderNames.Count > 0)
                            {
                                for (int j = 0; j < alarmArchivedFolderNames.Count; j++)
                                {
                                    if (alarmArchivedFolderNames[j] == currentAlarmFolder)
                                    {
                                        isFolderAvailable = true;
                                        break;
                                    }
                                }
                            }

                            if (isFolderAvailable == false)
                            {
                                alarmArchivedFolderNames.Add(currentAlarmFolder);

                                DirectoryInfo directoryFileInfo = new DirectoryInfo(currentAlarmFolder);
                                // Matches files whose extension begins with E in that folder only,
                                // without subfolders.
                                FileInfo[] alarmFiles = directoryFileInfo.GetFiles("*.E*", SearchOption.TopDirectoryOnly);
                                // If any file name was already collected from an earlier folder,
                                // isAvoided is set. Because it is declared outside the loop, it
                                // stays set for every later folder in this scan.
                                if (alarmFileNames.Count > 0)
                                {
                                    foreach (FileInfo checkFile in alarmFiles)
                                    {
                                        if (alarmFileNames.Contains(checkFile.Name))
                                        {
                                            isAvoided = true;
                                            break;
                                        }
                                    }
                                }
                                if (isAvoided == false)
                                {
                                    foreach (FileInfo checkFile in alarmFiles)
                                    {
                                        alarmFileNames.Add(checkFile.Name);
                                    }

                                    // Only a folder with at least one matching file adds
                                    // annotations and marks the alarm log as built and checked.
                                    if (alarmFiles.Length > 0)
                                    {
                                        AddAlarmLogAnnotation(currentAlarmFolder, false);
                                        alarmEventDataToolStripMenuItem.Checked = true;
                                        toolStripButtonShowAlarmLog.Checked = true;
                                        isAlarmLogAdded = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    ShowAlarmLog(true);
                    alarmEventDataToolStripMenuItem.Checked = true;
                    toolStripButtonShowAlarmLog.Checked = true;
                }
                // Reached after a scan even if nothing was found, so the tooltip offers "hide" and
                // IsAlarmLog becomes true.
                nlsString = LanguageStringManager.GetNlsString("hide_alarm_log_annotation");
                toolStripButtonShowAlarmLog.ToolTipText = nlsString;
                IsAlarmLog = true;
            }
            else
            {
                ShowAlarmLog(false);
                alarmEventDataToolStripMenuItem.Checked = false;
                toolStripButtonShowAlarmLog.Checked = false;

                nlsString = LanguageStringManager.GetNlsString("show_alarm_log_annotation");
                toolStripButtonShowAlarmLog.ToolTipText = nlsString;
                IsAlarmLog = false;
            }
        }

        /// <summary>
        /// Same toggle as the alarm log, but for batch annotations. Passing true to
        /// AddAlarmLogAnnotation selects the batch kind, and the results go to
        /// batchLogAnnotationList. The package branch is handled inside this method.
        /// </summary>
        private void BatchLogAnnotation()
        {
            String nlsString;
            // With a package, the batch annotations are built once from alarmLogTable and then
            // toggled by IsBatchLog.
            if (hiDataChartFlags.isOpenPackage)
            {
                if (isBatchLogAdded == false)
                {
                    AddAlarmLogAnnotation(alarmLogTable, true);
                    isBatchLogAdded = true;
                }

                if (IsBatchLog == false)
                {
                    ShowBatchLog(true);
                    batchLogDataToolStripMenuItem.Checked = true;
                    toolStripButtonShowBatchLog.Checked = true;

                    nlsString = LanguageStringManager.GetNlsString("hide_batch_log_annotation");
                    toolStripButtonShowBatchLog.ToolTipText = nlsString;
                    IsBatchLog = true;
                }
                else
                {
                    ShowBatchLog(false);
                    batchLogDataToolStripMenuItem.Checked = false;
                    toolStripButtonShowBatchLog.Checked = false;

                    nlsString = LanguageStringManager.GetNlsString("show_batch_log_annotation");
                    toolStripButtonShowBatchLog.ToolTipText = nlsString;
                    IsBatchLog = false;
                }
            }
            else
            {
                // Without a package, the folder scan is the same as in AlarmLogAnnotation: source
                // path column 6, flag column 14, the "Alarm Log" folder and *.E* files.
                if (IsBatchLog == false)
                {
                    if (isBatchLogAdded == false)
                    {
                        // No traces means no scan, and IsBatchLog and the tooltip stay unchanged.
                        if (serializableObject.dataTableTraceList.Rows.Count <= 0)
                            return;
                        DataView dataViewTemp = serializableObject.dataTableTraceList.DefaultView;

                        DataTable dataTableTemp = dataViewTemp.ToTable();
                        List<String> alarmArchivedFolderNames = new List<string>();
                        List<String> alarmFileNames = new List<string>();
                        bool isAvoided = false;
                        chartAnnotation.ChartAnnotationsInfo.batchLogAnnotationList = new ArrayList();
                        for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                        {
                            bool isFolderAvailable = false;
                            string tempPath = dataTableTemp.Rows[i][6].ToString();
                            string[] sourceSplitPath = tempPath.Split('\\');
                            string currentAlarmFolder = string.Empty;
                            if (Convert.ToInt32(dataTableTemp.Rows[i][14]) == 1)
                            {
                                for (int folderCount = 0; folderCount < sourceSplitPath.Length - 1; folderCount++)
                                {
                                    currentAlarmFolder = currentAlarmFolder + sourceSplitPath[folderCount] + "\\";
                                }
                            }
                            else
                            {
                                for (int folderCount = 0; folderCount < sourceSplitPath.Length - 2; folderCount++)
                                {
                                    currentAlarmFolder = currentAlarmFolder + sourceSplitPath[folderCount] + "\\";
                                }
                                currentAlarmFolder = currentAlarmFolder + "Alarm Log\\";
                            }

                            if (Directory.Exists(currentAlarmFolder))
                            {
                                if (alarmArchivedFolderNames.Count > 0)
                                {
                                    for (int j = 0; j < alarmArchivedFolderNames.Count; j++)
                                    {
                                        if (alarmArchivedFolderNames[j] == currentAlarmFolder)
                                        {
                                            isFolderAvailable = true;
                                            break;
                                        }
                                    }
                                }

                                if (isFolderAvailable == false)
                                {
                                    alarmArchivedFolderNames.Add(currentAlarmFolder);

                                    DirectoryInfo directoryFileInfo = new DirectoryInfo(currentAlarmFolder);
                                    FileInfo[] alarmFiles = directoryFileInfo.GetFiles("*.E*", SearchOption.TopDirectoryOnly);
                                    // Once any file name repeats across folders, isAvoided stays
                                    // set for the rest of this scan.
                                    if (alarmFileNames.Count > 0)
                                    {
                                        foreach (FileInfo checkFile in alarmFiles)
                                        {
                                            if (alarmFileNames.Contains(checkFile.Name))
                                            {
                                                isAvoided = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (isAvoided == false)
                                    {
                                        foreach (FileInfo checkFile in alarmFiles)
                                        {
                                            alarmFileNames.Add(checkFile.Name);
                                        }

                                        // A folder only contributes when it holds at least one
                                        // matching file.
                                        if (alarmFiles.Length > 0)
                                        {
                                            AddAlarmLogAnnotation(currentAlarmFolder, true);
                                            batchLogDataToolStripMenuItem.Checked = true;
                                            toolStripButtonShowBatchLog.Checked = true;
                                            isBatchLogAdded = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        ShowBatchLog(true);
                        batchLogDataToolStripMenuItem.Checked = true;
                        toolStripButtonShowBatchLog.Checked = true;
                    }

                    // Set after a scan even when no folder matched.
                    nlsString = LanguageStringManager.GetNlsString("hide_batch_log_annotation");
                    toolStripButtonShowBatchLog.ToolTipText = nlsString;
                    IsBatchLog = true;
                }
                else
                {
                    ShowBatchLog(false);
                    batchLogDataToolStripMenuItem.Checked = false;
                    toolStripButtonShowBatchLog.Checked = false;

                    nlsString = LanguageStringManager.GetNlsString("show_batch_log_annotation");
                    toolStripButtonShowBatchLog.ToolTipText = nlsString;
                    IsBatchLog = false;
                }
            }
        }

        /// <summary>
        /// Shows or hides the right panel with the dual-cursor statistics tab, based on the
        /// button's state before the click.
        /// </summary>
        private void tsbDualCursorStatistics_Click(object sender, EventArgs e)
        {
            if (toolStripButtonShowDualCursorStatistics.Checked == false)
            {
                splitContainer1.Panel2Collapsed = false;
                // Leaves about 325 pixels for the right panel, e.g. a 1000-pixel-wide container
                // gets a splitter distance of 675.
                this.splitContainer1.SplitterDistance = this.splitContainer1.Width - 325;
                tabControl1.SelectedTab = tabDualCursorStatistics;
                //Uncheck tabular view buttons after tab is selected as tabular view might be closed while closing tab in splitter panel
                UnCheckTabularViewButtons(); 
                toolStripButtonShowDualCursorStatistics.Checked = true;
                // The tab is selected and the button checked before the statistics are filled in.
                ShowDualCursorStatistics();
            }
            else
            {
                // Hiding only collapses the panel; the selected tab stays as it was.
                splitContainer1.Panel2Collapsed = true;
                toolStripButtonShowDualCursorStatistics.Checked = false;
            }
        }

        /// <summary>
        /// Toggles the audit log annotation. The menu item mirrors tsbAuditLog, and with an open
        /// package the annotations are built once from auditLogTable.
        /// </summary>
        private void tsbAuditLog_Click(object sender, EventArgs e)
        {
            auditLogDataToolStripMenuItem.Checked = tsbAuditLog.Checked;
            String nlsString;
            if (hiDataChartFlags.isOpenPackage)
            {
                if (isAuditLogAdded == false)
                {
                    AddAuditLogAnnotation(auditLogTable);
                    isAuditLogAdded = true;
                }

                if (isAuditLog == false)
                {
                    ShowAuditLogAnnotation(true);
                    auditLogDataToolStripMenuItem.Checked = true;
                    tsbAuditLog.Checked = true;
                    isAuditLog = true;

                    nlsString = LanguageStringManager.GetNlsString("hide_audit_log_annotation");
                    tsbAuditLog.ToolTipText = nlsString;
                }
                else
                {
                    ShowAuditLogAnnotation(false);
                    auditLogDataToolStripMenuItem.Checked = false;
                    tsbAuditLog.Checked = false;                    

                    nlsString = LanguageStringManager.GetNlsString("show_audit_log_annotation");
                    tsbAuditLog.ToolTipText = nlsString;
                    isAuditLog = false;
                }
            }
            else
            {
                AuditLogAnnotation();
            }
        }

        /// <summary>
        /// Toggles audit annotations for charts not opened from a package, using the same
        /// build-once, then show or hide pattern as the alarm log.
        /// </summary>
        private void AuditLogAnnotation()
        {
            String nlsString;
            if (isAuditLog == false)
            {
                if (isAuditLogAdded == false)
                {
                    // No traces: returns before isAuditLog and the tooltip change.
                    if (serializableObject.dataTableTraceList.Rows.Count <= 0)
                        return;

                    DataView dataViewTemp = serializableObject.dataTableTraceList.DefaultView;

                    DataTable dataTableTemp = dataViewTemp.ToTable();
                    List<String> auditArchivedFolderNames = new List<string>();
                    chartAnnotation.ChartAnnotationsInfo.auditLogAnnotationList = new ArrayList();
                    for (int i = 0; i < dataTableTemp.Rows.Count; i++)
                    {
                        bool isFolderAvailable = false;
                        string tempPath = dataTableTemp.Rows[i][6].ToString();
                        string[] sourceSplitPath = tempPath.Split('\\');
                        string currentAlarmFolder = string.Empty;
                        // With flag 1 the folder is the path minus its last segment. Otherwise
                        // three segments are dropped and "Audit Log\" is appended, e.g.
                        // C:\Data\Dev\Sub\file.x becomes C:\Data\Audit Log\, one level higher than
                        // the alarm folder.
                        if (Convert.ToInt32(dataTableTemp.Rows[i][14]) == 1)
                        {
                            for (int folderCount = 0; folderCount < sourceSplitPath.Length - 1; folderCount++)
                            {
                                currentAlarmFolder = currentAlarmFolder + sourceSplitPath[folderCount] + "\\";
                            }
                        }
                        else
                        {
                            // A path with three or fewer segments leaves only "Audit Log\",
                            // resolved against the current directory.
                            for (int folderCount = 0; folderCount < sourceSplitPath.Length - 3; folderCount++)
                            {
                                currentAlarmFolder = currentAlarmFolder + sourceSplitPath[folderCount] + "\\";
                            }
                            currentAlarmFolder = currentAlarmFolder + "Audit Log\\";
                        }

                        if (Directory.Exists(currentAlarmFolder))
                        {
                            // Each distinct folder is scanned once. Unlike the alarm scan, file
                            // names are not compared across folders.
                            if (auditArchivedFolderNames.Count > 0)
                            {
                                for (int j = 0; j < auditArchivedFolderNames.Count; j++)
                                {
                                    if (auditArchivedFolderNames[j] == currentAlarmFolder)
                                    {
                                        isFolderAvailable = true;
                                        break;
                                    }
                                }
                            }

                            if (isFolderAvailable == false)
                            {
                                auditArchivedFolderNames.Add(currentAlarmFolder);
                                DirectoryInfo directoryFileInfo = new DirectoryInfo(currentAlarmFolder);
                                // Matches files whose extension begins with A, in the top folder
                                // only.
                                FileInfo[] auditFiles = directoryFileInfo.GetFiles("*.A*", SearchOption.TopDirectoryOnly);

                                if (auditFiles.Length > 0)
                                {
                                    AddAuditLogAnnotation(currentAlarmFolder);
                                    auditLogDataToolStripMenuItem.Checked = true;
                                    tsbAuditLog.Checked = true;
                                    isAuditLogAdded = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    ShowAuditLogAnnotation(true);
                    auditLogDataToolStripMenuItem.Checked = true;
                    tsbAuditLog.Checked = true;
                }
                
                // Reached after a scan even when no audit files were found.
                nlsString = LanguageStringManager.GetNlsString("hide_audit_log_annotation");
                tsbAuditLog.ToolTipText = nlsString;
                isAuditLog = true;
            }
            else
            {
                ShowAuditLogAnnotation(false);
                auditLogDataToolStripMenuItem.Checked = false;
                tsbAuditLog.Checked = false;

                nlsString = LanguageStringManager.GetNlsString("show_audit_log_annotation");
                tsbAuditLog.ToolTipText = nlsString;
                isAuditLog = false;
            }
        }

        /// <summary>
        /// Toggles markers. When none are defined, it offers to open the settings dialog on its
        /// second tab so markers can be created first.
        /// </summary>
        private void tsbShowMarkers_Click(object sender, EventArgs e)
        {
            if (chartSettingsUIInfo.markerList.Count == 0)
            {
                String message = LanguageStringManager.GetNlsString("no_markers_set_question");
                String caption = LanguageStringManager.GetNlsString("no_markers");
                if (DialogResult.Yes == MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    // Reuses the chartSettingsUI field rather than creating a dialog, so an
                    // instance must already exist; it is handed a copy of the trace list.
                    chartSettingsUI.traceList = serializableObject.dataTableTraceList.Copy();
                    chartSettingsUI.tabControl1.SelectedIndex = 1;
                    if (chartSettingsUI.ShowDialog() == DialogResult.OK)
                    {
                         // Marker results are copied back only on OK. Cancelling still continues
                         // to the toggle below, even with no markers defined.
                         chartSettingsUIInfo.markerList = chartSettingsUI.chartSettingsUIInfo.markerList;
                         chartSettingsUIInfo.chartMarkers = chartSettingsUI.chartMarkers;
                         chartSettingsUIInfo.duplicateMarkerList = chartSettingsUI.chartSettingsUIInfo.duplicateMarkerList;
                    }  
                }
                else
                {
                    // Answering No unchecks the button and leaves the marker state unchanged.
                    toolStripButtonShowMarkers.Checked = false;
                    return;
                }
            }

            String nlsString;
            if (isShowMarker == false)
            {
                // Markers are built once by AddMarkers; later shows call ShowMarkers on the
                // existing objects.
                if (isMarkerAdded == false)
                {
                    AddMarkers();
                    isMarkerAdded = true;
                }
                else
                {
                    ShowMarkers();
                }

                nlsString = LanguageStringManager.GetNlsString("hide_markers");
                toolStripButtonShowMarkers.ToolTipText = nlsString;
                isShowMarker = true;
            }
            else
            {
                HideMarkers();

                nlsString = LanguageStringManager.GetNlsString("show_markers");
                toolStripButtonShowMarkers.ToolTipText = nlsString;
                isShowMarker = false;
            }
        }

        /// <summary>
        /// The toolbar button opens the same settings dialog as OpenChartSettingsDialog.
        /// </summary>
        private void tsbChartSettings_Click(object sender, EventArgs e)
        {
            OpenChartSettingsDialog();
        }

        /// <summary>
        /// Opens a fresh settings dialog each time, bound by ref to chartSettingsUIInfo. On OK it
        /// copies the marker results back, removes the old marker objects, and reapplies chart,
        /// annotation and marker settings in that order.
        /// </summary>
        private void OpenChartSettingsDialog()
        {
            chartSettingsUI = new ChartSettingsUI(ref chartSettingsUIInfo);
            chartSettingsUI.traceList = serializableObject.dataTableTraceList.Copy();
            if (chartSettingsUI.ShowDialog() == DialogResult.OK)
            {
                //here the changes made in the chart settings will be changed and also in the chart properties.
                chartSettingsUIInfo.chartMarkers = chartSettingsUI.chartMarkers;
                chartSettingsUIInfo.markerList = chartSettingsUI.chartSettingsUIInfo.markerList;
                chartSettingsUIInfo.duplicateMarkerList = chartSettingsUI.chartSettingsUIInfo.duplicateMarkerList;

                GraphPane pane = lightGraph1.MasterPane.PaneList[0];

                // Marker objects occupy GraphObjList from markerStartIndex up to but not including
                // markerEndIndex. For example, start 4 and end 9 removes 5 objects; the indices
                // are then zeroed so this runs only once per marker set.
                if (markerEndIndex > 0 && pane.GraphObjList.Count > 0)
                {                   
                    pane.GraphObjList.RemoveRange(markerStartIndex, markerEndIndex - markerStartIndex);
                    markerStartIndex = 0;
                    markerEndIndex = 0;                    
                }
                ApplyChartSettings(ref pane);
                ApplyAnnotationSettings(ref pane);
                ApplyMarkerSettings(ref pane);
            }
            // Axis recalculation and repaint run even when the dialog was cancelled.
            lightGraph1.AxisChange();
            lightGraph1.Invalidate();
        }

        /// <summary>
        /// For each annotation kind already built, clears both flags and removes its ImageObj
        /// entries from the pane. It rebuilds only kinds whose menu item or toolbar button is
        /// checked. Clearing the flags first makes the annotation methods take their build branch
        /// again.
        /// </summary>
        private void ApplyAnnotationSettings(ref GraphPane pane)
        {
            if (isBatchLogAdded == true)
            {
                isBatchLogAdded = false;
                IsBatchLog = false;
                // Only entries whose exact type is ImageObj are removed; other objects in the list
                // stay on the pane.
                foreach (object obj in chartAnnotation.ChartAnnotationsInfo.batchLogAnnotationList)
                {
                    if (obj.GetType() == typeof(ImageObj))
                    {
                        ImageObj imageObj = (ImageObj)obj;
                        pane.GraphObjList.Remove(imageObj);
                    }
                }

                if (batchLogDataToolStripMenuItem.Checked || toolStripButtonShowBatchLog.Checked)
                {
                    // BatchLogAnnotation chooses between package data and the folder scan by
                    // itself.
                    BatchLogAnnotation();
                }
            }

            if (isAlarmLogAdded == true)
            {
                isAlarmLogAdded = false;
                IsAlarmLog = false;
                foreach (object obj in chartAnnotation.ChartAnnotationsInfo.alarmLogAnnotationList)
                {
                    if (obj.GetType() == typeof(ImageObj))
                    {
                        ImageObj imageObj = (ImageObj)obj;
                        pane.GraphObjList.Remove(imageObj);
                    }
                }

                if (alarmEventDataToolStripMenuItem.Checked || toolStripButtonShowAlarmLog.Checked)
                {
                    // With a package, the alarm annotations are rebuilt from alarmLogTable and
                    // shown directly; otherwise AlarmLogAnnotation rescans the folders.
                    if (hiDataChartFlags.isOpenPackage)
                    {
                        AddAlarmLogAnnotation(alarmLogTable, false);
                        isAlarmLogAdded = true;
                        ShowAlarmLog(true);
                        IsAlarmLog = true;
                    }
                    else
                    {
                        AlarmLogAnnotation();
                    }
                }
            }

            if (isAuditLogAdded == true)
            {
                isAuditLogAdded = false;
                isAuditLog = false;
                foreach (object obj in chartAnnotation.ChartAnnotationsInfo.auditLogAnnotationList)
                {
                    if (obj.GetType() == typeof(ImageObj))
                    {
                        ImageObj imageObj = (ImageObj)obj;
                        pane.GraphObjList.Remove(imageObj);
                    }
                }

                if (auditLogDataToolStripMenuItem.Checked || tsbAuditLog.Checked)
                {
                    // With a package, the audit annotations are rebuilt from auditLogTable;
                    // otherwise AuditLogAnnotation rescans the folders.
                    if (hiDataChartFlags.isOpenPackage)
                    {
                        AddAuditLogAnnotation(auditLogTable);
                        isAuditLogAdded = true;
                        ShowAuditLogAnnotation(true);
                        isAuditLog = true;
                    }
                    else
                    {
                        AuditLogAnnotation();
                    }
                }
            }

            // Totalizer annotations are torn down the same way and rebuilt through
            // TotalizerLogAnnotation when checked.
            if (isTotalizerLogAdded == true)
            {
                isTotalizerLogAdded = false;
                isTotalizerLog = false;
                foreach (object obj in chartAnnotation.ChartAnnotationsInfo.totalizerLogAnnotationList)
                {
                    if (obj.GetType() == typeof(ImageObj))
                    {
                        ImageObj imageObj = (ImageObj)obj;
                        pane.GraphObjList.Remove(imageObj);
                    }
                }

                if (totalizerLogDataToolStripMenuItem.Checked || toolStripButtonShowTotalizerLog.Checked)
                {
                    TotalizerLogAnnotation();
                }
            }

            // Runs whether or not any annotation was rebuilt.
            ShowApplicationChartSignature();
        }

        /// <summary>
        /// Settings store colours as ARGB integers. The pane and the plot area share the background
        /// colour, and both axes share the major and minor grid colours.
        /// </summary>
        private void ApplyChartSettings(ref GraphPane pane)
        {
            pane.Fill = new Fill(Color.FromArgb(chartSettingsUIInfo.chartSettings.ChartBackColor));
            pane.Chart.Fill = new Fill(Color.FromArgb(chartSettingsUIInfo.chartSettings.ChartBackColor));
            pane.XAxis.MajorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
            pane.XAxis.MinorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MinorGridColor);
            pane.YAxis.MajorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MajorGridColor);
            pane.YAxis.MinorGrid.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.MinorGridColor);

            // The trace template is loaded from the same settings object before the cursor colours
            // and divisions are applied.
            LoadTraceTemplate(chartSettingsUIInfo.chartSettings);

            // Cursor colours are applied only when both cursors exist; with one or none, the
            // cursor colour settings are ignored.
            if (chartCursors.Cursor1 != null && chartCursors.Cursor2 != null)
            {
                chartCursors.Cursor1.Line.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor1Color);
                chartCursors.Cursor2.Line.Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor2Color);

            }           

            // Divisions are recalculated last, after colours and the template are in place.
            SetChartDivisions(pane);            
        }

        #endregion Methods
    }
}
