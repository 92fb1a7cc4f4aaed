/*
 * Nested in FileImportEx, this fixed dialog is built in code and lists the given file paths, each
 * pre-checked and toggled with one click. Import gathers the checked paths in list order and hands
 * them to the owning form's ImportFileToDatabase, synchronously on the UI thread. It then closes
 * with OK. The result properties read the owning form's fields directly rather than copies. The
 * caller must set ParentForm1 before Import is clicked or any result is read, since each of those
 * dereferences it.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional.UI
{
    public partial class FileImportEx
    {
        /// <summary>
        /// The archive files found in the folders chosen for import, all checked: Import brings the
        /// checked ones into the databases through ParentForm1.ImportFileToDatabase and closes with
        /// OK; the results are then those the import left in ParentForm1.
        /// </summary>
        internal class ImportFileList : Form
        {
            private readonly CheckedListBox checkedListBoxFiles;
            private readonly Label labelFiles;
            private readonly Button buttonImport;
            private readonly Button buttonCancel;

            public ImportFileList(List<string> fileList)
            {
                labelFiles = new Label { Location = new Point(12, 9), Size = new Size(560, 18) };
                checkedListBoxFiles = new CheckedListBox
                {
                    Name = "checkedListBoxFiles", Location = new Point(12, 30), Size = new Size(560, 304),
                    CheckOnClick = true, HorizontalScrollbar = true
                };
                // Each path is added with its checked state set, so by default Import takes every
                // file found.
                foreach (string file in fileList)
                    checkedListBoxFiles.Items.Add(file, true);
                buttonImport = new Button { Name = "buttonImport", Location = new Point(416, 344), Size = new Size(75, 25) };
                buttonImport.Click += buttonImport_Click;
                buttonCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(497, 344), Size = new Size(75, 25) };
                ClientSize = new Size(584, 381);
                Controls.AddRange(new Control[] { labelFiles, checkedListBoxFiles, buttonImport, buttonCancel });
                AcceptButton = buttonImport;
                CancelButton = buttonCancel;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                Text = LanguageStringManager.GetNlsString("import_files");
                buttonImport.Text = LanguageStringManager.GetNlsString("import");
                buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
            }

            /// <summary>
            /// The number of files found, shown above the list.
            /// </summary>
            public int FileCount
            {
                // This property is write-only, and the value only changes the heading. For
                // example, 12 gives the select_files text followed by " (12)". It is not checked
                // against the list's item count.
                set { labelFiles.Text = LanguageStringManager.GetNlsString("select_files") + " (" + value + ")"; }
            }

            public FileImportEx ParentForm1 { get; set; }

            public ArrayList FailedImportsArrayList
            {
                get { return ParentForm1._failedImportArrayList; }
            }

            public ArrayList IntegrityInvalidArrayList
            {
                get { return ParentForm1._invalidIntigrityArrayList; }
            }

            public int ValidFileCount
            {
                get { return ParentForm1._validFileCount; }
            }

            public int InvalidFileCount
            {
                get { return ParentForm1._inValidFileCount; }
            }

            private void buttonImport_Click(object sender, EventArgs e)
            {
                var checkedFiles = new List<string>();
                // Items were added as strings, so ToString gives back the path. With nothing
                // checked, an empty list is still passed on.
                foreach (object file in checkedListBoxFiles.CheckedItems)
                    checkedFiles.Add(file.ToString());
                // The counts filled through ref are not read afterwards here; the results are
                // exposed through the properties above.
                int successImport = 0, failedImport = 0;
                Cursor = Cursors.WaitCursor;
                // The button is disabled and the wait cursor shown for the duration of the import,
                // which blocks the UI thread until it returns.
                buttonImport.Enabled = false;
                ParentForm1.ImportFileToDatabase(checkedFiles, ref successImport, ref failedImport);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
