/*
 * Builds a one-picker dialog in code. The caller sets ChartMin and ChartMax before showing it, and
 * Load turns them into the picker's bounds. The OK click copies the picker's value into
 * SelectedDate just before the button's DialogResult closes the form.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using ZedGraph;
using Label = System.Windows.Forms.Label;

namespace DataManagerProfessional.UI
{
    /// <summary>
    /// Asks for the time the chart goes to, between ChartMin and ChartMax (XDate values); after
    /// OK it is in SelectedDate.
    /// </summary>
    public class GoTo : Form
    {
        public double ChartMin;
        public double ChartMax;
        public DateTime SelectedDate;
        private readonly DateTimePicker dateTimePicker = new DateTimePicker { Format = DateTimePickerFormat.Custom, Location = new Point(12, 32), Width = 220 };

        public GoTo()
        {
            Button buttonOK = new Button { Text = LanguageStringManager.GetNlsString("ok"), DialogResult = DialogResult.OK, Location = new Point(70, 68) };
            // This runs on a click, or on Enter through AcceptButton, before the OK result closes
            // the dialog. So SelectedDate is always filled when the caller sees OK; after Cancel
            // it keeps its earlier value.
            buttonOK.Click += delegate { SelectedDate = dateTimePicker.Value; };
            Button buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(154, 68) };
            // The format is the current culture's short date followed by 24-hour time with
            // seconds, e.g. M/d/yyyy HH:mm:ss under en-US.
            dateTimePicker.CustomFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " HH:mm:ss";
            Controls.AddRange(new Control[] { new Label { Text = LanguageStringManager.GetNlsString("go_to_dateTime"), Location = new Point(12, 10), Width = 220 },
                dateTimePicker, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(244, 104);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageStringManager.GetNlsString("go_to");
            Load += delegate
            {
                dateTimePicker.MinDate = XDate.XLDateToDateTime(ChartMin);
                dateTimePicker.MaxDate = XDate.XLDateToDateTime(ChartMax);
            };
        }
    }
}
