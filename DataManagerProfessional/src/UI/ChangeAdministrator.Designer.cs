namespace DataManagerProfessional.UI
{
    partial class ChangeAdministrator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeAdministrator));
            this.labelCurrentAdministrator = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelNewAdministrator = new System.Windows.Forms.Label();
            this.labelConfirmNewAdministrator = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxConfirmNewAdmin = new System.Windows.Forms.TextBox();
            this.textBoxNewAdmin = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxCurrentAdmin = new System.Windows.Forms.TextBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelCurrentAdministrator
            // 
            resources.ApplyResources(this.labelCurrentAdministrator, "labelCurrentAdministrator");
            this.labelCurrentAdministrator.Name = "labelCurrentAdministrator";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // labelNewAdministrator
            // 
            resources.ApplyResources(this.labelNewAdministrator, "labelNewAdministrator");
            this.labelNewAdministrator.Name = "labelNewAdministrator";
            // 
            // labelConfirmNewAdministrator
            // 
            resources.ApplyResources(this.labelConfirmNewAdministrator, "labelConfirmNewAdministrator");
            this.labelConfirmNewAdministrator.Name = "labelConfirmNewAdministrator";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxConfirmNewAdmin);
            this.groupBox1.Controls.Add(this.textBoxNewAdmin);
            this.groupBox1.Controls.Add(this.textBoxPassword);
            this.groupBox1.Controls.Add(this.textBoxCurrentAdmin);
            this.groupBox1.Controls.Add(this.labelConfirmNewAdministrator);
            this.groupBox1.Controls.Add(this.labelNewAdministrator);
            this.groupBox1.Controls.Add(this.labelPassword);
            this.groupBox1.Controls.Add(this.labelCurrentAdministrator);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // textBoxConfirmNewAdmin
            // 
            resources.ApplyResources(this.textBoxConfirmNewAdmin, "textBoxConfirmNewAdmin");
            this.textBoxConfirmNewAdmin.Name = "textBoxConfirmNewAdmin";
            // 
            // textBoxNewAdmin
            // 
            resources.ApplyResources(this.textBoxNewAdmin, "textBoxNewAdmin");
            this.textBoxNewAdmin.Name = "textBoxNewAdmin";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // textBoxCurrentAdmin
            // 
            resources.ApplyResources(this.textBoxCurrentAdmin, "textBoxCurrentAdmin");
            this.textBoxCurrentAdmin.Name = "textBoxCurrentAdmin";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.okButton_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ChangeAdministrator
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeAdministrator";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ChangeAdministrator_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelCurrentAdministrator;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.Label labelNewAdministrator;
        private System.Windows.Forms.Label labelConfirmNewAdministrator;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxConfirmNewAdmin;
        private System.Windows.Forms.TextBox textBoxNewAdmin;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxCurrentAdmin;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
    }
}
