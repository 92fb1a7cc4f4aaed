/*
 * Places and moves one or two vertical cursor lines on a ZedGraph pane, and marks each with a
 * small image above the chart and another below it. AddChartCursors removes any earlier cursor
 * objects and picks a curve. It then puts cursor 1 in the middle of the view, or in dual mode puts
 * the two cursors at a quarter and three quarters of the visible points, and calls
 * AddCursorIndicators. The move methods find a cursor in the pane's object list by its Tag, put a
 * new LineObj at the new X in its slot and call MoveCursorIndicators, which replaces the markers
 * the same way. The class keeps the current objects and X values in fields, and the Tag strings
 * written on add must match those searched for on move. Each move that gets past the empty-list
 * check ends with every marker hidden.
 */
using System;
using System.Collections;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.BusinessLogic.Classes;
using LightGraph;
using ZedGraph;
using DataManagerProfessional.Properties;
using DataManagerProfessional.Classes;
using System.Drawing;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Owns the cursor lines and marker images it puts into a pane, so it can find, replace and
    /// remove them on later calls.
    /// </summary>
    class ChartCursors
    {
        /// <summary>
        /// The line object now in the pane for each cursor. Every move swaps in a new LineObj, so a
        /// reference read from Cursor1 or Cursor2 before a move no longer points at the object in
        /// the pane.
        /// </summary>
        private LineObj _cursor1;
        private LineObj _cursor2;
        /// <summary>
        /// Marker images above and below each cursor line. Cursor 2's stay null until
        /// AddChartCursors runs in dual mode.
        /// </summary>
        private ImageObj _cursor1TopIndicator;
        private ImageObj _cursor1BottomIndicator;
        private ImageObj _cursor2TopIndicator;
        private ImageObj _cursor2BottomIndicator;
        /// <summary>
        /// Current cursor positions in X scale units. In single mode _cursor2X is not changed and
        /// keeps any earlier value.
        /// </summary>
        private double _cursor1X;
        private double _cursor2X;
        /// <summary>
        /// Set by the constructor. cursor1Color and cursor2Color are read on every move, and
        /// HiDataChartFlags.isDual decides which cursor the nearest-cursor move may pick.
        /// </summary>
        public ChartSettingsUIInfo ChartSettingsUIInfo;
        public HiDataChartFlags HiDataChartFlags;

        /// <summary>
        /// Read-only access to the current markers, positions and lines. After a move these return
        /// the newly created objects.
        /// </summary>
        public ImageObj Cursor1TopIndicator { get { return _cursor1TopIndicator; } }
        public ImageObj Cursor1BottomIndicator { get { return _cursor1BottomIndicator; } }
        public ImageObj Cursor2TopIndicator { get { return _cursor2TopIndicator; } }
        public ImageObj Cursor2BottomIndicator { get { return _cursor2BottomIndicator; } }
        public double Cursor1X { get { return _cursor1X; } }
        public double Cursor2X { get { return _cursor2X; } }
        public LineObj Cursor1 { get { return _cursor1; } }
        public LineObj Cursor2 { get { return _cursor2; } }

        /// <summary>
        /// Only stores the two arguments. Nothing is drawn until AddChartCursors is called.
        /// </summary>
        public ChartCursors(ref ChartSettingsUIInfo chartSettingsUIInfo, ref HiDataChartFlags hiDataChartFlags)
        {
            ChartSettingsUIInfo = chartSettingsUIInfo;
            HiDataChartFlags = hiDataChartFlags;
        }

        /// <summary>
        /// Add cursors to the pane
        /// </summary>
        public void AddChartCursors(GraphPane pane, ref ArrayList nearestPointArray, ref ChartDetailsInfo chartDetailsInfo, ref ChartSettingsUIInfo chartSettingsUiInfo, ref DataManagerPro.BusinessLogic.DTO.HiDataChartFlags hiDataChartFlags)
        {
            // The visible X range, read before any objects change. It gives the single cursor's
            // midpoint and bounds the search for visible points.
            double xMin = pane.XAxis.Scale.Min;
            double xMax = pane.XAxis.Scale.Max;
            // Any cursor lines and markers from an earlier call are taken out first, so that a
            // repeated call does not leave the old objects in the pane beside the new ones.
            if (pane.GraphObjList != null && pane.GraphObjList.Count > 0)
            {
                int index;
                // Each object is removed only if this class created it earlier and it is still in
                // the list.
                if (_cursor1 != null && pane.GraphObjList.Contains(_cursor1))
                {
                    index = pane.GraphObjList.IndexOf(_cursor1);
                    if (index != -1)
                    {
                        pane.GraphObjList.RemoveAt(index);
                    }
                }
                if (_cursor2 != null && pane.GraphObjList.Contains(_cursor2))
                {
                    index = pane.GraphObjList.IndexOf(_cursor2);
                    if (index != -1)
                    {
                        pane.GraphObjList.RemoveAt(index);
                    }
                }
                if (_cursor1BottomIndicator != null && pane.GraphObjList.Contains(_cursor1BottomIndicator))
                {
                    index = pane.GraphObjList.IndexOf(_cursor1BottomIndicator);
                    if (index != -1)
                    {
                        pane.GraphObjList.RemoveAt(index);
                    }
                }
                if (_cursor1TopIndicator != null && pane.GraphObjList.Contains(_cursor1TopIndicator))
                {
                    index = pane.GraphObjList.IndexOf(_cursor1TopIndicator);
                    if (index != -1)
                    {
                        pane.GraphObjList.RemoveAt(index);
                    }
                }
                if (_cursor2BottomIndicator != null && pane.GraphObjList.Contains(_cursor2BottomIndicator))
                {
                    index = pane.GraphObjList.IndexOf(_cursor2BottomIndicator);
                    if (index != -1)
                    {
                        pane.GraphObjList.RemoveAt(index);
                    }
                }
                if (_cursor2TopIndicator != null && pane.GraphObjList.Contains(_cursor2TopIndicator))
                {
                    index = pane.GraphObjList.IndexOf(_cursor2TopIndicator);
                    if (index != -1)
                    {
                        pane.GraphObjList.RemoveAt(index);
                    }
                }
            }
            // Any exception below is swallowed by the empty catch. The old objects are already
            // gone by then, so a failure or an early return can leave the pane with no cursors, or
            // with only those added before the throw.
            try
            {
                int iCurveIndex = 0;
                // Picks the curve whose points place the cursors. If the loop ends without a
                // break, iCurveIndex equals the curve count and the method returns.
                for (; iCurveIndex < pane.CurveList.Count; iCurveIndex++)
                {
                    // For batch charts with nonzero BatchPadding, the loop stops at once and curve
                    // 0 is used.
                    if(hiDataChartFlags.isFromBatch && DataManagerProfessional.Properties.Settings.Default.BatchPadding!= 0)
                        break;
                    // Curves with two points or fewer are passed over, because the check reads the
                    // second-to-last point.
                    if (pane.CurveList[iCurveIndex].Points.Count > 2)
                    {
                        // Milliseconds are stripped from both times so they are compared to the
                        // whole second; for example 10:00:00.750 becomes 10:00:00.
                        DateTime tempDate = XDate.XLDateToDateTime(chartDetailsInfo.chartEndDate);
                        tempDate = tempDate.AddMilliseconds(tempDate.Millisecond * (-1));
                        double start_date = XDate.DateTimeToXLDate(tempDate);

                        tempDate = XDate.XLDateToDateTime(pane.CurveList[iCurveIndex].Points[pane.CurveList[iCurveIndex].Points.Count - 2].X);
                        tempDate = tempDate.AddMilliseconds(tempDate.Millisecond * (-1));
                        double end_date = XDate.DateTimeToXLDate(tempDate);

                        // The first curve whose second-to-last point is not after the chart's end
                        // time is chosen.
                        if (end_date <= start_date)
                        {
                            break;
                        }

                    }
                }
                if (iCurveIndex >= pane.CurveList.Count)
                    return;
                // At least two points are needed before indexes can be derived from the visible
                // range.
                int iTotalPoints = pane.CurveList[iCurveIndex].NPts;
                if (iTotalPoints <= 1)
                    return;

                // startPoint is the first index with X >= xMin, and endPoint is the first index
                // from there with X >= xMax. With X values 0, 1, …, 9, xMin 2.5 and xMax 6,
                // startPoint is 3 and endPoint is 6.
                int startPoint = -1;
                int endPoint = -1;
                int k;
                for (k = 0; k < pane.CurveList[iCurveIndex].NPts; k++)
                {
                    if (pane.CurveList[iCurveIndex].Points[k].X >= xMin)
                    {
                        startPoint = k;
                        break;
                    }
                }
                for (k = startPoint; k < pane.CurveList[iCurveIndex].NPts; k++)
                {
                    if (pane.CurveList[iCurveIndex].Points[k].X >= xMax)
                    {
                        endPoint = k;
                        break;
                    }
                    // When no point reaches xMax, endPoint becomes the point count, one past the
                    // last index. With 10 points and xMax 20, endPoint is 10.
                    if (k == iTotalPoints - 1)
                        endPoint = iTotalPoints;
                }
                // iTotalPoints is now the number of points from the start of the view up to
                // endPoint, which is what the quarter positions below are scaled by.
                iTotalPoints = endPoint - startPoint;
                // The single cursor goes at the middle of the X range; for a view from 10 to 30 it
                // is placed at 20.
                double position = ((xMax - xMin) / 2.0) + xMin;

                // Y runs from 0 to 1 in XScaleYChartFraction, so the line spans the whole chart height at
                // the given X.
                _cursor1 = new LineObj(position, 0, position, 1);
                // XScaleYChartFraction takes X in axis units and Y as a fraction of the chart, so
                // the line follows the data horizontally and always spans the full chart height.
                _cursor1.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                _cursor1.Tag = "Cursor1";
                // Keeps the line from being drawn outside the chart rectangle.
                _cursor1.IsClippedToChartRect = true;

                _cursor1X = position;

                var color = ChartSettingsUIInfo.cursor1Color;
                _cursor1.Line.Color = color.IsEmpty ? System.Drawing.Color.Black : System.Drawing.Color.Red;
                _cursor1.Line.Width = 2;
                pane.GraphObjList.Add(_cursor1);

                // In dual mode cursor 1 moves from the midpoint to a data point at 25% of the
                // visible points, and cursor 2 is added at 75%.
                if (hiDataChartFlags.isDual)
                {
                    // With startPoint 10 and 200 visible points, step is 2, so cursor 1 lands on
                    // index 10 + 50 = 60 and cursor 2 on index 10 + 150 = 160. Convert.ToInt32
                    // rounds to even, so with 10 points 2.5 becomes 2 and 7.5 becomes 8.
                    double step = System.Convert.ToDouble(iTotalPoints) / 100f;
                    int cursor1Position = System.Convert.ToInt32(step * 25);
                    int cursor2Position = System.Convert.ToInt32(step * 75);

                    cursor1Position = cursor1Position + startPoint;
                    cursor2Position = cursor2Position + startPoint;

                    var cursor1_pt = pane.CurveList[iCurveIndex].Points[cursor1Position];
                    var cursor2_pt = pane.CurveList[iCurveIndex].Points[cursor2Position];

                    // The caller's nearestPointArray reference is replaced by a new list. It gets
                    // one entry per curve whose Tag lacks "Min,", in curve order, and it is only
                    // rebuilt in dual mode.
                    nearestPointArray = new ArrayList();
                    for (iCurveIndex = 0; iCurveIndex < pane.CurveList.Count; iCurveIndex++)
                    {
                        // A curve with a null Tag throws here, and the outer catch swallows the
                        // exception.
                        string curveType = pane.CurveList[iCurveIndex].Tag.ToString();
                        if (!curveType.Contains("Min,"))
                        {
                            // Gets -1 for a curve with fewer than two points, and the curve's last
                            // index when cursor 1's index is beyond its point count; otherwise it
                            // gets cursor 1's index.
                            if (pane.CurveList[iCurveIndex].NPts < 2)
                            {
                                nearestPointArray.Add(-1);
                            }
                            else if (cursor1Position > pane.CurveList[iCurveIndex].NPts)
                            {
                                nearestPointArray.Add(pane.CurveList[iCurveIndex].NPts - 1);
                            }
                            else
                            {
                                nearestPointArray.Add(cursor1Position);
                            }
                        }
                    }

                    // Finds the slot of the "Cursor1" line added above, so it can be replaced in
                    // place rather than appended.
                    int index = -1;
                    foreach (GraphObj graphObj in pane.GraphObjList)
                    {
                        index++;
                        var graphObjType = graphObj.GetType().ToString();
                        var lineObjType = new LineObj().ToString();
                        if (graphObjType == lineObjType && graphObj.Tag.ToString() == "Cursor1")
                        {
                            break;
                        }
                    }
                    // The midpoint line is replaced by one at the chosen data point's X, this time
                    // colored with the configured cursor 1 color.
                    if (index != -1)
                    {
                        _cursor1 = new LineObj(cursor1_pt.X, 0, cursor1_pt.X, 1);
                        pane.GraphObjList[index] = _cursor1;
                        pane.GraphObjList[index].Tag = "Cursor1";
                        
                        pane.GraphObjList[index].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                        ((LineObj)pane.GraphObjList[index]).Line.Width = 2;
                        ((LineObj)pane.GraphObjList[index]).Line.Color = ChartSettingsUIInfo.cursor1Color;
                        _cursor1.IsClippedToChartRect = true;
                        _cursor1X = cursor1_pt.X;
                    }
                    // Cursor 2 is appended after cursor 1, and it is drawn black when no cursor 2
                    // color is set.
                    _cursor2 = new LineObj(cursor2_pt.X, 0, cursor2_pt.X, 1);
                    _cursor2.Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                    _cursor2.Tag = "Cursor2";
                    _cursor2X = cursor2_pt.X;
                    color = ChartSettingsUIInfo.cursor2Color;
                    _cursor2.Line.Color = color.IsEmpty ? System.Drawing.Color.Black : color;
                    _cursor2.Line.Width = 2;
                    _cursor2.IsClippedToChartRect = true;
                    pane.GraphObjList.Add(_cursor2);
                }
                // In single mode the isDual flag is false, so _cursor2X is passed but no cursor 2
                // markers are made.
                AddCursorIndicators(pane, _cursor1X, _cursor2X, hiDataChartFlags.isDual);
            }
            catch { }
        }


        /// <summary>
        /// Move cursor to a new location
        /// </summary>
        /// <param name="cursorName">(Cursor1, Cursor2)</param>
        public void MoveCursorToNewLocation(GraphPane pane, string cursorName, double nearestPoint)
        {
            // The cursor name must be exactly "Cursor1" or "Cursor2". Any other name moves nothing
            // but still hides the indicators; cursor 1's must already exist or a
            // NullReferenceException is thrown.
            if (pane.GraphObjList.Count == 0)
            {
                return;
            }

            // The match is exact and case-sensitive.
            if (cursorName.Equals("Cursor1"))
            {
                int iIndex = -1;
                foreach (var graphObject in pane.GraphObjList)
                {
                    iIndex++;
                    if (graphObject.GetType() == typeof(LineObj) &&
                        graphObject.Tag.ToString().Equals("Cursor1"))
                    {
                        break;
                    }
                }
                if (iIndex >= 0)
                {
                    // A new LineObj is put in the found slot rather than moving the old one, and
                    // its width and color are set again from the settings.
                    _cursor1 = new LineObj(nearestPoint, 0, nearestPoint, 1);
                    pane.GraphObjList[iIndex] = _cursor1;
                    pane.GraphObjList[iIndex].Tag = "Cursor1";
                    pane.GraphObjList[iIndex].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                    ((LineObj)pane.GraphObjList[iIndex]).Line.Width = 2;
                    ((LineObj)pane.GraphObjList[iIndex]).Line.Color = ChartSettingsUIInfo.cursor1Color;
                    _cursor1X = nearestPoint;
                    // Moves cursor 1's markers to the new X. MoveCursorIndicators then hides them.
                    MoveCursorIndicators(pane, _cursor1X, 1);
                }
            }
            else if (cursorName.Equals("Cursor2"))
            {
                int iIndex = -1;
                foreach (var graphObject in pane.GraphObjList)
                {
                    iIndex++;
                    if (graphObject.GetType() == typeof(LineObj) &&
                        graphObject.Tag.ToString() == "Cursor2")
                    {
                        break;
                    }
                }
                if (iIndex >= 0)
                {
                    _cursor2 = new LineObj(nearestPoint, 0, nearestPoint, 1);
                    pane.GraphObjList[iIndex] = _cursor2;
                    pane.GraphObjList[iIndex].Tag = "Cursor2";
                    pane.GraphObjList[iIndex].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                    ((LineObj)pane.GraphObjList[iIndex]).Line.Width = 2;
                    ((LineObj)pane.GraphObjList[iIndex]).Line.Color = ChartSettingsUIInfo.cursor2Color;
                    _cursor2X = nearestPoint;
                    MoveCursorIndicators(pane, _cursor2X, 2);
                }
            }
            // Hides every marker after the move. Cursor 2's may be null and are checked; cursor
            // 1's are not.
            if (_cursor2TopIndicator != null)
                _cursor2TopIndicator.IsVisible = false;
            if (_cursor2BottomIndicator != null)
                _cursor2BottomIndicator.IsVisible = false;
            _cursor1TopIndicator.IsVisible = false;
            _cursor1BottomIndicator.IsVisible = false;
        }

        /// <summary>
        /// Move the nearest cursor to a new location
        /// </summary>
        public int MoveCursorToNewLocation(double nearestPoint, GraphPane pane, bool isDualCursor)
        {
            
            // Returns 0 when the pane has no objects, and otherwise the number of the cursor it
            // moved (1 or 2).
            int res = 0;

            if (pane.GraphObjList.Count == 0)
            {
                res = 0;
                return res;
            }
           
            // The mode comes from the HiDataChartFlags field stored by the constructor, not from
            // the isDualCursor argument.
            if (HiDataChartFlags.isDual==false)
                {
                    int iIndex = -1;
                    foreach (var graphObject in pane.GraphObjList)
                    {
                        iIndex++;
                        if (graphObject.GetType() == typeof(LineObj) &&
                            graphObject.Tag.ToString() == "Cursor1")
                        {
                            break;
                        }
                    }
                    if (iIndex >= 0)
                    {
                        _cursor1 = new LineObj(nearestPoint, 0, nearestPoint, 1);
                        pane.GraphObjList[iIndex] = _cursor1;
                        pane.GraphObjList[iIndex].Tag = "Cursor1";
                        pane.GraphObjList[iIndex].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                        ((LineObj)pane.GraphObjList[iIndex]).Line.Width = 2;
                        ((LineObj)pane.GraphObjList[iIndex]).Line.Color = ChartSettingsUIInfo.cursor1Color;
                        _cursor1.IsClippedToChartRect = true;
                        _cursor1X = nearestPoint;
                        MoveCursorIndicators(pane, _cursor1X, 1);
                    }
                    res = 1;
                }
          
                if (HiDataChartFlags.isDual)
                {
                    
                    // Each distance is measured from the current line's Location.X. Both cursor
                    // lines must exist in dual mode.
                    double cursor1Diff = Math.Abs(nearestPoint - _cursor1.Location.X);
                    double cursor2Diff = Math.Abs(nearestPoint - _cursor2.Location.X);
                    int iIndex = -1;
                    // Cursor 2 moves only when it is strictly closer, and a tie moves cursor 1.
                    // With cursors at 10 and 20, a click at 16 moves cursor 2 (distances 6 and 4),
                    // while a click at 15 moves cursor 1.
                    if (cursor1Diff > cursor2Diff)
                    {
                        foreach (var graphObject in pane.GraphObjList)
                        {
                            iIndex++;
                            if (graphObject.GetType() == typeof(LineObj) &&
                                graphObject.Tag.ToString() == "Cursor2")
                            {
                                break;
                            }
                        }
                        if (iIndex >= 0)
                        {
                            _cursor2 = new LineObj(nearestPoint, 0, nearestPoint, 1);
                            pane.GraphObjList[iIndex] = _cursor2;
                            pane.GraphObjList[iIndex].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                            pane.GraphObjList[iIndex].Tag = "Cursor2";
                            ((LineObj)pane.GraphObjList[iIndex]).Line.Width = 2;
                            ((LineObj)pane.GraphObjList[iIndex]).Line.Color = ChartSettingsUIInfo.cursor2Color;
                            _cursor2.IsClippedToChartRect = true;
                            _cursor2X = nearestPoint;
                            MoveCursorIndicators(pane, _cursor2X, 2);
                        }
                        res = 2;
                    }
                    else
                    {
                        foreach (var graphObject in pane.GraphObjList)
                        {
                            iIndex++;
                            if (graphObject.GetType() == typeof(LineObj) &&
                                graphObject.Tag.ToString() == "Cursor1")
                            {
                                break;
                            }
                        }
                        if (iIndex >= 0)
                        {
                            _cursor1 = new LineObj(nearestPoint, 0, nearestPoint, 1);
                            pane.GraphObjList[iIndex] = _cursor1;
                            pane.GraphObjList[iIndex].Tag = "Cursor1";
                            pane.GraphObjList[iIndex].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                            ((LineObj)pane.GraphObjList[iIndex]).Line.Width = 2;
                            ((LineObj)pane.GraphObjList[iIndex]).Line.Color = ChartSettingsUIInfo.cursor1Color;
                            _cursor1.IsClippedToChartRect = true;
                            _cursor1X = nearestPoint;
                            MoveCursorIndicators(pane, _cursor1X, 1);
                        }
                        res = 1;
                    }
                
                }
                // As in the other moves, every marker is hidden at the end, and cursor 1's markers
                // must exist.
                if (_cursor2TopIndicator != null)
                    _cursor2TopIndicator.IsVisible = false;
                if (_cursor2BottomIndicator != null)
                    _cursor2BottomIndicator.IsVisible = false;
                _cursor1TopIndicator.IsVisible = false;
                _cursor1BottomIndicator.IsVisible = false;
                return res;
           
        }

        /// <summary>
        /// Move cursor 1 to a new location
        /// </summary>
        public int MoveCursorToNewLocation(double nearestPoint, GraphPane pane)
        {
            // Always moves cursor 1 whatever the mode. It returns 0 for a pane with no objects and
            // 1 otherwise.
            int res ;

            if (pane.GraphObjList.Count == 0)
            {
                res = 0;
                return res;
            }

           
                int iIndex = -1;
                foreach (var graphObject in pane.GraphObjList)
                {
                    iIndex++;
                    if (graphObject.GetType() == typeof(LineObj) &&
                        graphObject.Tag.ToString() == "Cursor1")
                    {
                        break;
                    }
                }
                if (iIndex >= 0)
                {
                    // Same replacement as in the other moves, and the line is also kept clipped to
                    // the chart rectangle.
                    _cursor1 = new LineObj(nearestPoint, 0, nearestPoint, 1);
                    pane.GraphObjList[iIndex] = _cursor1;
                    pane.GraphObjList[iIndex].Tag = "Cursor1";
                    pane.GraphObjList[iIndex].Location.CoordinateFrame = CoordType.XScaleYChartFraction;
                    ((LineObj)pane.GraphObjList[iIndex]).Line.Width = 2;
                    ((LineObj)pane.GraphObjList[iIndex]).Line.Color = ChartSettingsUIInfo.cursor1Color;
                    _cursor1.IsClippedToChartRect = true;
                    _cursor1X = nearestPoint;
                    MoveCursorIndicators(pane, _cursor1X, 1);
                }
                res = 1;

                // Marker hiding as in the other moves. A null cursor 1 marker throws a
                // NullReferenceException here.
                if (_cursor2TopIndicator != null)
                    _cursor2TopIndicator.IsVisible = false;
                if (_cursor2BottomIndicator != null)
                    _cursor2BottomIndicator.IsVisible = false;
                _cursor1TopIndicator.IsVisible = false;
                _cursor1BottomIndicator.IsVisible = false;
                return res;

            
        }


        /// <summary>
        /// Builds the marker images for cursor 1, and for cursor 2 when isDual is true, and appends
        /// them to the pane with Tags that MoveCursorIndicators later looks for.
        /// </summary>
        private void AddCursorIndicators(GraphPane pane, double cursor1X, double cursor2X, bool isDual)
        {
            double dataMaxY = pane.YAxis.Scale.Max;
            double dataMinY = pane.YAxis.Scale.Min;

            double xVal;
            double yVal;
           
            // Down1 is cursor 1's top image and Down2 is cursor 2's. Down is turned 180 degrees
            // and used below the chart for both cursors.
            Bitmap bm = Resources.Down1;
            Bitmap bm2 = Resources.Down;
            Bitmap bm3 = Resources.Down2;

            // Black pixels in the images become transparent, so only the marker shape is drawn
            // over the chart.
            bm.MakeTransparent(System.Drawing.Color.Black);
            bm2.MakeTransparent(System.Drawing.Color.Black);
            bm3.MakeTransparent(System.Drawing.Color.Black);
            bm2.RotateFlip(RotateFlipType.Rotate180FlipNone);
            


            // Pixel position of the cursor at the top of the Y scale, taken from the last Y axis
            // in the list, then shifted 8 pixels left and 9 pixels up.
            PointF point = new PointF(pane.GeneralTransform(cursor1X, dataMaxY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMaxY));
            point.X = point.X - 8;
            point.Y = point.Y - 9;
            // Chart fraction 0 is the chart's top and 1 its bottom, so top.Y - bot.Y is the chart
            // height in pixels. 9 / length is the fraction equal to 9 pixels: for a 300-pixel-tall
            // chart it is 0.03, putting the top marker at fraction -0.03, 9 pixels above the
            // chart.
            PointF bot = pane.GeneralTransform(cursor1X, 0, CoordType.XScaleYChartFraction);
            PointF top = pane.GeneralTransform(cursor1X, 1, CoordType.XScaleYChartFraction);
            float length = top.Y - bot.Y;
            length = 9/length;
            // Turns the shifted pixel point back into an X scale value. Only xVal is used; yVal is
            // ignored.
            pane.ReverseTransform(point, out xVal, out yVal);
            // The rectangle given to the constructor is replaced right away by the Location set on
            // the next line.
            _cursor1TopIndicator = new ImageObj(bm, new RectangleF((float)xVal,(0f - length), 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top);
            // The Location has the image's own size, its left edge 8 pixels left of the cursor: an
            // unscaled image is clipped to the Location's rectangle, and Mono buffers it whole.
            _cursor1TopIndicator.Location = new Location(xVal, (float)(0f - length), bm.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Top);
            // The Tag is how MoveCursorIndicators finds this image again.
            _cursor1TopIndicator.Tag = "Cursor1TopIndicator";
            // Unscaled, so the image is drawn at its own pixel size.
            _cursor1TopIndicator.IsScaled = false;
            pane.GraphObjList.Add(_cursor1TopIndicator);

            // The bottom marker needs only the same 8-pixel left shift, since its Y is fixed at
            // the chart's bottom.
            point = new PointF(pane.GeneralTransform(cursor1X, dataMinY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMinY));
            point.X = point.X - 8;
            pane.ReverseTransform(point, out xVal, out yVal);
            // Bottom markers are anchored at chart-fraction Y 1, which is the bottom of the chart,
            // and aligned to the image bottom.
            _cursor1BottomIndicator = new ImageObj(bm2, new RectangleF((float)xVal, 1, 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Bottom);
            _cursor1BottomIndicator.Location = new Location(xVal, 1, bm2.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm2.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Bottom);
            _cursor1BottomIndicator.Tag = "Cursor1BottomIndicator";
            _cursor1BottomIndicator.IsScaled = false;
            pane.GraphObjList.Add(_cursor1BottomIndicator);

            // Cursor 2's markers are created only in dual mode. When they are not, the move
            // methods skip them, and the show method throws on the null references.
            if (isDual)
            {
                // Cursor 2's top marker mirrors cursor 1's, with the Down2 image. It reuses the
                // height fraction measured at cursor 1, which is the same for any X.
                point = new PointF(pane.GeneralTransform(cursor2X, dataMaxY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMaxY));
                point.X = point.X - 8;
                point.Y = point.Y - 9;
                pane.ReverseTransform(point, out xVal, out yVal);
                _cursor2TopIndicator = new ImageObj(bm3, new RectangleF((float)xVal, (0f - length), 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top);
                _cursor2TopIndicator.Location = new Location(xVal, (float)(0f - length), bm3.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm3.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Top);
                _cursor2TopIndicator.Tag = "Cursor2TopIndicator";
                _cursor2TopIndicator.IsScaled = false;
                pane.GraphObjList.Add(_cursor2TopIndicator);

                point = new PointF(pane.GeneralTransform(cursor2X, dataMinY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMinY));
                point.X = point.X - 8;
                pane.ReverseTransform(point, out xVal, out yVal);
                // The same rotated Down image serves as cursor 2's bottom marker.
                _cursor2BottomIndicator = new ImageObj(bm2, new RectangleF((float)xVal, 1, 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Bottom);
                _cursor2BottomIndicator.Location = new Location(xVal, 1, bm2.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm2.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Bottom);
                _cursor2BottomIndicator.Tag = "Cursor2BottomIndicator";
                _cursor2BottomIndicator.IsScaled = false;
                pane.GraphObjList.Add(_cursor2BottomIndicator);
            }

        }

        /// <summary>
        /// Moves cursor indicators
        /// </summary>
        /// <param name="cursorNumber">1 or 2</param>
        public void MoveCursorIndicators(GraphPane pane, double cursor1X, int cursorNumber)
        {
            // Rebuilds one cursor's two markers for the X given in cursor1X (the name holds for
            // both cursors) and puts them into the slots of the old markers with the same Tags. It
            // then hides all markers, which needs cursor 1's markers to exist.
            PointF point;
            double dataMaxY = pane.YAxis.Scale.Max;
            double dataMinY = pane.YAxis.Scale.Min;

            Bitmap bm = Resources.Down1;
            Bitmap bm2 = Resources.Down;
            Bitmap bm3 = Resources.Down2;

            bm.MakeTransparent(System.Drawing.Color.Black);
            bm2.MakeTransparent(System.Drawing.Color.Black);
            bm3.MakeTransparent(System.Drawing.Color.Black);
            bm2.RotateFlip(RotateFlipType.Rotate180FlipNone);
            
            

            // The 9-pixel gap as a fraction of the chart height, worked out as in
            // AddCursorIndicators.
            PointF bot = pane.GeneralTransform(cursor1X, 0, CoordType.XScaleYChartFraction);
            PointF top = pane.GeneralTransform(cursor1X, 1, CoordType.XScaleYChartFraction);
            float length = top.Y - bot.Y;
            length = 9 / length;

            if (cursorNumber == 1)
            {
                point = new PointF(pane.GeneralTransform(cursor1X, dataMaxY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMaxY));
                point.X = point.X - 8;
                point.Y = point.Y - 9;
                // ReverseTransform writes into cursor1X and dataMaxY, so from here on cursor1X is
                // the X 8 pixels left of the cursor.
                pane.ReverseTransform(point, out cursor1X, out dataMaxY);

                // The Tag check also needs a non-null Tag, since other objects in the list may
                // have none.
                int index = -1;
                foreach (var imageObj in pane.GraphObjList)
                {
                    index++;
                    if (imageObj.GetType() == typeof(ImageObj) && imageObj.Tag != null && imageObj.Tag.ToString() == "Cursor1TopIndicator")
                    {
                        break;
                    }
                }
                if (index >= 0)
                {
                    // A new image object is put in the found slot, and its Location uses the same
                    // size formula as when the marker was first added.
                    _cursor1TopIndicator = new ImageObj(bm, new RectangleF((float)cursor1X, 0 - length, 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top);
                    pane.GraphObjList[index] = _cursor1TopIndicator;
                    pane.GraphObjList[index].Tag = "Cursor1TopIndicator";
                    _cursor1TopIndicator.Location = new Location(cursor1X, 0 - length, bm.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Top);
                    _cursor1TopIndicator.IsScaled = false;
                }

                // The bottom marker starts from the already shifted cursor1X, which is why no
                // further 8-pixel shift is applied here and it lines up with the top marker.
                point = new PointF(pane.GeneralTransform(cursor1X, dataMinY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMinY));
                point.X = point.X;
                pane.ReverseTransform(point, out cursor1X, out dataMinY);

                index = -1;
                foreach (var imageObj in pane.GraphObjList)
                {
                    index++;
                    if (imageObj.GetType() == typeof(ImageObj) && imageObj.Tag != null && imageObj.Tag.ToString() == "Cursor1BottomIndicator")
                    {
                        break;
                    }
                }
                if (index >= 0)
                {
                    _cursor1BottomIndicator = new ImageObj(bm2, new RectangleF((float)cursor1X, 1, 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Bottom);
                    pane.GraphObjList[index] = _cursor1BottomIndicator;
                    pane.GraphObjList[index].Tag = "Cursor1BottomIndicator";
                    _cursor1BottomIndicator.Location = new Location(cursor1X, 1, bm2.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm2.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Bottom);
                    _cursor1BottomIndicator.IsScaled = false;
                }
            }
            // Cursor 2's markers follow the same steps with their own Tags and the Down2 image.
            // Only one branch runs for a given cursorNumber.
            if (cursorNumber == 2)
            {
                point = new PointF(pane.GeneralTransform(cursor1X, dataMaxY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMaxY));
                point.X = point.X - 8;
                point.Y = point.Y - 9;
                pane.ReverseTransform(point, out cursor1X, out dataMaxY);

                int index = -1;
                foreach (var imageObj in pane.GraphObjList)
                {
                    index++;
                    if (imageObj.GetType() == typeof(ImageObj) && imageObj.Tag != null && imageObj.Tag.ToString() == "Cursor2TopIndicator")
                    {
                        break;
                    }
                }
                if (index >= 0)
                {
                    _cursor2TopIndicator = new ImageObj(bm3, new RectangleF((float)cursor1X, 0 - length, 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Top);
                    pane.GraphObjList[index] = _cursor2TopIndicator;
                    pane.GraphObjList[index].Tag = "Cursor2TopIndicator";
                    _cursor2TopIndicator.Location = new Location(cursor1X, 0 - length, bm3.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm3.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Top);
                    _cursor2TopIndicator.IsScaled = false;
                }
                point = new PointF(pane.GeneralTransform(cursor1X, dataMinY, CoordType.AxisXYScale).X, pane.YAxisList[pane.YAxisList.Count - 1].Scale.Transform(dataMinY));
                point.X = point.X;
                pane.ReverseTransform(point, out cursor1X, out dataMinY);

                index = -1;
                foreach (var imageObj in pane.GraphObjList)
                {
                    index++;
                    if (imageObj.GetType() == typeof(ImageObj) && imageObj.Tag != null && imageObj.Tag.ToString() == "Cursor2BottomIndicator")
                    {
                        break;
                    }
                }
                if (index >= 0)
                {
                    _cursor2BottomIndicator = new ImageObj(bm2, new RectangleF((float)cursor1X, 1, 1, 100), CoordType.XScaleYChartFraction, AlignH.Center, AlignV.Bottom);
                    pane.GraphObjList[index] = _cursor2BottomIndicator;
                    pane.GraphObjList[index].Tag = "Cursor2BottomIndicator";
                    _cursor2BottomIndicator.Location = new Location(cursor1X, 1, bm2.Width * (pane.XAxis.Scale.Max - pane.XAxis.Scale.Min) / pane.Chart.Rect.Width, (double)bm2.Height / pane.Chart.Rect.Height, CoordType.XScaleYChartFraction, AlignH.Left, AlignV.Bottom);
                    _cursor2BottomIndicator.IsScaled = false;
                }
            }

            // Every marker ends up hidden after a move. Cursor 1's markers have no null check
            // here.
            if (_cursor2TopIndicator != null)
                _cursor2TopIndicator.IsVisible = false;
            if (_cursor2BottomIndicator != null)
                _cursor2BottomIndicator.IsVisible = false;
            _cursor1TopIndicator.IsVisible = false;
            _cursor1BottomIndicator.IsVisible = false;
        }

        /// <summary>
        /// Show or hide the cursors
        /// </summary>
        internal void ShowDualCursor(GraphPane pane, bool show, int currentCursorsShown)
        {
            // Exceptions are swallowed. In single mode the cursor 2 fields are null, so only the
            // cursor 1 steps before the first cursor 2 access take effect.
            try
            {
                // Before AddChartCursors has made a cursor there is nothing to show or hide.
                if (_cursor1 == null)
                    return;
                // Cursor 1 follows show, and the markers of both cursors stay hidden in either
                // case.
                _cursor1.IsVisible = show;
               
               
                
                _cursor1TopIndicator.IsVisible = false;
                _cursor1BottomIndicator.IsVisible = false;
                // With 2 cursors shown, cursor 2 follows show. With any other count it gets the
                // opposite: show true with one cursor shows cursor 1 and hides cursor 2.
                if (currentCursorsShown==2)
                {
                    
                    _cursor2.IsVisible = show;
                    _cursor2TopIndicator.IsVisible = false;
                    _cursor2BottomIndicator.IsVisible = false;
                }
                else
                {
                    _cursor2.IsVisible = !show;
                    _cursor2TopIndicator.IsVisible = false;
                    _cursor2BottomIndicator.IsVisible = false;
                    _cursor1TopIndicator.IsVisible = false;
                    _cursor1BottomIndicator.IsVisible = false;
                }
            }
            catch { }
        }

    }
}
