namespace DataManagerProfessional.UI
{
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class BatchLog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchLog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelstatusMessage = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonCreateChart = new System.Windows.Forms.Button();
            this.searchUtilityGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.toLabel = new System.Windows.Forms.Label();
            this.fromLabel = new System.Windows.Forms.Label();
            this.inLabel2 = new System.Windows.Forms.Label();
            this.comboBoxColumn2 = new System.Windows.Forms.ComboBox();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.comboBoxColumn = new System.Windows.Forms.ComboBox();
            this.inLabel1 = new System.Windows.Forms.Label();
            this.textBoxSearchText = new System.Windows.Forms.TextBox();
            this.buttonClearFilter = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.comboBoxSearchBy = new System.Windows.Forms.ComboBox();
            this.searchByLabel = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearFilterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.createChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this.searchUtilityGroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelstatusMessage);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.buttonClose);
            this.groupBox1.Controls.Add(this.buttonCreateChart);
            this.groupBox1.Controls.Add(this.searchUtilityGroupBox);
            this.groupBox1.Controls.Add(this.dataGridView1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelstatusMessage
            // 
            resources.ApplyResources(this.labelstatusMessage, "labelstatusMessage");
            this.labelstatusMessage.Name = "labelstatusMessage";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Step = 1;
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // buttonCreateChart
            // 
            resources.ApplyResources(this.buttonCreateChart, "buttonCreateChart");
            this.buttonCreateChart.Name = "buttonCreateChart";
            this.buttonCreateChart.UseVisualStyleBackColor = true;
            this.buttonCreateChart.Click += new System.EventHandler(this.btnCreateChart_Click);
            // 
            // searchUtilityGroupBox
            // 
            this.searchUtilityGroupBox.Controls.Add(this.groupBox3);
            this.searchUtilityGroupBox.Controls.Add(this.buttonClearFilter);
            this.searchUtilityGroupBox.Controls.Add(this.buttonSearch);
            this.searchUtilityGroupBox.Controls.Add(this.comboBoxSearchBy);
            this.searchUtilityGroupBox.Controls.Add(this.searchByLabel);
            resources.ApplyResources(this.searchUtilityGroupBox, "searchUtilityGroupBox");
            this.searchUtilityGroupBox.Name = "searchUtilityGroupBox";
            this.searchUtilityGroupBox.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.toLabel);
            this.groupBox3.Controls.Add(this.fromLabel);
            this.groupBox3.Controls.Add(this.inLabel2);
            this.groupBox3.Controls.Add(this.comboBoxColumn2);
            this.groupBox3.Controls.Add(this.dateTimePicker2);
            this.groupBox3.Controls.Add(this.dateTimePicker1);
            this.groupBox3.Controls.Add(this.comboBoxColumn);
            this.groupBox3.Controls.Add(this.inLabel1);
            this.groupBox3.Controls.Add(this.textBoxSearchText);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.Name = "toLabel";
            // 
            // fromLabel
            // 
            resources.ApplyResources(this.fromLabel, "fromLabel");
            this.fromLabel.Name = "fromLabel";
            // 
            // inLabel2
            // 
            resources.ApplyResources(this.inLabel2, "inLabel2");
            this.inLabel2.Name = "inLabel2";
            // 
            // comboBoxColumn2
            // 
            this.comboBoxColumn2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxColumn2, "comboBoxColumn2");
            this.comboBoxColumn2.FormattingEnabled = true;
            this.comboBoxColumn2.Items.AddRange(new object[] {
            resources.GetString("comboBoxColumn2.Items"),
            resources.GetString("comboBoxColumn2.Items1"),
            resources.GetString("comboBoxColumn2.Items2"),
            resources.GetString("comboBoxColumn2.Items3"),
            resources.GetString("comboBoxColumn2.Items4"),
            resources.GetString("comboBoxColumn2.Items5"),
            resources.GetString("comboBoxColumn2.Items6"),
            resources.GetString("comboBoxColumn2.Items7")});
            this.comboBoxColumn2.Name = "comboBoxColumn2";
            this.comboBoxColumn2.SelectedIndexChanged += new System.EventHandler(this.comboBoxColumn2_SelectedIndexChanged);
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
            // comboBoxColumn
            // 
            this.comboBoxColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumn.FormattingEnabled = true;
            this.comboBoxColumn.Items.AddRange(new object[] {
            resources.GetString("comboBoxColumn.Items"),
            resources.GetString("comboBoxColumn.Items1"),
            resources.GetString("comboBoxColumn.Items2"),
            resources.GetString("comboBoxColumn.Items3"),
            resources.GetString("comboBoxColumn.Items4"),
            resources.GetString("comboBoxColumn.Items5"),
            resources.GetString("comboBoxColumn.Items6"),
            resources.GetString("comboBoxColumn.Items7")});
            resources.ApplyResources(this.comboBoxColumn, "comboBoxColumn");
            this.comboBoxColumn.Name = "comboBoxColumn";
            this.comboBoxColumn.SelectedIndexChanged += new System.EventHandler(this.comboBoxColumn_SelectedIndexChanged);
            // 
            // inLabel1
            // 
            resources.ApplyResources(this.inLabel1, "inLabel1");
            this.inLabel1.Name = "inLabel1";
            // 
            // textBoxSearchText
            // 
            resources.ApplyResources(this.textBoxSearchText, "textBoxSearchText");
            this.textBoxSearchText.Name = "textBoxSearchText";
            // 
            // buttonClearFilter
            // 
            resources.ApplyResources(this.buttonClearFilter, "buttonClearFilter");
            this.buttonClearFilter.Name = "buttonClearFilter";
            this.buttonClearFilter.UseVisualStyleBackColor = true;
            this.buttonClearFilter.Click += new System.EventHandler(this.btnClearFilter_Click);
            // 
            // buttonSearch
            // 
            resources.ApplyResources(this.buttonSearch, "buttonSearch");
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // comboBoxSearchBy
            // 
            this.comboBoxSearchBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSearchBy.FormattingEnabled = true;
            this.comboBoxSearchBy.Items.AddRange(new object[] {
            resources.GetString("comboBoxSearchBy.Items"),
            resources.GetString("comboBoxSearchBy.Items1"),
            resources.GetString("comboBoxSearchBy.Items2"),
            resources.GetString("comboBoxSearchBy.Items3")});
            resources.ApplyResources(this.comboBoxSearchBy, "comboBoxSearchBy");
            this.comboBoxSearchBy.Name = "comboBoxSearchBy";
            this.comboBoxSearchBy.SelectedIndexChanged += new System.EventHandler(this.comboBoxSearchBy_SelectedIndexChanged);
            // 
            // searchByLabel
            // 
            resources.ApplyResources(this.searchByLabel, "searchByLabel");
            this.searchByLabel.Name = "searchByLabel";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.filterToolStripMenuItem,
            this.clearFilterToolStripMenuItem,
            this.toolStripMenuItem1,
            this.createChartToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // filterToolStripMenuItem
            // 
            resources.ApplyResources(this.filterToolStripMenuItem, "filterToolStripMenuItem");
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // clearFilterToolStripMenuItem
            // 
            resources.ApplyResources(this.clearFilterToolStripMenuItem, "clearFilterToolStripMenuItem");
            this.clearFilterToolStripMenuItem.Name = "clearFilterToolStripMenuItem";
            this.clearFilterToolStripMenuItem.Click += new System.EventHandler(this.clearFilterToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // createChartToolStripMenuItem
            // 
            this.createChartToolStripMenuItem.Image = global::DataManagerProfessional.Properties.Resources.Chart161;
            resources.ApplyResources(this.createChartToolStripMenuItem, "createChartToolStripMenuItem");
            this.createChartToolStripMenuItem.Name = "createChartToolStripMenuItem";
            this.createChartToolStripMenuItem.Click += new System.EventHandler(this.createChartToolStripMenuItem_Click);
            // 
            // BatchLog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BatchLog";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BatchData_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BatchData_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.searchUtilityGroupBox.ResumeLayout(false);
            this.searchUtilityGroupBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private GroupBox groupBox1;
        private Button buttonCreateChart;
        private GroupBox searchUtilityGroupBox;
        private TextBox textBoxSearchText;
        private ComboBox comboBoxSearchBy;
        private Label searchByLabel;
        private DataGridView dataGridView1;
        private Button buttonClose;
        private ComboBox comboBoxColumn;
        private Label inLabel1;
        private Button buttonClearFilter;
        private Button buttonSearch;
        private DateTimePicker dateTimePicker1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem clearFilterToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem createChartToolStripMenuItem;
        private GroupBox groupBox3;
        private ComboBox comboBoxColumn2;
        private DateTimePicker dateTimePicker2;
        private Label inLabel2;
        private Label toLabel;
        private Label fromLabel;
        private ProgressBar progressBar1;
        private Label labelstatusMessage;
    }
}
