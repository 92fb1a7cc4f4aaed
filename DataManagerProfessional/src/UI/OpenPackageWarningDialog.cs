/*
 * Lists a package's channel files with their path and status and lets the user either disable
 * daylight savings or locate each file. A row starts as valid when its file exists at the package
 * path and as not verified otherwise. Browsing sets a path and marks the row valid or invalid, and
 * OK is enabled only when import is chosen and no row is invalid or unverified, or when disable is
 * chosen. On OK the choice is stored and, when importing, located files missing from their package
 * paths are copied there; callers then read IsCancel and IsDisableDaylightSavings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.BusinessLogic.DTO;

namespace DataManagerProfessional.UI
{
    public partial class OpenPackageWarningDialog : Form
    {
        readonly List<string> _packageChannelFilepaths;
        private bool _isDisableDaylightSavings;
        /// <summary>
        /// Set true on load and cleared only by OK, so closing the dialog any other way leaves it
        /// true.
        /// </summary>
        private bool _isCancel;

        public bool IsDisableDaylightSavings
        {
            get { return _isDisableDaylightSavings; }
            set { _isDisableDaylightSavings = value; }
        }

        public bool IsCancel
        {
            get { return _isCancel; }
            set { _isCancel = value; }
        }

        /// <summary>
        /// Status texts written into column 3. EnableOKButton compares cells against these same
        /// strings, so every status must come from them.
        /// </summary>
        private string _valid = LanguageStringManager.GetNlsString("valid");
        private string _invalid = LanguageStringManager.GetNlsString("invalid");
        private string _notVerified = LanguageStringManager.GetNlsString("not_verified");

        public OpenPackageWarningDialog(List<string> packageChannelFilepaths)
        {
            InitializeComponent();
            _packageChannelFilepaths = packageChannelFilepaths;
        }

        private void OpenPackageWarningDialog_Load(object sender, EventArgs e)
        {
            _isCancel = true;
            SetLabels();
            LoadImportChannelInformation();
            // The grid starts disabled to match the disable-daylight-savings radio button, which
            // starts checked.
            EnableDataGridControl(false);
        }

        private void radioButtonImportChannelfiles_CheckedChanged(object sender, EventArgs e)
        {
            EnableDataGridControl(radioButtonImportChannelfiles.Checked);
            EnableOKButton();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            _isDisableDaylightSavings = radioButtonDisableDaylightSavings.Checked;
            if (!_isDisableDaylightSavings)
            {
                CopyChannelfiles();
            }
            _isCancel = false;
            Close();
        }

        private void dataGridImportChannels_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 2 is Browse. RowIndex -1 is the header row, which is ignored.
            if (e.RowIndex >= 0 && e.ColumnIndex == 2)
            {
                string originalFileName = Convert.ToString(dataGridImportChannels.Rows[e.RowIndex].Cells[0].Value);
                string extension = Path.GetExtension(originalFileName);
                OpenFileDialog fileDialog = new OpenFileDialog()
                {
                    Filter = "File (*" + extension + ")|*" + extension + "|All Files (*.B*;*.V*;*.D*;*.DX0)|*.B*;*.V*;*.D*;*.DX0",
                    FileName = originalFileName,
                };

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only the file name is compared, ignoring case. For CH01.B01, picking
                    // ch01.b01 from any folder is valid; any other name is invalid, but its path
                    // is still stored.
                    string status = Path.GetFileName(fileDialog.FileName).ToLower().Equals(originalFileName.ToLower())
                         ? _valid
                         : _invalid;
                    dataGridImportChannels.Rows[e.RowIndex].Cells[1].Value = fileDialog.FileName;
                    dataGridImportChannels.Rows[e.RowIndex].Cells[3].Value = status;
                }
                // Also runs when the file dialog is cancelled, so the button always reflects the
                // current statuses.
                EnableOKButton();
            }
        }

        internal void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("warning");
            labelChannelFilesNotAvailable.Text = LanguageStringManager.GetNlsString("channel_files_are_not_available_in_the_system");
            radioButtonDisableDaylightSavings.Text = LanguageStringManager.GetNlsString("disable_daylight_savings");
            radioButtonImportChannelfiles.Text = LanguageStringManager.GetNlsString("import_the_channel_files");
            buttonOK.Text = LanguageStringManager.GetNlsString("ok");            
        }
        
        private void EnableDataGridControl(bool isEnable)
        {
            dataGridImportChannels.Enabled = isEnable;
        }

        private void LoadImportChannelInformation()
        {
            // Selection colours copy the normal ones, so a selected row looks unselected.
            dataGridImportChannels.DefaultCellStyle.SelectionBackColor = dataGridImportChannels.DefaultCellStyle.BackColor;
            dataGridImportChannels.DefaultCellStyle.SelectionForeColor = dataGridImportChannels.DefaultCellStyle.ForeColor;
            // Weights of 23, 55, 8 and 15 split the filled width roughly as percentages.
            dataGridImportChannels.Columns[0].FillWeight = 23;
            dataGridImportChannels.Columns[1].FillWeight = 55;
            dataGridImportChannels.Columns[2].FillWeight = 8;
            dataGridImportChannels.Columns[3].FillWeight = 15;
            dataGridImportChannels.Columns[0].HeaderText = LanguageStringManager.GetNlsString("filename");
            dataGridImportChannels.Columns[1].HeaderText = LanguageStringManager.GetNlsString("path");
            dataGridImportChannels.Columns[2].HeaderText = LanguageStringManager.GetNlsString("browse");
            dataGridImportChannels.Columns[3].HeaderText = LanguageStringManager.GetNlsString("status");

            foreach (DataGridViewColumn column in dataGridImportChannels.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            foreach (string filepath in _packageChannelFilepaths)
            {
                string fileName = Path.GetFileName(filepath);
                string path = string.Empty;
                string status = _notVerified;
                // A file already at its package path keeps that path and starts as valid;
                // otherwise the path is blank and the row is unverified.
                if (File.Exists(filepath))
                {
                    path = filepath;
                    status = _valid;
                }
                dataGridImportChannels.Rows.Add(new object[] { fileName, path, "...", status });
            }
        }

        private void EnableOKButton()
        {
            if (radioButtonImportChannelfiles.Checked)
            {
                // With no rows, Any is false and OK stays enabled.
                bool isImportChannelPathInvalid = dataGridImportChannels.Rows.Cast<DataGridViewRow>().Any(r => Convert.ToString(r.Cells[3].Value) == _invalid || Convert.ToString(r.Cells[3].Value) == _notVerified);
                buttonOK.Enabled = !isImportChannelPathInvalid;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }

        internal void CopyChannelfiles()
        {
            foreach (DataGridViewRow row in dataGridImportChannels.Rows)
            {
                string sourcePath = Convert.ToString(row.Cells[1].Value);
                // Maps each row back to the first package path with the same file name, ignoring
                // case. When reached from OK, every status is valid, so a matching name exists.
                string destinationPath = _packageChannelFilepaths.First(file => Path.GetFileName(file).ToLower().Equals(Path.GetFileName(sourcePath).ToLower()));
                // Skips files already present, including rows found at load whose source is the
                // destination itself, so File.Copy is not asked to write over an existing file.
                if (!File.Exists(destinationPath))
                {
                    string directoryPath = Path.GetDirectoryName(destinationPath);
                    // Creates the destination folder when it is missing, because File.Copy needs
                    // it to exist.
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    File.Copy(sourcePath, destinationPath);
                }
            }
        }
    }
}
