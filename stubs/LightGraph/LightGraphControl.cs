// Stand-in for the LightGraph charting library, a renamed fork of ZedGraph: LightGraph's chart
// control is ZedGraph's ZedGraphControl with the members below, which ZedGraph lacks or keeps
// private.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace LightGraph
{
    public class LightGraphControl : ZedGraphControl
    {
        /// <summary>
        /// The tooltip that shows point and cursor values (ZedGraph's own is private).
        /// </summary>
        public readonly ToolTip pointToolTip = new ToolTip();

        /// <summary>
        /// Set while the chart waits for the user to pick the point to sign.
        /// </summary>
        public bool IsChartSigning { get; set; }

        /// <summary>
        /// The date format of point values (ZedGraph's PointDateFormat).
        /// </summary>
        public string DateFormat
        {
            get => PointDateFormat;
            set => PointDateFormat = value;
        }

        /// <summary>
        /// Shows the value of the curve point nearest the mouse in pointToolTip as "( x, y )", or
        /// hides the tooltip when no point is near. When the mouse is in a daylight-saving period
        /// (isDayLightSaving, from startTime to endTime) and the point's time is in it too, the time
        /// shows one hour later, as the chart's cursor values do.
        /// </summary>
        public void HandlePointValues(Point mousePt, bool isDayLightSaving, DateTime startTime, DateTime endTime)
        {
            GraphPane pane = MasterPane.FindChartRect(mousePt);
            CurveItem curve;
            int index;
            if (pane == null || !pane.FindNearestPoint(mousePt, out curve, out index) || index < 0)
            {
                pointToolTip.Active = false;
                return;
            }

            PointPair point = curve[index];
            Scale xScale = curve.GetXAxis(pane).Scale;
            string xLabel;
            if (xScale.IsDate || xScale.Type == AxisType.DateAsOrdinal)
            {
                DateTime time = XDate.XLDateToDateTime(point.X);
                if (isDayLightSaving && time >= startTime && time <= endTime)
                {
                    time = time.AddHours(1);
                }
                xLabel = XDate.ToString(XDate.DateTimeToXLDate(time), PointDateFormat);
            }
            else
            {
                xLabel = point.X.ToString(PointValueFormat);
            }
            pointToolTip.SetToolTip(this, "( " + xLabel + ", " + point.Y.ToString(PointValueFormat) + " )");
            pointToolTip.Active = true;
        }

        /// <summary>
        /// Recalculates the axes, and a date X axis whose major step the code has set keeps the
        /// unit the code set with it (ZedGraph's date scale picks a unit for the span and keeps
        /// the step, which leaves a single division).
        /// </summary>
        public override void AxisChange()
        {
            var units = CodeSetUnits();
            base.AxisChange();
            KeepUnits(units);
        }

        /// <summary>
        /// A zoom dragged with the mouse ends with ZedGraph recalculating the pane's axes after the
        /// ZoomEvent, where the code sets the divisions: the units set there are kept.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            List<KeyValuePair<Scale, DateUnit>> units = null;
            ZoomEventHandler zoomed = (sender, oldState, newState) => units = CodeSetUnits();
            ZoomEvent += zoomed;
            base.OnMouseUp(e);
            ZoomEvent -= zoomed;
            if (units != null)
            {
                KeepUnits(units);
                Invalidate();
            }
        }

        /// <summary>The date X scales whose major step the code has set, with their major units.</summary>
        private List<KeyValuePair<Scale, DateUnit>> CodeSetUnits()
        {
            var units = new List<KeyValuePair<Scale, DateUnit>>();
            if (MasterPane != null)
            {
                foreach (GraphPane pane in MasterPane.PaneList)
                {
                    if (pane.XAxis.Scale.IsDate && !pane.XAxis.Scale.MajorStepAuto)
                    {
                        units.Add(new KeyValuePair<Scale, DateUnit>(pane.XAxis.Scale, pane.XAxis.Scale.MajorUnit));
                    }
                }
            }
            return units;
        }

        private static void KeepUnits(List<KeyValuePair<Scale, DateUnit>> units)
        {
            foreach (var unit in units)
            {
                unit.Key.MajorUnit = unit.Value;
            }
        }

        /// <summary>
        /// Draws the texts whose FontSpec.IsScaled is false at their own Size: for the paint, their
        /// Size is divided by the pane's font scale factor. The unscaled images clipped to the
        /// chart are drawn last, inside the chart's rectangle (ZedGraph clips them to their own
        /// rectangle only).
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            var sizes = new List<KeyValuePair<FontSpec, float>>();
            var images = new List<KeyValuePair<GraphPane, ImageObj>>();
            if (MasterPane != null)
            {
                foreach (GraphPane pane in MasterPane.PaneList)
                {
                    foreach (GraphObj graphObj in pane.GraphObjList)
                    {
                        if (graphObj is TextObj text && !text.FontSpec.IsScaled)
                        {
                            sizes.Add(new KeyValuePair<FontSpec, float>(text.FontSpec, text.FontSpec.Size));
                            text.FontSpec.Size = text.FontSpec.Size / pane.CalcScaleFactor();
                        }
                        else if (graphObj is ImageObj image && image.IsVisible && !image.IsScaled && image.IsClippedToChartRect)
                        {
                            images.Add(new KeyValuePair<GraphPane, ImageObj>(pane, image));
                            image.IsVisible = false;
                        }
                    }
                }
            }
            base.OnPaint(e);
            foreach (var size in sizes)
            {
                size.Key.Size = size.Value;
            }
            foreach (var image in images)
            {
                image.Value.IsVisible = true;
                Region clip = e.Graphics.Clip;
                RectangleF rect = image.Value.Location.TransformRect(image.Key);
                e.Graphics.SetClip(image.Key.Chart.Rect);
                e.Graphics.IntersectClip(rect);
                e.Graphics.DrawImageUnscaled(image.Value.Image, Rectangle.Round(rect));
                e.Graphics.Clip = clip;
            }
        }

        /// <summary>
        /// While a zoom is dragged ZedGraph draws its frame with Windows GDI calls (gdi32), which
        /// Mono lacks: the frame is left undrawn and the zoom itself, taken where the mouse is let
        /// go, goes on.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            try
            {
                base.OnMouseMove(e);
            }
            catch (EntryPointNotFoundException)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                pointToolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
