/*
 * A modal dialog that collects an instrument's IP address and port. When OK is clicked,
 * btnOK_Click checks textBoxIpAddress and keeps the dialog open until the address is valid;
 * IPAddress then joins that text with the port. The key handlers on mtxtIPAddress keep a caret
 * position in a static field, which each dialog instance reads and changes. Backspace in that box
 * is replaced by keystrokes sent through the Keyboard instance. SetLabels runs at Load and
 * replaces the resource texts with localized strings.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using DataManagerProfessional.Classes;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro_Utility;
using Microsoft.VisualBasic.Devices;

namespace DataManagerProfessional.UI
{
    public class AddInstrumentDialog : Form
    {
        /// <summary>
        /// Static, so the tracked caret position carries over between dialog instances.
        /// </summary>
        private static int _cursorPosition;
        /// <summary>
        /// Used only by the Backspace branch of mtxtIPAddress_KeyDown to send replacement
        /// keystrokes to the focused control.
        /// </summary>
        private readonly Keyboard _keyboard;
        private IContainer components;
        private Label labelIpAddress;
        private MaskedTextBox mtxtIPAddress;
        private Button buttonOK;
        private Label labelPort;
        private Button buttonCancel;
        private MaskedTextBox mtxtPort;
        private ToolTip toolTip1;
        private GroupBox groupBox1;
        private TextBox textBoxIpAddress;

        public AddInstrumentDialog()
        {
            // Must run first: the field initializer above is harmless, but every handler and
            // property reads controls created here.
            InitializeComponent();
            _keyboard = new Keyboard();
        }

        public string IPAddress
        {
            get
            {
                // Spaces from the input are removed. Port 21, the standard FTP port, gives the
                // address alone, while any other port such as 502 gives the address followed by
                // ":502". The port text is compared before its spaces are stripped.
                return (mtxtPort.Text == "21"
                            ? textBoxIpAddress.Text.Replace(" ", string.Empty)
                            : textBoxIpAddress.Text.Replace(" ", string.Empty) + ":" +
                              mtxtPort.Text.Replace(" ", string.Empty));
            }
        }

        /// <summary>
        /// Returned as typed, spaces included, unlike the stripped parts used in IPAddress.
        /// </summary>
        public string Port
        {
            get
            {
                return mtxtPort.Text;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Checks textBoxIpAddress only: it needs exactly four dot-separated parts, each an
            // integer from 0 to 255.
            var addressSegment = textBoxIpAddress.Text.Replace(" ", "").Split('.');
            if (addressSegment.Length != 4)
            {
                
                string str1 = LanguageStringManager.GetNlsString("invalid_ip_address");
                string str2 = LanguageStringManager.GetNlsString("invalid_ip");
                Utility.ErrorMessageBox(str1, str2);
                textBoxIpAddress.Focus();
                // None keeps the dialog open. The OK button has no DialogResult of its own, so the
                // dialog closes only when this handler reaches the end.
                DialogResult = DialogResult.None;
                return;
            }
            // Parts are checked in order, and the first bad one ends the handler with a single
            // message.
            foreach (var element in addressSegment)
            {
                int number;
                // int.TryParse also accepts a leading sign or leading zeros, so "+1" or "007"
                // pass; an empty part fails.
                if (!int.TryParse(element, out number))
                {
                    string str1 = LanguageStringManager.GetNlsString("invalid_ip_address");
                    string str2 = LanguageStringManager.GetNlsString("invalid_ip");
                    Utility.ErrorMessageBox(str1, str2);
                    textBoxIpAddress.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
                if (number > 255 || number < 0)
                {
                    string str1 = LanguageStringManager.GetNlsString("invalid_ip_address");
                    string str2 = LanguageStringManager.GetNlsString("invalid_ip");
                    Utility.ErrorMessageBox(str1, str2);
                    textBoxIpAddress.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            // Set only after all four parts pass; with no DialogResult on the button, this is what
            // closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Wired to mtxtIPAddress.MaskInputRejected; a rejection that fits neither case shows no
        /// tooltip.
        /// </summary>
        private void maskedTextBox1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            // The two rejection cases get distinct messages: either the mask is already full, or a
            // character was typed past its end. The tooltip shows for 5000 ms.
            if (mtxtIPAddress.MaskFull)
            {
                toolTip1.ToolTipTitle = LanguageStringManager.GetNlsString("input_rejected_too_much_data");
                toolTip1.Show(LanguageStringManager.GetNlsString("cannot_enter_more_data"), mtxtIPAddress,
                              mtxtIPAddress.Location.X, mtxtIPAddress.Location.Y, 5000);
            }
            else if (e.Position == mtxtIPAddress.Mask.Length)
            {
                toolTip1.ToolTipTitle = LanguageStringManager.GetNlsString("input_rejected_end_of_field");
                toolTip1.Show(LanguageStringManager.GetNlsString("extra_characters_are_not_allowed"), mtxtIPAddress,
                              mtxtIPAddress.Location.X, mtxtIPAddress.Location.Y, 5000);
            }
        }

        private void mtxtIPAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                // A typed dot is not inserted. Instead the caret jumps to just after the next dot
                // at or after the tracked position, or to the start when none follows.
                int num = mtxtIPAddress.Text.IndexOf('.', Math.Min(Math.Max(_cursorPosition, 0), mtxtIPAddress.Text.Length)) + 1;
                mtxtIPAddress.Select(num, 0);
                _cursorPosition = num;
                e.Handled = true;
            }
            else if (_cursorPosition < 14)
            {
                // Any other key moves the tracked position right, capped at 14.
                _cursorPosition++;
            }
        }

        private void mtxtIPAddress_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is marked handled, and the tracked position does not change.
            if (e.KeyCode == Keys.Delete)
            {
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Back)
            {
                // Backspace is replaced: one, two or three spaces are sent depending on how many
                // blank positions follow the new tracked position, and the original key is
                // suppressed.
                _cursorPosition = Math.Max(0, _cursorPosition - 1);
                // Padding makes sure indexes _cursorPosition + 1 and + 2 exist. For example, text
                // "10.1" with a position of 4 drops to 3 and pads to "10.1  "; both following
                // characters are blank, so three spaces are sent.
                string text = mtxtIPAddress.Text.PadRight(_cursorPosition + 3);
                if (text[_cursorPosition + 1] == ' ' &&
                    text[_cursorPosition + 2] == ' ')
                {
                    _keyboard.SendKeys("   ");
                }
                else if (text[_cursorPosition + 1] == ' ' &&
                         text[_cursorPosition + 2] != ' ')
                {
                    _keyboard.SendKeys("  ");
                }
                else
                {
                    _keyboard.SendKeys(" ");
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Left && (_cursorPosition > 0))
            {
                _cursorPosition--;
            }
            else if ((e.KeyCode == Keys.Right) && (_cursorPosition < 14))
            {
                _cursorPosition++;
            }
        }

        private void AddInstrumentDialog_Load(object sender, EventArgs e)
        {
            // Localized strings replace the texts applied from resources.
            SetLabels();
            // Focus goes to textBoxIpAddress, the box that btnOK_Click validates and IPAddress
            // reads.
            textBoxIpAddress.Focus();
        }


        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("add_instrument");
            labelIpAddress.Text = LanguageStringManager.GetNlsString("ip_address");
            labelPort.Text = LanguageStringManager.GetNlsString("port");
            buttonOK.Text = LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
        }

        /// <summary>
        /// components owns toolTip1, so disposing it here also releases the tooltip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their resources and wires the handlers. AcceptButton makes
        /// Enter raise buttonOK's Click. CancelButton, together with the button's Cancel result,
        /// closes the dialog on Escape without any validation.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddInstrumentDialog));
            this.labelIpAddress = new Label();
            this.mtxtIPAddress = new MaskedTextBox();
            this.buttonOK = new Button();
            this.labelPort = new Label();
            this.buttonCancel = new Button();
            this.mtxtPort = new MaskedTextBox();
            this.toolTip1 = new ToolTip(this.components);
            this.groupBox1 = new GroupBox();
            this.textBoxIpAddress = new TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelIpAddress
            // 
            resources.ApplyResources(this.labelIpAddress, "labelIpAddress");
            this.labelIpAddress.Name = "labelIpAddress";
            // 
            // mtxtIPAddress
            // 
            resources.ApplyResources(this.mtxtIPAddress, "mtxtIPAddress");
            this.mtxtIPAddress.Name = "mtxtIPAddress";
            this.mtxtIPAddress.KeyDown += new KeyEventHandler(this.mtxtIPAddress_KeyDown);
            this.mtxtIPAddress.MaskInputRejected += new MaskInputRejectedEventHandler(this.maskedTextBox1_MaskInputRejected);
            this.mtxtIPAddress.KeyPress += new KeyPressEventHandler(this.mtxtIPAddress_KeyPress);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // mtxtPort
            // 
            resources.ApplyResources(this.mtxtPort, "mtxtPort");
            this.mtxtPort.Name = "mtxtPort";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxIpAddress);
            this.groupBox1.Controls.Add(this.mtxtPort);
            this.groupBox1.Controls.Add(this.labelPort);
            this.groupBox1.Controls.Add(this.mtxtIPAddress);
            this.groupBox1.Controls.Add(this.labelIpAddress);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textBoxIpAddress
            // 
            resources.ApplyResources(this.textBoxIpAddress, "textBoxIpAddress");
            this.textBoxIpAddress.Name = "textBoxIpAddress";
            // 
            // AddInstrumentDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddInstrumentDialog";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.AddInstrumentDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
