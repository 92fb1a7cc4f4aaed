/*
 * Helpers for the chart and table views. One method writes a vertical text label onto a chart
 * control, and another turns off its interactive features. Others read a trace-list DataTable by
 * row position and by column name or index. The column order that CreateTraceListTableStructure
 * sets is what lets GetMaxMinTraceCountBeforeTraceCount and IsPolyObjVisible read columns 18 and
 * 6. IsPolyObjVisible rebuilds a text key from a file header and trace row, and finds the PolyObj
 * whose Tag equals that key. The remaining static and instance methods only build empty DataTables
 * with fixed column layouts for the audit, alarm and totalizer log views.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.DTO;

namespace DataManagerProfessional.Classes
{
    public class HiDataChartHelper
    {
        /// <summary>
        /// Puts the message on the master pane as a bold, 10-point vertical label in the given
        /// color, with no border or fill.
        /// </summary>
        public void DisplayFileSignature(string message, LightGraphControl zedGraphControl, Color color)
        {
            // Clearing the whole list removes every object already on the master pane, not only an
            // earlier signature, so the new label is the only master-pane object afterwards.
            zedGraphControl.MasterPane.GraphObjList.Clear();

            // Position (1, 1) in pane-fraction coordinates (the frame of a master pane's objects)
            // is the bottom-right corner of the chart control. Right/bottom alignment and a 90
            // degree angle make the text run upward along the right edge.
            var text = new TextObj(message, 1, 1);
            text.Location.CoordinateFrame = CoordType.PaneFraction;
            text.FontSpec.Angle = 90;
            text.FontSpec.FontColor = color;
            text.FontSpec.IsBold = true;
            text.FontSpec.Size = 10;
            text.FontSpec.Border.IsVisible = false;
            text.FontSpec.Fill.IsVisible = false;
            text.Location.AlignH = AlignH.Right;
            text.Location.AlignV = AlignV.Bottom;
            // H_BehindAll puts the label below all other graph objects, so the curves and axes
            // draw over it where they overlap.
            text.ZOrder = ZOrder.H_BehindAll;

            zedGraphControl.MasterPane.GraphObjList.Add(text);
        }

        /// <summary>
        /// Turns off horizontal and vertical zoom and pan, chart signing, and both point-value and
        /// cursor-value display on the control. It leaves every other control setting as it is.
        /// </summary>
        public void CancelAllChartOperations(LightGraphControl zedGraphControl)
        {
            zedGraphControl.IsEnableHZoom = false;
            zedGraphControl.IsEnableVZoom = false;
            zedGraphControl.IsEnableHPan = false;
            zedGraphControl.IsEnableVPan = false;
            zedGraphControl.IsChartSigning = false;
            zedGraphControl.IsShowPointValues = false;
            zedGraphControl.IsShowCursorValues = false;
        }

        /// <summary>
        /// i is one-based: row i-1 of the trace list is checked, so i = 1 tests the first row. The
        /// method returns true only if that row's ChannelType is Digital. It returns false when i
        /// is 0 or larger than the row count, because no row index matches then.
        /// </summary>
        internal bool IsDigitalChannel(int i, DataTable dataTableTraceList)
        {
            for (int rowLoop = 0; rowLoop < dataTableTraceList.Rows.Count; rowLoop++)
            {
                var channeltype = (ChannelType)dataTableTraceList.Rows[rowLoop]["ChannelType"];
            
                if (rowLoop == i - 1)
                {
                    return channeltype == ChannelType.Digital;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the trace-list rows before curveIndex whose filter type is MaxMin. For example,
        /// with filter types MaxMin, other, MaxMin in rows 0 to 2 and curveIndex 3, the result is
        /// 2; row curveIndex itself is never counted. curveIndex must not exceed the row count.
        /// </summary>
        internal int GetMaxMinTraceCountBeforeTraceCount(int curveIndex, DataTable dataTableTraceList)
        {
            int count = 0;
            for (var curveLoop = 0; curveLoop < curveIndex; curveLoop++)
            {
                // Column 18 is FilterType in the layout built by CreateTraceListTableStructure;
                // Convert.ToInt32 turns the stored value into the enum's number.
                var filtertype = (FilterType) Convert.ToInt32(dataTableTraceList.Rows[curveLoop][18]);//filterTypeColumnIndex
                if (filtertype == FilterType.MaxMin)
                {
                    count = count + 1;
                }
            }
           return count;
        }

        /// <summary>
        /// Rebuilds the Tag key of the MaxMin PolyObj that belongs to the given curve, and returns
        /// that object's IsVisible. It returns false if no PolyObj in PolyGraphObjList has that
        /// Tag. The header comes from ArChartList and the file name from trace-list column 6
        /// (FileName), both at the same curveIndex.
        /// </summary>
        internal bool IsPolyObjVisible(int curveIndex, ChartPolyObjectInfo chartPolyObjectInfo)
        {
            var isPolyObjvisible = false;
            var pointPairListWithHeader = (PointPairListWithHeader)chartPolyObjectInfo.ArChartList[curveIndex];
            var dataFileHeader = pointPairListWithHeader.dataFileHeader;
            var filepath = string.Empty;

            FileHeaderManager headerManager = null;
            // In an opened package no header manager is made and filepath stays empty, so the key
            // ends with no file name.
            if (!chartPolyObjectInfo.IsOpenPackage)
            {
                filepath = chartPolyObjectInfo.DataTableTraceList.Rows[curveIndex][6].ToString();
                headerManager = new FileHeaderManager(filepath);
            }
            
            // The key uses channel 0 unless the trace is a CSV channel data file outside a
            // package.
            var index = 0;
            if (headerManager != null && headerManager.FileType != ArchivedFileTypes.CsvChannelDataFile)
            {
                index = 0;
            }
            else if (chartPolyObjectInfo.IsOpenPackage)
            {
                index = 0;
            }
            else
            {
                // For a CSV channel data file, the key uses the first channel-status tag, in key
                // order, that also appears among the header's channel tags. The index is that
                // tag's position in ChannelHeaderData, or stays 0 if no tag matches.
                var dataparser = new CsvAnalogFileParser();
                dataparser.ReadFileHeader(filepath);
                var channelTagReadFromFile = false;

                foreach (var channelTag in dataparser.ChannelStatus.Keys)
                {
                    for (var channelHeaderLoop = 0; channelHeaderLoop < dataFileHeader.ChannelHeaderData.Length; channelHeaderLoop++)
                    {
                        if (channelTag == dataFileHeader.ChannelHeaderData[channelHeaderLoop].Tag)
                        {
                            index = channelHeaderLoop;
                            channelTagReadFromFile = true;
                            break;
                        }
                    }
                    if (channelTagReadFromFile)
                    {
                        break;
                    }
                }
            }

            // The daylight-saving flag is forced to false for CSV channel data files and is taken
            // from the header otherwise.
            var isDSTFile = headerManager != null && headerManager.FileType == ArchivedFileTypes.CsvChannelDataFile
                                ? false
                                : dataFileHeader.IsDaylightSavingFile;


            // Fields are comma separated, except that the bool text is joined straight to the file
            // path. With serial 123, tag TI1, group PG1 and channel CH1 in a package, the key is
            // "MaxMin,123,TI1,PG1,CH1,False".
            var objectKey = "MaxMin," +
                                dataFileHeader.InstrumentSerialNumber + "," +
                                dataFileHeader.InstrumentTag + "," +
                                dataFileHeader.ProcessGroupName + "," +
                                dataFileHeader.ChannelHeaderData[index].Tag + "," +
                                isDSTFile + filepath;

            // The header manager is closed only after its FileType has been read for the
            // daylight-saving flag.
            if (headerManager != null)
            {
                headerManager.CloseFiles();
            }

            // Only objects of exactly type PolyObj count; subclasses do not. The loop does not
            // stop at the first match, so if several match, the last one decides the result.
            foreach (GraphObj polyGraphObj in chartPolyObjectInfo.PolyGraphObjList)
            {
                if (polyGraphObj.GetType() == typeof(PolyObj) && 
                    polyGraphObj.Tag != null &&
                    polyGraphObj.Tag.ToString() == objectKey)
                {
                    isPolyObjvisible = polyGraphObj.IsVisible;
                }
            }

            return isPolyObjvisible;
        }

        /// <summary>
        /// Each table starts with a typed DateTime column named DateTime1. Every name added without
        /// a type becomes a string column, and the new table has no rows.
        /// </summary>
        internal static  DataTable CreateAuditLogTableStructure()
        {
            var datatable = new DataTable{Columns = { { "DateTime1", typeof(DateTime) },
                                         "Event",  
                                         "Description",                                          
                                         "Operator Id",
                                         "Instrument"
                                        }
            };
            return datatable;
        }

        /// <summary>
        /// Same layout rule as the audit log table: a DateTime first column, then string columns in
        /// this order.
        /// </summary>
        internal DataTable CreateAlarmLogTableStructure()
        {
            var datatable = new DataTable{Columns = { { "DateTime1", typeof(DateTime) },
                                         "Type",  
                                         "Event Tag",
                                         "Source Tag",
                                         "Trip Value",
                                         "Units",
                                         "State",
                                         "Ack",
                                         "Instrument",
                                         "PG"
                                        }
            };
            return datatable;
        }

        /// <summary>
        /// The seventeen columns are all strings except DateTime1; max and min dates and times are
        /// kept as text.
        /// </summary>
        internal static DataTable CreateTotalizerLogTableStructure()
        {
            var datatable = new DataTable{Columns = { { "DateTime1", typeof(DateTime) },
                                         "Totalizer Tag",  
                                         "Source Tag",
                                         "Batch Total",
                                         "Total units",
                                         "Max Value",
                                         "Max date",
                                         "Max time",
                                         "Min Value",
                                         "Min date",
                                         "Min time",
                                         "Average",
                                         "Units",
                                         "Secure Total",
                                         "Events",
                                         "Instrument",
                                         "PG"
                                        }
            };
            return datatable;
        }

        /// <summary>
        /// Code elsewhere reads this table by column position, so reordering columns changes what
        /// index 6 (FileName) and index 18 (FilterType) refer to. FileList holds an ArrayList,
        /// StartDate and EndDate are DateTime, and ChannelType holds the enum. IsDigitalChannel
        /// reads the ChannelType column by name and casts it straight to the enum. All other
        /// columns are strings.
        /// </summary>
        internal static DataTable CreateTraceListTableStructure()
        {
            var dataTable = new DataTable
            {
                Columns ={
                          "ChartName",
                          "TraceID",
                          "InstrumentTag",
                          "SerialNumber",
                          "PG",
                          "ChannelTag",
                          "FileName",
                          "Range",
                          "Units",
                          "Color",
                          "Width",
                          "ColorValue",
                          "RangeLow",
                          "RangeHigh",
                          "Location",
                          "FileLoaded",
                          {"FileList", typeof(ArrayList)},
                          "IsFileTypeChanged",
                          "FilterType",
                          { "StartDate",typeof(DateTime)},
                          { "EndDate",typeof(DateTime)},
                          "OriginalRangeLow",
                          "OriginalRangeHigh",
                          {"ChannelType", typeof(ChannelType)},
                          "ChannelName"
                          }
            };
            return dataTable;
        }
    }
}
