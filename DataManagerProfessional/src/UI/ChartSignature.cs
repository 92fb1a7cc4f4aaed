/*
 * A modal dialog that runs a key check, authenticates a user, and then saves a message signed
 * against a selected chart point and trace. The constructor shows the point and copies its
 * identity into _signatureDetails. Load runs the key check, fills the trace list from
 * traceDetailsDataTable and starts the clock. Login must succeed before the message and OK are
 * enabled. OK takes the trace identity from dataTableTraceList at the chosen combo index and saves
 * through CommonDatabase, so callers must fill both tables before showing the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Globalization;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Lets a user log in and sign a selected point of a chart trace.
    /// </summary>
    internal class ChartSignature : Form
    {
        #region -- Fields & Properties --
        /// <summary>
        /// This Object is used to activate the provided DLL inorder to get the Serial Number details
        /// </summary>
        private readonly Ekc.InstantKeyCheck _kc;  

        private SignatureDetails _signatureDetails;
        public SignatureDetails SignatureDetails
        {
            get { return _signatureDetails; }
            set { _signatureDetails = value; }
        }
        
        /// <summary>
        /// Set to the combo index on OK and used to index dataTableTraceList, so that table's rows
        /// must line up with traceDetailsDataTable's rows.
        /// </summary>
        internal int SelectedTrace;
        /// <summary>
        /// Column 0 of each row is shown in the trace combo; at least one row is needed, because
        /// Load selects index 0.
        /// </summary>
        internal DataTable traceDetailsDataTable = new DataTable();
        /// <summary>
        /// Columns 2 to 5 supply the instrument tag, serial number, process group and channel tag
        /// of the signed trace.
        /// </summary>
        internal DataTable dataTableTraceList = new DataTable();
        #endregion -- Fields & Properties --

        #region -- Constructor --

        
        internal ChartSignature(SignatureDetails signatureDetails)
        {
            #region -- The subroutines which create the Object _kc for Activate ESD --'

            _kc = new Ekc.InstantKeyCheck();
            _kc.KeyID = 0x47CC6986;
            _kc.ProgramID = 0;
            _kc.ModuleID = 8;
            _kc.AppPath = System.Windows.Forms.Application.ExecutablePath;
            _kc.SystemImageFile = System.Windows.Forms.Application.StartupPath + "\\Prg0.sif";
            #endregion

            InitializeComponent();

            // The point text is the formatted time, a comma, then y; OK splits it back apart at
            // the first comma only.
            textBoxSelectedPoint.Text = signatureDetails.xValue.ToString("dd-MMM-yy HH:mm:ss") + "," + signatureDetails.yValue.ToString();
            _signatureDetails.xValue = signatureDetails.xValue;
            _signatureDetails.yValue = signatureDetails.yValue;
            _signatureDetails.instrumentSerialNumber = signatureDetails.instrumentSerialNumber;
            _signatureDetails.instrumentTag = signatureDetails.instrumentTag;
            _signatureDetails.processGroupName = signatureDetails.processGroupName;
            _signatureDetails.channelTag = signatureDetails.channelTag;
        }
        #endregion -- Constructor --
        #region -- Methods --

        /// <summary>
        /// Verifies the username and password provided by the user and returns whether login is successful or not.
        /// </summary>
        /// <returns>True, if the login is successful</returns>
        internal bool VerifyLogin()
        {
            String strUserName = textBoxUserName.Text.Trim();
            String strPassword = textBoxPassword.Text;

            // A user name that is blank after trimming, or an empty password, fails without
            // calling either check; the password itself is not trimmed.
            if (string.IsNullOrEmpty(strUserName) || string.IsNullOrEmpty(strPassword))
            {
                return false;
            }

            // Both checks run even when the first one succeeds; login passes if either returns
            // exactly "Authenticated User".
            string isDomainUser = LoginVerification.LoginValidation.VerifyDomainLogin(strUserName, strPassword);
            string isLocalUser = LoginVerification.LoginValidation.VerifyLocalUserLogin(strUserName, strPassword);
            if (isDomainUser.Equals("Authenticated User") || isLocalUser.Equals("Authenticated User"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion -- Methods --

        #region -- Event Handlers --
        /// <summary>
        /// Verifies Login credentials on click of the Login button. Displays error message if verification fails.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // On failure only the password is cleared, and focus returns to the user name.
            if (!VerifyLogin())
            {
                String strCaption = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("login_failed");
                String strMsg = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("login_failed_dot_please_check_your_username_or_password");

                MessageBox.Show(strMsg, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                textBoxPassword.Text = string.Empty;
                textBoxUserName.Focus();
                return;
            }

            // Success locks the credentials and opens the signature fields; clearing AcceptButton
            // means Enter no longer maps to the Login button.
            textBoxMessage.Enabled = true;
            textBoxMessage.Focus();
            textBoxSelectedPoint.Enabled = true;
            buttonOK.Enabled = true;
            buttonLogin.Enabled = false;
            this.AcceptButton = null;

            textBoxUserName.Enabled = false;
            textBoxPassword.Enabled = false;
            // OperatorId takes the untrimmed user name text.
            _signatureDetails.OperatorId = textBoxUserName.Text;
            textBoxPassword.Text = string.Empty;
        }


        private void timer1_Tick(object sender, EventArgs e)
        {
            // Runs every second, per the 1000 ms interval, once Load enables the timer.
            lblCurrentDateTime.Text = DateTime.Now.ToString("dd-MMM-yy HH:mm:ss");
        }


        private void Login_Load(object sender, EventArgs e)
        {

                    // Activates the Esd logic by verifying the system generated image file sif with the activated key apf
                    if (!_kc.InstantProtection(this.Handle))
                    {
                        // When the check fails, its error text is shown if non-empty, and the form
                        // closes before any other setup.
                        if (_kc.ErrStr != "")
                            MessageBox.Show(_kc.ErrStr, LanguageStringManager.GetNlsString("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                        return;
                    }

            lblCurrentDateTime.Text = DateTime.Now.ToString("dd-MMM-yy HH:mm:ss");
            timer1.Enabled = true;
            SetLabels();
            comboBoxTraceDetails.Items.Clear();
            for (int cnt = 0; cnt < traceDetailsDataTable.Rows.Count; cnt++)
            {
                comboBoxTraceDetails.Items.Add(traceDetailsDataTable.Rows[cnt][0].ToString());
            }
            // Throws if traceDetailsDataTable has no rows.
            comboBoxTraceDetails.SelectedIndex = 0;
            // The user name is prefilled from GlobalData.assignedAdmin.
            textBoxUserName.Text = GlobalData.assignedAdmin;
        }


        /// <summary>
        /// Set the language labels
        /// </summary>
        private void SetLabels()
        {
            this.Text = LanguageStringManager.GetNlsString("chart_signature");
            groupBox1.Text = LanguageStringManager.GetNlsString("login");
            groupBox2.Text = LanguageStringManager.GetNlsString("signature");
            lblUserName.Text = LanguageStringManager.GetNlsString("user_name");
            lblPassword.Text = LanguageStringManager.GetNlsString("password");
            labelSelectedPoint.Text = LanguageStringManager.GetNlsString("selected_point");
            labelMessage.Text = LanguageStringManager.GetNlsString("message");
            label255Chars.Text = LanguageStringManager.GetNlsString("chars_255");
            labelOnTrace.Text = LanguageStringManager.GetNlsString("on_trace");
            // The count starts at 255 and is updated when the message text changes.
            labelCharsLeft.Text = LanguageStringManager.GetNlsString("chars_left") + ": 255";
            buttonLogin.Text = LanguageStringManager.GetNlsString("login");
            buttonOK.Text = LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
        }
        
        private void btnOK_Click(object sender, EventArgs e)
        {
            string message = textBoxMessage.Text;
            string operatorId = textBoxUserName.Text;
            string selectedPoint = textBoxSelectedPoint.Text;
            
            // Composes the stored message: message "ok", point "T,5" and operator "u" give
            // "ok(T,5)", a newline, then "-u".
            _signatureDetails.message = message + "(" + selectedPoint + ")" + Environment.NewLine + "-" + operatorId;
            _signatureDetails.timeOfSignature = DateTime.Now;
            SelectedTrace = comboBoxTraceDetails.SelectedIndex;
            // The trace identity comes from the combo choice and replaces the values passed to the
            // constructor.
            _signatureDetails.instrumentSerialNumber = dataTableTraceList.Rows[SelectedTrace][3].ToString();
            _signatureDetails.instrumentTag = dataTableTraceList.Rows[SelectedTrace][2].ToString();
            _signatureDetails.processGroupName = dataTableTraceList.Rows[SelectedTrace][4].ToString();
            _signatureDetails.channelTag = dataTableTraceList.Rows[SelectedTrace][5].ToString();

            try
            {
                // The maximum existing ChartSignatureID is passed unchanged as the id of the new
                // record.
                int maxChartSignID = DataManagerPro.DataAccess.CommonDatabase.FindMaxID("ChartSignature", "ChartSignatureID");

                int chartSignatureId = maxChartSignID;
                string strOperatorId = operatorId;
                string strXvalue = selectedPoint.Split(',')[0];
                // Splitting with a count of 2 keeps a y value that itself contains a comma whole;
                // for example, "T,12,5" gives x "T" and y "12,5".
                string strYvalue = selectedPoint.Split(new char[] { ',' }, 2)[1];
                string strMessage = message;

                // The raw message, not the composed one, is passed alongside _signatureDetails.
                // Only DataException is caught, and buttonOK's DialogResult closes the dialog
                // after the handler returns, whether or not the save succeeded.
                CommonDatabase.SaveChartSignature(chartSignatureId, strOperatorId, strXvalue, strYvalue, strMessage, _signatureDetails);
            }
            catch (System.Data.DataException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
        }

        private void textBoxMessage_TextChanged(object sender, EventArgs e)
        {
            int lengthofTextMessage = textBoxMessage.Text.Length;
            // 255 minus the typed length; for example, 200 characters leave 55. Invariant culture
            // keeps the digits culture-neutral.
            int lengthOfCharsLeft = 255 - lengthofTextMessage;
            labelCharsLeft.Text = LanguageStringManager.GetNlsString("chars_left") + ": "
                + lengthOfCharsLeft.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        
        #endregion -- Event Handlers --

        #region -- Windows Form Designer generated code --

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Button buttonLogin;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Label lblCurrentDateTime;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox textBoxSelectedPoint;
        private System.Windows.Forms.Label labelSelectedPoint;
        private System.Windows.Forms.Label label255Chars;
        private System.Windows.Forms.Label labelCharsLeft;
        private System.Windows.Forms.Label labelOnTrace;
        private System.Windows.Forms.ComboBox comboBoxTraceDetails;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes and positions come from resources. Enter initially presses Login and Escape
        /// presses Cancel, and OK and Cancel carry dialog results that close the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartSignature));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.buttonLogin = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelOnTrace = new System.Windows.Forms.Label();
            this.comboBoxTraceDetails = new System.Windows.Forms.ComboBox();
            this.labelCharsLeft = new System.Windows.Forms.Label();
            this.label255Chars = new System.Windows.Forms.Label();
            this.textBoxSelectedPoint = new System.Windows.Forms.TextBox();
            this.labelSelectedPoint = new System.Windows.Forms.Label();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.labelMessage = new System.Windows.Forms.Label();
            this.lblCurrentDateTime = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxPassword);
            this.groupBox1.Controls.Add(this.textBoxUserName);
            this.groupBox1.Controls.Add(this.lblPassword);
            this.groupBox1.Controls.Add(this.lblUserName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            // 
            // lblPassword
            // 
            resources.ApplyResources(this.lblPassword, "lblPassword");
            this.lblPassword.Name = "lblPassword";
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            // 
            // buttonLogin
            // 
            resources.ApplyResources(this.buttonLogin, "buttonLogin");
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.UseVisualStyleBackColor = true;
            this.buttonLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelOnTrace);
            this.groupBox2.Controls.Add(this.comboBoxTraceDetails);
            this.groupBox2.Controls.Add(this.labelCharsLeft);
            this.groupBox2.Controls.Add(this.label255Chars);
            this.groupBox2.Controls.Add(this.textBoxSelectedPoint);
            this.groupBox2.Controls.Add(this.labelSelectedPoint);
            this.groupBox2.Controls.Add(this.textBoxMessage);
            this.groupBox2.Controls.Add(this.labelMessage);
            this.groupBox2.Controls.Add(this.lblCurrentDateTime);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // labelOnTrace
            // 
            resources.ApplyResources(this.labelOnTrace, "labelOnTrace");
            this.labelOnTrace.Name = "labelOnTrace";
            // 
            // comboBoxTraceDetails
            // 
            this.comboBoxTraceDetails.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTraceDetails.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTraceDetails, "comboBoxTraceDetails");
            this.comboBoxTraceDetails.Name = "comboBoxTraceDetails";
            // 
            // labelCharsLeft
            // 
            resources.ApplyResources(this.labelCharsLeft, "labelCharsLeft");
            this.labelCharsLeft.Name = "labelCharsLeft";
            // 
            // label255Chars
            // 
            resources.ApplyResources(this.label255Chars, "label255Chars");
            this.label255Chars.Name = "label255Chars";
            // 
            // textBoxSelectedPoint
            // 
            resources.ApplyResources(this.textBoxSelectedPoint, "textBoxSelectedPoint");
            this.textBoxSelectedPoint.Name = "textBoxSelectedPoint";
            // 
            // labelSelectedPoint
            // 
            resources.ApplyResources(this.labelSelectedPoint, "labelSelectedPoint");
            this.labelSelectedPoint.Name = "labelSelectedPoint";
            // 
            // textBoxMessage
            // 
            resources.ApplyResources(this.textBoxMessage, "textBoxMessage");
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.TextChanged += new System.EventHandler(this.textBoxMessage_TextChanged);
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            // 
            // lblCurrentDateTime
            // 
            resources.ApplyResources(this.lblCurrentDateTime, "lblCurrentDateTime");
            this.lblCurrentDateTime.Name = "lblCurrentDateTime";
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ChartSignature
            // 
            this.AcceptButton = this.buttonLogin;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChartSignature";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Login_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion -- Windows Form Designer generated code --
    }
}
