namespace DataManagerProfessional.UI
{
    partial class TimeSynchronization
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox passwordTextBox;
        private System.Windows.Forms.TextBox ftpUserNameTextBox;
        private System.Windows.Forms.TextBox unitIPTextBox;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelFtpUserName;
        private System.Windows.Forms.Label labelUnitIp;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.GroupBox weeklyGroupBox;
        private System.Windows.Forms.CheckBox fridayCheckBox;
        private System.Windows.Forms.CheckBox thursdayCheckBox;
        private System.Windows.Forms.CheckBox wednesdayCheckBox;
        private System.Windows.Forms.CheckBox tuesdayCheckBox;
        private System.Windows.Forms.CheckBox mondayCheckBox;
        private System.Windows.Forms.CheckBox sundayCheckBox;
        private System.Windows.Forms.CheckBox saturdayCheckBox;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button synchronizeNowButton;
        private System.Windows.Forms.GroupBox groupBoxFrequency;
        private System.Windows.Forms.RadioButton monthlyRadioButton;
        private System.Windows.Forms.RadioButton weeklyRadioButton;
        private System.Windows.Forms.GroupBox groupBoxMonthly;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox onDateComboBox;
        private System.Windows.Forms.GroupBox timeGroupBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox atTimeMinuteTextBox;
        private System.Windows.Forms.TextBox atTimeHourTextBox;
        private System.Windows.Forms.Button checkConnectionButton;
        private System.Windows.Forms.TextBox portTextBox;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ComboBox minuteComboBox;
        private System.Windows.Forms.ComboBox hourComboBox;
        private System.Windows.Forms.Label labelScheduleList;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.GroupBox groupBoxConnectionDetails;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeSynchronization));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBoxConnectionDetails = new System.Windows.Forms.GroupBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.portTextBox = new System.Windows.Forms.TextBox();
            this.checkConnectionButton = new System.Windows.Forms.Button();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelFtpUserName = new System.Windows.Forms.Label();
            this.labelUnitIp = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.ftpUserNameTextBox = new System.Windows.Forms.TextBox();
            this.unitIPTextBox = new System.Windows.Forms.TextBox();
            this.deleteButton = new System.Windows.Forms.Button();
            this.labelScheduleList = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.timeGroupBox = new System.Windows.Forms.GroupBox();
            this.minuteComboBox = new System.Windows.Forms.ComboBox();
            this.hourComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.atTimeMinuteTextBox = new System.Windows.Forms.TextBox();
            this.atTimeHourTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBoxMonthly = new System.Windows.Forms.GroupBox();
            this.onDateComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBoxFrequency = new System.Windows.Forms.GroupBox();
            this.monthlyRadioButton = new System.Windows.Forms.RadioButton();
            this.weeklyRadioButton = new System.Windows.Forms.RadioButton();
            this.closeButton = new System.Windows.Forms.Button();
            this.synchronizeNowButton = new System.Windows.Forms.Button();
            this.weeklyGroupBox = new System.Windows.Forms.GroupBox();
            this.saturdayCheckBox = new System.Windows.Forms.CheckBox();
            this.fridayCheckBox = new System.Windows.Forms.CheckBox();
            this.thursdayCheckBox = new System.Windows.Forms.CheckBox();
            this.wednesdayCheckBox = new System.Windows.Forms.CheckBox();
            this.tuesdayCheckBox = new System.Windows.Forms.CheckBox();
            this.mondayCheckBox = new System.Windows.Forms.CheckBox();
            this.sundayCheckBox = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.groupBox1.SuspendLayout();
            this.groupBoxConnectionDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.timeGroupBox.SuspendLayout();
            this.groupBoxMonthly.SuspendLayout();
            this.groupBoxFrequency.SuspendLayout();
            this.weeklyGroupBox.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBoxConnectionDetails);
            this.groupBox1.Controls.Add(this.deleteButton);
            this.groupBox1.Controls.Add(this.labelScheduleList);
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Controls.Add(this.timeGroupBox);
            this.groupBox1.Controls.Add(this.groupBoxMonthly);
            this.groupBox1.Controls.Add(this.groupBoxFrequency);
            this.groupBox1.Controls.Add(this.closeButton);
            this.groupBox1.Controls.Add(this.synchronizeNowButton);
            this.groupBox1.Controls.Add(this.weeklyGroupBox);
            this.groupBox1.Controls.Add(this.buttonAdd);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // groupBoxConnectionDetails
            // 
            this.groupBoxConnectionDetails.Controls.Add(this.labelPort);
            this.groupBoxConnectionDetails.Controls.Add(this.portTextBox);
            this.groupBoxConnectionDetails.Controls.Add(this.checkConnectionButton);
            this.groupBoxConnectionDetails.Controls.Add(this.labelPassword);
            this.groupBoxConnectionDetails.Controls.Add(this.labelFtpUserName);
            this.groupBoxConnectionDetails.Controls.Add(this.labelUnitIp);
            this.groupBoxConnectionDetails.Controls.Add(this.passwordTextBox);
            this.groupBoxConnectionDetails.Controls.Add(this.ftpUserNameTextBox);
            this.groupBoxConnectionDetails.Controls.Add(this.unitIPTextBox);
            resources.ApplyResources(this.groupBoxConnectionDetails, "groupBoxConnectionDetails");
            this.groupBoxConnectionDetails.Name = "groupBoxConnectionDetails";
            this.groupBoxConnectionDetails.TabStop = false;
            // 
            // labelPort
            // 
            resources.ApplyResources(this.labelPort, "labelPort");
            this.labelPort.Name = "labelPort";
            // 
            // portTextBox
            // 
            resources.ApplyResources(this.portTextBox, "portTextBox");
            this.portTextBox.Name = "portTextBox";
            // 
            // checkConnectionButton
            // 
            resources.ApplyResources(this.checkConnectionButton, "checkConnectionButton");
            this.checkConnectionButton.Name = "checkConnectionButton";
            this.checkConnectionButton.UseVisualStyleBackColor = true;
            this.checkConnectionButton.Click += new System.EventHandler(this.buttonCheckConnection_Click);
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelFtpUserName
            // 
            resources.ApplyResources(this.labelFtpUserName, "labelFtpUserName");
            this.labelFtpUserName.Name = "labelFtpUserName";
            // 
            // labelUnitIp
            // 
            resources.ApplyResources(this.labelUnitIp, "labelUnitIp");
            this.labelUnitIp.Name = "labelUnitIp";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // ftpUserNameTextBox
            // 
            resources.ApplyResources(this.ftpUserNameTextBox, "ftpUserNameTextBox");
            this.ftpUserNameTextBox.Name = "ftpUserNameTextBox";
            // 
            // unitIPTextBox
            // 
            resources.ApplyResources(this.unitIPTextBox, "unitIPTextBox");
            this.unitIPTextBox.Name = "unitIPTextBox";
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // labelScheduleList
            // 
            resources.ApplyResources(this.labelScheduleList, "labelScheduleList");
            this.labelScheduleList.Name = "labelScheduleList";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // timeGroupBox
            // 
            this.timeGroupBox.Controls.Add(this.minuteComboBox);
            this.timeGroupBox.Controls.Add(this.hourComboBox);
            this.timeGroupBox.Controls.Add(this.label6);
            this.timeGroupBox.Controls.Add(this.atTimeMinuteTextBox);
            this.timeGroupBox.Controls.Add(this.atTimeHourTextBox);
            this.timeGroupBox.Controls.Add(this.label5);
            resources.ApplyResources(this.timeGroupBox, "timeGroupBox");
            this.timeGroupBox.Name = "timeGroupBox";
            this.timeGroupBox.TabStop = false;
            // 
            // minuteComboBox
            // 
            this.minuteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.minuteComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.minuteComboBox, "minuteComboBox");
            this.minuteComboBox.Items.AddRange(new object[] {
            resources.GetString("minuteComboBox.Items"),
            resources.GetString("minuteComboBox.Items1"),
            resources.GetString("minuteComboBox.Items2"),
            resources.GetString("minuteComboBox.Items3"),
            resources.GetString("minuteComboBox.Items4"),
            resources.GetString("minuteComboBox.Items5"),
            resources.GetString("minuteComboBox.Items6"),
            resources.GetString("minuteComboBox.Items7"),
            resources.GetString("minuteComboBox.Items8"),
            resources.GetString("minuteComboBox.Items9"),
            resources.GetString("minuteComboBox.Items10"),
            resources.GetString("minuteComboBox.Items11"),
            resources.GetString("minuteComboBox.Items12"),
            resources.GetString("minuteComboBox.Items13"),
            resources.GetString("minuteComboBox.Items14"),
            resources.GetString("minuteComboBox.Items15"),
            resources.GetString("minuteComboBox.Items16"),
            resources.GetString("minuteComboBox.Items17"),
            resources.GetString("minuteComboBox.Items18"),
            resources.GetString("minuteComboBox.Items19"),
            resources.GetString("minuteComboBox.Items20"),
            resources.GetString("minuteComboBox.Items21"),
            resources.GetString("minuteComboBox.Items22"),
            resources.GetString("minuteComboBox.Items23"),
            resources.GetString("minuteComboBox.Items24"),
            resources.GetString("minuteComboBox.Items25"),
            resources.GetString("minuteComboBox.Items26"),
            resources.GetString("minuteComboBox.Items27"),
            resources.GetString("minuteComboBox.Items28"),
            resources.GetString("minuteComboBox.Items29"),
            resources.GetString("minuteComboBox.Items30"),
            resources.GetString("minuteComboBox.Items31"),
            resources.GetString("minuteComboBox.Items32"),
            resources.GetString("minuteComboBox.Items33"),
            resources.GetString("minuteComboBox.Items34"),
            resources.GetString("minuteComboBox.Items35"),
            resources.GetString("minuteComboBox.Items36"),
            resources.GetString("minuteComboBox.Items37"),
            resources.GetString("minuteComboBox.Items38"),
            resources.GetString("minuteComboBox.Items39"),
            resources.GetString("minuteComboBox.Items40"),
            resources.GetString("minuteComboBox.Items41"),
            resources.GetString("minuteComboBox.Items42"),
            resources.GetString("minuteComboBox.Items43"),
            resources.GetString("minuteComboBox.Items44"),
            resources.GetString("minuteComboBox.Items45"),
            resources.GetString("minuteComboBox.Items46"),
            resources.GetString("minuteComboBox.Items47"),
            resources.GetString("minuteComboBox.Items48"),
            resources.GetString("minuteComboBox.Items49"),
            resources.GetString("minuteComboBox.Items50"),
            resources.GetString("minuteComboBox.Items51"),
            resources.GetString("minuteComboBox.Items52"),
            resources.GetString("minuteComboBox.Items53"),
            resources.GetString("minuteComboBox.Items54"),
            resources.GetString("minuteComboBox.Items55"),
            resources.GetString("minuteComboBox.Items56"),
            resources.GetString("minuteComboBox.Items57"),
            resources.GetString("minuteComboBox.Items58"),
            resources.GetString("minuteComboBox.Items59")});
            this.minuteComboBox.Name = "minuteComboBox";
            // 
            // hourComboBox
            // 
            this.hourComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.hourComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.hourComboBox, "hourComboBox");
            this.hourComboBox.Items.AddRange(new object[] {
            resources.GetString("hourComboBox.Items"),
            resources.GetString("hourComboBox.Items1"),
            resources.GetString("hourComboBox.Items2"),
            resources.GetString("hourComboBox.Items3"),
            resources.GetString("hourComboBox.Items4"),
            resources.GetString("hourComboBox.Items5"),
            resources.GetString("hourComboBox.Items6"),
            resources.GetString("hourComboBox.Items7"),
            resources.GetString("hourComboBox.Items8"),
            resources.GetString("hourComboBox.Items9"),
            resources.GetString("hourComboBox.Items10"),
            resources.GetString("hourComboBox.Items11"),
            resources.GetString("hourComboBox.Items12"),
            resources.GetString("hourComboBox.Items13"),
            resources.GetString("hourComboBox.Items14"),
            resources.GetString("hourComboBox.Items15"),
            resources.GetString("hourComboBox.Items16"),
            resources.GetString("hourComboBox.Items17"),
            resources.GetString("hourComboBox.Items18"),
            resources.GetString("hourComboBox.Items19"),
            resources.GetString("hourComboBox.Items20"),
            resources.GetString("hourComboBox.Items21"),
            resources.GetString("hourComboBox.Items22"),
            resources.GetString("hourComboBox.Items23")});
            this.hourComboBox.Name = "hourComboBox";
            this.hourComboBox.SelectedIndexChanged += new System.EventHandler(this.hourComboBox_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // atTimeMinuteTextBox
            // 
            resources.ApplyResources(this.atTimeMinuteTextBox, "atTimeMinuteTextBox");
            this.atTimeMinuteTextBox.Name = "atTimeMinuteTextBox";
            // 
            // atTimeHourTextBox
            // 
            resources.ApplyResources(this.atTimeHourTextBox, "atTimeHourTextBox");
            this.atTimeHourTextBox.Name = "atTimeHourTextBox";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // groupBoxMonthly
            // 
            this.groupBoxMonthly.Controls.Add(this.onDateComboBox);
            this.groupBoxMonthly.Controls.Add(this.label4);
            resources.ApplyResources(this.groupBoxMonthly, "groupBoxMonthly");
            this.groupBoxMonthly.Name = "groupBoxMonthly";
            this.groupBoxMonthly.TabStop = false;
            // 
            // onDateComboBox
            // 
            this.onDateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.onDateComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.onDateComboBox, "onDateComboBox");
            this.onDateComboBox.Items.AddRange(new object[] {
            resources.GetString("onDateComboBox.Items"),
            resources.GetString("onDateComboBox.Items1"),
            resources.GetString("onDateComboBox.Items2"),
            resources.GetString("onDateComboBox.Items3"),
            resources.GetString("onDateComboBox.Items4"),
            resources.GetString("onDateComboBox.Items5"),
            resources.GetString("onDateComboBox.Items6"),
            resources.GetString("onDateComboBox.Items7"),
            resources.GetString("onDateComboBox.Items8"),
            resources.GetString("onDateComboBox.Items9"),
            resources.GetString("onDateComboBox.Items10"),
            resources.GetString("onDateComboBox.Items11"),
            resources.GetString("onDateComboBox.Items12"),
            resources.GetString("onDateComboBox.Items13"),
            resources.GetString("onDateComboBox.Items14"),
            resources.GetString("onDateComboBox.Items15"),
            resources.GetString("onDateComboBox.Items16"),
            resources.GetString("onDateComboBox.Items17"),
            resources.GetString("onDateComboBox.Items18"),
            resources.GetString("onDateComboBox.Items19"),
            resources.GetString("onDateComboBox.Items20"),
            resources.GetString("onDateComboBox.Items21"),
            resources.GetString("onDateComboBox.Items22"),
            resources.GetString("onDateComboBox.Items23"),
            resources.GetString("onDateComboBox.Items24"),
            resources.GetString("onDateComboBox.Items25"),
            resources.GetString("onDateComboBox.Items26"),
            resources.GetString("onDateComboBox.Items27"),
            resources.GetString("onDateComboBox.Items28"),
            resources.GetString("onDateComboBox.Items29"),
            resources.GetString("onDateComboBox.Items30")});
            this.onDateComboBox.Name = "onDateComboBox";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // groupBoxFrequency
            // 
            this.groupBoxFrequency.Controls.Add(this.monthlyRadioButton);
            this.groupBoxFrequency.Controls.Add(this.weeklyRadioButton);
            resources.ApplyResources(this.groupBoxFrequency, "groupBoxFrequency");
            this.groupBoxFrequency.Name = "groupBoxFrequency";
            this.groupBoxFrequency.TabStop = false;
            // 
            // monthlyRadioButton
            // 
            resources.ApplyResources(this.monthlyRadioButton, "monthlyRadioButton");
            this.monthlyRadioButton.Name = "monthlyRadioButton";
            this.monthlyRadioButton.UseVisualStyleBackColor = true;
            this.monthlyRadioButton.CheckedChanged += new System.EventHandler(this.monthlyRadioButton_CheckedChanged);
            // 
            // weeklyRadioButton
            // 
            resources.ApplyResources(this.weeklyRadioButton, "weeklyRadioButton");
            this.weeklyRadioButton.Checked = true;
            this.weeklyRadioButton.Name = "weeklyRadioButton";
            this.weeklyRadioButton.TabStop = true;
            this.weeklyRadioButton.UseVisualStyleBackColor = true;
            this.weeklyRadioButton.CheckedChanged += new System.EventHandler(this.weeklyRadioButton_CheckedChanged);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // synchronizeNowButton
            // 
            resources.ApplyResources(this.synchronizeNowButton, "synchronizeNowButton");
            this.synchronizeNowButton.Name = "synchronizeNowButton";
            this.synchronizeNowButton.UseVisualStyleBackColor = true;
            this.synchronizeNowButton.Click += new System.EventHandler(this.buttonSynchronize_Click);
            // 
            // weeklyGroupBox
            // 
            this.weeklyGroupBox.Controls.Add(this.saturdayCheckBox);
            this.weeklyGroupBox.Controls.Add(this.fridayCheckBox);
            this.weeklyGroupBox.Controls.Add(this.thursdayCheckBox);
            this.weeklyGroupBox.Controls.Add(this.wednesdayCheckBox);
            this.weeklyGroupBox.Controls.Add(this.tuesdayCheckBox);
            this.weeklyGroupBox.Controls.Add(this.mondayCheckBox);
            this.weeklyGroupBox.Controls.Add(this.sundayCheckBox);
            resources.ApplyResources(this.weeklyGroupBox, "weeklyGroupBox");
            this.weeklyGroupBox.Name = "weeklyGroupBox";
            this.weeklyGroupBox.TabStop = false;
            // 
            // saturdayCheckBox
            // 
            resources.ApplyResources(this.saturdayCheckBox, "saturdayCheckBox");
            this.saturdayCheckBox.Name = "saturdayCheckBox";
            this.saturdayCheckBox.UseVisualStyleBackColor = true;
            // 
            // fridayCheckBox
            // 
            resources.ApplyResources(this.fridayCheckBox, "fridayCheckBox");
            this.fridayCheckBox.Name = "fridayCheckBox";
            this.fridayCheckBox.UseVisualStyleBackColor = true;
            // 
            // thursdayCheckBox
            // 
            resources.ApplyResources(this.thursdayCheckBox, "thursdayCheckBox");
            this.thursdayCheckBox.Name = "thursdayCheckBox";
            this.thursdayCheckBox.UseVisualStyleBackColor = true;
            // 
            // wednesdayCheckBox
            // 
            resources.ApplyResources(this.wednesdayCheckBox, "wednesdayCheckBox");
            this.wednesdayCheckBox.Name = "wednesdayCheckBox";
            this.wednesdayCheckBox.UseVisualStyleBackColor = true;
            // 
            // tuesdayCheckBox
            // 
            resources.ApplyResources(this.tuesdayCheckBox, "tuesdayCheckBox");
            this.tuesdayCheckBox.Name = "tuesdayCheckBox";
            this.tuesdayCheckBox.UseVisualStyleBackColor = true;
            // 
            // mondayCheckBox
            // 
            resources.ApplyResources(this.mondayCheckBox, "mondayCheckBox");
            this.mondayCheckBox.Name = "mondayCheckBox";
            this.mondayCheckBox.UseVisualStyleBackColor = true;
            // 
            // sundayCheckBox
            // 
            resources.ApplyResources(this.sundayCheckBox, "sundayCheckBox");
            this.sundayCheckBox.Name = "sundayCheckBox";
            this.sundayCheckBox.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.Addbutton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Step = 1;
            // 
            // TimeSynchronization
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeSynchronization";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.TimeSynchronization_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxConnectionDetails.ResumeLayout(false);
            this.groupBoxConnectionDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.timeGroupBox.ResumeLayout(false);
            this.timeGroupBox.PerformLayout();
            this.groupBoxMonthly.ResumeLayout(false);
            this.groupBoxMonthly.PerformLayout();
            this.groupBoxFrequency.ResumeLayout(false);
            this.groupBoxFrequency.PerformLayout();
            this.weeklyGroupBox.ResumeLayout(false);
            this.weeklyGroupBox.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
