/*
 * Runs a tray icon that shows the state of one Windows service and offers a context menu to stop,
 * pause, continue or start it. Main exits if another process with the same name is already
 * running. Otherwise it builds the service controller, the icon and the menu, starts a repeating
 * 5-second timer, and then runs a message loop with no form. Each timer tick calls
 * GetServiceStatus, which refreshes the status, swaps the tray icon and enables only the menu
 * items that fit that state. CreateMenu and GetServiceStatus share the menu item positions 0 to 3,
 * so their order must stay the same in both. Stop and Start go through a helper executable, while
 * Pause and Continue call the controller directly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Timer = System.Timers.Timer;

namespace ServiceController
{
    /// <summary>
    /// As a Visual Basic standard module, all members are static and together hold the single
    /// shared state of the tray program.
    /// </summary>
    [StandardModule]
    public sealed class modMain
    {
        #region Global Variables
        /// <summary>
        /// The tray icon whose Icon is replaced on each status read; it has no image until the
        /// first timer tick.
        /// </summary>
        private static NotifyIcon mobNotifyIcon;

        /// <summary>
        /// The tray menu; GetServiceStatus reaches its items by index, so their positions are part
        /// of the contract with CreateMenu.
        /// </summary>
        private static ContextMenu mobContextMenu
        {
            get
            {
                return _mobContextMenu;
            }
            // On a static member, Synchronized locks on the type, so concurrent assignments are
            // serialized.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mobContextMenu = value;
            }
        }
        [AccessedThroughProperty("mobContextMenu")]
        private static ContextMenu _mobContextMenu;

        private static Timer mobTimer
        {
            get
            {
                return _mobTimer;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler is detached from the old timer and attached to the new one, so only
                // the assigned timer raises mobTimer_Elapsed. Removal works because a new delegate
                // for the same static method compares equal to the one added.
                ElapsedEventHandler handler = new ElapsedEventHandler(mobTimer_Elapsed);
                if (_mobTimer != null)
                {
                    _mobTimer.Elapsed -= handler;
                }
                _mobTimer = value;
                if (_mobTimer != null)
                {
                    _mobTimer.Elapsed += handler;
                }
            }
        }
        [AccessedThroughProperty("mobTimer")]
        private static Timer _mobTimer;

        /// <summary>
        /// The controller used by the status read and by the Stop, Pause, Continue and Start
        /// handlers.
        /// </summary>
        private static WindowsServices.ServiceController mobServiceController;


        // The folder of this program, where its icon files lie.
        private static readonly string IconFolder = System.IO.Path.GetDirectoryName(typeof(modMain).Assembly.Location);
        #endregion

        #region Procedures And Functions

        [STAThread]
        public static void Main()
        {
            try
            {
                // A second copy leaves before creating any icon or timer and never enters
                // Application.Run.
                if (IsRunning() == true)
                {
                    System.Windows.Forms.Application.Exit();
                    return;
                }

                //Init controller
                mobServiceController = new WindowsServices.ServiceController("ftspro");

                //Init icon
                mobNotifyIcon = new NotifyIcon();
                // The icon stays hidden while the menu and timer are set up, then is shown just
                // before the loop starts.
                mobNotifyIcon.Visible = false;

                //Init Context Menu
                mobContextMenu = new ContextMenu();
                // The menu must be filled before the timer starts, because each tick indexes items
                // 0 to 3.
                CreateMenu();
                mobNotifyIcon.ContextMenu = mobContextMenu;

                //Create Timer
                SetUpTimer();

                //Show Icon
                mobNotifyIcon.Visible = true;

                //Start in task tray
                System.Windows.Forms.Application.Run();
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                // Any setup failure is shown in a critical message box, and EndApp then ends the
                // process.
                Interaction.MsgBox(exception.Message.ToString(), MsgBoxStyle.Critical);
                ProjectData.EndApp();
            }
        }

        private static void SetUpTimer()
        {
            try
            {
                // Assigning through the property hooks Elapsed. With AutoReset true and a 5000 ms
                // interval, the status is first read 5 seconds after Start and then every 5
                // seconds.
                mobTimer = new Timer();
                mobTimer.AutoReset = true;
                mobTimer.Interval = 5000;
                mobTimer.Start();
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void CreateMenu()
        {
            try
            {
                // Resulting indexes: Stop 0, Pause 1, Continue 2, Start 3, separator 4, About 5,
                // Exit 6.
                mobContextMenu.MenuItems.Add(new MenuItem("Stop", new EventHandler(StopService)));
                mobContextMenu.MenuItems.Add(new MenuItem("Pause", new EventHandler(PauseService)));
                mobContextMenu.MenuItems.Add(new MenuItem("Continue", new EventHandler(ContinueService)));
                mobContextMenu.MenuItems.Add(new MenuItem("Start", new EventHandler(StartService)));
                mobContextMenu.MenuItems.Add("-");
                mobContextMenu.MenuItems.Add(new MenuItem("About", new EventHandler(AboutBox)));
                mobContextMenu.MenuItems.Add(new MenuItem("Exit", new EventHandler(ExitController)));
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void GetServiceStatus()
        {
            try
            {
                // Refresh runs first so that Status and CanPauseAndContinue are read fresh on
                // every tick.
                mobServiceController.Refresh();
                // Each case loads a new Icon from file, so the old one is kept here and disposed
                // after the swap. Otherwise every 5-second tick would leave one more icon
                // undisposed.
                Icon previousIcon = mobNotifyIcon.Icon;
                // Example: Running enables only Stop and Pause, and Stopped enables only Start.
                // The four pending states reuse Paused.ico and disable all four actions until the
                // next tick.
                switch (mobServiceController.Status)
                {
                    case ServiceControllerStatus.Paused:
                        // Icon files are opened from the executable folder.
                        mobNotifyIcon.Icon = new Icon(System.IO.Path.Combine(IconFolder, "Paused.ico"));
                        mobContextMenu.MenuItems[0].Enabled = false;
                        mobContextMenu.MenuItems[1].Enabled = false;
                        mobContextMenu.MenuItems[2].Enabled = true;
                        mobContextMenu.MenuItems[3].Enabled = false;
                        break;
                    case ServiceControllerStatus.Running:
                        mobNotifyIcon.Icon = new Icon(System.IO.Path.Combine(IconFolder, "Running.ico"));
                        mobContextMenu.MenuItems[0].Enabled = true;
                        mobContextMenu.MenuItems[1].Enabled = true;
                        mobContextMenu.MenuItems[2].Enabled = false;
                        mobContextMenu.MenuItems[3].Enabled = false;
                        break;
                    case ServiceControllerStatus.Stopped:
                        mobNotifyIcon.Icon = new Icon(System.IO.Path.Combine(IconFolder, "Stopped.ico"));
                        mobContextMenu.MenuItems[0].Enabled = false;
                        mobContextMenu.MenuItems[1].Enabled = false;
                        mobContextMenu.MenuItems[2].Enabled = false;
                        mobContextMenu.MenuItems[3].Enabled = true;
                        break;
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.StopPending:
                    case ServiceControllerStatus.ContinuePending:
                    case ServiceControllerStatus.PausePending:
                        mobNotifyIcon.Icon = new Icon(System.IO.Path.Combine(IconFolder, "Paused.ico"));
                        mobContextMenu.MenuItems[0].Enabled = false;
                        mobContextMenu.MenuItems[1].Enabled = false;
                        mobContextMenu.MenuItems[2].Enabled = false;
                        mobContextMenu.MenuItems[3].Enabled = false;
                        break;
                }
                // The first tick finds no previous icon. Later ticks dispose the old icon only
                // when a different object replaced it.
                if (previousIcon != null && !ReferenceEquals(previousIcon, mobNotifyIcon.Icon))
                {
                    previousIcon.Dispose();
                }

                //Disable Pause and Continue, if service does not support it.
                if (mobServiceController.CanPauseAndContinue == false)
                {
                    mobContextMenu.MenuItems[1].Enabled = false;
                    mobContextMenu.MenuItems[2].Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void StopService(object sender, EventArgs e)
        {
            try
            {
                // Stopping requires Running and CanStop. The helper is launched with the argument
                // "stop" from the startup folder, not through the controller.
                if (mobServiceController.Status == ServiceControllerStatus.Running && mobServiceController.CanStop)
                {
                    Process processHandle = Process.Start(System.Windows.Forms.Application.StartupPath + "\\\\ServiceManagerEx.Exe", "stop");
                    // The menu's thread waits until the helper has finished and exited.
                    processHandle.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void PauseService(object sender, EventArgs e)
        {
            try
            {
                // Any status other than Paused qualifies, pending states included, as long as the
                // service reports that it can pause.
                if (mobServiceController.Status != ServiceControllerStatus.Paused && mobServiceController.CanPauseAndContinue)
                {
                    mobServiceController.Pause();
                }
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void ContinueService(object sender, EventArgs e)
        {
            try
            {
                // Continuing is allowed only from Paused; unlike Stop and Start, it calls the
                // controller directly rather than the helper.
                if (mobServiceController.Status == ServiceControllerStatus.Paused && mobServiceController.CanPauseAndContinue)
                {
                    mobServiceController.Continue();
                }
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void StartService(object sender, EventArgs e)
        {
            try
            {
                // Only a Stopped service is started; no capability flag is checked here.
                if (mobServiceController.Status == ServiceControllerStatus.Stopped)
                {
                    // Start also goes through the helper, with the same wait for it to exit
                    // as StopService.
                    Process processHandle = Process.Start(System.Windows.Forms.Application.StartupPath + "\\\\ServiceManagerEx.Exe", "start");
                    processHandle.WaitForExit();
                }
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void AboutBox(object sender, EventArgs e)
        {
            try
            {
                // The fixed about text is built and shown in an information box titled with the
                // controller name.
                StringBuilder suberror = new StringBuilder();
                suberror.Append("DataManager GarreriaPro Controller 1.0");
                Interaction.MsgBox(suberror.ToString(), MsgBoxStyle.Information, "GarreriaPro Controller");
                suberror = null;
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }

        private static void ExitController(object sender, EventArgs e)
        {
            try
            {
                // The timer stops first, so no tick touches the icon or controller after they are
                // disposed. The icon is hidden before disposal so it leaves the tray, and Exit
                // then ends the Application.Run loop in Main.
                mobTimer.Stop();
                mobTimer.Dispose();
                mobNotifyIcon.Visible = false;
                mobNotifyIcon.Dispose();
                mobServiceController.Dispose();
                System.Windows.Forms.Application.Exit();
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The mobTimer setter attaches this handler, and each tick re-reads the service state.
        /// </summary>
        public static void mobTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                GetServiceStatus();
            }
            catch (Exception ex)
            {
                Exception exception = ex;
                throw exception;
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Compares process names only. With this copy plus one earlier copy running,
        /// GetProcessesByName returns 2 entries, so the result is true; a lone copy finds only
        /// itself, so the result is false.
        /// </summary>
        private static bool IsRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();
            if (Process.GetProcessesByName(currentProcess.ProcessName).Length > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
