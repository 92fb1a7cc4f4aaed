// This is a Partial Class
#region References

using System;
using System.Xml.XPath;
using System.Windows.Forms;

using Telerik.WinControls.UI;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro_Utility;
using DataManagerPro.DataAccess;
using LightGraph;
using ZedGraph;
using Microsoft.VisualBasic;
using ValueIndicator;
using System.Drawing;
using LogManager;
#endregion
namespace DataManagerProfessional
{
 public partial class HiDataChart : Form
    {
#region ValueIndicatorUserControl
        /// <summary>
        /// Configures one of 24 value-indicator controls on the chart form so that it shows a
        /// single plotted channel, then passes the same inputs on to ShowHideValueIndicatorText.
        /// Two indexes drive the work, and they are independent of each other. indicatorIndex picks
        /// both the control and the row at indicatorIndex - 1 of
        /// serializableObject.dataTableTraceList, which supplies the colour and the original range.
        /// pointPairCount picks the entry at pointPairCount - 1 of fileHeader.ChannelHeaderData,
        /// which supplies the tag and the unit. Each case enables the control, sets its tag, checks
        /// it, and sets its colour, unit and range text, always in that order.
        /// </summary>
        public void EnableValueIndicator(int indicatorIndex, DataFileHeader fileHeader, int pointPairCount, PointPairListWithHeader pointPairWithHeader, int csvChannelCount)
        {
            // Only a matching case assigns range, and each case overwrites it, so no text carries
            // over from an earlier call; for an index outside 1 to 24 it stays empty and is never
            // used.
            string range = string.Empty;
            // Reads the colour by column position 11, not by name, so reordering the trace table's
            // columns changes what is read. The stored integer is a packed ARGB value, e.g.
            // -16776961 (0xFF0000FF) gives opaque blue. This runs before the switch, so
            // indicatorIndex 0 fails here on Rows[-1] even though no case would match.
            Color valColor = Color.FromArgb(Convert.ToInt32(serializableObject.dataTableTraceList.Rows[indicatorIndex - 1][11]));
            // Each value from 1 to 24 has its own case naming its control field directly; there is
            // no default branch, so any other value returns silently once the colour read has
            // succeeded.
            switch (indicatorIndex)
            {
                // Every case repeats the same steps and differs only in the control field, so a
                // change to one step has to be made in all 24 cases to keep the indicators
                // consistent.
                case 1:
                    // The control is enabled before it is checked and filled in, so when the
                    // switch matches, a control left disabled earlier comes back usable.
                    this.valueIndicatorControl1.Enabled = true;
                    // A null or empty ShortTag falls back to ChannelName, e.g. ShortTag "" and
                    // ChannelName "Temp 1" give "Temp 1", while ShortTag "T1" gives "T1" whatever
                    // the name is.
                    this.valueIndicatorControl1.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    // Checked is set to true on every call, so configuring an indicator always
                    // marks it as selected again, whatever state the user left it in.
                    this.valueIndicatorControl1.Checked = true;
                    // valColor comes from the trace row for this slot, not from the channel
                    // header, so the colour follows the indicator position rather than the
                    // channel.
                    this.valueIndicatorControl1.ChannelColor = valColor;
                    // The unit comes from the same header entry as the tag, so both always
                    // describe the channel at position pointPairCount.
                    this.valueIndicatorControl1.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // The DataRow indexer returns objects that the concatenation turns into text,
                    // e.g. low 0 and high 100 give "(0 - 100)"; a DBNull value becomes an empty
                    // string, giving "( - )" when both are missing.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " + 
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl1.range = range;
                    // The call comes after all six properties are set, and it receives the raw
                    // indicatorIndex and pointPairCount, not the zero-based values used above.
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 2 reads trace row 1 for its colour and range, whatever channel
                // pointPairCount names; slot and channel do not have to match.
                case 2:
                    this.valueIndicatorControl2.Enabled = true;
                    // pointPairCount is treated as one-based here, so a value of 0 asks for entry
                    // -1 of ChannelHeaderData and fails before the control is changed any further.
                    this.valueIndicatorControl2.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl2.Checked = true;
                    this.valueIndicatorControl2.ChannelColor = valColor;
                    this.valueIndicatorControl2.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // The range columns are read by name, unlike the colour column above, so
                    // renaming "OriginalRangeLow" or "OriginalRangeHigh" in the trace table breaks
                    // every case at this step.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                              serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl2.range = range;
                    // The last two arguments are only passed on; this method reads neither
                    // pointPairWithHeader nor csvChannelCount itself.
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Example: indicatorIndex 3 with pointPairCount 7 configures
                // valueIndicatorControl3 using trace row 2 and header entry 6.
                case 3:
                    this.valueIndicatorControl3.Enabled = true;
                    // If ChannelHeaderData has fewer than pointPairCount entries, this lookup
                    // throws and leaves slot 3 enabled but with its remaining properties
                    // unchanged.
                    this.valueIndicatorControl3.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl3.Checked = true;
                    this.valueIndicatorControl3.ChannelColor = valColor;
                    this.valueIndicatorControl3.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Numeric range values are turned into text with the current culture, so on a
                    // system with a comma decimal separator 0.5 appears as "0,5" in the range
                    // text.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl3.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 4 takes trace row 3; the trace table therefore needs at least
                // indicatorIndex rows, or the colour read above fails before this case is reached.
                case 4:
                    this.valueIndicatorControl4.Enabled = true;
                    // The header entry is looked up again on each property line rather than
                    // cached, so all lookups in a case read the same entry only as long as
                    // fileHeader is not changed while they run.
                    this.valueIndicatorControl4.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl4.Checked = true;
                    this.valueIndicatorControl4.ChannelColor = valColor;
                    this.valueIndicatorControl4.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                               serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl4.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // For slot 5 the control, the trace row (4) and the forwarded index (5) all come
                // from the same indicatorIndex, keeping the three in step.
                case 5:
                    this.valueIndicatorControl5.Enabled = true;
                    this.valueIndicatorControl5.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl5.Checked = true;
                    this.valueIndicatorControl5.ChannelColor = valColor;
                    this.valueIndicatorControl5.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Row indicatorIndex - 1 is used for both range columns, so low and high
                    // always come from the same trace entry as the colour.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl5.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 6 follows the same order; moving the ShowHideValueIndicatorText call above
                // the property assignments would hand it a control that is not yet filled in.
                case 6:
                    this.valueIndicatorControl6.Enabled = true;
                    this.valueIndicatorControl6.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl6.Checked = true;
                    this.valueIndicatorControl6.ChannelColor = valColor;
                    this.valueIndicatorControl6.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " + 
                                                              serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl6.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 7 uses trace row 6; an empty trace table makes every slot fail at the
                // colour read before reaching here.
                case 7:
                    this.valueIndicatorControl7.Enabled = true;
                    this.valueIndicatorControl7.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl7.Checked = true;
                    this.valueIndicatorControl7.ChannelColor = valColor;
                    this.valueIndicatorControl7.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // The text is written whole, in brackets, and not parsed back anywhere in this
                    // method; the control receives only the string.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl7.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 8 repeats the pattern; the tag fallback, unit and range all depend on the
                // same two indexes as in slot 1.
                case 8:
                    this.valueIndicatorControl8.Enabled = true;
                    this.valueIndicatorControl8.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl8.Checked = true;
                    this.valueIndicatorControl8.ChannelColor = valColor;
                    this.valueIndicatorControl8.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Example for slot 8: row 7 holding low -10 and high 10 produces "(-10 - 10)",
                    // the separator being the fixed text " - ".
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl8.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 9 reads trace row 8; the trace row count, not the number of header
                // channels, limits which slots can be configured.
                case 9:
                    this.valueIndicatorControl9.Enabled = true;
                    this.valueIndicatorControl9.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl9.Checked = true;
                    this.valueIndicatorControl9.ChannelColor = valColor;
                    this.valueIndicatorControl9.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                               serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl9.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // From slot 10 onward the control numbers have two digits, and the trace row is
                // still indicatorIndex - 1, e.g. row 9 here.
                case 10:
                    this.valueIndicatorControl10.Enabled = true;
                    this.valueIndicatorControl10.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl10.Checked = true;
                    this.valueIndicatorControl10.ChannelColor = valColor;
                    this.valueIndicatorControl10.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Slot 10's range comes from row 9; a header with fewer channels than slots
                    // does not affect this step, which reads only the trace table.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                  serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl10.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 11 reads trace row 10, and its tag and unit come from the header entry
                // chosen by pointPairCount.
                case 11:
                    this.valueIndicatorControl11.Enabled = true;
                    this.valueIndicatorControl11.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl11.Checked = true;
                    this.valueIndicatorControl11.ChannelColor = valColor;
                    this.valueIndicatorControl11.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Both range reads use the same row indexer, so an out-of-range indicatorIndex
                    // would already have failed at the colour step and cannot reach this point.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                  serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl11.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 12 behaves like every other slot; controls 13 to 24 are reached only with
                // indicatorIndex values of 13 or more.
                case 12:
                    this.valueIndicatorControl12.Enabled = true;
                    this.valueIndicatorControl12.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl12.Checked = true;
                    this.valueIndicatorControl12.ChannelColor = valColor;
                    this.valueIndicatorControl12.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Slot 12's bracketed range text comes from trace row 11.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl12.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 13 reads trace row 12; the forwarded call below passes its arguments in the
                // same order as every other case.
                case 13:
                    this.valueIndicatorControl13.Enabled = true;
                    this.valueIndicatorControl13.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl13.Checked = true;
                    this.valueIndicatorControl13.ChannelColor = valColor;
                    this.valueIndicatorControl13.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // A stored high below the low is shown as it is, e.g. "(50 - 0)"; the two
                    // values are not compared or reordered.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl13.range = range;
                    ShowHideValueIndicatorText(indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 14 reads trace row 13 and follows the same six steps.
                case 14:
                    this.valueIndicatorControl14.Enabled = true;
                    this.valueIndicatorControl14.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl14.Checked = true;
                    this.valueIndicatorControl14.ChannelColor = valColor;
                    this.valueIndicatorControl14.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " + 
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl14.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 15 reads trace row 14; calling the method twice for the same slot simply
                // overwrites every property with the current values.
                case 15:
                    this.valueIndicatorControl15.Enabled = true;
                    this.valueIndicatorControl15.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl15.Checked = true;
                    this.valueIndicatorControl15.ChannelColor = valColor;
                    this.valueIndicatorControl15.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // As in every case, the range shows the original low and high columns, not any
                    // rescaled values held elsewhere in the row.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl15.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 16 reads trace row 15.
                case 16:
                    this.valueIndicatorControl16.Enabled = true;
                    this.valueIndicatorControl16.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl16.Checked = true;
                    this.valueIndicatorControl16.ChannelColor = valColor;
                    this.valueIndicatorControl16.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl16.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 17 reads trace row 16.
                case 17:
                    this.valueIndicatorControl17.Enabled = true;
                    this.valueIndicatorControl17.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl17.Checked = true;
                    this.valueIndicatorControl17.ChannelColor = valColor;
                    this.valueIndicatorControl17.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // Range text for slot 17 is built from trace row 16.
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl17.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 18 reads trace row 17.
                case 18:
                    this.valueIndicatorControl18.Enabled = true;
                    this.valueIndicatorControl18.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl18.Checked = true;
                    this.valueIndicatorControl18.ChannelColor = valColor;
                    this.valueIndicatorControl18.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl18.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 19 reads trace row 18.
                case 19:
                    this.valueIndicatorControl19.Enabled = true;
                    this.valueIndicatorControl19.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl19.Checked = true;
                    this.valueIndicatorControl19.ChannelColor = valColor;
                    this.valueIndicatorControl19.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl19.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 20 reads trace row 19.
                case 20:
                    this.valueIndicatorControl20.Enabled = true;
                    this.valueIndicatorControl20.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl20.Checked = true;
                    this.valueIndicatorControl20.ChannelColor = valColor;
                    this.valueIndicatorControl20.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl20.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 21 reads trace row 20; its forwarded call matches the other cases apart
                // from whitespace.
                case 21:
                    this.valueIndicatorControl21.Enabled = true;
                    this.valueIndicatorControl21.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl21.Checked = true;
                    this.valueIndicatorControl21.ChannelColor = valColor;
                    this.valueIndicatorControl21.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl21.range = range;
                    ShowHideValueIndicatorText(indicatorIndex, pointPairCount, pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 22 reads trace row 21.
                case 22:
                    this.valueIndicatorControl22.Enabled = true;
                    this.valueIndicatorControl22.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl22.Checked = true;
                    this.valueIndicatorControl22.ChannelColor = valColor;
                    this.valueIndicatorControl22.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl22.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 23 reads trace row 22.
                case 23:
                    this.valueIndicatorControl23.Enabled = true;
                    this.valueIndicatorControl23.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl23.Checked = true;
                    this.valueIndicatorControl23.ChannelColor = valColor;
                    this.valueIndicatorControl23.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"] + ")";
                    this.valueIndicatorControl23.range = range;
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
                // Slot 24 is the highest handled, so the trace table needs at least 24 rows for
                // it; indicatorIndex 25 or more changes no control.
                case 24:
                    this.valueIndicatorControl24.Enabled = true;
                    this.valueIndicatorControl24.ChannelTag = string.IsNullOrEmpty(fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag) ? fileHeader.ChannelHeaderData[pointPairCount - 1].ChannelName : fileHeader.ChannelHeaderData[pointPairCount - 1].ShortTag;
                    this.valueIndicatorControl24.Checked = true;
                    this.valueIndicatorControl24.ChannelColor = valColor;
                    this.valueIndicatorControl24.Unit = fileHeader.ChannelHeaderData[pointPairCount - 1].Unit;
                    // The closing bracket here is joined without spaces, but the resulting text is
                    // the same as in the other cases, e.g. "(0 - 100)".
                    range = "(" + serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeLow"] + " - " +
                                                                serializableObject.dataTableTraceList.Rows[indicatorIndex - 1]["OriginalRangeHigh"]+")";
                    this.valueIndicatorControl24.range = range;
                    // After slot 24 the switch ends with no fallback, so this forwarded call is
                    // the last thing the method does for the highest slot.
                    ShowHideValueIndicatorText(indicatorIndex,  pointPairCount ,pointPairWithHeader, csvChannelCount);
                    break;
            }
        }
        #endregion
    }
}
