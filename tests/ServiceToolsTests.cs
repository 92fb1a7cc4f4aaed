/*
 * Runs the built service tools against the "ftspro" service, starting ServiceManagerEx as a
 * separate mono process and calling the tray and installer programs' static methods through
 * reflection. Each test starts with the service stopped and a fresh settings.mdb whose
 * DatabaseLocation names a new database folder. The constructor moves any existing settings file
 * aside, and Dispose stops the service, restores or deletes the start-mode file, removes the
 * event-log folder and puts the saved settings back. Results are read from the controller's
 * status, the start mode the management searcher reports, and the event log text the processes
 * write.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// The service tools (001 tray, 010 ServiceManagerEx, 012 ServiceInstaller) as built in bin/, on the
/// Windows services stand-in: the GarreriaPro service really runs under mono-service.
/// </summary>
public class ServiceToolsTests : IDisposable
{
    /// <summary>
    /// The folder holding the built executables the tests load or run.
    /// </summary>
    static readonly string Bin = Path.Combine(ResourceTests.RepositoryRoot, "bin");
    static readonly string Settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "settings.mdb");
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static;
    /// <summary>
    /// All status checks and waits go through this controller.
    /// </summary>
    readonly WindowsServices.ServiceController service = new WindowsServices.ServiceController("ftspro");
    /// <summary>
    /// Read at construction; null means the file did not exist, so Dispose deletes it instead of
    /// writing it back.
    /// </summary>
    readonly string startMode = File.Exists(WindowsServices.ManagementObject.StartModeFile) ? File.ReadAllText(WindowsServices.ManagementObject.StartModeFile) : null;
    // The service's event log (its OnStart and OnStop write there), kept by Mono in this folder.
    readonly string events = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ServiceToolsTests()
    {
        // A service left running by an earlier test makes this test fail here.
        Assert.Equal(ServiceControllerStatus.Stopped, service.Status);
        string folder = DataAccessTests.NewDatabaseFolder();
        Directory.CreateDirectory(Path.GetDirectoryName(Settings));
        // An existing settings file is kept under the .servicetools suffix and moved back in
        // Dispose.
        if (File.Exists(Settings))
            File.Move(Settings, Settings + ".servicetools");
        File.Copy(Path.Combine(folder, "settings.mdb"), Settings);
        using (var connection = new Jet.OleDbConnection("Data Source=" + Settings))
        {
            connection.Open();
            // The copied settings name the fresh database folder instead of whatever folder they
            // held before.
            var command = new Jet.OleDbCommand("update settings set DatabaseLocation=?", connection);
            command.Parameters.AddWithValue("?", folder);
            command.ExecuteNonQuery();
        }
    }

    public void Dispose()
    {
        // The service is stopped only if running, and the wait ensures it has stopped before its
        // files are removed.
        if (service.Status == ServiceControllerStatus.Running)
        {
            service.Stop();
            WaitFor(() => service.Status == ServiceControllerStatus.Stopped);
        }
        if (startMode == null)
            File.Delete(WindowsServices.ManagementObject.StartModeFile);
        else
            File.WriteAllText(WindowsServices.ManagementObject.StartModeFile, startMode);
        if (Directory.Exists(events))
            Directory.Delete(events, true);
        File.Delete(Settings);
        if (File.Exists(Settings + ".servicetools"))
            File.Move(Settings + ".servicetools", Settings);
    }

    /// <summary>
    /// Polls up to 60 times at 500 ms, about 30 s, then checks once more so that a timeout fails
    /// the test.
    /// </summary>
    static void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 60 && !done(); i++)
            Thread.Sleep(500);
        Assert.True(done());
    }

    /// <summary>Runs bin/ServiceManagerEx.exe with the verb, as its callers do; it always exits with -1.</summary>
    void ServiceManagerEx(string verb)
    {
        // UseShellExecute must be false for EnvironmentVariables to be applied to the process.
        var start = new ProcessStartInfo("mono", $"\"{Path.Combine(Bin, "ServiceManagerEx.exe")}\" {verb}") { UseShellExecute = false };
        // Points the process's event log at a local store in the random temp folder that Events
        // reads.
        start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + events;
        using (Process process = Process.Start(start))
        {
            Assert.True(process.WaitForExit(30000));
            // The -1 exit code is seen as 255 because a Unix exit status keeps only its low 8
            // bits.
            Assert.Equal(255, process.ExitCode);
        }
    }

    /// <summary>
    /// Joins the text of every .log file under the folder; empty until the folder exists.
    /// </summary>
    string Events() => Directory.Exists(events) ? string.Concat(Directory.GetFiles(events, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText)) : "";

    /// <summary>
    /// Single fails if the query finds no service or more than one.
    /// </summary>
    static object StartMode() => new WindowsServices.ManagementObjectSearcher("select * from Win32_Service where name = 'GarreriaPro'").Get().Single()["StartMode"];

    [Fact]
    public void ServiceManagerExStartRunsTheServiceUnderMonoServiceAndStopEndsItThroughOnStop()
    {
        ServiceManagerEx("start");
        WaitFor(() => Events().Contains("garreria and time sync service started"));
        Assert.Equal(ServiceControllerStatus.Running, service.Status);
        // The lock file holds the service's process id, and /proc/<pid>/cmdline shows which
        // program that process runs.
        int pid = int.Parse(File.ReadAllText(WindowsServices.ServiceController.LockFile));
        Assert.Contains("mono-service.exe", File.ReadAllText("/proc/" + pid + "/cmdline"));

        ServiceManagerEx("stop");
        // The /proc entry disappearing shows that the service process itself has ended, not just
        // its reported status.
        WaitFor(() => !Directory.Exists("/proc/" + pid));
        Assert.Contains("garreria and time sync service stopped", Events());
        Assert.Equal(ServiceControllerStatus.Stopped, service.Status);
    }

    [Fact]
    public void ServiceManagerExManualAndAutomaticLeaveThatStartMode()
    {
        ServiceManagerEx("automatic");
        Assert.Equal("Automatic", StartMode());
        ServiceManagerEx("manual");
        Assert.Equal("Manual", StartMode());
    }

    [Fact]
    public void TheTraysStatusPollShowsTheServiceStateAndEnablesTheMatchingMenuItems()
    {
        // The tray program (modMain) keeps its icon, menu and controller in statics that Main sets up.
        Type tray = Assembly.LoadFrom(Path.Combine(Bin, "ServiceController.exe")).GetType("ServiceController.modMain");
        // These three statics and CreateMenu are set up here as Main would set them up, so
        // GetServiceStatus can be called alone.
        var menu = new ContextMenu();
        var icon = new NotifyIcon();
        tray.GetField("mobServiceController", Private).SetValue(null, Activator.CreateInstance(tray.Assembly.GetType("WindowsServices.ServiceController"), "ftspro"));
        tray.GetField("_mobContextMenu", Private).SetValue(null, menu);
        tray.GetField("mobNotifyIcon", Private).SetValue(null, icon);
        tray.GetMethod("CreateMenu", Private).Invoke(null, null);
        Func<string> poll = () =>
        {
            // poll returns the texts of the enabled items among the first four menu items after
            // one status update.
            tray.GetMethod("GetServiceStatus", Private).Invoke(null, null);
            Assert.NotNull(icon.Icon);
            return string.Join(" ", menu.MenuItems.Cast<MenuItem>().Take(4).Where(m => m.Enabled).Select(m => m.Text));
        };
        using (icon)
        {
            ServiceManagerEx("start");
            WaitFor(() => service.Status == ServiceControllerStatus.Running);
            Assert.Equal("Stop", poll());

            ServiceManagerEx("stop");
            WaitFor(() => service.Status == ServiceControllerStatus.Stopped);
            Assert.Equal("Start", poll());
        }
    }

    [Fact]
    public void ServiceInstallerSetsTheServiceToManualStart()
    {
        // Form1_Load's "i" also runs the firewall step, which shows a message box here, so its
        // start-mode step is called alone.
        new WindowsServices.ManagementObjectSearcher("select * from Win32_Service where name = 'GarreriaPro'").Get().Single().InvokeMethod("ChangeStartMode", new object[] { "Automatic" });
        // The start mode was set to Automatic just before, so reading Manual shows the change.
        Type installer = Assembly.LoadFrom(Path.Combine(Bin, "ServiceInstaller.exe")).GetType("ServiceInstaller.ServiceIntallerUI");
        installer.GetMethod("ChangeServiceStartupMode", Private).Invoke(null, new object[] { "GarreriaPro" });
        Assert.Equal("Manual", StartMode());
    }
}
