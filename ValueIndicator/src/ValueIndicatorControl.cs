/*
 * A Windows Forms user control showing one channel's tag, a read-only value, its unit and range
 * text, and a check box, all inside a group box. Each public property reads or writes one child
 * control's Text, ForeColor or Checked directly, so it always reflects what is on screen. Check
 * box clicks pass through OnCheckBoxClicked to the CheckBoxClicked event. The constructor must run
 * InitializeComponent first, because the child fields stay null until then.
 */
namespace ValueIndicator
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ValueIndicatorControl : UserControl
    {
        private IContainer components;
        private Label labelChannelTag;
        private CheckBox checkBoxShow;
        private TextBox textBoxValue;
        private GroupBox groupBox1;
        private TextBox textBoxUnit;
        private TextBox textBoxRange;

        public string ChannelTag
        {
            get
            {
                return this.labelChannelTag.Text;
            }
            set
            {
                this.labelChannelTag.Text = value;
            }
        }

        public Color ChannelColor
        {
            get
            {
                return this.labelChannelTag.ForeColor;
            }
            set
            {
                this.labelChannelTag.ForeColor = value;
            }
        }

        public string Unit
        {
            get
            {
                return this.textBoxUnit.Text;
            }
            set
            {
                this.textBoxUnit.Text = value;
            }
        }

        public string range
        {
            get
            {
                return this.textBoxRange.Text;
            }
            set
            {
                this.textBoxRange.Text = value;
            }
        }

        /// <summary>
        /// Starts true, because InitializeComponent creates the check box already checked.
        /// </summary>
        public bool Checked
        {
            get
            {
                return this.checkBoxShow.Checked;
            }
            set
            {
                this.checkBoxShow.Checked = value;
            }
        }

        public string Value
        {
            get
            {
                return this.textBoxValue.Text;
            }
            set
            {
                this.textBoxValue.Text = value;
            }
        }

        public ValueIndicatorControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Raised from the check box's Click, with the check box as sender, so setting Checked from
        /// code does not raise it.
        /// </summary>
        [Category("Action"), Description("Fires when the check box is clicked")]
        public event CheckBoxClickHandler CheckBoxClicked;

        protected virtual void OnCheckBoxClicked(object sender, EventArgs e)
        {
            // With no subscribers the event is null, so the check skips the call.
            if (this.CheckBoxClicked != null)
            {
                this.CheckBoxClicked(sender, e);
            }
        }

        private void checkBoxShow_Click(object sender, EventArgs e)
        {
            this.OnCheckBoxClicked(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the children are set up and resumed at the end, so positions
        /// are worked out once.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelChannelTag = new Label();
            this.checkBoxShow = new CheckBox();
            this.textBoxValue = new TextBox();
            this.groupBox1 = new GroupBox();
            this.textBoxRange = new TextBox();
            this.textBoxUnit = new TextBox();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.labelChannelTag.AutoSize = true;
            this.labelChannelTag.Location = new Point(4, 11);
            this.labelChannelTag.Name = "labelChannelTag";
            this.labelChannelTag.Size = new Size(0x57, 13);
            this.labelChannelTag.TabIndex = 0;
            this.labelChannelTag.Text = "labelChannelTag";
            this.checkBoxShow.AutoSize = true;
            this.checkBoxShow.Checked = true;
            this.checkBoxShow.CheckState = CheckState.Checked;
            this.checkBoxShow.Location = new Point(0x87, 12);
            this.checkBoxShow.Name = "checkBoxShow";
            this.checkBoxShow.Size = new Size(15, 14);
            this.checkBoxShow.TabIndex = 2;
            this.checkBoxShow.UseVisualStyleBackColor = true;
            this.checkBoxShow.Click += new EventHandler(this.checkBoxShow_Click);
            this.textBoxValue.BackColor = Color.White;
            this.textBoxValue.BorderStyle = BorderStyle.FixedSingle;
            this.textBoxValue.Font = new Font("Arial", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 177);
            this.textBoxValue.Location = new Point(7, 0x1b);
            this.textBoxValue.Multiline = true;
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.ReadOnly = true;
            this.textBoxValue.Size = new Size(0x8d, 0x26);
            this.textBoxValue.TabIndex = 4;
            this.textBoxValue.Text = "value";
            this.groupBox1.Controls.Add(this.textBoxRange);
            this.groupBox1.Controls.Add(this.textBoxUnit);
            this.groupBox1.Controls.Add(this.textBoxValue);
            this.groupBox1.Controls.Add(this.checkBoxShow);
            this.groupBox1.Controls.Add(this.labelChannelTag);
            this.groupBox1.Location = new Point(0, -5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x9b, 70);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.textBoxRange.BackColor = Color.White;
            this.textBoxRange.BorderStyle = BorderStyle.None;
            this.textBoxRange.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxRange.Location = new Point(8, 50);
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.ReadOnly = true;
            this.textBoxRange.Size = new Size(0x54, 13);
            this.textBoxRange.TabIndex = 6;
            this.textBoxUnit.BackColor = Color.White;
            this.textBoxUnit.BorderStyle = BorderStyle.None;
            this.textBoxUnit.Font = new Font("Arial", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.textBoxUnit.Location = new Point(0x5f, 0x30);
            this.textBoxUnit.Name = "textBoxUnit";
            this.textBoxUnit.ReadOnly = true;
            this.textBoxUnit.Size = new Size(50, 15);
            this.textBoxUnit.TabIndex = 5;
            this.textBoxUnit.Text = "Unit";
            this.textBoxUnit.TextAlign = HorizontalAlignment.Right;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupBox1);
            base.Name = "ValueIndicatorControl";
            base.Size = new Size(0x9a, 0x41);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Has the same signature as EventHandler, so checkBoxShow_Click passes its arguments on
        /// unchanged.
        /// </summary>
        public delegate void CheckBoxClickHandler(object sender, EventArgs e);
    }
}
