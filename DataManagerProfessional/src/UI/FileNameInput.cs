/*
 * Builds a fixed save-chart dialog in code. When it loads, the text box is filled from
 * ChartFileName. On Save, the trimmed text becomes a path under the database location, and
 * SerializableObject is written there through Utility.SerializeBinary. The caller sets
 * ChartFileName and SerializableObject before showing the dialog. It returns DialogResult.OK only
 * after the write reports success; otherwise it shows the reason in the red label and stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Asks for the name of the chart to save (ChartFileName to start with) and saves
    /// SerializableObject as that name with ".pro" in the SavedCharts folder of the database
    /// location, where opening a chart finds it. An empty name is refused.
    /// </summary>
    public class FileNameInput : Form
    {
        /// <summary>
        /// The caller sets this to the name to suggest. Save replaces it with the full path before
        /// writing, so after OK it holds the path that was written.
        /// </summary>
        public string ChartFileName;
        public SerializableObjects SerializableObject;
        private readonly TextBox textBoxName = new TextBox { Location = new Point(12, 32), Width = 300 };
        private readonly Label labelMessage = new Label { ForeColor = Color.Red, Location = new Point(12, 58), Width = 300 };

        public FileNameInput()
        {
            Button buttonOK = new Button { Text = LanguageStringManager.GetNlsString("save"), Location = new Point(148, 84) };
            buttonOK.Click += buttonOK_Click;
            Button buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(232, 84) };
            Controls.AddRange(new Control[] { new Label { Text = LanguageStringManager.GetNlsString("file_name"), Location = new Point(12, 10), Width = 300 },
                textBoxName, labelMessage, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(324, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageStringManager.GetNlsString("save_chart_as_data_file");
            // This is copied in Load rather than in the constructor because the caller assigns
            // ChartFileName after construction.
            Load += delegate { textBoxName.Text = ChartFileName; };
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (textBoxName.Text.Trim().Length == 0)
            {
                labelMessage.Text = LanguageStringManager.GetNlsString("file_name_is_empty");
                return;
            }
            // For example, the text " chart1 " becomes chart1.pro inside the SavedCharts folder
            // under DatabaseParameters.databaseLocation.
            ChartFileName = Path.Combine(DatabaseParameters.databaseLocation, "SavedCharts", textBoxName.Text.Trim() + ".pro");
            if (!Utility.SerializeBinary(ChartFileName, SerializableObject))
            {
                labelMessage.Text = LanguageStringManager.GetNlsString("save_chart_failed");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
