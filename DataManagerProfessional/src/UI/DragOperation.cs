/*
 * Takes a list of dropped file paths (FileList) and either imports them into the database on a
 * background worker or parses each one and opens it in a quick-view window under the main MDI
 * form. The import path disables both action buttons, shows the marquee bar and starts
 * backgroundWorker1; its completion handler reports any exception and then closes the form. The
 * quick-view path runs entirely on the UI thread and then shows up to two summary dialogs, one for
 * integrity failures and one for unsupported types, before closing. FileList must be filled before
 * either button is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.Utility;
using LogFileParser;

namespace DataManagerProfessional.UI
{
    public class DragOperation : Form
    {
        private IContainer components;
        private Button buttonImportFiles;
        private Button buttonQuickViewFiles;
        private Button buttonCancel;
        private GroupBox groupBox1;
        private ProgressBar progressBar1;
        private BackgroundWorker backgroundWorker1;

        /// <summary>
        /// Starts empty, so both actions do no per-file work if no paths are set. The setter stores
        /// the given list reference as is.
        /// </summary>
        private List<string> _fileList = new List<string>();

        public List<string> FileList
        {
            get { return _fileList; }
            set { _fileList = value; }
        }

        public DragOperation()
        {
            InitializeComponent();
        }

        private void buttonImportFiles_Click(object sender, EventArgs e)
        {
            progressBar1.Visible = true;
            buttonImportFiles.Enabled = false;
            buttonQuickViewFiles.Enabled = false;
            // Both buttons are disabled before RunWorkerAsync. A second click while the worker is
            // busy would make RunWorkerAsync throw, and quick view cannot run during an import.
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Import files into database
        /// </summary>
        private void ImportFiles()
        {
            int numOfImpFiles = 0, numOfInvFiles = 0;
            // The connection is kept in the shared GlobalData field rather than a local. It is
            // opened and closed on the worker thread around the whole import.
            GlobalData.mainDbConnection = DatabaseManager.OpenDatabaseConnection();

            FileImportEx fileImportEx = new FileImportEx();
            // The invalid and imported counts are never read, so the user is told nothing about
            // partial imports.
            fileImportEx.ImportFileToDatabase(_fileList, ref numOfInvFiles, ref numOfImpFiles);
            DatabaseManager.CloseDatabaseConnection(GlobalData.mainDbConnection);

        }

        /// <summary>
        /// Runs on a thread-pool thread, so it touches no controls. All UI updates are left to
        /// RunWorkerCompleted, which runs after this method.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            ImportFiles();

            // Cancellation is checked only after ImportFiles returns. A Cancel click therefore
            // does not stop an import in progress; it only marks the finished run as cancelled.
            if ((worker != null) && (worker.CancellationPending == true))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Left empty: the marquee bar needs no percentage, and nothing in this class calls
        /// ReportProgress.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Raised on the UI thread once DoWork ends, whether it finished, was cancelled or threw.
        /// e.Error holds any exception that escaped DoWork.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // First, handle the case where an exception was thrown.
            if (e.Error != null)
            {
                String msg = String.Format(LanguageStringManager.GetNlsString("error_occured") +
                    ": {0}", e.Error.Message);
                MessageBox.Show(msg);
            }

            progressBar1.Visible = false;
            // The form closes in every outcome, including error and cancel, so each instance
            // handles one drop.
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only sets CancellationPending; see DoWork for when that flag is read.
            backgroundWorker1.CancelAsync();
        }

        private void buttonQuickViewFiles_Click(object sender, EventArgs e)
        {
            // One flag is shared by all files and passed by reference to each parser, which
            // reports integrity through it. It is tested after every file.
            bool isDataIntegrityChecked = true;
            string invalidFileMsg = string.Empty;
            System.Collections.ArrayList failedImportFileList = new System.Collections.ArrayList();

            Cursor = Cursors.WaitCursor;
            System.Collections.ArrayList unSupportedFilesList = new System.Collections.ArrayList();

            foreach (string fileName in this._fileList)
            {
                FileInfo finfo = new FileInfo(fileName);

                // The detected type, not the file name, picks the parser. Each group of plain-CSV
                // and encrypted variants shares one parser and one NLS update.
                ArchivedFileTypes checkedFileType = FileTypeChecker.CheckFileType(fileName);
                DataTable dtNLS = null;

                switch (checkedFileType)
                {
                    case ArchivedFileTypes.CsvAuditLogFile:
                    case ArchivedFileTypes.EncryptedAuditLogFile:
                    case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
                        dtNLS = AuditLogParser.ParseFile(fileName, ref isDataIntegrityChecked);
                        global::DataManagerProfessional.Utility.UpdateNlsForAuditLog(dtNLS);
                        break;

                    case ArchivedFileTypes.CsvAlarmLogFile:
                    case ArchivedFileTypes.EncryptedAlarmLogFile:
                    case ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile:
                        dtNLS = AlarmLogParser.ParseFile(fileName, ref isDataIntegrityChecked);
                        global::DataManagerProfessional.Utility.UpdateNlsForAlarmLog(dtNLS);
                        break;

                    case ArchivedFileTypes.CsvTotalizerLogFile:
                    case ArchivedFileTypes.EncryptedTotalizerLogFile:
                    case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
                        dtNLS = TotalizerLogParser.ParseFile(fileName, ref isDataIntegrityChecked);
                        global::DataManagerProfessional.Utility.UpdateNlsForTotalizerLog(dtNLS);
                        break;

                    case ArchivedFileTypes.EncryptedBatchLogFile:
                    case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
                        dtNLS = BatchLogParser.ParseFile(fileName, ref isDataIntegrityChecked);
                        global::DataManagerProfessional.Utility.UpdateNlsForBatchLog(dtNLS);
                        break;

                    default:
                        dtNLS = null;
                        break;
                }

                // A null table, from an unrecognised type or a parser that returned null, sends
                // the full path to the unsupported list instead of opening a window.
                if (dtNLS == null)
                {
                    unSupportedFilesList.Add(fileName);
                }
                else
                {
                    QuickViewLogFiles quickViewLogFiles = new QuickViewLogFiles(dtNLS);
                    quickViewLogFiles.FileName = fileName;
                    // Each table opens as its own non-modal MDI child of the main form, so three
                    // supported files give three windows.
                    quickViewLogFiles.MdiParent = GlobalData.mdiForm;
                    quickViewLogFiles.Show();
                    quickViewLogFiles.Tag = fileName;
                }

                if (isDataIntegrityChecked == false)
                {
                    // Show a message stating file not imported due to invalid data
                    FailedImports failedImport;
                    // FailedImports is a value type: its fields are assigned without new, it is
                    // boxed into the ArrayList, and it is unboxed by the cast below. Only the
                    // short name is kept, e.g. C:\logs\a.csv becomes a.csv.
                    failedImport.fileName = finfo.Name;
                    failedImport.errorMessage = LanguageStringManager.GetNlsString("data_integrity_invalid");
                    failedImportFileList.Add(failedImport);
                }
            }

            Cursor = Cursors.Default;
            progressBar1.Visible = false;

            if (failedImportFileList.Count != 0)
            {
                // The detail text is a header line, a dashed rule and a blank line, then one block
                // per failed file. Each block is a name line and a cause line followed by a blank
                // line, so two failures give two blocks.
                invalidFileMsg = invalidFileMsg + Environment.NewLine +
                                    LanguageStringManager.GetNlsString("following_files_have_invalid_data_integrity") + ":" +
                                    Environment.NewLine;
                invalidFileMsg = invalidFileMsg + "----------------------------------------------------------" +
                                    Environment.NewLine + Environment.NewLine;
                for (int i = 0; i < failedImportFileList.Count; i++)
                {
                    FailedImports failed = (FailedImports)failedImportFileList[i];
                    string fileName = LanguageStringManager.GetNlsString("file_name") + ": " + failed.fileName + Environment.NewLine;
                    string cause = LanguageStringManager.GetNlsString("cause") + ": " + failed.errorMessage;
                    invalidFileMsg = invalidFileMsg + fileName + cause +
                                        Environment.NewLine + Environment.NewLine;
                }

                MessageBoxDialog mBox = new MessageBoxDialog();
                string errMsg = LanguageStringManager.GetNlsString("data_integrity_invalid");
                mBox.Message = errMsg;
                mBox.DetailedMessage = invalidFileMsg;
                mBox.Text = LanguageStringManager.GetNlsString("quick_view");
                mBox.ShowDialog();
            }

            // This dialog follows the integrity dialog; both are modal. It lists full paths, one
            // per line.
            if (unSupportedFilesList.Count != 0)
            {
                string unSupportedFilesMsg = LanguageStringManager.GetNlsString("files_not_supported_for_quickview") + ": " +
                                               Environment.NewLine + Environment.NewLine;

                for (int i = 0; i < unSupportedFilesList.Count; i++)
                {
                    string unSupportedFile = unSupportedFilesList[i] + Environment.NewLine;
                    unSupportedFilesMsg += unSupportedFile;
                }

                MessageBoxDialog mBox = new MessageBoxDialog();
                string errMsg = LanguageStringManager.GetNlsString("some_files_invalid_for_quickview");
                mBox.Message = errMsg;
                mBox.DetailedMessage = unSupportedFilesMsg;
                mBox.Text = LanguageStringManager.GetNlsString("error");
                mBox.ShowDialog();
            }

            // Quick-view windows stay open after this form closes, because their parent is the MDI
            // form, not this one.
            this.Close();
        }

        private void DragOperation_Load(object sender, EventArgs e)
        {
            SetLabels();
        }

        /// <summary>
        /// Replaces the designer's fixed captions with localized strings when the form loads.
        /// </summary>
        private void SetLabels()
        {
            this.Text = LanguageStringManager.GetNlsString("drag_operation");
            buttonImportFiles.Text = LanguageStringManager.GetNlsString("import_files");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
            buttonQuickViewFiles.Text = LanguageStringManager.GetNlsString("quick_view_log_files");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Cancel button is also the form's CancelButton, so Esc runs the same handler. The
        /// worker allows cancellation; without that setting CancelAsync would throw
        /// InvalidOperationException.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonImportFiles = new Button();
            this.buttonQuickViewFiles = new Button();
            this.buttonCancel = new Button();
            this.groupBox1 = new GroupBox();
            this.progressBar1 = new ProgressBar();
            this.backgroundWorker1 = new BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // buttonImportFiles
            //
            this.buttonImportFiles.Location = new Point(23, 15);
            this.buttonImportFiles.Name = "buttonImportFiles";
            this.buttonImportFiles.Size = new Size(308, 32);
            this.buttonImportFiles.TabIndex = 0;
            this.buttonImportFiles.Text = "Import Files";
            this.buttonImportFiles.UseVisualStyleBackColor = true;
            this.buttonImportFiles.Click += new EventHandler(this.buttonImportFiles_Click);
            //
            // buttonQuickViewFiles
            //
            this.buttonQuickViewFiles.Location = new Point(23, 53);
            this.buttonQuickViewFiles.Name = "buttonQuickViewFiles";
            this.buttonQuickViewFiles.Size = new Size(308, 32);
            this.buttonQuickViewFiles.TabIndex = 1;
            this.buttonQuickViewFiles.Text = "Quick View Log Files";
            this.buttonQuickViewFiles.UseVisualStyleBackColor = true;
            this.buttonQuickViewFiles.Click += new EventHandler(this.buttonQuickViewFiles_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(263, 124);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(95, 28);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.buttonQuickViewFiles);
            this.groupBox1.Controls.Add(this.buttonImportFiles);
            this.groupBox1.Location = new Point(3, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(355, 99);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            //
            // progressBar1
            //
            this.progressBar1.Location = new Point(26, 124);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(166, 18);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 4;
            this.progressBar1.Visible = false;
            //
            // backgroundWorker1
            //
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            //
            // DragOperation
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(370, 158);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DragOperation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Drag Operation";
            this.Load += new EventHandler(this.DragOperation_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
