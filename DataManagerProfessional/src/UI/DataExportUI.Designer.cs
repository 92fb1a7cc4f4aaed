using System.Windows.Forms;

namespace DataManagerProfessional.UI
{
    partial class DataExportUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataExportUI));
            groupBox1 = new GroupBox();
            comboBoxLocation = new ComboBox();
            browseButton = new Button();
            labelExtension = new Label();
            fileNameTextBox = new TextBox();
            labelFileName = new Label();
            labelExportLocation = new Label();
            groupBoxDataRange = new GroupBox();
            radioButtonSpecifyDateRange = new RadioButton();
            radioButtonAll = new RadioButton();
            labelTo = new Label();
            labelFrom = new Label();
            dateTimePicker2 = new DateTimePicker();
            dateTimePicker1 = new DateTimePicker();
            labelDataType = new Label();
            DataTypecomboBox = new ComboBox();
            buttonExportToExcel = new Button();
            buttonClose = new Button();
            progressBar1 = new ProgressBar();
            folderBrowserDialog1 = new FolderBrowserDialog();

            groupBox1.SuspendLayout();
            groupBoxDataRange.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(comboBoxLocation);
            groupBox1.Controls.Add(browseButton);
            groupBox1.Controls.Add(labelExtension);
            groupBox1.Controls.Add(fileNameTextBox);
            groupBox1.Controls.Add(labelFileName);
            groupBox1.Controls.Add(labelExportLocation);
            groupBox1.Controls.Add(groupBoxDataRange);
            groupBox1.Controls.Add(labelDataType);
            groupBox1.Controls.Add(DataTypecomboBox);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // comboBoxLocation
            // 
            comboBoxLocation.FormattingEnabled = true;
            resources.ApplyResources(comboBoxLocation, "comboBoxLocation");
            comboBoxLocation.Name = "comboBoxLocation";
            // 
            // browseButton
            // 
            resources.ApplyResources(browseButton, "browseButton");
            browseButton.Name = "browseButton";
            browseButton.UseVisualStyleBackColor = true;
            browseButton.Click += new System.EventHandler(browseButton_Click);
            // 
            // labelExtension
            // 
            resources.ApplyResources(labelExtension, "labelExtension");
            labelExtension.Name = "labelExtension";
            // 
            // fileNameTextBox
            // 
            resources.ApplyResources(fileNameTextBox, "fileNameTextBox");
            fileNameTextBox.Name = "fileNameTextBox";
            // 
            // labelFileName
            // 
            resources.ApplyResources(labelFileName, "labelFileName");
            labelFileName.Name = "labelFileName";
            // 
            // labelExportLocation
            // 
            resources.ApplyResources(labelExportLocation, "labelExportLocation");
            labelExportLocation.Name = "labelExportLocation";
            // 
            // groupBoxDataRange
            // 
            groupBoxDataRange.Controls.Add(radioButtonSpecifyDateRange);
            groupBoxDataRange.Controls.Add(radioButtonAll);
            groupBoxDataRange.Controls.Add(labelTo);
            groupBoxDataRange.Controls.Add(labelFrom);
            groupBoxDataRange.Controls.Add(dateTimePicker2);
            groupBoxDataRange.Controls.Add(dateTimePicker1);
            resources.ApplyResources(groupBoxDataRange, "groupBoxDataRange");
            groupBoxDataRange.Name = "groupBoxDataRange";
            groupBoxDataRange.TabStop = false;
            // 
            // radioButtonSpecifyDateRange
            // 
            resources.ApplyResources(radioButtonSpecifyDateRange, "radioButtonSpecifyDateRange");
            radioButtonSpecifyDateRange.Name = "radioButtonSpecifyDateRange";
            radioButtonSpecifyDateRange.UseVisualStyleBackColor = true;
            radioButtonSpecifyDateRange.CheckedChanged += new System.EventHandler(radioButton2_CheckedChanged);
            // 
            // radioButtonAll
            // 
            resources.ApplyResources(radioButtonAll, "radioButtonAll");
            radioButtonAll.Checked = true;
            radioButtonAll.Name = "radioButtonAll";
            radioButtonAll.TabStop = true;
            radioButtonAll.UseVisualStyleBackColor = true;
            radioButtonAll.CheckedChanged += new System.EventHandler(radioButton1_CheckedChanged);
            // 
            // labelTo
            // 
            resources.ApplyResources(labelTo, "labelTo");
            labelTo.Name = "labelTo";
            // 
            // labelFrom
            // 
            resources.ApplyResources(labelFrom, "labelFrom");
            labelFrom.Name = "labelFrom";
            // 
            // dateTimePicker2
            // 
            dateTimePicker2.Format = DateTimePickerFormat.Custom;
            resources.ApplyResources(dateTimePicker2, "dateTimePicker2");
            dateTimePicker2.Name = "dateTimePicker2";
            // 
            // dateTimePicker1
            // 
            dateTimePicker1.Format = DateTimePickerFormat.Custom;
            resources.ApplyResources(dateTimePicker1, "dateTimePicker1");
            dateTimePicker1.Name = "dateTimePicker1";
            // 
            // labelDataType
            // 
            resources.ApplyResources(labelDataType, "labelDataType");
            labelDataType.Name = "labelDataType";
            // 
            // DataTypecomboBox
            // 
            DataTypecomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            DataTypecomboBox.FormattingEnabled = true;
            resources.ApplyResources(DataTypecomboBox, "DataTypecomboBox");
            DataTypecomboBox.Name = "DataTypecomboBox";
            DataTypecomboBox.SelectedIndexChanged += new System.EventHandler(DataTypecomboBox_SelectedIndexChanged);
            // 
            // buttonExportToExcel
            // 
            resources.ApplyResources(buttonExportToExcel, "buttonExportToExcel");
            buttonExportToExcel.Name = "buttonExportToExcel";
            buttonExportToExcel.UseVisualStyleBackColor = true;
            buttonExportToExcel.Click += new System.EventHandler(okButton_Click);
            // 
            // buttonClose
            // 
            buttonClose.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonClose, "buttonClose");
            buttonClose.Name = "buttonClose";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new System.EventHandler(buttonClose_Click);
            // 
            // progressBar1
            // 
            resources.ApplyResources(progressBar1, "progressBar1");
            progressBar1.Name = "progressBar1";
            progressBar1.Style = ProgressBarStyle.Marquee;
            // 
            // DataExportUI
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonClose;
            Controls.Add(progressBar1);
            Controls.Add(buttonClose);
            Controls.Add(buttonExportToExcel);
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DataExportUI";
            ShowInTaskbar = false;
            Load += new System.EventHandler(DataExportUI_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBoxDataRange.ResumeLayout(false);
            groupBoxDataRange.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        private GroupBox groupBox1;
        private ComboBox DataTypecomboBox;
        private Label labelDataType;
        private DateTimePicker dateTimePicker2;
        private DateTimePicker dateTimePicker1;
        private Button buttonExportToExcel;
        private Button buttonClose;
        private GroupBox groupBoxDataRange;
        private RadioButton radioButtonSpecifyDateRange;
        private RadioButton radioButtonAll;
        private Label labelTo;
        private Label labelFrom;
        private TextBox fileNameTextBox;
        private Label labelFileName;
        private Label labelExportLocation;
        private ProgressBar progressBar1;
        private Button browseButton;
        private Label labelExtension;
        private FolderBrowserDialog folderBrowserDialog1;
        private ComboBox comboBoxLocation;
    }
}
