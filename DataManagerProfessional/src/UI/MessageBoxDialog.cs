/*
 * Builds the dialog in code at a fixed size, with no designer. Message and DetailedMessage read
 * and write the label and the text box directly, so they can be set before or after the form is
 * shown.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// The program's message box with details: Message above, DetailedMessage (a stack trace or a
    /// list of files) in a read-only box below it, and Text as the caption.
    /// </summary>
    public class MessageBoxDialog : Form
    {
        private readonly Label labelMessage;
        private readonly TextBox textBoxDetails;
        private readonly Button buttonOK;

        public string Message
        {
            get => labelMessage.Text;
            set => labelMessage.Text = value;
        }

        public string DetailedMessage
        {
            get => textBoxDetails.Text;
            set => textBoxDetails.Text = value;
        }

        public MessageBoxDialog()
        {
            labelMessage = new Label { Location = new Point(12, 12), Size = new Size(460, 40) };
            textBoxDetails = new TextBox
            {
                Location = new Point(12, 56), Size = new Size(460, 160), Multiline = true, ReadOnly = true,
                ScrollBars = ScrollBars.Both, WordWrap = false
            };
            // No CancelButton is set, so Escape leaves the dialog open. Closing it from the title
            // bar gives Cancel rather than OK.
            buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(397, 226) };
            // The client area leaves a 12-pixel margin: 397 plus the default button width of 75
            // gives 472, and 226 plus the default height of 23 gives 249.
            ClientSize = new Size(484, 261);
            Controls.AddRange(new Control[] { labelMessage, textBoxDetails, buttonOK });
            AcceptButton = buttonOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
