/*
 * Builds a fixed log-on dialog in code. The user name is set to GlobalData.assignedAdmin and is
 * read-only, so only the password is typed. The caller sets Text and Message to explain which
 * change needs the administrator. The OK handler tries a domain login and then a local one through
 * LoginValidation, and accepts either.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using LoginVerification;

#endregion

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// The administrator's log-on: the screens that only the assigned administrator may change
    /// (settings, schedules, time sync) show it with their own Text and Message. OK answers
    /// DialogResult.OK only when the password is the administrator's (the Windows logon, as
    /// ChartSignature checks it); otherwise the dialog says so and stays open.
    /// </summary>
    public class LogOnVerify : Form
    {
        private readonly Label labelMessage;
        private readonly Label labelUserName;
        private readonly TextBox textBoxUserName;
        private readonly Label labelPassword;
        private readonly TextBox textBoxPassword;
        private readonly Label labelResult;
        private readonly Button buttonOK;
        private readonly Button buttonCancel;

        /// <summary>
        /// Lets each calling screen put its own explanation above the fields; it reads and writes
        /// the top label directly.
        /// </summary>
        public string Message
        {
            get => labelMessage.Text;
            set => labelMessage.Text = value;
        }

        public LogOnVerify()
        {
            labelMessage = new Label { Location = new Point(12, 12), Size = new Size(330, 36) };
            labelUserName = new Label { Text = LanguageStringManager.GetNlsString("user_name"), Location = new Point(12, 58), Size = new Size(100, 20) };
            // Because this box is read-only, the account checked is always the assigned
            // administrator, never one typed in.
            textBoxUserName = new TextBox { Text = GlobalData.assignedAdmin, ReadOnly = true, Location = new Point(118, 55), Size = new Size(224, 20) };
            labelPassword = new Label { Text = LanguageStringManager.GetNlsString("password"), Location = new Point(12, 86), Size = new Size(100, 20) };
            textBoxPassword = new TextBox { UseSystemPasswordChar = true, Location = new Point(118, 83), Size = new Size(224, 20) };
            labelResult = new Label { ForeColor = Color.Red, Location = new Point(12, 112), Size = new Size(330, 20) };
            buttonOK = new Button { Text = LanguageStringManager.GetNlsString("ok"), Location = new Point(186, 138) };
            buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(267, 138) };
            // OK has no DialogResult of its own; the handler sets one only on success. A wrong
            // password therefore leaves the dialog open, while Cancel closes it with
            // DialogResult.Cancel.
            buttonOK.Click += buttonOK_Click;
            ClientSize = new Size(354, 173);
            Controls.AddRange(new Control[] { labelMessage, labelUserName, textBoxUserName, labelPassword, textBoxPassword, labelResult, buttonOK, buttonCancel });
            Text = LanguageStringManager.GetNlsString("login_administrator");
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // A match means the returned text equals "Authenticated User" exactly. The local check
            // runs only when the domain check did not return that text, because || stops at the
            // first true.
            if (LoginValidation.VerifyDomainLogin(textBoxUserName.Text, textBoxPassword.Text).Equals("Authenticated User") ||
                LoginValidation.VerifyLocalUserLogin(textBoxUserName.Text, textBoxPassword.Text).Equals("Authenticated User"))
            {
                DialogResult = DialogResult.OK;
                return;
            }
            labelResult.Text = LanguageStringManager.GetNlsString("login_failed_dot_please_check_your_username_or_password");
            // The failed password is cleared and focus returned to its box, so the next attempt
            // starts empty; the user name is left as it is.
            textBoxPassword.Clear();
            textBoxPassword.Focus();
        }
    }
}
