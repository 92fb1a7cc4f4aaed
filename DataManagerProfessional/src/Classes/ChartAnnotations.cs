#region using directives

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using LightGraph;
using ZedGraph;

#endregion using directives

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Besides ChartAnnotationsInfo the class keeps no drawing state: every Add method writes
    /// markers straight into the GraphPane it is handed and records them in that field, so the
    /// later Show calls that toggle them must use the same instance. For binary serialization to
    /// work, ChartAnnotationsInfo must be serializable as well.
    /// </summary>
    [Serializable]
    public class ChartAnnotations
    {
        #region public members declaration

        /// <summary>
        /// Per-type marker lists (audit, alarm, batch, totalizer) that the Add methods append to
        /// and the Show methods iterate. Nothing in this class clears them, so calling an Add
        /// method again for the same chart adds a second set of entries alongside the first.
        /// </summary>
        public ChartAnnotationsInfo ChartAnnotationsInfo = new ChartAnnotationsInfo();

        #endregion public members declaration

        #region Audit log

        /// <summary>
        /// Get the Audit log position
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="chartAuditLogPosition"></param>
        /// <returns></returns>
        private static double GetAuditLogPosition(GraphPane pane, int chartAuditLogPosition)
        {
            // Returns the top edge of the audit marker column as a fraction of the chart height,
            // where 0 is the chart's top edge and 1 its bottom, matching the XScaleYChartFraction
            // locations the markers use. The result depends on the current pixel height of the
            // chart, so it must be computed after the pane is laid out.
            double alarmLogPosition;

            // Convert data coordinates of the upper left corner for GraphObj
            PointF topLeft = pane.GeneralTransform(0.0, 0.0, CoordType.ChartFraction);
            PointF bottomLeft = pane.GeneralTransform(0.0, 1.0, CoordType.ChartFraction);
            // Pixel distance between the chart's top and bottom edges, i.e. the chart height in
            // device units.
            double deviceheight = bottomLeft.Y - topLeft.Y;
            // Turns the 200-pixel height of a merged marker bitmap into a chart fraction. For a
            // chart 400 pixels tall this gives 200 / 400 = 0.5; for 800 pixels it gives 0.25. A
            // chart shorter than 200 pixels yields a value above 1.
            deviceheight = 200 / deviceheight;

            // Top puts the marker's upper edge at the chart top. Mid puts its lower edge on the
            // middle line (0.5 - 0.25 = 0.25 for an 800-pixel chart). Bottom puts its lower edge
            // on the chart bottom (1 - 0.25 = 0.75). Any other stored value falls back to Top.
            switch (chartAuditLogPosition)
            {
                case (int)AnnotationPosition.Top:
                    alarmLogPosition = (0);
                    break;
                case (int)AnnotationPosition.Mid:
                    alarmLogPosition = (0.5 - deviceheight);
                    break;
                case (int)AnnotationPosition.Bottom:
                    alarmLogPosition = (1 - deviceheight);
                    break;
                default:
                    alarmLogPosition = (0);
                    break;
            }

            return alarmLogPosition;
        }

        /// <summary>
        /// Add audit log annotation
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="annotationType"></param>
        /// <param name="graphics"></param>
        /// <param name="chartAnnotationsSettings"></param>
        /// <a name="annotationTable"></param>
        internal void AddAuditChartAnnotation(GraphPane pane, AnnotationType annotationType, Graphics graphics, ref ChartAnnotationsSettings chartAnnotationsSettings, DataTable annotationTable)
        {
            // previoustime starts at the current clock time, so the first drawn row is stacked
            // only if its own timestamp lies within clashingUnit seconds of now; otherwise it sits
            // at the default height.
            DateTime previoustime = DateTime.Now;
            Graphics graphics1 = graphics;
            // Smallest time gap, in whole seconds, that keeps two markers about 10 pixels apart at
            // the current zoom. It is used both to drop labels and to stack icons.
            float clashingUnit = GetClashingUnit(pane, graphics1);
            double auditAnnotationPosition = GetAuditLogPosition(pane, chartAnnotationsSettings.AuditLogPosition);

            // Keeps the unstacked height so that a run of close events can return to it once a gap
            // larger than clashingUnit appears.
            double defaultAuditPosition = auditAnnotationPosition;

            // Column 0 holds the event time as text, column 1 the event message and column 2 the
            // value used as the marker tag. Rows with an empty message are skipped completely and
            // do not update previoustime.
            for (int intDlCounter = 0; intDlCounter < annotationTable.Rows.Count; intDlCounter++)
            {
                bool isNearToLog = false;

                // The TextObj supplies the label text and font colour that are painted into the
                // marker bitmap; the colour comes from the audit colour setting as an ARGB
                // integer.
                var dlTagDescription = new ZedGraph.TextObj();
                if (!string.IsNullOrEmpty(annotationTable.Rows[intDlCounter][1].ToString()))
                {
                    dlTagDescription.FontSpec.Border.IsVisible = false;
                    dlTagDescription.FontSpec.Fill.IsVisible = false;
                    dlTagDescription.FontSpec.Size = 6;
                    dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartAnnotationsSettings.AuditLogColor);
                    dlTagDescription.FontSpec.IsBold = true;

                    string date = annotationTable.Rows[intDlCounter][0].ToString();
                    // DateTime.Parse uses the current culture, so the stored text must be in a
                    // format that culture accepts. Otherwise a FormatException leaves the method
                    // and no further markers are added.
                    var dt = DateTime.Parse(date);
                    // XDate converts the DateTime to the day-based double that the ZedGraph X axis
                    // uses, so t can be compared directly with XAxis.Scale.Min and Max.
                    double t = new XDate(dt);

                    // Looks one row ahead: if the next event lies within clashingUnit seconds in
                    // either direction, this marker is drawn as an icon only. With clashingUnit
                    // 36, rows at 10:00:00 and 10:00:30 give the first one no label, while the
                    // second keeps its label unless the row after it is close too.
                    int nextRow = intDlCounter + 1;
                    if (nextRow < annotationTable.Rows.Count)
                    {
                        string nextDate = annotationTable.Rows[nextRow][0].ToString();
                        var nextDt = DateTime.Parse(nextDate);
                        TimeSpan ts = nextDt - dt;
                        if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                        {
                            isNearToLog = true;
                        }
                    }
                    // TimeOfDay formats as hh:mm:ss and adds a fractional part only when the time
                    // has sub-second ticks.
                    dlTagDescription.Text = dt.TimeOfDay.ToString();

                    double zLoc;
                    double xLoc;
                    // Round trip through pixel space: zLoc comes back as the X-scale value at t,
                    // and that is what positions the marker horizontally below.
                    PointF p = pane.GeneralTransform(t, auditAnnotationPosition, CoordType.AxisXYScale);
                    pane.ReverseTransform(p, out zLoc, out xLoc);

                    string logMessage = annotationTable.Rows[intDlCounter][1].ToString();

                    // The icon is chosen from the message text. It is null when the embedded
                    // resource is not found, and MergeTextWithBitmap cannot draw a null image.
                    var dlImageObj = GetLogBitmap(logMessage);

                    var mergedBitmap = MergeTextWithBitmap(dlImageObj, isNearToLog ? string.Empty : dlTagDescription.Text, dlTagDescription.FontSpec.FontColor);
                    // Stacking compares with the previously drawn row, not the next one. Each
                    // close successor moves 0.03 of the chart height further up, because chart
                    // fractions grow downward. With a default of 0.5 and three rows 5 seconds
                    // apart under a 36-second unit, the heights are 0.5, 0.47 and 0.44, and the
                    // next row after a longer gap returns to 0.5.
                    TimeSpan difference = dt - previoustime;
                    if (Math.Abs(difference.TotalSeconds) <= clashingUnit)
                    {
                        auditAnnotationPosition = auditAnnotationPosition - 0.03;
                    }
                    else
                    {
                        auditAnnotationPosition = defaultAuditPosition;
                    }
                    // The Location size converts the bitmap's pixel size into XScaleYChartFraction
                    // units: width times the X span divided by the chart width in pixels, and
                    // height divided by the chart height in pixels. A 16x200 bitmap on a chart
                    // 1000 pixels wide spanning one hour (1/24 day) and 400 pixels high gets a
                    // width of about 0.00067 days (roughly 58 seconds) and a height of 0.5.
                    var dlChartImageObj = new ImageObj(mergedBitmap,
                                                       new System.Drawing.RectangleF(Convert.ToSingle(zLoc),
                                                                                     Convert.ToSingle(xLoc), 1, 100),
                                                       CoordType.AxisXYScale, AlignH.Right, AlignV.Top)
                                              {
                                                  // The Location set here replaces the rectangle
                                                  // passed to the constructor. Only zLoc and the
                                                  // stacked height decide where the icon is drawn.
                                                  // Its size is the image's own: an unscaled image
                                                  // is clipped to it, and Mono buffers it whole.
                                                  Location = new ZedGraph.Location(zLoc, auditAnnotationPosition, mergedBitmap.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width,
                                                                                     (double)mergedBitmap.Height / pane.Chart.Rect.Height,
                                                                                     CoordType.XScaleYChartFraction,
                                                                                     AlignH.Left, AlignV.Top)
                                              };

                    // IsShowThisAuditLog matches the tag against the localized event names, so
                    // column 2 must carry that same text for the category filters to apply.
                    dlChartImageObj.Tag = annotationTable.Rows[intDlCounter][2].ToString();
                    // Initial visibility follows the current filter settings; later changes go
                    // through ShowAnnotationAuditLog.
                    dlChartImageObj.IsVisible = IsShowThisAuditLog(dlChartImageObj, ref chartAnnotationsSettings);
                    dlChartImageObj.IsScaled = false;
                    dlChartImageObj.IsClippedToChartRect = true;

                    // calculate new Annotation point to display Text in proper line
                    p = pane.GeneralTransform(t, auditAnnotationPosition, CoordType.AxisXYScale);
                    pane.ReverseTransform(p, out zLoc, out xLoc);

                    dlTagDescription.Location = dlChartImageObj.Location;
                    dlTagDescription.Location.AlignV = AlignV.Bottom;
                    dlTagDescription.FontSpec.Angle = 90;
                    dlTagDescription.IsClippedToChartRect = true;

                    // Registering the marker in auditLogAnnotationList is what lets
                    // ShowAnnotationAuditLog find it again. previoustime moves on only after this
                    // point, so skipped rows never affect stacking.
                    ChartAnnotationsInfo.auditLogAnnotationList.Add(dlChartImageObj);
                    pane.GraphObjList.Add(dlChartImageObj);
                    previoustime = dt;
                }

            }
        }

        /// <summary>
        /// Add audit log annotation
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="annotationType"></param>
        /// <param name="graphics"></param>
        /// <param name="directoryName"></param>
        /// <param name="chartTraceInfo"></param>
        /// <param name="serializableObjects"></param>
        /// <a name="chartSettingsUiInfo"></param>
        internal DataSet AddAuditChartAnnotation(GraphPane pane, AnnotationType annotationType, Graphics graphics, string directoryName, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref ChartSettingsUIInfo chartSettingsUiInfo)
        {
            // Uses the same placement rules as the DataTable overload, but reads its rows from
            // audit files in directoryName and draws them only for traces whose file belongs to
            // the same instrument. Returns a DataSet whose single table is the parsed content of
            // the last audit file processed, or an empty DataSet when no file matches.
            DateTime previoustime = DateTime.Now;
            Graphics graphics1 = graphics;
            float clashingUnit = GetClashingUnit(pane, graphics1);
            var di = new DirectoryInfo(directoryName);
            // Takes only the top directory's names that match the *.A* pattern, such as files
            // whose extension starts with A; no further file-type check is made here.
            FileInfo[] files = di.GetFiles("*.A*", SearchOption.TopDirectoryOnly);
            var ds = new DataSet();
            if (files.Length == 0)
            {
                return ds;
            }

            double auditAnnotationPosition = GetAuditLogPosition(pane, chartSettingsUiInfo.annotationSettings.AuditLogPosition);

            double defaultAuditPosition = auditAnnotationPosition;

            // One parser serves all files; ReadFileHeader refreshes its fileHeader for each file
            // before the flag and instrument checks below read it.
            var auditLogParser = new AuditLogParser();
            for (int k = 0; k < files.Length; k++)
            {
                auditLogParser.ReadFileHeader(directoryName + @"\" + files[k].Name);
                bool isDaylightSaving = false;
                // The daylight flag applies to the whole file for non-PRIDERIX logs. PRIDERIX logs carry it
                // per row in column 2 instead.
                if (!auditLogParser.fileHeader.IsPRIDERIXFile)
                {
                    isDaylightSaving = Utility.IsDayLightSaving(directoryName + files[k].Name);
                }
                // Both parsers must return a table whose column 0 holds DateTime values and whose
                // column 1 holds the event message, since the row loop casts and reads them
                // directly. For PRIDERIX tables, column 2 must also hold boolean text.
                DataTable parsedTable = !auditLogParser.fileHeader.IsPRIDERIXFile ? AuditLogParser.ParseFile(directoryName + @"\" + files[k].Name) : new PRIDERIXAuditFileRecord(directoryName + @"\" + files[k].Name).ParsePRIDERIXLogForAnnotaions();
                // Clearing first keeps exactly one table in the DataSet, so ds.Tables[0] always
                // refers to the file being processed.
                ds.Tables.Clear();
                ds.Tables.Add(parsedTable);
                // arChartList and the rows of serializableObjects.dataTableTraceList are read with
                // the same index, so both must list the traces in the same order.
                for (int m = 0; m < chartTraceInfo.arChartList.Count; m++)
                {
                    PointPairListWithHeader pairs = (PointPairListWithHeader)chartTraceInfo.arChartList[m];
                    DataFileHeader header = pairs.dataFileHeader;

                    // Looks back over the earlier traces, reopening each one's file header from
                    // the path in column 6 of the trace table. If one of them has the same
                    // instrument serial number and tag, this trace is skipped, so one audit file
                    // yields a single set of markers per instrument however many of its traces are
                    // on the chart. Process group is not part of this comparison.
                    bool alreadyParsed = false;
                    if (m > 0)
                    {
                        for (int index = m - 1; index >= 0; index--)
                        {
                            string temp = serializableObjects.dataTableTraceList.Rows[index][6].ToString();

                            var tempFileHeader = new FileHeaderManager(temp);

                            if (header.InstrumentSerialNumber == tempFileHeader.InstrumentSerialNumber &&
                                header.InstrumentTag == tempFileHeader.InstrumentTag)
                            {
                                // The FileHeaderManager is closed on both the match and the
                                // no-match path before the loop moves on.
                                tempFileHeader.CloseFiles();
                                alreadyParsed = true;
                                break;
                            }
                            tempFileHeader.CloseFiles();
                        }
                    }

                    // A trace is also skipped when its instrument does not match the audit file's
                    // header, so markers appear only for the instrument that produced the file.
                    if (alreadyParsed ||
                        header.InstrumentSerialNumber != auditLogParser.fileHeader.InstrumentSerialNumber ||
                        header.InstrumentTag != auditLogParser.fileHeader.InstrumentTag)
                        continue;

                    // An empty parsed table ends the trace loop for this file and goes on to the
                    // next audit file in the directory.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        break;
                    }


                    // The rows of the file are drawn against the first matching trace of each
                    // instrument; the lookback above keeps later traces of that instrument from
                    // repeating them.
                    for (int intDlCounter = 0; intDlCounter < ds.Tables[0].Rows.Count; intDlCounter++)
                    {
                        bool isNearToLog = false;
                        var dlTagDescription = new ZedGraph.TextObj();
                        if (!string.IsNullOrEmpty(ds.Tables[0].Rows[intDlCounter][1].ToString()))
                        {
                            dlTagDescription.FontSpec.Border.IsVisible = false;
                            dlTagDescription.FontSpec.Fill.IsVisible = false;
                            dlTagDescription.FontSpec.Size = 6;
                            dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartSettingsUiInfo.annotationSettings.AuditLogColor);
                            dlTagDescription.FontSpec.IsBold = true;

                            // Unlike the DataTable overload, the time is cast straight from column
                            // 0, so the parsers must store DateTime values there; a string or
                            // DBNull would throw InvalidCastException.
                            var dt = (DateTime)ds.Tables[0].Rows[intDlCounter][0];
                            double t = new XDate(dt);

                            // Daylight correction runs only when daylight periods are known. The
                            // row time is first moved back an hour when the file or row is
                            // flagged, and that adjusted time is tested against each period. Only
                            // the plotted value t changes; dt keeps the logged time for the label
                            // and the clash checks.
                            if (serializableObjects.DLSavingStartTimeArray.Count > 0)
                            {
                                var matchedDateTime = dt;

                                if (auditLogParser.fileHeader.IsPRIDERIXFile)
                                {
                                    // PRIDERIX audit tables carry the per-row flag as text in
                                    // column 2. Convert.ToBoolean accepts only True or False, in
                                    // any casing, and throws FormatException for anything else.
                                    var daylightSavings = Convert.ToBoolean(ds.Tables[0].Rows[intDlCounter][2].ToString(), CultureInfo.InvariantCulture);
                                    if (daylightSavings)
                                    {
                                        matchedDateTime = matchedDateTime.AddHours(-1);
                                    }
                                }
                                else
                                {
                                    if (isDaylightSaving)
                                    {
                                        matchedDateTime = matchedDateTime.AddHours(-1);
                                    }
                                }

                                // DLSavingStartTimeArray and DLSavingEndTimeArray are read in
                                // parallel, so the end array needs at least as many entries as the
                                // start array. Bounds are inclusive and the first matching period
                                // wins. Example: a flagged row logged at 14:30 with a period from
                                // 10:00 to 18:00 that day is tested as 13:30, falls inside, and is
                                // plotted at 13:30; an unflagged row at 09:30 outside every period
                                // stays at 09:30.
                                for (int startEndCounter = 0; startEndCounter < serializableObjects.DLSavingStartTimeArray.Count; startEndCounter++)
                                {
                                    var dl1 = (DateTime)serializableObjects.DLSavingStartTimeArray[startEndCounter];
                                    var dl2 = (DateTime)serializableObjects.DLSavingEndTimeArray[startEndCounter];
                                    if (matchedDateTime.Ticks >= dl1.Ticks && matchedDateTime.Ticks <= dl2.Ticks)
                                    {
                                        t = new XDate(dt.AddHours(-1));
                                        break;
                                    }
                                }
                            }

                            // The look-ahead compares raw logged times, not the daylight-shifted
                            // plot positions.
                            int nextRow = intDlCounter + 1;
                            if (nextRow < ds.Tables[0].Rows.Count)
                            {
                                var nextDt = (DateTime)ds.Tables[0].Rows[nextRow][0];

                                TimeSpan ts = nextDt - dt;
                                if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                                {
                                    isNearToLog = true;
                                }
                            }
                            dlTagDescription.Text = dt.TimeOfDay.ToString();

                            double zLoc;
                            double xLoc;
                            PointF p = pane.GeneralTransform(t, auditAnnotationPosition, CoordType.AxisXYScale);
                            pane.ReverseTransform(p, out zLoc, out xLoc);

                            string logMessage = ds.Tables[0].Rows[intDlCounter][1].ToString();

                            Bitmap dlImageObj = GetLogBitmap(logMessage);

                            // When the label is kept it holds only the time of day; the icon
                            // conveys the event itself.
                            Bitmap mergedBitmap = MergeTextWithBitmap(dlImageObj, isNearToLog ? string.Empty : dlTagDescription.Text, dlTagDescription.FontSpec.FontColor);

                            TimeSpan difference = dt - previoustime;
                            if (Math.Abs(difference.TotalSeconds) <= clashingUnit)
                            {
                                auditAnnotationPosition = auditAnnotationPosition - 0.03;
                            }
                            else
                            {
                                auditAnnotationPosition = defaultAuditPosition;
                            }

                            var dlChartImageObj = new ImageObj(mergedBitmap,
                                                               new System.Drawing.RectangleF(Convert.ToSingle(zLoc),
                                                                                             Convert.ToSingle(xLoc), 1, 100),
                                                               CoordType.AxisXYScale, AlignH.Right, AlignV.Top)
                                                      {
                                                          Location = new ZedGraph.Location(zLoc, auditAnnotationPosition, mergedBitmap.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width,
                                                                                             (double)mergedBitmap.Height / pane.Chart.Rect.Height,
                                                                                             CoordType.XScaleYChartFraction,
                                                                                             AlignH.Left, AlignV.Top)
                                                      };

                            // Here the tag is the event message from column 1, the same text
                            // GetLogBitmap used to choose the icon.
                            dlChartImageObj.Tag = ds.Tables[0].Rows[intDlCounter][1].ToString();
                            // The settings are passed by reference, but IsShowThisAuditLog only
                            // reads them.
                            dlChartImageObj.IsVisible = IsShowThisAuditLog(dlChartImageObj, ref chartSettingsUiInfo.annotationSettings);
                            dlChartImageObj.IsScaled = false;
                            dlChartImageObj.IsClippedToChartRect = true;

                            p = pane.GeneralTransform(t, auditAnnotationPosition, CoordType.AxisXYScale);
                            pane.ReverseTransform(p, out zLoc, out xLoc);

                            dlTagDescription.Location = dlChartImageObj.Location;
                            dlTagDescription.Location.AlignV = AlignV.Bottom;
                            dlTagDescription.FontSpec.Angle = 90;
                            dlTagDescription.IsClippedToChartRect = true;
                            // The marker is registered and drawn exactly as in the DataTable
                            // overload, and previoustime advances only for drawn rows.
                            ChartAnnotationsInfo.auditLogAnnotationList.Add(dlChartImageObj);
                            pane.GraphObjList.Add(dlChartImageObj);
                            previoustime = dt;
                        }
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// if this file return true otherwise return false
        /// </summary>
        /// <param name="annotationImage"></param>
        /// <param name="chartAnnotationsSettings"></param>
        /// <returns></returns>
        private bool IsShowThisAuditLog(ImageObj annotationImage, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {

            if (chartAnnotationsSettings.IsAllAuditEvents)
            {
                return true;
            }

            if (annotationImage.Tag.ToString() == LanguageStringManager.GetNlsString("config_changed"))
            {
                if (chartAnnotationsSettings.IsConfigChange)
                {
                    return true;
                }
                return false;
            }

            if (annotationImage.Tag.ToString() == LanguageStringManager.GetNlsString("time_slash_date_changed"))
            {
                if (chartAnnotationsSettings.IsDateTimeChange)
                {
                    return true;
                }
                return false;
            }

            if (annotationImage.Tag.ToString() == LanguageStringManager.GetNlsString("power_failure"))
            {
                if (chartAnnotationsSettings.IsPowerFailure)
                {
                    return true;
                }
                return false;
            }

            if (annotationImage.Tag.ToString() == LanguageStringManager.GetNlsString("power_recovery"))
            {
                if (chartAnnotationsSettings.IsPowerRecovery)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Merge the text with image
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="textColor"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        private static Bitmap MergeTextWithBitmap(Bitmap bitmap, string text, Color textColor)
        {
            // Draws the icon at the left end of a 200x16 strip with the text starting 16 pixels
            // in, then rotates the strip 270 degrees clockwise. The result is 16 wide and 200
            // tall, with the icon at the bottom and the text reading upward above it.
            SolidBrush brush = new SolidBrush(textColor);
            var finalBitmap = new Bitmap(200, 16);
            var g = Graphics.FromImage(finalBitmap);
            // Text is drawn without anti-aliasing, so each pixel is either the brush colour or the
            // strip's untouched transparent background.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            var drawFont = new Font("Arial", 8, FontStyle.Regular);
            // Draw String to screen.
            if (!string.IsNullOrEmpty(text))
            {
                // Empty text skips drawing and gives an icon-only strip of the same size, so
                // labelled and unlabelled markers have identical dimensions.
                g.DrawString(text, drawFont, brush, new PointF(16, 0));
            }
            // The bitmap must not be null, since Graphics.DrawImage throws ArgumentNullException
            // for null. The icon is drawn at its own size, and any part taller than 16 pixels is
            // cut off by the strip.
            g.DrawImage(bitmap, 0, 0);
            finalBitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
            return finalBitmap;
        }

        /// <summary>
        /// Get the bitmap of log message
        /// </summary>
        /// <param name="logMessage"></param>
        /// <returns></returns>
        private Bitmap GetLogBitmap(string logMessage)
        {
            // Maps an event message to an embedded icon by comparing it, ignoring case, with each
            // localized event name in turn. The first match wins, and an unmatched message gets
            // the default icon. Some names share an icon: calibration_changed and file_created
            // both use the default icon, and time_slash_date_changed and daylight_saving use the
            // same one. Returns null when the resource stream cannot be found.
            Stream stream;

            logMessage = logMessage.ToLower();

            if (String.Compare(logMessage, LanguageStringManager.GetNlsString("media_inserted"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ArchiveMediaInserted.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("media_removed"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ArchiveMediaRemoved.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("media_full"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ArchiveMediaFull.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("online"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ArchiveMediaOnline.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("offline"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ArchiveMediaOffline.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("power_failure"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.PowerFailed.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("power_recovery"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.PowerRestored.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("calibration_changed"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.default.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("config_changed"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ConfigurationChanged.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("file_created"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.default.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("file_deleted"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.FileDeleted.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("time_slash_date_changed"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.DaylighSavingStartEndChanged.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("daylight_saving"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.DaylighSavingStartEndChanged.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("high_process"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveHighProcessAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("low_process"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveLowProcessAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("high_latch"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveHighLatchAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("low_latch"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveLowLatchAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("high_annunciate"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveHighAnnunciateAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("low_annunciate"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveLowAnnunciateAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("fast_rate"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveFastRateAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("slow_rate"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveSlowRateAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("delayed_high_process"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveDelayedHighProcessAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("delayed_low_process"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ActiveDelayedLowProcessAlarm.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("start_batch"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.BatchStart.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("stop_batch"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.BatchStop.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("operator_message"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.OperatorMessage.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("chart_signature"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.ChartSignature1.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("timed_events"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.TimedEvent.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("reset"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.TotalizerReset.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("totalizer_started"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.TotalizerStarted.ico");
            }

            else if (String.Compare(logMessage, LanguageStringManager.GetNlsString("totalizer_stopped"), StringComparison.OrdinalIgnoreCase) == 0)
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.TotalizerStopped.ico");
            }

            else
            {
                stream = GetType().Assembly.GetManifestResourceStream("DataManagerProfessional.Resources.default.ico");
            }

            // A using block accepts a null stream and disposes nothing; the null check then leads
            // to the null return.
            using (stream)
            {
                if (stream != null)
                {
                    // GDI+ may need the stream kept open for the bitmap's lifetime, so a copy that
                    // does not depend on the stream is used after the stream is closed here.
                    Bitmap dlImageObj;
                    using (var sourceBitmap = new Bitmap(stream))
                    {
                        dlImageObj = new Bitmap(sourceBitmap);
                    }

                    // The explicit Close ignores an IOException; the using block then disposes the
                    // stream again, which a closed Stream tolerates.
                    try
                    {
                        stream.Close();
                    }
                    catch (IOException)
                    {

                    }

                    // The icon is turned 90 degrees clockwise here because MergeTextWithBitmap
                    // turns the finished strip 270 degrees clockwise. The two add up to a full
                    // turn, so the icon ends upright while the text beside it runs vertically.
                    dlImageObj.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    return dlImageObj;
                }
            }
            return null;
        }

        #endregion Audit log

        #region Alarm/Event and batch log

        /// <summary>
        /// Get the position of alarm log
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="chartAlarmLogPosition"></param>
        /// <returns></returns>
        private double GetAlarmLogPosition(GraphPane pane, int chartAlarmLogPosition)
        {
            // Same formula and case mapping as GetAuditLogPosition, driven by the alarm position
            // setting. Although it is an instance method, it reads no instance state.
            double alarmLogPosition;

            // Convert data coordinates of the upper left corner for GraphObj
            PointF topLeft = pane.GeneralTransform(0.0, 0.0, CoordType.ChartFraction);
            PointF bottomLeft = pane.GeneralTransform(0.0, 1.0, CoordType.ChartFraction);
            double deviceheight = bottomLeft.Y - topLeft.Y;
            deviceheight = 200 / deviceheight;

            switch (chartAlarmLogPosition)
            {
                case (int)AnnotationPosition.Top:
                    alarmLogPosition = (0);
                    break;
                case (int)AnnotationPosition.Mid:
                    alarmLogPosition = (0.5 - deviceheight);
                    break;
                case (int)AnnotationPosition.Bottom:
                    alarmLogPosition = (1 - deviceheight);
                    break;
                default:
                    alarmLogPosition = (0);
                    break;
            }

            return alarmLogPosition;
        }

        /// <summary>
        /// Add alarm log annotation
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="directoryName"></param>
        /// <param name="chartTraceInfo"></param>
        /// <param name="serializableObjects"></param>
        /// <param name="chartSettingsUIInfo"></param>
        /// <param name="isBatchAnnotation"></param>
        /// <param name="graphics"></param>
        internal DataSet AddAlarmLogAnnotation(GraphPane pane, string directoryName, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref ChartSettingsUIInfo chartSettingsUIInfo, bool isBatchAnnotation, Graphics graphics)
        {
            // Draws alarm/event markers from the event files in directoryName, or only batch
            // start/stop markers when isBatchAnnotation is set. Each file is matched to traces by
            // instrument, and PRIDERIX rows are further filtered by the channel lists they carry.
            // Each row then goes through daylight correction, labelling and stacking much like the
            // audit rows. Returns a DataSet holding the last processed file's table, or an empty
            // one when no file matches.
            DateTime previoustime = DateTime.Now;
            Graphics graphics1 = graphics;
            float clashingUnit = GetClashingUnit(pane, graphics1);
            var di = new DirectoryInfo(directoryName);
            // Only top-level names matching *.E*, such as files whose extension begins with E, are
            // considered.
            FileInfo[] files = di.GetFiles("*.E*", SearchOption.TopDirectoryOnly);
            var ds = new DataSet();
            if (files.Length == 0)
            {
                return ds;
            }
            double alarmAnnotationPosition = GetAlarmLogPosition(pane, chartSettingsUIInfo.annotationSettings.AlarmLogPosition);

            double defaultAlarmPosition = alarmAnnotationPosition;

            var alarmLogParser = new AlarmLogParser();
            for (int k = 0; k < files.Length; k++)
            {

                string fileName = directoryName + files[k].Name;
                // Files that FileTypeChecker classifies as UnknownArchiveFileType are skipped
                // before any header is read; the check is given the file name alone.
                if (FileTypeChecker.CheckFileType(files[k].Name) != ArchivedFileTypes.UnknownArchiveFileType)
                {
                    alarmLogParser.ReadFileHeader(fileName);
                    // The short-circuit stops Utility.IsDayLightSaving from running for PRIDERIX
                    // files, which carry their flag per row instead.
                    bool isDaylightSaving = !alarmLogParser.fileHeader.IsPRIDERIXFile && Utility.IsDayLightSaving(fileName);
                    DataTable parsedTable = !alarmLogParser.fileHeader.IsPRIDERIXFile ? AlarmLogParser.ParseFile(fileName) : new PRIDERIXAlarmFileRecord(fileName).ParsePRIDERIXLogForAnnotaions();

                    ds.Tables.Clear();
                    ds.Tables.Add(parsedTable);
                    // activeChannels collects the instrument, group and time of batch markers
                    // already drawn from this file, so the same batch event is not drawn again for
                    // another trace with the same identity. It starts empty for every file.
                    var activeChannels = new ArrayList();
                    for (int m = 0; m < chartTraceInfo.arChartList.Count; m++)
                    {
                        PointPairListWithHeader pairs = (PointPairListWithHeader)chartTraceInfo.arChartList[m];
                        DataFileHeader header = pairs.dataFileHeader;

                        // For non-PRIDERIX logs the serial number, tag and process group must all
                        // match. For PRIDERIX logs a mismatch in the process group alone is allowed,
                        // since the channel lists below do the selection.
                        if ((header.InstrumentSerialNumber != alarmLogParser.fileHeader.InstrumentSerialNumber) || (header.InstrumentTag != alarmLogParser.fileHeader.InstrumentTag)
                            || (header.ProcessGroupName != alarmLogParser.fileHeader.ProcessGroupName))
                        {
                            if (!alarmLogParser.fileHeader.IsPRIDERIXFile)
                            {
                                continue;
                            }
                            if ((header.InstrumentSerialNumber != alarmLogParser.fileHeader.InstrumentSerialNumber) || (header.InstrumentTag != alarmLogParser.fileHeader.InstrumentTag))
                            {
                                continue;
                            }
                        }

                        // An empty parsed table ends the trace loop at once, since no trace has
                        // rows to draw.
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            break;
                        }

                        for (int intDlCounter = 0; intDlCounter < ds.Tables[0].Rows.Count; intDlCounter++)
                        {
                            //select channels from priderix file for display
                            if (alarmLogParser.fileHeader.IsPRIDERIXFile)
                            {
                                // Column 7 holds a comma-separated list of numbers. Empty pieces
                                // are ignored, so "1,3," gives [1, 3], and Convert.ToInt32 throws
                                // FormatException for any non-numeric piece.
                                var selectedChannelList = new System.Collections.Generic.List<int>();
                                var chnlNumbers = ds.Tables[0].Rows[intDlCounter][7].ToString().Split(',');
                                foreach (string chnlNum in chnlNumbers)
                                {
                                    if (!string.IsNullOrEmpty(chnlNum))
                                    {
                                        selectedChannelList.Add(Convert.ToInt32(chnlNum));
                                    }
                                }

                                // Column 6 holds a single channel number, which only the non-batch
                                // test below uses.
                                int logProcessChannelNumber = Convert.ToInt32(ds.Tables[0].Rows[intDlCounter][6]);
                                if (isBatchAnnotation)
                                {
                                    // PRIDERIX batch events are drawn on a trace only when its process
                                    // group number is listed.
                                    if (!selectedChannelList.Contains(header.ProcessGroupNumber))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // PRIDERIX alarm events are drawn when the trace's group is listed
                                    // or its channel number equals the one in column 6.
                                    if (!selectedChannelList.Contains(header.ProcessGroupNumber) && header.ChannelNumber != logProcessChannelNumber)
                                    {
                                        continue;
                                    }
                                }
                            }

                            // Batch mode keeps only rows whose message is exactly the localized
                            // start_batch or stop_batch text; every other event is skipped before
                            // any drawing work.
                            if (isBatchAnnotation)
                            {
                                if (Convert.ToString(ds.Tables[0].Rows[intDlCounter][1]) != LanguageStringManager.GetNlsString("start_batch") &&
                                    Convert.ToString(ds.Tables[0].Rows[intDlCounter][1]) != LanguageStringManager.GetNlsString("stop_batch"))
                                {
                                    continue;
                                }
                            }

                            // This marker's identity for the batch duplicate check, built as
                            // serial number, instrument tag, process group name and time, in that
                            // order, to match the element-by-element comparison in
                            // InstrumentDetailsExist.
                            var annotationInstrument = new ArrayList();

                            bool isNearToLog = false;

                            var dlTagDescription = new ZedGraph.TextObj();
                            if (!string.IsNullOrEmpty(ds.Tables[0].Rows[intDlCounter][1].ToString()))
                            {
                                dlTagDescription.FontSpec.Border.IsVisible = false;
                                dlTagDescription.FontSpec.Fill.IsVisible = false;
                                dlTagDescription.FontSpec.Size = 6;
                                dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartSettingsUIInfo.annotationSettings.AlarmLogColor);
                                dlTagDescription.FontSpec.IsBold = true;

                                var dt = (DateTime)ds.Tables[0].Rows[intDlCounter][0];

                                // Batch labels read the time, then column 3, then column 2; alarm
                                // labels read the time and column 2.
                                if (isBatchAnnotation)
                                {
                                    dlTagDescription.Text = dt.TimeOfDay + @" " + ds.Tables[0].Rows[intDlCounter][3] + @" " + ds.Tables[0].Rows[intDlCounter][2];
                                }
                                else
                                {
                                    dlTagDescription.Text = dt.TimeOfDay + @" " + ds.Tables[0].Rows[intDlCounter][2];
                                }
                                double t = new XDate(dt);

                                if (serializableObjects.DLSavingStartTimeArray.Count > 0)
                                {
                                    var matchedDateTime = dt;

                                    if (alarmLogParser.fileHeader.IsPRIDERIXFile)
                                    {
                                        // For PRIDERIX event logs the per-row daylight flag is in
                                        // column 8.
                                        var daylightSavings = Convert.ToBoolean(ds.Tables[0].Rows[intDlCounter][8].ToString(), CultureInfo.InvariantCulture);
                                        if (daylightSavings)
                                        {
                                            matchedDateTime = matchedDateTime.AddHours(-1);
                                        }
                                    }
                                    else
                                    {
                                        if (isDaylightSaving)
                                        {
                                            matchedDateTime = matchedDateTime.AddHours(-1);
                                        }
                                    }

                                    for (int startEndCounter = 0; startEndCounter < serializableObjects.DLSavingStartTimeArray.Count; startEndCounter++)
                                    {
                                        var dl1 = (DateTime)serializableObjects.DLSavingStartTimeArray[startEndCounter];
                                        var dl2 = (DateTime)serializableObjects.DLSavingEndTimeArray[startEndCounter];
                                        if (matchedDateTime.Ticks >= dl1.Ticks && matchedDateTime.Ticks <= dl2.Ticks)
                                        {
                                            t = new XDate(dt.AddHours(-1));
                                            break;
                                        }
                                    }
                                }

                                // The key is built from the trace header rather than the row, so
                                // two traces with the same instrument and group give identical
                                // keys for the same row.
                                annotationInstrument.Add(header.InstrumentSerialNumber);
                                annotationInstrument.Add(header.InstrumentTag);
                                annotationInstrument.Add(header.ProcessGroupName);
                                annotationInstrument.Add(dt);

                                bool isOneLineText = false;

                                // Look-ahead with a daylight adjustment: the next row's time is
                                // moved back an hour and kept that way if it then falls inside a
                                // daylight period, otherwise restored. The result is compared with
                                // this row's unshifted dt. With clashingUnit 36, a current row at
                                // 12:00:00 and a next row at 12:00:20: if 11:00:20 lies in a
                                // period, the gap is 3580 seconds and the label stays; otherwise
                                // the 20-second gap hides it.
                                int nextRow = intDlCounter + 1;
                                if (nextRow < ds.Tables[0].Rows.Count)
                                {
                                    var nextDt = (DateTime)ds.Tables[0].Rows[nextRow][0];
                                    nextDt = nextDt.AddHours(-1);

                                    for (int startEndCounter = 0; startEndCounter < serializableObjects.DLSavingStartTimeArray.Count; startEndCounter++)
                                    {
                                        var dl1 = (DateTime)serializableObjects.DLSavingStartTimeArray[startEndCounter];
                                        var dl2 = (DateTime)serializableObjects.DLSavingEndTimeArray[startEndCounter];
                                        if (nextDt.Ticks >= dl1.Ticks && nextDt.Ticks <= dl2.Ticks)
                                        {
                                            isOneLineText = true;
                                            break;
                                        }
                                    }
                                    if (!isOneLineText)
                                    {
                                        nextDt = nextDt.AddHours(1);
                                    }

                                    TimeSpan ts = nextDt - dt;
                                    if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                                    {
                                        isNearToLog = true;
                                    }
                                }

                                double zLoc;
                                double xLoc;
                                PointF p = pane.GeneralTransform(t, alarmAnnotationPosition, CoordType.AxisXYScale);
                                pane.ReverseTransform(p, out zLoc, out xLoc);

                                // Column 1 is the message and column 3 is compared with channel
                                // short tags below. Column 5 is only tested for emptiness; empty
                                // columns 3 and 5 together mark a row tied to no channel.
                                string logMessage = ds.Tables[0].Rows[intDlCounter][1].ToString();
                                string instrument = ds.Tables[0].Rows[intDlCounter][3].ToString();
                                string processAnnan = ds.Tables[0].Rows[intDlCounter][5].ToString();

                                // Workaround to display 'chart signature' receving old log from hif file
                                if (string.IsNullOrEmpty(instrument) && string.IsNullOrEmpty(processAnnan) &&
                                    String.Compare(logMessage, LanguageStringManager.GetNlsString("chart_signature"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                    String.Compare(logMessage, LanguageStringManager.GetNlsString("operator_message"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                    String.Compare(logMessage, LanguageStringManager.GetNlsString("real_time_alarm"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                    String.Compare(logMessage, LanguageStringManager.GetNlsString("start_batch"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                    String.Compare(logMessage, LanguageStringManager.GetNlsString("stop_batch"), StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    logMessage = LanguageStringManager.GetNlsString("chart_signature");
                                }

                                // The replaced message affects only the icon choice; the tag set
                                // below still uses the original column 1 text.
                                var dlImageObj = GetLogBitmap(logMessage);

                                // Passing an empty string makes MergeTextWithBitmap skip its
                                // DrawString call, giving an icon-only bitmap of the same size.
                                var mergedBitmap = isNearToLog ? MergeTextWithBitmap(dlImageObj, string.Empty, dlTagDescription.FontSpec.FontColor) :
                                    MergeTextWithBitmap(dlImageObj, dlTagDescription.Text, dlTagDescription.FontSpec.FontColor);

                                // Stacking uses the same 0.03 step and reset as the audit markers.
                                // previoustime is updated at the end of this block, so a batch
                                // duplicate skipped by the continue below does not count as a
                                // previous row.
                                TimeSpan difference = dt - previoustime;
                                if (Math.Abs(difference.TotalSeconds) <= clashingUnit)
                                {
                                    alarmAnnotationPosition = alarmAnnotationPosition - 0.03;
                                }
                                else
                                {
                                    alarmAnnotationPosition = defaultAlarmPosition;
                                }

                                var dlChartImageObj = new ImageObj(mergedBitmap,
                                                                   new System.Drawing.RectangleF(Convert.ToSingle(zLoc),
                                                                                                 Convert.ToSingle(xLoc), 1,
                                                                                                 100),
                                                                   CoordType.AxisXYScale, AlignH.Right, AlignV.Top)
                                                          {
                                                              Location = new ZedGraph.Location(zLoc, alarmAnnotationPosition, mergedBitmap.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)mergedBitmap.Height / pane.Chart.Rect.Height,
                                                                                                 CoordType.XScaleYChartFraction,
                                                                                                 AlignH.Left, AlignV.Top)
                                                          };

                                // The tag is the raw column 1 message, not the substituted
                                // chart_signature text, so the visibility filters see the original
                                // event.
                                dlChartImageObj.Tag = ds.Tables[0].Rows[intDlCounter][1].ToString();

                                // In batch mode the first marker for a key is drawn; later rows
                                // with an equal key are skipped with continue, which also bypasses
                                // the previoustime update.
                                if (isBatchAnnotation)
                                {
                                    if (activeChannels.Count <= 0)
                                    {
                                        activeChannels.Add(annotationInstrument);
                                    }
                                    else
                                    {
                                        if (InstrumentDetailsExist(activeChannels, annotationInstrument))
                                            continue;

                                        activeChannels.Add(annotationInstrument);
                                    }
                                    // IsShowThisBatchLog returns true for the start and stop tags
                                    // that reach this point, so batch markers start visible.
                                    dlChartImageObj.IsVisible = IsShowThisBatchLog(dlChartImageObj);

                                    if (dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("start_batch") || dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("stop_batch"))
                                    {
                                        pane.GraphObjList.Add(dlChartImageObj);
                                        ChartAnnotationsInfo.batchLogAnnotationList.Add(dlChartImageObj);
                                    }
                                }
                                else
                                {
                                    dlChartImageObj.IsVisible = IsShowThisAlarmLog(dlChartImageObj, ref chartSettingsUIInfo.annotationSettings);

                                    // Operator messages and real-time alarms are drawn for every
                                    // matching trace without any channel check.
                                    if (dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("operator_message") ||
                                        dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("real_time_alarm"))
                                    {
                                        pane.GraphObjList.Add(dlChartImageObj);
                                        ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                                    }
                                    else if (String.IsNullOrEmpty(instrument) && String.IsNullOrEmpty(processAnnan) &&
                                       String.Compare(dlChartImageObj.Tag.ToString(), LanguageStringManager.GetNlsString("chart_signature"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                       String.Compare(dlChartImageObj.Tag.ToString(), LanguageStringManager.GetNlsString("operator_message"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                       String.Compare(dlChartImageObj.Tag.ToString(), LanguageStringManager.GetNlsString("real_time_alarm"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                       String.Compare(logMessage, LanguageStringManager.GetNlsString("start_batch"), StringComparison.OrdinalIgnoreCase) != 0 &&
                                       String.Compare(logMessage, LanguageStringManager.GetNlsString("stop_batch"), StringComparison.OrdinalIgnoreCase) != 0)
                                    {
                                        pane.GraphObjList.Add(dlChartImageObj);
                                        ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                                    }
                                    else
                                    {
                                        // A channel-specific non-PRIDERIX event is drawn only when a
                                        // channel of this trace's file has the same short tag as
                                        // column 3. The break keeps it to one marker per trace.
                                        for (int index = 0; index < header.ChannelHeaderData.Length; index++)
                                        {
                                            if (!alarmLogParser.fileHeader.IsPRIDERIXFile)
                                            {
                                                // The short-tag comparison is exact and
                                                // case-sensitive.
                                                if (header.ChannelHeaderData[index].ShortTag == ds.Tables[0].Rows[intDlCounter][3].ToString())
                                                {
                                                    pane.GraphObjList.Add(dlChartImageObj);
                                                    ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                                                    break;
                                                }
                                            }
                                            else
                                            //if priderix file show annotation
                                            {
                                                // For PRIDERIX rows the channel selection was already
                                                // done above, so the first pass of the loop adds the
                                                // marker. A header with no channels adds nothing.
                                                if (dlChartImageObj.Tag.ToString() != LanguageStringManager.GetNlsString("start_batch") &&
                                                    dlChartImageObj.Tag.ToString() != LanguageStringManager.GetNlsString("stop_batch"))
                                                {
                                                    pane.GraphObjList.Add(dlChartImageObj);
                                                    ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // These flags are set after the marker is added, which is enough
                                // because ZedGraph reads them when it draws. A marker that no
                                // branch added is not kept anywhere.
                                dlChartImageObj.IsScaled = false;
                                dlChartImageObj.IsClippedToChartRect = true;
                                previoustime = dt;
                            }
                        }
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// if this details exist then return true otherwise return false
        /// </summary>
        /// <param name="instruments"></param>
        /// <param name="instrumentDetails"></param>
        /// <returns></returns>
        private bool InstrumentDetailsExist(ArrayList instruments, ArrayList instrumentDetails)
        {
            // Returns true when any stored entry equals instrumentDetails element by element,
            // comparing their ToString text ordinally without regard to case. Each stored entry is
            // walked to its own Count, so instrumentDetails must be at least that long. An empty
            // instruments list returns false.
            bool isExist = false;
            for (int instIndex = 0; instIndex < instruments.Count; instIndex++)
            {
                ArrayList instrument = (ArrayList)instruments[instIndex];

                for (int index = 0; index < instrument.Count; index++)
                {
                    isExist = true;
                    // DateTime elements are compared through their default ToString, which drops
                    // fractions of a second, so two times on the same day that differ only below a
                    // whole second count as equal.
                    if (string.Compare(instrument[index].ToString(), instrumentDetails[index].ToString(),
                                       CultureInfo.InvariantCulture,
                                       CompareOptions.OrdinalIgnoreCase) != 0)
                    {
                        isExist = false;
                        break;
                    }
                }
                // The first full match ends the search.
                if (isExist)
                {
                    break;
                }
            }
            return isExist;
        }

        /// <summary>
        /// Add alarm log annotation
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="chartAnnotationsSettings"></param>
        /// <param name="alarmLogTable"></param>
        /// <param name="isBatchAnnotation"></param>
        /// <param name="graphics"></param>
        internal void AddAlarmLogAnnotation(GraphPane pane, ref ChartAnnotationsSettings chartAnnotationsSettings, DataTable alarmLogTable, bool isBatchAnnotation, Graphics graphics)
        {
            // Draws alarm or batch markers from a ready-made table, with no instrument, channel or
            // daylight matching. Column 0 is the time as text, 1 the message, 2 the label text,
            // and 3 and 5 the channel fields. It shares the label, stacking and filter rules with
            // the directory overload, but batch rows are not deduplicated.
            DateTime previoustime = DateTime.Now;
            Graphics graphics1 = graphics;
            float clashingUnit = GetClashingUnit(pane, graphics1);
            double originalAlarmLetterPosition = GetAlarmLogPosition(pane, chartAnnotationsSettings.AlarmLogPosition);
            double defaultAlarmPosition = originalAlarmLetterPosition;
            for (int intDlCounter = 0; intDlCounter < alarmLogTable.Rows.Count; intDlCounter++)
            {
                bool isNearToLog = false;

                var dlTagDescription = new ZedGraph.TextObj();
                // Rows with an empty message are skipped and leave previoustime unchanged.
                if (!string.IsNullOrEmpty(alarmLogTable.Rows[intDlCounter][1].ToString()))
                {
                    dlTagDescription.FontSpec.Border.IsVisible = false;
                    dlTagDescription.FontSpec.Fill.IsVisible = false;
                    dlTagDescription.FontSpec.Size = 6;
                    dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartAnnotationsSettings.AlarmLogColor);
                    dlTagDescription.FontSpec.IsBold = true;

                    string date = alarmLogTable.Rows[intDlCounter][0].ToString();
                    // The time is parsed from text with the current culture, as in the audit
                    // DataTable overload, and a FormatException stops the remaining rows.
                    var dt = DateTime.Parse(date);
                    double t = new XDate(dt);

                    // The look-ahead here has no daylight adjustment; raw times of neighbouring
                    // rows are compared.
                    int nextRow = intDlCounter + 1;
                    if (nextRow < alarmLogTable.Rows.Count)
                    {
                        string nextDate = alarmLogTable.Rows[nextRow][0].ToString();
                        var nextDt = DateTime.Parse(nextDate);
                        TimeSpan ts = nextDt - dt;
                        if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                        {
                            isNearToLog = true;
                        }
                    }
                    // The label is the time of day followed by column 2.
                    dlTagDescription.Text = dt.TimeOfDay + @" " + alarmLogTable.Rows[intDlCounter][2];

                    double zLoc;
                    double xLoc;
                    PointF p = pane.GeneralTransform(t, originalAlarmLetterPosition, CoordType.AxisXYScale);
                    pane.ReverseTransform(p, out zLoc, out xLoc);

                    string logMessage = alarmLogTable.Rows[intDlCounter][1].ToString();
                    string instrument = alarmLogTable.Rows[intDlCounter][3].ToString();
                    string processAnnan = alarmLogTable.Rows[intDlCounter][5].ToString();
                    // Batch start and stop rows are not in this exclusion list, so one with empty
                    // columns 3 and 5 also receives the chart signature icon here.
                    if (string.IsNullOrEmpty(instrument) && string.IsNullOrEmpty(processAnnan) &&
                        String.Compare(logMessage, LanguageStringManager.GetNlsString("chart_signature"), StringComparison.OrdinalIgnoreCase) != 0 &&
                        String.Compare(logMessage, LanguageStringManager.GetNlsString("operator_message"), StringComparison.OrdinalIgnoreCase) != 0 &&
                        String.Compare(logMessage, LanguageStringManager.GetNlsString("real_time_alarm"), StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        logMessage = LanguageStringManager.GetNlsString("chart_signature");
                    }
                    var dlImageObj = GetLogBitmap(logMessage);

                    var mergedBitmap = isNearToLog ? MergeTextWithBitmap(dlImageObj, string.Empty, dlTagDescription.FontSpec.FontColor) :
                        MergeTextWithBitmap(dlImageObj, dlTagDescription.Text, dlTagDescription.FontSpec.FontColor);

                    // Same stacking step and reset as the other marker types.
                    TimeSpan difference = dt - previoustime;
                    if (Math.Abs(difference.TotalSeconds) <= clashingUnit)
                    {
                        originalAlarmLetterPosition = originalAlarmLetterPosition - 0.03;
                    }
                    else
                    {
                        originalAlarmLetterPosition = defaultAlarmPosition;
                    }
                    var dlChartImageObj = new ImageObj(mergedBitmap,
                                                       new System.Drawing.RectangleF(Convert.ToSingle(zLoc),
                                                                                     Convert.ToSingle(xLoc), 1, 100),
                                                       CoordType.AxisXYScale, AlignH.Right, AlignV.Top)
                                              {
                                                  Location = new Location(zLoc, originalAlarmLetterPosition, mergedBitmap.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)mergedBitmap.Height / pane.Chart.Rect.Height,
                                                                          CoordType.XScaleYChartFraction,
                                                                          AlignH.Left, AlignV.Top)
                                              };

                    // The tag keeps the original column 1 message for the filters.
                    dlChartImageObj.Tag = alarmLogTable.Rows[intDlCounter][1].ToString();

                    // In batch mode there is no duplicate check. Only start and stop rows are
                    // added; any other row is built and then dropped.
                    if (isBatchAnnotation)
                    {
                        dlChartImageObj.IsVisible = IsShowThisBatchLog(dlChartImageObj);

                        if (dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("start_batch") || dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("stop_batch"))
                        {
                            pane.GraphObjList.Add(dlChartImageObj);
                            ChartAnnotationsInfo.batchLogAnnotationList.Add(dlChartImageObj);
                        }
                    }
                    else
                    {
                        // In non-batch mode every row with a message is drawn except batch start
                        // or stop rows that carry a column 3 or column 5 value.
                        dlChartImageObj.IsVisible = IsShowThisAlarmLog(dlChartImageObj, ref chartAnnotationsSettings);

                        if (dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("operator_message") ||
                            dlChartImageObj.Tag.ToString() == LanguageStringManager.GetNlsString("real_time_alarm"))
                        {
                            pane.GraphObjList.Add(dlChartImageObj);
                            ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                        }
                        else if (string.IsNullOrEmpty(instrument) && string.IsNullOrEmpty(processAnnan) &&
                            String.Compare(dlChartImageObj.Tag.ToString(), LanguageStringManager.GetNlsString("chart_signature"), StringComparison.OrdinalIgnoreCase) != 0 &&
                            String.Compare(dlChartImageObj.Tag.ToString(), LanguageStringManager.GetNlsString("operator_message"), StringComparison.OrdinalIgnoreCase) != 0 &&
                            String.Compare(dlChartImageObj.Tag.ToString(), LanguageStringManager.GetNlsString("real_time_alarm"), StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            pane.GraphObjList.Add(dlChartImageObj);
                            ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                        }
                        else
                        {
                            if (dlChartImageObj.Tag.ToString() != LanguageStringManager.GetNlsString("start_batch") &&
                                dlChartImageObj.Tag.ToString() != LanguageStringManager.GetNlsString("stop_batch"))
                            {
                                pane.GraphObjList.Add(dlChartImageObj);
                                ChartAnnotationsInfo.alarmLogAnnotationList.Add(dlChartImageObj);
                            }
                        }
                    }
                    // Set after adding, which ZedGraph honours at draw time; previoustime advances
                    // for every row with a message, drawn or not.
                    dlChartImageObj.IsScaled = false;
                    dlChartImageObj.IsClippedToChartRect = true;
                    previoustime = dt;
                }
            }
        }

        /// <summary>
        /// get the clashing unit
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="g"></param>
        /// <returns></returns>
        private static float GetClashingUnit(GraphPane pane, Graphics g)
        {
            // CalcChartRect computes the chart rectangle for the given Graphics rather than
            // reading pane.Chart.Rect.
            RectangleF chartRect = pane.CalcChartRect(g);
            DateTime xMinDateTime = XDate.XLDateToDateTime(pane.XAxis.Scale.Min);
            DateTime xMaxDateTime = XDate.XLDateToDateTime(pane.XAxis.Scale.Max);
            TimeSpan diff = xMaxDateTime - xMinDateTime;
            double diffInSeconds = diff.TotalSeconds;
            // Pixels per second across the visible X range.
            float time = chartRect.Width / (float)diffInSeconds;

            // Seconds covered by 10 pixels, rounded up. A chart 1000 pixels wide spanning one hour
            // gives 1000 / 3600 = 0.278 pixels per second, so 10 / 0.278 = 36 seconds; 600 pixels
            // over 60 seconds gives 10 pixels per second and 1 second. Any positive result below
            // one second rounds up to 1.
            float nearestSeconds = 10 / time;

            nearestSeconds = (float)Math.Ceiling(nearestSeconds);

            return nearestSeconds;
        }

        /// <summary>
        /// static method return true
        /// </summary>
        /// <param name="annotationimage"></param>
        /// <returns></returns>
        private static bool IsShowThisBatchLog(ImageObj annotationimage)
        {
            // Depends only on the tag, not on any setting; the comparison is exact and
            // case-sensitive.
            if (annotationimage.Tag.ToString() == LanguageStringManager.GetNlsString("start_batch") || annotationimage.Tag.ToString() == LanguageStringManager.GetNlsString("stop_batch"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Show alarm log
        /// </summary>
        /// <param name="annotationImage"></param>
        /// <param name="chartAnnotationsSettings"></param>
        /// <returns></returns>
        private bool IsShowThisAlarmLog(ImageObj annotationImage, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {

            // Checks run in order: the all-messages flag shows everything; the operator and chart
            // signature flags each show their own tag; IsAllAlarmMessages shows any tag other than
            // operator message, chart signature, batch start and batch stop. Tag comparisons are
            // exact and case-sensitive, unlike the case-insensitive icon lookup.
            if (chartAnnotationsSettings.IsAlarmLogAllEventMessages)
            {
                return true;
            }

            if (chartAnnotationsSettings.IsAllOperatorMessages &&
                annotationImage.Tag.ToString() == LanguageStringManager.GetNlsString("operator_message"))
            {
                return true;
            }

            if (chartAnnotationsSettings.IsInstrumentChartSignature &&
                annotationImage.Tag.ToString() == LanguageStringManager.GetNlsString("chart_signature"))
            {
                return true;
            }

            if (chartAnnotationsSettings.IsAllAlarmMessages &&
                annotationImage.Tag.ToString() != LanguageStringManager.GetNlsString("operator_message") &&
                annotationImage.Tag.ToString() != LanguageStringManager.GetNlsString("chart_signature") &&
                annotationImage.Tag.ToString() != LanguageStringManager.GetNlsString("start_batch") &&
                annotationImage.Tag.ToString() != LanguageStringManager.GetNlsString("stop_batch"))
            {
                return true;
            }

            return false;
        }

        #endregion Alarm/Event and batch log

        #region Annotation Show/Hide

        /// <summary>
        /// Show annotation
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="annotationType"></param>
        internal void ShowAnnotation(bool isShow, AnnotationType annotationType, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {
            // Other AnnotationType values fall through without effect. Only markers registered in
            // ChartAnnotationsInfo are touched; chart signature text is never in those lists.
            switch (annotationType)
            {
                case AnnotationType.AuditLog:
                    ShowAnnotationAuditLog(isShow, ref chartAnnotationsSettings);
                    break;
                case AnnotationType.AlarmLog:
                    ShowAnnotationAlarmLog(isShow, ref chartAnnotationsSettings);
                    break;
                case AnnotationType.BatchLog:
                    ShowAnnotationBatchLog(isShow, ref chartAnnotationsSettings);
                    break;
                case AnnotationType.TotalizerLog:
                    ShowAnnotationTotalizerLog(isShow, ref chartAnnotationsSettings);
                    break;
            }
        }

        /// <summary>
        /// Show totalizer annotation
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="chartAnnotationsSettings"></param>
        private void ShowAnnotationTotalizerLog(bool isShow, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {
            // The exact type test leaves subclasses of ImageObj alone. Hiding sets every marker
            // invisible; showing re-applies the totalizer filter, so a marker the filter excludes
            // stays hidden.
            foreach (object objAnnotation in ChartAnnotationsInfo.totalizerLogAnnotationList)
            {
                if (objAnnotation.GetType() == typeof(ImageObj))
                {
                    var annotationImage = (ImageObj)objAnnotation;
                    annotationImage.IsVisible = isShow;
                    if (isShow)
                    {
                        annotationImage.IsVisible = IsShowThisTotalizerLog(annotationImage, ref chartAnnotationsSettings);
                    }
                }
            }
        }

        /// <summary>
        /// Show batch annotation
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="chartAnnotationsSettings"></param>
        private void ShowAnnotationBatchLog(bool isShow, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {
            foreach (object objAnnotation in ChartAnnotationsInfo.batchLogAnnotationList)
            {
                // TextObj entries take the alarm colour setting and plain isShow. Every other
                // entry is cast to ImageObj, which throws InvalidCastException for any other type;
                // entries added in this class are all ImageObj.
                if (objAnnotation.GetType() == typeof(TextObj))
                {
                    var textObj = (TextObj)objAnnotation;
                    textObj.FontSpec.FontColor = Color.FromArgb(chartAnnotationsSettings.AlarmLogColor);
                    textObj.IsVisible = isShow;
                }
                else
                {
                    var annotationImage = (ImageObj)objAnnotation;
                    annotationImage.IsVisible = isShow;
                    if (isShow)
                    {
                        annotationImage.IsVisible = IsShowThisBatchLog(annotationImage);
                    }
                }
            }
        }

        /// <summary>
        /// Show alarm log
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="chartAnnotationsSettings"></param>
        private void ShowAnnotationAlarmLog(bool isShow, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {
            foreach (object objAnnotation in ChartAnnotationsInfo.alarmLogAnnotationList)
            {
                // Same handling as the batch list, with showing re-applying the alarm filter to
                // image markers.
                if (objAnnotation.GetType() == typeof(TextObj))
                {
                    var textObj = (TextObj)objAnnotation;
                    textObj.FontSpec.FontColor = Color.FromArgb(chartAnnotationsSettings.AlarmLogColor);
                    textObj.IsVisible = isShow;
                }
                else
                {
                    var annotationImage = (ImageObj)objAnnotation;
                    annotationImage.IsVisible = isShow;
                    if (isShow)
                    {
                        annotationImage.IsVisible = IsShowThisAlarmLog(annotationImage, ref chartAnnotationsSettings);
                    }
                }
            }
        }

        /// <summary>
        /// show audit log
        /// </summary>
        /// <param name="isShow"></param>
        /// <param name="chartAnnotationsSettings"></param>
        private void ShowAnnotationAuditLog(bool isShow, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {
            foreach (object objAnnotation in ChartAnnotationsInfo.auditLogAnnotationList)
            {
                // Same pattern for audit markers, with TextObj entries taking the audit colour.
                if (objAnnotation.GetType() == typeof(TextObj))
                {
                    var textObj = (TextObj)objAnnotation;
                    textObj.FontSpec.FontColor = Color.FromArgb(chartAnnotationsSettings.AuditLogColor);
                    textObj.IsVisible = isShow;
                }
                else
                {
                    var annotationImage = (ImageObj)objAnnotation;
                    annotationImage.IsVisible = isShow;
                    if (isShow)
                    {
                        annotationImage.IsVisible = IsShowThisAuditLog(annotationImage, ref chartAnnotationsSettings);
                    }
                }
            }
        }
        #endregion Annotation Show/Hide

        #region Chart Signature

        /// <summary>
        /// ADD application chart signature
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="chartTraceInfo"></param>
        /// <param name="serializableObjects"></param>
        /// <a nsme="chartDetailsInfo"></param>
        /// <a name="chartSettingsUiInfo"></param>
        /// <a name="chartSignatures"></param>
        /// <a name="max"></param>
        /// <a name="min"></param>
        internal void AddAppChartSignature(ref GraphPane pane, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref ChartDetailsInfo chartDetailsInfo, ref ChartSettingsUIInfo chartSettingsUiInfo, ref DataTable chartSignatures, ref double max, ref double min, ref HiDataChartFlags hiDataChartFlags)
        {
            DataTable dtAppChartSignature;
            // In package mode the chartSignatures argument is the source and a null table ends the
            // method; otherwise rows are loaded through CommonDatabase.
            if (hiDataChartFlags.isOpenPackage)
            {
                dtAppChartSignature = chartSignatures;
                if (dtAppChartSignature == null)
                    return;
            }
            else
                dtAppChartSignature = CommonDatabase.GetApplicationChartSignature();

            // The first pass tries every signature against every trace. A signature that matches
            // several traces is drawn once per matching visible trace, each time on that trace's Y
            // axis (traceIndex + 1).
            for (int signatureIndex = 0; signatureIndex < dtAppChartSignature.Rows.Count; signatureIndex++)
            {
                for (int traceIndex = 0; traceIndex < chartTraceInfo.arChartList.Count; traceIndex++)
                {
                    if (hiDataChartFlags.isOpenPackage)
                    {
                        // Package mode: column 2 is the point time and must lie within the chart's
                        // start and end dates, both inclusive.
                        var chartPointDt = (DateTime)dtAppChartSignature.Rows[signatureIndex][2];

                        if (chartPointDt < XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate) ||
                            chartPointDt > XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate))
                            continue;

                        // Columns 9, 7, 6 and 8 hold channel tag, instrument tag, serial number
                        // and process group name. They are compared exactly with the header
                        // collections at the same trace index, so fileHeaderCollection and
                        // channelHeaderCollection must be ordered like arChartList.
                        string chnlTag = dtAppChartSignature.Rows[signatureIndex][9].ToString();
                        string instrTag = dtAppChartSignature.Rows[signatureIndex][7].ToString();
                        string instrSerialNumber = dtAppChartSignature.Rows[signatureIndex][6].ToString();
                        string pgName = dtAppChartSignature.Rows[signatureIndex][8].ToString();

                        DataFileHeader fileHeader = (DataFileHeader)serializableObjects.fileHeaderCollection[traceIndex];
                        ChannelHeader channelHeader = (ChannelHeader)serializableObjects.channelHeaderCollection[traceIndex];

                        if ((chnlTag == channelHeader.Tag) && (instrSerialNumber == fileHeader.InstrumentSerialNumber) && (instrTag == fileHeader.InstrumentTag) && (pgName == fileHeader.ProcessGroupName))
                        {
                            var objHiDataChartHelper = new HiDataChartHelper();
                            // A trace's curve sits at traceIndex plus the offset returned by
                            // GetMaxMinTraceCountBeforeTraceCount; only a visible curve receives
                            // the signature.
                            int maxMinTraceCount = objHiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(traceIndex, serializableObjects.dataTableTraceList);
                            if (pane.CurveList[traceIndex + maxMinTraceCount].IsVisible)
                                AddChartSignature(dtAppChartSignature.Rows[signatureIndex], ref pane, traceIndex + 1, ref chartSettingsUiInfo, ref hiDataChartFlags, ref serializableObjects, ref chartDetailsInfo);
                        }
                    }
                    else
                    {
                        // Database mode reopens the trace's file header from the path in column 6
                        // of the trace table to read its daylight and identity fields; both exits
                        // below close it before moving on.
                        string fileName = serializableObjects.dataTableTraceList.Rows[traceIndex][6].ToString();
                        var fileHeaderManagerDetails = new FileHeaderManager(fileName);
                        DateTime chartPointDt = (DateTime)dtAppChartSignature.Rows[signatureIndex]["PointDateTime"];

                        if (!fileHeaderManagerDetails.IsPRIDERIXFile)
                        {
                            // Non-PRIDERIX files carry one daylight flag for all their points, and the
                            // point time is moved back one hour when it is set.
                            bool isDaylightSavingFile = fileHeaderManagerDetails.IsDaylightSavingFile;
                            if (isDaylightSavingFile)
                            {
                                chartPointDt = chartPointDt.AddHours(-1);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < serializableObjects.DLSavingStartTimeArray.Count; i++)
                            {
                                // PRIDERIX points are moved back an hour for each daylight period that
                                // contains them. There is no break, so overlapping periods shift
                                // the point more than once.
                                if ((DateTime)serializableObjects.DLSavingStartTimeArray[i] <= chartPointDt && chartPointDt <= (DateTime)serializableObjects.DLSavingEndTimeArray[i])
                                {
                                    chartPointDt = chartPointDt.AddHours(-1);
                                }
                            }
                        }

                        // The possibly shifted time must fall within min and max, the X range
                        // given as day-based XDate values; otherwise this trace is skipped.
                        if (chartPointDt < XDate.XLDateToDateTime(min) || chartPointDt > XDate.XLDateToDateTime(max))
                        {
                            fileHeaderManagerDetails.CloseFiles();
                            continue;
                        }

                        // Column 5 of the trace table holds the channel tag, which
                        // ValidateFileHeader compares without regard to case.
                        string channelTag = serializableObjects.dataTableTraceList.Rows[traceIndex][5].ToString();

                        bool isValidHeader = ValidateFileHeader(dtAppChartSignature.Rows[signatureIndex], fileHeaderManagerDetails, channelTag);
                        fileHeaderManagerDetails.CloseFiles();
                        if (isValidHeader)
                        {
                            var objHiDataChartHelper = new HiDataChartHelper();
                            int maxMinTraceCount = objHiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(traceIndex, serializableObjects.dataTableTraceList);
                            // Column 18 holds the trace's FilterType as an integer. MaxMin traces
                            // are tested with IsPolyObjVisible against the pane's GraphObjList
                            // instead of by curve visibility.
                            FilterType traceFilterType = (FilterType)Convert.ToInt32(serializableObjects.dataTableTraceList.Rows[traceIndex][18]);
                            if (traceFilterType == FilterType.MaxMin)
                            {
                                var chartPolyObjectInfo = new ChartPolyObjectInfo();
                                chartPolyObjectInfo.ArChartList = chartTraceInfo.arChartList;
                                chartPolyObjectInfo.DataTableTraceList = serializableObjects.dataTableTraceList;
                                chartPolyObjectInfo.IsOpenPackage = hiDataChartFlags.isOpenPackage;
                                chartPolyObjectInfo.PolyGraphObjList = pane.GraphObjList;
                                if (objHiDataChartHelper.IsPolyObjVisible(traceIndex, chartPolyObjectInfo))
                                    AddChartSignature(dtAppChartSignature.Rows[signatureIndex], ref pane, traceIndex + 1, ref chartSettingsUiInfo, ref hiDataChartFlags, ref serializableObjects, ref chartDetailsInfo);
                            }
                            else
                            {
                                if (pane.CurveList[traceIndex + maxMinTraceCount].IsVisible)
                                    AddChartSignature(dtAppChartSignature.Rows[signatureIndex], ref pane, traceIndex + 1, ref chartSettingsUiInfo, ref hiDataChartFlags, ref serializableObjects, ref chartDetailsInfo);
                            }
                        }
                    }
                }
            }

            //Congif reated for channel 1 ... 8 (11 other channel configured from another common software - which is used by others also)
            //Render Chart with channel 1..8
            //Application Chart signature : Channel 9,0 and 11 from signature table is displaying on chart
            //Channel 9 ..0 not displaying in trace table ,hence it should not display signature for that 
            if (serializableObjects.channelHeaderCollection != null && serializableObjects.channelHeaderCollection.Count != chartTraceInfo.arChartList.Count)
            {
                // The second pass runs only when the number of channel headers differs from the
                // number of traces, and it acts only in package mode. For each signature it
                // searches all channel headers; on the first match whose curve for the current
                // trace is visible, it draws the signature.
                for (int signatureIndex = 0; signatureIndex < dtAppChartSignature.Rows.Count; signatureIndex++)
                {
                    for (int traceIndex = 0; traceIndex < chartTraceInfo.arChartList.Count; traceIndex++)
                    {
                        if (hiDataChartFlags.isOpenPackage)
                        {
                            var chartPointDt = (DateTime)dtAppChartSignature.Rows[signatureIndex][2];

                            if (chartPointDt < XDate.XLDateToDateTime(chartDetailsInfo.chartStartDate) ||
                                chartPointDt > XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate))
                                continue;

                            string chnlTag = dtAppChartSignature.Rows[signatureIndex][9].ToString();
                            string instrTag = dtAppChartSignature.Rows[signatureIndex][7].ToString();
                            string instrSerialNumber = dtAppChartSignature.Rows[signatureIndex][6].ToString();
                            string pgName = dtAppChartSignature.Rows[signatureIndex][8].ToString();

                            if (serializableObjects.channelHeaderCollection.Count != chartTraceInfo.arChartList.Count)
                            {
                                for (int i = 0; i < serializableObjects.channelHeaderCollection.Count; i++)
                                {

                                    var fileHeader = (DataFileHeader)serializableObjects.fileHeaderCollection[i];
                                    var channelHeader = (ChannelHeader)serializableObjects.channelHeaderCollection[i];

                                    if ((chnlTag == channelHeader.Tag) && (instrSerialNumber == fileHeader.InstrumentSerialNumber) && (instrTag == fileHeader.InstrumentTag) && (pgName == fileHeader.ProcessGroupName))
                                    {
                                        var objHiDataChartHelper = new HiDataChartHelper();
                                        int maxMinTraceCount = objHiDataChartHelper.GetMaxMinTraceCountBeforeTraceCount(traceIndex, serializableObjects.dataTableTraceList);
                                        if (pane.CurveList[traceIndex + maxMinTraceCount].IsVisible)
                                        {
                                            AddChartSignature(dtAppChartSignature.Rows[signatureIndex], ref pane, traceIndex + 1, ref chartSettingsUiInfo, ref hiDataChartFlags, ref serializableObjects, ref chartDetailsInfo);
                                            // Setting traceIndex to the count together with the
                                            // break ends both inner loops, so each signature is
                                            // drawn at most once in this pass.
                                            traceIndex = chartTraceInfo.arChartList.Count;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add chart signature
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="pane"></param>
        /// <a name="yAxisIndex"></param>
        /// <a name="chartSettingsUiInfo"></param>
        /// <a name="hiDataChartFlags"></param>
        /// <a name="serializableObjects"></param>
        /// <a name="chartDetailsInfo"></param>
        private static void AddChartSignature(DataRow dataRow, ref GraphPane pane, int yAxisIndex, ref ChartSettingsUIInfo chartSettingsUiInfo, ref HiDataChartFlags hiDataChartFlags, ref SerializableObjects serializableObjects, ref ChartDetailsInfo chartDetailsInfo)
        {
            var dlTagDescription = new ZedGraph.TextObj();
            // The point time is parsed from the text of PointDateTime for the label and is cast
            // directly as a DateTime below for placement, so the column must hold DateTime values.
            var chartPointDt = DateTime.Parse(dataRow["PointDateTime"].ToString());
            if (System.Globalization.DateTimeFormatInfo.CurrentInfo != null)
            {
                string shortDate = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
                // The label format is the current culture's short date pattern plus 24-hour time
                // without milliseconds, for example M/d/yyyy HH:mm:ss.
                string chartPointString = shortDate + " HH:mm:ss";
                string chartPointTimeWithoutMillisecond = chartPointDt.ToString(chartPointString);
                var signatureDt = DateTime.Parse(dataRow["SignatureDateTime"].ToString());
                string signatureTimeWithoutMillisecond = signatureDt.ToString(chartPointString);
                // The label is the operator message with the point time in brackets, then a new
                // line with a dash, the operator ID and the signature time in brackets.
                dlTagDescription.Text = dataRow["OperatorMessage"] + @"(" + chartPointTimeWithoutMillisecond + @")" + System.Environment.NewLine + @"-" + dataRow["OperatorID"] + @" (" + signatureTimeWithoutMillisecond + @")";
            }
            dlTagDescription.FontSpec.Size = 6;
            dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartSettingsUiInfo.annotationSettings.ChartSignatureColor);
            dlTagDescription.FontSpec.IsBold = true;
            dlTagDescription.FontSpec.Border.IsVisible = false;
            dlTagDescription.FontSpec.Fill.IsVisible = false;

            var t = (DateTime)dataRow["PointDateTime"];

            // Outside package mode each daylight period is tried in turn: the time is moved back
            // an hour, kept if it then lies in that period, and restored otherwise. A point at
            // 15:00 with a period of 10:00 to 18:00 tests 14:00, which is inside, so the signature
            // is placed at 14:00; a point at 10:30 tests 09:30, which is outside, and stays at
            // 10:30.
            if (!hiDataChartFlags.isOpenPackage)// added for hi data charting
            {
                for (int i = 0; i < serializableObjects.DLSavingStartTimeArray.Count; i++)
                {
                    var daylightStartDateTime = (DateTime)serializableObjects.DLSavingStartTimeArray[i];
                    var daylightEndDateTime = (DateTime)serializableObjects.DLSavingEndTimeArray[i];
                    t = t.AddHours(-1);
                    if (t.Ticks >= daylightStartDateTime.Ticks && t.Ticks <= daylightEndDateTime.Ticks)
                    {
                        break;
                    }
                    t = t.AddHours(1);
                }
            }

            // PointValue goes through its string form and is converted with the current culture.
            var pointValue = Convert.ToDouble(dataRow["PointValue"].ToString());

            // The signature is anchored at the point's time and value in axis scale units.
            dlTagDescription.Location = new ZedGraph.Location(new XDate(t), pointValue, CoordType.AxisXYScale);

            //Find Y axis of trace.
            //multiply  Y axis of point by (Primary Y axis min/Current Y axis min)
            if (chartDetailsInfo.chartType == ChartType.Trend)
            {
                //no scalling required (while single chart, overlapped, then no need to do the calculation)
                dlTagDescription.Location.Y = dlTagDescription.Location.Y * 1;
            }
            else
            {
                // For non-trend charts, column 23 of the trace row (yAxisIndex - 1 is the trace
                // index) is unboxed as int, so it must be stored as Int32; zero means the value is
                // rescaled.
                int showScallingFlag = (int)serializableObjects.dataTableTraceList.Rows[yAxisIndex - 1][23];

                bool showScalling = showScallingFlag == 0;
                if (showScalling)
                {
                    // Rescaling gives (value - trace axis min) * ratio. With value 50, a trace
                    // axis min of 20 and ratio 2: 50 * 2 = 100, minus 20 * 2 = 40, leaves 60. The
                    // trace axis is read from YAxisList at yAxisIndex, i.e. the trace index plus
                    // one.
                    double ratio = Utility.FindRatioWithPrimaryYAxis(pane, yAxisIndex, chartDetailsInfo.selectedChartType);
                    dlTagDescription.Location.Y = dlTagDescription.Location.Y * ratio;
                    //Reduce the primary min from the trace minimum.
                    //For Eg. if primaryAxis min is 10 and trace min is 20. Then below line of code will reduce 10 from 20 and above line multiple 2 to it.
                    dlTagDescription.Location.Y = dlTagDescription.Location.Y - (pane.YAxisList[yAxisIndex].Scale.Min * ratio);
                }
                else
                {
                    dlTagDescription.Location.Y = dlTagDescription.Location.Y * 1;
                }
            }

            // The 90-degree angle draws the label vertically, and clipping hides any part outside
            // the chart rectangle.
            dlTagDescription.FontSpec.Angle = 90;
            dlTagDescription.IsClippedToChartRect = true;
            // The tag marks these text objects in GraphObjList. They are not recorded in
            // ChartAnnotationsInfo, so the Show methods never change them.
            dlTagDescription.Tag = "Application Chart Signature";
            pane.GraphObjList.Add(dlTagDescription);
        }

        /// <summary>
        /// return true if dataRow and fileHeaderManagerDetails has equal SirNo, Tag, PG and tag is not case sensitive
        /// else return false
        /// </summary>
        /// <param name="dataRow"></param>
        /// <param name="fileHeaderManagerDetails"></param>
        /// <param name="channelTag"></param>
        /// <returns></returns>
        private static bool ValidateFileHeader(DataRow dataRow, FileHeaderManager fileHeaderManagerDetails, string channelTag)
        {
            // Serial number, instrument tag and process group compare exactly; only the channel
            // tag ignores case. The row must have columns with these four names, since the DataRow
            // indexer throws ArgumentException for an unknown column.
            if ((dataRow["InstrumentSerialNumber"].ToString() == fileHeaderManagerDetails.InstrumentSerialNumber) && (dataRow["InstrumentTag"].ToString() == fileHeaderManagerDetails.InstrumentTag) && (dataRow["ProcessGroup"].ToString() == fileHeaderManagerDetails.ProcessGroup) && (String.Compare(dataRow["ChannelTag"].ToString(), channelTag, StringComparison.OrdinalIgnoreCase) == 0))
                return true;

            return false;
        }

        #endregion Chart Signature

        #region Totalizer log

        /// <summary>
        /// Add totalizer log annotation
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="totalizerLogTable"></param>
        /// <param name="chartAnnotationsSettings"></param>
        /// <param name="graphics"></param>
        internal void AddTotalizerLogAnnotation(GraphPane pane, DataTable totalizerLogTable, ref ChartAnnotationsSettings chartAnnotationsSettings, Graphics graphics)
        {
            // Draws totalizer markers from a ready-made table with no instrument, channel or
            // daylight matching. Column 0 is the time as text and column 14 the event text that
            // chooses the icon, sets the tag and decides whether a row is drawn.
            DateTime previoustime = DateTime.Now;
            Graphics graphics1 = graphics;
            float clashingUnit = GetClashingUnit(pane, graphics1);
            double originalTotalizerPosition = GetTotalizerLogPosition(pane, chartAnnotationsSettings.TotalizerLogPosition);
            double defaultTotalizerPosition = originalTotalizerPosition;
            for (int intDlCounter = 0; intDlCounter < totalizerLogTable.Rows.Count; intDlCounter++)
            {
                bool isNearToLog = false;

                var dlTagDescription = new ZedGraph.TextObj();
                // Rows with an empty column 14 are skipped and leave previoustime unchanged.
                if (!string.IsNullOrEmpty(totalizerLogTable.Rows[intDlCounter][14].ToString()))
                {
                    dlTagDescription.FontSpec.Border.IsVisible = false;
                    dlTagDescription.FontSpec.Fill.IsVisible = false;
                    dlTagDescription.FontSpec.Size = 6;
                    dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartAnnotationsSettings.TotalizerLogColor);
                    dlTagDescription.FontSpec.IsBold = true;

                    string date = totalizerLogTable.Rows[intDlCounter][0].ToString();
                    var dt = DateTime.Parse(date);
                    double t = new XDate(dt);

                    int nextRow = intDlCounter + 1;
                    if (nextRow < totalizerLogTable.Rows.Count)
                    {
                        string nextDate = totalizerLogTable.Rows[nextRow][0].ToString();
                        var nextDt = DateTime.Parse(nextDate);
                        TimeSpan ts = nextDt - dt;
                        if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                        {
                            isNearToLog = true;
                        }
                    }
                    // The label is the time of day followed by columns 1, 3 and 4.
                    dlTagDescription.Text = dt.TimeOfDay + @" " + totalizerLogTable.Rows[intDlCounter][1] + @" " + totalizerLogTable.Rows[intDlCounter][3] + @" " + totalizerLogTable.Rows[intDlCounter][4];

                    double zLoc;
                    double xLoc;
                    PointF p = pane.GeneralTransform(t, originalTotalizerPosition, CoordType.AxisXYScale);
                    pane.ReverseTransform(p, out zLoc, out xLoc);

                    string logMessage = totalizerLogTable.Rows[intDlCounter][14].ToString();

                    var dlImageObj = GetLogBitmap(logMessage);

                    var mergedBitmap = isNearToLog ? MergeTextWithBitmap(dlImageObj, string.Empty, dlTagDescription.FontSpec.FontColor) :
                        MergeTextWithBitmap(dlImageObj, dlTagDescription.Text, dlTagDescription.FontSpec.FontColor);

                    TimeSpan difference = dt - previoustime;
                    // Same 0.03 stacking step and reset as the other marker types.
                    if (Math.Abs(difference.TotalSeconds) <= clashingUnit)
                    {
                        originalTotalizerPosition = originalTotalizerPosition - 0.03;
                    }
                    else
                    {
                        originalTotalizerPosition = defaultTotalizerPosition;
                    }

                    var dlChartImageObj = new ImageObj(mergedBitmap,
                                                       new System.Drawing.RectangleF(Convert.ToSingle(zLoc),
                                                                                     Convert.ToSingle(xLoc), 1, 100),
                                                       CoordType.AxisXYScale, AlignH.Right, AlignV.Top)
                                              {
                                                  Location = new Location(zLoc, originalTotalizerPosition, mergedBitmap.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)mergedBitmap.Height / pane.Chart.Rect.Height,
                                                                          CoordType.XScaleYChartFraction,
                                                                          AlignH.Left, AlignV.Top)
                                              };

                    // The tag is the column 14 text, which IsShowThisTotalizerLog compares with
                    // the localized timed_events and reset names.
                    dlChartImageObj.Tag = totalizerLogTable.Rows[intDlCounter][14].ToString();
                    dlChartImageObj.IsVisible = IsShowThisTotalizerLog(dlChartImageObj, ref chartAnnotationsSettings);
                    dlChartImageObj.IsScaled = false;
                    dlChartImageObj.IsClippedToChartRect = true;
                    // Added to the pane and to totalizerLogAnnotationList so that
                    // ShowAnnotationTotalizerLog can toggle it later.
                    pane.GraphObjList.Add(dlChartImageObj);
                    ChartAnnotationsInfo.totalizerLogAnnotationList.Add(dlChartImageObj);
                    previoustime = dt;
                }
            }
        }

        /// <summary>
        /// Add totalizer log annotation
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="directoryName"></param>
        /// <param name="chartTraceInfo"></param>
        /// <param name="serializableObjects"></param>
        /// <param name="chartSettingsUiInfo"></param>
        /// <param name="graphics"></param>
        internal DataSet AddTotalizerLogAnnotation(GraphPane pane, string directoryName, ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObjects, ref ChartSettingsUIInfo chartSettingsUiInfo, Graphics graphics)
        {
            // Reads totalizer files from directoryName, matches each to traces by instrument
            // (PRIDERIX files also by channel or group per row) and draws markers with the same
            // daylight, label and stacking rules as the audit and alarm files. Returns the DataSet
            // of the last accepted file, or an empty DataSet when none qualifies.
            DateTime previoustime = DateTime.Now;
            Graphics graphics1 = graphics;
            float clashingUnit = GetClashingUnit(pane, graphics1);
            var di = new DirectoryInfo(directoryName);
            // Only top-level names matching *.T*, such as files whose extension starts with T, are
            // considered.
            FileInfo[] files = di.GetFiles("*.T*", SearchOption.TopDirectoryOnly);
            var ds = new DataSet();
            if (files.Length == 0)
            {
                return ds;
            }
            double totalizerAnnotationPosition = GetTotalizerLogPosition(pane, chartSettingsUiInfo.annotationSettings.TotalizerLogPosition);
            double defaultTotalizerPosition = totalizerAnnotationPosition;
            var totalizerLogParser = new TotalizerLogParser();
            try
            {

                for (int k = 0; k < files.Length; k++)
                {
                    // The type check is given the full path and runs up to three times per file;
                    // only CSV, encrypted and encrypted PRIDERIX totalizer files are read.
                    if (FileTypeChecker.CheckFileType(directoryName + files[k].Name) == ArchivedFileTypes.CsvTotalizerLogFile ||
                        FileTypeChecker.CheckFileType(directoryName + files[k].Name) == ArchivedFileTypes.EncryptedTotalizerLogFile ||
                        FileTypeChecker.CheckFileType(directoryName + files[k].Name) == ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile)
                    {
                        // Each accepted file gets a fresh DataSet holding a copy of its table
                        // renamed with the file index appended (a table named Log from file 2
                        // becomes Log2), so ds.Tables[0] is always the current file.
                        ds = new DataSet();
                        totalizerLogParser.ReadFileHeader(directoryName + files[k].Name);
                        string fileName = directoryName + files[k].Name;

                        bool isDaylightSaving = false;
                        if (!totalizerLogParser.fileHeader.IsPRIDERIXFile)
                        {
                            isDaylightSaving = Utility.IsDayLightSaving(fileName);
                        }

                        DataTable parsedTable = !totalizerLogParser.fileHeader.IsPRIDERIXFile ? totalizerLogParser.ParseFile(directoryName + files[k].Name) : new PRIDERIXTotalizerFileRecord(directoryName + files[k].Name).ParsePRIDERIXLogForAnnotaions();
                        DataTable parsedTable2 = parsedTable.Copy();
                        parsedTable2.TableName = parsedTable.TableName + k;
                        ds.Tables.Add(parsedTable2);
                        DataFileHeader fileHeader = totalizerLogParser.FileHeader;
                        for (int m = 0; m < chartTraceInfo.arChartList.Count; m++)
                        {
                            PointPairListWithHeader pairs = (PointPairListWithHeader)chartTraceInfo.arChartList[m];
                            DataFileHeader header = pairs.dataFileHeader;
                            if ((header.InstrumentSerialNumber != fileHeader.InstrumentSerialNumber) || (header.InstrumentTag != fileHeader.InstrumentTag) ||
                                (header.ProcessGroupName != fileHeader.ProcessGroupName))
                            {
                                // Same matching rule as the alarm logs: PRIDERIX files may differ in
                                // process group only.
                                if (!fileHeader.IsPRIDERIXFile) //if not priderix file continue
                                {
                                    continue;
                                }
                                if ((header.InstrumentSerialNumber != fileHeader.InstrumentSerialNumber) || (header.InstrumentTag != fileHeader.InstrumentTag))
                                {
                                    continue;
                                }

                            }
                            // An empty table ends the trace loop for this file and goes on to the
                            // remaining totalizer files.
                            if (parsedTable.Rows.Count == 0)
                            {
                                break;
                            }
                            // Rows are read from the copied table, which holds the same rows as
                            // parsedTable.
                            for (int intDlCounter = 0; intDlCounter < ds.Tables[0].Rows.Count; intDlCounter++)
                            {
                                //select channels from priderix file for display
                                if (fileHeader.IsPRIDERIXFile)
                                {
                                    // An PRIDERIX row is drawn on a trace whose channel number matches
                                    // column 16, or whose group number matches column 15.
                                    if (header.ChannelNumber.ToString(CultureInfo.InvariantCulture) != ds.Tables[0].Rows[intDlCounter][16].ToString())
                                    {
                                        if (header.ProcessGroupNumber.ToString(CultureInfo.InvariantCulture) != ds.Tables[0].Rows[intDlCounter][15].ToString())
                                        {
                                            continue;
                                        }
                                    }
                                }
                                bool isNearToLog = false;
                                var dlTagDescription = new ZedGraph.TextObj();
                                // A row with an empty column 14 is not drawn and does not update
                                // previoustime.
                                if (!string.IsNullOrEmpty(ds.Tables[0].Rows[intDlCounter][14].ToString()))
                                {
                                    dlTagDescription.FontSpec.Border.IsVisible = false;
                                    dlTagDescription.FontSpec.Fill.IsVisible = false;
                                    dlTagDescription.FontSpec.Size = 6;
                                    dlTagDescription.FontSpec.FontColor = Color.FromArgb(chartSettingsUiInfo.annotationSettings.TotalizerLogColor);
                                    dlTagDescription.FontSpec.IsBold = true;

                                    string date = ds.Tables[0].Rows[intDlCounter][0].ToString();
                                    var dt = DateTime.Parse(date);
                                    double t = new XDate(dt);

                                    // Same daylight adjustment as the audit and alarm files:
                                    // flagged times are tested one hour earlier against each
                                    // period, and on a match only the plotted t moves back an
                                    // hour.
                                    if (serializableObjects.DLSavingStartTimeArray.Count > 0)
                                    {
                                        var matchedDateTime = dt;

                                        if (totalizerLogParser.fileHeader.IsPRIDERIXFile)
                                        {
                                            // For PRIDERIX totalizer logs the per-row daylight flag is
                                            // in column 17.
                                            var daylightSavings = Convert.ToBoolean(
                                                ds.Tables[0].Rows[intDlCounter][17].ToString(),
                                                CultureInfo.InvariantCulture);
                                            if (daylightSavings)
                                            {
                                                matchedDateTime = matchedDateTime.AddHours(-1);
                                            }
                                        }
                                        else
                                        {
                                            if (isDaylightSaving)
                                            {
                                                matchedDateTime = matchedDateTime.AddHours(-1);
                                            }
                                        }

                                        for (int startEndCounter = 0;
                                             startEndCounter < serializableObjects.DLSavingStartTimeArray.Count;
                                             startEndCounter++)
                                        {
                                            var dl1 =
                                                (DateTime)serializableObjects.DLSavingStartTimeArray[startEndCounter];
                                            var dl2 =
                                                (DateTime)serializableObjects.DLSavingEndTimeArray[startEndCounter];
                                            if (matchedDateTime.Ticks >= dl1.Ticks &&
                                                matchedDateTime.Ticks <= dl2.Ticks)
                                            {
                                                t = new XDate(dt.AddHours(-1));
                                                break;
                                            }
                                        }
                                    }

                                    int nextRow = intDlCounter + 1;
                                    if (nextRow < ds.Tables[0].Rows.Count)
                                    {
                                        // For PRIDERIX files the next row only suppresses this label
                                        // when it has the same channel and group, because rows for
                                        // other channels are not drawn on this trace.
                                        if (fileHeader.IsPRIDERIXFile)
                                        {
                                            if (header.ChannelNumber.ToString(CultureInfo.InvariantCulture) == ds.Tables[0].Rows[nextRow][16].ToString())
                                            {
                                                if (header.ProcessGroupNumber.ToString(CultureInfo.InvariantCulture) == ds.Tables[0].Rows[nextRow][15].ToString())
                                                {
                                                    if (nextRow < ds.Tables[0].Rows.Count)
                                                    {
                                                        var nextDate = ds.Tables[0].Rows[nextRow][0].ToString();

                                                        var nextDt = DateTime.Parse(nextDate);
                                                        TimeSpan ts = nextDt - dt;
                                                        if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                                                        {
                                                            isNearToLog = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // For non-PRIDERIX files any next row counts in the
                                        // look-ahead, whatever channel it belongs to.
                                        if (!fileHeader.IsPRIDERIXFile)
                                        {
                                            if (nextRow < ds.Tables[0].Rows.Count)
                                            {
                                                var nextDate = ds.Tables[0].Rows[nextRow][0].ToString();

                                                var nextDt = DateTime.Parse(nextDate);
                                                TimeSpan ts = nextDt - dt;
                                                if (Math.Abs(ts.TotalSeconds) <= clashingUnit)
                                                {
                                                    isNearToLog = true;
                                                }
                                            }
                                        }
                                    }
                                    // The label is the time of day, column 1, column 3 with
                                    // surrounding spaces trimmed, and column 4.
                                    dlTagDescription.Text = dt.TimeOfDay + @" " + ds.Tables[0].Rows[intDlCounter][1] + @" " +
                                                            ds.Tables[0].Rows[intDlCounter][3].ToString().Trim() + @" " + ds.Tables[0].Rows[intDlCounter][4];

                                    double zLoc, xLoc;
                                    PointF p = pane.GeneralTransform(t, totalizerAnnotationPosition, CoordType.AxisXYScale);
                                    pane.ReverseTransform(p, out zLoc, out xLoc);

                                    string logMessage = ds.Tables[0].Rows[intDlCounter][14].ToString();

                                    var dlImageObj = GetLogBitmap(logMessage);

                                    var mergedBitmap = isNearToLog ? MergeTextWithBitmap(dlImageObj, string.Empty, dlTagDescription.FontSpec.FontColor) :
                                        MergeTextWithBitmap(dlImageObj, dlTagDescription.Text, dlTagDescription.FontSpec.FontColor);

                                    // Same stacking step and reset, measured from the last drawn
                                    // totalizer row across all files and traces.
                                    var difference = dt - previoustime;
                                    if (Math.Abs(difference.TotalSeconds) <= clashingUnit)
                                    {
                                        totalizerAnnotationPosition = totalizerAnnotationPosition - 0.03;
                                    }
                                    else
                                    {
                                        totalizerAnnotationPosition = defaultTotalizerPosition;
                                    }

                                    var dlChartImageObj = new ImageObj(mergedBitmap,
                                                                       new System.Drawing.RectangleF(Convert.ToSingle(zLoc),
                                                                                                     Convert.ToSingle(
                                                                                                         xLoc), 1, 100),
                                                                       CoordType.AxisXYScale, AlignH.Right, AlignV.Top)
                                                              {
                                                                  Location =
                                                                      new Location(zLoc,
                                                                                   totalizerAnnotationPosition, mergedBitmap.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)mergedBitmap.Height / pane.Chart.Rect.Height,
                                                                                   CoordType.XScaleYChartFraction,
                                                                                   AlignH.Left, AlignV.Top)
                                                              };

                                    // Tag and visibility follow the totalizer filters, as in the
                                    // DataTable overload.
                                    dlChartImageObj.Tag = ds.Tables[0].Rows[intDlCounter][14].ToString();
                                    dlChartImageObj.IsVisible = IsShowThisTotalizerLog(dlChartImageObj, ref chartSettingsUiInfo.annotationSettings);
                                    dlChartImageObj.IsScaled = false;
                                    dlChartImageObj.IsClippedToChartRect = true;
                                    pane.GraphObjList.Add(dlChartImageObj);
                                    ChartAnnotationsInfo.totalizerLogAnnotationList.Add(dlChartImageObj);
                                    previoustime = dt;
                                }
                            }
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                // Only ArgumentException and its subclasses are caught: the user sees the
                // localized out_of_memory message and the DataSet built so far is returned. Other
                // exceptions, such as a FormatException from DateTime.Parse, propagate to the
                // caller.
                MessageBox.Show(LanguageStringManager.GetNlsString("out_of_memory"));
            }
            return ds;
        }

        /// <summary>
        /// Show totalizer log annotation
        /// </summary>
        /// <param name="annotationimage"></param>
        /// <param name="chartAnnotationsSettings"></param>
        /// <returns></returns>
        private bool IsShowThisTotalizerLog(ImageObj annotationimage, ref ChartAnnotationsSettings chartAnnotationsSettings)
        {

            // The all-events flag shows everything. Otherwise only timed_events or reset tags are
            // shown, each under its own flag, compared exactly and case-sensitively; any other tag
            // stays hidden.
            if (chartAnnotationsSettings.IsAllTotalizerEvents)
            {
                return true;
            }

            if (chartAnnotationsSettings.IsAllTotalizerTimedEvents && annotationimage.Tag.ToString() == LanguageStringManager.GetNlsString("timed_events"))
            {
                return true;
            }

            if (chartAnnotationsSettings.IsTotalizerResetEvents && annotationimage.Tag.ToString() == LanguageStringManager.GetNlsString("reset"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get totalizer annotation position
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="chartTotalizerLogPosition"></param>
        /// <returns></returns>
        private static double GetTotalizerLogPosition(GraphPane pane, int chartTotalizerLogPosition)
        {
            // Same formula and case mapping as the audit and alarm helpers, driven by the
            // totalizer position setting; an 800-pixel chart gives 0, 0.25 or 0.75 for Top, Mid
            // and Bottom.
            double totalizerPosition;

            // Convert data coordinates of the upper left corner for GraphObj
            PointF topLeft = pane.GeneralTransform(0.0, 0.0, CoordType.ChartFraction);
            PointF bottomLeft = pane.GeneralTransform(0.0, 1.0, CoordType.ChartFraction);
            double deviceheight = bottomLeft.Y - topLeft.Y;
            deviceheight = 200 / deviceheight;

            switch (chartTotalizerLogPosition)
            {
                case (int)AnnotationPosition.Top:
                    totalizerPosition = (0);
                    break;
                case (int)AnnotationPosition.Mid:
                    totalizerPosition = (0.5 - deviceheight);
                    break;
                case (int)AnnotationPosition.Bottom:
                    totalizerPosition = (1 - deviceheight);
                    break;
                default:
                    totalizerPosition = (0);
                    break;
            }

            return totalizerPosition;
        }

        #endregion Totalizer log
    }
}
