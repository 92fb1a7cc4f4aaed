using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerProfessional;
using DataManagerProfessional.UI;
using Xunit;
using ZedGraph;

/// <summary>
/// BatchLog, the batch records of BatchData.mdb, searched as a user searches them: the search mode,
/// columns and dates chosen in its combos and pickers, then its Search button.
/// </summary>
public class BatchLogTests
{
    static readonly DateTime Day = new DateTime(2021, 3, 4, 8, 0, 0);

    static BatchFileDetailInfo Batch(DateTime date, string instrument, string eventName, string batchNo) => new BatchFileDetailInfo
    {
        BatchLogDate = date, Instrument = instrument, Event = eventName, Group = "PG1", Field1Title = "Product", Field1 = "Milk",
        Field2Title = "", Field2 = "", Field3Title = "", Field3 = "", Batch = batchNo, Operator = "op", ScreenInterval = "60", DS = "0"
    };

    static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

    static string[] Shown(BatchLog batchLog) =>
        Field<DataGridView>(batchLog, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value + " " + r.Cells[4].Value).ToArray();

    [Fact]
    public void FindsTheBatchesOfOneInstrumentBetweenTwoDates()
    {
        DataAccessTests.NewDatabaseFolder();
        var records = new List<BatchFileDetailInfo>();
        foreach (var (start, instrument, batchNo) in new[] { (Day, "REC(S1)", "B1"), (Day.AddDays(1), "REC(S1)", "B2"),
                     (Day.AddHours(1), "OTHER(S2)", "B3"), (Day.AddDays(9), "REC(S1)", "B4") })
        {
            records.Add(Batch(start, instrument, "Start", batchNo));
            records.Add(Batch(start.AddHours(2), instrument, "Stop", batchNo));
        }
        BatchData.InsertBacthLogfiletoDb(records);

        var batchLog = new BatchLog();
        try
        {
            batchLog.Show();
            Assert.Equal(4, Shown(batchLog).Length);

            // Contains, in the column listed first (start time) as the window opens: the 13th.
            Field<TextBox>(batchLog, "textBoxSearchText").Text = "13/";
            Assert.Empty(ChartOutputTests.Answer(() => Field<Button>(batchLog, "buttonSearch").PerformClick()));
            Assert.Equal(new[] { "REC(S1) B4" }, Shown(batchLog));
            Field<Button>(batchLog, "buttonClearFilter").PerformClick();

            // From - To: start time after the 4th, end time before the 6th.
            Field<ComboBox>(batchLog, "comboBoxSearchBy").SelectedIndex = 3;
            Field<DateTimePicker>(batchLog, "dateTimePicker1").Value = Day.Date;
            Field<DateTimePicker>(batchLog, "dateTimePicker2").Value = Day.Date.AddDays(2);
            Field<Button>(batchLog, "buttonSearch").PerformClick();
            Assert.Equal(new[] { "REC(S1) B1", "OTHER(S2) B3", "REC(S1) B2" }, Shown(batchLog));

            // At least: the instrument column holds the text.
            Field<ComboBox>(batchLog, "comboBoxSearchBy").SelectedIndex = 0;
            Field<ComboBox>(batchLog, "comboBoxColumn").SelectedIndex = 2;
            Field<TextBox>(batchLog, "textBoxSearchText").Text = "REC(S1)";
            Field<Button>(batchLog, "buttonSearch").PerformClick();
            Assert.Equal(new[] { "REC(S1) B1", "REC(S1) B2" }, Shown(batchLog));
        }
        finally
        {
            batchLog.Dispose();
        }
    }

    /// <summary>
    /// Create chart on a batch of 20 s whose channel (a PRIDERIX digital file, DOOR) is in the batch's
    /// folder: the chart opens in the main window, its trace is that file, its range the batch's
    /// widened by BatchPadding (10 %) at each end, and BatchLog closes. A timer cancels, and the test
    /// reports, any dialog that shows.
    /// </summary>
    [Fact]
    public void CreateChartOpensTheBatchChartInTheMainWindow()
    {
        string folder = ParserTests.Setup();
        string channel = Directory.CreateDirectory(Path.Combine(folder, "REC(S1)", "PG1", "Ch1")).FullName;
        typeof(ParserTests).GetMethod("DigitalFile", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(string) }, null).Invoke(null, new object[] { channel });
        string file = Path.Combine(channel, "TAG-1_SN123_PG1_20210325_100000Input1.DX0");
        File.Move(Path.ChangeExtension(file, "DX1"), file);
        var start = new DateTime(2021, 3, 25, 10, 0, 0);
        BatchData.InsertBacthLogfiletoDb(new List<BatchFileDetailInfo> { Batch(start, "REC(S1)", "Start", "B1"), Batch(start.AddSeconds(20), "REC(S1)", "Stop", "B1") });

        var main = new Form { IsMdiContainer = true };
        main.Controls.Add(new Panel { Name = "panel1" });
        GlobalData.mdiForm = main;
        main.Show();
        var dialogs = new List<string>();
        var timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (top == null)
                return;
            dialogs.Add(top.Text);
            top.DialogResult = DialogResult.Cancel;
        };
        timer.Start();
        var batchLog = new BatchLog { ChildFormCount = () => main.MdiChildren.Length, FullScreenShowUpHiDataChart = f => { }, FullScreenFlag = f => false };
        try
        {
            batchLog.Show();
            Field<Button>(batchLog, "buttonCreateChart").PerformClick();
            for (int i = 0; i < 20; i++)
                Application.DoEvents();

            Assert.Empty(dialogs);
            Assert.True(batchLog.IsDisposed);
            var chart = Assert.IsType<HiDataChart>(main.MdiChildren.Single());
            Assert.Equal(file, Path.GetFullPath(chart.serializableObject.dataTableTraceList.Rows[0]["FileName"].ToString().Replace('\\', '/')));
            Assert.Equal(start.AddSeconds(-2), XDate.XLDateToDateTime(chart.chartDetailsInfo.chartStartDate));
            Assert.Equal(start.AddSeconds(22), XDate.XLDateToDateTime(chart.chartDetailsInfo.chartEndDate));
        }
        finally
        {
            timer.Stop();
            main.Dispose();
        }
    }
}
