using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional;
using DataManagerProfessional.UI;
using FileTransferProtocol;
using LogManager;
using Xunit;

/// <summary>
/// The download schedule, time-sync and settings screens of DataManagerPro (004), driven through
/// their own handlers as a user's clicks would be, on a made database folder. A process named
/// GarreriaPro stands for the running service, so the screens do not offer to start it.
/// </summary>
public class ScheduleScreensTests : IDisposable
{
    readonly Process garreriaPro;

    public ScheduleScreensTests()
    {
        DataAccessTests.NewDatabaseFolder();
        GlobalData.assignedAdmin = null;
        string service = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "GarreriaPro");
        Directory.CreateDirectory(Path.GetDirectoryName(service));
        File.Copy("/bin/sleep", service);
        garreriaPro = Process.Start(new ProcessStartInfo(service, "600") { UseShellExecute = false });
    }

    public void Dispose()
    {
        garreriaPro.Kill();
        garreriaPro.WaitForExit();
    }

    static T Get<T>(object form, string field) =>
        (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

    static object Call(object form, string method, params object[] args) =>
        form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

    static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

    /// <summary>Runs a click whose path ends in a message box, and closes the box.</summary>
    static void ClosingBoxes(Action click)
    {
        using (var timer = new Timer { Interval = 200 })
        {
            timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList().ForEach(box => box.Close());
            timer.Start();
            click();
        }
    }

    static string[][] Grid(ShowAllSchedules list)
    {
        Click(list, "ShowAllSchedules_Load");
        return Get<DataGridView>(list, "dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => new[] { r.Cells[0].Value, r.Cells[3].Value, r.Cells[4].Value }.Select(v => v.ToString()).ToArray()).ToArray();
    }

    [Fact]
    public void AScheduleIsAddedListedModifiedAndDeleted()
    {
        // A new schedule "Plant 1" from the recorder at the address, on the days, at 08:00.
        AddSchedule NewSchedule(string ip, params string[] days)
        {
            var add = new AddSchedule();
            Click(add, "AddSchedule_Load");
            Get<TextBox>(add, "scheduleNameTextBox").Text = "Plant 1";
            Get<TextBox>(add, "ipAddressTextBox").Text = ip;
            Get<TextBox>(add, "userNameTextBox").Text = "admin";
            Get<TextBox>(add, "passwordTextBox").Text = "secret";
            foreach (string day in days)
                Get<CheckBox>(add, day + "CheckBox").Checked = true;
            Get<ComboBox>(add, "firstTransferHrsComboBox").SelectedIndex = 8;
            return add;
        }

        using (var add = NewSchedule("10.0.0.7", "monday", "wednesday"))
            Click(add, "btnSave_Click");
        Assert.Equal(new[] { new[] { "Plant 1", "At: 08:00", "Mon, Wed" } }, Grid(new ShowAllSchedules()));

        // A second schedule of the same name is refused (with a box).
        using (var again = NewSchedule("10.0.0.8", "friday"))
            ClosingBoxes(() => Click(again, "btnSave_Click"));
        Assert.Single(Grid(new ShowAllSchedules()));

        // Modify, as ShowAllSchedules opens it for the selected schedule.
        int id = Convert.ToInt32(CommonDatabase.GetGarreriaSchedules().Rows[0]["ScheduleID"]);
        using (var modify = new AddSchedule { Mode = Mode.Edit, ScheduleId = id })
        {
            Click(modify, "AddSchedule_Load");
            Assert.Equal("Plant 1", Get<TextBox>(modify, "scheduleNameTextBox").Text);
            Assert.Equal("admin", Get<TextBox>(modify, "userNameTextBox").Text);
            Get<CheckBox>(modify, "mondayCheckBox").Checked = false;
            Get<CheckBox>(modify, "fridayCheckBox").Checked = true;
            Get<ComboBox>(modify, "firstTransferHrsComboBox").SelectedIndex = 9;
            Click(modify, "btnSave_Click");
        }
        Assert.Equal(new[] { new[] { "Plant 1", "At: 09:00", "Wed, Fri" } }, Grid(new ShowAllSchedules()));

        // Delete from the schedule dialog's grid menu, on the row pressed.
        using (var delete = new AddSchedule())
        {
            Click(delete, "AddSchedule_Load");
            Call(delete, "dataGridView1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 30, 0));
            Call(delete, "contextMenuStrip1_ItemClicked", null, new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(delete, "deleteToolStripMenuItem")));
        }
        Assert.Empty(Grid(new ShowAllSchedules()));
        Assert.Equal(0, CommonDatabase.GetScheduleTimeandDays(id).Rows.Count);
    }

    [Fact]
    public void RunNowIsRefusedByTheLicenceCheck()
    {
        // The check the Run button's handler makes first, before it runs anything.
        using (var list = new ShowAllSchedules())
        {
            var check = Get<Ekc.InstantKeyCheck>(list, "_kc");
            Assert.False(check.InstantProtection(list.Handle));
            Assert.Contains("Ekc", check.ErrStr);
        }
    }

    [Fact]
    public void ATimeSyncEntryIsAddedSynchronisedAndDeleted()
    {
        string calls = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("TIMESYNCLIB_CALLS", calls);
        using (var timeSync = new TimeSynchronization())
        {
            Click(timeSync, "TimeSynchronization_Load");
            Get<TextBox>(timeSync, "unitIPTextBox").Text = "10.0.0.9";
            Get<TextBox>(timeSync, "ftpUserNameTextBox").Text = "admin";
            Get<TextBox>(timeSync, "passwordTextBox").Text = "secret";
            Get<TextBox>(timeSync, "portTextBox").Text = "8080";
            Get<CheckBox>(timeSync, "tuesdayCheckBox").Checked = true;
            Get<ComboBox>(timeSync, "hourComboBox").SelectedIndex = 6;
            Click(timeSync, "Addbutton_Click");
            var grid = Get<DataGridView>(timeSync, "dataGridView1");
            Assert.Equal(new object[] { "10.0.0.9", 8080, "Weekly", "Tue", "06:00" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Take(5).Select(c => c.Value));

            // The manual sync's work for this entry (Synchronize now ends in a message box).
            DataGridViewRow row = grid.Rows[0];
            var details = new DataManagerPro.BusinessLogic.DTO.ConnectDetails
            {
                ip = row.Cells[0].Value.ToString(), port = Convert.ToInt16(row.Cells[1].Value),
                userName = DecryptEncryptManager.Decrypt(row.Cells[5].Value.ToString()), password = DecryptEncryptManager.Decrypt(row.Cells[6].Value.ToString())
            };
            Call(timeSync, "DoTimeSync", details);
            Assert.Equal("DoSync 10.0.0.9 8080 admin secret", File.ReadAllText(calls).Trim());

            Click(timeSync, "deleteButton_Click");
            Assert.Equal(0, grid.Rows.Count);
        }
        Assert.Equal(0, CommonDatabase.GetTimeSyncDetails().Rows.Count);
    }

    [Fact]
    public void AWrongAdministratorPasswordIsRefused()
    {
        string accounts = LoginVerification.LoginValidation.AccountsFile, kept = accounts + ".kept";
        Directory.CreateDirectory(Path.GetDirectoryName(accounts));
        if (File.Exists(accounts))
            File.Move(accounts, kept);
        File.WriteAllText(accounts, "admin secret\n");
        GlobalData.assignedAdmin = "CORP\\admin";
        try
        {
            using (var logOn = new LogOnVerify())
            {
                Get<TextBox>(logOn, "textBoxPassword").Text = "wrong";
                Click(logOn, "buttonOK_Click");
                Assert.Equal(DialogResult.None, logOn.DialogResult);
                Get<TextBox>(logOn, "textBoxPassword").Text = "secret";
                Click(logOn, "buttonOK_Click");
                Assert.Equal(DialogResult.OK, logOn.DialogResult);
            }
            using (var change = new ChangeAdministrator())
            {
                Click(change, "ChangeAdministrator_Load");
                Get<TextBox>(change, "textBoxPassword").Text = "wrong";
                Get<TextBox>(change, "textBoxNewAdmin").Text = Get<TextBox>(change, "textBoxConfirmNewAdmin").Text = "admin";
                ClosingBoxes(() => Click(change, "okButton_Click"));
                Assert.Equal("CORP\\admin", GlobalData.assignedAdmin);
                Assert.Equal(DialogResult.None, change.DialogResult);
            }
        }
        finally
        {
            File.Delete(accounts);
            if (File.Exists(kept))
                File.Move(kept, accounts);
        }
    }

    /// <summary>Saves the settings dialog in a domain of its own with the program's configuration.</summary>
    public class SettingsProbe : MarshalByRefObject
    {
        public void SaveDatabaseLocation(string folder)
        {
            LanguageStringManager.resourceManager = FtpClient.resourceManager = ApplicationLog.resourceManager =
                new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
            using (var settings = new ApplicationSettings())
            {
                Click(settings, "ApplicationSettings_Load");
                Get<TextBox>(settings, "textBoxDatabaseLocation").Text = folder;
                Click(settings, "btnOK_Click");
            }
        }
    }

    [Fact]
    public void ApplicationSettingsSaveTheDatabaseLocationAndTheNextStartReadsIt()
    {
        string first = DataAccessTests.NewDatabaseFolder(), second = DataAccessTests.NewDatabaseFolder();
        string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "settings.mdb");
        string kept = settings + ".kept";
        Directory.CreateDirectory(Path.GetDirectoryName(settings));
        if (File.Exists(settings))
            File.Move(settings, kept);
        File.Copy(Path.Combine(first, "settings.mdb"), settings);
        // Read from Application.StartupPath, in a test the test host's folder.
        string[] placed = new[] { "LanguageCultures.xml", "applicationconfiguration.xml" }.Select(f => Path.Combine(Application.StartupPath, f)).Where(f => !File.Exists(f)).ToArray();
        foreach (string file in placed)
            File.Copy(Path.Combine(ResourceTests.RepositoryRoot, "bin", Path.GetFileName(file)), file);
        string tests = Path.GetDirectoryName(new Uri(typeof(ScheduleScreensTests).Assembly.CodeBase).LocalPath);
        var setup = new AppDomainSetup { ApplicationBase = tests, ConfigurationFile = Path.Combine(tests, "DataManagerPro.exe.config") };
        AppDomain program = AppDomain.CreateDomain("DataManagerPro", null, setup), next = AppDomain.CreateDomain("DataManagerPro next start", null, setup);
        try
        {
            DatabaseManager.SaveDBLocation(first, first, "", "", "", "");
            ((SettingsProbe)program.CreateInstanceAndUnwrap(typeof(SettingsProbe).Assembly.FullName, typeof(SettingsProbe).FullName)).SaveDatabaseLocation(second);
            var mainWindow = (DataManagerProTests.MainWindowProbe)next.CreateInstanceAndUnwrap(typeof(DataManagerProTests.MainWindowProbe).Assembly.FullName, typeof(DataManagerProTests.MainWindowProbe).FullName);
            Assert.Equal(second, mainWindow.Open()[3]);
        }
        finally
        {
            AppDomain.Unload(program);
            AppDomain.Unload(next);
            foreach (string file in placed)
                File.Delete(file);
            File.Delete(settings);
            if (File.Exists(kept))
                File.Move(kept, settings);
        }
    }
}
