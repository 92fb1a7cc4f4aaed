/*
 * Builds a report table that lines up totalizer log entries with values sampled from charted
 * channels. ConstructF0DataTable reads the totalizer table, fills the two channel lists and
 * ChannelCollection, and lays out the columns. LoadF0TotalizerDataAndTabularChannelData then
 * groups totalizer rows by time and event and writes one output row per group. For each channel it
 * takes the sample at the totalizer second or, failing that, a neighbouring sample chosen through
 * FindCloserTimeSpan. Channels are named by short tag, else channel name, else tag, and traces are
 * numbered across all chart sources so CSV headers can be matched through the serialized tag list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using LightGraph;
using ZedGraph;
using LogManager;

namespace DataManagerProfessional.Classes
{
    public class F0TotalizerLogParser
    {
        /// <summary>
        /// One entry per loaded chart source. Each entry holds a file header and an array of point
        /// lists, one list per trace.
        /// </summary>
        private readonly List<PointPairListWithHeader> _chartData;
        /// <summary>
        /// Tags indexed by the running trace number across all sources; AssignChannelHeader reads
        /// them for CSV sources.
        /// </summary>
        private readonly List<string> _serializableObjectChannelTags;
        /// <summary>
        /// Distinct Source Tag values from the totalizer table. ConstructF0DataTable sets this
        /// list, and the load loop uses it to choose its third branch.
        /// </summary>
        internal List<string> ChannelListwithBatchTotal;
        /// <summary>
        /// Chart channels whose ShortTag is not in ChannelListwithBatchTotal. ConstructF0DataTable
        /// sets this list; it is null until then.
        /// </summary>
        internal List<string> ChannelListwithOutBatchTotal;
        /// <summary>
        /// Name of every trace, appended by ListOfChannelsWithoutBatchTotal. CheckForDuplicateEntry
        /// counts names in this list, so it has to be filled before the load loop runs.
        /// </summary>
        internal List<string> ChannelCollection = new List<string>();
        public F0TotalizerLogParser(List<PointPairListWithHeader> chartData,
            List<string> serializableObjectChannelTags)
        {
            _chartData = chartData;
            _serializableObjectChannelTags = serializableObjectChannelTags;
        }

        /// <summary>
        /// Parameterless constructor to support external apps.
        /// </summary>
        public F0TotalizerLogParser()
        {
        }
        /// <summary>
        /// Assigns the channel header.
        /// </summary>
        /// <param name="pointPairListWithHeader">The point pair list with header.</param>
        /// <param name="channelHeader">The channel header.</param>
        /// <param name="j">The loop var.</param>
        /// <param name="totalTraceCount">The total trace count.</param>
        internal void AssignChannelHeader(PointPairListWithHeader pointPairListWithHeader,
            ref ChannelHeader channelHeader, int j, int totalTraceCount)
        {
            // For CSV sources, picks the header whose Tag equals the serialized tag at
            // totalTraceCount, the trace's position across all sources, and only when that tag's
            // status is "TRUE"; the filter type read from the file is attached. With no match, the
            // caller's header is left as it was. Other file types take the header at j, the
            // trace's index within this source.
            if (pointPairListWithHeader.dataFileHeader.FileType == ArchivedFileTypes.CsvChannelDataFile)
            {
                var fileParser = (CsvAnalogFileParser)pointPairListWithHeader.pointPairFileParser;
                for (int i = 0; i < pointPairListWithHeader.dataFileHeader.ChannelHeaderData.Length; i++)
                {
                    string tag = _serializableObjectChannelTags[totalTraceCount];
                    if (fileParser.ChannelStatus[tag] == "TRUE" &&
                        tag == pointPairListWithHeader.dataFileHeader.ChannelHeaderData[i].Tag)
                    {
                        FilterType filterType = fileParser.GetFilterType(fileParser.FileName, i);
                        channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[i];
                        channelHeader.ChannelFilterType = filterType;
                        break;
                    }
                }
            }
            else
            {
                channelHeader = pointPairListWithHeader.dataFileHeader.ChannelHeaderData[j];
            }
        }

        /// <summary>
        /// Assighes the channel units.
        /// </summary>
        /// <param name="channelHeader">The channel header.</param>
        internal void AssighChannelUnits(ref ChannelHeader channelHeader)
        {
            string pointPairUnits = channelHeader.Unit;
            if (!string.IsNullOrEmpty(pointPairUnits))
            {
                char channelUnit = pointPairUnits.Substring(0, 1).ToCharArray()[0];
                // When the first character is either of the two listed code points, it is replaced
                // by a degree sign and the rest of the text is kept. Null or empty units are
                // written back unchanged.
                if (channelUnit == 65533 || channelUnit == 186)
                {
                    string unitSymbol = '°'.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    pointPairUnits = unitSymbol + pointPairUnits.Substring(1, pointPairUnits.Length - 1);
                }
            }
            channelHeader.Unit = pointPairUnits;
        }

        /// <summary>
        /// Finds the point pair matches totalizer.
        /// </summary>
        /// <param name="pointPairList">The point pair list.</param>
        /// <param name="totalizerValue">The totalizer value.</param>
        /// <returns></returns>
        internal PointPair FindPointPairMatchesTotalizer(PointPairList pointPairList, double totalizerValue)
        {
            return
                pointPairList.Find(
                    pntPair =>
                    {
                        // Matches on date, hour, minute and second only, so fractions of a second
                        // are ignored. List.Find returns the first match in list order, or null
                        // when there is none.
                        DateTime totalizerDateTime = XDate.XLDateToDateTime(totalizerValue);
                        DateTime pntPairDateTime = XDate.XLDateToDateTime(pntPair.X);
                        return totalizerDateTime.Date == pntPairDateTime.Date &&
                               totalizerDateTime.Hour == pntPairDateTime.Hour &&
                               totalizerDateTime.Minute == pntPairDateTime.Minute &&
                               totalizerDateTime.Second == pntPairDateTime.Second;

                    });
        }

        /// <summary>
        /// Finds the point pair greater than totalizer.
        /// </summary>
        /// <param name="pointPairList">The point pair list.</param>
        /// <param name="totalizerValue">The totalizer value.</param>
        /// <returns></returns>
        internal PointPair FindPointPairGreaterThanTotalizer(PointPairList pointPairList, double totalizerValue)
        {
            return
                pointPairList.Find(
                    pointPair =>
                    {
                        // Strictly later: a point at exactly the totalizer value is not returned.
                        // The result is null when no point is later.
                        return pointPair.X > totalizerValue;
                    });
        }

        /// <summary>
        /// Finds the point pair less than totalizer.
        /// </summary>
        /// <param name="pointPairList">The point pair list.</param>
        /// <param name="totalizerValue">The totalizer value.</param>
        /// <returns></returns>
        internal PointPair FindPointPairLessThanTotalizer(PointPairList pointPairList, double totalizerValue)
        {
            // Returns the last point before the totalizer time. If the points are in time order,
            // this is the nearest earlier sample.
            return
                pointPairList.FindLast(
                    pointPair =>
                    {
                        return
                            pointPair.X < totalizerValue;
                    });
        }

        /// <summary>
        /// Finds the point pair index greater than totalizer.
        /// </summary>
        /// <param name="pointPairList">The point pair list.</param>
        /// <param name="totalizerValue">The totalizer value.</param>
        /// <returns></returns>
        internal int FindPointPairIndexGreaterThanTotalizer(PointPairList pointPairList, double totalizerValue)
        {
            return
                pointPairList.FindIndex(
                    pointPair =>
                    {
                        // Gives -1 when no point is later, and 0 when the first point is already
                        // later, which leaves no earlier neighbour.
                        return pointPair.X > totalizerValue;
                    });
        }

        /// <summary>
        /// Checks for duplicate entry.
        /// </summary>
        /// <param name="shortTag">the channel</param>
        /// <returns>True if count not greater than 1</returns>
        internal bool CheckForDuplicateEntry(string shortTag)
        {
            // Returns false only when shortTag occurs more than once in ChannelCollection,
            // compared without regard to case. One occurrence, none, or an empty collection all
            // give true. Example: entries "Flow" and "FLOW" make "flow" a duplicate.
            if (ChannelCollection.Count == 0)
            {
                return true;
            }
            List<string> channelList = ChannelCollection.FindAll(str => string.Compare(shortTag, str, StringComparison.OrdinalIgnoreCase) == 0);
            if (channelList.Count > 1)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Loads the F0 totalizer data together with the tabular channel data.
        /// </summary>
        /// <param name="totalizerTable">The totalizer table.</param>
        /// <returns></returns>
        internal DataTable LoadF0TotalizerDataAndTabularChannelData(DataTable totalizerTable)
        {
            // Column layout and both channel lists come from ConstructF0DataTable, which has to
            // run before the loop below reads them.
            DataTable dtF0Total = ConstructF0DataTable(totalizerTable);
            DataTable dt = totalizerTable.Clone();
            // dt has the totalizer table's columns and keys on its first eight, so that table
            // needs at least eight columns.
            dt.PrimaryKey = new[] { dt.Columns[0], dt.Columns[1], dt.Columns[2], dt.Columns[3], dt.Columns[4], dt.Columns[5], dt.Columns[6], dt.Columns[7] };
            int count = 0;

            foreach (DataRow totalizerRow in totalizerTable.Rows)
            {
                // Each group's rows are imported into dt further down, so a later row from a group
                // already handled is found here and skipped. The first row is never checked, since
                // dt is still empty then.
                if (count != 0 && dt.Rows.Contains(totalizerRow.ItemArray))
                {
                    continue;
                }
                count++;
                // temptm is declared outside the per-channel loops. It is reset before each
                // channel's search, so when no earlier neighbour exists (index 0) it stays zero.
                TimeSpan temptm = new TimeSpan();
                string strSelectStmt;
                // All rows sharing this row's TotalizerDateTime and Events form one group, and
                // each group yields one output row.
                DataRow[] foundRows = FindTotalizerInfoWithDuplicateEntry(totalizerRow, totalizerTable, out strSelectStmt);
                if (foundRows == null)
                {
                    return null;
                }
                // Group time as an XDate number, the same scale as the chart X values it is
                // compared with.
                double totalizerDateTime = XDate.DateTimeToXLDate(DateTime.Parse(foundRows[0][0].ToString()));

                DataRow newdatarow = dtF0Total.NewRow();
                newdatarow[0] = foundRows[0][0].ToString();

                // The last three output columns take source columns 5, 6 and 7 of the group's
                // first row. ConstructF0DataTable creates those output columns as the event type,
                // Instrument and PG columns.
                newdatarow[dtF0Total.Columns.Count - 3] = foundRows[0][5].ToString();
                newdatarow[dtF0Total.Columns.Count - 2] = foundRows[0][6].ToString();
                newdatarow[dtF0Total.Columns.Count - 1] = foundRows[0][7].ToString();

                foreach (DataRow dr in foundRows)
                {
                    int totalTraceCount = 0;

                    // In each totalizer row, column 1 holds the batch start time and column 2 the
                    // channel tag; columns 3 and 4 become the batch total text.
                    string batchStartTime = dr[1].ToString().Trim();
                    string shortTag = dr[2].ToString();
                    // Every trace of every source is visited for each totalizer row.
                    // totalTraceCount numbers the traces across sources for AssignChannelHeader.
                    for (int i = 0; i < _chartData.Count; i++)
                    {
                        PointPairListWithHeader pointPairListWithHeader = _chartData[i];
                        for (int j = 0; j < pointPairListWithHeader.pointPairList.Length; j++)
                        {
                            ChannelHeader channelHeader = new ChannelHeader();
                            // Assign the channel header based on filetype
                            AssignChannelHeader(pointPairListWithHeader, ref channelHeader, j, totalTraceCount);
                            if (channelHeader.ChannelType == ChannelType.Analog)
                            {
                                AssighChannelUnits(ref channelHeader);
                            }
                            #region Logic to make Column Name according the short name or tag.
                            string headerTag;

                            if (!string.IsNullOrEmpty(channelHeader.ShortTag))
                            {
                                headerTag = channelHeader.ShortTag;
                            }
                            else if (!string.IsNullOrEmpty(channelHeader.ChannelName))
                            {
                                headerTag = channelHeader.ChannelName;
                            }
                            else
                            {
                                headerTag = channelHeader.Tag;
                            }
                            #endregion

                            PointPairList pointPairList = pointPairListWithHeader.pointPairList[j];
                            TimeSpan tms;
                            // Three cases. First, the trace is this row's own channel. Second, it
                            // is a channel without a batch total. Third, it is another batch-total
                            // channel. The second and third cases fill their column once per
                            // output row, from the first trace that finds the cell empty.
                            if (string.Compare(shortTag, headerTag, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // A channel name that appears on more than one trace gets only its
                                // batch total written, not a sampled value.
                                if (CheckForDuplicateEntry(headerTag))
                                {
                                    // Tries an exact second match first. When there is none, the
                                    // first later sample and the one before it are compared.
                                    PointPair pointPair = FindPointPairMatchesTotalizer(pointPairList, totalizerDateTime);

                                    // Get the nearest value if there is no data at the same totalizer time and batch start time

                                    tms = new TimeSpan();
                                    temptm = new TimeSpan();
                                    PointPair previouspntPair = null;
                                    if (pointPair == null)
                                    {
                                        PointPair pointPairGreaterThanLoggerInterval = FindPointPairGreaterThanTotalizer(pointPairList, totalizerDateTime);
                                        DateTime totalizerDateTimeGreaterTime = XDate.XLDateToDateTime(totalizerDateTime);
                                        if (pointPairGreaterThanLoggerInterval != null)
                                        {
                                            int index = FindPointPairIndexGreaterThanTotalizer(pointPairList, totalizerDateTime);
                                            // Index 0 means there is no earlier neighbour, so
                                            // temptm stays zero and FindCloserTimeSpan returns ts,
                                            // picking the later sample. Example: totalizer
                                            // 10:00:00 with samples 09:59:58 and 10:00:05 gives
                                            // temptm -2 s and ts +5 s; -2 s is closer, so the
                                            // earlier sample is used.
                                            if (index > 0)
                                            {
                                                previouspntPair = pointPairList[index - 1];
                                                DateTime preTime = XDate.XLDateToDateTime(previouspntPair.X);
                                                temptm = preTime - totalizerDateTimeGreaterTime;
                                            }
                                            DateTime currentTime = XDate.XLDateToDateTime(pointPairGreaterThanLoggerInterval.X);

                                            TimeSpan ts = currentTime - totalizerDateTimeGreaterTime;
                                            tms = FindCloserTimeSpan(temptm, ts);
                                            // When tms equals ts the later sample is taken,
                                            // including a tie in length, where FindCloserTimeSpan
                                            // returns its second argument.
                                            pointPair = tms == ts ? pointPairGreaterThanLoggerInterval : previouspntPair;
                                        }
                                        else
                                        {
                                            // With no later sample, the last point before the
                                            // totalizer time is used.
                                            previouspntPair = FindPointPairLessThanTotalizer(pointPairList, totalizerDateTime);
                                            if (previouspntPair != null)
                                            {
                                                pointPair = previouspntPair;

                                                DateTime possibleValueDateTime = XDate.XLDateToDateTime(previouspntPair.X);
                                                tms = possibleValueDateTime - totalizerDateTimeGreaterTime;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tms = new TimeSpan();
                                    }
                                    // True for a zero or positive offset and false when the chosen
                                    // sample lies before the totalizer time, since only negative
                                    // TimeSpan text carries a minus sign.
                                    bool plusOrMinusValue = !tms.ToString().Contains("-");
                                    int index1 = dtF0Total.Columns.IndexOf(shortTag);
                                    // Nothing is written if the channel has no column or no sample
                                    // was found. A Y of double.MaxValue skips only the value; the
                                    // batch total is still written.
                                    if (index1 != -1 && pointPair != null)
                                    {
                                        if (pointPair.Y != double.MaxValue)
                                        {
                                            newdatarow[index1] = InstantaneousChannelFormat(pointPair.Y, channelHeader.Unit, tms, plusOrMinusValue);
                                        }

                                        // The batch total column name is the batch start time, the
                                        // "-:" separator and the header tag, matching the names
                                        // ConstructF0DataTable creates.
                                        int index2 = dtF0Total.Columns.IndexOf(batchStartTime + "-:" + headerTag);
                                        if (index2 != -1)
                                        {
                                            newdatarow[index2] = BatchTotalFormat(dr[3].ToString(), dr[4].ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    int index = dtF0Total.Columns.IndexOf(batchStartTime + "-:" + headerTag);
                                    if (index != -1)
                                    {
                                        newdatarow[index] = BatchTotalFormat(dr[3].ToString(), dr[4].ToString());
                                    }
                                }
                            }
                            else if (ChannelListwithOutBatchTotal != null && ChannelListwithOutBatchTotal.Contains(headerTag) && CheckForDuplicateEntry(headerTag))
                            {
                                int columnIndex = dtF0Total.Columns.IndexOf(headerTag);
                                // Column 0 is the date column, so only indexes above it count. The
                                // cell must still be empty; a new row's DBNull cell prints as an
                                // empty string.
                                if (columnIndex > 0 && string.IsNullOrEmpty(newdatarow[columnIndex].ToString()))
                                {
                                    // Find the pont pair value when channel has sampling logs, either in Seconds or in Hard seconds.
                                    PointPair pointPair = FindPointPairMatchesTotalizer(pointPairList, totalizerDateTime);

                                    // Get the nearest value if there is no data at the same totalizer time
                                    tms = new TimeSpan();
                                    temptm = new TimeSpan();
                                    PointPair pntPair = null;
                                    if (pointPair == null)
                                    {
                                        PointPair pointPairGreaterThanLoggerInterval = FindPointPairGreaterThanTotalizer(pointPairList, totalizerDateTime);
                                        DateTime totalizerDateTimeGreaterTime = XDate.XLDateToDateTime(totalizerDateTime);
                                        if (pointPairGreaterThanLoggerInterval != null)
                                        {
                                            int index = FindPointPairIndexGreaterThanTotalizer(pointPairList, totalizerDateTime);
                                            if (index > 0)
                                            {
                                                pntPair = pointPairList[index - 1];
                                                DateTime preTime = XDate.XLDateToDateTime(pntPair.X);
                                                temptm = preTime - totalizerDateTimeGreaterTime;
                                            }
                                            DateTime currentTime = XDate.XLDateToDateTime(pointPairGreaterThanLoggerInterval.X);
                                            TimeSpan ts = currentTime - totalizerDateTimeGreaterTime;
                                            tms = FindCloserTimeSpan(temptm, ts);
                                            pointPair = tms == ts ? pointPairGreaterThanLoggerInterval : pntPair;
                                        }
                                        else
                                        {
                                            pntPair = FindPointPairLessThanTotalizer(pointPairList, totalizerDateTime);
                                            if (pntPair != null)
                                            {
                                                tms = XDate.XLDateToDateTime(pntPair.X) - totalizerDateTimeGreaterTime;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tms = new TimeSpan();
                                    }
                                    bool plusOrMinusValue = !tms.ToString().Contains("-");
                                    if (columnIndex != 0 && pointPair != null && pointPair.Y != double.MaxValue)
                                    {
                                        newdatarow[columnIndex] = InstantaneousChannelFormat(pointPair.Y, channelHeader.Unit, tms, plusOrMinusValue);
                                    }
                                }
                            }
                            else if (ChannelListwithBatchTotal != null && ChannelListwithBatchTotal.Contains(headerTag) && CheckForDuplicateEntry(headerTag))
                            {
                                int columnIndex = dtF0Total.Columns.IndexOf(headerTag);
                                // Same once-per-row fill as the previous case, for batch-total
                                // channels other than this row's own channel.
                                if (columnIndex > 0 && string.IsNullOrEmpty(newdatarow[columnIndex].ToString()))
                                {
                                    // Find the pont pair value when channel has sampling logs, well it should be DiFP/DCFp/MassFlow
                                    PointPair pointPair = FindPointPairMatchesTotalizer(pointPairList, totalizerDateTime);

                                    // Get the nearest value if there is no data at the same batch time
                                    tms = new TimeSpan();
                                    temptm = new TimeSpan();
                                    PointPair pntPair = null;
                                    if (pointPair == null)
                                    {
                                        PointPair pointPairGreaterThanLoggerInterval = FindPointPairGreaterThanTotalizer(pointPairList, totalizerDateTime);
                                        DateTime totalizerDateTimeGreaterTime = XDate.XLDateToDateTime(totalizerDateTime);
                                        if (pointPairGreaterThanLoggerInterval != null)
                                        {
                                            int index = FindPointPairIndexGreaterThanTotalizer(pointPairList, totalizerDateTime);
                                            if (index > 0)
                                            {
                                                pntPair = pointPairList[index - 1];
                                                DateTime preTime = XDate.XLDateToDateTime(pntPair.X);
                                                temptm = preTime - totalizerDateTimeGreaterTime;
                                            }
                                            DateTime currentTime = XDate.XLDateToDateTime(pointPairGreaterThanLoggerInterval.X);
                                            TimeSpan ts = currentTime - totalizerDateTimeGreaterTime;
                                            tms = FindCloserTimeSpan(temptm, ts);
                                            pointPair = tms == ts ? pointPairGreaterThanLoggerInterval : pntPair;
                                        }
                                        else
                                        {
                                            pntPair = FindPointPairLessThanTotalizer(pointPairList, totalizerDateTime);
                                            if (pntPair != null)
                                            {
                                                tms = XDate.XLDateToDateTime(pntPair.X) - totalizerDateTimeGreaterTime;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tms = new TimeSpan();
                                    }
                                    bool plusOrMinusValue = !tms.ToString().Contains("-");
                                    if (columnIndex != 0 && pointPair != null && pointPair.Y != double.MaxValue)
                                    {
                                        newdatarow[columnIndex] = InstantaneousChannelFormat(pointPair.Y, channelHeader.Unit, tms, plusOrMinusValue);
                                    }
                                }
                            }

                            // Counted for every trace, matched or not, so the number stays aligned
                            // with the serialized tag list.
                            totalTraceCount++;

                        }

                    }
                    try
                    {
                        // Importing the group's rows into dt lets the check at the top of the
                        // outer loop skip the group's other rows. Any exception here is logged and
                        // the loop goes on.
                        if (!dt.Rows.Contains(dr.ItemArray))
                        {
                            dt.ImportRow(dr);
                        }

                    }
                    catch (Exception ex)
                    {
                        ApplicationLog.Write("Primary Key Table" + ex.Message, true);
                    }
                }
                // One output row per totalizer group, added after all of the group's rows and
                // traces are processed.
                dtF0Total.Rows.Add(newdatarow);
            }
            // dt served only the skip check and is emptied; the caller gets dtF0Total.
            dt.Rows.Clear();
            return dtF0Total;
        }

        /// <summary>
        /// Finds the closer of two time spans.
        /// </summary>
        /// <param name="timeSpan1">The time span1.</param>
        /// <param name="timeSpan2">The time span2.</param>
        /// <returns></returns>
        internal TimeSpan FindCloserTimeSpan(TimeSpan timeSpan1, TimeSpan timeSpan2)
        {
            // Only the Hours, Minutes and Seconds parts are compared, so days and milliseconds
            // play no part in these checks. A span whose three parts are all zero counts as
            // missing and the other span is returned; when both are zero, timeSpan1 is returned.
            if (timeSpan1.Hours == 0 && timeSpan1.Minutes == 0 && timeSpan1.Seconds == 0 && timeSpan2.Hours == 0 && timeSpan2.Minutes == 0 && timeSpan2.Seconds == 0)
            {
                return timeSpan1;
            }

            if (timeSpan1.Hours == 0 && timeSpan1.Minutes == 0 && timeSpan1.Seconds == 0)
            {
                return timeSpan2;
            }

            if (timeSpan2.Hours == 0 && timeSpan2.Minutes == 0 && timeSpan2.Seconds == 0)
            {
                return timeSpan1;
            }

            // Equal parts return timeSpan1. Otherwise the smaller absolute length wins, and a tie
            // in length goes to timeSpan2. Example: -5 s and +5 s have different Seconds parts and
            // equal Duration, so +5 s is returned.
            if (timeSpan1.Hours == timeSpan2.Hours && timeSpan1.Minutes == timeSpan2.Minutes && timeSpan1.Seconds == timeSpan2.Seconds)
            {
                return timeSpan1;
            }
            return timeSpan1.Duration() < timeSpan2.Duration() ? timeSpan1 : timeSpan2;
        }

        /// <summary>
        /// Findes the totalizer info with duplicate entry.
        /// </summary>
        /// <param name="dr">The dr.</param>
        /// <param name="dtTotalizerinfo">The dt totalizerinfo.</param>
        /// <param name="strSelectStmt">The string select statement.</param>
        /// <returns></returns>
        internal DataRow[] FindTotalizerInfoWithDuplicateEntry(DataRow dr, DataTable dtTotalizerinfo, out string strSelectStmt)
        {
            // Builds a DataTable.Select filter on TotalizerDateTime and Events. Single quotes are
            // doubled so a value containing one stays inside its quoted literal. The filter text
            // is also returned through strSelectStmt.
            strSelectStmt = "TotalizerDateTime='" + Convert.ToString(dr["TotalizerDateTime"]).Replace("'", "''") + "' AND Events ='" + Convert.ToString(dr["Events"]).Replace("'", "''") + "'";
            DataRow[] foundRows = dtTotalizerinfo.Select(strSelectStmt);
            return foundRows;
        }

        /// <summary>
        /// Findes the totalizer tags for channel.
        /// </summary>
        /// <param name="dtTotalizerinfo">The dt totalizerinfo.</param>
        /// <param name="channelname">The channelname.</param>
        /// <returns></returns>
        internal List<string> FindTotalizerTagsForChannel(DataTable dtTotalizerinfo, string channelname)
        {
            // Collects the distinct trimmed values of column 1 from rows whose Source Tag equals
            // the channel; ConstructF0DataTable makes one column per value.
            List<string> totalizerTags = new List<string>();
            // A null channel name is searched as an empty string.
            string strSelectStmt = "[Source Tag]= '" + (channelname ?? string.Empty).Replace("'", "''") + "'";
            DataRow[] foundRows = dtTotalizerinfo.Select(strSelectStmt);
            foreach (DataRow dataRow in foundRows)
            {
                // The duplicate check and the stored value both use the trimmed value.
                if (!totalizerTags.Contains(dataRow.ItemArray[1].ToString().Trim()))
                {
                    totalizerTags.Add(dataRow.ItemArray[1].ToString().Trim());
                }
            }
            return totalizerTags;
        }


        /// <summary>
        /// Format the Instantaneous Value of a channel
        /// </summary>
        /// <param name="pointPairValue">PointPair intantaneous value</param>
        /// <param name="units">The units.</param>
        /// <param name="timeDifference">The time difference.</param>
        /// <param name="postiveOrNagetiveDifference">if set to <c>true</c> [postive or nagetive difference].</param>
        /// <returns></returns>
        internal string InstantaneousChannelFormat(double pointPairValue, string units, TimeSpan timeDifference, bool postiveOrNagetiveDifference)
        {
            // The result is the value's string form, a space and the unit; for example, 12.5 and
            // "m3/h" give "12.5 m3/h".
            return Convert.ToString(pointPairValue) + " " + units;
        }

        /// <summary>
        /// Formats the string.
        /// </summary>
        /// <param name="batchTotalValue">The batch total value.</param>
        /// <param name="units">The units.</param>
        /// <returns></returns>
        internal string BatchTotalFormat(string batchTotalValue, string units)
        {
            // Joins the value and unit with a space; for example, "340" and "kg" give "340 kg".
            return batchTotalValue + " " + units;
        }

        /// <summary>
        /// Parses the F0Total file.
        /// </summary>
        /// <returns></returns>
        internal DataTable ParseF0TotalizerFile(string fileName, out DataFileHeader fileHeader)
        {
            // Parsing is passed to TotalizerLogParser, which also fills fileHeader.
            TotalizerLogParser totalizerLogParser = new TotalizerLogParser();
            DataTable data = totalizerLogParser.ParseF0TotalizerFile(fileName, out fileHeader);
            return data;
        }

        /// <summary>
        /// Finds the channels with totalizer.
        /// </summary>
        /// <param name="dtTotalizer">The dt totalizer.</param>
        /// <returns></returns>
        internal List<string> FindChannelsWithTotalizer(DataTable dtTotalizer)
        {
            if (dtTotalizer == null)
            {
                return null;
            }

            List<string> channels = new List<string>();
            // DefaultView.ToTable with distinct set to true keeps one row per Source Tag value.
            DataTable dt = dtTotalizer.DefaultView.ToTable(true, "Source Tag");
            foreach (DataRow dr in dt.Rows)
            {
                channels.Add(dr["Source Tag"].ToString());
            }

            // Returns null, not an empty list, when no tags are found.
            return channels.Count == 0 ? null : channels;
        }


        /// <summary>
        /// Lists all the channels that doesn't have Batchtotal as channels 
        /// created from the logger logs.
        /// </summary>
        /// <param name="arrLstWithBatchTotal">The arr LST no total.</param>
        /// <returns></returns>
        public List<string> ListOfChannelsWithoutBatchTotal(List<string> arrLstWithBatchTotal)
        {
            #region Filling the channels.
            // Null input or an empty list returns null and leaves ChannelCollection untouched.
            if (arrLstWithBatchTotal == null || arrLstWithBatchTotal.Count == 0)
            {
                return null;
            }

            // Walks every trace with the same running count as the load loop, so CSV headers
            // resolve the same way.
            int totalTraceCount = 0;
            List<string> channelListCreatedAsChart = new List<string>();
            for (int i = 0; i < _chartData.Count; i++)
            {
                PointPairListWithHeader pointPairListWithHeader = _chartData[i];
                for (int j = 0; j < pointPairListWithHeader.pointPairList.Length; j++)
                {
                    ChannelHeader channelHeader = new ChannelHeader();
                    // Assign the channel header based on filetype

                    AssignChannelHeader(pointPairListWithHeader, ref channelHeader, j, totalTraceCount);

                    FilterType fType = channelHeader.ChannelFilterType;
                    if (fType != FilterType.MassFlow || fType != FilterType.MassTotalizer)
                    {
                        // Membership is tested with ShortTag, while the name added falls back to
                        // ChannelName or Tag when ShortTag is empty.
                        if (!arrLstWithBatchTotal.Contains(channelHeader.ShortTag))
                        {

                            if (!string.IsNullOrEmpty(channelHeader.ShortTag))
                            {
                                channelListCreatedAsChart.Add(channelHeader.ShortTag);
                            }
                            else if (!string.IsNullOrEmpty(channelHeader.ChannelName))
                            {
                                channelListCreatedAsChart.Add(channelHeader.ChannelName);
                            }
                            else
                            {
                                channelListCreatedAsChart.Add(channelHeader.Tag);
                            }
                        }
                    }

                    // Storing channel short tag 
                    if (!string.IsNullOrEmpty(channelHeader.ShortTag))
                    {
                        // Every trace's name is appended, whether or not it was listed above.
                        // Nothing in this method clears ChannelCollection, so each call adds all
                        // names again.
                        ChannelCollection.Add(channelHeader.ShortTag);
                    }
                    else if (!string.IsNullOrEmpty(channelHeader.ChannelName))
                    {
                        ChannelCollection.Add(channelHeader.ChannelName);
                    }
                    else
                    {
                        ChannelCollection.Add(channelHeader.Tag);
                    }
                    totalTraceCount++;
                }
            }
            #endregion

            return channelListCreatedAsChart;

        }

        /// <summary>
        /// Lists all channels created as chart.
        /// </summary>
        /// <returns></returns>
        public List<string> ListAllChannelsCreatedAsChart()
        {
            // The parameterless constructor leaves _chartData null, which leads to this return.
            if (_chartData == null)
            {
                return null;
            }

            // One name per trace across all sources, in trace order, with duplicates kept. Names
            // use the same fallback as the load loop.
            List<string> channelListCreatedAsChart = new List<string>();
            int totalTraceCount = 0;
            for (int i = 0; i < _chartData.Count; i++)
            {
                PointPairListWithHeader pointPairListWithHeader = _chartData[i];

                for (int j = 0; j < pointPairListWithHeader.pointPairList.Length; j++)
                {
                    ChannelHeader channelHeader = new ChannelHeader();

                    // Assign the channel header based on filetype
                    AssignChannelHeader(pointPairListWithHeader, ref channelHeader, j, totalTraceCount);

                    if (!string.IsNullOrEmpty(channelHeader.ShortTag))
                    {
                        channelListCreatedAsChart.Add(channelHeader.ShortTag);
                    }
                    else if (!string.IsNullOrEmpty(channelHeader.ChannelName))
                    {
                        channelListCreatedAsChart.Add(channelHeader.ChannelName);
                    }
                    else
                    {
                        channelListCreatedAsChart.Add(channelHeader.Tag);
                    }

                    totalTraceCount++;
                }
            }
            return channelListCreatedAsChart;

        }

        /// <summary>
        /// Constructs the F0 data table with initial columns.
        /// </summary>
        /// <param name="dtTotalizerinfo">The datatable totalizerinfo.</param>
        /// <returns></returns>
        public DataTable ConstructF0DataTable(DataTable dtTotalizerinfo)
        {
            // Returns null for a missing or empty table; otherwise it sets both channel list
            // fields as a side effect.
            if (dtTotalizerinfo == null || dtTotalizerinfo.Rows.Count == 0)
            {
                return null;
            }
            DataTable dt = new DataTable();
            ChannelListwithBatchTotal = FindChannelsWithTotalizer(dtTotalizerinfo);
            if (ChannelListwithBatchTotal.Count == 0)
            {
                return null;
            }

            List<string> channelCreatedAsChart = ListAllChannelsCreatedAsChart();

            // Layout example: batch-total channel A with batch start times t1 and t2, plus plain
            // channel B, gives F0TotalizerDateTime, A, t1-:A, t2-:A, B, then the event type,
            // Instrument and PG columns.
            dt.Columns.Add("F0TotalizerDateTime", typeof(DateTime));
            foreach (string channel in ChannelListwithBatchTotal)
            {
                // Batch-total channels that are not on the chart get no columns, so the load loop
                // finds no column index for them.
                if (channelCreatedAsChart.Contains(channel))
                {
                    dt.Columns.Add(channel, typeof(string));
                    List<string> batchStartTimes = FindTotalizerTagsForChannel(dtTotalizerinfo, channel);
                    foreach (string batchStartTime in batchStartTimes)
                    {
                        dt.Columns.Add(batchStartTime + "-:" + channel, typeof(string));
                    }
                }
            }

            ChannelListwithOutBatchTotal = ListOfChannelsWithoutBatchTotal(ChannelListwithBatchTotal);
            if (ChannelListwithOutBatchTotal.Count > 0)
            {
                foreach (string channel in ChannelListwithOutBatchTotal)
                {
                    try
                    {
                        // Adding a name that is already a column throws; the exception is only
                        // traced, and that channel's values go to the existing column found by
                        // IndexOf.
                        dt.Columns.Add(channel);
                    }
                    catch (Exception)
                    {
                        Trace.Write("Chart contains duplicate channels with same name");
                    }
                }
            }

            // These three columns must stay last, because the load loop writes them at
            // Columns.Count minus 3, 2 and 1.
            dt.Columns.Add(DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("event_type"), typeof(string));
            dt.Columns.Add("Instrument");
            dt.Columns.Add("PG");
            return dt;
        }
    }
}
