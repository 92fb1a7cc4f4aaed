using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using Telerik.WinControls.UI;
using Xunit;

/// <summary>
/// Charts from files: a saved chart opened as the main window opens it, and a chart of a channel
/// file whose checksum is wrong, which draws and is marked. A timer runs each step on the dialog
/// on top once it is ready and cancels any other dialog, so no test waits on a dialog.
/// </summary>
public class ChartFilesTests
{
    [Fact]
    public void OpeningASavedChartIsRefusedByTheLicenceCheck()
    {
        string folder = ParserTests.Setup();
        string path = Path.Combine(folder, "chart.pro");
        using (var stream = File.Create(path))
            new BinaryFormatter().Serialize(stream, new DataManagerPro.BusinessLogic.DTO.SerializableObjects());

        string caption = null;
        HiDataChart chart = DataManagerProfessional.UI.DataManagerProfessional.ChartOf(path);
        var check = chart.Kc;
        Assert.Null(HiDataChartTests.Show(chart, (form => true, form => { caption = form.Text; form.DialogResult = DialogResult.OK; })));
        Assert.Equal(LanguageStringManager.GetNlsString("error"), caption);
        Assert.Contains("Ekc", check.ErrStr);
    }

    [Fact]
    public void AChartOfAFileWithAWrongChecksumDrawsAndIsMarked()
    {
        string folder = ParserTests.Setup();
        string source = Directory.CreateDirectory(Path.Combine(folder, "source")).FullName;
        // ParserTests' PRIDERIX digital file of two blocks (10:00:00 to 10:00:20), its end time where the
        // header reader looks for it, then a byte of its last record changed after sealing.
        string file = (string)typeof(ParserTests).GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
            .Single(m => m.Name == "DigitalFile" && m.GetParameters().Length == 1).Invoke(null, new object[] { source });
        string name = file.Substring(file.LastIndexOf('\\') + 1);
        byte[] bytes = File.ReadAllBytes(Path.Combine(source, name));
        BitConverter.GetBytes(new DateTime(2021, 3, 25, 10, 0, 20).AddYears(-1600).Ticks).CopyTo(bytes, 800);
        BusinessLogicTests.Seal(bytes, 512);
        bytes[1424] ^= 0xFF;
        File.WriteAllBytes(Path.Combine(source, name), bytes);
        Assert.True(new FileImporter { SourceFile = file }.CopyFileToDestination(out string error, out bool valid), error);
        Assert.False(valid);

        HiDataChart chart = HiDataChartTests.Show(new HiDataChart { IsCreateChart = true },
            (form => form is CreateChart, create => HiDataChartTests.Click(create, "add")),
            (form => form is SourceData, data =>
            {
                data.Controls.Find("tvChannelTree", true).OfType<RadTreeView>().Single().Nodes[0].Checked = true;
                data.AcceptButton.PerformClick();
            }),
            (form => form is CreateChart create && create.DataTableTraceList.Rows.Count == 1, create => create.AcceptButton.PerformClick()));
        try
        {
            Assert.NotNull(chart);
            Assert.NotEqual(0, chart.lightGraph1.MasterPane.PaneList[0].CurveList[0].Points.Count);
            Assert.False(chart.hiDataChartFlags.isCheckSumValid);
        }
        finally
        {
            chart?.MdiParent.Dispose();
        }
    }
}
