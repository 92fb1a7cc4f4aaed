/*
 * Shows a system tray icon that watches one Windows service and lets the user stop, pause,
 * continue or start it from a context menu. Display creates the shared service controller and then
 * calls DoAction, which quits if another copy of the program is running and otherwise starts a
 * five-second timer. Each tick calls GetServiceStatus, which re-reads the service state, swaps the
 * tray icon and enables only the menu items that fit that state. All state lives in static fields,
 * so menu handlers and timer ticks depend on Display having run first.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO.Pipes;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Text;


namespace ServiceController
{
    class ProcessIcon : IDisposable
    {

        public static NotifyIcon MobNotifyIcon;
        public static System.Timers.Timer MobTimer;
        /// <summary>
        /// Created in Display; every menu handler and each timer tick read it, so it is null until
        /// Display runs.
        /// </summary>
        public static WindowsServices.ServiceController MobServiceController;
        public static int processId;
        bool isAboutLoaded = false;

        /// <summary>
        /// Builds the menu in a fixed order: Stop, Pause, Continue and Start take indexes 0 to 3,
        /// the separator 4, About 5 and Exit 6. GetServiceStatus enables items by these indexes, so
        /// reordering or inserting items here breaks it.
        /// </summary>
        public ProcessIcon()
        {

            MobNotifyIcon = new NotifyIcon();
            var menu = new ContextMenu();
                       
            menu.MenuItems.Add(new MenuItem("Stop", new EventHandler(StopService)));
            menu.MenuItems.Add(new MenuItem("Pause", new EventHandler(PauseService)));
            menu.MenuItems.Add(new MenuItem("Continue", new EventHandler(ContinueService)));
            menu.MenuItems.Add(new MenuItem("Start", new EventHandler(StartService)));
            menu.MenuItems.Add("-");
            menu.MenuItems.Add(new MenuItem("About", new EventHandler(AboutBox)));
            menu.MenuItems.Add(new MenuItem("Exit", new EventHandler(ExitController)));

            MobNotifyIcon.ContextMenu = menu;

        }

        #region Public Methods
        public void Display()
        {
            // Binds the shared controller to the service by name before DoAction starts the timer,
            // because the first tick reads it.
            MobServiceController = new WindowsServices.ServiceController("ftspro");
            MobNotifyIcon.Text = "GarreriaPro Controller";
            DoAction();
        }

        /// <summary>
        /// Counts processes with this executable's process name, including this one. With two
        /// copies running the array length is 2, so the result is true.
        /// </summary>
        static bool IsRunning()
        {
            Process[] processes;

            Process thisProcess = Process.GetCurrentProcess();

            processes = Process.GetProcessesByName(thisProcess.ProcessName);

            if (processes.Length > 1)
            {
                // Another process with the same name is already running.
                return true;
            }

            return false;
        }

        public void DoAction()
        {
            try
            {
                // When another copy exists, Application.Exit asks the message loop to close, so
                // this copy ends without starting a timer.
                if (IsRunning())
                {
                    // Another instance of this process ask application to exit.
                    Application.Exit();
                }
                else
                {
                    MobNotifyIcon.Visible = false;
                    // No image is assigned here; the first tick, 5000 ms after the timer starts,
                    // is what calls SetIcon.
                    SetUpTimer();
                    MobNotifyIcon.Visible = true;
                    // Initialise data

                    processId = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure during startup is shown to the user instead of propagating to the
                // caller.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static void SetUpTimer()
        {

            try
            {

                System.Timers.Timer aTimer = new System.Timers.Timer();

                // AutoReset keeps Elapsed firing every 5000 ms until ExitController stops the
                // timer.
                aTimer.AutoReset = true;
                aTimer.Interval = 5000;

                // Kept in the static field so ExitController can stop and dispose it later.
                MobTimer = aTimer;

                MobTimer.Elapsed += OnTimedEvent;

                MobTimer.Start();


            }
            catch (Exception ex)
            {

                throw ex;

            }

        }

        private static void OnTimedEvent(Object sender, ElapsedEventArgs e)
        {

            try
            {

                GetServiceStatus();

            }
            catch (Exception ex)
            {

                throw ex;

            }

        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases only the tray icon; the timer and service controller are disposed in
        /// ExitController.
        /// </summary>
        public void Dispose()
        {


            MobNotifyIcon.Dispose();

        }

        #endregion

        #region Event Handlers

        private static void StopService(object sender, EventArgs e)
        {

            try
            {
                if ((MobServiceController.Status == ServiceControllerStatus.Running) && (MobServiceController.CanStop))
                {


                    // Stopping goes through a separate executable expected in the program's
                    // startup folder, passed the argument stop, rather than through the
                    // controller's own methods.
                    string servicemanager = Application.StartupPath + @"\ServiceManagerEx.Exe";


                    // Process.Start raises Win32Exception when the executable cannot be found or
                    // launched; that case is caught below and ignored, so the click then has no
                    // visible effect.
                    System.Diagnostics.Process.Start(servicemanager, "stop");

                }
            }
            catch (System.ComponentModel.Win32Exception)
            {

            }

            catch (Exception ex)
            {
                processId = 0;

                throw ex;

            }

        }
        private static void KillProcess(int processId)
        {
            Process process = Process.GetProcessById(processId);
            process.Kill();
        }
        private static void PauseService(object sender, EventArgs e)
        {

            try
            {

                // Pause is sent in any state other than Paused, pending states included, as long
                // as the service reports that it supports pausing.
                if ((MobServiceController.Status != ServiceControllerStatus.Paused) && (MobServiceController.CanPauseAndContinue))
                {

                    MobServiceController.Pause();

                }

            }
            catch (System.ComponentModel.Win32Exception)
            {

            }
            catch (Exception ex)
            {

                throw ex;

            }

        }

        private static void ContinueService(object sender, EventArgs e)
        {

            try
            {

                // Continue is sent only from the Paused state.
                if ((MobServiceController.Status == ServiceControllerStatus.Paused) && (MobServiceController.CanPauseAndContinue))
                {

                    MobServiceController.Continue();

                }

            }
            catch (System.ComponentModel.Win32Exception)
            {

            }
            catch (Exception ex)
            {

                throw ex;

            }

        }

        private static void StartService(object sender, EventArgs e)
        {

            try
            {

                // Only a fully Stopped service is started; StopPending and other states are left
                // alone. Like Stop, it uses the helper executable, here with the argument start.
                if (MobServiceController.Status == ServiceControllerStatus.Stopped)
                {

                    string servicemanager = Application.StartupPath + @"\ServiceManagerEx.Exe";


                    System.Diagnostics.Process.Start(servicemanager, "start");

                }

            }
            catch (System.ComponentModel.Win32Exception)
            {

            }
            catch (Exception ex)
            {
                 processId = 0;

                throw ex;

            }

        }

        private static void AboutBox(object sender, EventArgs e)
        {

            try
            {

                StringBuilder strBuilder = new StringBuilder();
                MessageBox.Show(strBuilder.Append("DataManager GarreriaPro Controller 1.0").ToString(),
                                     "GarreriaPro Controller", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }

            catch (System.ComponentModel.Win32Exception)
            {

            }
            catch (Exception ex)
            {

                throw ex;

            }

        }

        private static void ExitController(object sender, EventArgs e)
        {

            try
            {
                // The timer stops before the icon is disposed so a later tick cannot update a
                // disposed icon, and the icon is hidden first so it leaves the tray.
                MobTimer.Stop();
                MobTimer.Dispose();
                MobNotifyIcon.Visible = false;
                MobNotifyIcon.Dispose();
                MobServiceController.Dispose();
                Application.Exit();
            
            }
            catch (System.ComponentModel.Win32Exception)
            {

            }

            catch (Exception ex)
            {

                throw ex;

            }

        }

        #endregion

        #region Helper Functions

        /// <summary>   
        /// Updates the enabled state of the context menu items based 
        /// on the service's Status property. The method updates notifyIcon icon.
        /// </summary>

        private static void GetServiceStatus()
        {

            try
            {

                // Refresh runs before Status is read so each tick sees the service's current
                // state.
                MobServiceController.Refresh();

                // The cases cover all seven ServiceControllerStatus values; the menu indexes 0 to
                // 3 are Stop, Pause, Continue and Start.
                switch (MobServiceController.Status)
                {
                    case ServiceControllerStatus.Paused:

                        // A new Icon is loaded on every tick from the executable folder, and the
                        // previous one is disposed.
                        SetIcon("Paused.ico");
                        MobNotifyIcon.ContextMenu.MenuItems[0].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[1].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[2].Enabled = true;
                        MobNotifyIcon.ContextMenu.MenuItems[3].Enabled = false;
                        break;

                    case ServiceControllerStatus.Running:

                        SetIcon("Running.ico");
                        MobNotifyIcon.ContextMenu.MenuItems[0].Enabled = true;
                        MobNotifyIcon.ContextMenu.MenuItems[1].Enabled = true;
                        MobNotifyIcon.ContextMenu.MenuItems[2].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[3].Enabled = false;
                        break;


                    case ServiceControllerStatus.Stopped:

                        SetIcon("Stopped.ico");
                        MobNotifyIcon.ContextMenu.MenuItems[0].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[1].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[2].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[3].Enabled = true;
                        break;

                    // While any transition is pending, all four service commands are disabled and
                    // the Paused icon is reused.
                    case ServiceControllerStatus.ContinuePending:
                    case ServiceControllerStatus.PausePending:
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.StopPending:

                        SetIcon("Paused.ico");
                        MobNotifyIcon.ContextMenu.MenuItems[0].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[1].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[2].Enabled = false;
                        MobNotifyIcon.ContextMenu.MenuItems[3].Enabled = false;
                        break;

                }

                // Runs after the switch so it overrides it: a Running service that cannot pause
                // ends with Pause disabled even though its case enabled it.
                if (!MobServiceController.CanPauseAndContinue)
                {

                    MobNotifyIcon.ContextMenu.MenuItems[1].Enabled = false;
                    MobNotifyIcon.ContextMenu.MenuItems[2].Enabled = false;

                }

            }

            catch (Exception ex)
            {

                throw ex;

            }

        }

        private static void SetIcon(string fileName)
        {
            Icon oldIcon = MobNotifyIcon.Icon;
            // The new icon is assigned before the old one is disposed, so the tray never refers to
            // a disposed icon. A missing file makes the Icon constructor throw, and that exception
            // propagates out of GetServiceStatus.
            MobNotifyIcon.Icon = new Icon(System.IO.Path.Combine(Application.StartupPath, fileName));
            if (oldIcon != null)
            {
                oldIcon.Dispose();
            }
        }

        #endregion

    }


}
