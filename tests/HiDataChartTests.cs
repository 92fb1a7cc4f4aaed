using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using Telerik.WinControls.UI;
using ValueIndicator;
using Xunit;
using ZedGraph;

/// <summary>
/// The chart window, HiDataChart, opened as the main window's New chart opens it, on a database
/// holding a CSV channel file of two channels (FLOW and LEVEL, a sample a minute from 23:50 to
/// 00:09 the next day). The chart asks for itself with CreateChart as it loads; a timer answers
/// that dialog (and SourceData, which it opens) through their buttons as each shows, and cancels
/// any dialog still open after a minute, so no test waits on a dialog.
/// </summary>
public class HiDataChartTests
{
    internal static readonly DateTime T0 = new DateTime(2021, 3, 25, 23, 50, 0);
    const int Samples = 20;

    static void ImportChannels()
    {
        string folder = ParserTests.Setup();
        string source = Directory.CreateDirectory(Path.Combine(folder, "source")).FullName;
        var lines = new[] { "Instrument,TAG-1,S/N,SN123,Date Format,0", "", "Process Group,1,PG1", "",
            "CH1.1,FLOW,,,1,Low,0.0,High,100.0,m3/h", "CH1.2,LEVEL,,,2,Low,0.0,High,10.0,m", "", "", "", "", "", "",
            "Short Tag,,FL,LV", "Date,Time,CH1.1,CH1.2", "", "Units,,m3/h,m" }
            .Concat(Enumerable.Range(0, Samples).Select(i => ParserTests.Row(T0.AddMinutes(i), i + ".0", (i / 10.0).ToString("0.0", CultureInfo.InvariantCulture))));
        File.WriteAllLines(Path.Combine(source, "TAG-1.D01"), lines);
        Assert.True(new FileImporter { SourceFile = source + "\\TAG-1.D01" }.CopyFileToDestination(out string error, out bool valid), error);
    }

    /// <summary>
    /// Opens a chart window as the main window's New chart does. Each step runs, in turn, on the
    /// dialog on top once the step finds it ready; returns the chart, or null when it closed.
    /// </summary>
    internal static HiDataChart OpenChart(params (Func<Form, bool> ready, Action<Form> act)[] steps)
    {
        ImportChannels();
        return Show(new HiDataChart { IsCreateChart = true }, steps);
    }

