/*
 * Installs or uninstalls a Windows service, chosen by a one-letter command-line mode, doing all of
 * its work inside the form's Load handler and then exiting. Install runs installutil from a
 * framework directory derived from the running runtime version, then waits. It then adds two
 * firewall authorized-application entries through the older firewall COM API, sets the service's
 * start mode through WMI, launches a companion ServiceController program, asks a helper executable
 * to stop a service and kills that helper. Uninstall kills the companion and DataManagerPro
 * processes, runs installutil /u, deletes the service executable and removes firewall rules by
 * name through the newer policy API. Most helpers catch their own exceptions and show them in a
 * message box, so a failed step usually does not stop the steps after it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using NetFwTypeLib;


namespace ServiceInstaller
{
    public partial class ServiceIntallerUI : Form
    {
        /// <summary>
        /// Mode passed in by the caller: "i" installs and "u" uninstalls, compared
        /// case-insensitively. Any other value, including null, skips both branches and the form
        /// just exits.
        /// </summary>
        private readonly string _argument;

        /// <summary>
        /// Leaves _argument null, so Form1_Load takes neither branch.
        /// </summary>
        public ServiceIntallerUI()
        {
            
        }

        /// <summary>
        /// InitializeComponent must run first, because Form1_Load writes to label1, which it
        /// creates.
        /// </summary>
        public ServiceIntallerUI(string argument)
        {
            InitializeComponent();
            _argument = argument;
        }


        /// <summary>
        /// Runs every step synchronously on the UI thread, so the handler blocks until installutil
        /// and the fixed sleeps have finished.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Visible = false;
            var version = Environment.Version.ToString();
            var initialPath = Environment.GetEnvironmentVariable("windir");
            // Drops the last version component, for example 4.0.30319.42000 becomes 4.0.30319,
            // which gives the folder %windir%\Microsoft.NET\framework\v4.0.30319 on the next line.
            version = version.Substring(0, version.LastIndexOf(".", StringComparison.Ordinal));
            var installUtilPath = initialPath + @"\Microsoft.NET\framework\v" + version;
            var appStartupPath = Application.StartupPath;

            // string.Compare with a null _argument returns a nonzero value, so a missing argument
            // falls through to Application.Exit.
            if (string.Compare(_argument, "i", StringComparison.OrdinalIgnoreCase) == 0)
            {
                label1.Text = @"Installing service GarreriaPro. Please Wait...";
                InstallService(installUtilPath, appStartupPath + @"\GarreriaPro.exe");
                // Fixed 5-second pause after installutil has exited and before the firewall and
                // start-mode steps.
                Thread.Sleep(5000);

                // Despite its name, CopyFiles registers DataManagerPro.exe and GarreriaPro.exe as
                // firewall authorized applications.
                CopyFiles();
                ChangeServiceStartupMode("GarreriaPro"); // set to manual
                StartServiceController(Application.StartupPath);
                // Launches ServiceManagerEx.exe with "stop" only when the ftspro service reports
                // Running.
                StopServiceManagerEx("ftspro");
                KillProcess("ServiceManagerEx"); // kill ServiceManagerEx
            }
            else if (string.Compare(_argument, "u", StringComparison.OrdinalIgnoreCase) == 0)
            {
                try
                {
                    label1.Text = @"Uninstalling service GarreriaPro. Please Wait...";
                    // Ends any running ServiceController processes before the service is
                    // uninstalled and its executable deleted.
                    CloseServiceController();
                    UninstallService(installUtilPath, appStartupPath + @"\GarreriaPro.exe");

                    Thread.Sleep(5000);

                    // Despite its name, DeleteFiles only removes firewall rules; GarreriaPro.exe
                    // itself is deleted inside UninstallService.
                    DeleteFiles();
                    MessageBox.Show(@"Please restart your PC before reinstalling DataManagerPro", "DataManagerPro", 
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (IOException ex)
                {
                    MessageBox.Show(@"Test" + ex.Message);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(@"Test" + ex.Message);
                }
            }
            
            // Reached after either branch, or directly when the argument matches neither mode.
            Application.Exit();
        }

        /// <summary>
        /// Kills every local process whose name matches, given without the .exe extension. It does
        /// not wait for them to exit, and an exception from Kill reaches the caller.
        /// </summary>
        public static void KillProcess(string processName)
        {
            var getByName = Process.GetProcessesByName(processName);
            if (getByName.Length > 0)
            {
                for (var i = 0; i < getByName.Length; i++)
                {
                    getByName[i].Kill();
                }
            }
        }


        /// <summary>
        /// Reads the service status and, only when the service is Running, starts
        /// ServiceManagerEx.exe from the startup folder with the argument "stop" without waiting
        /// for it. A service that does not exist makes Status throw InvalidOperationException,
        /// which is shown in a message box.
        /// </summary>
        public static void StopServiceManagerEx(string serviceName)
        {
            try
            {
                var getCurrentService = new ServiceController(serviceName);
                getCurrentService.Refresh();
                Thread.Sleep(1000);
                if (getCurrentService.Status == ServiceControllerStatus.Running)
                {
                    var appPath = Application.StartupPath + @"\ServiceManagerEx.exe";
                    Process.Start(appPath, "stop");
                }
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                MessageBox.Show(win32Exception.Message);
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                MessageBox.Show(fileNotFoundException.Message);
            }
            catch (InvalidOperationException invalidOperationException)
            {
                MessageBox.Show(invalidOperationException.Message);
            }
            catch (ArgumentException argumentException)
            {
                MessageBox.Show(argumentException.Message);
            }
        }


        /// <summary>
        /// Always starts ServiceManagerEx.exe with "manual". The ServiceController is refreshed,
        /// but its status is never read, so only a failure to construct or refresh it can prevent
        /// the launch.
        /// </summary>
        public static void ChangeServiceType(string serviceName)
        {
            try
            {
                var getCurrentService = new ServiceController(serviceName);
                getCurrentService.Refresh();
                Thread.Sleep(1000);
                var appPath = Application.StartupPath + @"\ServiceManagerEx.exe";
                Process.Start(appPath, "manual");
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                MessageBox.Show(win32Exception.Message);
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                MessageBox.Show(fileNotFoundException.Message);
            }
            catch (InvalidOperationException invalidOperationException)
            {
                MessageBox.Show(invalidOperationException.Message);
            }
            catch (ArgumentException argumentException)
            {
                MessageBox.Show(argumentException.Message);
            }
        }


    #region Delete Files
    /// <summary>
    /// Uses the INetFwPolicy2 rule collection to remove rules by name. Any exception, including a
    /// missing COM class, is swallowed silently.
    /// </summary>
    private static void DeleteFiles()
    {
        try
        {
            var firewallType = Type.GetTypeFromProgID("HNetCfg.FwPolicy2");
            var fwMgr = (INetFwPolicy2)Activator.CreateInstance(firewallType);
            // Remove is called four times for DataManagerPro and twice for GarreriaPro. An
            // exception from any call ends the remaining calls.
            fwMgr.Rules.Remove(@"DataManagerPro");
            fwMgr.Rules.Remove(@"DataManagerPro");
            fwMgr.Rules.Remove(@"DataManagerPro");
            fwMgr.Rules.Remove(@"DataManagerPro");
            fwMgr.Rules.Remove(@"GarreriaPro");
            fwMgr.Rules.Remove(@"GarreriaPro");
        }
        catch (Exception)
        {
            
        }
    }
    #endregion Delete Files

        private static void ChangeServiceStartupMode(string serviceName)
        {
            try
            {
                const string queryString = @"select * from Win32_Service where name = '{0}'";
                // Backslashes are doubled before apostrophes are escaped so that the backslash
                // added for an apostrophe is not itself doubled; O'x becomes O\'x inside the WQL
                // single-quoted literal.
                var query = string.Format(queryString, serviceName.Replace(@"\", @"\\").Replace("'", @"\'"));
                var ins = new ManagementObjectSearcher(query);
                // Calls ChangeStartMode on each matching Win32_Service object. If no service has
                // that name, the loop does nothing.
                foreach (var o in ins.Get())
                {
                    var service = (ManagementObject)o;
                    var inParams = new object[1];
                    // The WMI ChangeStartMode method takes the start mode as a string.
                    inParams[0] = @"Manual";
                    // ChangeStartMode method
                    service.InvokeMethod(@"ChangeStartMode", inParams);
                }
            }
            catch
            {
                // ignored
            }
        }

        #region Install Service Method
        /// <summary>
        /// installutil is named without a path and launched from installUtilPath, the framework
        /// folder computed in Form1_Load. The call blocks until the installer exits; only
        /// Win32Exception is caught here, so other exceptions reach Form1_Load.
        /// </summary>
        private static void InstallService(string installUtilPath, string servicePath)
        {
            try
            {
                var process = new Process
                    {
                        StartInfo =
                            { 
                        WorkingDirectory = installUtilPath,
                        FileName = @"installutil",
                        Arguments = "\"" + servicePath + "\"",
                            } 
                    };
                process.Start();
                process.WaitForExit();
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                MessageBox.Show(win32Exception.Message);
            }
        }
        #endregion Install Service Method

        #region Uninstall Service Method
        private static void UninstallService(string installUtilPath, string servicePath)
        {
            var processService = new Process();
            try
            {
                // Kills each DataManagerPro process and waits for it to exit before the uninstall
                // runs.
                var processInstance = Process.GetProcessesByName(@"DataManagerPro");
                
                foreach (var process in processInstance)
                {
                    process.Kill();
                    process.WaitForExit();
                }

                processService.StartInfo.WorkingDirectory = installUtilPath;
                processService.StartInfo.FileName = @"installutil";
                // The /u switch makes installutil uninstall the assembly at servicePath.
                processService.StartInfo.Arguments = "/u \"" + servicePath + "\"";
                processService.Start();
                processService.WaitForExit();
                // Fixed 6-second pause after uninstall before deleting GarreriaPro.exe, so that the
                // service process has time to release the file.
                Thread.Sleep(6000);
                // A file still in use makes Delete throw IOException, which is shown in a message
                // box instead of stopping the uninstall branch.
                File.Delete(servicePath);
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                MessageBox.Show(win32Exception.Message);
            }
            catch (IOException ioException)
            {
                MessageBox.Show(ioException.Message);
            }
        }
        #endregion Uninstall Service Method

        #region Start Service Controller App
        /// <summary>
        /// Starts ServiceController from applicationPath only when no process with that name is
        /// already running, so repeated installs do not launch a second copy. It does not wait for
        /// the process.
        /// </summary>
        private void StartServiceController(string applicationPath)
        {
            if (!CheckProcessExist(@"ServiceController"))
            {
                var process = new Process();
                    
                try
                {
                    process.StartInfo.WorkingDirectory = applicationPath;
                    process.StartInfo.FileName = @"ServiceController";
                    process.Start();
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    MessageBox.Show(fileNotFoundException.Message);
                }
                catch (System.ComponentModel.Win32Exception win32Exception)
                {
                    MessageBox.Show(win32Exception.Message);
                }
            }
        }
        #endregion Start Service Controller App

        #region Start Garreria Service
        /// <summary>
        /// Starts the ftspro service only when its status is Stopped or Paused; Running and pending
        /// states are left unchanged.
        /// </summary>
        private void StartGarreriaService()
        {
            try
            {
                var getCurrentService = new ServiceController("ftspro");
                if (getCurrentService.Status == ServiceControllerStatus.Stopped || getCurrentService.Status == ServiceControllerStatus.Paused)
                {
                    getCurrentService.Start();
                }
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                MessageBox.Show(win32Exception.Message);
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                MessageBox.Show(fileNotFoundException.Message);
            }
        }
        #endregion Start Garreria Service

        #region Check Process Exist
        /// <summary>
        /// Returns true when at least one local process has this name, given without the .exe
        /// extension.
        /// </summary>
        private static bool CheckProcessExist(string processName)
        {
            var processInstance = Process.GetProcessesByName(processName);
            return processInstance.Length >= 1;
        }

        #endregion Check Process Exist

        #region Close Service Controller
        /// <summary>
        /// Each Kill has its own try so that a process that has already exited or cannot be ended
        /// does not stop the loop from killing the remaining ones.
        /// </summary>
        private static void CloseServiceController()
        {
            var processInstance = Process.GetProcessesByName(@"ServiceController");
            if (processInstance.Length >= 1)
            {
                foreach (var process in processInstance)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        // ignored
                    }
                    catch (InvalidOperationException)
                    {
                        // ignored
                    }
                    catch (NotSupportedException)
                    {
                        // ignored
                    }
                }
            }
        }

        #endregion Close Service Controller

        #region Copy Files
        /// <summary>
        /// Creates two authorized-application objects, one for DataManagerPro.exe and one for
        /// GarreriaPro.exe, and adds both to the current profile of the local firewall policy. Any
        /// failure, including a null from the as casts or from an unregistered ProgID, is shown
        /// with the prefix "Firewall".
        /// </summary>
        private static void CopyFiles()
        {
            try
            {
                var type = Type.GetTypeFromProgID(@"HNetCfg.FwAuthorizedApplication");

                var fwApp = Activator.CreateInstance(type) as INetFwAuthorizedApplication;
                
                fwApp.Name = @"DataManagerPro";
                fwApp.ProcessImageFileName = Application.StartupPath + @"\DataManagerPro.exe";
                fwApp.Enabled = true;

                var fwDmpApp = Activator.CreateInstance(type) as INetFwAuthorizedApplication;
                fwDmpApp.Name = @"GarreriaPro";
                fwDmpApp.ProcessImageFileName = Application.StartupPath + @"\GarreriaPro.exe";
                fwDmpApp.Enabled = true;

                // The false argument makes GetTypeFromProgID return null instead of throwing when
                // the ProgID is not registered.
                var fwManagerType = Type.GetTypeFromProgID(@"HNetCfg.FwMgr", false);
                var fwMgr = (INetFwMgr)Activator.CreateInstance(fwManagerType);
                
                var fwManagerPolicy = fwMgr.LocalPolicy.CurrentProfile;
                
                var authorizedApp = fwManagerPolicy.AuthorizedApplications;
                
                authorizedApp.Add(fwApp);
                authorizedApp.Add(fwDmpApp);
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"Firewall"+ex.Message);
                
            }
            
        }
        #endregion Copy Files
    }
}

namespace NetFwTypeLib
{
    /// <summary>
    /// Local COM interface declarations for the firewall type library, each matched to the real
    /// interface by its Guid. Each property and method carries the DispId of the COM member it
    /// binds to.
    /// </summary>
    [ComImport]
    [Guid("B5E64FFA-C2C5-444E-A301-FB5E00018050")]
    [TypeIdentifier]
    public interface INetFwAuthorizedApplication
    {
        string Name
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string ProcessImageFileName
        {
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        bool Enabled
        {
            [DispId(6)]
            get;
            [DispId(6)]
            [param: In]
            set;
        }
    }

    /// <summary>
    /// Authorized-application collection of a firewall profile; CopyFiles calls Add once per
    /// application.
    /// </summary>
    [ComImport]
    [Guid("644EFD52-CCF9-486C-97A2-39F352570B30")]
    [TypeIdentifier]
    public interface INetFwAuthorizedApplications : IEnumerable
    {
        [DispId(2)]
        void Add([In] [MarshalAs(UnmanagedType.Interface)] INetFwAuthorizedApplication app);
    }

    [ComImport]
    [Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2")]
    [TypeIdentifier]
    public interface INetFwMgr
    {
        /// <summary>
        /// Entry point from the firewall manager object to its local policy, which CopyFiles
        /// follows to the current profile.
        /// </summary>
        INetFwPolicy LocalPolicy
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC")]
    [TypeIdentifier]
    public interface INetFwPolicy
    {
        INetFwProfile CurrentProfile
        {
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    [TypeIdentifier]
    public interface INetFwPolicy2
    {
        /// <summary>
        /// Rule collection of the newer policy object, used by DeleteFiles to remove rules by name.
        /// </summary>
        INetFwRules Rules
        {
            [DispId(7)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("174A0DDA-E9F9-449D-993B-21AB667CA456")]
    [TypeIdentifier]
    public interface INetFwProfile
    {
        INetFwAuthorizedApplications AuthorizedApplications
        {
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport]
    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    [TypeIdentifier]
    public interface INetFwRules : IEnumerable
    {
        /// <summary>
        /// Removes a firewall rule by its name, passed as a BSTR.
        /// </summary>
        [DispId(3)]
        void Remove([In] [MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
