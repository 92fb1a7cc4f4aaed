#region

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Print options of a data grid (PrintDG.Print_DataGrid): the title and the columns to print.
    /// ShowDialog returns OK to print and Yes to preview. It offers no row, font or colour choice:
    /// all rows print in the grid's own font and colour (PrintFont null, PrintFontColor empty).
    /// </summary>
    public class PrintOptions : Form
    {
        private readonly TextBox textBoxTitle;
        private readonly CheckedListBox checkedListBoxColumns;

        public string PrintTitle => textBoxTitle.Text;

        public bool PrintAllRows => true;

        public Font PrintFont => null;

        public Color PrintFontColor => Color.Empty;

        public PrintOptions(string printTitle, List<string> availableColumns)
        {
            var labelTitle = new Label { Text = LanguageStringManager.GetNlsString("chart_title"), Location = new Point(12, 15), AutoSize = true };
            textBoxTitle = new TextBox { Text = printTitle, Location = new Point(120, 12), Size = new Size(252, 20) };
            checkedListBoxColumns = new CheckedListBox { Location = new Point(12, 42), Size = new Size(360, 180), CheckOnClick = true };
            foreach (string column in availableColumns)
            {
                checkedListBoxColumns.Items.Add(column, true);
            }
            var buttonPrint = new Button { Text = LanguageStringManager.GetNlsString("print"), DialogResult = DialogResult.OK, Location = new Point(114, 232) };
            var buttonPreview = new Button { Text = LanguageStringManager.GetNlsString("print_preview"), DialogResult = DialogResult.Yes, Location = new Point(195, 232), Size = new Size(96, 23) };
            var buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(297, 232) };
            Text = LanguageStringManager.GetNlsString("print");
            ClientSize = new Size(384, 267);
            Controls.AddRange(new Control[] { labelTitle, textBoxTitle, checkedListBoxColumns, buttonPrint, buttonPreview, buttonCancel });
            AcceptButton = buttonPrint;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        public List<string> GetSelectedColumns()
        {
            var columns = new List<string>();
            foreach (object column in checkedListBoxColumns.CheckedItems)
            {
                columns.Add((string)column);
            }
            return columns;
        }
    }
}
