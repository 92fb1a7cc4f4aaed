namespace DataManagerProfessional.UI
{
    partial class CheckSumValidation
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
            this.btnOk = new System.Windows.Forms.Button();
            this.dgviewChecksum = new System.Windows.Forms.DataGridView();
            this.lblInforMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgviewChecksum)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(692, 219);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 25);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // dgviewChecksum
            // 
            this.dgviewChecksum.AllowUserToAddRows = false;
            this.dgviewChecksum.AllowUserToDeleteRows = false;
            this.dgviewChecksum.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgviewChecksum.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgviewChecksum.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgviewChecksum.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgviewChecksum.Location = new System.Drawing.Point(12, 56);
            this.dgviewChecksum.MultiSelect = false;
            this.dgviewChecksum.Name = "dgviewChecksum";
            this.dgviewChecksum.ReadOnly = true;
            this.dgviewChecksum.RowHeadersVisible = false;
            this.dgviewChecksum.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgviewChecksum.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgviewChecksum.Size = new System.Drawing.Size(795, 143);
            this.dgviewChecksum.TabIndex = 2;
            // 
            // lblInforMessage
            // 
            this.lblInforMessage.AutoSize = true;
            this.lblInforMessage.Location = new System.Drawing.Point(6, 18);
            this.lblInforMessage.Name = "lblInforMessage";
            this.lblInforMessage.Size = new System.Drawing.Size(353, 13);
            this.lblInforMessage.TabIndex = 3;
            this.lblInforMessage.Text = "The following files contain data which the integrity of cannot be validated:";
            // 
            // CheckSumValidation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(819, 256);
            this.Controls.Add(this.lblInforMessage);
            this.Controls.Add(this.dgviewChecksum);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckSumValidation";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Integrity Verification";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.CheckSumValidation_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgviewChecksum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.DataGridView dgviewChecksum;
        private System.Windows.Forms.Label lblInforMessage;
    }
}
