/*
 * Collects print settings in a modal dialog built in code. After ShowDialog, callers read the
 * result through the read-only properties and GetSelectedColumns, which read the controls or the
 * fields set by the font and colour handlers. Both radio buttons sit directly on the form, so they
 * exclude each other. A false PrintAllRows therefore means the selected-rows option.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Print options of a data grid (PrintDG.Print_DataGrid): the title, the columns, all rows or
    /// the grid's selected ones, and a font and colour. ShowDialog returns OK to print and Yes to
    /// preview. Without a chosen font or colour, PrintFont is null and PrintFontColor empty, and the
    /// grid's own font and colour print.
    /// </summary>
    public class PrintOptions : Form
    {
        private readonly TextBox textBoxTitle;
        private readonly CheckedListBox checkedListBoxColumns;
        private readonly RadioButton radioButtonAllRows;
        /// <summary>
        /// Stays null until a font dialog ends with OK. Each later OK replaces it, and a cancelled
        /// dialog keeps the earlier choice.
        /// </summary>
        private Font printFont;
        /// <summary>
        /// Callers can test IsEmpty to tell that no colour was picked.
        /// </summary>
        private Color printFontColor = Color.Empty;

        public string PrintTitle => textBoxTitle.Text;

        public bool PrintAllRows => radioButtonAllRows.Checked;

        public Font PrintFont => printFont;

        public Color PrintFontColor => printFontColor;

        /// <summary>
        /// Every column is added checked, in the given order. A null list throws at the foreach,
        /// and a duplicate name appears twice in the list and in GetSelectedColumns.
        /// </summary>
        public PrintOptions(string printTitle, List<string> availableColumns)
        {
            var labelTitle = new Label { Text = LanguageStringManager.GetNlsString("chart_title"), Location = new Point(12, 15), AutoSize = true };
            textBoxTitle = new TextBox { Text = printTitle, Location = new Point(120, 12), Size = new Size(252, 20) };
            // With CheckOnClick, one click toggles an item; otherwise the first click would only
            // select it.
            checkedListBoxColumns = new CheckedListBox { Location = new Point(12, 42), Size = new Size(360, 180), CheckOnClick = true };
            foreach (string column in availableColumns)
            {
                checkedListBoxColumns.Items.Add(column, true);
            }
            radioButtonAllRows = new RadioButton { Text = LanguageStringManager.GetNlsString("all"), Checked = true, Location = new Point(12, 228), Size = new Size(70, 24) };
            var radioButtonSelectedRows = new RadioButton { Text = LanguageStringManager.GetNlsString("selected_items"), Location = new Point(84, 228), Size = new Size(130, 24) };
            var buttonFont = new Button { Text = LanguageStringManager.GetNlsString("font"), Location = new Point(216, 227) };
            buttonFont.Click += delegate
            {
                using (var fontDialog = new FontDialog())
                {
                    if (fontDialog.ShowDialog(this) == DialogResult.OK)
                        printFont = fontDialog.Font;
                }
            };
            var buttonColor = new Button { Text = LanguageStringManager.GetNlsString("color"), Location = new Point(297, 227) };
            buttonColor.Click += delegate
            {
                using (var colorDialog = new ColorDialog())
                {
                    if (colorDialog.ShowDialog(this) == DialogResult.OK)
                        printFontColor = colorDialog.Color;
                }
            };
            // Each button's DialogResult closes the modal form and becomes ShowDialog's return
            // value. Preview uses Yes only to tell it apart from Print.
            var buttonPrint = new Button { Text = LanguageStringManager.GetNlsString("print"), DialogResult = DialogResult.OK, Location = new Point(114, 264) };
            var buttonPreview = new Button { Text = LanguageStringManager.GetNlsString("print_preview"), DialogResult = DialogResult.Yes, Location = new Point(195, 264), Size = new Size(96, 23) };
            var buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(297, 264) };
            Text = LanguageStringManager.GetNlsString("print");
            ClientSize = new Size(384, 299);
            Controls.AddRange(new Control[] { labelTitle, textBoxTitle, checkedListBoxColumns, radioButtonAllRows, radioButtonSelectedRows, buttonFont, buttonColor,
                buttonPrint, buttonPreview, buttonCancel });
            // Enter prints and Escape cancels.
            AcceptButton = buttonPrint;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// CheckedItems keeps list order, so the result follows availableColumns, not click order.
        /// For A, B, C with B unchecked, it gives [A, C]. With nothing checked, it gives an empty
        /// list.
        /// </summary>
        public List<string> GetSelectedColumns()
        {
            var columns = new List<string>();
            foreach (object column in checkedListBoxColumns.CheckedItems)
            {
                // The cast holds because the constructor adds only strings.
                columns.Add((string)column);
            }
            return columns;
        }
    }
}
