using System;
using System.Windows.Forms;

namespace DataManagerProfessional
{
    public partial class HiDataChart : System.Windows.Forms.Form
    {
        #region public methods

        internal void ShowMarkers()
        {
            ZedGraph.GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            for (int i = this.markerEndIndex - 1; i >= this.markerStartIndex; i--)
            {

                pane.GraphObjList[i].IsVisible = true;
            }
            this.lightGraph1.Invalidate(true);
        }

        public void DisplayCursor()
        {
            ZedGraph.GraphPane pane = lightGraph1.MasterPane.PaneList[0];

            chartCursors.AddChartCursors(pane, ref this.nearestPointArray, ref this.chartDetailsInfo, ref this.chartSettingsUIInfo, ref this.hiDataChartFlags);
            this.lightGraph1.Invalidate();
        }

        private void ShowDualCursor(bool show)
        {
            ZedGraph.GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            chartCursors.ShowDualCursor(pane, show, this.currentCursorsShown);

            if (show)
            {
                this.isCursor1Visible = true;

                if (this.currentCursorsShown == 2)
                    this.isCursor2Visible = true;
                else
                    this.isCursor2Visible = false;
            }
            else
            {
                this.isCursor1Visible = false;
                this.isCursor2Visible = false;
            }

            this.lightGraph1.Invalidate();
        }

        private void AddChartSignature(DataManagerPro.DataAccess.DTO.SignatureDetails signatureDetails, ZedGraph.PointPair selectedPoint, int yAxisIndex)
        {
            ZedGraph.GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            if (chartSettingsUIInfo.annotationSettings == null)
            {
                chartSettingsUIInfo.annotationSettings = DeserializeAnnotationSettings();
            }
            ZedGraph.TextObj text = new ZedGraph.TextObj();
            text.Text = signatureDetails.message + " (" + signatureDetails.timeOfSignature.ToString("dd-MMM-yy HH:mm") + ")";
            text.FontSpec.Size = 6;
            text.FontSpec.StringAlignment = System.Drawing.StringAlignment.Near;
            text.FontSpec.FontColor = System.Drawing.Color.FromArgb(chartSettingsUIInfo.annotationSettings.ChartSignatureColor);
            text.FontSpec.IsBold = true;
            text.FontSpec.Border.IsVisible = false;
            text.FontSpec.Fill.IsVisible = false;
            text.Location = new ZedGraph.Location(selectedPoint.X, selectedPoint.Y, ZedGraph.CoordType.AxisXYScale);
            if (this.chartDetailsInfo.chartType == DataManagerPro.BusinessLogic.DTO.ChartType.MultipleCharts)
            {
                text.Location.Y = text.Location.Y * 1.0d;
            }
            else
            {
                if ((int)serializableObject.dataTableTraceList.Rows[yAxisIndex - 1][23] == 0)
                {
                    double ratio = Utility.FindRatioWithPrimaryYAxis(pane, yAxisIndex, this.chartDetailsInfo.selectedChartType);
                    text.Location.Y = text.Location.Y * ratio;
                    text.Location.Y = text.Location.Y - pane.YAxisList[yAxisIndex].Scale.Min * ratio;
                }
                else
                {
                    text.Location.Y = text.Location.Y * 1.0d;
                }

            }
            text.FontSpec.Angle = 90;
            text.IsClippedToChartRect = true;
            text.Tag = "Application Chart Signature";
            pane.GraphObjList.Add(text);
            this.lightGraph1.Invalidate();
        }

