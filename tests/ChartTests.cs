/*
 * Builds a date-axis pane and checks the annotation and cursor classes against it, either by the
 * objects they add or by pixels drawn to a bitmap. Pane needs the test's Graphics because
 * AxisChange lays out the scales with it, so each test first creates its own Bitmap and Graphics
 * and then builds the pane. The alarm test writes a log file, parses it with AlarmLogParser, adds
 * the annotations and compares their X positions to the rows' times as XDate values. The cursor
 * test places cursor 1, reads the bitmap at its screen column, then moves it to another point.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using Xunit;
using ZedGraph;

/// <summary>
/// The chart's annotations and cursors (004 Classes/ChartAnnotations and ChartCursors) on a
/// ZedGraph pane, drawn to a bitmap.
/// </summary>
public class ChartTests
{
    /// <summary>
    /// Every expected time below is an offset from this value, and the curve spans it to 60 minutes
    /// later.
    /// </summary>
    static readonly DateTime Start = new DateTime(2021, 3, 25, 10, 0, 0);

    /// <summary>An 800 by 600 pane whose date axis shows one curve from 10:00 to 11:00, laid out.</summary>
    static GraphPane Pane(Graphics g)
    {
        var pane = new GraphPane(new RectangleF(0, 0, 800, 600), "", "", "");
        pane.XAxis.Type = AxisType.Date;
        var points = new PointPairList();
        // The loop gives 61 points, minute 0 through 60 inclusive, with Y equal to the minute.
        // Points[60] is therefore the last sample and Points[10] is 10 minutes after Start.
        for (int minute = 0; minute <= 60; minute++)
            points.Add(new XDate(Start.AddMinutes(minute)), minute);
        pane.AddCurve("", points, Color.Blue, SymbolType.None).Tag = "SN123,TAG-1,PG1,CH1,False";
        // Without AxisChange the date axis keeps its default range, so the cursor's middle
        // position and GeneralTransform would not follow the curve.
        pane.AxisChange(g);
        return pane;
    }

    [Fact]
    public void AlarmLogAnnotationsStandAtTheAlarmTimes()
    {
        string file = Path.Combine(BusinessLogicTests.TempFolder(), "alarm.E01");
        // The file has one instrument line and seven filler header lines, then two day-first rows.
        // For example, 10:11:12 is 11 * 60 + 12 = 672 seconds after Start, which is the offset
        // asserted below.
        File.WriteAllText(file, "Alarm Log,TAG-1,SN123,1,2,3,4,4\r\n" + string.Concat(Enumerable.Range(1, 7).Select(i => "Header " + i + "\r\n")) +
            "25/03/2021,10:11:12,High process,EV1,SRC1,50.0,degC,On,Off\r\n25/03/2021,10:40:00,Low process,EV2,SRC2,10.0,bar,Off,On\r\n", Encoding.Default);
        using (var bitmap = new Bitmap(800, 600))
        using (var g = Graphics.FromImage(bitmap))
        {
            var pane = Pane(g);
            var settings = new ChartAnnotationsSettings { AlarmLogPosition = (int)AnnotationPosition.Top, IsAlarmLogAllEventMessages = true };
            var annotations = new ChartAnnotations();
            annotations.AddAlarmLogAnnotation(pane, ref settings, AlarmLogParser.ParseFile(file), false, g);
            pane.Draw(g);

            var times = annotations.ChartAnnotationsInfo.alarmLogAnnotationList.Cast<ImageObj>().Select(i => i.Location.X).ToArray();
            Assert.Equal(2, times.Length);
            // Positions are XDate days, so precision 6 compares to a millionth of a day, about
            // 0.09 seconds.
            Assert.Equal(new XDate(Start.AddSeconds(11 * 60 + 12)), times[0], 6);
            Assert.Equal(new XDate(Start.AddMinutes(40)), times[1], 6);
        }
    }

    [Fact]
    public void TheCursorCrossesTheChartInTheMiddleOfTheShownTimes()
    {
        using (var bitmap = new Bitmap(800, 600))
        using (var g = Graphics.FromImage(bitmap))
        {
            var pane = Pane(g);
            var settings = new ChartSettingsUIInfo { cursor1Color = Color.Red };
            var flags = new HiDataChartFlags();
            // Setting the end date to the last point's X makes the shown span the full hour, so
            // the middle is minute 30.
            var details = new ChartDetailsInfo { chartEndDate = pane.CurveList[0].Points[60].X };
            var nearestPoints = new ArrayList();
            var cursors = new ChartCursors(ref settings, ref flags);
            cursors.AddChartCursors(pane, ref nearestPoints, ref details, ref settings, ref flags);
            g.Clear(Color.White);
            pane.Draw(g);

            Assert.NotNull(cursors.Cursor1TopIndicator);
            Assert.Equal(new XDate(Start.AddMinutes(30)), cursors.Cursor1X, 6);
            // GeneralTransform maps the axis value to pane pixels. Because the pane is as large as
            // the bitmap, these are bitmap pixels, rounded to the nearest column.
            int x = (int)Math.Round(pane.GeneralTransform(cursors.Cursor1X, 0, CoordType.AxisXYScale).X);
            // The test reads two pixels inside the chart rectangle's top and bottom. The white
            // clear before drawing means red there comes from the cursor line spanning the plot's
            // height.
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(x, (int)pane.Chart.Rect.Top + 2).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(x, (int)pane.Chart.Rect.Bottom - 2).ToArgb());

            // Dragged, as a single cursor: cursor 2 has no markers to hide.
            cursors.MoveCursorToNewLocation(pane, "Cursor1", pane.CurveList[0].Points[10].X);
            // The move takes the X of sample 10, so the cursor lands on that point's time.
            Assert.Equal(new XDate(Start.AddMinutes(10)), cursors.Cursor1X, 6);
        }
    }
}
