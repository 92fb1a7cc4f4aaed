#region

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Tells the user whether the network that the database location needs is available (a
    /// database on a \\server\share): Title is the caption and Message the text; the state given
    /// to the constructor chooses the icon (warning when unavailable).
    /// </summary>
    public class NetworkAvailability : Form
    {
        private readonly PictureBox pictureBoxIcon;
        private readonly Label labelMessage;
        private readonly Button buttonOK;

        public string Title
        {
            get => Text;
            set => Text = value;
        }

        public string Message
        {
            get => labelMessage.Text;
            set => labelMessage.Text = value;
        }

        public NetworkAvailability(bool isAvailable)
        {
            pictureBoxIcon = new PictureBox
            {
                Image = (isAvailable ? SystemIcons.Information : SystemIcons.Warning).ToBitmap(),
                Location = new Point(12, 12), Size = new Size(32, 32)
            };
            labelMessage = new Label { Location = new Point(56, 12), Size = new Size(316, 48) };
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(297, 70) };
            ClientSize = new Size(384, 105);
            Controls.AddRange(new Control[] { pictureBoxIcon, labelMessage, buttonOK });
            AcceptButton = buttonOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
