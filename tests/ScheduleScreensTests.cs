/*
 * Drives the schedule, time-sync, administrator and settings dialogs by invoking their private
 * handlers through reflection on new forms, then reads the results back from their private
 * controls and from CommonDatabase. The constructor gives each test a fresh database folder and
 * starts a copied sleep process named GarreriaPro, which Dispose ends. Clicks that block on
 * message boxes go through ClosingBoxes, which closes each modal form from a timer. The settings
 * test runs ApplicationSettings in two separate AppDomains through SettingsProbe, so that one
 * start saves and a later start reads. Files replaced in shared folders are moved aside and
 * restored in finally blocks.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>
    /// Lives as long as one test instance; Dispose kills it and waits for it to exit.
    /// </summary>
    readonly Process garreriaPro;

    public ScheduleScreensTests()
    {
        // xUnit builds a new instance for each Fact, so every test starts on a database folder of
        // its own.
        DataAccessTests.NewDatabaseFolder();
        // Clears any administrator name that the password test set, so it does not carry over into
        // another test.
        GlobalData.assignedAdmin = null;
        // A random folder keeps copies from different instances apart, while the file name still
        // gives the process its name.
        string service = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "GarreriaPro");
        Directory.CreateDirectory(Path.GetDirectoryName(service));
        File.Copy("/bin/sleep", service);
        // The argument keeps sleep running for 600 seconds, which is longer than any test.
        // UseShellExecute false starts the file directly.
        garreriaPro = Process.Start(new ProcessStartInfo(service, "600") { UseShellExecute = false });
    }

    public void Dispose()
    {
        // WaitForExit makes sure the process has ended before the next instance starts another
        // one.
        garreriaPro.Kill();
        garreriaPro.WaitForExit();
    }

    /// <summary>
    /// Reads a private instance field. A wrong field name leaves GetField returning null, and the
    /// call then throws NullReferenceException.
    /// </summary>
    static T Get<T>(object form, string field) =>
        (T)form.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

    /// <summary>
    /// Invokes a private instance method. An exception thrown by the handler arrives wrapped in a
    /// TargetInvocationException.
    /// </summary>
    static object Call(object form, string method, params object[] args) =>
        form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

    /// <summary>
    /// Gives a null sender and EventArgs.Empty, the arguments a Load or Click handler takes.
    /// </summary>
    static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

    /// <summary>Runs a click whose path ends in message boxes, closes each box and returns their texts.</summary>
    static List<string> ClosingBoxes(Action click)
    {
        // Collects one entry per box, in the order the boxes were closed.
        var texts = new List<string>();
        // HashSet.Add returns false for a form it already holds, so each box is read and closed
        // only once, even across ticks.
        var closed = new HashSet<Form>();
        // A Windows Forms timer ticks on the UI thread, and the box's modal loop keeps pumping
        // messages while click() is blocked inside it.
        using (var timer = new Timer { Interval = 200 })
        {
            // Every open modal form counts as a box. The list is copied with ToList before any
            // form is closed, because closing changes OpenForms.
            timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().Where(form => form.Modal && closed.Add(form)).ToList().ForEach(box =>
            {
                // For a form without msgbox_text, the ?. yields null and null is added to the
                // list.
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box));
                box.Close();
            });
            // The timer must be started first, because click() does not return until the last box
            // is closed.
            timer.Start();
            click();
        }
        return texts;
    }

    /// <summary>A new schedule from the recorder at the address, on the days, at 08:00.</summary>
    static AddSchedule NewSchedule(string name, string ip, params string[] days)
    {
        // Load runs first, as it would when the screen opens, and only then are the fields set.
        var add = new AddSchedule();
        Click(add, "AddSchedule_Load");
        return Fill(add, name, ip, days);
    }

    /// <summary>The schedule dialog filled in for a schedule from the recorder at the address, on the days, at 08:00.</summary>
    static AddSchedule Fill(AddSchedule add, string name, string ip, params string[] days)
    {
        Get<TextBox>(add, "scheduleNameTextBox").Text = name;
        Get<TextBox>(add, "ipAddressTextBox").Text = ip;
        Get<TextBox>(add, "userNameTextBox").Text = "admin";
        Get<TextBox>(add, "passwordTextBox").Text = "secret";
        foreach (string day in days)
            Get<CheckBox>(add, day + "CheckBox").Checked = true;
        // The index is the hour, so index 8 is listed as "At: 08:00" and index 9 as "At: 09:00".
        Get<ComboBox>(add, "firstTransferHrsComboBox").SelectedIndex = 8;
        return add;
    }

    /// <summary>
    /// Reloads the list and returns each row's cells 0, 3 and 4 as text, for example {"Plant 1",
    /// "At: 08:00", "Mon, Wed"}. A null cell would throw in ToString.
    /// </summary>
    static string[][] Grid(ShowAllSchedules list)
    {
        Click(list, "ShowAllSchedules_Load");
        return Get<DataGridView>(list, "dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => new[] { r.Cells[0].Value, r.Cells[3].Value, r.Cells[4].Value }.Select(v => v.ToString()).ToArray()).ToArray();
    }

    [Fact]
    public void AScheduleIsAddedListedModifiedAndDeleted()
    {
        // The dialog is in its default mode, so saving adds a new schedule.
        using (var add = NewSchedule("Plant 1", "10.0.0.7", "monday", "wednesday"))
            Click(add, "btnSave_Click");
        Assert.Equal(new[] { new[] { "Plant 1", "At: 08:00", "Mon, Wed" } }, Grid(new ShowAllSchedules()));

        // A second schedule of the same name is refused (with a box).
        using (var again = NewSchedule("Plant 1", "10.0.0.8", "friday"))
            ClosingBoxes(() => Click(again, "btnSave_Click"));
        // Still only one row, so the duplicate name was not stored.
        Assert.Single(Grid(new ShowAllSchedules()));

        // Modify, as ShowAllSchedules opens it for the selected schedule; one refused for its address, then
        // closed, leaves the schedule's days.
        int id = Convert.ToInt32(CommonDatabase.GetGarreriaSchedules().Rows[0]["ScheduleID"]);
        // With Mode.Edit and ScheduleId set, Load fills the dialog from that stored schedule.
        using (var refused = new AddSchedule { Mode = Mode.Edit, ScheduleId = id })
        {
            Click(refused, "AddSchedule_Load");
            // The address has three parts, and Assert.Single below shows that the save raised
            // exactly one box.
            Get<TextBox>(refused, "ipAddressTextBox").Text = "10.0.0";
            Assert.Single(ClosingBoxes(() => Click(refused, "btnSave_Click")));
        }
        // The refused edit left the schedule's hour and days as they were.
        Assert.Equal(new[] { new[] { "Plant 1", "At: 08:00", "Mon, Wed" } }, Grid(new ShowAllSchedules()));
        using (var modify = new AddSchedule { Mode = Mode.Edit, ScheduleId = id })
        {
            Click(modify, "AddSchedule_Load");
            Assert.Equal("Plant 1", Get<TextBox>(modify, "scheduleNameTextBox").Text);
            Assert.Equal("admin", Get<TextBox>(modify, "userNameTextBox").Text);
            // Monday off and Friday on turn "Mon, Wed" into "Wed, Fri", and index 9 gives "At:
            // 09:00".
            Get<CheckBox>(modify, "mondayCheckBox").Checked = false;
            Get<CheckBox>(modify, "fridayCheckBox").Checked = true;
            Get<ComboBox>(modify, "firstTransferHrsComboBox").SelectedIndex = 9;
            Get<TextBox>(modify, "portTextBox").Text = "2121";
            Click(modify, "btnSave_Click");
            Assert.Equal(new[] { new[] { "Plant 1", "At: 09:00", "Wed, Fri" } }, Grid(new ShowAllSchedules()));
            // The port, which does not appear in the grid, is checked in the stored row.
            Assert.Equal(2121, Convert.ToInt32(CommonDatabase.GetGarreriaSchedules().Rows[0]["PortNumber"]));

            // The dialog, cleared by the save, adds the next schedule.
            Click(Fill(modify, "Plant 2", "10.0.0.8", "friday"), "btnSave_Click");
        }
        // Plant 1 is unchanged, so the second save added a new schedule instead of overwriting the
        // edited one.
        Assert.Equal(new[] { new[] { "Plant 1", "At: 09:00", "Wed, Fri" }, new[] { "Plant 2", "At: 08:00", "Fri" } }, Grid(new ShowAllSchedules()));

        // Delete in the list the schedule chosen, after the list's timed refresh.
        using (var list = new ShowAllSchedules())
        {
            // Fills the grid before a row is selected.
            Grid(list);
            // Row 1 is Plant 2, the schedule expected to go.
            Get<DataGridView>(list, "dataGridView1").Rows[1].Selected = true;
            Click(list, "timer1_Tick");
            ClosingBoxes(() => list.DeleteSchedule(false));
        }
        // Only Plant 1 is left, which shows the selected row was the one deleted.
        Assert.Equal(new[] { new[] { "Plant 1", "At: 09:00", "Wed, Fri" } }, Grid(new ShowAllSchedules()));

        // Delete from the schedule dialog's grid menu, on the row pressed.
        using (var delete = new AddSchedule())
        {
            Click(delete, "AddSchedule_Load");
            // A left press at x 5, y 30 picks the grid row that the menu item then deletes. Only
            // Plant 1 is left to pick.
            Call(delete, "dataGridView1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 30, 0));
            Call(delete, "contextMenuStrip1_ItemClicked", null, new ToolStripItemClickedEventArgs(Get<ToolStripMenuItem>(delete, "deleteToolStripMenuItem")));
        }
        Assert.Empty(Grid(new ShowAllSchedules()));
        // The deleted schedule was Plant 1, the one with this id, and its time-and-day rows are
        // gone as well.
        Assert.Equal(0, CommonDatabase.GetScheduleTimeandDays(id).Rows.Count);
    }

    [Fact]
    public void RunNowIsRefusedByTheLicenceCheck()
    {
        // Run pressed on a listed schedule: the licence check's message, and the schedule does not run.
        using (var add = NewSchedule("Plant 1", "10.0.0.7", "monday"))
            Click(add, "btnSave_Click");
        using (var list = new ShowAllSchedules())
        {
            Grid(list);
            // Column 9 of row 0 is the cell that runs the schedule. Exactly one box appears, and
            // its text must contain the given substring.
            Assert.Contains("Ekc", Assert.Single(ClosingBoxes(() => Call(list, "dataGridView1_CellClick", null, new DataGridViewCellEventArgs(9, 0)))));
        }
        // Status "1" would mean the schedule was started.
        Assert.NotEqual("1", CommonDatabase.GetGarreriaSchedules().Rows[0]["Status"].ToString());
    }

    [Fact]
    public void ATimeSyncEntryIsAddedSynchronisedAndDeleted()
    {
        // The time-sync library's recorded calls are read back from this file, whose path goes in
        // the environment variable.
        string calls = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("TIMESYNCLIB_CALLS", calls);
        using (var timeSync = new TimeSynchronization())
        {
            Click(timeSync, "TimeSynchronization_Load");
            // Adds a weekly Tuesday entry at index 6, which the grid shows as "06:00", for the
            // given address.
            void Add(string ip)
            {
                Get<TextBox>(timeSync, "unitIPTextBox").Text = ip;
                Get<TextBox>(timeSync, "ftpUserNameTextBox").Text = "admin";
                Get<TextBox>(timeSync, "passwordTextBox").Text = "secret";
                Get<TextBox>(timeSync, "portTextBox").Text = "8080";
                Get<CheckBox>(timeSync, "tuesdayCheckBox").Checked = true;
                Get<ComboBox>(timeSync, "hourComboBox").SelectedIndex = 6;
                Click(timeSync, "Addbutton_Click");
            }
            Add("10.0.0.9");
            var grid = Get<DataGridView>(timeSync, "dataGridView1");
            // The port cell holds the integer 8080, not text, so the expected values mix types.
            Assert.Equal(new object[] { "10.0.0.9", 8080, "Weekly", "Tue", "06:00" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Take(5).Select(c => c.Value));

            // The manual sync's work for this entry (Synchronize now ends in a message box).
            DataGridViewRow row = grid.Rows[0];
            // Built from the row the same way a manual sync would build it. Cells 5 and 6 hold the
            // encrypted user name and password, which decrypt back to admin and secret.
            // Convert.ToInt16 would overflow for a port above 32767.
            var details = new DataManagerPro.BusinessLogic.DTO.ConnectDetails
            {
                ip = row.Cells[0].Value.ToString(), port = Convert.ToInt16(row.Cells[1].Value),
                userName = DecryptEncryptManager.Decrypt(row.Cells[5].Value.ToString()), password = DecryptEncryptManager.Decrypt(row.Cells[6].Value.ToString())
            };
            // DoTimeSync is called directly, which skips the message box that Synchronize now ends
            // in.
            Call(timeSync, "DoTimeSync", details);
            Assert.Equal("DoSync 10.0.0.9 8080 admin secret", File.ReadAllText(calls).Trim());

            // A second entry, the list sorted by address so that it comes first: Delete removes the entry shown first.
            Add("10.0.0.8");
            grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            Assert.Equal("10.0.0.8", grid.Rows[0].Cells[0].Value);
            // The remaining database row shows that the entry shown first was deleted.
            Click(timeSync, "deleteButton_Click");
            Assert.Equal("10.0.0.9", Assert.Single(CommonDatabase.GetTimeSyncDetails().Rows.Cast<DataRow>())[0]);

            // Deleting again removes the last entry and empties both the grid and the table.
            Click(timeSync, "deleteButton_Click");
            Assert.Equal(0, grid.Rows.Count);
        }
        Assert.Equal(0, CommonDatabase.GetTimeSyncDetails().Rows.Count);
    }

    [Fact]
    public void AWrongAdministratorPasswordIsRefused()
    {
        // Any existing accounts file is moved to .kept and restored in finally.
        string accounts = LoginVerification.LoginValidation.AccountsFile, kept = accounts + ".kept";
        Directory.CreateDirectory(Path.GetDirectoryName(accounts));
        if (File.Exists(accounts))
            File.Move(accounts, kept);
        // One account: user admin with password secret.
        File.WriteAllText(accounts, "admin secret\n");
        // A domain-qualified name, so the check below can see whether it was replaced.
        GlobalData.assignedAdmin = "CORP\\admin";
        try
        {
            using (var logOn = new LogOnVerify())
            {
                Get<TextBox>(logOn, "textBoxPassword").Text = "wrong";
                Click(logOn, "buttonOK_Click");
                // None means the dialog stays open after the wrong password.
                Assert.Equal(DialogResult.None, logOn.DialogResult);
                Get<TextBox>(logOn, "textBoxPassword").Text = "secret";
                Click(logOn, "buttonOK_Click");
                Assert.Equal(DialogResult.OK, logOn.DialogResult);
            }
            using (var change = new ChangeAdministrator())
            {
                Click(change, "ChangeAdministrator_Load");
                Get<TextBox>(change, "textBoxPassword").Text = "wrong";
                // The chained assignment puts "admin" in both the new and the confirm box.
                Get<TextBox>(change, "textBoxNewAdmin").Text = Get<TextBox>(change, "textBoxConfirmNewAdmin").Text = "admin";
                ClosingBoxes(() => Click(change, "okButton_Click"));
                // The wrong current password leaves the assigned administrator as it was.
                Assert.Equal("CORP\\admin", GlobalData.assignedAdmin);
                Assert.Equal(DialogResult.None, change.DialogResult);
            }
        }
        finally
        {
            // The test file is deleted first, because File.Move fails when the target already
            // exists.
            File.Delete(accounts);
            if (File.Exists(kept))
                File.Move(kept, accounts);
        }
    }

    /// <summary>The settings dialog in a domain of its own with the program's configuration.</summary>
    public class SettingsProbe : MarshalByRefObject
    {
        /// <summary>Saves the database location, the read limits, the batch padding and a start-up action.</summary>
        public void SaveDatabaseLocation(string folder)
        {
            // Static fields are per AppDomain, so a new domain starts with these managers unset
            // and they must be assigned here.
            LanguageStringManager.resourceManager = FtpClient.resourceManager = ApplicationLog.resourceManager =
                new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
            using (var settings = new ApplicationSettings())
            {
                Click(settings, "ApplicationSettings_Load");
                Get<TextBox>(settings, "textBoxDatabaseLocation").Text = folder;
                // These two limits come back later as items 7 and 8 of the main window's Open
                // result.
                Get<NumericUpDown>(settings, "numericUpDownDataPoints").Value = 2400;
                Get<NumericUpDown>(settings, "numericUpDownDataRange").Value = 4800;
                Get<NumericUpDown>(settings, "numericUpDownBatchPadding").Value = 20;
                Get<CheckBox>(settings, "checkBoxBeforeRunningSchedules").Checked = false;
                Click(settings, "btnOK_Click");
            }
        }

        /// <summary>The batch padding and the schedule list prompt as the dialog shows them.</summary>
        public string[] Shown()
        {
            using (var settings = new ApplicationSettings())
            {
                Click(settings, "ApplicationSettings_Load");
                // Returns values such as {"20", "False"}.
                return new[] { Get<NumericUpDown>(settings, "numericUpDownBatchPadding").Value.ToString(), Get<CheckBox>(settings, "checkBoxBeforeRunningSchedules").Checked.ToString() };
            }
        }

        /// <summary>Forgets the saved user settings.</summary>
        public void Forget() => DataManagerProfessional.Properties.Settings.Default.Reset();
    }

    [Fact]
    public void ApplicationSettingsAreSavedAndTheNextStartReadsThem()
    {
        // The first folder is where the program starts from, and the second is the one saved
        // through the dialog.
        string first = DataAccessTests.NewDatabaseFolder(), second = DataAccessTests.NewDatabaseFolder();
        string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "settings.mdb");
        string kept = settings + ".kept";
        Directory.CreateDirectory(Path.GetDirectoryName(settings));
        if (File.Exists(settings))
            File.Move(settings, kept);
        // The common settings database is seeded from the first folder.
        File.Copy(Path.Combine(first, "settings.mdb"), settings);
        // Read from Application.StartupPath, in a test the test host's folder.
        string[] placed = new[] { "LanguageCultures.xml", "applicationconfiguration.xml" }.Select(f => Path.Combine(Application.StartupPath, f)).Where(f => !File.Exists(f)).ToArray();
        // Only the files that were missing are copied in, and the placed array limits cleanup to
        // exactly those files.
        foreach (string file in placed)
            File.Copy(Path.Combine(ResourceTests.RepositoryRoot, "bin", Path.GetFileName(file)), file);
        // CodeBase is a URI, and LocalPath turns it into a folder path that serves as the base of
        // the new domains.
        string tests = Path.GetDirectoryName(new Uri(typeof(ScheduleScreensTests).Assembly.CodeBase).LocalPath);
        var setup = new AppDomainSetup { ApplicationBase = tests, ConfigurationFile = Path.Combine(tests, "DataManagerPro.exe.config") };
        // The same name for both: Mono keeps the user settings by the domain's name.
        AppDomain program = AppDomain.CreateDomain("DataManagerPro", null, setup), next = AppDomain.CreateDomain("DataManagerPro", null, setup);
        // SettingsProbe is a MarshalByRefObject, so the returned proxy runs each call inside the
        // given domain.
        SettingsProbe Probe(AppDomain domain) => (SettingsProbe)domain.CreateInstanceAndUnwrap(typeof(SettingsProbe).Assembly.FullName, typeof(SettingsProbe).FullName);
        try
        {
            // Points the program at the first folder before the dialog changes the location.
            DatabaseManager.SaveDBLocation(first, first, "", "", "", "");
            // One start saves the settings, and a separate domain then reads them, as a later
            // start of the program would.
            Probe(program).SaveDatabaseLocation(second);
            var mainWindow = (DataManagerProTests.MainWindowProbe)next.CreateInstanceAndUnwrap(typeof(DataManagerProTests.MainWindowProbe).Assembly.FullName, typeof(DataManagerProTests.MainWindowProbe).FullName);
            string[] opened = mainWindow.Open();
            // Items 3, 7 and 8 are the database location and the two read limits.
            Assert.Equal(new[] { second, "2400", "4800" }, new[] { opened[3], opened[7], opened[8] });
            Assert.Equal(new[] { "20", "False" }, Probe(next).Shown());
        }
        finally
        {
            // Resets the user settings saved during the test, so that a later run starts without
            // them.
            Probe(next).Forget();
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
