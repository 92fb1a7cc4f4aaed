using System;
using System.Drawing;
using System.Windows.Forms;
using LightGraph;
using ZedGraph;

namespace DataManagerProfessional
{
    public partial class HiDataChart
    {
        private void ClearValueIndicators()
        {
            // Handlers are detached while every indicator is reset, so a CheckBoxClicked raised
            // during the reset never reaches them. They are re-attached at the end. A handler that
            // was attached once before the call is attached exactly once after it. One that was
            // not attached at all ends up attached once.
            this.valueIndicatorControl1.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl1_CheckBoxClicked);
            this.valueIndicatorControl2.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl2_CheckBoxClicked);
            this.valueIndicatorControl3.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl3_CheckBoxClicked);
            this.valueIndicatorControl4.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl4_CheckBoxClicked);
            this.valueIndicatorControl5.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl5_CheckBoxClicked);
            this.valueIndicatorControl6.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl6_CheckBoxClicked);
            this.valueIndicatorControl7.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl7_CheckBoxClicked);
            this.valueIndicatorControl8.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl8_CheckBoxClicked);
            this.valueIndicatorControl9.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl9_CheckBoxClicked);
            this.valueIndicatorControl10.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl10_CheckBoxClicked);
            this.valueIndicatorControl11.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl11_CheckBoxClicked);
            this.valueIndicatorControl12.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl12_CheckBoxClicked);
            this.valueIndicatorControl13.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl13_CheckBoxClicked);
            this.valueIndicatorControl14.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl14_CheckBoxClicked);
            this.valueIndicatorControl15.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl15_CheckBoxClicked);
            this.valueIndicatorControl16.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl16_CheckBoxClicked);
            this.valueIndicatorControl17.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl17_CheckBoxClicked);
            this.valueIndicatorControl18.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl18_CheckBoxClicked);
            this.valueIndicatorControl19.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl19_CheckBoxClicked);
            this.valueIndicatorControl20.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl20_CheckBoxClicked);
            this.valueIndicatorControl21.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl21_CheckBoxClicked);
            this.valueIndicatorControl22.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl22_CheckBoxClicked);
            this.valueIndicatorControl23.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl23_CheckBoxClicked);
            this.valueIndicatorControl24.CheckBoxClicked -= new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl24_CheckBoxClicked);

            CheckBoxValueIndicatorProperty(this.valueIndicatorControl1, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl2, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl3, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl4, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl5, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl6, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl7, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl8, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl9, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl10, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl11, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl12, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl13, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl14, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl15, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl16, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl17, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl18, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl19, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl20, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl21, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl22, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl23, false);
            CheckBoxValueIndicatorProperty(this.valueIndicatorControl24, false);

            // Group box indices are 1-based, running 1 to 24 in step with valueIndicatorControl1
            // to valueIndicatorControl24.
            for (int i = 1; i <= 24; i++)
            {
                EnableDisableGroupBox(i, false);
            }

            this.valueIndicatorControl1.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl1_CheckBoxClicked);
            this.valueIndicatorControl2.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl2_CheckBoxClicked);
            this.valueIndicatorControl3.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl3_CheckBoxClicked);
            this.valueIndicatorControl4.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl4_CheckBoxClicked);
            this.valueIndicatorControl5.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl5_CheckBoxClicked);
            this.valueIndicatorControl6.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl6_CheckBoxClicked);
            this.valueIndicatorControl7.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl7_CheckBoxClicked);
            this.valueIndicatorControl8.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl8_CheckBoxClicked);
            this.valueIndicatorControl9.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl9_CheckBoxClicked);
            this.valueIndicatorControl10.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl10_CheckBoxClicked);
            this.valueIndicatorControl11.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl11_CheckBoxClicked);
            this.valueIndicatorControl12.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl12_CheckBoxClicked);
            this.valueIndicatorControl13.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl13_CheckBoxClicked);
            this.valueIndicatorControl14.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl14_CheckBoxClicked);
            this.valueIndicatorControl15.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl15_CheckBoxClicked);
            this.valueIndicatorControl16.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl16_CheckBoxClicked);
            this.valueIndicatorControl17.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl17_CheckBoxClicked);
            this.valueIndicatorControl18.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl18_CheckBoxClicked);
            this.valueIndicatorControl19.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl19_CheckBoxClicked);
            this.valueIndicatorControl20.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl20_CheckBoxClicked);
            this.valueIndicatorControl21.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl21_CheckBoxClicked);
            this.valueIndicatorControl22.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl22_CheckBoxClicked);
            this.valueIndicatorControl23.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl23_CheckBoxClicked);
            this.valueIndicatorControl24.CheckBoxClicked += new ValueIndicator.ValueIndicatorControl.CheckBoxClickHandler(valueIndicatorControl24_CheckBoxClicked);
        }

        /// <summary>
        /// Only Enabled is changed. The name does not mean the check state is touched.
        /// </summary>
        private static void CheckBoxValueIndicatorProperty(ValueIndicator.ValueIndicatorControl valueIndicator, bool value)
        {
            valueIndicator.Enabled = value;
        }

        private void zedGraphControl1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (toolStripButtonZoomX.Checked || toolStripButtonZoomY.Checked)
                {
                    moveCursor = false;
                }
            }
            
            GraphPane graphPane = lightGraph1.MasterPane.PaneList[0];
            // #2A. create point display
            if (isShowPointValues)
            {
                Point screenCoords = new Point(e.X, e.Y);
                bool isPointInSelectedDateRange = false;
                double dataX2 = double.NaN, dataX, dataY, dataZ;
                graphPane.ReverseTransform(screenCoords, out dataX2, out dataX, out dataY, out dataZ);
                DateTime point = XDate.XLDateToDateTime(dataX2);
                DateTime startPoint = new DateTime();
                DateTime endPoint = new DateTime();
                // DLSavingStartTimeArray and DLSavingEndTimeArray are parallel: entry j of each
                // bounds one range, and the end array must be at least as long as the start array.
                // Both bounds are inclusive.
                for (int j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
                {
                    startPoint = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                    endPoint = (DateTime)serializableObject.DLSavingEndTimeArray[j];
                    if (point.Ticks >= startPoint.Ticks && point.Ticks <= endPoint.Ticks)
                    {
                        isPointInSelectedDateRange = true;
                        break;
                    }
                }
                // If no range contains the point, startPoint and endPoint still hold the last
                // range checked, or default DateTime values when there are no ranges. They are
                // passed on anyway, so isPointInSelectedDateRange is the only reliable signal.
                lightGraph1.HandlePointValues(screenCoords, isPointInSelectedDateRange, startPoint, endPoint);
            }
            // #2B. create cursor display
            if (isShowCursorValues)
            {
                Point screenCoords = new Point(e.X, e.Y);
                double valX2, valX, valY, valZ;
                graphPane.ReverseTransform(screenCoords, out valX2, out  valX, out  valY, out  valZ);
                DateTime point = XDate.XLDateToDateTime(valX2);
                // Milliseconds are dropped from the point and from both bounds, so the range test
                // works at whole-second precision. A point at 02:30:15.400 is tested as 02:30:15.
                point = point.AddMilliseconds(-point.Millisecond);
                for (int j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
                {
                    DateTime startPoint = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                    startPoint = startPoint.AddMilliseconds(-startPoint.Millisecond);
                    DateTime endPoint = (DateTime)serializableObject.DLSavingEndTimeArray[j];
                    endPoint = endPoint.AddMilliseconds(-endPoint.Millisecond);
                    if (point.Ticks >= startPoint.Ticks && point.Ticks <= endPoint.Ticks)
                    {
                        // Inside a range the displayed X is moved one hour later, for example
                        // 02:30:15 becomes 03:30:15. The milliseconds stripped above are not
                        // restored here. Only the X value is shifted; valY is passed through
                        // unchanged.
                        point = point.AddHours(1);
                        valX2 = XDate.DateTimeToXLDate(point);
                        break;
                    }
                }
                HandleCursorValues(screenCoords, valX2, valY);
            }
            if (horizontalPanToolStripMenuItem.Checked && e.Button == MouseButtons.Left)
            {
                // Panning is handled here only when the move is not part of a scroll-bar event.
                if (hiDataChartFlags.isScrollEvent == false)
                {
                    // When chart is moved to its rightmost region
                    if (XAxisMin < graphPane.XAxis.Scale.Min && graphPane.XAxis.Scale.Max <= chartDetailsInfo.chartMax)
                    {
                        // The scroll bar is stepped only if value + 1 stays within
                        // Minimum..Maximum, and only for moves with no click count.
                        if ((radHorizScrollBar.Value + 1) >= radHorizScrollBar.Minimum && (radHorizScrollBar.Value + 1) <= (radHorizScrollBar.Maximum) && e.Clicks == 0)
                        {
                            // Point.Empty means no earlier drag position has been recorded, so the
                            // first move only records it and redraws. A real pointer at (0,0) is
                            // treated the same way.
                            if (mousePoint != Point.Empty)
                            {
                                if (mousePoint == e.Location && e.Button == MouseButtons.Left)
                                {
                                    mousePoint = e.Location;
                                    DoScroll(radHorizScrollBar);
                                    DrawChart();
                                }
                                else if (e.X > mousePoint.X)
                                {
                                    int horizChange = e.X - mousePoint.X;
                                    // A drag of more than 50 pixels since the last recorded
                                    // position steps the scroll bar by one instead of just
                                    // redrawing.
                                    if (horizChange > 50)
                                    {
                                        mousePoint = e.Location;
                                        radHorizScrollBar.Value = radHorizScrollBar.Value + 1;
                                        DoScroll(radHorizScrollBar);
                                        // This blocks the UI thread for one second, so successive
                                        // page steps are at least a second apart and input is
                                        // frozen meanwhile.
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    else
                                    {
                                        mousePoint = e.Location;
                                        DoScroll(radHorizScrollBar);
                                        DrawChart();
                                    }
                                }
                                else if (e.X < mousePoint.X)
                                {
                                    int horizChange = mousePoint.X - e.X;
                                    if (horizChange > 50)
                                    {
                                        mousePoint = e.Location;
                                        radHorizScrollBar.Value = radHorizScrollBar.Value + 1;
                                        DoScroll(radHorizScrollBar);
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    else
                                    {
                                        mousePoint = e.Location;
                                        DoScroll(radHorizScrollBar);
                                        DrawChart();
                                    }
                                }
                                else
                                {
                                    mousePoint = e.Location;
                                    radHorizScrollBar.Value = radHorizScrollBar.Value + 1;
                                    DoScroll(radHorizScrollBar);
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            else
                            {
                                mousePoint = e.Location;
                                DoScroll(radHorizScrollBar);
                                DrawChart();
                            }
                            // Returning here skips the scroll-bar checks below and the cursor-drag
                            // section.
                            return;
                        }
                    }
                    // When chart is moved to its leftmost region
                    else if (XAxisMin > graphPane.XAxis.Scale.Min && graphPane.XAxis.Scale.Min >= chartDetailsInfo.chartMin)
                    {
                        // Mirror of the rightmost case: the scroll bar steps by -1 and must stay
                        // within Minimum..Maximum.
                        if ((radHorizScrollBar.Value - 1) >= radHorizScrollBar.Minimum && (radHorizScrollBar.Value - 1) <= (radHorizScrollBar.Maximum) && e.Clicks == 0)
                        {
                            if (mousePoint != Point.Empty)
                            {
                                if (mousePoint == e.Location && e.Button == MouseButtons.Left)
                                {
                                    mousePoint = e.Location;
                                    DoScroll(radHorizScrollBar);
                                    DrawChart();
                                }
                                else if (e.X > mousePoint.X)
                                {
                                    int horizChange = e.X - mousePoint.X;
                                    if (horizChange > 50)
                                    {
                                        mousePoint = e.Location;
                                        radHorizScrollBar.Value = radHorizScrollBar.Value - 1;
                                        DoScroll(radHorizScrollBar);
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    else
                                    {
                                        mousePoint = e.Location;
                                        DoScroll(radHorizScrollBar);
                                        DrawChart();
                                    }
                                }
                                else if (e.X < mousePoint.X)
                                {
                                    int horizChange = mousePoint.X - e.X;
                                    if (horizChange > 50)
                                    {
                                        mousePoint = e.Location;
                                        radHorizScrollBar.Value = radHorizScrollBar.Value - 1;
                                        DoScroll(radHorizScrollBar);
                                        System.Threading.Thread.Sleep(1000);
                                    }
                                    else
                                    {
                                        mousePoint = e.Location;
                                        DoScroll(radHorizScrollBar);
                                        DrawChart();
                                    }
                                }
                                else
                                {
                                    mousePoint = e.Location;
                                    radHorizScrollBar.Value = radHorizScrollBar.Value - 1;
                                    DoScroll(radHorizScrollBar);
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            else
                            {
                                mousePoint = e.Location;
                                DoScroll(radHorizScrollBar);
                                DrawChart();
                            }
                            return;
                        }
                    }
                }

                //Disables HorizScrollbar when the Maximum and Minimum of the Scroll is 1
                if (radHorizScrollBar.Maximum == 1 && radHorizScrollBar.Minimum == 1)
                {
                    lightGraph1.IsEnableHPan = false;
                }
                if (radHorizScrollBar.Value == radHorizScrollBar.Minimum || radHorizScrollBar.Value == radHorizScrollBar.Maximum)
                {
                    lightGraph1.IsEnableHPan = false;
                }
            }
            if (isMovingCursor && e.Button == MouseButtons.Left)
            {
                // Cursors cannot be dragged while the chart is being edited or a go-to is in
                // progress.
                if (hiDataChartFlags.isEditChart == true||isGoToFunction==true)
                {
                    return;
                }

                int tmpIndex = 0;
                int curveIndex = 0;
                double actualTime = 0;
                float left = (float)graphPane.Chart.Rect.Left;
                float right = (float)graphPane.Chart.Rect.Right;
                // Only X is clamped to the chart rectangle, so dragging past an edge pins the
                // cursor to the first or last visible position. Y is passed as 0.
                if ((e.Location.X < left))
                {
                    Point coord = new Point((int)left, 0);
                    actualTime = FindNearestPointInSeries(coord, graphPane, ref tmpIndex, ref curveIndex);
                }
                else if (e.Location.X > right)
                {
                    Point coord = new Point((int)right, 0);
                    actualTime = FindNearestPointInSeries(coord, graphPane, ref tmpIndex, ref curveIndex);
                }
                else
                {
                    actualTime = FindNearestPointInSeries(e.Location, graphPane, ref tmpIndex, ref curveIndex);
                }
                if (selectedCursor == 1)
                {
                    // Cursor1 must stay strictly left of Cursor2. In dual mode, a move that would
                    // reach or pass Cursor2 is ignored before anything is updated.
                    if (hiDataChartFlags.isDual)
                    {
                        if (actualTime >= ((GraphObj)chartCursors.Cursor2).Location.X)
                        {
                            return;
                        }
                    }
                    chartCursors.MoveCursorToNewLocation(graphPane, "Cursor1", actualTime);
                    // The tool-strip indicator text is set here, and HighlightCursorPositionRow
                    // below matches grid rows against that text. This call must therefore come
                    // first.
                    UpdateValueIndicatorX(actualTime);
                    ValueIndicatorText(actualTime, e.Location, graphPane);
                    if (toolStripButtonShowDualCursorStatistics.Checked && toolStripButtonShowDualCursor.Checked)
                    {
                        dateTimePicker1.Enabled = true;
                        dateTimePicker2.Enabled = true;
                        buttonCursor1Goto.Enabled = true;
                        buttonCursor2Goto.Enabled = true;
                        dataGridViewDualCursorStatistics.Visible = true;
                        PopulateChannelInfoGrid();
                    }
                    else if (toolStripButtonValueIndicator.Checked)
                    {
                        IdentifyAndUpdateValueIndicatorMouseMove();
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
                    // DoEvents runs pending paint and input messages. Another MouseMove can
                    // therefore be handled before this one finishes.
                    System.Windows.Forms.Application.DoEvents();
                    HighlightCursorPositionRow();
                }
                else if (selectedCursor == 2)
                {
                    // Cursor2 must stay strictly right of Cursor1. This check applies whether or
                    // not dual mode is set.
                    if (actualTime <= ((GraphObj)chartCursors.Cursor1).Location.X)
                    {
                        return;
                    }
                    if (toolStripButtonShowDualCursorStatistics.Checked && toolStripButtonShowDualCursor.Checked)
                    {
                        dateTimePicker1.Enabled = true;
                        dateTimePicker2.Enabled = true;
                        buttonCursor1Goto.Enabled = true;
                        buttonCursor2Goto.Enabled = true;
                        dataGridViewDualCursorStatistics.Visible = true;
                        // dateTimePicker2 is updated before the channel grid is repopulated.
                        UpdateCursor2Position(actualTime);
                        PopulateChannelInfoGrid();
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
                    chartCursors.MoveCursorToNewLocation(graphPane, "Cursor2", actualTime);
                    ValueIndicatorText(actualTime, e.Location, graphPane);
                    System.Windows.Forms.Application.DoEvents();
                }
                
                this.lightGraph1.Invalidate();
            }
        }

        #region Display Coordinates

        /// <summary>
        /// Shows the data coordinates as a tooltip, but only while the pointer is inside the chart
        /// rectangle. The returned point is the input unchanged.
        /// </summary>
        public Point HandleCursorValues(Point mousePt, double x, double y)
        {
            GraphPane currentPane = lightGraph1.MasterPane.PaneList[0];

            if (currentPane != null && currentPane.Chart.Rect.Contains(mousePt))
            {
                //tooltip change on mousemove
                string xLabel, yLabel;
                xLabel = this.MakeValueLabel(currentPane.XAxis, x, -1, true);
                yLabel = this.MakeValueLabel(currentPane.YAxis, y, -1, true);
                // The Y label is parsed back to a number to force two decimals. It throws
                // FormatException when PointValueFormat or the Y axis type yields text that is not
                // a number in the current culture.
                yLabel = string.Format("{0:#0.00}", Convert.ToDouble(yLabel)); // TO show 0.00
                //report the data coordinates
                lightGraph1.pointToolTip.SetToolTip(lightGraph1, "( " + xLabel + ", " + yLabel + " )");
                lightGraph1.pointToolTip.Active = true;
            }
            else
            {
                lightGraph1.pointToolTip.Active = false;
            }
            return mousePt;
        }

        /// <summary>
        /// Create a formatted string for the indicated value on the given axis.
        /// </summary>
        /// <remarks>This method displays the X and Y coordinates of the cursor in data units</remarks>
        /// <param name="axis">The axis whose scale determines the formatting
        /// </param>
        /// <param name="val">A double precision value indicating the axis value (range value) to be formatted
        /// </param>
        /// <param name="iPoint">An integer specifying array index of the selected point
        /// </param>
        /// <param name="isOverrideOrdinal">A boolean indicating if user wants to override GraphObj ordinal values with axis values</param>
        /// <returns>Returns the formatted string</returns>
        protected string MakeValueLabel(Axis axis, double val, int iPoint, bool isOverrideOrdinal)
        {
            // Is this axis the ordinal axis?
            if (axis != null)
            {
                if (axis.Scale.IsDate || axis.Scale.Type == AxisType.DateAsOrdinal)
                    return XDate.ToString(val, lightGraph1.DateFormat);
                else if (axis.Scale.IsText && axis.Scale.TextLabels != null)
                {

                    int ord = iPoint;
                    if (isOverrideOrdinal)
                    {
                        // Text-axis labels sit at ordinals 1..N, so half a unit is subtracted and
                        // the result is truncated to a 0-based index. For example, val 3.2 gives
                        // (int)2.7, which is 2, the third label. Truncation is toward zero, so any
                        // val from -0.5 to 1.5 maps to the first label.
                        ord = (int)(val - .5);
                    }

                    // An index outside the label array falls back to its 1-based number as text.
                    if (ord >= 0 && ord < axis.Scale.TextLabels.Length)
                        return axis.Scale.TextLabels[ord];
                    else
                        return (ord + 1).ToString();
                }
                else if (axis.Scale.IsAnyOrdinal && !isOverrideOrdinal)
                {
                    return iPoint.ToString(lightGraph1.PointValueFormat);
                }
                else
                {
                    return val.ToString(lightGraph1.PointValueFormat);
                }
            }
            else
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Function to insert Value Indicator into Graph
        /// </summary>
        /// <param name="nearestPoint">X Axis Value</param>
        /// <param name="mousePosition">Mouse Position in Chart</param>
        /// <param name="pane">Pane in which Indicator is to be shown</param>
        private void ValueIndicatorText(double nearestPoint, Point mousePosition, GraphPane pane)
        {
            valueIndicatorText.IsVisible = true;
            DateTime selectedPoint = new DateTime();
            selectedPoint = XDate.XLDateToDateTime(nearestPoint);
            // The milliseconds are kept aside so the range test can run at whole-second precision,
            // then added back. For example, 02:30:15.400 inside a range becomes 03:30:15.400.
            double milliSeconds = Convert.ToDouble(selectedPoint.Millisecond);
            selectedPoint = selectedPoint.AddMilliseconds(-selectedPoint.Millisecond);
            int j;
            DateTime fromPoint;
            DateTime toPoint;
            for (j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
            {
                fromPoint = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                fromPoint = fromPoint.AddMilliseconds(-fromPoint.Millisecond);
                toPoint = (DateTime)serializableObject.DLSavingEndTimeArray[j];
                toPoint = toPoint.AddMilliseconds(-toPoint.Millisecond);
                if (selectedPoint.Ticks >= fromPoint.Ticks && selectedPoint.Ticks <= toPoint.Ticks)
                {
                    selectedPoint = selectedPoint.AddHours(1);
                    break;
                }
            }
            selectedPoint = selectedPoint.AddMilliseconds(milliSeconds);
            valueIndicatorText.Text = Utility.DateTimeToSystemDateFormat(selectedPoint, sampleRateType);
            valueIndicatorText.FontSpec.Size = fontSize;
            valueIndicatorText.FontSpec.IsScaled = false;
            double x, y;
            // Y comes from a point one arrow-cursor height below the pointer, so the text sits
            // under the pointer rather than on it. X is the snapped data position, not the mouse
            // X.
            pane.ReverseTransform(new PointF(mousePosition.X, mousePosition.Y + System.Windows.Forms.Cursors.Arrow.Size.Height), out x, out y);
            valueIndicatorText.Location = new Location(nearestPoint, y, CoordType.AxisXYScale);
            valueIndicatorText.IsClippedToChartRect = true;
            double width, height;
            pane.ReverseTransform(new PointF(valueIndicatorText.LayoutArea.Width, valueIndicatorText.LayoutArea.Height), out width, out height);
            // Within 150 pixels of the control's right edge, the text is anchored by its
            // right-bottom corner so it stays inside the chart. Otherwise it is anchored left-top.
            valueIndicatorText.Location = this.lightGraph1.Width - mousePosition.X < 150 ? new Location(nearestPoint, y, CoordType.AxisXYScale, AlignH.Right, AlignV.Bottom) : new Location(nearestPoint, y, CoordType.AxisXYScale, AlignH.Left, AlignV.Top);
            // The same text object is added to the pane only once. isValueIndicatorAdded must be
            // cleared whenever the object leaves GraphObjList, or it will not be shown again.
            if (!isValueIndicatorAdded)
            {
                pane.GraphObjList.Add(valueIndicatorText);
                isValueIndicatorAdded = true;
            }
        }

        /// <summary>
        /// Selects the channel-data row whose first cell, formatted the same way as the tool-strip
        /// cursor indicator, equals that indicator's text. Case is ignored.
        /// </summary>
        private void HighlightCursorPositionRow()
        {
            try
            {
                string currentSelectDateTime = toolStripCursorIndicator.Text;
                int rowIndex = 0;

                // Nothing happens unless the channel-data tab is selected.
                if (tabControl1.SelectedTab == tabPageChannelData)
                {
                    for (int i = 0; i < dataGridViewChannelData.Rows.Count; i++)
                    {
                        DateTime time = Convert.ToDateTime(dataGridViewChannelData.Rows[i].Cells[0].Value);
                        string date = string.Empty;
                        date = Utility.DateTimeToSystemDateFormat(time, sampleRateType);
                        if (string.Compare(currentSelectDateTime, date, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            rowIndex = i;
                            break;
                        }
                    }
                    // If no row matches, rowIndex stays 0 and the first row is selected and
                    // scrolled into view. With no rows this line throws, and the exception is
                    // swallowed like every other exception in this method.
                    dataGridViewChannelData.Rows[rowIndex].Selected = true;
                    dataGridViewChannelData.FirstDisplayedCell = dataGridViewChannelData[0, rowIndex];
                }
            }

            catch (System.FormatException) { }
            catch (System.NullReferenceException) { }
            catch { }
        }

        /// <summary>
        /// Update value indicator position based on cursor movement(X only)
        /// </summary>
        /// <param name="point">X axis value of the cursor</param>
        private void UpdateValueIndicatorX(double point)
        {
            // Same one-hour shift as the cursor display. Milliseconds are removed for the range
            // test and then restored, so the indicator keeps sub-second precision.
            DateTime selectedPoint = new DateTime();
            selectedPoint = XDate.XLDateToDateTime(point);
            double milliSeconds = Convert.ToDouble(selectedPoint.Millisecond);
            selectedPoint = selectedPoint.AddMilliseconds(-selectedPoint.Millisecond);

            for (int j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
            {
                DateTime fromPoint = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                fromPoint = fromPoint.AddMilliseconds(-fromPoint.Millisecond);
                DateTime toPoint = (DateTime)serializableObject.DLSavingEndTimeArray[j];
                toPoint = toPoint.AddMilliseconds(-toPoint.Millisecond);

                if (selectedPoint.Ticks >= fromPoint.Ticks && selectedPoint.Ticks <= toPoint.Ticks)
                {
                    selectedPoint = selectedPoint.AddHours(1);
                    break;
                }
            }

            selectedPoint = selectedPoint.AddMilliseconds(milliSeconds);
            toolStripCursorIndicator.Text = Utility.DateTimeToSystemDateFormat(selectedPoint, sampleRateType);

            if (toolStripButtonShowDualCursorStatistics.Checked)
            {
                // The picker value round-trips through the formatted text, so that text must parse
                // with DateTime.Parse in the current culture. Any precision the format drops is
                // lost in the picker.
                this.dateTimePicker1.Value = DateTime.Parse(toolStripCursorIndicator.Text);
            }
        }

        /// <summary>
        /// Update the displayed Cursor2 position
        /// </summary>
        /// <param name="point">X axis value of Cursor2</param>
        private void UpdateCursor2Position(double point)
        {
            // Mirrors UpdateValueIndicatorX for Cursor2, but writes only to dateTimePicker2 and
            // goes through the same format-then-parse round trip.
            DateTime selectedPoint = new DateTime();
            selectedPoint = XDate.XLDateToDateTime(point);
            double milliSeconds = Convert.ToDouble(selectedPoint.Millisecond);
            selectedPoint = selectedPoint.AddMilliseconds(-selectedPoint.Millisecond);

            for (int j = 0; j < serializableObject.DLSavingStartTimeArray.Count; j++)
            {
                DateTime fromPoint = (DateTime)serializableObject.DLSavingStartTimeArray[j];
                fromPoint = fromPoint.AddMilliseconds(-fromPoint.Millisecond);
                DateTime toPoint = (DateTime)serializableObject.DLSavingEndTimeArray[j];
                toPoint = toPoint.AddMilliseconds(-toPoint.Millisecond);

                if (selectedPoint.Ticks >= fromPoint.Ticks && selectedPoint.Ticks <= toPoint.Ticks)
                {
                    selectedPoint = selectedPoint.AddHours(1);
                    break;
                }
            }

            selectedPoint = selectedPoint.AddMilliseconds(milliSeconds);
            dateTimePicker2.Value = DateTime.Parse(Utility.DateTimeToSystemDateFormat(selectedPoint, sampleRateType));
        }
        #endregion Display Coordinates
    }
}
