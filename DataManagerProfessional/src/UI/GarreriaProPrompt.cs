#region

using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Shown by the schedule and time-sync screens when the GarreriaPro process is not running:
    /// it offers to start the GarreriaPro service ("ftspro") through the service control manager.
    /// Yes starts it and closes the dialog; No closes it.
    /// </summary>
    public class GarreriaProPrompt : Form
    {
        private readonly Label labelMessage;
        private readonly Button buttonYes;
        private readonly Button buttonNo;

        public GarreriaProPrompt()
        {
            labelMessage = new Label
            {
                Location = new Point(12, 12), Size = new Size(360, 48),
                Text = LanguageStringManager.GetNlsString("garreriapro_not_running_start_it")
            };
            buttonYes = new Button { Text = LanguageStringManager.GetNlsString("yes"), DialogResult = DialogResult.Yes, Location = new Point(216, 70) };
            buttonNo = new Button { Text = LanguageStringManager.GetNlsString("no"), DialogResult = DialogResult.No, Location = new Point(297, 70) };
            buttonYes.Click += (sender, e) => new ServiceController("ftspro").Start();
            ClientSize = new Size(384, 105);
            Controls.AddRange(new Control[] { labelMessage, buttonYes, buttonNo });
            Text = LanguageStringManager.GetNlsString("datamanagerpro");
            AcceptButton = buttonYes;
            CancelButton = buttonNo;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
