namespace DataManagerProfessional.UI
{
    partial class CustomPageSetupDialog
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
            this.groupBoxPaper = new System.Windows.Forms.GroupBox();
            this.paperKind = new System.Windows.Forms.Label();
            this.comboBoxPaperSize = new System.Windows.Forms.ComboBox();
            this.labelSize = new System.Windows.Forms.Label();
            this.groupBoxOrientation = new System.Windows.Forms.GroupBox();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
            this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
            this.groupBoxMargin = new System.Windows.Forms.GroupBox();
            this.textBoxMarginBottom = new System.Windows.Forms.TextBox();
            this.textBoxMarginRight = new System.Windows.Forms.TextBox();
            this.textBoxMarginTop = new System.Windows.Forms.TextBox();
            this.textBoxMarginLeft = new System.Windows.Forms.TextBox();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxHeaderFooter = new System.Windows.Forms.GroupBox();
            this.comboBoxAlignment = new System.Windows.Forms.ComboBox();
            this.labelAlignment = new System.Windows.Forms.Label();
            this.checkBoxPrintHeaderFooter = new System.Windows.Forms.CheckBox();
            this.textBoxFooter = new System.Windows.Forms.TextBox();
            this.textBoxHeader = new System.Windows.Forms.TextBox();
            this.labelFooterText = new System.Windows.Forms.Label();
            this.labelHeaderText = new System.Windows.Forms.Label();
            this.groupBoxLogo = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxImagePath = new System.Windows.Forms.TextBox();
            this.labelImageFile = new System.Windows.Forms.Label();
            this.labelImage = new System.Windows.Forms.Label();
            this.comboBoxImage = new System.Windows.Forms.ComboBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxPaper.SuspendLayout();
            this.groupBoxOrientation.SuspendLayout();
            this.groupBoxMargin.SuspendLayout();
            this.groupBoxHeaderFooter.SuspendLayout();
            this.groupBoxLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPaper
            // 
            this.groupBoxPaper.Controls.Add(this.paperKind);
            this.groupBoxPaper.Controls.Add(this.comboBoxPaperSize);
            this.groupBoxPaper.Controls.Add(this.labelSize);
            this.groupBoxPaper.Location = new System.Drawing.Point(12, 12);
            this.groupBoxPaper.Name = "groupBoxPaper";
            this.groupBoxPaper.Size = new System.Drawing.Size(370, 61);
            this.groupBoxPaper.TabIndex = 0;
            this.groupBoxPaper.TabStop = false;
            this.groupBoxPaper.Text = "Paper";
            // 
            // paperKind
            // 
            this.paperKind.Location = new System.Drawing.Point(194, 25);
            this.paperKind.Name = "paperKind";
            this.paperKind.Size = new System.Drawing.Size(120, 21);
            this.paperKind.TabIndex = 3;
            this.paperKind.Text = "8.5 \'\' x 11\'\'";
            this.paperKind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBoxPaperSize
            // 
            this.comboBoxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaperSize.FormattingEnabled = true;
            this.comboBoxPaperSize.Location = new System.Drawing.Point(65, 25);
            this.comboBoxPaperSize.Name = "comboBoxPaperSize";
            this.comboBoxPaperSize.Size = new System.Drawing.Size(120, 21);
            this.comboBoxPaperSize.TabIndex = 1;
            this.comboBoxPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaperSize_SelectedIndexChanged);
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(17, 28);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(27, 13);
            this.labelSize.TabIndex = 0;
            this.labelSize.Text = "Si&ze";
            // 
            // groupBoxOrientation
            // 
            this.groupBoxOrientation.Controls.Add(this.radioButtonLandscape);
            this.groupBoxOrientation.Controls.Add(this.radioButtonPortrait);
            this.groupBoxOrientation.Location = new System.Drawing.Point(12, 73);
            this.groupBoxOrientation.Name = "groupBoxOrientation";
            this.groupBoxOrientation.Size = new System.Drawing.Size(131, 91);
            this.groupBoxOrientation.TabIndex = 1;
            this.groupBoxOrientation.TabStop = false;
            this.groupBoxOrientation.Text = "Orientation";
            // 
            // radioButtonLandscape
            // 
            this.radioButtonLandscape.AutoSize = true;
            this.radioButtonLandscape.Location = new System.Drawing.Point(13, 47);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.Size = new System.Drawing.Size(78, 17);
            this.radioButtonLandscape.TabIndex = 1;
            this.radioButtonLandscape.TabStop = true;
            this.radioButtonLandscape.Text = "Landscape";
            this.radioButtonLandscape.UseVisualStyleBackColor = true;
            // 
            // radioButtonPortrait
            // 
            this.radioButtonPortrait.AutoSize = true;
            this.radioButtonPortrait.Location = new System.Drawing.Point(13, 24);
            this.radioButtonPortrait.Name = "radioButtonPortrait";
            this.radioButtonPortrait.Size = new System.Drawing.Size(58, 17);
            this.radioButtonPortrait.TabIndex = 0;
            this.radioButtonPortrait.TabStop = true;
            this.radioButtonPortrait.Text = "Portrait";
            this.radioButtonPortrait.UseVisualStyleBackColor = true;
            // 
            // groupBoxMargin
            // 
            this.groupBoxMargin.Controls.Add(this.textBoxMarginBottom);
            this.groupBoxMargin.Controls.Add(this.textBoxMarginRight);
            this.groupBoxMargin.Controls.Add(this.textBoxMarginTop);
            this.groupBoxMargin.Controls.Add(this.textBoxMarginLeft);
            this.groupBoxMargin.Controls.Add(this.labelBottom);
            this.groupBoxMargin.Controls.Add(this.labelTop);
            this.groupBoxMargin.Controls.Add(this.labelRight);
            this.groupBoxMargin.Controls.Add(this.labelLeft);
            this.groupBoxMargin.Location = new System.Drawing.Point(149, 73);
            this.groupBoxMargin.Name = "groupBoxMargin";
            this.groupBoxMargin.Size = new System.Drawing.Size(233, 91);
            this.groupBoxMargin.TabIndex = 2;
            this.groupBoxMargin.TabStop = false;
            this.groupBoxMargin.Text = "Margin (Inches)";
            // 
            // textBoxMarginBottom
            // 
            this.textBoxMarginBottom.Location = new System.Drawing.Point(159, 59);
            this.textBoxMarginBottom.Name = "textBoxMarginBottom";
            this.textBoxMarginBottom.Size = new System.Drawing.Size(42, 20);
            this.textBoxMarginBottom.TabIndex = 7;
            // 
            // textBoxMarginRight
            // 
            this.textBoxMarginRight.Location = new System.Drawing.Point(159, 23);
            this.textBoxMarginRight.Name = "textBoxMarginRight";
            this.textBoxMarginRight.Size = new System.Drawing.Size(42, 20);
            this.textBoxMarginRight.TabIndex = 3;
            // 
            // textBoxMarginTop
            // 
            this.textBoxMarginTop.Location = new System.Drawing.Point(51, 59);
            this.textBoxMarginTop.Name = "textBoxMarginTop";
            this.textBoxMarginTop.Size = new System.Drawing.Size(42, 20);
            this.textBoxMarginTop.TabIndex = 5;
            // 
            // textBoxMarginLeft
            // 
            this.textBoxMarginLeft.Location = new System.Drawing.Point(51, 25);
            this.textBoxMarginLeft.Name = "textBoxMarginLeft";
            this.textBoxMarginLeft.Size = new System.Drawing.Size(42, 20);
            this.textBoxMarginLeft.TabIndex = 1;
            // 
            // labelBottom
            // 
            this.labelBottom.AutoSize = true;
            this.labelBottom.Location = new System.Drawing.Point(114, 62);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(40, 13);
            this.labelBottom.TabIndex = 6;
            this.labelBottom.Text = "Bottom";
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(13, 62);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(26, 13);
            this.labelTop.TabIndex = 4;
            this.labelTop.Text = "Top";
            // 
            // labelRight
            // 
            this.labelRight.AutoSize = true;
            this.labelRight.Location = new System.Drawing.Point(114, 26);
            this.labelRight.Name = "labelRight";
            this.labelRight.Size = new System.Drawing.Size(32, 13);
            this.labelRight.TabIndex = 2;
            this.labelRight.Text = "Right";
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Location = new System.Drawing.Point(13, 26);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(25, 13);
            this.labelLeft.TabIndex = 0;
            this.labelLeft.Text = "Left";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(176, 402);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 25);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(282, 402);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 25);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxHeaderFooter
            // 
            this.groupBoxHeaderFooter.Controls.Add(this.comboBoxAlignment);
            this.groupBoxHeaderFooter.Controls.Add(this.labelAlignment);
            this.groupBoxHeaderFooter.Controls.Add(this.checkBoxPrintHeaderFooter);
            this.groupBoxHeaderFooter.Controls.Add(this.textBoxFooter);
            this.groupBoxHeaderFooter.Controls.Add(this.textBoxHeader);
            this.groupBoxHeaderFooter.Controls.Add(this.labelFooterText);
            this.groupBoxHeaderFooter.Controls.Add(this.labelHeaderText);
            this.groupBoxHeaderFooter.Location = new System.Drawing.Point(12, 166);
            this.groupBoxHeaderFooter.Name = "groupBoxHeaderFooter";
            this.groupBoxHeaderFooter.Size = new System.Drawing.Size(370, 112);
            this.groupBoxHeaderFooter.TabIndex = 3;
            this.groupBoxHeaderFooter.TabStop = false;
            this.groupBoxHeaderFooter.Text = "Header && Footer";
            // 
            // comboBoxAlignment
            // 
            this.comboBoxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlignment.FormattingEnabled = true;
            this.comboBoxAlignment.Location = new System.Drawing.Point(95, 77);
            this.comboBoxAlignment.Name = "comboBoxAlignment";
            this.comboBoxAlignment.Size = new System.Drawing.Size(90, 21);
            this.comboBoxAlignment.TabIndex = 5;
            // 
            // labelAlignment
            // 
            this.labelAlignment.AutoSize = true;
            this.labelAlignment.Location = new System.Drawing.Point(11, 80);
            this.labelAlignment.Name = "labelAlignment";
            this.labelAlignment.Size = new System.Drawing.Size(53, 13);
            this.labelAlignment.TabIndex = 4;
            this.labelAlignment.Text = "Alignment";
            // 
            // checkBoxPrintHeaderFooter
            // 
            this.checkBoxPrintHeaderFooter.AutoSize = true;
            this.checkBoxPrintHeaderFooter.Location = new System.Drawing.Point(201, 81);
            this.checkBoxPrintHeaderFooter.Name = "checkBoxPrintHeaderFooter";
            this.checkBoxPrintHeaderFooter.Size = new System.Drawing.Size(127, 17);
            this.checkBoxPrintHeaderFooter.TabIndex = 6;
            this.checkBoxPrintHeaderFooter.Text = "Print Header && Footer";
            this.checkBoxPrintHeaderFooter.UseVisualStyleBackColor = true;
            // 
            // textBoxFooter
            // 
            this.textBoxFooter.Location = new System.Drawing.Point(95, 49);
            this.textBoxFooter.Name = "textBoxFooter";
            this.textBoxFooter.Size = new System.Drawing.Size(243, 20);
            this.textBoxFooter.TabIndex = 3;
            // 
            // textBoxHeader
            // 
            this.textBoxHeader.Location = new System.Drawing.Point(95, 23);
            this.textBoxHeader.Name = "textBoxHeader";
            this.textBoxHeader.Size = new System.Drawing.Size(243, 20);
            this.textBoxHeader.TabIndex = 1;
            // 
            // labelFooterText
            // 
            this.labelFooterText.AutoSize = true;
            this.labelFooterText.Location = new System.Drawing.Point(11, 52);
            this.labelFooterText.Name = "labelFooterText";
            this.labelFooterText.Size = new System.Drawing.Size(61, 13);
            this.labelFooterText.TabIndex = 2;
            this.labelFooterText.Text = "Footer Text";
            // 
            // labelHeaderText
            // 
            this.labelHeaderText.AutoSize = true;
            this.labelHeaderText.Location = new System.Drawing.Point(11, 26);
            this.labelHeaderText.Name = "labelHeaderText";
            this.labelHeaderText.Size = new System.Drawing.Size(66, 13);
            this.labelHeaderText.TabIndex = 0;
            this.labelHeaderText.Text = "Header Text";
            // 
            // groupBoxLogo
            // 
            this.groupBoxLogo.Controls.Add(this.buttonBrowse);
            this.groupBoxLogo.Controls.Add(this.textBoxImagePath);
            this.groupBoxLogo.Controls.Add(this.labelImageFile);
            this.groupBoxLogo.Controls.Add(this.labelImage);
            this.groupBoxLogo.Controls.Add(this.comboBoxImage);
            this.groupBoxLogo.Controls.Add(this.pictureBoxLogo);
            this.groupBoxLogo.Location = new System.Drawing.Point(12, 278);
            this.groupBoxLogo.Name = "groupBoxLogo";
            this.groupBoxLogo.Size = new System.Drawing.Size(370, 118);
            this.groupBoxLogo.TabIndex = 4;
            this.groupBoxLogo.TabStop = false;
            this.groupBoxLogo.Text = "Logo";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(312, 92);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(26, 20);
            this.buttonBrowse.TabIndex = 4;
            this.buttonBrowse.Text = "...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxImagePath
            // 
            this.textBoxImagePath.Location = new System.Drawing.Point(78, 92);
            this.textBoxImagePath.Name = "textBoxImagePath";
            this.textBoxImagePath.ReadOnly = true;
            this.textBoxImagePath.Size = new System.Drawing.Size(228, 20);
            this.textBoxImagePath.TabIndex = 3;
            // 
            // labelImageFile
            // 
            this.labelImageFile.AutoSize = true;
            this.labelImageFile.Location = new System.Drawing.Point(5, 96);
            this.labelImageFile.Name = "labelImageFile";
            this.labelImageFile.Size = new System.Drawing.Size(55, 13);
            this.labelImageFile.TabIndex = 2;
            this.labelImageFile.Text = "Image File";
            // 
            // labelImage
            // 
            this.labelImage.AutoSize = true;
            this.labelImage.Location = new System.Drawing.Point(241, 19);
            this.labelImage.Name = "labelImage";
            this.labelImage.Size = new System.Drawing.Size(36, 13);
            this.labelImage.TabIndex = 0;
            this.labelImage.Text = "Image";
            // 
            // comboBoxImage
            // 
            this.comboBoxImage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImage.FormattingEnabled = true;
            this.comboBoxImage.Location = new System.Drawing.Point(241, 38);
            this.comboBoxImage.Name = "comboBoxImage";
            this.comboBoxImage.Size = new System.Drawing.Size(97, 21);
            this.comboBoxImage.TabIndex = 1;
            this.comboBoxImage.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxLogo.Location = new System.Drawing.Point(6, 19);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(223, 67);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // CustomPageSetupDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(394, 430);
            this.Controls.Add(this.groupBoxLogo);
            this.Controls.Add(this.groupBoxHeaderFooter);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxMargin);
            this.Controls.Add(this.groupBoxOrientation);
            this.Controls.Add(this.groupBoxPaper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomPageSetupDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Page Setup";
            this.Load += new System.EventHandler(this.CustomPageSetupDialog_Load);
            this.groupBoxPaper.ResumeLayout(false);
            this.groupBoxPaper.PerformLayout();
            this.groupBoxOrientation.ResumeLayout(false);
            this.groupBoxOrientation.PerformLayout();
            this.groupBoxMargin.ResumeLayout(false);
            this.groupBoxMargin.PerformLayout();
            this.groupBoxHeaderFooter.ResumeLayout(false);
            this.groupBoxHeaderFooter.PerformLayout();
            this.groupBoxLogo.ResumeLayout(false);
            this.groupBoxLogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxPaper;
        private System.Windows.Forms.ComboBox comboBoxPaperSize;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.GroupBox groupBoxOrientation;
        private System.Windows.Forms.GroupBox groupBoxMargin;
        private System.Windows.Forms.RadioButton radioButtonLandscape;
        private System.Windows.Forms.RadioButton radioButtonPortrait;
        private System.Windows.Forms.Label labelBottom;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelLeft;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxMarginBottom;
        private System.Windows.Forms.TextBox textBoxMarginRight;
        private System.Windows.Forms.TextBox textBoxMarginTop;
        private System.Windows.Forms.TextBox textBoxMarginLeft;
        private System.Windows.Forms.GroupBox groupBoxHeaderFooter;
        private System.Windows.Forms.TextBox textBoxFooter;
        private System.Windows.Forms.TextBox textBoxHeader;
        private System.Windows.Forms.Label labelFooterText;
        private System.Windows.Forms.Label labelHeaderText;
        private System.Windows.Forms.GroupBox groupBoxLogo;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ComboBox comboBoxImage;
        private System.Windows.Forms.Label labelImage;
        private System.Windows.Forms.ComboBox comboBoxAlignment;
        private System.Windows.Forms.Label labelAlignment;
        private System.Windows.Forms.CheckBox checkBoxPrintHeaderFooter;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxImagePath;
        private System.Windows.Forms.Label labelImageFile;
        private System.Windows.Forms.Label paperKind;
    }
}
