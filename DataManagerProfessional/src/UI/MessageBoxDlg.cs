/*
 * Builds, in its constructor alone, a fixed dialog that lists the chart traces whose first point
 * list is nearly empty. Each trace is named by fields of the trace-table row at the same index.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Tells which traces of the chart have no data in the shown range: those whose point list
    /// holds two points or fewer.
    /// </summary>
    public class MessageBoxDlg : Form
    {
        public MessageBoxDlg(ref ChartTraceInfo chartTraceInfo, ref SerializableObjects serializableObject, ref HiDataChartFlags hiDataChartFlags)
        {
            ListBox listBoxTraces = new ListBox { Location = new Point(12, 34), Size = new Size(360, 120) };
            // Trace i is paired with row i by position. The loop stops at the shorter of the two
            // lists, so extra traces or rows are skipped.
            for (int i = 0; i < chartTraceInfo.arChartList.Count && i < serializableObject.dataTableTraceList.Rows.Count; i++)
            {
                DataRow row = serializableObject.dataTableTraceList.Rows[i];
                // Only pointPairList[0] is checked: a trace with 2 points is listed, and one with
                // 3 is not. The cast throws if an element is of another type.
                if (((PointPairListWithHeader)chartTraceInfo.arChartList[i]).pointPairList[0].Count <= 2)
                    listBoxTraces.Items.Add(row["InstrumentTag"] + " (" + row["SerialNumber"] + ") " + row["PG"] + " " + row["ChannelTag"]);
            }
            Button buttonOK = new Button { Text = LanguageStringManager.GetNlsString("ok"), DialogResult = DialogResult.OK, Location = new Point(297, 162) };
            Controls.AddRange(new Control[] { new Label { Text = LanguageStringManager.GetNlsString("data_unavailable"), Location = new Point(12, 10), Width = 360 },
                listBoxTraces, buttonOK });
            // Both keys press the same button, so Enter and Escape each close the dialog with OK.
            AcceptButton = CancelButton = buttonOK;
            ClientSize = new Size(384, 196);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageStringManager.GetNlsString("datamanagerpro");
        }
    }
}
