#region

using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// A log file's table (alarm, audit, totalizer or batch log, as its parser read it) in a
    /// read-only grid; DragOperation opens one per dropped log as a child of the main window.
    /// </summary>
    public class QuickViewLogFiles : Form
    {
        private readonly DataGridView dataGridViewLog;
        private string _fileName;

        /// <summary>
        /// The log file shown; the window's caption names it.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                Text = LanguageStringManager.GetNlsString("quick_view") + " - " + System.IO.Path.GetFileName(value.Replace('\\', '/'));
            }
        }

        public QuickViewLogFiles(DataTable logTable)
        {
            dataGridViewLog = new DataGridView
            {
                Name = "dataGridViewLog", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                AllowUserToDeleteRows = false, DataSource = logTable
            };
            ClientSize = new Size(640, 400);
            Controls.Add(dataGridViewLog);
            Text = LanguageStringManager.GetNlsString("quick_view");
            Load += (sender, e) => dataGridViewLog.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }
    }
}
