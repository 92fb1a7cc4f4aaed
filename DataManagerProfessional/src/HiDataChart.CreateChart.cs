/*
 * Builds and fills the chart form from a list of trace rows, each describing one channel and the
 * data files behind it. CreateNewChart shows the chart-creation dialog, copies its trace table and
 * then calls ShowDataOnGraph. ShowDataOnGraph loads every trace on a worker thread
 * (LoadDataInarChartList, then LoadFileAsynchronously, GetData and a binary or CSV reader), waits
 * for the list of scroll timestamps, then positions the three-entry scroll window with
 * DoScrollBarSettings and draws it. The trace rows are read by fixed column index, so they rely on
 * the column order that CreateColumnsForDataTableTraceList sets up. The scroll state (scrollInfo,
 * its start and end indexes, actualScrollCount) and the shared csvAnlgParser field link these
 * steps.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlTypes;
using System.Collections;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using LightGraph;
using ZedGraph;


namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Sorts the FileList of one trace row into ascending record start order, then rewrites
        /// that row's FileName, FileLoaded, StartDate and EndDate columns to match. With zero or
        /// one file the row is left unchanged.
        /// </summary>
        private void SortFiles(int rowPosition)
        {
            // Column 16 is FileList in the layout from CreateColumnsForDataTableTraceList and
            // holds the ArrayList of file paths for this trace.
            int arCount = ((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16]).Count;
            if (arCount > 1) //Atleast two files
            {
                // Each pass of i leaves the file with the latest start among positions 0..i at
                // position i. For example, start dates [3, 1, 2] become [2, 1, 3] after i=2 and
                // [1, 2, 3] after i=1.
                for (int i = arCount - 1; i > 0; --i)
                {
                    for (int j = 0; j < i; ++j)
                    {

                        // Both headers are opened again for every comparison, because the paths at
                        // i and j change after a swap, and both are closed at the end of the pass.
                        // Sorting n files opens about n*(n-1) headers.
                        DataManagerProfessional.Classes.FileHeaderManager fheadermIndex = new DataManagerProfessional.Classes.FileHeaderManager(((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[i].ToString());
                        DataManagerProfessional.Classes.FileHeaderManager fheadermj = new DataManagerProfessional.Classes.FileHeaderManager(((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[j].ToString());

                        // Files are swapped only when one is strictly earlier, so files with the
                        // same start date keep their relative order.
                        if (fheadermIndex.RecordStartDate < fheadermj.RecordStartDate)
                        {
                            string temp = ((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[i].ToString();
                            ((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[i] = ((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[j].ToString();
                            ((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[j] = temp;
                        }

                        fheadermIndex.CloseFiles();
                        fheadermj.CloseFiles();
                    }
                }
                // After sorting, the last path is the newest file. It becomes the FileName column
                // (6), and its index becomes FileLoaded (15).
                serializableObject.dataTableTraceList.Rows[rowPosition][6] = ((ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16])[arCount - 1].ToString();
                serializableObject.dataTableTraceList.Rows[rowPosition][15] = arCount - 1;
                //After swapping the files again check                
                ArrayList arFilesPath = (ArrayList)serializableObject.dataTableTraceList.Rows[rowPosition][16];
                FileHeaderManager fheadermFirstFile = new FileHeaderManager(arFilesPath[0].ToString());

                // RecordStartDate is compared as a number above and turned into a DateTime through
                // the ticks constructor here. RecordEndDate is stored as it is.
                serializableObject.dataTableTraceList.Rows[rowPosition][19] = new DateTime(fheadermFirstFile.RecordStartDate);
                fheadermFirstFile.CloseFiles();

                fheadermFirstFile = new FileHeaderManager(arFilesPath[arFilesPath.Count - 1].ToString());
                serializableObject.dataTableTraceList.Rows[rowPosition][20] = fheadermFirstFile.RecordEndDate;
                fheadermFirstFile.CloseFiles();
            }
        }

        /// <summary>
        /// Returns a new table with the rows of SelectedfileDetails that match all five identifying
        /// values exactly. As a side effect, the RowFilter stays set on that table's DefaultView.
        /// </summary>
        private static DataTable GetRelatedFilesPath(string instrumentTag, string instrumentSerialNumber, string processGroup, string channelTag, DataTable SelectedfileDetails, string channelName)
        {
            DataTable dtRelatedFiles = new DataTable();
            DataView dView = SelectedfileDetails.DefaultView;
            // Each value is wrapped in single quotes, and any quote inside it is doubled so the
            // filter expression still parses. For example, A'B becomes 'A''B'.
            dView.RowFilter = "InstrumentTag='" + instrumentTag.Replace("'", "''") + "'" + " and " +
                              "InstrumentSerialNumber='" + instrumentSerialNumber.Replace("'", "''") + "'" + " and " +
                              "ProcessGroup='" + processGroup.Replace("'", "''") + "'" + " and " +
                              "ChannelTag='" + channelTag.Replace("'", "''") + "'" + " and " +
                              "ChannelName='" + channelName.Replace("'", "''") + "'";
            // ToTable copies the filtered rows into a separate table, so later changes to the
            // result do not touch SelectedfileDetails.
            dtRelatedFiles = dView.ToTable();
            return dtRelatedFiles;
        }

        /// <summary>
        /// Prepares the form for a batch chart. It fills the batch header fields from
        /// this.batchDetail and sets the trace time range to the batch start and end dates.
        /// </summary>
        private void CreateBatchChart()
        {
            GetSampleRateType(10000);

            // The columns are created only on a table that has none, so a table that already has
            // columns keeps its layout.
            if (serializableObject.dataTableTraceList.Columns.Count == 0)
            {
                CreateColumnsForDataTableTraceList();
            }

            toolStripButtonAddTrace.Enabled = false;

            DataManagerPro.BusinessLogic.DTO.BatchDetail batchDetail = this.batchDetail;
            textBoxBatchNo.Text = batchDetail.batchNumber;
            textBoxStart.Text = Utility.FormatDate(Convert.ToDateTime(batchDetail.startDate));
            textBoxStop.Text = Utility.FormatDate(Convert.ToDateTime(batchDetail.endDate));
            // The operator box is cleared here and then filled with operatorID a few lines below.
            textBoxOperator.Text = string.Empty;

            textBoxBatchID1.Text = batchDetail.batchID1;
            textBoxBatchID2.Text = batchDetail.batchID2;
            textBoxBatchID3.Text = batchDetail.batchID3;

            textBoxOperator.Text = batchDetail.operatorID;

            labelBatchId1.Text = batchDetail.batchID1field;
            labelBatchId2.Text = batchDetail.batchID2field;
            labelBatchId3.Text = batchDetail.batchID3field;

            panel1.Visible = true;
            // Docking the batch panel at the bottom takes space from the graph area. The graph is
            // then brought to the front.
            panel1.Dock = DockStyle.Bottom;

            lightGraph1.BringToFront();

            //5.23.2012 - because 8+128 will occupy the whole screen for 1400X900 resolution.
            radHorizScrollBar.Visible = false;

            // The trace range is kept as ZedGraph XL dates, which are doubles counting days, the
            // same unit the chart axes use.
            chartTraceInfo.traceStartDate = XDate.DateTimeToXLDate(Convert.ToDateTime(batchDetail.startDate));
            chartTraceInfo.traceEndDate = XDate.DateTimeToXLDate(Convert.ToDateTime(batchDetail.endDate));
            lightGraph1.MasterPane.PaneList[0].XAxis.Title.IsVisible = false;
        }

        /// <summary>This method opens the dialog where the user selects what the axis should look like and adds the chart.</summary>
        /// <returns>true if chart creation succeeded, false otherwise</returns>
        private bool CreateNewChart()
        {
            // The dialog receives the form's shared state objects by ref, so the settings, trace
            // info and serializable object it changes are the ones this form uses afterwards. The
            // delegates let the dialog call back into this form.
            createChart = new UI.CreateChart(ref hiDataChartFlags, ref chartSettingsUIInfo, ref chartDayLightRange, ref chartDetailsInfo, ref chartTraceInfo, ref serializableObject);
            createChart.DelegateFile = DeserializeBinary;
            createChart.InstantKeyDelegate = InstantKeyCheckForTemplates;  
            createChart.SubscribeBackgroundworkerDelegate = SubscribeBackgroundWorkerforCreateChart;
            createChart.UnsubscribeBackgroundworkerDelegate = UnSubscribeBackgroundWorkerforCreateChart;

            // Start and end are both set to the current time as a default before the dialog runs.
            // The dialog may then change them through the shared chartDetailsInfo.
            chartDetailsInfo.chartStartDate = XDate.DateTimeToXLDate(DateTime.Now);
            chartDetailsInfo.chartEndDate = XDate.DateTimeToXLDate(DateTime.Now);

            bool ret = false;
            // This flag is cleared before the dialog opens and set only on OK. DoScrollBarSettings
            // disables the scroll bar for a new or edited chart while it is false.
            isCreateChartOK = false;
            if (createChart.ShowDialog() == DialogResult.OK)
            {
                toolStripProgressBar.Visible = true;
                toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points");
                selectedDataSource = createChart.SelectedDataSource;

                // Two separate copies of the dialog's trace table are stored, so edits to one do
                // not show in the other or in the dialog's own table.
                serializableObject.dataTableTraceList = createChart.DataTableTraceList.Copy();
                chartTraceInfo.duplicateDataTableTraceList = createChart.DataTableTraceList.Copy();
                serializableObject.chartList = createChart.ChartList;
                chartDetailsInfo.selectedChartType = createChart.SelectedChartType;
                isCreateChartOK = true;

                
                // The form is enabled again only on the normal path further down. The isClosing
                // path returns before that line.
                this.Enabled = false; // Prevent user interaction until threads are completed.
                // With no trace rows, all panes are replaced by one empty chart, so PaneList[0]
                // below still exists.
                if (serializableObject.dataTableTraceList.Rows.Count == 0) // If no traces are there to show, in a chart...
                {
                    lightGraph1.MasterPane.PaneList.Clear();
                    AddEmptyChart();
                    lightGraph1.AxisChange();
                    lightGraph1.Invalidate();
                }
                else
                {
                    ShowDataOnGraph();

                    // ShowDataOnGraph pumps messages while it waits, so the form can start closing
                    // in the middle of it. In that case the dialog, graph and scroll bar are
                    // released, and false is returned.
                    if (isClosing)
                    {
                        this.BeginInvoke(new System.Windows.Forms.MethodInvoker(createChart.Close));
                        createChart.Dispose();
                        lightGraph1.MasterPane = null;
                        lightGraph1.Dispose();
                        radHorizScrollBar.Dispose();
                        return false;
                    }

                    if (hiDataChartFlags.isShowingSavedChart)
                    {
                        RestoreTabControlDataAfterEditChart();
                        showYAxisTitleToolStripMenuItem.Checked = serializableObject.isShowYAxisTitles;
                    }
                }

                // Every path that reaches this line has left at least one pane, either from
                // AddEmptyChart or from the graph built by ShowDataOnGraph.
                GraphPane pH = lightGraph1.MasterPane.PaneList[0]; //We can use this to show the heading in case it is a saved chart.
                ApplyMarkerSettings(ref pH);

                // The trace range is widened to the full min and max found for the chart. It is
                // not limited to the currently visible window.
                chartTraceInfo.traceStartDate = chartDetailsInfo.chartMin;
                chartTraceInfo.traceEndDate = chartDetailsInfo.chartMax;
                this.Text = LanguageStringManager.GetNlsString("chart") + " - " + pH.Title.Text;

                // The scroll bar range and the stored scroll points are set here only if the
                // dialog's background worker has already finished. While it is still busy, these
                // steps are skipped.
                if (createChart.backgroundWorker1.IsBusy == false)
                {
                    //Calculate max min only if the multithreaded function is not running.
                    
                        CalculateScrollbarMinMax(); // Scrollbar LargeChange is set here based on the trace with the min interval rate and the max time seen.

                    DoScrollBarSettings();
                    toolStripStatusLabelStatusMessage.Text = LanguageStringManager.GetNlsString("loading_data_points_complete");
                    toolStripProgressBar.Visible = false;
                    StoringScrollPointsInMemory(0, createChart.ScrollInfoPoints);
                }

                ret = true;
                this.Enabled = true;
            }
            else
            {
                // A cancelled dialog is not kept. The method returns false, and none of the form
                // state copied on OK is touched.
                createChart = null;
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Other code reads these columns by position. For example, 5 is ChannelTag, 6 FileName, 15
        /// FileLoaded, 16 FileList, 18 FilterType, 19 StartDate and 20 EndDate. Adding or
        /// reordering a column moves those indexes.
        /// </summary>
        private void CreateColumnsForDataTableTraceList()
        {
            serializableObject.dataTableTraceList.Columns.Add("ChartName");
            serializableObject.dataTableTraceList.Columns.Add("TraceID");
            serializableObject.dataTableTraceList.Columns.Add("InstrumentTag");
            serializableObject.dataTableTraceList.Columns.Add("SerialNumber");
            serializableObject.dataTableTraceList.Columns.Add("PG");
            serializableObject.dataTableTraceList.Columns.Add("ChannelTag");
            serializableObject.dataTableTraceList.Columns.Add("FileName");
            serializableObject.dataTableTraceList.Columns.Add("Range");
            serializableObject.dataTableTraceList.Columns.Add("Units");
            serializableObject.dataTableTraceList.Columns.Add("Color");
            serializableObject.dataTableTraceList.Columns.Add("Width");
            serializableObject.dataTableTraceList.Columns.Add("ColorValue");

            //Analog
            serializableObject.dataTableTraceList.Columns.Add("RangeLow");
            serializableObject.dataTableTraceList.Columns.Add("RangeHigh");
            serializableObject.dataTableTraceList.Columns.Add("Location");
            serializableObject.dataTableTraceList.Columns.Add("FileLoaded");

            //Imp. as we are having now file list and need to store multiple values for one cell
            serializableObject.dataTableTraceList.Columns.Add("FileList", typeof(System.Collections.ArrayList));

            serializableObject.dataTableTraceList.Columns.Add("IsFileTypeChanged");
            serializableObject.dataTableTraceList.Columns.Add("FilterType");

            serializableObject.dataTableTraceList.Columns.Add("StartDate", typeof(System.DateTime));
            serializableObject.dataTableTraceList.Columns.Add("EndDate", typeof(System.DateTime));

            //Dealing with the actual original rangelow and rangehigh
            //. base range was being expanded in some cases and leading to 2-9 issue. Hence we need to save and keep it consistent.
            serializableObject.dataTableTraceList.Columns.Add("OriginalRangeLow");
            serializableObject.dataTableTraceList.Columns.Add("OriginalRangeHigh");
            serializableObject.dataTableTraceList.Columns.Add("ChannelType", typeof(DataManagerPro.BusinessLogic.DTO.ChannelType));
        }

        /// <summary>
        /// Turns all chart toolbar buttons and menu items on or off together, with two exceptions
        /// described below.
        /// </summary>
        private void EnableChartOperationButtons(bool isEnable) 
        {
            // Only the save button is checked for null before use. The other controls are expected
            // to exist.
            if (toolStripButtonSaveChart != null)
                toolStripButtonSaveChart.Enabled = isEnable;
            toolStripButtonSaveChartAsPackage.Enabled = isEnable;
            toolStripButtonSaveChartAsImage.Enabled = isEnable;
            chartToolStripMenuItem2.Enabled = isEnable;
            channelDataToolStripMenuItem1.Enabled = isEnable;
            toolStripButtonCopyChart.Enabled = isEnable;
            toolStripButtonShowCursor.Enabled = isEnable;
            toolStripButtonShowDualCursor.Enabled = isEnable;
            toolStripButtonShowDualCursorStatistics.Enabled = isEnable;
            toolStripButtonShowMarkers.Enabled = isEnable;
            toolStripButtonScaleSelect.Enabled = isEnable;
            toolStripButtonPrintPreview.Enabled = isEnable;
            toolStripButtonPrintChart.Enabled = isEnable;
            // When isNeedZoomOut is set, for example by ShowDataOnGraph finding no points in the
            // current range, the zoom-in buttons stay off even when everything else is enabled.
            if (isNeedZoomOut)
            {
                toolStripButtonZoomX.Enabled = false;
                toolStripButtonZoomY.Enabled = false;
                toolStripButtonZoomXY.Enabled = false;
            }
            else
            {
                toolStripButtonZoomX.Enabled = isEnable;
                toolStripButtonZoomY.Enabled = isEnable;
                toolStripButtonZoomXY.Enabled = isEnable;
            }
            toolStripButtonZoomOutInStages.Enabled = isEnable;
            toolStripButtonZoomOutAll.Enabled = isEnable;
            toolStripButtonPan.Enabled = isEnable;
            toolStripButtonChartSignature.Enabled = isEnable;
            toolStripButtonArrow.Enabled = isEnable;
            tsbAuditLog.Enabled = isEnable;
            toolStripButtonShowAlarmLog.Enabled = isEnable;
            toolStripButtonShowTotalizerLog.Enabled = isEnable;
            toolStripButtonShowBatchLog.Enabled = isEnable;
            toolStripButtonAuditLog.Enabled = isEnable;
            toolStripButtonAlarmLog.Enabled = isEnable;
            toolStripButtonTotalizerLog.Enabled = isEnable;
            toolStripButtonF0TotalizerLog.Enabled = isEnable;
            toolStripButtonChannelData.Enabled = isEnable;
            // The batch info controls change only for charts opened from a batch. Otherwise they
            // keep whatever state they already had.
            if (hiDataChartFlags.isFromBatch)
            {
                batchInfoToolStripMenuItem.Enabled = isEnable;
                toolStripButtonBatchInfo.Enabled = isEnable;
            }
            toolStripButtonValueIndicator.Enabled = isEnable;
            toolStripButtonChartSettings.Enabled = isEnable;
            toolStripButtonExport.Enabled = isEnable;

            testToolStripMenuItem.Enabled = isEnable; //Msr/File menu.
            saveChartAsDataFileToolStripMenuItem.Enabled = isEnable;
            saveChartAsImageFileToolStripMenuItem.Enabled = isEnable;
            printToolStripMenuItem1.Enabled = isEnable;

            goToToolStripMenuItem.Enabled = isEnable;
            showPointValuesToolStripMenuItem.Enabled = isEnable;
            tabularDataPaneToolStripMenuItem1.Enabled = isEnable;
            singleCursorToolStripMenuItem1.Enabled = isEnable;
            dualCursorToolStripMenuItem1.Enabled = isEnable;
            undoAllZoomPanToolStripMenuItem.Enabled = isEnable;
            showLegendsToolStripMenuItem.Enabled = isEnable;
            showYAxisTitleToolStripMenuItem.Enabled = isEnable;
            chartSettingsToolStripMenuItem.Enabled = isEnable;
            toolStripMenuItemGoToRange.Enabled = isEnable;
            goToRangeToolStripMenuItem.Enabled = isEnable; //Chart/File menu
            saveChartToolStripMenuItem.Enabled = isEnable;
            toolStripMenuItemSaveChartAsImage.Enabled = isEnable;
            pageSetupToolStripMenuItem.Enabled = isEnable;
            printPreviewToolStripMenuItem.Enabled = isEnable;
            printToolStripMenuItem.Enabled = isEnable;
            exportToExcelToolStripMenuItem.Enabled = isEnable;
            copyToolStripMenuItem.Enabled = isEnable;
            goToToolStripMenuItem1.Enabled = isEnable; //View menu
            showCursorValueToolStripMenuItem.Enabled = isEnable;
            toolStripMenuItemChartAnnotations.Enabled = isEnable;
            tabularDataPaneToolStripMenuItem.Enabled = isEnable;
            chartSettingsToolStripMenuItem1.Enabled = isEnable;
        }



        /// <summary>
        /// Loads the data for all traces, waits until enough scroll timestamps exist, chooses the
        /// visible three-entry window, and draws it. A new or edited chart may first have its data
        /// moved to the selected start date.
        /// </summary>
        void ShowDataOnGraph()
        {
            if (serializableObject.dataTableTraceList.Rows.Count <= 0)
                return;

                // The loader runs on its own thread while the UI thread keeps calling DoEvents, so
                // the window keeps repainting. The min/max calculation is started only after the
                // loader has stopped, because it needs the loaded data.
                System.Threading.Thread srt = new System.Threading.Thread(new System.Threading.ThreadStart(this.LoadDataInarChartList));
                srt.Start();
                while (srt.ThreadState != System.Threading.ThreadState.Stopped)
                    Application.DoEvents();
                srt = new System.Threading.Thread(new System.Threading.ThreadStart(this.CalculateMinMaxDateForMaximumBlockRange));
                srt.Start();
                while (srt.ThreadState != System.Threading.ThreadState.Stopped)
                    Application.DoEvents();
            // For a new or edited chart, the scroll timestamps come from the dialog's background
            // worker. Otherwise this form's own worker produces them.
            if (isCreateChart || hiDataChartFlags.isEditChart)
            {
                DateTime val = createChart.SelectedChartStartDate;
                // If the selected start falls inside a daylight-saving window (bounds with
                // milliseconds removed), it is moved back one hour before the search. For example,
                // 02:30 inside a window becomes 01:30.
                for (int count = 0; count < createChart.DLSavingStartTimeArray.Count; count++) 
                {
                    DateTime dlsstart = (DateTime)createChart.DLSavingStartTimeArray[count];
                    dlsstart = dlsstart.AddMilliseconds(-dlsstart.Millisecond);
                    DateTime dlsend = (DateTime)createChart.DLSavingEndTimeArray[count];
                    dlsend = dlsend.AddMilliseconds(-dlsend.Millisecond);
                    if ((val.Ticks >= dlsstart.Ticks) && (val.Ticks <= dlsend.Ticks))
                    {
                        val = val.AddHours(-(1));
                        break;
                    }
                }
                // The loop polls the dialog's list every 250 ms while its worker runs. It stops as
                // soon as the wanted start time appears, or when the worker finishes.
                scrollInfo = createChart.ScrollInfo;
                while (createChart.backgroundWorker1.IsBusy)
                {
                    System.Threading.Thread.Sleep(250);
                    Application.DoEvents();
                    if (scrollInfo.Contains(val))
                        break;
                    scrollInfo = createChart.ScrollInfo;
                }
                // The window is set to the last three entries as a first guess.
                // DoScrollBarSettings below sorts the list and recomputes these indexes.
                scrollInfoEndIndex = scrollInfo.Count - 1;
                scrollInfoStartIndex = scrollInfoEndIndex - 2;

                if (scrollInfoStartIndex < 0)
                {
                    scrollInfoStartIndex = 0;
                }
                
                scrollInfo.Sort();
                DoScrollBarSettings();
            }
            else
            {
                    // The own worker is started, and the first loop waits until more than three
                    // timestamps exist or the thread reports it has finished.
                    backgroundWorker1.RunWorkerAsync();
                    while (backgroundWorker1.IsBusy)
                    {
                        System.Threading.Thread.Sleep(250);
                        if (scrollInfo.Count > 3 || isThreadFinished)
                        {
                            scrollInfo.Sort();
                            break;
                        }
                    }
                    // This second loop waits for the worker to finish completely. Neither loop
                    // calls DoEvents, so the UI thread does not process messages while they run.
                    while (!isThreadFinished)
                    {
                        System.Threading.Thread.Sleep(250);
                    }
                DoScrollBarSettings();
            }
            GetAllFilesLowestSampleRateType();

            bool isModified = false;
            //isModified can be true only when the chart is created newly or its settings are changed
            if (isCreateChart || hiDataChartFlags.isEditChart)
            {
                // A data change is looked for only when the chart was just created or edited. A
                // chart opened from a save is drawn as it is.
                isModified = DataModified();
            }
            //Do the following things if the data is not modified (when inserting, creating new or just opening saved chart and dates are still the same)
            //or if the chart is a saved one (SO..we need to draw it simply)
            if (!isModified || (hiDataChartFlags.isShowingSavedChart))
            {
                // rangeStart and rangeEnd are the first and last timestamps of the window that
                // DoScrollBarSettings chose.
                DateTime rangeStart = scrollInfo[scrollInfoStartIndex];
                DateTime rangeEnd = scrollInfo[scrollInfoEndIndex];
                // If both ends are the same timestamp, there is no span to draw. The user sees a
                // missing data points message and nothing is drawn.
                if (rangeStart != rangeEnd)
                {
                    // For an opened package, the data is not cut to the date range or rendered
                    // again. It is only drawn.
                    if (!hiDataChartFlags.isOpenPackage)
                    {
                        ModifyDataForSelectedDateRange(rangeStart, rangeEnd);
                        RenderGraph();
                        if (isClosing)
                            return;
                    }

                    // Existing graph objects are removed before DrawChart, and the value indicator
                    // flag is reset so the indicator is added again.
                    lightGraph1.MasterPane.GraphObjList.Clear();
                    isValueIndicatorAdded = false;
                    DrawChart();
                    if (isClosing)
                        return;
                }
                else
                {
                    Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("missing_data_points"), LanguageStringManager.GetNlsString("datamanagerpro"));
                    return;
                }
            }

            GraphPane gp = lightGraph1.MasterPane.PaneList[0];
            // If no point is found in the visible range, isNeedZoomOut is set.
            // EnableChartOperationButtons then keeps the zoom-in buttons disabled.
            bool zeroPointsExist = FindMaxPointPairInRange(gp);
            if (!zeroPointsExist) 
            {
                isNeedZoomOut = true;
            }
            CalculateApproxMissingPoints();
        }
        /// <summary>
        /// Sorts the scroll timestamps, picks a three-entry window that ends actualScrollCount
        /// entries before the newest one, and syncs the chart dates and the scroll bar to that
        /// window.
        /// </summary>
        private void DoScrollBarSettings()
        {
            scrollInfo.Sort();

            // For example, with 10 timestamps and actualScrollCount 3, the end index is 6 and the
            // start index is 4.
            scrollInfoEndIndex = (scrollInfo.Count - 1) - actualScrollCount;
            scrollInfoStartIndex = scrollInfoEndIndex - 2;

            // If the list is too short, the window is pinned to the start. With 2 timestamps,
            // start becomes 0 and end becomes 2, and the next check lowers end to 1.
            if (scrollInfoStartIndex < 0)
            {
                scrollInfoStartIndex = 0;
                scrollInfoEndIndex = scrollInfoStartIndex + 2;
            }
            if (scrollInfoEndIndex > (scrollInfo.Count - 1))
                scrollInfoEndIndex = (scrollInfo.Count - 1);

            // The chart's visible range is taken directly from the two chosen timestamps and
            // converted to XL dates.
            chartDetailsInfo.chartStartDate = XDate.DateTimeToXLDate(scrollInfo[scrollInfoStartIndex]);
            chartDetailsInfo.chartEndDate = XDate.DateTimeToXLDate(scrollInfo[scrollInfoEndIndex]);

            radHorizScrollBar.Maximum = scrollBarMax;
            radHorizScrollBar.Minimum = 1;
            radHorizScrollBar.LargeChange = 1; // Changinf this LargeChange value is irrelevant as I am not using this control's values in code but the SmallChange value is used. Infact i do not change it anywhere...
            // The thumb is moved to Maximum minus actualScrollCount only when that value is at
            // least Minimum, and only when the view is not zoomed on X. When zoomed, Value is kept
            // as it is.
            if ((radHorizScrollBar.Maximum - actualScrollCount >= (radHorizScrollBar.Minimum)) &&
                (radHorizScrollBar.Maximum - actualScrollCount) <= radHorizScrollBar.Maximum)
            {
                if (xZoomLevel == 0)
                    radHorizScrollBar.Value = radHorizScrollBar.Maximum - actualScrollCount;
                else
                    radHorizScrollBar.Value = radHorizScrollBar.Value;
            }

            radHorizScrollBar.RootElement.NotifyParentOnMouseInput = true;

            // radUnit is the pixel width of one scroll step. The track width is the bar width
            // minus two heights for the arrow buttons, and integer division truncates the result.
            // For example, (600 - 2*20) / (19 + 1) = 28. The value is kept at least 1.
            this.radUnit = (radHorizScrollBar.Width - (radHorizScrollBar.Height * 2)) / (radHorizScrollBar.Maximum + 1);
            if (radUnit <= 0)
                radUnit = 1;
            radHorizScrollBar.Enabled = true;
            // For a new or edited chart, the bar stays disabled unless the dialog ended with OK.
            if (isCreateChart || hiDataChartFlags.isEditChart)
                if (isCreateChartOK == false)
                    radHorizScrollBar.Enabled = false;

            //Letter L disabled in scroll bar
            DateTime p0 = scrollInfo[0];
            // When the window starts at the earliest timestamp (ignoring milliseconds) and the
            // thumb is above Minimum, Minimum is raised to scrollCount.
            p0 = p0.AddMilliseconds(-p0.Millisecond);
            DateTime scrollBar = XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate);
            scrollBar = scrollBar.AddMilliseconds(-scrollBar.Millisecond);
            if(p0 == scrollBar)
            {
                if (radHorizScrollBar.Minimum < radHorizScrollBar.Value)
                {
                    radHorizScrollBar.Minimum = scrollCount;
                }
            }
        }

        /// <summary>
        /// Compares the start date chosen in the dialog with the start of the current scroll
        /// window, adjusted for daylight saving. If they differ, it shows data from the chosen date
        /// through ShowModifiedData and returns true.
        /// </summary>
        private bool DataModified()
        { 
            bool fl = false;
            DateTime chartStartTime = createChart.SelectedChartStartDate;
            DateTime startTime = scrollInfo[scrollInfoStartIndex];
            //Fixed time from CDR for charts with DL Saving....
            Utility.CalculateDayLightSavingRegions(ref serializableObject);

            // The start is first moved back one hour, and its milliseconds are kept aside so the
            // daylight-saving window check works on whole seconds.
            chartStartTime = chartStartTime.AddHours(-1);
            //Handles the clock fallback time.
            double millisec = Convert.ToDouble(chartStartTime.Millisecond);
            chartStartTime = chartStartTime.AddMilliseconds(-chartStartTime.Millisecond);
            bool isSameHour = false;
            // The hour-earlier time is checked against daylight-saving windows recalculated into
            // serializableObject. The windows checked in ShowDataOnGraph come from the dialog
            // instead.
            for (int count = 0; count < serializableObject.DLSavingStartTimeArray.Count; count++)
            {
                DateTime dlsstart = (DateTime)serializableObject.DLSavingStartTimeArray[count];
                dlsstart = dlsstart.AddMilliseconds(-dlsstart.Millisecond);
                DateTime dlsend = (DateTime)serializableObject.DLSavingEndTimeArray[count];
                dlsend = dlsend.AddMilliseconds(-dlsend.Millisecond);
                if ((chartStartTime.Ticks >= dlsstart.Ticks) && (chartStartTime.Ticks <= dlsend.Ticks))
                {
                    isSameHour = true;
                    break;
                }
            }
            // Outside every window, the hour is added back. For example, 10:30 goes to 09:30 and
            // returns to 10:30 unless 09:30 lies inside a daylight-saving window.
            if (!isSameHour)
            {
                chartStartTime = chartStartTime.AddHours(1);
            }
            // The saved milliseconds are added back and then removed again, so the times are
            // compared at whole-second precision.
            chartStartTime = chartStartTime.AddMilliseconds(millisec);
            chartStartTime = chartStartTime.AddMilliseconds(-chartStartTime.Millisecond);
            startTime = startTime.AddMilliseconds(-startTime.Millisecond);
            //if same, no more data modification if not same modify to take the same..
            if (chartStartTime != startTime)
            {
                // The date passed on is the one from the dialog, not the adjusted time used for
                // the comparison.
                ShowModifiedData(createChart.SelectedChartStartDate);
                fl = true;
            }
            return fl;
        }
        /// <summary>
        /// Runs on the worker thread started by ShowDataOnGraph. It checks the files of each trace
        /// and appends one loaded point list per trace that can be read to
        /// chartTraceInfo.arChartList.
        /// </summary>
        private void LoadDataInarChartList()
        {
            //Added to set the culture for the worked thread as the worker thread doesnt have the current culture info.
            //Otherwise we need to set the culture before showing the trigger dialog in any other thread.
            if (GlobalData.globalCultureInfo != null)
                System.Threading.Thread.CurrentThread.CurrentUICulture = GlobalData.globalCultureInfo;
            // Rows are processed in table order. A row whose file type is neither binary nor CSV,
            // or a CSV file with no matching tag, adds no entry, so list positions then no longer
            // match row positions.
            for (int traceCount = 0; traceCount < serializableObject.dataTableTraceList.Rows.Count; ++traceCount)
            {
                string filePath = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString();
                FileHeaderManager fheader = new FileHeaderManager(filePath);

                ArrayList filePathList = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
                //bug fix 4979-8914. Origin import with checksum false.
                foreach (string filePathListItem in filePathList)
                {
                    // Once the checksum flag turns false, it stays false, and the remaining files
                    // are not checked again.
                    if (filePathList.Count > 0 && hiDataChartFlags.isCheckSumValid)
                    {
                        FileHeaderManager fileHeaderMgr = new FileHeaderManager(filePathListItem);
                        
                        // The header checks apply only when the trace's main file (column 6) uses
                        // that log schema. The schema of each listed file is not examined.
                        if (fheader.InstrumentFileSchema == DataManagerPro.BusinessLogic.ENUMS.FileSchema.PRIDERIX200LogFileSchema)
                        {
                            if (!fileHeaderMgr.IsValidHeader || !DataManagerPro.BusinessLogic.Classes.Utility.IsValidRecords(fileHeaderMgr.RecordCount,filePathListItem))
                                hiDataChartFlags.isCheckSumValid = false;
                        }
                        fileHeaderMgr.CloseFiles();
                    }
                }


                // The header is closed before loading so that the reader can open the same file
                // again.
                if (fheader.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryChannelDataFile || fheader.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryBatchDataFile) // Bug No. 6533.
                {
                    fheader.CloseFiles(); // 1/16/2012 - Release the handle which has been opened in FileHeaderManager.cs for "AnalysisArchiveManager."
                    LoadFileAsynchronously(traceCount);
                }
                else if (fheader.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile || fheader.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvBatchDataFile) // Bug No. 6533.
                {
                    // The parser is kept in a shared field because GetDataCSVAnalogFiles, reached
                    // through LoadFileAsynchronously, reads from it. It has to be set up and have
                    // its channel selected before that call.
                    csvAnlgParser = new CsvAnalogFileParser();
                    csvAnlgParser.ReadFileHeader(filePath);
                    int index;
                    for (index = 0; index < csvAnlgParser.FileHeader.ChannelHeaderData.Length; index++)
                    {
                        // Column 5 is ChannelTag. Only the first channel in the CSV header with
                        // that tag is marked as selected and loaded.
                        if (csvAnlgParser.FileHeader.ChannelHeaderData[index].Tag == serializableObject.dataTableTraceList.Rows[traceCount][5].ToString() && serializableObject.dataTableTraceList.Rows[traceCount][6].ToString() == filePath)
                        {
                            csvAnlgParser.FileHeader.ChannelHeaderData[index].ChannelSelected = true;
                            csvAnlgParser.ChannelStatus[csvAnlgParser.FileHeader.ChannelHeaderData[index].Tag] = "TRUE";
                            fheader.CloseFiles();// 1/16/2012 - Release the handle which has been opened in FileHeaderManager.cs for "AnalysisArchiveManager."
                            LoadFileAsynchronously(traceCount);
                            break;
                        }
                    }
                    // This close also runs when a matching channel was found and the header was
                    // already closed inside the loop.
                    fheader.CloseFiles();// 1/16/2012 - Release the handle which has been opened in FileHeaderManager.cs for "AnalysisArchiveManager."
                }
            }
        }

        /// <summary>
        /// Despite its name, this runs on the calling thread. It creates the result list the first
        /// time it is needed and appends one entry per call.
        /// </summary>
        private void LoadFileAsynchronously(int traceCount)
        {
            //This will be for providing the information related to the file, its header, records etc and also the trace information like its indexing for a particular trace.
            if (this.chartTraceInfo.arChartList == null)
                this.chartTraceInfo.arChartList = new System.Collections.ArrayList();

            this.chartTraceInfo.arChartList.Add(GetData(traceCount));
        }

        /// <summary>
        /// Return pointpair array list to the chart so it could use to plot the Y against X.
        /// </summary>
        /// <param name="traceCount"></param>
        /// <returns></returns>
        public PointPairListWithHeader GetData(int traceCount)
        {
            // An empty result is returned when the file does not exist or its type is not handled
            // here.
            PointPairListWithHeader pointPairListWithHeader = new PointPairListWithHeader();

            //Getting the filename from datatable.
            string fileName = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString(); //
            if (File.Exists(fileName) == true)
            {
                DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes fileType = FileTypeChecker.CheckFileType(fileName);
                DataManagerPro.BusinessLogic.DTO.DataFileHeader dataFileHeader = new DataManagerPro.BusinessLogic.DTO.DataFileHeader();
                if (fileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryChannelDataFile || fileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryBatchDataFile) // Bug No. 6533.
                {
                    // The whole binary file is read into memory, and its first byte decides
                    // whether the analog or the digital reader is used. Any other value leaves the
                    // result empty.
                    byte[] fData = File.ReadAllBytes(fileName);
                    DataManagerPro.BusinessLogic.DTO.ChannelType channelType = GetChannelType(fData[0]);

                    if (channelType == DataManagerPro.BusinessLogic.DTO.ChannelType.Analog)
                        GetDataBinaryAnalogFiles(ref pointPairListWithHeader,ref dataFileHeader, traceCount, fData);
                    else if (channelType == DataManagerPro.BusinessLogic.DTO.ChannelType.Digital)
                        GetDataBinaryDigitalFiles(ref pointPairListWithHeader, ref dataFileHeader, traceCount, fData);
                }
                else if (fileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile) // Bug No. 6533.
                {
                    // Only CsvChannelDataFile is read here. A file that CheckFileType reports as
                    // CsvBatchDataFile returns the empty result.
                    GetDataCSVAnalogFiles(ref pointPairListWithHeader, ref dataFileHeader, traceCount);
                }
            }

            return pointPairListWithHeader;
        }

        
        //This is to read 2x blocks for every pass and move to the next file if the file boundary has reached.
        //This will call for every trace so its important to follow a pattern of filling the blocks, if it cannot read two blocks a pass. This will avoid unnecssary overlapping.
        private void GetDataCSVAnalogFiles(ref PointPairListWithHeader pointPairListWithHeader, ref DataManagerPro.BusinessLogic.DTO.DataFileHeader dataFileHeader, int traceCount)
        {
            // Gets the CSV points for one trace from the shared parser, then keeps pulling data
            // until the first point list reaches the record limit or no further file is available.
            string fileName = serializableObject.dataTableTraceList.Rows[traceCount][6].ToString();                    
            string tag = serializableObject.dataTableTraceList.Rows[traceCount][5].ToString(); 
            // NextFileStartTime is cleared before parsing begins.
            csvAnlgParser.NextFileStartTime = DateTime.MinValue;  //Reset the variable so that it wont rely on the NextStartTime variable anymore. as we have begun the parsing
            pointPairListWithHeader.pointPairList = csvAnlgParser.ParseFiletoPointPairArray(fileName,out dataFileHeader, tag);

            pointPairListWithHeader.dataFileHeader = dataFileHeader;
            pointPairListWithHeader.pointPairFileParser = csvAnlgParser;
            // ReadRecords and RecordCounts both take the parser's record count. ReadRecordsStart
            // takes the parser's ReadRecords value, which decides the branch in the loop below.
            pointPairListWithHeader.ReadRecords = csvAnlgParser.RecordCounts;
            pointPairListWithHeader.RecordCounts = csvAnlgParser.RecordCounts;
            pointPairListWithHeader.ReadRecordsStart = csvAnlgParser.ReadRecords;
            pointPairListWithHeader.IsRecordStartFromSameFile = true;
            // This should only contain the blocks read forom the parser. Not the actual records.
            // This will be used for following the blocks width concept...
            actualBlocksRead = pointPairListWithHeader.ReadRecords;

            ArrayList filePathList = (ArrayList)serializableObject.dataTableTraceList.Rows[traceCount][16];
            // FileLoadedStartIndex points to the last path in FileList. For three files it is 2.
            pointPairListWithHeader.FileLoadedStartIndex = filePathList.Count - 1; //Using this as the starting index of the files. though this is the last file loaded as for now. even though all files are loaded fully, 
                                                                                    //its better to set the fileload start index as the last file in the file path list.

            //if we are reading digital signals and filtertype is "HighLow" we need to read more points as it will be having mulitple spikes in one second.
            DataManagerPro.BusinessLogic.DTO.FilterType filterType = (DataManagerPro.BusinessLogic.DTO.FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[traceCount][18]);

            // For MaxMin filtering, the limit is doubled. For example, a limit of 1000 becomes
            // 2000.
            int maximumRecordsRead = chartDetailsInfo.MaximumRecordsRead;
            if (filterType == DataManagerPro.BusinessLogic.DTO.FilterType.MaxMin)
                maximumRecordsRead = chartDetailsInfo.MaximumRecordsRead * 2;

            // While ReadRecordsStart is above 16, more blocks are read from the current data.
            // Otherwise the next file is tried, and the loop stops when that call returns true.
            while (pointPairListWithHeader.pointPairList[0].Count < maximumRecordsRead)
            {
                if (pointPairListWithHeader.ReadRecordsStart > 16)  //Follow a two block pattern.
                {
                    LoadBlocksTobeReadEx(ref pointPairListWithHeader,  traceCount, maximumRecordsRead);
                }
                else if (LoadDataFromNextFileEx(ref pointPairListWithHeader, traceCount, maximumRecordsRead))
                    break;
            }

            // Sort the points as it might be in order as the file timestamp might be manipulated by the user later, where the order could be jumbled, Make sure the points are read in the file timestamp percetive, not the timestamp seen in the point.
            pointPairListWithHeader.pointPairList[0].Sort(); //Sorted based on the timestamp. as we need to find the start date/time value.

            // Sort orders the first list by its X values, which are the timestamps. The parser is
            // stored again after all the extra reads.
            pointPairListWithHeader.pointPairFileParser = csvAnlgParser;
        }

    }
}
