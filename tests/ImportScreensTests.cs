/*
 * Drives the import and removal screens against a fresh database folder that Setup makes for each
 * test. Private handlers and methods are reached by reflection through Field, Call and Click, not
 * through real clicks. Channel files from ChannelFile come in from a local folder, from a Python
 * FTP server process on a local port, or through FileImporter directly. Recordings then reads back
 * the archive paths the database lists. Removal tests check both that list and the archived files
 * on disk, and any message box is answered through ChartOutputTests.Answer, so no test waits on
 * one.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using FileTransferProtocol;
using LogManager;
using Telerik.WinControls.UI;
using Xunit;

/// <summary>
/// The screens the main window opens to bring files in and take recordings out: FileImportEx (local
/// folders and recorders over FTP), DragOperation (dropped files) and RemoveData. They are driven as
/// a user's clicks drive them, through their handlers, on paths that open no modal dialog.
/// </summary>
public class ImportScreensTests
{
    /// <summary>
    /// March and June fall on either side of the first of May that the removal test uses as its
    /// cut-off, so exactly one of the two recordings is older.
    /// </summary>
    static readonly DateTime March = new DateTime(2021, 3, 25, 10, 0, 0), June = new DateTime(2021, 6, 1, 10, 0, 0);

    /// <summary>A fresh database folder, and the layouts, limits and texts the import reads; the desktop is a folder of its own.</summary>
    static string Setup()
    {
        string folder = DataAccessTests.NewDatabaseFolder();
        // The FTP client and the application log take their texts from the same resource manager
        // as the screens.
        FtpClient.resourceManager = ApplicationLog.resourceManager = LanguageStringManager.resourceManager;
        // The import looks files up in these binary layouts; without them it cannot tell what a
        // file is.
        GlobalData.binaryFileStructureDataTable = StructureDatabase.GetFileStructureDetailsFromDb();
        GlobalData.globalSettings.MaximumRecordsRead = 24000;
        GlobalData.xmlAppSetting = new XmlDocument();
        GlobalData.xmlAppSetting.Load(Path.Combine(ResourceTests.RepositoryRoot, "bin", "applicationconfiguration.xml"));
        // Under Mono the desktop folder comes from XDG_DESKTOP_DIR, so pointing it inside the test
        // folder keeps whatever the screens list from the desktop to files this test writes.
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Directory.CreateDirectory(Path.Combine(folder, "Desktop")).FullName);
        // Where the screen puts the files it downloads.
        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro"));
        // The archive tree of imported files is built under this same folder, which the tests
        // check with File.Exists.
        return folder;
    }

    /// <summary>A recorder's CSV channel file of two channels, FLOW and LEVEL, of instrument tag, two rows a minute apart.</summary>
    static string ChannelFile(string folder, string tag, DateTime start)
    {
        // Date then time, matching date format 0 in the header; March's first row reads
        // 25/03/21,10:00:00,12.5,3.25.
        Func<DateTime, string, string> row = (time, values) => time.ToString("dd/MM/yy") + "," + time.ToString("HH:mm:ss") + "," + values;
        // Sixteen header lines come before the data; the instrument field carries the tag, which
        // with S/N and process group names the archive folder, e.g. TAG-1(SN123)\PG1\Ch All.
        File.WriteAllLines(Path.Combine(folder, tag + ".D01"), new[] { "Instrument," + tag + ",S/N,SN123,Date Format,0", "", "Process Group,1,PG1", "",
            "CH1.1,FLOW,,,1,Low,0.0,High,100.0,m3/h", "CH1.2,LEVEL,,,2,Low,0.0,High,10.0,m", "", "", "", "", "", "",
            "Short Tag,,FL,LV", "Date,Time,CH1.1,CH1.2", "", "Units,,m3/h,m", row(start, "12.5,3.25"), row(start.AddMinutes(1), "13.0,3.50") });
        // Returns the full path, as FileImporter.SourceFile takes it.
        return Path.Combine(folder, tag + ".D01");
    }

    /// <summary>
    /// DateTime.MaxValue as the cut-off lists every file. The first column is the archive path, and
    /// a CSV file has one row per channel, so Distinct folds FLOW and LEVEL into one entry; sorting
    /// makes the comparison independent of database order.
    /// </summary>
    static string[] Recordings() =>
        DataManagerProDatabase.GetFileList(DateTime.MaxValue).Rows.Cast<DataRow>().Select(r => (string)r[0]).Distinct().OrderBy(f => f).ToArray();

    /// <summary>
    /// Only non-public instance fields are found; a wrong name gives a null FieldInfo, and GetValue
    /// then throws.
    /// </summary>
    static T Field<T>(object screen, string name) =>
        (T)screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);

    /// <summary>
    /// Looks the method up by name alone, so an overloaded name would throw
    /// AmbiguousMatchException.
    /// </summary>
    static void Call(object screen, string method, params object[] arguments) =>
        screen.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, arguments);

    /// <summary>
    /// Event handlers take (sender, EventArgs); the sender is passed as null.
    /// </summary>
    static void Click(object screen, string handler) => Call(screen, handler, null, EventArgs.Empty);

    [Fact]
    public void TwoChannelFilesOfALocalFolderAreImportedIntoTheDatabaseAndTheArchive()
    {
        string folder = Setup();
        string logs = Directory.CreateDirectory(Path.Combine(folder, "Desktop", "Logs")).FullName;
        ChannelFile(logs, "TAG-1", March);
        ChannelFile(logs, "TAG-2", June);
        using (var screen = new FileImportEx())
        {
            // The files of the chosen folder, named as the system names them, go to the list, whose Import imports them.
            var list = new FileImportEx.ImportFileList(Directory.GetFiles(logs).ToList()) { ParentForm1 = screen, FileCount = 2 };
            list.Show();
            // The Import handler sets the list's DialogResult and its counts, which the asserts
            // read.
            Click(list, "buttonImport_Click");

            Assert.Equal(DialogResult.OK, list.DialogResult);
            // Two valid files, none invalid and no failed imports.
            Assert.Equal(new[] { 2, 0, 0 }, new[] { list.ValidFileCount, list.InvalidFileCount, list.FailedImportsArrayList.Count });
            // Closing the list before the screen's using block ends disposes the list first.
            list.Close();
        }
        // Both files land in the archive under their instrument tag and serial number, in the Ch
        // All folder of their process group.
        Assert.Equal(new[] { "TAG-1(SN123)\\PG1\\Ch All\\TAG-1.D01", "TAG-2(SN123)\\PG1\\Ch All\\TAG-2.D01" }, Recordings());
        Assert.True(File.Exists(Path.Combine(folder, "TAG-1(SN123)", "PG1", "Ch All", "TAG-1.D01")));
        Assert.True(File.Exists(Path.Combine(folder, "TAG-2(SN123)", "PG1", "Ch All", "TAG-2.D01")));
    }

    /// <summary>Runs the recorder stand-in over a folder holding Flash_Disk with two channel files.</summary>
    static Process Recorder(string root, out int port)
    {
        // The Flash_Disk folder is the one ListRecorderFolder selects later.
        string disk = Directory.CreateDirectory(Path.Combine(root, "Flash_Disk")).FullName;
        ChannelFile(disk, "TAG-3", March);
        ChannelFile(disk, "TAG-4", June);
        string script = Path.Combine(ResourceTests.RepositoryRoot, "stubs", "RecorderFtp", "recorder_ftp.py");
        // The user name and password passed here are the ones ListRecorderFolder types at login;
        // standard output is redirected so the port can be read.
        var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{script}\" \"{root}\" 0 rec secret")
            { UseShellExecute = false, RedirectStandardOutput = true });
        // Blocks until the server writes its first line, whose second space-separated word is the
        // port; if the script exits without output, ReadLine returns null and Split throws.
        port = int.Parse(server.StandardOutput.ReadLine().Split(' ')[1]);
        return server;
    }

    /// <summary>
    /// As the user does: FTP file system, the recorder added (as Add instrument saves it), a click on it, the
    /// login and Connect, then a click on its Flash_Disk folder, which lists the folder.
    /// </summary>
    static FileImportEx ListRecorderFolder(int port)
    {
        // An address with a port, saved as one instrument; the delete test shows such a row splits
        // into address and port columns.
        CommonDatabase.SaveInstruments("127.0.0.1:" + port);
        var screen = new FileImportEx();
        screen.Show();
        Click(screen, "toolStripButton2_Click");
        var tree = Field<TreeView>(screen, "tvFolders");
        // After the handler the first root node holds the saved recorders, and only one is saved
        // here.
        TreeNode recorder = tree.Nodes[0].Nodes[0];
        Call(screen, "tvFolders_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(recorder, MouseButtons.Left, 1, 0, 0));
        Field<TextBox>(screen, "userNameTextBox").Text = "rec";
        Field<TextBox>(screen, "passwordTextBox").Text = "secret";
        // Connect has to follow the user name and password; it fills the recorder node with its
        // folders, among them Flash_Disk, which the next line finds with Single.
        Click(screen, "connectButton_Click");
        // Setting SelectedNode raises AfterSelect, which lists the folder's files into
        // listViewFileList.
        tree.SelectedNode = recorder.Nodes.Cast<TreeNode>().Single(n => n.Text == "Flash_Disk");
        return screen;
    }

    [Fact]
    public void TheFilesOfARecorderAreListedAndImportedOverFtp()
    {
        string folder = Setup();
        using (Process server = Recorder(Path.Combine(folder, "recorder"), out int port))
        using (FileImportEx screen = ListRecorderFolder(port))
        {
            try
            {
                Assert.Equal(new[] { "TAG-3.D01", "TAG-4.D01" },
                    Field<ListView>(screen, "listViewFileList").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
                // Their dates, of files written just now, have this year.
                Assert.All(Field<ListView>(screen, "listViewFileList").Items.Cast<ListViewItem>(), i => Assert.Contains(DateTime.Now.Year.ToString(), i.SubItems[3].Text));
                // What Import does once the network is there (its catch would show a message box); it ends in the import summary.
                string summary = null;
                // ImportFiles is called directly, and the import summary box is read and closed.
                ChartOutputTests.Answer(() => Call(screen, "ImportFiles"), box => { summary = ((MessageBoxDialog)box).Message; box.Close(); });
                Assert.Equal("File import completed. Valid files: 2, invalid files: 0.", summary);
            }
            finally
            {
                // In finally, so the server does not outlive a failed assert.
                server.Kill();
            }
        }
        Assert.Equal(new[] { "TAG-3(SN123)\\PG1\\Ch All\\TAG-3.D01", "TAG-4(SN123)\\PG1\\Ch All\\TAG-4.D01" }, Recordings());
        Assert.True(File.Exists(Path.Combine(folder, "TAG-4(SN123)", "PG1", "Ch All", "TAG-4.D01")));
    }

    [Fact]
    public void DeleteInstrumentRemovesOnlyTheChosenRecorderOfItsAddress()
    {
        Setup();
        // Two recorders on one address, one without a port and one on 2121, so a delete must
        // choose by port too.
        CommonDatabase.SaveInstruments("127.0.0.1");
        CommonDatabase.SaveInstruments("127.0.0.1:2121");
        using (var screen = new FileImportEx())
        {
            screen.Show();
            Click(screen, "toolStripButton2_Click");
            var tree = Field<TreeView>(screen, "tvFolders");
            // The recorder on the default port, chosen as its context menu does.
            tree.SelectedNode = screen.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "127.0.0.1");
            // Answer also answers the confirmation the delete asks.
            ChartOutputTests.Answer(() => Click(screen, "deleteInstrumentToolStripMenuItem_Click"));
        }
        // The one row left is the recorder on 2121; its first two columns are address and port.
        Assert.Equal("127.0.0.1 2121", string.Join(" ", Assert.Single(CommonDatabase.PopulateInstruments().Rows.Cast<DataRow>()).ItemArray.Take(2)));
    }

    [Fact]
    public void ARecorderThatNoLongerAnswersIsReportedAsFailedDownloadsNotThrown()
    {
        string folder = Setup();
        using (Process server = Recorder(Path.Combine(folder, "recorder"), out int port))
        using (FileImportEx screen = ListRecorderFolder(port))
        {
            server.Kill();
            // Waiting for exit makes sure the server is gone before the import, so each download
            // fails.
            server.WaitForExit();
            ChartOutputTests.Answer(() => Call(screen, "ImportFiles"), summary => summary.Close());

            // Failed downloads are kept as remote paths built from the folder and file name, with
            // a doubled slash between them.
            Assert.Equal(new[] { "/Flash_Disk//TAG-3.D01", "/Flash_Disk//TAG-4.D01" }, Field<ArrayList>(screen, "_failedDownloadList").Cast<string>().OrderBy(f => f));
        }
        // Nothing reaches the database when every download fails.
        Assert.Empty(Recordings());
    }

    [Fact]
    public void DroppedLogFilesOpenInQuickViewEachInItsOwnTable()
    {
        string folder = Setup();
        // An alarm log: its first line, seven header lines, then two records.
        File.WriteAllText(Path.Combine(folder, "alarm.E01"), "Alarm Log,TAG-1,SN123,1,2,3,4,4\r\n" + string.Concat(Enumerable.Range(1, 7).Select(i => "Header\r\n")) +
            "25/03/2021,10:11:12,High process,EV1,SRC1,50.0,degC,On,Off\r\n26/03/2021,08:00:00,Low process,EV2,SRC2,10.0,bar,Off,On\r\n");
        // An audit log: its first line, five header lines, then one record.
        File.WriteAllText(Path.Combine(folder, "audit.A01"), "Audit Log,TAG-1,SN123,1,2,4\r\n" + string.Concat(Enumerable.Range(1, 5).Select(i => "Header\r\n")) +
            "25/03/2021,10:11:12,Login,Operator logged in,OP1\r\n");
        using (var mainWindow = new Form { IsMdiContainer = true })
        {
            // Quick views open as MDI children of GlobalData.mdiForm, which the assert reads back.
            GlobalData.mdiForm = mainWindow;
            mainWindow.Show();
            var drop = new DragOperation { FileList = new[] { "alarm.E01", "audit.A01" }.Select(f => Path.Combine(folder, f)).ToList() };
            drop.Show();
            Click(drop, "buttonQuickViewFiles_Click");

            // Each log opens its own view, whose grid table holds that log's records: two alarms
            // and one audit.
            Assert.Equal(new[] { "alarm.E01 2", "audit.A01 1" }, mainWindow.MdiChildren.Cast<QuickViewLogFiles>()
                .Select(v => Path.GetFileName(v.FileName) + " " + ((DataTable)((DataGridView)v.Controls["dataGridViewLog"]).DataSource).Rows.Count).OrderBy(v => v));
        }
    }

    [Fact]
    public void RemoveDataOlderThanADateRemovesOnlyTheOlderRecordingsAndNothingSelectedRemovesNothing()
    {
        string folder = Setup();
        string source = Directory.CreateDirectory(Path.Combine(folder, "source")).FullName;
        foreach (string file in new[] { ChannelFile(source, "TAG-1", March), ChannelFile(source, "TAG-2", June) })
            Assert.True(new FileImporter { SourceFile = file }.CopyFileToDestination(out string error, out _), error);
        string older = Path.Combine(folder, "TAG-1(SN123)", "PG1", "Ch All", "TAG-1.D01");

        using (var screen = new RemoveData())
        {
            // Delete with the selected items and nothing selected.
            screen.Show();
            // With nothing selected this deletes nothing, neither row nor file.
            Call(screen, "DeleteSelectedItems");
            Assert.Equal(2, Recordings().Length);
            Assert.True(File.Exists(older));

            // Delete, older than the first of May.
            Field<RadioButton>(screen, "radioButtonOlderThan").Checked = true;
            Field<DateTimePicker>(screen, "dateTimePicker1").Value = new DateTime(2021, 5, 1);
            // The picker's value is passed as the cut-off; only TAG-1, from March, is older than 1
            // May 2021.
            Call(screen, "DeleteOlderThan", Field<DateTimePicker>(screen, "dateTimePicker1").Value);
        }
        // The database row goes at once, while the file is deleted on another thread.
        Assert.Equal(new[] { "TAG-2(SN123)\\PG1\\Ch All\\TAG-2.D01" }, Recordings());
        // The files go on a thread of their own, which the screen does not wait out.
        for (int i = 0; i < 50 && File.Exists(older); i++)
            System.Threading.Thread.Sleep(100);
        // The wait above allows up to 5 s (50 × 100 ms) before this check.
        Assert.False(File.Exists(older));
        Assert.True(File.Exists(Path.Combine(folder, "TAG-2(SN123)", "PG1", "Ch All", "TAG-2.D01")));
    }

    [Fact]
    public void ATickedChannelOfACsvFileAndATickedAlarmLogAreRemovedWithTheirRowsAfterTheQuestion()
    {
        string folder = Setup();
        string source = Directory.CreateDirectory(Path.Combine(folder, "source")).FullName;
        string alarm = Path.Combine(source, "TAG-1.E01");
        // An alarm log of TAG-1: its first line, seven more lines, then one record.
        File.WriteAllLines(alarm, new[] { "Instrument,TAG-1,S/N,SN123,Group,PG1,Date Format,0", "", "Process Group,1,PG1", "", "", "", "", "",
            ParserTests.Row(March, "Alarm", "HI-1", "FL", "90.0", "m3/h", "ON", "Unack") });
        foreach (string file in new[] { ChannelFile(source, "TAG-1", March), alarm, ChannelFile(source, "TAG-2", June) })
            Assert.True(new FileImporter { SourceFile = file }.CopyFileToDestination(out string error, out _), error);
        // TAG-1 has two recordings, its channel file and its alarm log.
        string[] removed = Recordings().Where(f => f.StartsWith("TAG-1")).ToArray();
        Assert.Equal(2, removed.Length);

        using (var screen = new RemoveData())
        {
            screen.Show();
            // Root, then the instrument node, then its first child, the process group.
            RadTreeNode group = Field<RadTreeView>(screen, "radTreeView1").Nodes[0].Nodes.Cast<RadTreeNode>().Single(n => n.Text == "TAG-1 (SN123)").Nodes[0];
            // The alarm log is matched by its text and the FLOW channel by its tag.
            foreach (RadTreeNode node in group.Nodes.Cast<RadTreeNode>().Where(n => n.Text == "Alarm Log" || (string)n.Tag == "FLOW"))
                node.Checked = true;
            // Both questions (remove the data; a CSV file goes whole) are answered yes.
            Assert.Equal(2, ChartOutputTests.Answer(() => Click(screen, "buttonDelete_Click")).Count);
        }
        Assert.Equal(new[] { "TAG-2(SN123)\\PG1\\Ch All\\TAG-2.D01" }, Recordings());
        // Database paths use backslashes, so they are converted to the platform separator before
        // checking the disk.
        Assert.Empty(removed.Where(f => File.Exists(Path.Combine(folder, f.Replace('\\', Path.DirectorySeparatorChar)))));
    }
}
