/*
 * Opens a two-channel chart and drives its output features: the audit pane, the channel-data
 * print, page setup margins, and the export, package and signing commands refused by the licence
 * check. Answer runs each action while a 200 ms timer acts on whichever modal form is on top. It
 * acknowledges message boxes and hands other dialogs, in turn, to the given answers. It records
 * each box under the name of the form beneath it, so the tests can check the boxes that appeared
 * and which form showed each one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataManagerPro.DataAccess.DTO;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using Xunit;
using ZedGraph;

/// <summary>
/// What the chart window puts out: its tabular panes, its printout, and the export, package and
/// signature dialogs behind the licence check. The chart is opened as HiDataChartTests opens it;
/// a timer answers each dialog the chart shows, as each shows, and cancels any left after a minute.
/// </summary>
public class ChartOutputTests
{
    static readonly DateTime T0 = new DateTime(2021, 3, 25, 23, 50, 0);

    /// <summary>
    /// Runs the action; each dialog it shows is handed, in turn, to the next answer, and others are cancelled.
    /// Returns each message box shown (the form under it: its text) and each dialog cancelled.
    /// </summary>
    internal static List<string> Answer(Action action, params Action<Form>[] answers)
    {
        var boxes = new List<string>();
        var answered = new HashSet<Form>();
        int next = 0;
        Form waiting = null;
        // The one-minute limit stops answers from being handed out late; after it, dialogs go down
        // the cancel path.
        DateTime limit = DateTime.Now.AddMinutes(1);
        var timer = new Timer { Interval = 200 };
        timer.Tick += delegate
        {
            // The last visible modal form in OpenForms is the dialog on top; with none showing,
            // the tick does nothing.
            Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (top == null)
                return;
            // A form with a private msgbox_text field is taken for a message box; its text is read
            // from that field.
            FieldInfo text = top.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (text != null)
            {
                // A box answered on a busy machine may still be open at the next tick: it counts once.
                if (answered.Add(top))
                    boxes.Add(Application.OpenForms.Cast<Form>().Reverse().Skip(1).First().GetType().Name + ": " + text.GetValue(top));
                top.DialogResult = DialogResult.OK;
            }
            else if (next < answers.Length && DateTime.Now < limit)
            {
                Action<Form> answer = answers[next++];
                // BeginInvoke runs the answer after the tick returns, inside the dialog's own
                // message loop, so the answer may open further dialogs without blocking the timer.
                top.BeginInvoke((MethodInvoker)(() => answer(top)));
            }
            else if (waiting != top)
            {
                // A dialog that closes itself once its box is answered gets a tick to do so.
                waiting = top;
            }
            else
            {
                // A dialog gets a grace tick once marked as waiting; it is cancelled only when it
                // is still on top at the tick after that.
                boxes.Add(top.GetType().Name + ": left open");
                top.DialogResult = DialogResult.Cancel;
            }
        };
        timer.Start();
        try
        {
            action();
            // The extra DoEvents passes let queued answers and closing dialogs finish before the
            // timer stops.
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
        }
        finally
        {
            // Stopping the timer in finally keeps it from acting on dialogs of later tests.
            timer.Stop();
        }
        return boxes;
    }

    [Fact]
    public void TheAuditPaneListsTheAuditLogsRows()
    {
        HiDataChart chart = HiDataChartTests.OpenChart(HiDataChartTests.BothChannels);
        try
        {
            string source = Path.Combine(DatabaseParameters.databaseLocation, "source");
            // The audit file has one header line and five blank lines before its rows. The rows
            // are written out of time order, 23:55 before 23:51.
            File.WriteAllLines(Path.Combine(source, "TAG-1.A01"), new[] { "Instrument,TAG-1,S/N,SN123,Date Format,0", "", "", "", "", "",
                ParserTests.Row(T0.AddMinutes(5), "Login", "User logged in", "OP1"), ParserTests.Row(T0.AddMinutes(1), "Config changed", "Range", "OP2") });
            Assert.True(new FileImporter { SourceFile = source + "\\TAG-1.A01" }.CopyFileToDestination(out string error, out _), error);

            HiDataChartTests.Click(chart, "toolStripButtonAuditLog");
            var grid = HiDataChartTests.Field<DataGridView>(chart, "dataGridAuditLogView");
            // The pane sorts by time, so the 23:51 row comes first. The three cells after the date
            // hold event, detail and operator.
            Assert.Equal(new[] { "Config changed|Range|OP2", "Login|User logged in|OP1" },
                grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Skip(1).Take(3).Select(c => c.Value))));
            Assert.Equal(T0.AddMinutes(1), grid.Rows[0].Cells[0].Value);
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void AChannelDataPrintMarksOnlyThePanesSelectedRows()
    {
        HiDataChart chart = HiDataChartTests.OpenChart(HiDataChartTests.BothChannels);
        try
        {
            HiDataChartTests.Click(chart, "toolStripButtonChannelData");
            var pane = HiDataChartTests.Field<DataGridView>(chart, "dataGridViewChannelData");
            pane.ClearSelection();
            // Only rows 2 and 5 are selected; the print must mark exactly these in its own grid,
            // matched by their first-column values.
            pane.Rows[2].Selected = pane.Rows[5].Selected = true;
            var printGrid = HiDataChartTests.Field<DataGrid>(chart, "dataGrid1");
            var marked = new List<object>();
            Answer(() => HiDataChartTests.Click(chart, "channelDataToolStripMenuItem1"),
                range => range.Controls.Find("printButton", true).OfType<Button>().Single().PerformClick(),
                options =>
                {
                    var rows = ((System.Data.DataTable)printGrid.DataSource).DefaultView;
                    marked.AddRange(Enumerable.Range(0, rows.Count).Where(printGrid.IsSelected).Select(row => rows[row][0]));
                    // Cancelling the options dialog ends the print, and after it, no row of the
                    // print grid may stay selected.
                    options.DialogResult = DialogResult.Cancel;
                });
            Assert.Equal(new[] { pane.Rows[2].Cells[0].Value, pane.Rows[5].Cells[0].Value }, marked);
            Assert.DoesNotContain(Enumerable.Range(0, ((System.Data.DataTable)printGrid.DataSource).Rows.Count), printGrid.IsSelected);

            // Without the date and time column, the preview shows the channels' values.
            var shown = new List<string>();
            // An empty result means no message box appeared and no dialog was left open.
            Assert.Empty(Answer(() => HiDataChartTests.Click(chart, "channelDataToolStripMenuItem1"),
                range => range.Controls.Find("printButton", true).OfType<Button>().Single().PerformClick(),
                options =>
                {
                    // Item 0 is the date and time column; unchecking it and answering Yes leads to
                    // the print preview, which is closed at once.
                    options.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, false);
                    options.DialogResult = DialogResult.Yes;
                },
                preview =>
                {
                    shown.Add(preview.GetType().Name);
                    preview.Close();
                }));
            Assert.Equal(new[] { "PrintPreviewDialog" }, shown);
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }

    [Fact]
    public void PageSetupMarginsReachThePrintedPage()
    {
        HiDataChart chart = HiDataChartTests.OpenChart(HiDataChartTests.BothChannels);
        try
        {
            Answer(() => HiDataChartTests.Click(chart, "pageSetupToolStripMenuItem"), setup =>
            {
                foreach (var (box, value) in new[] { ("Left", 1.5), ("Right", 0.25), ("Top", 1.0), ("Bottom", 0.75) })
                    setup.Controls.Find("textBoxMargin" + box, true).Single().Text = value.ToString();
                setup.Controls.Find("radioButtonPortrait", true).OfType<RadioButton>().Single().Checked = true;
                setup.Controls.Find("buttonOK", true).OfType<Button>().Single().PerformClick();
            });

            PrintDocument document = chart.PrintDocument;
            Rectangle margins = Rectangle.Empty;
            PaperSize paper = null;
            document.PrintPage += (sender, e) => { margins = e.MarginBounds; paper = e.PageSettings.PaperSize; };
            // A PreviewPrintController renders the page in memory, so Print raises PrintPage
            // without a printer.
            document.PrintController = new PreviewPrintController();
            document.Print();
            Assert.Equal(Rectangle.FromLTRB(150, 100, paper.Width - 25, paper.Height - 75), margins);
        }
        finally
        {
            chart?.MdiParent.Dispose();
            // Resetting the settings to their defaults keeps any page setup stored there from
            // reaching later tests.
            DataManagerProfessional.Properties.Settings.Default.Reset();
        }
    }

    [Fact]
    public void ExportPackagingAndSigningAreRefusedByTheLicenceCheck()
    {
        HiDataChart chart = HiDataChartTests.OpenChart(HiDataChartTests.BothChannels);
        try
        {
            var boxes = Answer(() => HiDataChartTests.Click(chart, "toolStripButtonExport"));
            boxes.AddRange(Answer(() => HiDataChartTests.Click(chart, "toolStripButtonSaveChartAsPackage")));
            boxes.AddRange(Answer(() =>
            {
                HiDataChartTests.Click(chart, "signTheChartToolStripMenuItem");
                // Signing needs a point on the chart: the mouse moves to T0 plus five minutes at
                // value 5, then clicks there.
                HiDataChartTests.Mouse(chart, "Move", MouseButtons.None, new XDate(T0.AddMinutes(5)), 5);
                HiDataChartTests.Mouse(chart, "Click", MouseButtons.Left, new XDate(T0.AddMinutes(5)), 5);
            }));
            Assert.Equal(3, boxes.Count);
            Assert.All(boxes, box => Assert.Contains("Ekc", box));
            // Each refusal shows one box, under the dialog of its own command, and every box
            // mentions Ekc.
            Assert.Equal(new[] { "DataExportUI", "SaveChartAsPackageDialog", "ChartSignature" }, boxes.Select(box => box.Split(':')[0]));
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }
}
