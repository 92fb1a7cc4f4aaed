/*
 * Picks the time window to plot from the scroll position and caches each scroll step's chart data
 * to a numbered binary file in the temp folder, reading it back when the user scrolls to that step
 * again. It also filters the channel and log tables down to the graph's visible X range and
 * manages the single and dual cursor display and the signature annotations. RenderGraph writes
 * chartStartDate and chartEndDate, and RemoveDataBeyondChartLimits trims a trace against those
 * same values. SaveCurrentScreenData and LoadPreviousScrollData build the same file name from
 * chartID and scrollCount, and both report their outcome through threadExResult. The cursor
 * handlers keep currentCursorsShown, isDualCursor, isDualCursorAdded and hiDataChartFlags.isDual
 * in step with the toolbar and menu check states.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using LightGraph;
using ZedGraph;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI;
namespace DataManagerProfessional
{
    /// <summary>
    /// Displays DL plot
    /// </summary>
    public partial class HiDataChart: Form
    {
        /// <summary>
        /// Gets graph for specified scroll range
        /// </summary>
        private void RenderGraph()
        {
            //Find the start and end dates to graph based on the current scroll position
            if (scrollInfoStartIndex > scrollInfo.Count - 1 || scrollInfoEndIndex > scrollInfo.Count - 1)
            {
                // When either stored index is past the end of scrollInfo, the list is sorted and
                // the window is rebuilt as three consecutive entries counted back from the end by
                // actualScrollCount. Example: Count 10 and actualScrollCount 2 give end 7 and
                // start 5. With Count 2 and actualScrollCount 0, end is 1 and start is -1. Start
                // is then clamped to 0, end becomes 2, and end is clamped back to 1.
                scrollInfo.Sort();
                scrollInfoEndIndex = scrollInfo.Count - 1 - actualScrollCount;
                scrollInfoStartIndex = scrollInfoEndIndex - 2;
                if (scrollInfoStartIndex < 0)
                {
                    scrollInfoStartIndex = 0;
                    scrollInfoEndIndex = scrollInfoStartIndex + 2;
                }
                if (scrollInfoEndIndex > scrollInfo.Count - 1)
                {
                    scrollInfoEndIndex = scrollInfo.Count - 1;
                }
            }

            // The entries are cast to DateTime, so scrollInfo must hold DateTime values. The
            // bounds are stored as XDate doubles because point X values, for example in
            // RemoveDataBeyondChartLimits, are compared against chartStartDate and chartEndDate in
            // that unit.
            DateTime chartStartDateTime = (DateTime)scrollInfo[scrollInfoStartIndex];
            DateTime chartEndDateTime = (DateTime)scrollInfo[scrollInfoEndIndex];

            chartDetailsInfo.chartStartDate = XDate.DateTimeToXLDate(chartStartDateTime);
            chartDetailsInfo.chartEndDate = XDate.DateTimeToXLDate(chartEndDateTime);
        }

        /// <summary>
        /// Trims the first point list of a trace in place so only points with chartStartDate &lt;=
        /// X &lt;= chartEndDate remain. Points equal to either bound are kept.
        /// </summary>
        private void RemoveDataBeyondChartLimits(ref PointPairListWithHeader pointpairwithHeader)
        {
            //if channel file has data points beyond scroll range ,remove the data from points from chart
            int countOfPoints = pointpairwithHeader.pointPairList[0].Count - 1;
            // Walks back from the tail and stops at the first point whose X is not past the end,
            // so this step relies on points being in ascending X order. Example: X values
            // 1,2,3,4,5 with end 3.5 remove 5, then 4, and stop at 3.
            for (; countOfPoints >= 0 && pointpairwithHeader.pointPairList[0][countOfPoints].X > chartDetailsInfo.chartEndDate; countOfPoints--)
            {
                pointpairwithHeader.pointPairList[0].RemoveAt(countOfPoints);
            }

            countOfPoints = pointpairwithHeader.pointPairList[0].Count - 1;
            // This loop checks every remaining point against the start, without stopping early.
            // Removing from the back keeps the indexes of points not yet visited valid as RemoveAt
            // shifts the list.
            for (; countOfPoints >= 0; countOfPoints--)
            {
                if (pointpairwithHeader.pointPairList[0][countOfPoints].X < chartDetailsInfo.chartStartDate)
                {
                    pointpairwithHeader.pointPairList[0].RemoveAt(countOfPoints);
                }
            }
        }

        /// <summary>
        /// Restores the chart trace list and serializableObject from the cache file that
        /// SaveCurrentScreenData wrote for the current scrollCount. threadExResult is set true on
        /// success and false otherwise.
        /// </summary>
        private void LoadPreviousScrollData()
        {
            try
            {
                BinaryFormatter objReadBinaryFormatter = new BinaryFormatter();
                string tempPath = Path.GetTempPath();
                // Uses the same naming as the save path: a folder "dmPro" plus chartID under the
                // temp path, holding "dmPro<chartID>-<scrollCount>.bin". Example: chartID 5 and
                // scrollCount 3 give dmPro5\dmPro5-3.bin.
                string folderName = tempPath + "dmPro" + chartID.ToString();
                string previousCacheFilename = folderName + "\\" + "dmPro" + chartID.ToString()
                                               + "-" + scrollCount.ToString() + ".bin";
                // A missing file only counts as going before the first cached page when
                // scrollPosition is negative. For a go-to or a scroll event, the view is then
                // pinned to chartMin, scrollPosition is reset to 0 and nothing is loaded. Any
                // other missing file falls through to the open, which throws into the catch.
                if (File.Exists(previousCacheFilename) == false && scrollPosition<0)
                {
                    //Above condition will hit when user tries to go beyond first record
                    if (isGoToFunction || hiDataChartFlags.isScrollEvent)
                    {
                        //Do the below thing if user hits previous filestar button however it's already reached the first bin
                        //OR
                        //Do the below thing if user hits go to function with record no less than start record
                        scrollPosition = 0;
                        chartDetailsInfo.chartStartDate = chartDetailsInfo.chartMin;
                        threadExResult = false;
                        return;
                    }
                }
                // The deserialized object must be the ChartData shape written by
                // SaveCurrentScreenData. Its saved start and end times are not copied back here;
                // only chartList and serializableObject are restored.
                FileStream objReadFileStream = new FileStream(previousCacheFilename, FileMode.Open);
                ChartData chartData = (ChartData)objReadBinaryFormatter.Deserialize(objReadFileStream);
                chartTraceInfo.arChartList = chartData.chartList;
                serializableObject = chartData.serializableObject;
                objReadFileStream.Close();
                threadExResult = true;
            }
            catch
            {
                // Any failure decrements scrollPosition and scrollCount by one, shows the
                // cache-read error and reports false. This includes a missing file when
                // scrollPosition is not negative, or when neither the go-to nor the scroll flag is
                // set.
                scrollPosition--;
                scrollCount--;
                Utility.ErrorMessageBox(LanguageStringManager.GetNlsString("cannot_read_cache"));
                threadExResult = false;
            }
        }

        /// <summary>
        /// Refills only the grid for the first checked tabular toggle, tested in the order channel,
        /// audit, alarm, totalizer, F0. Headers are assigned by column position, so the filtered
        /// tables must keep the column order these header lists assume.
        /// </summary>
        private void UpdateTabularData()
        {
            if (toolStripButtonChannelData.Checked)
            {
                dataGridViewChannelData.DataSource = FilterChannelData();

                // Only the first column, which holds the timestamp in the channel table, is
                // relabeled; the other channel columns keep their own names.
                if (dataGridViewChannelData != null && dataGridViewChannelData.Columns.Count > 0)
                {
                    dataGridViewChannelData.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                }
            }
            else if (toolStripButtonAuditLog.Checked)
            {
                // FilterLogData can return null when the instrument or process-group selectors are
                // empty or no log table is loaded. Headers are set only when the grid actually has
                // columns.
                dataGridAuditLogView.DataSource = FilterLogData(LogType.AuditLog);

                // Once any columns exist, the audit headers index columns 0 to 3, so the audit
                // table is expected to have at least four columns.
                if (dataGridAuditLogView.Columns.Count > 0)
                {
                    dataGridAuditLogView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                    dataGridAuditLogView.Columns[1].HeaderText = LanguageStringManager.GetNlsString("event1");
                    dataGridAuditLogView.Columns[2].HeaderText = LanguageStringManager.GetNlsString("description");
                    dataGridAuditLogView.Columns[3].HeaderText = LanguageStringManager.GetNlsString("operator_id");
                }
            }
            else if (toolStripButtonAlarmLog.Checked)
            {
                // The alarm grid relabels columns 0 to 7, so the filtered alarm table needs at
                // least eight columns whenever it has any.
                dataGridAlarmLogView.DataSource = FilterLogData(LogType.AlarmLog);

                if (dataGridAlarmLogView.Columns.Count > 0)
                {
                    dataGridAlarmLogView.Columns[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");
                    dataGridAlarmLogView.Columns[1].HeaderText = LanguageStringManager.GetNlsString("type");
                    dataGridAlarmLogView.Columns[2].HeaderText = LanguageStringManager.GetNlsString("event_tag");
                    dataGridAlarmLogView.Columns[3].HeaderText = LanguageStringManager.GetNlsString("source_tag");
                    dataGridAlarmLogView.Columns[4].HeaderText = LanguageStringManager.GetNlsString("trip_value");
                    dataGridAlarmLogView.Columns[5].HeaderText = LanguageStringManager.GetNlsString("units");
                    dataGridAlarmLogView.Columns[6].HeaderText = LanguageStringManager.GetNlsString("state");
                    dataGridAlarmLogView.Columns[7].HeaderText = LanguageStringManager.GetNlsString("ack");
                }
            }
            else if (toolStripButtonTotalizerLog.Checked)
            {
                // The totalizer grid relabels columns 0 to 14, so the filtered totalizer table
                // needs at least fifteen columns whenever it has any.
                totalizerLogGridView.DataSource = FilterLogData(LogType.TotalizerLog);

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
            else if (toolStripButtonF0TotalizerLog.Checked)
            {
                // The F0 totalizer grid is filled by its own method rather than through
                // FilterLogData.
                UpdateF0TabularData();
            }
        }

        /// <summary>
        /// Serializes current screen data
        /// </summary>
        private void SaveCurrentScreenData()
        {
            try
            {
                // Writes the current trace list, window bounds and serializableObject to the cache
                // file for the current scrollCount, so LoadPreviousScrollData can read it back
                // later.
                BinaryFormatter objWriteBinaryFormatter = new BinaryFormatter();

                string tempPath = Path.GetTempPath();
                string folderName = tempPath + "dmPro" + chartID.ToString();
                // The folder is created on the first save and is keyed by chartID, so charts with
                // different IDs cache to separate folders.
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }
                string cacheFilename = folderName + "\\" + "dmPro" + chartID.ToString()
                                       + "-" + scrollCount.ToString() + ".bin";
                // FileMode.Create replaces any existing file for the same scrollCount, so saving a
                // step again overwrites its earlier cache.
                FileStream objWriteFileStream = new FileStream(cacheFilename, FileMode.Create);
                // ChartData is declared without new and filled field by field, which C# only
                // allows for a struct. Every field must be assigned before Serialize, so a new
                // field added to ChartData has to be set here or the code will not compile.
                ChartData chartData;
                chartData.chartList = chartTraceInfo.arChartList;
                chartData.chartStartTime = chartDetailsInfo.chartStartDate;
                chartData.chartEndTme = chartDetailsInfo.chartEndDate;
                chartData.serializableObject = serializableObject;
                objWriteBinaryFormatter.Serialize(objWriteFileStream, chartData);
                objWriteFileStream.Close();
                threadExResult = true;
            }
            catch
            {
                // A failure in creating the folder, opening the file or serializing all lead to
                // the same message, and threadExResult is set false.
                String error1 = LanguageStringManager.GetNlsString("application_caches_could_not_be_created");
                Utility.ErrorMessageBox(error1);
                threadExResult = false;
            }
        }

        /// <summary>
        /// Filters the tabular representation of channel data as per the scroll range.
        /// </summary>
        /// <returns>filtered data table</returns>
        private DataTable FilterChannelData()
        {
            // Returns the channel rows whose DateTime1 lies in the graph's visible X range,
            // optionally downsampled. It returns an empty table when the graph has no master pane
            // and null when no channel table is loaded.
            DataTable newData = new DataTable(); //create new DataTable instance
            DataView dv = new DataView(); //create new dataview instance
            if (lightGraph1.MasterPane == null)
            {
                return newData;
            }
            // The range comes from the first pane's current X scale, so zooming or scrolling the
            // graph changes which rows are listed.
            GraphPane myPane = lightGraph1.MasterPane.PaneList[0]; //get the pane from master pane
            DateTime startdate = XDate.XLDateToDateTime(myPane.XAxis.Scale.Min); //convert start date to date time
            DateTime enddate = XDate.XLDateToDateTime(myPane.XAxis.Scale.Max); //convert end date to date time
            bool plusOneHourToBackUptime = false; //flag to increase backup time by one hour
            //If start date falls in the range of DLsaving times,backup time will get added by an hour.
            int i;
            // DLSavingStartTimeArray and DLSavingEndTimeArray are read as parallel lists of paired
            // bounds. The start is moved forward one hour if it falls inside any pair, and only
            // the first matching pair counts.
            for (i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlSavingStartTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                DateTime dlSavingEndTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingEndTimeArray[i];
             
                // The milliseconds of each bound are removed before comparing, so 10:00:00.750
                // becomes 10:00:00.000. The visible start itself is not truncated.
                dlSavingStartTimeWithChkMilliseconds = dlSavingStartTimeWithChkMilliseconds.AddMilliseconds(-dlSavingStartTimeWithChkMilliseconds.Millisecond);
                dlSavingEndTimeWithChkMilliseconds = dlSavingEndTimeWithChkMilliseconds.AddMilliseconds(-dlSavingEndTimeWithChkMilliseconds.Millisecond);

                if (startdate.Ticks >= dlSavingStartTimeWithChkMilliseconds.Ticks &&
                    startdate.Ticks <= dlSavingEndTimeWithChkMilliseconds.Ticks)
                {
                    plusOneHourToBackUptime = true;
                    startdate = startdate.AddHours(1); //add one hour to date time
                    break;
                }
            }
            int j;
            // The end is tested and shifted independently of the start. plusOneHourToBackUptime
            // records only whether the start was shifted.
            for (j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
            {
                DateTime dlSavingStartTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                DateTime dlSavingEndTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingEndTimeArray[j];

                dlSavingStartTimeWithChkMilliseconds = dlSavingStartTimeWithChkMilliseconds.AddMilliseconds(-dlSavingStartTimeWithChkMilliseconds.Millisecond);
                dlSavingEndTimeWithChkMilliseconds = dlSavingEndTimeWithChkMilliseconds.AddMilliseconds(-dlSavingEndTimeWithChkMilliseconds.Millisecond);

                if (enddate.Ticks >= dlSavingStartTimeWithChkMilliseconds.Ticks &&
                    enddate.Ticks <= dlSavingEndTimeWithChkMilliseconds.Ticks)
                {
                    enddate = enddate.AddHours(1); //add one hour to date time
                    break;
                }
            }

            string strStartDateTime = string.Empty;
            // Start can exceed end after shifting only the start. Example: start 10:30 inside a
            // pair and end 11:00 outside it give a start of 11:30, which is after 11:00.
            if (startdate > enddate)
            {
                // For a single file with the flag isSinglePRIDERIXFile, the rows are extracted by
                // CommonDatabase from the table's default view using the adjusted dates, and the
                // string filter below is skipped.
                if (hiDataChartFlags.isSinglePRIDERIXFile && tabularChannelDataTable != null)
                {
                    dv = tabularChannelDataTable.DefaultView;
                    DataTable startEndDateTimeTable =
                        CommonDatabase.ExtractDataTableFrmStartDateIndexToEndateIndex(startdate, enddate, dv);
                    return startEndDateTimeTable;
                }
                // When traces exist and the start was shifted, the start string is formatted from
                // the unshifted start, one hour back. Otherwise strStartDateTime keeps its initial
                // value.
                if (serializableObject.dataTableTraceList.Rows.Count >= 1)
                {
                    //Do the bellow thing only when no data avalilable in the selected chart area
                    if (plusOneHourToBackUptime)
                    {
                        strStartDateTime = Utility.DateTimeToSystemDateFormat(startdate.AddHours(-1), sampleRateType);
                    }
                }
            }
            else
            {
                strStartDateTime = Utility.DateTimeToSystemDateFormat(startdate, sampleRateType);
            }
            // The end is always formatted from the possibly shifted end date, using the same
            // system date format and sampleRateType as the start.
            string strEndDateTime = Utility.DateTimeToSystemDateFormat(enddate, sampleRateType);
            //Use data view to filter the data table
            if (tabularChannelDataTable != null)
            {
                dv = tabularChannelDataTable.DefaultView; //assign default view to data view
                // The filter is set on the table's DefaultView, which is one shared view, so the
                // filter stays on that view after this call. Without a DateTime1 column, the whole
                // default view is used.
                if (tabularChannelDataTable.Columns.Contains("DateTime1"))
                {
                    string filterExpression = "DateTime1 >= '" + strStartDateTime + "' and DateTime1 <='"
                                              + strEndDateTime + "'"; //filter the data using the 
                    //`dv.RowFilter` property using the string.
                    dv.RowFilter = filterExpression;
                }
            }
            else
            {
                return null;
            }

            // ToTable copies the filtered rows into a new table, so the downsampling below works
            // on a copy and not on tabularChannelDataTable.
            newData = dv.ToTable();

            // For any sample interval other than 1, the interval, export and print buttons are
            // disabled while FillDataTableDownSampledWithSampleInterval runs and are enabled again
            // once it returns.
            if (numericUpDownSampleInterval.Value != 1)
            {
                btnSampleInterval.Enabled = false;
                btnTabularDataExport.Enabled = false;
                btnTabularDataPrint.Enabled = false;
                newData = FillDataTableDownSampledWithSampleInterval(newData);
                btnTabularDataExport.Enabled = true;
                btnTabularDataPrint.Enabled = true;
                btnSampleInterval.Enabled = true;
            }
            return newData;
        }

        /// <summary>
        /// Escapes single quotes in a value used inside a row filter literal.
        /// </summary>
        private static string EscapeRowFilterValue(string value)
        {
            // Inside a RowFilter string literal, a quote is written as two quotes, so a value A'B
            // becomes A''B. A null value is returned unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Filters the tabular representation of log data as per the scroll range.
        /// </summary>
        /// <returns>filtered data table</returns>
        private DataTable FilterLogData(LogType logType)
        {
            // Narrows a log table to the selected instrument, plus the process group for alarm and
            // totalizer logs, and then to the graph's visible time range. It applies the same
            // one-hour shift as FilterChannelData but has no special case for a start after the
            // end.
            DataTable newData = new DataTable(); //create new DataTable instance
            DataView dv = new DataView(); //create new dataview instance
            GraphPane myPane = lightGraph1.MasterPane.PaneList[0]; //get the pane from master pane
            DateTime startdate = XDate.XLDateToDateTime(myPane.XAxis.Scale.Min); //convert start date to date time
            DateTime enddate = XDate.XLDateToDateTime(myPane.XAxis.Scale.Max); //convert end date to date time

            //If start date falls in the range of DLsaving times,backup time will get added by an hour.
            int i;
            for (i = 0; i < serializableObject.DLSavingStartTimeArray.Count; i++)
            {
                DateTime dlSavingStartTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingStartTimeArray[i];
                DateTime dlSavingEndTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingEndTimeArray[i];

                dlSavingStartTimeWithChkMilliseconds = dlSavingStartTimeWithChkMilliseconds.AddMilliseconds(-dlSavingStartTimeWithChkMilliseconds.Millisecond);
                dlSavingEndTimeWithChkMilliseconds = dlSavingEndTimeWithChkMilliseconds.AddMilliseconds(-dlSavingEndTimeWithChkMilliseconds.Millisecond);

                if (startdate.Ticks >= dlSavingStartTimeWithChkMilliseconds.Ticks &&
                    startdate.Ticks <= dlSavingEndTimeWithChkMilliseconds.Ticks)
                {
                    startdate = startdate.AddHours(1); //add one hour to date time
                    break;
                }
            }
            int j;
            for (j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
            {
                DateTime dlSavingStartTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                DateTime dlSavingEndTimeWithChkMilliseconds = (DateTime)serializableObject.DLSavingEndTimeArray[j];

                dlSavingStartTimeWithChkMilliseconds = dlSavingStartTimeWithChkMilliseconds.AddMilliseconds(-dlSavingStartTimeWithChkMilliseconds.Millisecond);
                dlSavingEndTimeWithChkMilliseconds = dlSavingEndTimeWithChkMilliseconds.AddMilliseconds(-dlSavingEndTimeWithChkMilliseconds.Millisecond);

                if (enddate.Ticks >= dlSavingStartTimeWithChkMilliseconds.Ticks &&
                    enddate.Ticks <= dlSavingEndTimeWithChkMilliseconds.Ticks)
                {
                    enddate = enddate.AddHours(1); //add one hour to date time
                    break;
                }
            }

            // Both bounds are always formatted here, unlike in FilterChannelData, whose start
            // string can stay unset.
            string strStartDateTime = Utility.DateTimeToSystemDateFormat(startdate, sampleRateType);
            string strEndDateTime = Utility.DateTimeToSystemDateFormat(enddate, sampleRateType);

            DataView dv1;

            // Each case returns null if its selector combo boxes are empty or its log table is not
            // loaded. Otherwise it filters the table's shared DefaultView by instrument, copies
            // the matches into a new table and takes that copy's view for the date filter.
            switch (logType)
            {
                case LogType.AuditLog:

                    if(cmbInstrument.Items.Count == 0)
                    {
                        return null;
                    }

                    if (dataTableAuditLog != null) //information log is available
                    {
                        //first filter the data by instrument name
                        //assign default view to data view
                        dv1 = dataTableAuditLog.DefaultView;
                        dv1.RowFilter = "[Instrument]='" + EscapeRowFilterValue(strinstrument) + "'"; //filter the data 
                        newData = dv1.ToTable();
                        dv = newData.DefaultView;
                    }
                    else
                    {
                        return null;
                    }
                    break;

                case LogType.AlarmLog:

                    if(cmbInstrumentAlarmLog.Items.Count == 0 || cmbProcessGroup.Items.Count == 0)
                    {
                        return null;
                    }

                    if (dtAlrmLogData != null) //information log is available
                    {
                        //assign default view to data view
                        dv1 = dtAlrmLogData.DefaultView;
                        // Alarm rows must match both the selected instrument and the process group
                        // stored in the PG column.
                        dv1.RowFilter = "[Instrument]='" + EscapeRowFilterValue(strinstrumentAlarmLog) + "' and [PG]='" + EscapeRowFilterValue(strProcessGroup) + "'"; //filter the data 
                        newData = dv1.ToTable();
                        dv = newData.DefaultView;
                    }
                    else
                    {
                        return null;
                    }
                    break;

                case LogType.TotalizerLog:
                    if(comboBoxInstrumentTotalizer.Items.Count == 0 || cmbTotalizerProcessGroup.Items.Count == 0)
                    {
                        return null;
                    }
                    if (dtTotalizerLogData != null) //information log is available
                    {
                        //assign default view to data view
                        dv1 = dtTotalizerLogData.DefaultView;
                        // Totalizer rows are matched on the instrument and on the PG column, using
                        // the totalizer's own process-group selection.
                        dv1.RowFilter = "[Instrument]='" + EscapeRowFilterValue(strInstrumentTotalizer) + "' and [PG]='" + EscapeRowFilterValue(strInstrumentTotalizerProcessGroup) + "'"; //filter the data 
                        newData = dv1.ToTable();
                        dv = newData.DefaultView;
                    }
                    else
                    {
                        return null;
                    }
                    break;
            }
            // The date filter is applied to the view of the copied table, so the log table's own
            // DefaultView keeps only the instrument and group filter. The result is copied again
            // with ToTable.
            string filterExpression = "DateTime1 >= '" + strStartDateTime + "' and DateTime1 <='" + strEndDateTime +
                                      "'"; //filter the data using the `dv.RowFilter` property using the string.
            dv.RowFilter = filterExpression;
            newData = dv.ToTable();
            return newData;
        }

        private void tsbShowDualCursor_Click(object sender, EventArgs e)
        {
            // Any chart operation in progress is cancelled first. With no traces listed, the
            // dual-cursor toggles are unchecked and nothing else happens.
            CancelChartOperation();
            int traceCount = serializableObject.dataTableTraceList.Rows.Count;
            if (traceCount == 0)
            {
                if (toolStripButtonShowDualCursor.Checked)
                {
                    toolStripButtonShowDualCursor.Checked = false;
                    dualCursorToolStripMenuItem1.Checked = false;
                }
                return;
            }
            // isDual and the statistics button follow the toolbar check state here. The branch
            // below can then overwrite isDual.
            if (toolStripButtonShowDualCursor.Checked)
            {
                hiDataChartFlags.isDual = true;
                toolStripButtonShowDualCursorStatistics.Enabled = true;

            }
            else
            {
                hiDataChartFlags.isDual = false;
                toolStripButtonShowDualCursorStatistics.Enabled = false;
            }

            // currentCursorsShown drives the action: 0 shows both cursors, 1 adds the second
            // cursor to the one already shown, and any other value hides them.
            if (currentCursorsShown == 0) //Two cursor display
            {
                ShowTwoCursors();
            }
            else if (currentCursorsShown == 1) //One cursor display
            {
                AddSecondCursor();
            }
            else //No cursors
            {
                HideDualCursors();
            }
        }

        /// <summary>
        /// This is used to hide both dual cursors
        /// </summary>
        private void HideDualCursors()
        {
            // Resets the cursor state and the dual-cursor toolbar and menu checks, disables the
            // statistics controls and clears the cursor 2 position and time difference text.
            ShowDualCursor(false);  //false to hide the cursor
            currentCursorsShown = 0;
            hiDataChartFlags.isDual = false;
            toolStripButtonShowDualCursor.Checked = false;
            dualCursorToolStripMenuItem1.Checked = false;
            string strHideCursors = LanguageStringManager.GetNlsString("show_dual_cursor");
            toolStripButtonShowDualCursor.ToolTipText = strHideCursors;
            dateTimePicker1.Enabled = false;
            dateTimePicker2.Enabled = false;
            buttonCursor1Goto.Enabled = false;
            buttonCursor2Goto.Enabled = false;
            dataGridViewDualCursorStatistics.Visible = false;
            textBoxCursor2Position.Text = String.Empty;
            labelTimeDifference.Text = String.Empty;
            GraphPane newpane = lightGraph1.MasterPane.PaneList[0];
            // This clears every graph object on the first pane, not just the cursors. The value
            // indicator flag, the max/min fill and the restored objects below rebuild what should
            // stay on the chart.
            newpane.GraphObjList.Clear(); //clear the graph object list

            isValueIndicatorAdded = false;
            ShowMaxMinFill();
            // isScrollEvent is held true only while ResetGraphObjListSettings and
            // RestoreChartGraphObjectsAfterScroll run, so both see scroll mode, and it is cleared
            // afterwards.
            hiDataChartFlags.isScrollEvent = true;
            ResetGraphObjListSettings();
            RestoreChartGraphObjectsAfterScroll();
            hiDataChartFlags.isScrollEvent = false;
        }

        private void AddSecondCursor()
        {
            //Display second cursor
            currentCursorsShown = 2;
            hiDataChartFlags.isDual = true;
            ShowDualCursor(true); //true to show first cursor; false to close first cursor {Because these variables will be false only when "One Cursor has been displayed before")
            toolStripButtonShowDualCursor.Checked = true;
            dualCursorToolStripMenuItem1.Checked = true;
            string strHideCursors = LanguageStringManager.GetNlsString("hide_cursors");
            toolStripButtonShowDualCursor.ToolTipText = strHideCursors;

            //redisplay value indicator text for Cursor 1
            string strShowCursor = LanguageStringManager.GetNlsString("show_cursor");
            toolStripButtonShowCursor.ToolTipText = strShowCursor;
            toolStripButtonShowCursor.Checked = false;
            singleCursorToolStripMenuItem1.Checked = false;

            // The indicators and statistics below are refreshed only when a first cursor exists.
            if (chartCursors.Cursor1 != null)
            {
                UpdateValueIndicatorX(chartCursors.Cursor1X);
                HighlightCursorPositionRow();
                int traceCount = 1;
                // traceCount numbers traces from 1 across every file in arChartList. For CSV
                // channel files only selected channels are counted and each gets the next
                // yAxisIndex. For other file types every channel is counted and yAxisIndex stays
                // 0. Example: a CSV file with channels 1 and 3 of 3 selected, followed by a
                // two-channel non-CSV file, gives the calls (1,1,0), (2,3,1), (3,1,0) and (4,2,0).
                for (int indexOfList = 1; indexOfList <= chartTraceInfo.arChartList.Count; indexOfList++)
                {
                    PointPairListWithHeader plwhList = (PointPairListWithHeader)chartTraceInfo.arChartList[indexOfList - 1];
                    DataFileHeader dataFileHeader = plwhList.dataFileHeader;
                    int yAxisIndex = 0;
                    for (int positionInTheHeader = 1; positionInTheHeader <= plwhList.dataFileHeader.ChannelHeaderData.Length; positionInTheHeader++)
                    {
                        if (dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                        {
                            if (plwhList.dataFileHeader.ChannelHeaderData[positionInTheHeader - 1].ChannelSelected)
                            {
                                ShowHideValueIndicatorText(traceCount, positionInTheHeader, plwhList, yAxisIndex);
                                yAxisIndex++;
                                traceCount++;
                            }
                        }
                        else
                        {
                            ShowHideValueIndicatorText(traceCount, positionInTheHeader, plwhList, yAxisIndex);
                            traceCount++;
                        }
                    }
                }
                // The date pickers, Go To buttons and statistics grid are enabled and populated
                // only when both the statistics and dual toggles are checked. Otherwise they are
                // disabled and the cursor 2 text is cleared.
                if (toolStripButtonShowDualCursorStatistics.Checked && toolStripButtonShowDualCursor.Checked)
                {
                    dateTimePicker1.Enabled = true;
                    dateTimePicker2.Enabled = true;
                    buttonCursor1Goto.Enabled = true;
                    buttonCursor2Goto.Enabled = true;
                    dataGridViewDualCursorStatistics.Visible = true;
                    PopulateGridView();
                    PopulateChannelInfoGrid();
                    UpdateCursor2Position(chartCursors.Cursor2X);
                }
                else
                {
                    dateTimePicker1.Enabled = false;
                    dateTimePicker2.Enabled = false;
                    buttonCursor1Goto.Enabled = false;
                    buttonCursor2Goto.Enabled = false;
                    dataGridViewDualCursorStatistics.Visible = false;
                    textBoxCursor2Position.Text = String.Empty;
                    labelTimeDifference.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Runs only while both isDualCursor and isDualCursorAdded are false, so calling it again
        /// has no effect until both flags are cleared. If DisplayCursor yields no first cursor, the
        /// dual toggles are unchecked instead.
        /// </summary>
        private void ShowTwoCursors()
        {
            //Show Two Cursors (Normal Display)
            //Check whether two cursors have been displayed
            if (isDualCursor == false)
            {
                //If not displayed then 
                chartSettingsUIInfo.cursor1Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor1Color);
                // Both cursor colors are converted from the stored ARGB integers, so they are set
                // before DisplayCursor runs.
                chartSettingsUIInfo.cursor2Color = Color.FromArgb(chartSettingsUIInfo.chartSettings.Cursor2Color);
                if (isDualCursorAdded == false)
                {
                    DisplayCursor(); //Displays two cursors if both are not added to the graph
                    if (chartCursors.Cursor1 != null)
                    {
                        // Setting isDualCursorAdded here, right after a first cursor appears,
                        // stops a later call from adding the cursors a second time.
                        isDualCursorAdded = true;

                        UpdateValueIndicatorX(chartCursors.Cursor1X);
                        HighlightCursorPositionRow();
                        // Uses the same trace numbering as AddSecondCursor: selected CSV channels
                        // get their own y-axis index, and channels from other file types all use
                        // index 0.
                        int traceCount = 1;
                        for (int indexOfList = 1; indexOfList <= chartTraceInfo.arChartList.Count; indexOfList++)
                        {
                            PointPairListWithHeader plwhList = (PointPairListWithHeader)chartTraceInfo.arChartList[indexOfList - 1];
                            DataFileHeader dataFileHeader = plwhList.dataFileHeader;
                            int yAxisIndex = 0;
                            for (int positionInTheHeader = 1; positionInTheHeader <= plwhList.dataFileHeader.ChannelHeaderData.Length; positionInTheHeader++)
                            {
                                if (dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
                                {
                                    if (plwhList.dataFileHeader.ChannelHeaderData[positionInTheHeader - 1].ChannelSelected)
                                    {
                                        ShowHideValueIndicatorText(traceCount, positionInTheHeader, plwhList, yAxisIndex);
                                        yAxisIndex++;
                                        traceCount++;
                                    }
                                }
                                else
                                {
                                    ShowHideValueIndicatorText(traceCount, positionInTheHeader, plwhList, yAxisIndex);
                                    traceCount++;
                                }
                            }
                        }
                        // The state and toolbar updates match AddSecondCursor, and isDualCursor is
                        // also set true.
                        isDualCursor = true; //change dual cursor value to display
                        currentCursorsShown = 2;
                        ShowDualCursor(true); //This param value is used to show cursor if true and hide if false
                        hiDataChartFlags.isDual = true;
                        toolStripButtonShowDualCursor.Checked = true;
                        dualCursorToolStripMenuItem1.Checked = true;
                        string strHideCursors = LanguageStringManager.GetNlsString("hide_cursors");
                        toolStripButtonShowDualCursor.ToolTipText = strHideCursors;

                        //redisplay value indicator text for Cursor 1
                        string strShowCursor = LanguageStringManager.GetNlsString("show_cursor");
                        toolStripButtonShowCursor.ToolTipText = strShowCursor;
                        toolStripButtonShowCursor.Checked = false;
                        singleCursorToolStripMenuItem1.Checked = false;

                        //If values are displayed for cursor 1
                        if (chartCursors.Cursor1 != null)
                        {
                            // The indicator and highlighted row are refreshed again before the
                            // statistics grids are filled for the two cursor positions.
                            if (toolStripButtonShowDualCursorStatistics.Checked && toolStripButtonShowDualCursor.Checked)
                            {
                                dateTimePicker1.Enabled = true;
                                dateTimePicker2.Enabled = true;
                                buttonCursor1Goto.Enabled = true;
                                buttonCursor2Goto.Enabled = true;
                                dataGridViewDualCursorStatistics.Visible = true;

                                UpdateValueIndicatorX(chartCursors.Cursor1X);
                                HighlightCursorPositionRow();
                                //Update Gridview for the selected cursor datetime
                                PopulateGridView();
                                PopulateChannelInfoGrid();
                                UpdateCursor2Position(chartCursors.Cursor2X);
                            }
                            else //Hide the values computed for second cursor
                            {
                                dateTimePicker1.Enabled = false;
                                dateTimePicker2.Enabled = false;
                                buttonCursor1Goto.Enabled = false;
                                buttonCursor2Goto.Enabled = false;
                                dataGridViewDualCursorStatistics.Visible = false;
                                textBoxCursor2Position.Text = String.Empty;
                                labelTimeDifference.Text = String.Empty;
                            }
                        }
                    }
                    else
                    {
                        // DisplayCursor produced no first cursor, so the toggles are unchecked and
                        // isDualCursorAdded stays false.
                        toolStripButtonShowDualCursor.Checked = false;
                        dualCursorToolStripMenuItem1.Checked = false;
                    }
                }
            }
        }

        private void showLegendsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu check is flipped by hand, and legend visibility and isShowLegends are both
            // taken from it, so all three stay equal. Invalidate repaints the graph.
            showLegendsToolStripMenuItem.Checked = !showLegendsToolStripMenuItem.Checked;
            lightGraph1.MasterPane.PaneList[0].Legend.IsVisible = showLegendsToolStripMenuItem.Checked;
            isShowLegends = lightGraph1.MasterPane.PaneList[0].Legend.IsVisible;
            lightGraph1.Invalidate();
        }

        private void signTheChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SignTheChart();
        }

        private void showSignaturesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The signature menu item mirrors this item's check. ShowApplicationChartSignature
            // reads showSignaturesToolStripMenuItem to decide whether to redraw signatures.
            applicationChartSignatureToolStripMenuItem.Checked = showSignaturesToolStripMenuItem.Checked;
            ShowApplicationChartSignature();
        }

        /// <summary>
        /// Gets the chart signature count.
        /// </summary>
        /// <returns>Int value: count</returns>
        private int GetChartSignatureCount()
        {
            // Counts text objects on the first pane whose exact type is TextObj, not a subclass,
            // and whose Tag text equals the signature marker.
            int count = 0;
            
            GraphPane myPane = lightGraph1.MasterPane.PaneList[0];
            for (int i = 0; i < myPane.GraphObjList.Count; i++)
            {
                GraphObj graphObj = myPane.GraphObjList[i];
                if (graphObj.GetType() == typeof(TextObj))
                {
                    TextObj textObj = (TextObj)graphObj;
                    if (textObj.Tag != null && textObj.Tag.ToString() == "Application Chart Signature")
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Signature details of chart
        /// </summary>
        private void ShowApplicationChartSignature()
        {
            // Returns without repainting when there is no pane or the first pane has no curves.
            if (lightGraph1.MasterPane.PaneList.Count == 0)
            {
                return;
            }
            
            GraphPane myPane = lightGraph1.MasterPane.PaneList[0];
            if (myPane.CurveList.Count <= 0)
            {
                return;
            }

            // The inner loop removes items while indexing forward, so the item shifted into a
            // removed slot is skipped on that pass. The outer while repeats until the count is
            // zero. Example: signatures at indexes 3 and 4 lose index 3 on the first pass and the
            // other on the second.
            while (GetChartSignatureCount() > 0)
            {
                for (int i = 0; i < myPane.GraphObjList.Count; i++)
                {
                    GraphObj graphObj = myPane.GraphObjList[i];
                    if (graphObj.GetType() == typeof(TextObj))
                    {
                        TextObj textObj = (TextObj) graphObj;
                        if (textObj.Tag != null && textObj.Tag.ToString() == "Application Chart Signature")
                        {
                            myPane.GraphObjList.Remove(textObj);
                        }
                    }
                }
            }
            if (showSignaturesToolStripMenuItem.Checked)
            {
                // Annotation settings are deserialized only when not yet loaded and then kept for
                // later calls.
                if (chartSettingsUIInfo.annotationSettings == null)
                {
                    chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
                }
                // The current X scale bounds are passed by ref along with the chart state, so
                // AddAppChartSignature places signatures for the visible range.
                double scaleMax = this.lightGraph1.GraphPane.XAxis.Scale.Max;
                double scaleMin = this.lightGraph1.GraphPane.XAxis.Scale.Min;
                chartAnnotation.AddAppChartSignature(ref myPane, ref chartTraceInfo, ref serializableObject,
                                                     ref chartDetailsInfo, ref chartSettingsUIInfo, ref chartSignatures,
                                                     ref scaleMax, ref scaleMin, ref hiDataChartFlags);
            }
            // The graph is repainted whether signatures were added or only removed.
            lightGraph1.Invalidate();
        }
    }
}
