namespace DataManagerProfessional.UI
{
    partial class RangeSelect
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RangeSelect));
            this.closeButton = new System.Windows.Forms.Button();
            this.printButton = new System.Windows.Forms.Button();
            this.groupBoxDateRange = new System.Windows.Forms.GroupBox();
            this.radioButtonChartArea = new System.Windows.Forms.RadioButton();
            this.radioButtonSpecifyDateRange = new System.Windows.Forms.RadioButton();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.groupBoxDateRange.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.Name = "closeButton";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.Name = "printButton";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // groupBoxDateRange
            // 
            this.groupBoxDateRange.Controls.Add(this.radioButtonChartArea);
            this.groupBoxDateRange.Controls.Add(this.radioButtonSpecifyDateRange);
            this.groupBoxDateRange.Controls.Add(this.labelTo);
            this.groupBoxDateRange.Controls.Add(this.labelFrom);
            this.groupBoxDateRange.Controls.Add(this.dateTimePicker2);
            this.groupBoxDateRange.Controls.Add(this.dateTimePicker1);
            resources.ApplyResources(this.groupBoxDateRange, "groupBoxDateRange");
            this.groupBoxDateRange.Name = "groupBoxDateRange";
            this.groupBoxDateRange.TabStop = false;
            // 
            // radioButtonChartArea
            // 
            resources.ApplyResources(this.radioButtonChartArea, "radioButtonChartArea");
            this.radioButtonChartArea.Checked = true;
            this.radioButtonChartArea.Name = "radioButtonChartArea";
            this.radioButtonChartArea.TabStop = true;
            this.radioButtonChartArea.UseVisualStyleBackColor = true;
            this.radioButtonChartArea.CheckedChanged += new System.EventHandler(this.radioButtonChartArea_CheckedChanged);
            // 
            // radioButtonSpecifyDateRange
            // 
            resources.ApplyResources(this.radioButtonSpecifyDateRange, "radioButtonSpecifyDateRange");
            this.radioButtonSpecifyDateRange.Name = "radioButtonSpecifyDateRange";
            this.radioButtonSpecifyDateRange.UseVisualStyleBackColor = true;
            this.radioButtonSpecifyDateRange.CheckedChanged += new System.EventHandler(this.radioButtonSpecifyDateRange_CheckedChanged);
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.Name = "labelTo";
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.Name = "labelFrom";
            // 
            // dateTimePicker2
            // 
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Name = "dateTimePicker2";
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Name = "dateTimePicker1";
            // 
            // RangeSelect
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.Controls.Add(this.groupBoxDateRange);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.printButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RangeSelect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.RangeSelect_Load);
            this.groupBoxDateRange.ResumeLayout(false);
            this.groupBoxDateRange.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.GroupBox groupBoxDateRange;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.RadioButton radioButtonChartArea;
        public System.Windows.Forms.RadioButton radioButtonSpecifyDateRange;
    }
}
