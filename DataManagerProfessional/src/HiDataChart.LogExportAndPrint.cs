/*
 * Records chart zoom state, prints and exports the alarm, audit and totalizer logs, and moves the
 * chart cursor to a time picked in the channel data grid. After a zoom, StoreZoomState appends one
 * entry for the new zoom level to each list in objXZoomDetails. Along the way it calls
 * GetNPointsRange, which also resets chartDetailsInfo.MaximumRecordsRead and each parser's block
 * count, and then trims the trace lists and plotted curves to the new window. The print handlers
 * and TotalizerLogExport pass a log DataSet through ParseLogDataFromDataSet, which merges its
 * tables into one date-sorted table named LogData. The print handlers then rename its columns with
 * localized headers and hand it to dataGrid1 for printing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using ValueIndicator;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro_Utility;
using LightGraph;
using ZedGraph;
using LogFileParser;
using LogManager;
using Telerik.WinControls.UI;

using DataManagerProfessional.UI;


namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {

        #region Event Handlers

        /// <summary>
        /// This function is called after zooming to save the information in objXZoomDetails.
        /// This is executed before redraw.
        /// </summary>
        /// <param name="sender"></param>
        private void StoreZoomState(ZedGraphControl sender)
        {
            // The zoom window is read from lightGraph1's first pane; the Y limits further down are
            // read from the sender's pane instead.
            GraphPane pane = lightGraph1.MasterPane.PaneList[0] as GraphPane;
            //Get each trace's limit value
            //If no records can be fetched, this value will be assigned to the point
            //Otherwise, the values will be updated to real limit value
            Dictionary<int, double> yMINValues;
            Dictionary<int, double> yMAXValues;
            bool allowHZoom = false;
            bool allowVZoom = false;

            // The XY button turns on both directions, so a single checked button can set both
            // flags.
            if (toolStripButtonZoomX.Checked == true || toolStripButtonZoomXY.Checked == true)
            {
                allowHZoom = true;
            }


            if (toolStripButtonZoomY.Checked == true || toolStripButtonZoomXY.Checked == true)
            {
                allowVZoom = true;
            }


            // The first zoom has no history yet, so level 0 is seeded with the unzoomed state: the
            // chart's own start and end dates, the current record count, and Y limits taken from
            // columns 12 and 13 of the trace list. The zoomed state is then appended as level 1,
            // so zooming out can always return to level 0.
            if (objXZoomDetails.ZoomLevel == null)
            {
                objXZoomDetails.ZoomLevel = new ArrayList();
                objXZoomDetails.NoOfPoints = new ArrayList();
                objXZoomDetails.IsScrolledAfterZoom = false;
                objXZoomDetails.xMin = new ArrayList();
                objXZoomDetails.xMax = new ArrayList();
                xZoomLevel = 0;
                objXZoomDetails.ZoomLevel.Add(xZoomLevel);

                objXZoomDetails.NoOfPoints.Add(chartDetailsInfo.MaximumRecordsRead);

                objXZoomDetails.yMin = new ArrayList();
                objXZoomDetails.yMax = new ArrayList();
                yMINValues = new Dictionary<int, double>();
                yMAXValues = new Dictionary<int, double>();
                // Axis 0 and axis 1 both read trace-list row 0, and every later axis i reads row
                // i-1. With three Y axes the rows used are 0, 0 and 1.
                for (int i = 0; i < pane.YAxisList.Count;i++)
                {
                    if (i == 0)
                    {
                        yMINValues[i] = Convert.ToDouble(serializableObject.dataTableTraceList.Rows[i][12]);
                        yMAXValues[i] = Convert.ToDouble(serializableObject.dataTableTraceList.Rows[i][13]);
                    }
                    else
                    {
                        yMINValues[i] = Convert.ToDouble(serializableObject.dataTableTraceList.Rows[i-1][12]);
                        yMAXValues[i] = Convert.ToDouble(serializableObject.dataTableTraceList.Rows[i-1][13]);
                    }
                }
                
                objXZoomDetails.yMin.Add(yMINValues);
                objXZoomDetails.yMax.Add(yMAXValues);
                

                objXZoomDetails.xMin.Add(chartDetailsInfo.chartStartDate);
                objXZoomDetails.xMax.Add(chartDetailsInfo.chartEndDate);
                objXZoomDetails.HZoomEnabled = new ArrayList();
                objXZoomDetails.VZoomEnabled = new ArrayList();
                objXZoomDetails.PanningEnabled = new ArrayList();
                objXZoomDetails.HZoomEnabled.Add(allowHZoom);
                objXZoomDetails.VZoomEnabled.Add(allowVZoom);
                objXZoomDetails.PanningEnabled.Add(lightGraph1.IsEnableVPan);
            }

           
            // Within this method each of the nine lists gets exactly one entry per zoom level,
            // both in the seeding block and below. Entry k in every list therefore describes zoom
            // level k, and the lists hold xZoomLevel + 1 entries.
            xZoomLevel++;
            objXZoomDetails.ZoomLevel.Add(xZoomLevel);

            double xMin = pane.XAxis.Scale.Min;
            double xMax = pane.XAxis.Scale.Max;

            objXZoomDetails.xMin.Add(xMin);
            objXZoomDetails.xMax.Add(xMax);


            // Besides counting points, this call overwrites chartDetailsInfo.MaximumRecordsRead,
            // which the package branch below uses to compute chartPackageEnd.
            int xPointsInRange = GetNPointsRange(xMin, xMax);

            objXZoomDetails.NoOfPoints.Add(xPointsInRange);

            // When the new window holds fewer points than the first curve currently plots, the
            // scroll bar's range grows by one step on each side where that curve still has data
            // outside the window.
            if (xPointsInRange < pane.CurveList[0].NPts)
            {
                if ((pane.CurveList[0].Points[0].X) < xMin)
                {
                    radHorizScrollBar.Minimum = radHorizScrollBar.Minimum - 1;
                }
                if ((pane.CurveList[0].Points[pane.CurveList[0].NPts - 1].X) > xMax)
                {
                    radHorizScrollBar.Maximum = radHorizScrollBar.Maximum + 1;
                }
            }
            // Y limits are saved per axis index for this level, matching the dictionaries seeded
            // at level 0.
            pane = sender.MasterPane.PaneList[0] as GraphPane;
            yMINValues = new Dictionary<int, double>();
            yMAXValues = new Dictionary<int, double>();
            for (int i = 0; i < pane.YAxisList.Count(); i++)
            {
                yMINValues[i] = pane.YAxisList[i].Scale.Min;
                yMAXValues[i] = pane.YAxisList[i].Scale.Max;
            }
            objXZoomDetails.yMin.Add(yMINValues);
            objXZoomDetails.yMax.Add(yMAXValues);
            objXZoomDetails.IsScrolledAfterZoom = false;

            // The zoom window becomes the chart's date range. This must happen before the trimming
            // at the end of the method, because RemoveDataFromCurveList cuts against these two
            // values.
            chartDetailsInfo.chartStartDate = pane.XAxis.Scale.Min;
            chartDetailsInfo.chartEndDate = pane.XAxis.Scale.Max;
            //Package data, change date time index
            if (hiDataChartFlags.isOpenPackage == true)
            {
                // For a package, the start index is the first data-table row at or after the new
                // start time. The end index adds the record count that GetNPointsRange has just
                // set.
                chartPackageStart = CalculateDateTimeIndex(XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate));
                chartPackageEnd = chartPackageStart + chartDetailsInfo.MaximumRecordsRead;
            }
            objXZoomDetails.HZoomEnabled.Add(allowHZoom);
            objXZoomDetails.VZoomEnabled.Add(allowVZoom);
            objXZoomDetails.PanningEnabled.Add(lightGraph1.IsEnableVPan);
            // Each trace's point list is trimmed through a ref parameter, and the result is
            // written back into its slot in arChartList.
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                PointPairListWithHeader varPointList = (PointPairListWithHeader)chartTraceInfo.arChartList[i];
                RemoveDataBeyondChartLimits(ref varPointList);
                chartTraceInfo.arChartList[i] = varPointList;
            }
            //Remove outside points for each trace
            RemoveDataFromCurveList(pane);
        }



        //Remove points if 
        //1) Its time is less than zoom start time
        //2) Its time is more than zoom end time

        private void RemoveDataFromCurveList(GraphPane pane)
        {
            // Removes, from every curve, the points whose X lies outside
            // chartStartDate..chartEndDate. For example, X = 1,2,3,4,5 with start 2 and end 4
            // leaves 2,3,4.
            for (int i = 0; i < pane.CurveList.Count; i++)
            {
                int n = pane.CurveList[i].Points.Count - 1;
                // The trailing pass stops at the first point within the end limit, so it removes
                // only a run at the tail. This relies on X values rising along the curve.
                while (n >= 0 && pane.CurveList[i].Points[n].X > chartDetailsInfo.chartEndDate)
                {
                    pane.CurveList[i].RemovePoint(n);
                    n--;
                }
                n = pane.CurveList[i].Points.Count - 1;

                // The leading pass checks every point, from the last to the first. Removing index
                // n leaves the indexes below n, which are still to be visited, unchanged.
                while (n >= 0)
                {
                    if (pane.CurveList[i].Points[n].X < chartDetailsInfo.chartStartDate)
                    {
                        pane.CurveList[i].RemovePoint(n);

                    }
                    n--;

                }
            }
        }


        /// <summary>
        /// Scans column 0 of the data table for the first row whose time is at or after the given
        /// time. If no row qualifies, the result is Rows.Count - 1, and an empty table gives 0.
        /// </summary>
        private int CalculateDateTimeIndex(DateTime dateTime)
        {
            //Returns package start index
            int dtRowIndex = 0;
            dtRowIndex = 0;

            // The loop stops before the last row, so that row is returned without being compared.
            // With rows at 10:00, 10:01 and 10:02 and a target of 10:01:30, the result is 2.
            while (dtRowIndex < serializableObject.dataTable.Rows.Count - 1)
            {
                DateTime dtTime = (DateTime)serializableObject.dataTable.Rows[dtRowIndex][0];

                if (dtTime >= dateTime)
                {
                    break;
                }
                dtRowIndex++;
            }

            return dtRowIndex;
        }

        /// <summary>
        /// Finds the largest number of points any trace has between xMin and xMax and rounds it to
        /// a multiple of 240. It stores the result as MaximumRecordsRead and returns it.
        /// </summary>
        private int GetNPointsRange(double xMin, double xMax)
        {
            
            int max = 0;
            for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
            {
                PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[i];

                // Only the first point list of each trace is checked, and traces with fewer than
                // two points there are skipped.
                if (pointPairListWithHeader.pointPairList[0].Count > 1)
                {

                    PointPair pointAcc = new PointPair();
                    PointPair pointDec = new PointPair();

                    pointAcc.X = xMin;
                    // IndexOf looks for a point equal to (xMin, interpolated Y). When there is
                    // none, the nearest index from FindCursor1NearestPoint is used instead; the
                    // same applies to xMax below.
                    pointAcc.Y = pointPairListWithHeader.pointPairList[0].InterpolateX(xMin);
                    int accIndex = pointPairListWithHeader.pointPairList[0].IndexOf(pointAcc);

                    if (accIndex == -1)
                    {
                        accIndex = FindCursor1NearestPoint(pointPairListWithHeader.pointPairList[0], xMin);
                    }

                    pointDec.X = xMax;
                    pointDec.Y = pointPairListWithHeader.pointPairList[0].InterpolateX(xMax);
                    int decIndex = pointPairListWithHeader.pointPairList[0].IndexOf(pointDec);

                    if (decIndex == -1)
                    {
                        decIndex = FindCursor1NearestPoint(pointPairListWithHeader.pointPairList[0], xMax);
                    }


                    int points = decIndex - accIndex;
                    // The filter type comes from column 18 of trace-list row i, so the order of
                    // trace-list rows must match arChartList.
                    FilterType filterType = (FilterType)Convert.ToInt32(serializableObject.dataTableTraceList.Rows[i][18]);
                    if (filterType == FilterType.MaxMin)
                    {
                        
                        // For MaxMin traces the halved span is used only to decide whether this
                        // trace beats the current maximum. The value stored on the next lines is
                        // the full index span.
                        points = points / 2;
                    }
                    

                    if (points > max)
                    {

                        max = decIndex - accIndex;

                    }
                }
            }

            // Integer division rounds down to a multiple of 240, with 240 as the floor. For
            // example, 1000 becomes 960 and 100 becomes 240.
            int n = max / 240;
            max = n * 240;
            if (max < 240)
            {
                max = 240;
            }


            chartDetailsInfo.MaximumRecordsRead = max;

            // Outside package mode, each file parser is told how many blocks to read: the record
            // count divided by its samples per block, using integer division. For example, 960
            // records at 60 samples per block gives 16 blocks.
            if (!hiDataChartFlags.isOpenPackage)
            {
                for (int i = 0; i < chartTraceInfo.arChartList.Count; i++)
                {
                    PointPairListWithHeader pointPairListWithHeader = (PointPairListWithHeader)chartTraceInfo.arChartList[i];
                    pointPairListWithHeader.pointPairFileParser.MaximumBlocksRead = max / pointPairListWithHeader.pointPairFileParser.MaxSamples;
                    chartTraceInfo.arChartList[i] = pointPairListWithHeader;
                }
            }

            return max;
        }



        /// <summary>
        /// Lets the Escape key abort a chart operation that is in progress.
        /// </summary>
        private void zedGraphControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape should cancel any mouse dragging
            if (e.KeyCode == Keys.Escape)
            {
                CancelChartOperation();
            }
        }

        #endregion Event Handlers

        #region Button Click functions




        /// <summary>
        /// Opens the export dialog for the totalizer log over the currently visible X range. With
        /// no graph pane, that range is 0 to 0.
        /// </summary>
        private void TotalizerLogExport()
        {
            GraphPane pane = lightGraph1.GraphPane;

            double xMin = pane != null ? pane.XAxis.Scale.Min : 0;
            double xMax = pane != null ? pane.XAxis.Scale.Max : 0;

            // The chart state objects and the range are passed by reference, so the dialog shares
            // them with this form rather than working on separate values.
            DataExportUI dataExport = new DataExportUI(ref chartDetailsInfo, ref chartTraceInfo, ref serializableObject, ref hiDataChartFlags, ref xMin, ref xMax);
           
                dataExport.TotalizerLogTable = ParseLogDataFromDataSet(dataSetTotalizerLog);
                dataExport.InstrumentName = comboBoxInstrumentTotalizer.Text;
                // The export type is fixed to the totalizer log, and the type combo is disabled so
                // the dialog cannot switch to another log.
                dataExport.ExportDataType = ExportDataType.TotalizerLog;
                dataExport.DataTypeComboEnabled = false;
            
            dataExport.ShowDialog();
        }


        private void buttonTotalizerLogExport_Click(object sender, EventArgs e)
        {
            TotalizerLogExport();
        }

        #endregion Button Click functions

        #region MenuItemList functions

        private void exportToExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoExport();
        }

        private void totalizerLogDataToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The menu item and the toolbar button are each inverted rather than set from one
            // another. They stay matched only as long as they start out matched, and the same
            // holds for the batch and signature toggles below.
            totalizerLogDataToolStripMenuItem.Checked = !totalizerLogDataToolStripMenuItem.Checked;
            toolStripButtonShowTotalizerLog.Checked = !toolStripButtonShowTotalizerLog.Checked;
            TotalizerLogAnnotation();
        }

        private void batchLogDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            batchLogDataToolStripMenuItem.Checked = !batchLogDataToolStripMenuItem.Checked;
            toolStripButtonShowBatchLog.Checked = !toolStripButtonShowBatchLog.Checked;
            BatchLogAnnotation();
        }
        #endregion MenuItemList functions


        #region ToolStripMenuItem functions
        private void applicationChartSignatureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            applicationChartSignatureToolStripMenuItem.Checked = !applicationChartSignatureToolStripMenuItem.Checked;
            showSignaturesToolStripMenuItem.Checked = !showSignaturesToolStripMenuItem.Checked;

            ShowApplicationChartSignature();
            
        }

        #endregion ToolStripMenuItem functions


        #region Button Print functions
        private void btnPrintAlarmLogData_Click(object sender, EventArgs e)
        {


            // With no tables to print, an error box is shown and printing is skipped.
            if (dsAlarmLog.Tables.Count <= 0)
            {
                string noDataAvailable = LanguageStringManager.GetNlsString("no_data");
                string printErrorMessage = LanguageStringManager.GetNlsString("print_failed");

                DataManagerProfessional.Utility.ErrorMessageBox(noDataAvailable, printErrorMessage);


                return;
            }

            DataTable dTable = ParseLogDataFromDataSet(dsAlarmLog);

            // Headers are renamed by position, so the merged table must have at least ten columns
            // in this order.
            if (dTable != null && dTable.Columns.Count > 0)
            {

                dTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("type");
                dTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("event_tag");
                dTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("source_tag");
                dTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("trip_value");
                dTable.Columns[5].ColumnName = LanguageStringManager.GetNlsString("units");
                dTable.Columns[6].ColumnName = LanguageStringManager.GetNlsString("state");
                dTable.Columns[7].ColumnName = LanguageStringManager.GetNlsString("ack");
                dTable.Columns[8].ColumnName = LanguageStringManager.GetNlsString("instrument");
                dTable.Columns[9].ColumnName = LanguageStringManager.GetNlsString("process_group");


            }

            // The grid is rebound and given a fresh table style on every print.
            dataGrid1.DataSource = dTable;

            dataGrid1.TableStyles.Clear();


            DataGridTableStyle dgTableStyle = new DataGridTableStyle();

            // A DataGrid applies a table style only when its MappingName matches the bound table's
            // name. ParseLogDataFromDataSet always names its result "LogData".
            dgTableStyle.MappingName = dTable.TableName;

            dataGrid1.TableStyles.Add(dgTableStyle);

            // Classes.PrintDG.Print_DataGrid is called with null and an empty string here, as in
            // the other two print handlers.
            Classes.PrintDG.Print_DataGrid(dataGrid1, null, "");

        }


        private void buttonPrintAuditLog_Click(object sender, EventArgs e)
        {
            // Same flow as the alarm print: check for data, merge and sort the log, rename
            // headers, bind and print.
            if (dsAuditLog.Tables.Count <= 0)
            {
                string noDataAvailable = LanguageStringManager.GetNlsString("no_data");
                string printErrorMessage = LanguageStringManager.GetNlsString("print_failed");

                DataManagerProfessional.Utility.ErrorMessageBox(noDataAvailable, printErrorMessage);


                return;
            }

            DataTable dTable = ParseLogDataFromDataSet(dsAuditLog);

            // The audit log is expected to have at least five columns in this order.
            if (dTable != null && dTable.Columns.Count > 0)
            {

                dTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("event1");
                dTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("description");
                dTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("operator_id");
                dTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("instrument");


            }


            dataGrid1.DataSource = dTable;

            dataGrid1.TableStyles.Clear();


            DataGridTableStyle dgTableStyle = new DataGridTableStyle();

            dgTableStyle.MappingName = dTable.TableName;

            dataGrid1.TableStyles.Add(dgTableStyle);

            Classes.PrintDG.Print_DataGrid(dataGrid1, null, "");



        }

        private void buttonTotalizerLogPrint_Click(object sender, EventArgs e)
        {
            // Same flow as the alarm print, for the totalizer log.
            if (dataSetTotalizerLog.Tables.Count <= 0)
            {
                string noDataAvailable = LanguageStringManager.GetNlsString("no_data");
                string printErrorMessage = LanguageStringManager.GetNlsString("print_failed");

                DataManagerProfessional.Utility.ErrorMessageBox(noDataAvailable, printErrorMessage);


                return;
            }

            DataTable dTable = ParseLogDataFromDataSet(dataSetTotalizerLog);

            // The totalizer log is expected to have at least seventeen columns in this order.
            if (dTable != null && dTable.Columns.Count > 0)
            {

                dTable.Columns[0].ColumnName = LanguageStringManager.GetNlsString("date_slash_time");
                dTable.Columns[1].ColumnName = LanguageStringManager.GetNlsString("totalize_tag");
                dTable.Columns[2].ColumnName = LanguageStringManager.GetNlsString("source_tag");
                dTable.Columns[3].ColumnName = LanguageStringManager.GetNlsString("batch_total");
                dTable.Columns[4].ColumnName = LanguageStringManager.GetNlsString("total_units");
                dTable.Columns[5].ColumnName = LanguageStringManager.GetNlsString("max_value");
                dTable.Columns[6].ColumnName = LanguageStringManager.GetNlsString("max_date");
                dTable.Columns[7].ColumnName = LanguageStringManager.GetNlsString("max_time");
                dTable.Columns[8].ColumnName = LanguageStringManager.GetNlsString("min_value");
                dTable.Columns[9].ColumnName = LanguageStringManager.GetNlsString("min_date");
                dTable.Columns[10].ColumnName = LanguageStringManager.GetNlsString("min_time");
                dTable.Columns[11].ColumnName = LanguageStringManager.GetNlsString("average");
                dTable.Columns[12].ColumnName = LanguageStringManager.GetNlsString("units");
                dTable.Columns[13].ColumnName = LanguageStringManager.GetNlsString("secure_total");
                dTable.Columns[14].ColumnName = LanguageStringManager.GetNlsString("events");
                dTable.Columns[15].ColumnName = LanguageStringManager.GetNlsString("instrument");
                dTable.Columns[16].ColumnName = LanguageStringManager.GetNlsString("process_group");
            }


            dataGrid1.DataSource = dTable;

            dataGrid1.TableStyles.Clear();


            DataGridTableStyle dgTableStyle = new DataGridTableStyle();

            dgTableStyle.MappingName = dTable.TableName;

            dataGrid1.TableStyles.Add(dgTableStyle);

            Classes.PrintDG.Print_DataGrid(dataGrid1, null, string.Empty);
        }


        #endregion Button Print functions



        /// <summary>
        /// Functionality to parse log data so that logs are in chronological order
        /// </summary>
        /// <param name="dsLogData"></param>
        /// <returns></returns>
        private DataTable ParseLogDataFromDataSet(DataSet dsLogData)
        {
            // Merges every table of the DataSet into one table whose columns come from the first
            // table. Rows from later tables are copied into those columns by position.
            DataTable logDataTable = new DataTable();
            if (dsLogData != null && dsLogData.Tables.Count > 0)
            {
                for (int columnIndex = 0; columnIndex < dsLogData.Tables[0].Columns.Count; columnIndex++)
                {
                    if (columnIndex == 0)
                    {
                        // Column 0 is typed DateTime so that the sort below orders rows by time
                        // rather than as text.
                        DataColumn dt = new DataColumn(dsLogData.Tables[0].Columns[columnIndex].ColumnName,
                            typeof(DateTime));
                        logDataTable.Columns.Add(dt);

                    }
                    else
                    {
                        logDataTable.Columns.Add(dsLogData.Tables[0].Columns[columnIndex].ColumnName);
                    }
                }

                for (int tableIndex = 0; tableIndex < dsLogData.Tables.Count; tableIndex++)
                {
                    for (int rowIndex = 0; rowIndex < dsLogData.Tables[tableIndex].Rows.Count; rowIndex++)
                    {
                        
                        DataRow row = logDataTable.NewRow();
                        for (int columnIndex = 0; columnIndex < dsLogData.Tables[tableIndex].Columns.Count; 
                            columnIndex++)
                        {
                            if (columnIndex == 0)
                            {
                                // Each first-column value is turned into a string and parsed back
                                // with DateTime.Parse, which uses the current culture's date
                                // format.
                                DateTime dateTime =
                                    DateTime.Parse(dsLogData.Tables[tableIndex].Rows[rowIndex][columnIndex].ToString());

                                row[columnIndex] = dateTime;
                            }
                            else
                            {
                                row[columnIndex] = dsLogData.Tables[tableIndex].Rows[rowIndex][columnIndex];
                            }
                        }
                        logDataTable.Rows.Add(row);
                    }
                }
            }

            // Sorting refers to the column by name, so the first column of the source tables must
            // be named DateTime1.
            DataView dataView = logDataTable.DefaultView;
            dataView.Sort = "DateTime1 asc";

            // ToTable gives a new table in sorted order. Its first-column values are then
            // rewritten through Utility.FormatDate for display.
            DataTable sortedLogData = dataView.ToTable();
            for (int rowIndex = 0; rowIndex < sortedLogData.Rows.Count; rowIndex++)
            {
                DateTime dateTime = DateTime.Parse(sortedLogData.Rows[rowIndex][0].ToString());
                sortedLogData.Rows[rowIndex][0] = Utility.FormatDate(Convert.ToDateTime(dateTime));
            }

            // The fixed name "LogData" is what the print handlers use as their DataGridTableStyle
            // MappingName.
            sortedLogData.TableName = "LogData";

            return sortedLogData;
        }



        #region ToolStrip MenuItem Handler

        private void chartToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Print();
        }
        #endregion ToolStrip MenuItem Handler


        #region ToolStrip Button Handlers

        private void toolStripButtonChannelData_Click(object sender, EventArgs e)
        {
            ShowTabularChannelData();
        }

        #endregion ToolStrip Button Handlers

        /// <summary>
        /// Double-clicking a channel-data row moves cursor 1 to the plotted point nearest that
        /// row's time.
        /// </summary>
        private void dataGridViewChannelData_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            // The time is taken from the first cell of the grid's current row.
            DateTime datetime = Convert.ToDateTime(dataGridViewChannelData.CurrentRow.Cells[0].Value);
            GraphPane pane = lightGraph1.MasterPane.PaneList[0] as GraphPane;

            // Nothing happens when the pane has no graph objects, or when cursor 1 is missing or
            // hidden.
            if(pane.GraphObjList.Count == 0)
            {
                return;
            }

            if ((chartCursors.Cursor1 != null) && chartCursors.Cursor1.IsVisible)
            {
                DateTime dtPaneStartTime = XDate.XLDateToDateTime(pane.XAxis.Scale.Min);
                DateTime dtPaneEndtTime = XDate.XLDateToDateTime(pane.XAxis.Scale.Max);
                if (datetime.Millisecond == 0)
                {
                    dtPaneStartTime = dtPaneStartTime.AddMilliseconds(-dtPaneStartTime.Millisecond);
                    dtPaneEndtTime = dtPaneEndtTime.AddMilliseconds(-dtPaneEndtTime.Millisecond);

                }

                // The row time is moved back one hour. The shift is kept only when the shifted
                // time falls inside one of the DLSavingStartTimeArray/DLSavingEndTimeArray
                // intervals, bounds included; those two arrays are read in parallel by index. For
                // example, a row at 03:30 with an interval 02:00–03:00 is searched as 02:30, while
                // a row at 05:00 stays 05:00.
                datetime = datetime.AddHours(-1);
                bool bFlag = false;
                DateTime dtstart, dtend;
                for (int i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
                {
                    dtstart = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                    dtend = (DateTime)serializableObject.DLSavingEndTimeArray[i];

                    if (datetime.Ticks >= dtstart.Ticks && datetime.Ticks <= dtend.Ticks)
                    {
                        bFlag = true;
                        break;
                    }
                }
                if (!bFlag)
	            {
		            datetime = datetime.AddHours(1);
	            }
                

                // XDate converts the time into the numeric X value used on the chart's axis, so it
                // can be compared with point X values.
                double searchDateTime = (XDate)datetime;

                // SearchDirection.Any means that only the distance-based match, or an exact match,
                // can pick the point.
                double xValue = FindNearestPointInSeries(searchDateTime, pane, SearchDirection.Any);

                // After the cursor moves, the value indicators are refreshed for its new X and the
                // chart is redrawn.
                chartCursors.MoveCursorToNewLocation(xValue, pane);
                UpdateValueIndicatorX(chartCursors.Cursor1X);
                lightGraph1.Invalidate();
            }
        }



        /// <summary>
        /// Returns the X value of the point nearest to xValue across all curves. Along the way it
        /// records, in nearestPointArray, one per-curve point index for each curve that has points.
        /// Point X values are rounded through Utility.DateTimeToSystemDateFormat with
        /// sampleRateType before they are compared, so matching happens at whatever precision that
        /// format keeps.
        /// </summary>
        private double FindNearestPointInSeries(double xValue, GraphPane pane, SearchDirection searchDirection)
        {
            int index = 0;
            int key = 0;
            index = 0;
            double x;
            string dtNearest = string.Empty;
            // The best distance across curves starts at xValue itself. A later curve replaces the
            // first curve's choice only when its point is closer to xValue than this running best.
            double shortestDistForAnyPoint = xValue;

            // nearestPointArray is a field that is rebuilt on every call, with one entry per curve
            // that has points, in curve order.
            nearestPointArray = new ArrayList();
            for (int i = 0; i < pane.CurveList.Count; i++)
            {
                int len = pane.CurveList[i].NPts;
                IPointList points = pane.CurveList[i].Points;

                if (points.Count > 0)
                {
                    // The running best distance for a curve starts at the first point's X value
                    // rather than at a distance. A point wins when its distance to xValue is
                    // smaller than that value, or smaller than a later best.
                    double xValLast = points[0].X;

                    int keyLocal = 0, indexLocal = 0;
                    int nCount = 0, count = 0;

                    nCount = 0;
                    count = 0;

                    while (nCount < len)
                    {

                        x = points[nCount].X;
                        DateTime dt = XDate.XLDateToDateTime(x);
                        // Converting the time to a formatted string and back drops any precision
                        // the format does not show, so a row time and a point time that look the
                        // same compare as equal.
                        dtNearest = Utility.DateTimeToSystemDateFormat(dt, sampleRateType);
                        
                        dt = Convert.ToDateTime(dtNearest);
                        XDate xDate = new XDate(dt);
                        x = xDate;
                        // An exact match ends this curve's scan immediately.
                        if (x == xValue)
                        {
                            indexLocal = nCount;
                            keyLocal = i;
                            break;
                        }

                        // After: the first point past the target is taken.
                        if (searchDirection == SearchDirection.After && x > xValue)
                        {
                            indexLocal = nCount;
                            keyLocal = i;
                            break;

                        }
                        // Before: the point just ahead of the first point past the target is
                        // taken. If the very first point is already past it, the index becomes -1.
                        if (searchDirection == SearchDirection.Before && x > xValue)
                        {
                            indexLocal = nCount - 1;
                            keyLocal = i;
                            break;
                        }




                        // This distance check is reached only when none of the rules above has
                        // ended the scan, so it runs for Any, and for After and Before until a
                        // later point is found.
                        double curXDistance = Math.Abs(xValue - x);
                        if (curXDistance < xValLast)
                        {
                            xValLast = curXDistance;
                            indexLocal = nCount;
                            keyLocal = i;
                        }

                        nCount++;
                        count++;
                    }
                    nearestPointArray.Add((int)indexLocal);


                    // The first curve's choice is taken without comparison. Later curves compare
                    // the raw, unrounded X of their chosen point with the running best.
                    if (i > 0)
                    {
                        double shortestDistForCurPoint = Math.Abs(pane.CurveList[i].Points[indexLocal].X - xValue);
                        if (shortestDistForCurPoint < shortestDistForAnyPoint)
                        {
                            shortestDistForAnyPoint = shortestDistForCurPoint;
                            index = indexLocal;
                            key = keyLocal;
                        }

                    }
                    else
                    {
                        index = indexLocal;
                        key = keyLocal;
                    }
                }
            }
            // The chosen point's X is rounded through the same date format before it is returned,
            // so the cursor lands on a value at the grid's precision.
            DateTime dateTime1 = XDate.XLDateToDateTime(pane.CurveList[key].Points[index].X);
            dtNearest = Utility.DateTimeToSystemDateFormat(dateTime1, sampleRateType);
            dateTime1 = Convert.ToDateTime(dtNearest);
            x = (XDate)dateTime1;
            return x;
        }


        #region ToolStripButton Events
        private void fullScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The parent form is passed to the full-screen routine. The menu check is then flipped
            // and not read back from that routine.
            fullScreenShowUpHiDataChart(this.ParentForm);
            fullScreenToolStripMenuItem.Checked = !fullScreenToolStripMenuItem.Checked;
        }

        #endregion ToolStripButton Events

        #region Value indicator handlers
        /// <summary>
        /// Each indicator control n maps to trace index n - 1. Controls 1 to 24 cover traces 0 to
        /// 23.
        /// </summary>
        private void valueIndicatorControl1_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl1, 0);
        }

        private void valueIndicatorControl2_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl2, 1);
        }

        private void valueIndicatorControl3_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl3, 2);
        }

        private void valueIndicatorControl4_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl4, 3);
        }

        private void valueIndicatorControl5_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl5, 4);
        }

        private void valueIndicatorControl6_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl6, 5);
        }

        private void valueIndicatorControl7_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl7, 6);
        }

        private void valueIndicatorControl8_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl8, 7);
        }

        private void valueIndicatorControl9_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl9, 8);
        }

        private void valueIndicatorControl10_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl10, 9);
        }

        private void valueIndicatorControl11_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl11, 10);
        }

        private void valueIndicatorControl12_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl12, 11);
        }

        private void valueIndicatorControl13_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl13, 12);
        }

        private void valueIndicatorControl14_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl14, 13);
        }

        private void valueIndicatorControl15_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl15, 14);
        }

        private void valueIndicatorControl16_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl16, 15);
        }

        private void valueIndicatorControl17_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl17, 16);
        }

        private void valueIndicatorControl18_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl18, 17);
        }

        private void valueIndicatorControl19_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl19, 18);
        }

        private void valueIndicatorControl20_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl20, 19);
        }

        private void valueIndicatorControl21_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl21, 20);
        }

        private void valueIndicatorControl22_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl22, 21);
        }

        private void valueIndicatorControl23_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl23, 22);
        }

        private void valueIndicatorControl24_CheckBoxClicked(object sender, EventArgs e)
        {
            ValueIndicatorClick(valueIndicatorControl24, 23);
        }

        /// <summary>
        /// Function to handle value indicator check event
        /// </summary>
        /// <param name="valueIndicatorControl"></param>
        /// <param name="traceIndex"></param>
        private void ValueIndicatorClick(ValueIndicatorControl valueIndicatorControl, int traceIndex)
        {
            // The checkbox state decides whether the trace is shown or hidden. Signatures are
            // redrawn afterwards in either case, so they follow the visible traces.
            if (valueIndicatorControl.Checked)
            {
                ShowTrace(traceIndex);
            }
            else
            {
                HideTrace(traceIndex);
            }

            ShowApplicationChartSignature();
        }
        #endregion

      

        private void goToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the dialog for jumping to a chosen position on the chart.
            ShowGoToDialog();
        }

      
    }
}
