using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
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
    /// it go to DragOperation (import or quick view).
    /// </summary>
    public class DataManagerProfessional : Form
    {
        private Panel panel1;
        private Label labelTitle;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileImportToolStripMenuItem;
        private ToolStripMenuItem quickViewLogFilesToolStripMenuItem;
        private ToolStripMenuItem removeDataToolStripMenuItem;

        public DataManagerProfessional()
        {
            InitializeComponent();
            GlobalData.mdiForm = this;
            LoadStartupValues();
        }

        /// <summary>
        /// Started with a saved chart (.pro) or package (.pkg); it opens in a chart window once
        /// HiDataChart is in the build.
        /// </summary>
        public DataManagerProfessional(string path)
            : this()
        {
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

            if (!string.IsNullOrEmpty(DatabaseParameters.databaseLocation))
                GlobalData.binaryFileStructureDataTable = StructureDatabase.GetFileStructureDetailsFromDb();

            GlobalData.globalSettings.MaximumRecordsRead = Convert.ToInt32(ConfigurationManager.AppSettings["MaximumRecordsRead"]);
            GlobalData.globalSettings.MaximumDataRange = Convert.ToInt32(ConfigurationManager.AppSettings["MaximumDataRange"]);
            GlobalData.globalCultureInfo = Thread.CurrentThread.CurrentUICulture;
            GlobalData.assignedAdmin = ConfigurationManager.AppSettings["AdminUser"];
            CultureSupport.GlobalMonthsList = Utility.GetAllCulturesFromLanguages();
        }

        private void fileImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FileImportEx().ShowDialog(this);
        }

        /// <summary>
        /// The log files chosen here go to DragOperation as dropped files do.
        /// </summary>
        private void quickViewLogFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog { Multiselect = true };
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                ShowDragOperation(openFileDialog.FileNames);
        }

        private void removeDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new RemoveData().ShowDialog(this);
        }

        private void DataManagerProfessional_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void DataManagerProfessional_DragDrop(object sender, DragEventArgs e)
        {
            ShowDragOperation((string[])e.Data.GetData(DataFormats.FileDrop));
        }

        private void ShowDragOperation(string[] files)
        {
            new DragOperation { FileList = new List<string>(files) }.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.labelTitle = new Label();
            this.menuStrip1 = new MenuStrip();
            this.fileImportToolStripMenuItem = new ToolStripMenuItem();
            this.quickViewLogFilesToolStripMenuItem = new ToolStripMenuItem();
            this.removeDataToolStripMenuItem = new ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // menuStrip1: a menu item per screen, with the screen's own text.
            //
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileImportToolStripMenuItem, this.quickViewLogFilesToolStripMenuItem, this.removeDataToolStripMenuItem });
            this.menuStrip1.Name = "menuStrip1";
            this.fileImportToolStripMenuItem.Name = "fileImportToolStripMenuItem";
            this.fileImportToolStripMenuItem.Text = LanguageStringManager.GetNlsString("file_import");
            this.fileImportToolStripMenuItem.Click += new EventHandler(this.fileImportToolStripMenuItem_Click);
            this.quickViewLogFilesToolStripMenuItem.Name = "quickViewLogFilesToolStripMenuItem";
            this.quickViewLogFilesToolStripMenuItem.Text = LanguageStringManager.GetNlsString("quick_view_log_files");
            this.quickViewLogFilesToolStripMenuItem.Click += new EventHandler(this.quickViewLogFilesToolStripMenuItem_Click);
            this.removeDataToolStripMenuItem.Name = "removeDataToolStripMenuItem";
            this.removeDataToolStripMenuItem.Text = LanguageStringManager.GetNlsString("remove_data");
            this.removeDataToolStripMenuItem.Click += new EventHandler(this.removeDataToolStripMenuItem_Click);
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
            // DataManagerProfessional
            //
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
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
            this.panel1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
