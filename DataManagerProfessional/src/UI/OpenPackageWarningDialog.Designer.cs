namespace DataManagerProfessional.UI
{
    partial class OpenPackageWarningDialog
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridImportChannels = new System.Windows.Forms.DataGridView();
            this.labelChannelFilesNotAvailable = new System.Windows.Forms.Label();
            this.radioButtonImportChannelfiles = new System.Windows.Forms.RadioButton();
            this.radioButtonDisableDaylightSavings = new System.Windows.Forms.RadioButton();
            this.columnFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBrowse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.columnStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridImportChannels)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(372, 404);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(78, 26);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridImportChannels);
            this.groupBox1.Controls.Add(this.labelChannelFilesNotAvailable);
            this.groupBox1.Controls.Add(this.radioButtonImportChannelfiles);
            this.groupBox1.Controls.Add(this.radioButtonDisableDaylightSavings);
            this.groupBox1.Location = new System.Drawing.Point(10, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(796, 385);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // dataGridImportChannels
            // 
            this.dataGridImportChannels.AllowUserToAddRows = false;
            this.dataGridImportChannels.AllowUserToOrderColumns = true;
            this.dataGridImportChannels.AllowUserToResizeRows = false;
            this.dataGridImportChannels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridImportChannels.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridImportChannels.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridImportChannels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridImportChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnFileName,
            this.columnPath,
            this.columnBrowse,
            this.columnStatus});
            this.dataGridImportChannels.Location = new System.Drawing.Point(17, 99);
            this.dataGridImportChannels.MultiSelect = false;
            this.dataGridImportChannels.Name = "dataGridImportChannels";
            this.dataGridImportChannels.ReadOnly = true;
            this.dataGridImportChannels.RowHeadersVisible = false;
            this.dataGridImportChannels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridImportChannels.Size = new System.Drawing.Size(762, 271);
            this.dataGridImportChannels.TabIndex = 17;
            this.dataGridImportChannels.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridImportChannels_CellClick);
            // 
            // labelChannelFilesNotAvailable
            // 
            this.labelChannelFilesNotAvailable.AutoSize = true;
            this.labelChannelFilesNotAvailable.Location = new System.Drawing.Point(6, 19);
            this.labelChannelFilesNotAvailable.Name = "labelChannelFilesNotAvailable";
            this.labelChannelFilesNotAvailable.Size = new System.Drawing.Size(443, 13);
            this.labelChannelFilesNotAvailable.TabIndex = 13;
            this.labelChannelFilesNotAvailable.Text = "Channel files required for the opened package is not available in the system. Do you want to.";
            // 
            // radioButtonImportChannelfiles
            // 
            this.radioButtonImportChannelfiles.AutoSize = true;
            this.radioButtonImportChannelfiles.Location = new System.Drawing.Point(17, 76);
            this.radioButtonImportChannelfiles.Name = "radioButtonImportChannelfiles";
            this.radioButtonImportChannelfiles.Size = new System.Drawing.Size(256, 17);
            this.radioButtonImportChannelfiles.TabIndex = 10;
            this.radioButtonImportChannelfiles.TabStop = true;
            this.radioButtonImportChannelfiles.Text = "Import the channel files to show Daylight Savings";
            this.radioButtonImportChannelfiles.UseVisualStyleBackColor = true;
            this.radioButtonImportChannelfiles.CheckedChanged += new System.EventHandler(this.radioButtonImportChannelfiles_CheckedChanged);
            // 
            // radioButtonDisableDaylightSavings
            // 
            this.radioButtonDisableDaylightSavings.AutoSize = true;
            this.radioButtonDisableDaylightSavings.Checked = true;
            this.radioButtonDisableDaylightSavings.Location = new System.Drawing.Point(17, 49);
            this.radioButtonDisableDaylightSavings.Name = "radioButtonDisableDaylightSavings";
            this.radioButtonDisableDaylightSavings.Size = new System.Drawing.Size(142, 17);
            this.radioButtonDisableDaylightSavings.TabIndex = 9;
            this.radioButtonDisableDaylightSavings.TabStop = true;
            this.radioButtonDisableDaylightSavings.Text = "Disable Daylight Savings";
            this.radioButtonDisableDaylightSavings.UseVisualStyleBackColor = true;
            // 
            // columnFileName
            // 
            this.columnFileName.HeaderText = "File Name";
            this.columnFileName.Name = "columnFileName";
            this.columnFileName.ReadOnly = true;
            // 
            // columnPath
            // 
            this.columnPath.HeaderText = "Path";
            this.columnPath.Name = "columnPath";
            this.columnPath.ReadOnly = true;
            // 
            // columnBrowse
            // 
            this.columnBrowse.HeaderText = "Browse";
            this.columnBrowse.Name = "columnBrowse";
            this.columnBrowse.ReadOnly = true;
            this.columnBrowse.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnBrowse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.columnBrowse.Text = "...";
            // 
            // columnStatus
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.columnStatus.DefaultCellStyle = dataGridViewCellStyle2;
            this.columnStatus.HeaderText = "Status";
            this.columnStatus.Name = "columnStatus";
            this.columnStatus.ReadOnly = true;
            // 
            // OpenPackageWarningDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(818, 436);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenPackageWarningDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Warning";
            this.Load += new System.EventHandler(this.OpenPackageWarningDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridImportChannels)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelChannelFilesNotAvailable;
        private System.Windows.Forms.RadioButton radioButtonImportChannelfiles;
        private System.Windows.Forms.RadioButton radioButtonDisableDaylightSavings;
        private System.Windows.Forms.DataGridView dataGridImportChannels;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPath;
        private System.Windows.Forms.DataGridViewButtonColumn columnBrowse;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnStatus;
    }
}