    /// <summary>
    /// Shows a chart in an MDI window of its own; each step runs, in turn, on the dialog on top once
    /// the step finds it ready, and a dialog left when the steps are done (or after a minute) is
    /// cancelled. Returns the chart, or null when it closed.
    /// </summary>
    internal static HiDataChart Show(HiDataChart chart, params (Func<Form, bool> ready, Action<Form> act)[] steps)
    {
        var main = new Form { IsMdiContainer = true, ClientSize = new System.Drawing.Size(1200, 900) };
        main.Show();
        chart.MdiParent = main;
        chart.fullScreenShowUpHiDataChart = parent => { };
        chart.fullScreenFlag = parent => false;

        int step = 0;
        DateTime limit = DateTime.Now.AddMinutes(1);
        var timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (top == null)
                return;
            if (step < steps.Length && DateTime.Now <= limit && steps[step].ready(top))
            {
                Action<Form> act = steps[step++].act;
                top.BeginInvoke((MethodInvoker)(() => act(top)));
            }
            else if (step == steps.Length || DateTime.Now > limit)
                top.DialogResult = DialogResult.Cancel;
        };
        timer.Start();
        chart.Show();
        for (int i = 0; i < 20; i++)
            Application.DoEvents();
        timer.Stop();
        if (chart.IsDisposed)
            main.Dispose();
        return chart.IsDisposed ? null : chart;
    }

    internal static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

    internal static void Click(Form form, string text) =>
        form.Controls.OfType<Button>().Single(b => b.Text == LanguageStringManager.GetNlsString(text)).PerformClick();

    internal static void Click(HiDataChart chart, string button) => Field<ToolStripItem>(chart, button).PerformClick();

    /// <summary>The mouse as the chart control gets it: down, moved or up at the given time and value.</summary>
    internal static void Mouse(HiDataChart chart, string what, MouseButtons buttons, double time, double value)
    {
        GraphPane pane = chart.lightGraph1.MasterPane.PaneList[0];
        System.Drawing.PointF point = pane.GeneralTransform(time, value, CoordType.AxisXYScale);
        typeof(Control).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(chart.lightGraph1, new object[] { new MouseEventArgs(buttons, 1, (int)point.X, (int)point.Y, 0) });
    }

    /// <summary>CreateChart: Add; SourceData: every channel checked, OK; CreateChart: OK once it shows them.</summary>
    internal static readonly (Func<Form, bool>, Action<Form>)[] BothChannels =
    {
        (form => form is CreateChart, create => Click(create, "add")),
        (form => form is SourceData, source =>
        {
            source.Controls.Find("tvChannelTree", true).OfType<RadTreeView>().Single().Nodes[0].Checked = true;
            source.AcceptButton.PerformClick();
        }),
        (form => form is CreateChart create && create.DataTableTraceList.Rows.Count == 2, create => create.AcceptButton.PerformClick()),
    };

    [Fact]
    public void ANewChartOfTwoChannelsHasTheirSamples()
    {
        HiDataChart chart = OpenChart(BothChannels);
        try
        {
            Assert.NotNull(chart);
            GraphPane pane = chart.lightGraph1.MasterPane.PaneList[0];
            Assert.Equal(2, pane.CurveList.Count);
            Assert.Equal(Enumerable.Range(0, Samples).Select(i => (double)new XDate(T0.AddMinutes(i))), Enumerable.Range(0, pane.CurveList[0].Points.Count).Select(i => pane.CurveList[0].Points[i].X));
            Assert.Equal(Enumerable.Range(0, Samples).Select(i => (double)i), Enumerable.Range(0, pane.CurveList[0].Points.Count).Select(i => pane.CurveList[0].Points[i].Y));
            Assert.Equal(Enumerable.Range(0, Samples).Select(i => i / 10.0), Enumerable.Range(0, pane.CurveList[1].Points.Count).Select(i => pane.CurveList[1].Points[i].Y));
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void ZoomOutAllRestoresTheRangeAZoomNarrowed()
    {
        HiDataChart chart = OpenChart(BothChannels);
        try
        {
            Scale scale = chart.lightGraph1.MasterPane.PaneList[0].XAxis.Scale;
            double min = scale.Min, max = scale.Max;
            Click(chart, "toolStripButtonZoomX");
            Mouse(chart, "Down", MouseButtons.Left, new XDate(T0.AddMinutes(5)), 50);
            Mouse(chart, "Move", MouseButtons.Left, new XDate(T0.AddMinutes(10)), 50);
            Mouse(chart, "Up", MouseButtons.Left, new XDate(T0.AddMinutes(10)), 50);
            scale = chart.lightGraph1.MasterPane.PaneList[0].XAxis.Scale;
            Assert.True(scale.Min > min + 0.001 && scale.Max < max - 0.001, scale.Min + " " + scale.Max);

            Click(chart, "toolStripButtonZoomOutAll");
            scale = chart.lightGraph1.MasterPane.PaneList[0].XAxis.Scale;
            Assert.Equal(min, scale.Min, 6);
            Assert.Equal(max, scale.Max, 6);
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void TheValueIndicatorShowsTheSampleUnderTheCursor()
    {
        HiDataChart chart = OpenChart(BothChannels);
        try
        {
            Click(chart, "toolStripButtonValueIndicator");
            Click(chart, "toolStripButtonShowCursor");
            double cursor = Field<ChartCursors>(chart, "chartCursors").Cursor1X;
            Mouse(chart, "Down", MouseButtons.Left, cursor, 5);
            Mouse(chart, "Move", MouseButtons.Left, new XDate(T0.AddMinutes(12)), 5);
            Mouse(chart, "Up", MouseButtons.Left, new XDate(T0.AddMinutes(12)), 5);

            Assert.Equal(new XDate(T0.AddMinutes(12)), Field<ChartCursors>(chart, "chartCursors").Cursor1X, 6);
            Assert.Equal(12.0.ToString("N1"), Field<ValueIndicatorControl>(chart, "valueIndicatorControl1").Value);
            Assert.Equal(1.2.ToString("N2"), Field<ValueIndicatorControl>(chart, "valueIndicatorControl2").Value);
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void TheTimeAxisHasALabelAtEachMajorDivisionAlsoAfterAZoom()
    {
        HiDataChart chart = OpenChart(BothChannels);
        try
        {
            Func<int> labels = () => (int)typeof(Scale).GetMethod("CalcNumTics", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(chart.lightGraph1.MasterPane.PaneList[0].XAxis.Scale, null);
            Assert.Equal(chart.chartSettingsUIInfo.chartSettings.MajorDivision + 1, labels());

            Click(chart, "toolStripButtonZoomX");
            Mouse(chart, "Down", MouseButtons.Left, new XDate(T0.AddMinutes(5)), 50);
            Mouse(chart, "Move", MouseButtons.Left, new XDate(T0.AddMinutes(10)), 50);
            Mouse(chart, "Up", MouseButtons.Left, new XDate(T0.AddMinutes(10)), 50);
            Assert.Equal(chart.chartSettingsUIInfo.chartSettings.MajorDivision + 1, labels());
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void AChartWithoutTracesIsRefused()
    {
        string message = null;
        HiDataChart chart = OpenChart((form => form is CreateChart, create =>
        {
            create.AcceptButton.PerformClick();
            message = ((CreateChart)create).labelMessage.Text;
            create.CancelButton.PerformClick();
        }));

        Assert.Equal(LanguageStringManager.GetNlsString("no_trace_selected"), message);
        Assert.Null(chart);
    }
}
