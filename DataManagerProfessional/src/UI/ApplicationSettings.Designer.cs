namespace DataManagerProfessional.UI
{
    partial class ApplicationSettings
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ApplicationSettings));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numericUpDownDataRange = new System.Windows.Forms.NumericUpDown();
            this.labelPointsRange = new System.Windows.Forms.Label();
            this.labelNote = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownBatchPadding = new System.Windows.Forms.NumericUpDown();
            this.lblBatchAnnotation = new System.Windows.Forms.Label();
            this.numericUpDownDataPoints = new System.Windows.Forms.NumericUpDown();
            this.labelNumberOfPoints = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxTraceOutOfChartRange = new System.Windows.Forms.CheckBox();
            this.checkBoxGarreriaProSetting = new System.Windows.Forms.CheckBox();
            this.checkBoxStartupAction = new System.Windows.Forms.CheckBox();
            this.checkBoxNetworkPrompt = new System.Windows.Forms.CheckBox();
            this.checkBoxBeforeRunningSchedules = new System.Windows.Forms.CheckBox();
            this.checkBoxAssignedAdministrator = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tabPageStartUpActions = new System.Windows.Forms.TabPage();
            this.tabPageDataBaseLocation = new System.Windows.Forms.TabPage();
            this.groupBoxBackupLocation = new System.Windows.Forms.GroupBox();
            this.textBoxPasswordBackupLocation = new System.Windows.Forms.TextBox();
            this.labelPassword2 = new System.Windows.Forms.Label();
            this.textBoxUserNameBackupLocation = new System.Windows.Forms.TextBox();
            this.labelUserName2 = new System.Windows.Forms.Label();
            this.buttonBrowseDatabaseBackupLocation = new System.Windows.Forms.Button();
            this.labelDatabaseBackupLocation = new System.Windows.Forms.Label();
            this.textBoxDatabaseBackupLocation = new System.Windows.Forms.TextBox();
            this.groupBoxDataBaseLocation = new System.Windows.Forms.GroupBox();
            this.labelNoteMessage = new System.Windows.Forms.Label();
            this.textBoxPasswordDatabaseLocation = new System.Windows.Forms.TextBox();
            this.labelPassword1 = new System.Windows.Forms.Label();
            this.textBoxUserNameDatabaseLocation = new System.Windows.Forms.TextBox();
            this.labelUsername1 = new System.Windows.Forms.Label();
            this.buttonBrowseDatabaseLocation = new System.Windows.Forms.Button();
            this.labelDatabaseLocation = new System.Windows.Forms.Label();
            this.textBoxDatabaseLocation = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBatchPadding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPoints)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tabPageStartUpActions.SuspendLayout();
            this.tabPageDataBaseLocation.SuspendLayout();
            this.groupBoxBackupLocation.SuspendLayout();
            this.groupBoxDataBaseLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numericUpDownDataRange);
            this.groupBox1.Controls.Add(this.labelPointsRange);
            this.groupBox1.Controls.Add(this.labelNote);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.numericUpDownBatchPadding);
            this.groupBox1.Controls.Add(this.lblBatchAnnotation);
            this.groupBox1.Controls.Add(this.numericUpDownDataPoints);
            this.groupBox1.Controls.Add(this.labelNumberOfPoints);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // numericUpDownDataRange
            // 
            this.numericUpDownDataRange.Increment = new decimal(new int[] {
            2400,
            0,
            0,
            0});
            resources.ApplyResources(this.numericUpDownDataRange, "numericUpDownDataRange");
            this.numericUpDownDataRange.Maximum = new decimal(new int[] {
            1008000,
            0,
            0,
            0});
            this.numericUpDownDataRange.Minimum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.numericUpDownDataRange.Name = "numericUpDownDataRange";
            this.numericUpDownDataRange.Value = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // labelPointsRange
            // 
            resources.ApplyResources(this.labelPointsRange, "labelPointsRange");
            this.labelPointsRange.Name = "labelPointsRange";
            // 
            // labelNote
            // 
            resources.ApplyResources(this.labelNote, "labelNote");
            this.labelNote.ForeColor = System.Drawing.Color.Red;
            this.labelNote.Name = "labelNote";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // numericUpDownBatchPadding
            // 
            resources.ApplyResources(this.numericUpDownBatchPadding, "numericUpDownBatchPadding");
            this.numericUpDownBatchPadding.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.numericUpDownBatchPadding.Name = "numericUpDownBatchPadding";
            this.numericUpDownBatchPadding.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblBatchAnnotation
            // 
            resources.ApplyResources(this.lblBatchAnnotation, "lblBatchAnnotation");
            this.lblBatchAnnotation.Name = "lblBatchAnnotation";
            // 
            // numericUpDownDataPoints
            // 
            this.numericUpDownDataPoints.Increment = new decimal(new int[] {
            240,
            0,
            0,
            0});
            resources.ApplyResources(this.numericUpDownDataPoints, "numericUpDownDataPoints");
            this.numericUpDownDataPoints.Maximum = new decimal(new int[] {
            240000,
            0,
            0,
            0});
            this.numericUpDownDataPoints.Minimum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.numericUpDownDataPoints.Name = "numericUpDownDataPoints";
            this.numericUpDownDataPoints.Value = new decimal(new int[] {
            240,
            0,
            0,
            0});
            // 
            // labelNumberOfPoints
            // 
            resources.ApplyResources(this.labelNumberOfPoints, "labelNumberOfPoints");
            this.labelNumberOfPoints.Name = "labelNumberOfPoints";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxTraceOutOfChartRange);
            this.groupBox2.Controls.Add(this.checkBoxGarreriaProSetting);
            this.groupBox2.Controls.Add(this.checkBoxStartupAction);
            this.groupBox2.Controls.Add(this.checkBoxNetworkPrompt);
            this.groupBox2.Controls.Add(this.checkBoxBeforeRunningSchedules);
            this.groupBox2.Controls.Add(this.checkBoxAssignedAdministrator);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // checkBoxTraceOutOfChartRange
            // 
            resources.ApplyResources(this.checkBoxTraceOutOfChartRange, "checkBoxTraceOutOfChartRange");
            this.checkBoxTraceOutOfChartRange.Name = "checkBoxTraceOutOfChartRange";
            this.checkBoxTraceOutOfChartRange.UseVisualStyleBackColor = true;
            // 
            // checkBoxGarreriaProSetting
            // 
            resources.ApplyResources(this.checkBoxGarreriaProSetting, "checkBoxGarreriaProSetting");
            this.checkBoxGarreriaProSetting.Name = "checkBoxGarreriaProSetting";
            this.checkBoxGarreriaProSetting.UseVisualStyleBackColor = true;
            // 
            // checkBoxStartupAction
            // 
            resources.ApplyResources(this.checkBoxStartupAction, "checkBoxStartupAction");
            this.checkBoxStartupAction.Name = "checkBoxStartupAction";
            this.checkBoxStartupAction.UseVisualStyleBackColor = true;
            // 
            // checkBoxNetworkPrompt
            // 
            resources.ApplyResources(this.checkBoxNetworkPrompt, "checkBoxNetworkPrompt");
            this.checkBoxNetworkPrompt.Name = "checkBoxNetworkPrompt";
            this.checkBoxNetworkPrompt.UseVisualStyleBackColor = true;
            // 
            // checkBoxBeforeRunningSchedules
            // 
            resources.ApplyResources(this.checkBoxBeforeRunningSchedules, "checkBoxBeforeRunningSchedules");
            this.checkBoxBeforeRunningSchedules.Name = "checkBoxBeforeRunningSchedules";
            this.checkBoxBeforeRunningSchedules.UseVisualStyleBackColor = true;
            // 
            // checkBoxAssignedAdministrator
            // 
            resources.ApplyResources(this.checkBoxAssignedAdministrator, "checkBoxAssignedAdministrator");
            this.checkBoxAssignedAdministrator.Name = "checkBoxAssignedAdministrator";
            this.checkBoxAssignedAdministrator.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGeneral);
            this.tabControl1.Controls.Add(this.tabPageStartUpActions);
            this.tabControl1.Controls.Add(this.tabPageDataBaseLocation);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tabPageStartUpActions
            // 
            this.tabPageStartUpActions.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPageStartUpActions, "tabPageStartUpActions");
            this.tabPageStartUpActions.Name = "tabPageStartUpActions";
            this.tabPageStartUpActions.UseVisualStyleBackColor = true;
            // 
            // tabPageDataBaseLocation
            // 
            this.tabPageDataBaseLocation.Controls.Add(this.groupBoxBackupLocation);
            this.tabPageDataBaseLocation.Controls.Add(this.groupBoxDataBaseLocation);
            resources.ApplyResources(this.tabPageDataBaseLocation, "tabPageDataBaseLocation");
            this.tabPageDataBaseLocation.Name = "tabPageDataBaseLocation";
            this.tabPageDataBaseLocation.UseVisualStyleBackColor = true;
            // 
            // groupBoxBackupLocation
            // 
            this.groupBoxBackupLocation.Controls.Add(this.textBoxPasswordBackupLocation);
            this.groupBoxBackupLocation.Controls.Add(this.labelPassword2);
            this.groupBoxBackupLocation.Controls.Add(this.textBoxUserNameBackupLocation);
            this.groupBoxBackupLocation.Controls.Add(this.labelUserName2);
            this.groupBoxBackupLocation.Controls.Add(this.buttonBrowseDatabaseBackupLocation);
            this.groupBoxBackupLocation.Controls.Add(this.labelDatabaseBackupLocation);
            this.groupBoxBackupLocation.Controls.Add(this.textBoxDatabaseBackupLocation);
            resources.ApplyResources(this.groupBoxBackupLocation, "groupBoxBackupLocation");
            this.groupBoxBackupLocation.Name = "groupBoxBackupLocation";
            this.groupBoxBackupLocation.TabStop = false;
            // 
            // textBoxPasswordBackupLocation
            // 
            resources.ApplyResources(this.textBoxPasswordBackupLocation, "textBoxPasswordBackupLocation");
            this.textBoxPasswordBackupLocation.Name = "textBoxPasswordBackupLocation";
            this.textBoxPasswordBackupLocation.UseSystemPasswordChar = true;
            // 
            // labelPassword2
            // 
            resources.ApplyResources(this.labelPassword2, "labelPassword2");
            this.labelPassword2.Name = "labelPassword2";
            // 
            // textBoxUserNameBackupLocation
            // 
            resources.ApplyResources(this.textBoxUserNameBackupLocation, "textBoxUserNameBackupLocation");
            this.textBoxUserNameBackupLocation.Name = "textBoxUserNameBackupLocation";
            // 
            // labelUserName2
            // 
            resources.ApplyResources(this.labelUserName2, "labelUserName2");
            this.labelUserName2.Name = "labelUserName2";
            // 
            // buttonBrowseDatabaseBackupLocation
            // 
            resources.ApplyResources(this.buttonBrowseDatabaseBackupLocation, "buttonBrowseDatabaseBackupLocation");
            this.buttonBrowseDatabaseBackupLocation.Name = "buttonBrowseDatabaseBackupLocation";
            this.buttonBrowseDatabaseBackupLocation.UseVisualStyleBackColor = true;
            this.buttonBrowseDatabaseBackupLocation.Click += new System.EventHandler(this.buttonBrowseDatabaseBackupLocation_Click);
            // 
            // labelDatabaseBackupLocation
            // 
            resources.ApplyResources(this.labelDatabaseBackupLocation, "labelDatabaseBackupLocation");
            this.labelDatabaseBackupLocation.Name = "labelDatabaseBackupLocation";
            // 
            // textBoxDatabaseBackupLocation
            // 
            resources.ApplyResources(this.textBoxDatabaseBackupLocation, "textBoxDatabaseBackupLocation");
            this.textBoxDatabaseBackupLocation.Name = "textBoxDatabaseBackupLocation";
            this.textBoxDatabaseBackupLocation.TextChanged += new System.EventHandler(this.textBoxDatabaseBackupLocation_TextChanged);
            // 
            // groupBoxDataBaseLocation
            // 
            this.groupBoxDataBaseLocation.Controls.Add(this.labelNoteMessage);
            this.groupBoxDataBaseLocation.Controls.Add(this.textBoxPasswordDatabaseLocation);
            this.groupBoxDataBaseLocation.Controls.Add(this.labelPassword1);
            this.groupBoxDataBaseLocation.Controls.Add(this.textBoxUserNameDatabaseLocation);
            this.groupBoxDataBaseLocation.Controls.Add(this.labelUsername1);
            this.groupBoxDataBaseLocation.Controls.Add(this.buttonBrowseDatabaseLocation);
            this.groupBoxDataBaseLocation.Controls.Add(this.labelDatabaseLocation);
            this.groupBoxDataBaseLocation.Controls.Add(this.textBoxDatabaseLocation);
            resources.ApplyResources(this.groupBoxDataBaseLocation, "groupBoxDataBaseLocation");
            this.groupBoxDataBaseLocation.Name = "groupBoxDataBaseLocation";
            this.groupBoxDataBaseLocation.TabStop = false;
            // 
            // labelNoteMessage
            // 
            resources.ApplyResources(this.labelNoteMessage, "labelNoteMessage");
            this.labelNoteMessage.ForeColor = System.Drawing.Color.Red;
            this.labelNoteMessage.Name = "labelNoteMessage";
            // 
            // textBoxPasswordDatabaseLocation
            // 
            resources.ApplyResources(this.textBoxPasswordDatabaseLocation, "textBoxPasswordDatabaseLocation");
            this.textBoxPasswordDatabaseLocation.Name = "textBoxPasswordDatabaseLocation";
            this.textBoxPasswordDatabaseLocation.UseSystemPasswordChar = true;
            // 
            // labelPassword1
            // 
            resources.ApplyResources(this.labelPassword1, "labelPassword1");
            this.labelPassword1.Name = "labelPassword1";
            // 
            // textBoxUserNameDatabaseLocation
            // 
            resources.ApplyResources(this.textBoxUserNameDatabaseLocation, "textBoxUserNameDatabaseLocation");
            this.textBoxUserNameDatabaseLocation.Name = "textBoxUserNameDatabaseLocation";
            // 
            // labelUsername1
            // 
            resources.ApplyResources(this.labelUsername1, "labelUsername1");
            this.labelUsername1.Name = "labelUsername1";
            // 
            // buttonBrowseDatabaseLocation
            // 
            resources.ApplyResources(this.buttonBrowseDatabaseLocation, "buttonBrowseDatabaseLocation");
            this.buttonBrowseDatabaseLocation.Name = "buttonBrowseDatabaseLocation";
            this.buttonBrowseDatabaseLocation.UseVisualStyleBackColor = true;
            this.buttonBrowseDatabaseLocation.Click += new System.EventHandler(this.buttonBrowseDatabaseLocation_Click);
            // 
            // labelDatabaseLocation
            // 
            resources.ApplyResources(this.labelDatabaseLocation, "labelDatabaseLocation");
            this.labelDatabaseLocation.Name = "labelDatabaseLocation";
            // 
            // textBoxDatabaseLocation
            // 
            resources.ApplyResources(this.textBoxDatabaseLocation, "textBoxDatabaseLocation");
            this.textBoxDatabaseLocation.Name = "textBoxDatabaseLocation";
            this.textBoxDatabaseLocation.TextChanged += new System.EventHandler(this.textBoxDatabaseLocation_TextChanged);
            // 
            // ApplicationSettings
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApplicationSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ApplicationSettings_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBatchPadding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDataPoints)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageStartUpActions.ResumeLayout(false);
            this.tabPageDataBaseLocation.ResumeLayout(false);
            this.groupBoxBackupLocation.ResumeLayout(false);
            this.groupBoxBackupLocation.PerformLayout();
            this.groupBoxDataBaseLocation.ResumeLayout(false);
            this.groupBoxDataBaseLocation.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label labelNumberOfPoints;
        private System.Windows.Forms.NumericUpDown numericUpDownDataPoints;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxBeforeRunningSchedules;
        private System.Windows.Forms.CheckBox checkBoxAssignedAdministrator;
        private System.Windows.Forms.CheckBox checkBoxNetworkPrompt;
        private System.Windows.Forms.CheckBox checkBoxStartupAction;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageStartUpActions;
        private System.Windows.Forms.CheckBox checkBoxGarreriaProSetting;
        private System.Windows.Forms.NumericUpDown numericUpDownBatchPadding;
        private System.Windows.Forms.Label lblBatchAnnotation;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabPage tabPageDataBaseLocation;
        private System.Windows.Forms.GroupBox groupBoxDataBaseLocation;
        private System.Windows.Forms.TextBox textBoxPasswordDatabaseLocation;
        private System.Windows.Forms.Label labelPassword1;
        private System.Windows.Forms.TextBox textBoxUserNameDatabaseLocation;
        private System.Windows.Forms.Label labelUsername1;
        private System.Windows.Forms.Button buttonBrowseDatabaseLocation;
        private System.Windows.Forms.Label labelDatabaseLocation;
        private System.Windows.Forms.TextBox textBoxDatabaseLocation;
        private System.Windows.Forms.Button buttonBrowseDatabaseBackupLocation;
        private System.Windows.Forms.Label labelDatabaseBackupLocation;
        private System.Windows.Forms.TextBox textBoxDatabaseBackupLocation;
        private System.Windows.Forms.GroupBox groupBoxBackupLocation;
        private System.Windows.Forms.TextBox textBoxPasswordBackupLocation;
        private System.Windows.Forms.Label labelPassword2;
        private System.Windows.Forms.TextBox textBoxUserNameBackupLocation;
        private System.Windows.Forms.Label labelUserName2;
        private System.Windows.Forms.CheckBox checkBoxTraceOutOfChartRange;
        private System.Windows.Forms.Label labelNote;
        private System.Windows.Forms.NumericUpDown numericUpDownDataRange;
        private System.Windows.Forms.Label labelPointsRange;
        private System.Windows.Forms.Label labelNoteMessage;
    }
}
