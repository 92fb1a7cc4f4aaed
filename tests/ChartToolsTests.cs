using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using Xunit;
using ZedGraph;

/// <summary>
/// The chart window's tools as the user clicks them, on the chart of HiDataChartTests (FLOW and
/// LEVEL, short tags FL and LV, a sample a minute from 23:50). Log files are imported beside the
/// channel file as File import does; a timer cancels any dialog left open, so no test waits on one.
/// </summary>
public class ChartToolsTests
{
    static readonly DateTime T0 = HiDataChartTests.T0;

    /// <summary>Imports a log file of the instrument TAG-1 (SN123, group PG1): its header lines, then its rows.</summary>
    static void ImportLog(string name, string[] header, params string[] rows)
    {
        string source = Path.Combine(DatabaseParameters.databaseLocation, "source");
        File.WriteAllLines(Path.Combine(source, name), header.Concat(rows));
        Assert.True(new FileImporter { SourceFile = source + "\\" + name }.CopyFileToDestination(out string error, out bool valid), error);
    }

    static void Click(HiDataChart chart, string button)
    {
        var timer = new Timer { Interval = 5000 };
        timer.Tick += delegate { Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible)?.Close(); };
        timer.Start();
        HiDataChartTests.Click(chart, button);
        timer.Dispose();
    }

    /// <summary>The annotations' times in minutes after T0 (their places go through the pane's pixels).</summary>
    static double[] Minutes(System.Collections.Generic.IEnumerable<ImageObj> images) =>
        images.Select(i => Math.Round((i.Location.X - new XDate(T0)) * 1440, 2)).ToArray();

    [Fact]
    public void AlarmAndAuditLogsShowTheirAnnotationsAtTheirTimes()
    {
        HiDataChart chart = HiDataChartTests.OpenChart(HiDataChartTests.BothChannels);
        try
        {
            ImportLog("TAG-1.E01", new[] { "Instrument,TAG-1,S/N,SN123,Group,PG1,Date Format,0", "", "Process Group,1,PG1", "", "", "", "", "" },
                ParserTests.Row(T0.AddMinutes(3), "Alarm", "HI-1", "FL", "90.0", "m3/h", "ON", "Unack"),
                ParserTests.Row(T0.AddMinutes(12), "Alarm", "LO-1", "LV", "1.0", "m", "ON", "Unack"));
            ImportLog("TAG-1.A01", new[] { "Instrument,TAG-1,S/N,SN123,Date Format,0", "", "", "", "", "" },
                ParserTests.Row(T0.AddMinutes(5), "Login", "User logged in", "OP1"));

            Click(chart, "toolStripButtonShowAlarmLog");
            Click(chart, "tsbAuditLog");

            ChartAnnotationsInfo info = HiDataChartTests.Field<ChartAnnotations>(chart, "chartAnnotation").ChartAnnotationsInfo;
            GraphObjList shown = chart.lightGraph1.MasterPane.PaneList[0].GraphObjList;
            Assert.Equal(new double[] { 3, 12 }, Minutes(info.alarmLogAnnotationList.Cast<ImageObj>().Where(i => i.IsVisible && shown.Contains(i))).Distinct());
            Assert.Equal(new double[] { 5 }, Minutes(info.auditLogAnnotationList.Cast<ImageObj>().Where(i => i.IsVisible && shown.Contains(i))));
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void DualCursorStatisticsGiveTheTracesBetweenTheCursors()
    {
        HiDataChart chart = HiDataChartTests.OpenChart(HiDataChartTests.BothChannels);
        try
        {
            Click(chart, "toolStripButtonShowDualCursor");
            Click(chart, "toolStripButtonShowDualCursorStatistics");

            DateTime from = HiDataChartTests.Field<DateTimePicker>(chart, "dateTimePicker1").Value;
            DateTime to = HiDataChartTests.Field<DateTimePicker>(chart, "dateTimePicker2").Value;
            var flow = Enumerable.Range(0, 20).Where(i => T0.AddMinutes(i) >= from && T0.AddMinutes(i) <= to).Select(i => (double)i).ToArray();
            Assert.True(flow.Length > 1, from + " " + to);
            DataGridViewRow row = HiDataChartTests.Field<DataGridView>(chart, "dataGridViewDualCursorStatistics").Rows[0];
            Assert.Equal(new[] { flow.Max(), flow.Min(), flow.Average() }.Select(v => v.ToString("N2")), row.Cells.Cast<DataGridViewCell>().Take(3).Select(c => c.Value));

            // Cursor 1 sent by its Go to past cursor 2 (at 10 minutes): the samples between them.
            var picker2 = HiDataChartTests.Field<DateTimePicker>(chart, "dateTimePicker2");
            picker2.Value = T0.AddMinutes(10);
            HiDataChartTests.Field<Button>(chart, "buttonCursor2Goto").PerformClick();
            HiDataChartTests.Field<DateTimePicker>(chart, "dateTimePicker1").Value = T0.AddMinutes(12);
            picker2.Value = T0.AddMinutes(13);
            HiDataChartTests.Field<Button>(chart, "buttonCursor1Goto").PerformClick();
            Assert.Equal(new[] { "12.00", "10.00", "11.00" }, row.Cells.Cast<DataGridViewCell>().Take(3).Select(c => c.Value));
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }
}