        /// <summary>
        /// Move the cursor to the new location
        /// </summary>
        /// <param name="pane"></param>
        /// <param name="point"></param>
        private void MoveCursorToNewLocation(ZedGraph.GraphPane pane, System.Drawing.Point point)
        {
            int nearestPointindex = 0;
            int nearestCurve = 0;

            double xValue = 0;
            System.Drawing.RectangleF rectangle = pane.Chart.Rect;
            float left = rectangle.Left;
            float right = pane.Chart.Rect.Right;

            if (point.X < left)
            {
                System.Drawing.Point pointLeft = new System.Drawing.Point((int)left, 0);
                xValue = FindNearestPointInSeries(pointLeft, pane, ref nearestPointindex, ref nearestCurve);
            }
            else if (point.X > right)
            {
                System.Drawing.Point pointRight = new System.Drawing.Point((int)right, 0);
                xValue = FindNearestPointInSeries(pointRight, pane, ref nearestPointindex, ref nearestCurve);
            }
            else
            {
                xValue = FindNearestPointInSeries(point, pane, ref nearestPointindex, ref nearestCurve);
            }
            int index = chartCursors.MoveCursorToNewLocation(xValue, pane, hiDataChartFlags.isDual);
            if (chartCursors.Cursor1 != null)
            {
                if (index == 1)
                {
                    this.UpdateValueIndicatorX(chartCursors.Cursor1X);
                    ValueIndicatorText(chartCursors.Cursor1X, point, pane);

                    int valueSeriesIndex = 1;
                    for (int chartIndex = 1; chartIndex <= chartTraceInfo.arChartList.Count; chartIndex++)
                    {
                        PointPairListWithHeader arChartObject = (PointPairListWithHeader)chartTraceInfo.arChartList[chartIndex - 1];
                        DataManagerPro.BusinessLogic.DTO.DataFileHeader archivedDataFile = arChartObject.dataFileHeader;
                        int channelCount = 0;
                        for (int chCounter = 1; chCounter <= arChartObject.dataFileHeader.ChannelHeaderData.Length; chCounter++)
                        {
                            if (archivedDataFile.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                            {
                                if (arChartObject.dataFileHeader.ChannelHeaderData[chCounter - 1].ChannelSelected)
                                {
                                    this.ShowHideValueIndicatorText(valueSeriesIndex, chCounter, arChartObject, channelCount);
                                    channelCount++;
                                    valueSeriesIndex++;
                                }
                            }
                            else
                            {
                                this.ShowHideValueIndicatorText(valueSeriesIndex, chCounter, arChartObject, channelCount);
                                valueSeriesIndex++;
                            }

                        }
                    }
                }
                else
                {
                    ValueIndicatorText(chartCursors.Cursor2X, point, pane);
                }

                if (this.toolStripButtonShowDualCursorStatistics.Checked && this.toolStripButtonShowDualCursor.Checked)
                {
                    dateTimePicker1.Enabled = true;
                    dateTimePicker2.Enabled = true;
                    buttonCursor1Goto.Enabled = true;
                    buttonCursor2Goto.Enabled = true;
                    dataGridViewDualCursorStatistics.Visible = true;
                    this.PopulateChannelInfoGrid();
                    UpdateCursor2Position(this.chartCursors.Cursor2X);

                }
                else if (this.toolStripButtonChannelData.Checked)
                {
                    HighlightCursorPositionRow();
                }
                else
                {
                    dateTimePicker1.Enabled = false;
                    dateTimePicker2.Enabled = false;
                    buttonCursor1Goto.Enabled = false;
                    buttonCursor2Goto.Enabled = false;
                    dataGridViewDualCursorStatistics.Visible = false;
                    textBoxCursor2Position.Text = string.Empty;
                    labelTimeDifference.Text = string.Empty;
                }
            }
            this.lightGraph1.Invalidate();
        }

        /// <summary>
        /// Get the sampling rate for all file in the dta table
        /// </summary>
        private void GetAllFilesLowestSampleRateType()
        {
            for (int i = 1; i <= chartTraceInfo.arChartList.Count; i++)
            {

                System.Collections.ArrayList fileNameArray = (System.Collections.ArrayList)serializableObject.dataTableTraceList.Rows[i - 1][16];

                for (int j = 0; j < fileNameArray.Count; j++)
                {
                    DataManagerProfessional.Classes.FileHeaderManager fileManager = new DataManagerProfessional.Classes.FileHeaderManager(fileNameArray[j].ToString());

                    if (fileManager.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                    {
                        GetSampleRateType(1000);
                    }
                    else
                    {
                        DataManagerPro.BusinessLogic.DTO.ChannelType channelType = DataManagerProfessional.Classes.ArchiveFileParser.GetChannelType(fileNameArray[j].ToString());
                        if (channelType == DataManagerPro.BusinessLogic.DTO.ChannelType.Analog)
                        {
                            DataManagerProfessional.Classes.BinaryAnalogFileParser analogParser = new DataManagerProfessional.Classes.BinaryAnalogFileParser();
                            analogParser.ReadFileHeader(fileNameArray[j].ToString());
                            int sampleRate = CalculateLowestSampleRateForFile(analogParser);
                            GetSampleRateType(sampleRate);
                        }
                        else
                            GetSampleRateType(1000);
                    }
                    fileManager.CloseFiles();
                }
            }
        }

        internal int CalculateLowestSampleRateForFile(DataManagerProfessional.Classes.BinaryAnalogFileParser analogParser)
        {
            if (hiDataChartFlags.isOpenPackage)
                return chartDetailsInfo.slowestSampleRate;
            int minimumSampleRate = 0;
            bool isFirstSampleRate = false;
            for (int i = 0; i < analogParser.BlockCount; i++)
            {
                int samplerate = System.BitConverter.ToInt32(analogParser.BinaryFileContent, analogParser.OffsetSampleRate + i * analogParser.DataBlockSize);
                //Let the first sample not equal to 0 to be the compared standard.
                if (!isFirstSampleRate && samplerate != 0)
                {
                    minimumSampleRate = samplerate;
                    isFirstSampleRate = true;
                }
                if (samplerate < minimumSampleRate && samplerate != 0)
                {
                    minimumSampleRate = samplerate;
                }
            }
            return minimumSampleRate;
        }

        private void GetSampleRateType(int sampleRate)
        {
            if (sampleRate < this.chartDetailsInfo.slowestSampleRate)
                this.chartDetailsInfo.slowestSampleRate = sampleRate;

            if (this.chartDetailsInfo.slowestSampleRate < 1000)
            {
                this.sampleRateType = DataManagerPro.BusinessLogic.DTO.SampleRateType.OneTenthOfSecond;
                return;
            }

            if (this.chartDetailsInfo.slowestSampleRate < 60000)
            {
                this.sampleRateType = DataManagerPro.BusinessLogic.DTO.SampleRateType.Second;
                return;
            }

            if (this.chartDetailsInfo.slowestSampleRate < 3600000)
            {
                this.sampleRateType = DataManagerPro.BusinessLogic.DTO.SampleRateType.Minute;
                return;
            }

            if (this.chartDetailsInfo.slowestSampleRate < 216000000)
            {
                this.sampleRateType = DataManagerPro.BusinessLogic.DTO.SampleRateType.Hour;
                return;
            }

            this.sampleRateType = DataManagerPro.BusinessLogic.DTO.SampleRateType.Second;
        }

        private void PopulateChannelInfoGrid()
        {
            if (this.isDualCursorAdded)
            {
                int colorIndex = 0;
                for (int chartIndex = 1; chartIndex <= chartTraceInfo.arChartList.Count; chartIndex++)
                {
                    PointPairListWithHeader arChartObject = (PointPairListWithHeader)chartTraceInfo.arChartList[chartIndex - 1];
                    DataManagerPro.BusinessLogic.DTO.DataFileHeader archivedDataFile = arChartObject.dataFileHeader;
                    for (int chCounter = 1; chCounter <= arChartObject.dataFileHeader.ChannelHeaderData.Length; chCounter++)
                    {
                        if (archivedDataFile.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                        {
                            if (!arChartObject.dataFileHeader.ChannelHeaderData[chCounter - 1].ChannelSelected
                                        || arChartObject.dataFileHeader.ChannelHeaderData[chCounter - 1].ChannelType == DataManagerPro.BusinessLogic.DTO.ChannelType.Digital)
                                continue;

                            colorIndex++;
                        }
                        else
                        {
                            if (archivedDataFile.ChannelHeaderData[0].ChannelType == DataManagerPro.BusinessLogic.DTO.ChannelType.Digital)
                                continue;

                            colorIndex++;
                        }

                        ZedGraph.PointPairList ppl = (ZedGraph.PointPairList)arChartObject.pointPairList[0];
                        if (ppl.Count < 2)
                            continue;


                        double y = ppl.InterpolateX(chartCursors.Cursor1X);

                        ZedGraph.PointPair pp1 = new ZedGraph.PointPair();
                        ZedGraph.PointPair pp2 = new ZedGraph.PointPair();
                        pp1.X = chartCursors.Cursor1X;
                        pp1.Y = y;
                        pp2.X = chartCursors.Cursor2X;

                        y = YValueForX(ppl, chartCursors.Cursor2X);
                        pp2.Y = y;

                        int index1 = ppl.IndexOf(pp1);
                        if (index1 == -1)
                        {
                            index1 = FindCursor1NearestPoint(ppl, pp1.X);
                        }

                        int index2 = ppl.IndexOf(pp2);
                        if (index2 == -1)
                        {
                            index2 = FindCursor2NearestPoint(ppl, pp2.X);
                        }

                        if (index1 < 0)
                        {
                            index1 = FindPointPair1Index(ppl);
                            if (index1 < 0)
                            {
                                continue;
                            }
                        }
                        // Cursor 2 may stand left of cursor 1: the statistics take the points between them.
                        if (index2 >= 0 && index2 < index1)
                        {
                            int cursor1Index = index1;
                            index1 = index2;
                            index2 = cursor1Index;
                        }
                        double avgY = 0.0;
                        double minY = ppl[index1].Y;

                        if (minY == Double.MaxValue)
                        {
                            if (index1 > 0)
                            {
                                minY = ppl[index1 - 1].Y;
                                index1 = index1 - 1;
                            }
                            else
                            {
                                minY = 0;
                            }

                        }

                        double maxY = ppl[index1].Y;

                        if (maxY == Double.MaxValue)
                        {
                            maxY = index1 > 0 ? ppl[index1 - 1].Y : 0.0;
                        }

                        // Calculate max min date
                        double minDate = ppl[index1].X;
                        double maxDate = ppl[index1].X;

                        int count = 0;
                        for (int i = index1; i <= index2; i++)
                        {
                            if (ppl[i].Y != Double.MaxValue)
                            {
                                if (ppl[i].Y < minY)
                                {
                                    minY = ppl[i].Y;
                                    minDate = ppl[i].X;
                                }
                                if (ppl[i].Y > maxY)
                                {
                                    maxY = ppl[i].Y;
                                    maxDate = ppl[i].X;
                                }
                                avgY += ppl[i].Y;
                                count++;
                            }
                        }


                        avgY = avgY / count;

                        DateTime dateMax = ZedGraph.XDate.XLDateToDateTime(maxDate);
                        DateTime dateMin = ZedGraph.XDate.XLDateToDateTime(minDate);
                        for (int index = 0; index < serializableObject.DLSavingStartTimeArray.Count; index++)
                        {
                            DateTime startTime = (DateTime)serializableObject.DLSavingStartTimeArray[index];
                            DateTime endTime = (DateTime)serializableObject.DLSavingEndTimeArray[index];
                            if (dateMax.Ticks >= startTime.Ticks && dateMax.Ticks <= endTime.Ticks)
                            {
                                dateMax = dateMax.AddHours(1);
                                break;
                            }
                        }


                        for (int index = 0; index < serializableObject.DLSavingStartTimeArray.Count; index++)
                        {
                            DateTime startTime = (DateTime)serializableObject.DLSavingStartTimeArray[index];
                            DateTime endTime = (DateTime)serializableObject.DLSavingEndTimeArray[index];
                            if (dateMin.Ticks >= startTime.Ticks && dateMin.Ticks <= endTime.Ticks)
                            {
                                dateMin = dateMin.AddHours(1);
                                break;
                            }
                        }


                        dataGridViewDualCursorStatistics[0, colorIndex - 1].Value = maxY.ToString("#0.00");
                        dataGridViewDualCursorStatistics[1, colorIndex - 1].Value = minY.ToString("#0.00");
                        dataGridViewDualCursorStatistics[2, colorIndex - 1].Value = avgY.ToString("#0.00");

                        dataGridViewDualCursorStatistics[3, colorIndex - 1].Value = Utility.FormatDate(dateMax);
                        dataGridViewDualCursorStatistics[4, colorIndex - 1].Value = Utility.FormatDate(dateMin);


                    }
                }
            }
        }

        private static int FindCursor2NearestPoint(ZedGraph.PointPairList pointPairList, double xValue)
        {
            int indexExact = -1;
            // Find the nearest point just less than the mouse X position
            double firstX = pointPairList[0].X;

            double lastX = pointPairList[pointPairList.Count - 1].X;
            if (xValue < firstX || xValue > lastX)
                indexExact = -1;
            else
            {
                // At the last point itself, no later point is found and the last point is nearest.
                indexExact = pointPairList.Count - 1;
                for (int i = 0; i < pointPairList.Count; i++)
                {
                    if (pointPairList[i].X > xValue)
                    {
                        indexExact = i - 1;
                        break;
                    }
                }
            }

            return indexExact;
        }

        private static int FindCursor1NearestPoint(ZedGraph.PointPairList pointPairList, double xValue)
        {
            int indexExact = -1;
            // Find the nearest point just less than the mouse X position
            double firstX = pointPairList[0].X;

            double lastX = pointPairList[pointPairList.Count - 1].X;
            if (xValue < firstX || xValue > lastX)
                indexExact = -1;
            else
            {
                for (int i = 0; i < pointPairList.Count; i++)
                {
                    if (pointPairList[i].X >= xValue)
                    {
                        indexExact = i;
                        break;
                    }
                }
            }

            return indexExact;
        }

        private int FindPointPair1Index(ZedGraph.PointPairList pointPairList)
        {
            //Find the nearest valid point for first cursor
            int index;
            for (index = 0; index < pointPairList.Count; index++)
            {
                if (pointPairList[index].X >= this.chartCursors.Cursor1X)
                {
                    break;
                }
            }

            if (index <= 0)
                return -1;

            DateTime dt1 = ZedGraph.XDate.XLDateToDateTime(this.chartCursors.Cursor1X);
            DateTime dt2 = ZedGraph.XDate.XLDateToDateTime(pointPairList[index - 1].X);
            TimeSpan ts = dt1 - dt2;

            double milliSeconds = ts.TotalMilliseconds;
            if (milliSeconds >= 0 && milliSeconds <= 1000)
                return index;

            return -1;
        }

        /// <summary>
        /// Returns the y value for the given X value
        /// </summary>
        /// <param name="pointPairList"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        private static double YValueForX(ZedGraph.PointPairList pointPairList, double p)
        {
            int i = 0;
            int median = pointPairList.Count / 2;
            int lastIndex = pointPairList.Count;

            double yValue = 0.0;
            if (pointPairList[i].X == p)
            {
                yValue = pointPairList[i].Y;
            }
            if (pointPairList[lastIndex - 1].X == p)
            {
                yValue = pointPairList[lastIndex - 1].Y;
            }
            if (pointPairList[median].X == p)
            {
                yValue = pointPairList[median].Y;
            }
            if (p < pointPairList[median].X)
            {
                for (i = 0; i < median; i++)
                {
                    if (pointPairList[i].X == p)
                    {
                        yValue = pointPairList[i].Y;
                        break;
                    }
                }
            }
            if (p > pointPairList[median].X)
            {
                for (i = median; i < lastIndex; i++)
                {
                    if (pointPairList[i].X == p)
                    {
                        yValue = pointPairList[i].Y;
                        break;
                    }
                }
            }
            return yValue;
        }

        /// <summary>
        /// Finds and points to the nearest point in series
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="pane"></param>
        /// <param name="nearestPointIndex"></param>
        /// <param name="nearestCurve"></param>
        private double FindNearestPointInSeries(System.Drawing.Point pt, ZedGraph.GraphPane pane, ref int nearestPointIndex, ref int nearestCurve)
        {
            this.nearestPointArray = new System.Collections.ArrayList();
            double x;
            double y;

            pane.ReverseTransform(new System.Drawing.PointF(pt.X, pt.Y), out x, out y);
            nearestPointIndex = 0;

            if (this.sampleRateType >= DataManagerPro.BusinessLogic.DTO.SampleRateType.Second)
            {
                DateTime tempDate = ZedGraph.XDate.XLDateToDateTime(x);
                tempDate = tempDate.AddMilliseconds(-tempDate.Millisecond);
                x = new ZedGraph.XDate(tempDate);
            }

            double minX = x;
            for (int j = 0; j < pane.CurveList.Count; j++)
            {
                int npts = pane.CurveList[j].NPts;
                ZedGraph.IPointList points = pane.CurveList[j].Points;

                if (points.Count <= 0)
                {
                    this.nearestPointArray.Add(-1);
                    continue;
                }

                string pointPairTag = pane.CurveList[j].Tag.ToString();
                if (pointPairTag.Contains("Min,"))
                    continue;


                double dXRange = points[0].X;
                int jMin = 0;
                int jMinIndex = 0;
                int nearestIndex = 0;

                int iExact = 0;
                int llCount = 0;
                for (iExact = 0; iExact < npts; iExact++)
                {
                    double X2 = points[iExact].X;

                    if (X2 == x)
                    {
                        jMin = iExact;
                        jMinIndex = j;
                        break;
                    }
                    else
                    {
                        double tmp = System.Math.Abs(x - X2);

                        if (tmp < minX)
                        {
                            minX = tmp;
                            jMin = iExact;
                            jMinIndex = j;
                        }
                        if (tmp < dXRange)
                        {
                            dXRange = tmp;
                            nearestIndex = iExact;
                        }
                    }
                    llCount++;
                }

                this.nearestPointArray.Add(nearestIndex);

                if (j > 0)
                {
                    double curveXMin;
                    if (jMin < pane.CurveList[j].Points.Count
                        && npts > 3 && pane.CurveList[j].Points[0].X >= this.chartDetailsInfo.chartStartDate
                        && pane.CurveList[j].Points[npts - 2].X <= this.chartDetailsInfo.chartEndDate)
                    {
                        curveXMin = System.Math.Abs(pane.CurveList[j].Points[jMin].X - x);
                        if (curveXMin <= minX)
                        {
                            minX = curveXMin;
                            nearestPointIndex = jMin;
                            nearestCurve = jMinIndex;
                        }
                    }
                }
                else
                {
                    nearestPointIndex = jMin;
                    nearestCurve = jMinIndex;
                }
            }

            return pane.CurveList[nearestCurve].Points[nearestPointIndex].X;
        }

        /// <summary>
        /// Populates the gridview with data
        /// </summary>
        private void PopulateGridView()
        {
            ZedGraph.GraphPane pane = lightGraph1.MasterPane.PaneList[0];
            if (pane.CurveList.Count == 0)
                return;

            if (this.dataGridViewDualCursorStatistics.ColumnCount <= 0)
            {
                this.dataGridViewDualCursorStatistics.Columns.Add("Max", DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("max"));
                this.dataGridViewDualCursorStatistics.Columns.Add("Min", DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("min"));
                this.dataGridViewDualCursorStatistics.Columns.Add("Avg", DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("avg"));
                this.dataGridViewDualCursorStatistics.Columns.Add("MaxDate", DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("max_date"));
                this.dataGridViewDualCursorStatistics.Columns.Add("MinDate", DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("min_date"));
            }

            int analogChannels = 0;
            CalculateTotalAnalogChannels(ref analogChannels);

            if (this.dataGridViewDualCursorStatistics.Rows.Count < analogChannels)
            {
                dataGridViewDualCursorStatistics.Rows.Clear();
                dataGridViewDualCursorStatistics.Rows.Add(analogChannels);
            }

            dataGridViewDualCursorStatistics.RowHeadersWidth = 65;

            int colorIndex = 0;
            for (int chartIndex = 1; chartIndex <= chartTraceInfo.arChartList.Count; chartIndex++)
            {
                PointPairListWithHeader arChartObject = (PointPairListWithHeader)chartTraceInfo.arChartList[chartIndex - 1];
                DataManagerPro.BusinessLogic.DTO.DataFileHeader archivedDataFile = arChartObject.dataFileHeader;
                for (int chCounter = 1; chCounter <= arChartObject.dataFileHeader.ChannelHeaderData.Length; chCounter++)
                {
                    if (archivedDataFile.FileType == DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile)
                    {
                        if (archivedDataFile.ChannelHeaderData[chCounter - 1].ChannelSelected
                            && archivedDataFile.ChannelHeaderData[chCounter - 1].ChannelType != DataManagerPro.BusinessLogic.DTO.ChannelType.Digital)
                        {
                            dataGridViewDualCursorStatistics.Rows[colorIndex].HeaderCell.Value = (archivedDataFile.ChannelHeaderData[chCounter - 1].ShortTag + " ("
                + archivedDataFile.ChannelHeaderData[chCounter - 1].Unit + ") ");
                            colorIndex++;
                        }
                    }
                    else
                    {
                        if (archivedDataFile.ChannelHeaderData[chCounter - 1].ChannelType != 
                            DataManagerPro.BusinessLogic.DTO.ChannelType.Digital)
                        {

                            dataGridViewDualCursorStatistics.Rows[colorIndex].HeaderCell.Value = (archivedDataFile.ChannelHeaderData[chCounter - 1].ShortTag + " ("
                + archivedDataFile.ChannelHeaderData[chCounter - 1].Unit + ") ");
                            colorIndex++;
                        }
                    }
                }
            }

            dataGridViewDualCursorStatistics.Columns[0].Width = 50;
            dataGridViewDualCursorStatistics.Columns[1].Width = 50;
            dataGridViewDualCursorStatistics.Columns[2].Width = 50;
            dataGridViewDualCursorStatistics.Columns[3].Width = 75;
            dataGridViewDualCursorStatistics.Columns[4].Width = 78;
            dataGridViewDualCursorStatistics.Columns[3].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewDualCursorStatistics.Columns[4].DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewDualCursorStatistics.RowHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewDualCursorStatistics.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        }

        private void CalculateTotalAnalogChannels(ref int totalAnalogChannels)
        {
            for (int chartIndex = 1; chartIndex <= chartTraceInfo.arChartList.Count; chartIndex++)
            {
                PointPairListWithHeader arChartObject = (PointPairListWithHeader)chartTraceInfo.arChartList[chartIndex - 1];
                DataManagerPro.BusinessLogic.DTO.DataFileHeader archivedDataFile = arChartObject.dataFileHeader;
                for (int chCounter = 1; chCounter <= arChartObject.dataFileHeader.ChannelHeaderData.Length; chCounter++)
                {
                    if (archivedDataFile.ChannelHeaderData[chCounter - 1].ChannelType !=
                        DataManagerPro.BusinessLogic.DTO.ChannelType.Digital &&
                        archivedDataFile.ChannelHeaderData[chCounter - 1].ChannelSelected)
                    {
                        totalAnalogChannels = totalAnalogChannels + 1;
                    }
                }
            }
        }

        public DataManagerPro.BusinessLogic.DTO.ChartSettings DeserializeChartSettings()
        {
            DataManagerProfessional.UI.ChartSettingsUI chartSettingsUI = new DataManagerProfessional.UI.ChartSettingsUI(ref this.chartSettingsUIInfo);
            chartSettingsUI.LoadConfigurationFromConfigFile(ref chartSettingsUIInfo.chartSettings);
            return this.chartSettingsUIInfo.chartSettings;
        }

        public DataManagerPro.BusinessLogic.DTO.ChartAnnotationsSettings DeserializeAnnotationSettings()
        {
            DataManagerProfessional.UI.ChartSettingsUI chartSettingsUI = new DataManagerProfessional.UI.ChartSettingsUI(ref this.chartSettingsUIInfo);
            chartSettingsUI.LoadConfigurationFromConfigFile(ref chartSettingsUIInfo.annotationSettings);
            return this.chartSettingsUIInfo.annotationSettings;
        }
        private void toolStripButtonAddTrace_Click(object sender, EventArgs e)
        {
            this.EditChart();
        }

        #endregion
    }
}
