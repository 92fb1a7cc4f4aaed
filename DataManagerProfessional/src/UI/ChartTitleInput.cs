/*
 * Shows a small dialog for entering a chart title. A caller may set ChartTitle first; on Load the
 * captions are localized and that title is copied into the text box for editing. OK copies the
 * text back into ChartTitle, while Cancel sets it to an empty string. Both buttons carry a
 * DialogResult, so a ShowDialog caller learns which was pressed.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;

#endregion

namespace DataManagerProfessional.UI
{
    public class ChartTitleInput : Form
    {
        private string _chartTitle;
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox textBox1;
        private Button buttonCancel;
        private Button buttonOK;
        private Label labelTitle;

        public string ChartTitle
        {
            get => _chartTitle;
            set => _chartTitle = value;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ChartTitleInput()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The text is copied before Close so that ChartTitle holds the typed title once the
            // dialog returns.
            _chartTitle = textBox1.Text;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The title is cleared instead of keeping the preset value. Escape also reaches this
            // handler, because this button is the form's CancelButton.
            _chartTitle = String.Empty;
        }

        /// <summary>
        /// Load event handler
        /// </summary>
        /// <param name="sender">obj</param>
        /// <param name="e">EventArgs</param>
        private void ChartTitleInput_Load(object sender, EventArgs e)
        {
            SetLabels();
            // The preset title is shown so it can be edited; if none was set, the box starts
            // empty.
            textBox1.Text = _chartTitle;

        }
        private void SetLabels()
        {
            // These captions replace the text that the resources set in InitializeComponent.
            Text = LanguageStringManager.GetNlsString("chart_title");
            buttonOK.Text = LanguageStringManager.GetNlsString("ok");
            buttonCancel.Text = LanguageStringManager.GetNlsString("cancel");
            labelTitle.Text = LanguageStringManager.GetNlsString("enter_chart_title_here");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChartTitleInput));
            groupBox1 = new GroupBox();
            buttonCancel = new Button();
            buttonOK = new Button();
            labelTitle = new Label();
            textBox1 = new TextBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(buttonCancel);
            groupBox1.Controls.Add(buttonOK);
            groupBox1.Controls.Add(labelTitle);
            groupBox1.Controls.Add(textBox1);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(buttonCancel, "buttonCancel");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            // 
            // buttonOK
            // 
            buttonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(buttonOK, "buttonOK");
            buttonOK.Name = "buttonOK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += buttonOK_Click;
            // 
            // labelTitle
            // 
            resources.ApplyResources(labelTitle, "labelTitle");
            labelTitle.Name = "labelTitle";
            // 
            // textBox1
            // 
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(textBox1, "textBox1");
            textBox1.Name = "textBox1";
            // 
            // ChartTitleInput
            // 
            AcceptButton = buttonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChartTitleInput";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += ChartTitleInput_Load;
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
