using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro_Utility;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Numbers the charts: BatchLog adds one to the count and keeps it in the chart's Tag.
    /// </summary>
    public delegate int ChildFormCounter();

    /// <summary>
    /// Switches the main window in or out of full screen; a chart passes its ParentForm.
    /// </summary>
    public delegate void FullScreenShowUpHiDataChart(Form parent);

    /// <summary>
    /// Tells a chart, when it loads, whether the main window is in full screen.
    /// </summary>
    public delegate bool FullScreenFlag(Form parent);

    /// <summary>
    /// The MDI main window. It loads at start what no other class sets: the database locations
    /// from settings.mdb, the binary file layouts from structure.mdb, the read limits, the
    /// culture, the administrator and the month names. Its menu opens the screens; files dropped on
    /// it go to DragOperation (import or quick view); once shown, it runs the start-up prompts that
    /// the settings switch on.
    /// </summary>
    public class DataManagerProfessional : Form
    {
        private Panel panel1;
        private Label labelTitle;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem showAllSchedulesToolStripMenuItem;
        private ToolStripMenuItem addScheduleToolStripMenuItem;
        private ToolStripMenuItem timeSynchronizationToolStripMenuItem;
        private ToolStripMenuItem applicationSettingsToolStripMenuItem;
        private ToolStripMenuItem changeAdministratorToolStripMenuItem;
        private ToolStripMenuItem chartToolStripMenuItem;
        private ToolStripMenuItem newChartToolStripMenuItem;
        private ToolStripMenuItem openChartToolStripMenuItem;
        private ToolStripMenuItem openPackageToolStripMenuItem;
        private ToolStripMenuItem quickViewToolStripMenuItem;
        private ToolStripMenuItem fileImportToolStripMenuItem;
        private ToolStripMenuItem removeDataToolStripMenuItem;
        private ToolStripMenuItem batchLogToolStripMenuItem;

        public DataManagerProfessional()
        {
            InitializeComponent();
            GlobalData.mdiForm = this;
            LoadStartupValues();
        }

        /// <summary>
        /// Started with a saved chart (.pro) or package (.pkg), which opens once the window shows.
        /// </summary>
        public DataManagerProfessional(string path)
            : this()
        {
            Shown += delegate { ShowChart(ChartOf(path)); };
        }

        /// <summary>
        /// Reads the values nothing else sets. The database location comes from settings.mdb
        /// (one row: database and backup locations with their share credentials, passwords
        /// encrypted); without a location there is no structure database to read.
        /// </summary>
        private void LoadStartupValues()
        {
            OleDbConnection connection = DatabaseManager.OpenSettingsDatabase();
            DataTable settings = new DataTable();
            new OleDbDataAdapter("SELECT * FROM Settings", connection).Fill(settings);
            DatabaseManager.CloseDatabaseConnection(connection);
            DataRow row = settings.Rows[0];
            DatabaseParameters.databaseLocation = row[0].ToString();
            DatabaseParameters.databaseBackupLocation = row[1].ToString();
            DatabaseParameters.databaseLocationUserName = row[2].ToString();
            DatabaseParameters.databaseLocationPassword = string.IsNullOrEmpty(row[3].ToString()) ? string.Empty : DecryptEncryptManager.Decrypt(row[3].ToString());
            DatabaseParameters.backupLocationUserName = row[4].ToString();
            DatabaseParameters.backupLocationPassword = string.IsNullOrEmpty(row[5].ToString()) ? string.Empty : DecryptEncryptManager.Decrypt(row[5].ToString());

            if (!string.IsNullOrEmpty(DatabaseParameters.databaseLocation) && IsDatabaseLocationReachable())
                GlobalData.binaryFileStructureDataTable = StructureDatabase.GetFileStructureDetailsFromDb();

            GlobalData.globalSettings.MaximumRecordsRead = Properties.Settings.Default.PointsToLoad;
            GlobalData.globalSettings.MaximumDataRange = Properties.Settings.Default.PointsInDataRange;
            GlobalData.globalCultureInfo = Thread.CurrentThread.CurrentUICulture;
            GlobalData.assignedAdmin = ConfigurationManager.AppSettings["AdminUser"];
            CultureSupport.GlobalMonthsList = Utility.GetAllCulturesFromLanguages();
        }

        /// <summary>
        /// A database on a \\server\share is reachable when the share's folder can be seen.
        /// </summary>
        private static bool IsDatabaseLocationReachable()
        {
            return !DatabaseParameters.databaseLocation.StartsWith(@"\\", StringComparison.Ordinal) || Directory.Exists(DatabaseParameters.databaseLocation);
        }

        /// <summary>
        /// The start-up prompts, each as its setting says: the database share cannot be reached,
        /// no administrator is assigned, and the schedule list before the schedules run.
        /// </summary>
        private void DataManagerProfessional_Shown(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.PromptForNetworkUnavailability && !IsDatabaseLocationReachable())
            {
                var networkUnavailable = new NetworkAvailability(false)
                {
                    Title = LanguageStringManager.GetNlsString("no_network_connection_detected"),
                    Message = LanguageStringManager.GetNlsString("could_not_open_database")
                };
                networkUnavailable.ShowDialog(this);
            }
            if (Properties.Settings.Default.ShowAssignAdminDialog && string.IsNullOrEmpty(GlobalData.assignedAdmin))
            {
                new ChangeAdministrator().ShowDialog(this);
            }
            if (Properties.Settings.Default.ShowScheduledList)
            {
                showAllSchedulesToolStripMenuItem_Click(sender, e);
            }
        }

        private void showAllSchedulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ShowAllSchedules { MdiParent = this }.Show();
        }

        private void addScheduleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AddSchedule().ShowDialog(this);
        }

        private void timeSynchronizationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new TimeSynchronization().ShowDialog(this);
        }

        private void applicationSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ApplicationSettings().ShowDialog(this);
        }

        private void changeAdministratorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ChangeAdministrator().ShowDialog(this);
        }

        /// <summary>
        /// The charts open in the window, which BatchLog uses to number a new one.
        /// </summary>
        private int ChildFormCount()
        {
            return MdiChildren.Length;
        }

        /// <summary>
        /// Switches the window between full screen (no border) and its normal frame.
        /// </summary>
        private void FullScreenShowUp(Form parent)
        {
            bool fullScreen = parent.FormBorderStyle != FormBorderStyle.None;
            parent.WindowState = FormWindowState.Normal;
            parent.FormBorderStyle = fullScreen ? FormBorderStyle.None : FormBorderStyle.Sizable;
            parent.WindowState = FormWindowState.Maximized;
        }

        private bool IsFullScreen(Form parent)
        {
            return parent.FormBorderStyle == FormBorderStyle.None;
        }

        /// <summary>
        /// Opens a new chart window: it asks for the chart (CreateChart) as it loads and closes
        /// again when that is cancelled.
        /// </summary>
        private void newChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChart(new HiDataChart { IsCreateChart = true });
        }

        private void ShowChart(HiDataChart hiDataChart)
        {
            hiDataChart.fullScreenShowUpHiDataChart = FullScreenShowUp;
            hiDataChart.fullScreenFlag = IsFullScreen;
            hiDataChart.Tag = (ChildFormCount() + 1).ToString();
            hiDataChart.MdiParent = this;
            panel1.Visible = false;
            hiDataChart.Show();
        }

        /// <summary>
        /// The chart window of a saved chart (.pro), which opens through the licence check, or of a
        /// package (.pkg).
        /// </summary>
        internal static HiDataChart ChartOf(string path)
        {
            HiDataChart hiDataChart = new HiDataChart { ChartFileName = path };
            if (path.EndsWith(".pkg", StringComparison.Ordinal))
            {
                hiDataChart.hiDataChartFlags.isOpenPackage = true;
            }
            else
            {
                hiDataChart.IsOpenChart = true;
                hiDataChart.InstantKeyCheckForTemplates();
            }
            return hiDataChart;
        }

        private void openChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Filter = (sender == openChartToolStripMenuItem ? "Chart File (*.pro)|*.pro" : "Package File (*.pkg)|*.pkg") };
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                ShowChart(ChartOf(openFileDialog.FileName));
        }

        /// <summary>
        /// Quick view: the chart asks for the channel files it shows.
        /// </summary>
        private void quickViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowChart(new HiDataChart { IsQuickView = true });
        }

        private void fileImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FileImportEx().ShowDialog(this);
        }

        private void removeDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new RemoveData().ShowDialog(this);
        }

        /// <summary>
        /// The batch log dialog opens each chart it creates in this window.
        /// </summary>
        private void batchLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var batchLog = new BatchLog();
            batchLog.ChildFormCount = ChildFormCount;
            batchLog.FullScreenShowUpHiDataChart = FullScreenShowUp;
            batchLog.FullScreenFlag = IsFullScreen;
            batchLog.ShowDialog(this);
        }

        private void DataManagerProfessional_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void DataManagerProfessional_DragDrop(object sender, DragEventArgs e)
        {
            new DragOperation { FileList = new List<string>((string[])e.Data.GetData(DataFormats.FileDrop)) }.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelTitle = new Label();
            this.menuStrip1 = new MenuStrip();
            this.showAllSchedulesToolStripMenuItem = new ToolStripMenuItem();
            this.addScheduleToolStripMenuItem = new ToolStripMenuItem();
            this.timeSynchronizationToolStripMenuItem = new ToolStripMenuItem();
            this.applicationSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.changeAdministratorToolStripMenuItem = new ToolStripMenuItem();
            this.chartToolStripMenuItem = new ToolStripMenuItem();
            this.newChartToolStripMenuItem = new ToolStripMenuItem();
            this.openChartToolStripMenuItem = new ToolStripMenuItem();
            this.openPackageToolStripMenuItem = new ToolStripMenuItem();
            this.quickViewToolStripMenuItem = new ToolStripMenuItem();
            this.fileImportToolStripMenuItem = new ToolStripMenuItem();
            this.removeDataToolStripMenuItem = new ToolStripMenuItem();
            this.batchLogToolStripMenuItem = new ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1: a menu item per screen, with the screen's own text.
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.showAllSchedulesToolStripMenuItem, this.addScheduleToolStripMenuItem, this.timeSynchronizationToolStripMenuItem,
                this.applicationSettingsToolStripMenuItem, this.changeAdministratorToolStripMenuItem,
                this.fileImportToolStripMenuItem, this.removeDataToolStripMenuItem,
                this.batchLogToolStripMenuItem });
            this.menuStrip1.LayoutStyle = ToolStripLayoutStyle.Flow;
            this.menuStrip1.Name = "menuStrip1";
            this.showAllSchedulesToolStripMenuItem.Name = "showAllSchedulesToolStripMenuItem";
            this.showAllSchedulesToolStripMenuItem.Text = LanguageStringManager.GetNlsString("show_all_schedules");
            this.showAllSchedulesToolStripMenuItem.Click += new EventHandler(this.showAllSchedulesToolStripMenuItem_Click);
            this.addScheduleToolStripMenuItem.Name = "addScheduleToolStripMenuItem";
            this.addScheduleToolStripMenuItem.Text = LanguageStringManager.GetNlsString("add_schedule_menu");
            this.addScheduleToolStripMenuItem.Click += new EventHandler(this.addScheduleToolStripMenuItem_Click);
            this.timeSynchronizationToolStripMenuItem.Name = "timeSynchronizationToolStripMenuItem";
            this.timeSynchronizationToolStripMenuItem.Text = LanguageStringManager.GetNlsString("recorder_time_synchronization");
            this.timeSynchronizationToolStripMenuItem.Click += new EventHandler(this.timeSynchronizationToolStripMenuItem_Click);
            this.applicationSettingsToolStripMenuItem.Name = "applicationSettingsToolStripMenuItem";
            this.applicationSettingsToolStripMenuItem.Text = LanguageStringManager.GetNlsString("application_settings");
            this.applicationSettingsToolStripMenuItem.Click += new EventHandler(this.applicationSettingsToolStripMenuItem_Click);
            this.changeAdministratorToolStripMenuItem.Name = "changeAdministratorToolStripMenuItem";
            this.changeAdministratorToolStripMenuItem.Text = LanguageStringManager.GetNlsString("change_administrator");
            this.changeAdministratorToolStripMenuItem.Click += new EventHandler(this.changeAdministratorToolStripMenuItem_Click);
            this.fileImportToolStripMenuItem.Name = "fileImportToolStripMenuItem";
            this.fileImportToolStripMenuItem.Text = LanguageStringManager.GetNlsString("file_import");
            this.fileImportToolStripMenuItem.Click += new EventHandler(this.fileImportToolStripMenuItem_Click);
            this.removeDataToolStripMenuItem.Name = "removeDataToolStripMenuItem";
            this.removeDataToolStripMenuItem.Text = LanguageStringManager.GetNlsString("remove_data");
            this.removeDataToolStripMenuItem.Click += new EventHandler(this.removeDataToolStripMenuItem_Click);
            this.batchLogToolStripMenuItem.Name = "batchLogToolStripMenuItem";
            this.batchLogToolStripMenuItem.Text = LanguageStringManager.GetNlsString("batch_log_menu");
            this.batchLogToolStripMenuItem.Click += new EventHandler(this.batchLogToolStripMenuItem_Click);
            //
            // labelTitle
            //
            this.labelTitle.Dock = DockStyle.Fill;
            this.labelTitle.Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Text = LanguageStringManager.GetNlsString("datamanagerpro");
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            //
            // panel1: the title band, hidden by BatchLog when a chart opens.
            //
            this.panel1.Controls.Add(this.labelTitle);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(800, 48);
            //
            // menuStrip1: Chart, New chart, Open chart, Open package, Quick view.
            //
            this.newChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("new_chart");
            this.newChartToolStripMenuItem.Click += new EventHandler(this.newChartToolStripMenuItem_Click);
            this.openChartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("open_chart");
            this.openChartToolStripMenuItem.Click += new EventHandler(this.openChartToolStripMenuItem_Click);
            this.openPackageToolStripMenuItem.Text = LanguageStringManager.GetNlsString("open_chart_package");
            this.openPackageToolStripMenuItem.Click += new EventHandler(this.openChartToolStripMenuItem_Click);
            this.quickViewToolStripMenuItem.Text = LanguageStringManager.GetNlsString("quick_view");
            this.quickViewToolStripMenuItem.Click += new EventHandler(this.quickViewToolStripMenuItem_Click);
            this.chartToolStripMenuItem.Text = LanguageStringManager.GetNlsString("chart_menu");
            this.chartToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.newChartToolStripMenuItem, this.openChartToolStripMenuItem, this.openPackageToolStripMenuItem, this.quickViewToolStripMenuItem });
            this.menuStrip1.Items.Add(this.chartToolStripMenuItem);
            //
            // DataManagerProfessional
            //
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.IsMdiContainer = true;
            // Files are dropped on the MDI client area, which covers the window's client area.
            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(this.DataManagerProfessional_DragEnter);
            this.DragDrop += new DragEventHandler(this.DataManagerProfessional_DragDrop);
            foreach (Control control in this.Controls)
            {
                if (control is MdiClient)
                {
                    control.AllowDrop = true;
                    control.DragEnter += new DragEventHandler(this.DataManagerProfessional_DragEnter);
                    control.DragDrop += new DragEventHandler(this.DataManagerProfessional_DragDrop);
                }
            }
            this.Name = "DataManagerProfessional";
            this.Text = LanguageStringManager.GetNlsString("datamanagerpro");
            this.WindowState = FormWindowState.Maximized;
            this.Shown += new EventHandler(this.DataManagerProfessional_Shown);
            this.panel1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
