/*
 * Starts the Windows Forms application. If another process with the same name is found, it shows a
 * localized error and exits. Otherwise it sets the UI culture and points the resource managers of
 * the data access, FTP and logging libraries at the DataManagerResources assembly. It then runs
 * the main form. Any command-line arguments are joined with single spaces into one string for the
 * form's constructor.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using FileTransferProtocol;
using LogManager;
using DataAccess = DataManagerPro.DataAccess;

namespace DataManagerProfessional.Classes
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            String culture;
            if (RunningInstance() != null)
            {
                // A missing or empty SelectedLanguage setting keeps the thread's current culture
                // as the UI culture.
                culture = ConfigurationManager.AppSettings["SelectedLanguage"];
                Thread.CurrentThread.CurrentUICulture = String.IsNullOrEmpty(culture)
                    ? Thread.CurrentThread.CurrentCulture
                    : new CultureInfo(culture);
                // Resources are loaded here before the message lookups below, because the later
                // setup runs only when no other instance is found.
                LanguageStringManager.resourceManager =
                    new ResourceManager("DataManagerResources.ResourceDMP",
                        Assembly.Load("DataManagerResources"));
                MessageBox.Show(
                    LanguageStringManager.GetNlsString("cannot_run_multiple_instance_of_datamanagerpro"),
                    LanguageStringManager.GetNlsString("datamanagerpro"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Unhandled exceptions on the UI thread are shown in a message box instead of ending
            // the application.
            Application.ThreadException += Application_ThreadException;
            culture = ConfigurationManager.AppSettings["SelectedLanguage"];
            Thread.CurrentThread.CurrentUICulture = String.IsNullOrEmpty(culture)
                ? Thread.CurrentThread.CurrentCulture
                : new CultureInfo(culture);
            DataAccess.Utility.LanguageStringManager.resourceManager =
                new ResourceManager("DataManagerResources.ResourceDMP",
                    Assembly.Load("DataManagerResources"));
            // Each library gets its own ResourceManager over the same resource set.
            FtpClient.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP",
                Assembly.Load("DataManagerResources"));
            ApplicationLog.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP",
                Assembly.Load("DataManagerResources"));
            if (args.Length == 0)
            {
                Application.Run(new DataManagerProfessional.UI.DataManagerProfessional());
            }
            else
            {
                StringBuilder sArg = new StringBuilder();
                foreach (string s in args)
                {
                    sArg.Append(s);
                    sArg.Append(" ");
                }

                string tmp = sArg.ToString();
                // Every argument is followed by a space, so the last character is dropped:
                // arguments a and b give "a b ", trimmed to "a b".
                tmp = tmp.Substring(0, tmp.Length - 1);

                Application.Run(new DataManagerProfessional.UI.DataManagerProfessional(tmp));
            }
        }

        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Searches processes that share this executable's name. The first one with a different
            // Id is returned when the assembly-location check passes; otherwise the method returns
            // null.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == current.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }

            return null;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Utility.ErrorMessageBox(e.Exception.Message);
        }
    }
}
