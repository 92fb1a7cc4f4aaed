/*
 * Holds static state shared across the application: the OLE DB connection, the cache of
 * file-signature results filled by SecurityManager, chart and application settings, culture
 * information and a list of threads. It also loads and saves the XML configuration file that sits
 * next to the executable. LoadAppSettingFile must run before SaveAppSettings or any reader of
 * xmlAppSetting, because the document is created only there.
 */
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional
{
    /// <summary>
    /// Contains all the global data used by the application
    /// </summary>
    public static class GlobalData
    {
        /// <summary>
        /// The connection is created without a connection string here, so it has to be configured
        /// before it is opened.
        /// </summary>
        static internal OleDbConnection mainDbConnection = new OleDbConnection();
        /// <summary>
        /// Keyed by file name with the default case-sensitive comparer, so the same path in a
        /// different casing is checked again.
        /// </summary>
        static internal Dictionary<string, FileSignatureInfo> verifiedSignatures = new Dictionary<string, FileSignatureInfo>();
        static internal DataTable binaryFileStructureDataTable;

        static public XmlDocument xmlAppSetting;
        static internal string helpFile;        
        static public Form mdiForm;

        public const int dualCursorStatisticsWidth = 440;
        public static ChartSettings chartSettings;
        public static ApplicationGlobalSettings globalSettings;

        static internal WindowsImpersonationContext impersonatedUser;
        static internal BatchDetail batchDetail;
        static internal bool needToCloseHandle = false;

        static internal CultureInfo systemCulture;

        static internal CultureInfo globalCultureInfo;

        public static string assignedAdmin;

        //Report setttings
        public static int rowsPerPage;
        public static int _est_rowsPerPage;

        static internal IList<Thread> _threads = new List<Thread>();

        /// <summary>
        /// Loads the AppSetting file
        /// </summary>
        public static void LoadAppSettingFile()
        {
            // Opens the AppSetting file
            xmlAppSetting = new XmlDocument();
            // Only a missing file is handled, and xmlAppSetting is then left as an empty document.
            // Malformed XML or access errors propagate to the caller.
            try
            {
                string urlAppSettingFile = Application.StartupPath + "\\applicationconfiguration.xml";
                xmlAppSetting.Load(urlAppSettingFile);
            }
            catch (FileNotFoundException ex)
            {
                string errorMessage = LanguageStringManager.GetNlsString("application_configuration_file_not_found");
                string errorTitle = LanguageStringManager.GetNlsString("file_not_found");
                Utility.ErrorMessageBox(errorMessage + " " + ex.Message, errorTitle);
            }
        }

        /// <summary>
        /// Waits about one second while pumping Windows messages with DoEvents, so the UI keeps
        /// repainting and handling input. The elapsed seconds are truncated to an int, so the loop
        /// ends only after at least one full second, and it keeps a CPU core busy until then.
        /// </summary>
        public static void DealTimer()
        {
            DateTime startTime;
            int timeGone;
            startTime = DateTime.Now;
            timeGone = 0;
            while (timeGone < 1)
            {
                timeGone = (int)DateTime.Now.Subtract(startTime).TotalSeconds;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Saves the application xml file
        /// </summary>
        public static void SaveAppSettings()
        {
            // Overwrites the same file that LoadAppSettingFile read, and throws if xmlAppSetting
            // is still null.
            xmlAppSetting.Save(Application.StartupPath + "\\applicationconfiguration.xml");
        }
    }
}
