/*
 * Builds a two-picker range dialog in code. The caller sets ChartMin and ChartMax before showing
 * it. Load gives both pickers those bounds and moves the end to the latest time. OK checks the
 * pair before copying it out. Unlike GoTo, OK carries no DialogResult of its own, so the click
 * handler alone decides whether the dialog closes.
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
    /// Asks for the range of the chart to show, between ChartMin and ChartMax (XDate values);
    /// after OK it is in SelectedStartDate and SelectedEndDate. A start not before the end is
    /// refused.
    /// </summary>
    public class GoToChartRange : Form
    {
        public double ChartMin;
        public double ChartMax;
        public DateTime SelectedStartDate;
        public DateTime SelectedEndDate;
        private readonly DateTimePicker dateTimePickerStart = new DateTimePicker { Format = DateTimePickerFormat.Custom, Location = new Point(110, 12), Width = 200 };
        private readonly DateTimePicker dateTimePickerEnd = new DateTimePicker { Format = DateTimePickerFormat.Custom, Location = new Point(110, 42), Width = 200 };
        private readonly Label labelMessage = new Label { ForeColor = Color.Red, Location = new Point(12, 72), Width = 300 };

        public GoToChartRange()
        {
            Button buttonOK = new Button { Text = LanguageStringManager.GetNlsString("ok"), Location = new Point(148, 98) };
            buttonOK.Click += buttonOK_Click;
            Button buttonCancel = new Button { Text = LanguageStringManager.GetNlsString("cancel"), DialogResult = DialogResult.Cancel, Location = new Point(232, 98) };
            // Both pickers share one format so that start and end read alike.
            dateTimePickerStart.CustomFormat = dateTimePickerEnd.CustomFormat = DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " HH:mm:ss";
            Controls.AddRange(new Control[] {
                new Label { Text = LanguageStringManager.GetNlsString("start_date"), Location = new Point(12, 14), Width = 95 }, dateTimePickerStart,
                new Label { Text = LanguageStringManager.GetNlsString("end_date"), Location = new Point(12, 44), Width = 95 }, dateTimePickerEnd,
                labelMessage, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(322, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageStringManager.GetNlsString("go_to_range");
            Load += delegate
            {
                foreach (DateTimePicker picker in new[] { dateTimePickerStart, dateTimePickerEnd })
                {
                    picker.MinDate = XDate.XLDateToDateTime(ChartMin);
                    picker.MaxDate = XDate.XLDateToDateTime(ChartMax);
                }
                // The start keeps its own value, which the picker pulls into the bounds if it
                // falls outside them. The end starts at ChartMax, so the default range reaches the
                // end of the chart.
                dateTimePickerEnd.Value = dateTimePickerEnd.MaxDate;
            };
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Equal times count as invalid too. A start of 10:00:00 and an end of 10:00:00 shows
            // the message and keeps the dialog open, with neither Selected field changed.
            if (dateTimePickerStart.Value >= dateTimePickerEnd.Value)
            {
                labelMessage.Text = LanguageStringManager.GetNlsString("select_valid_datetime_range");
                return;
            }
            SelectedStartDate = dateTimePickerStart.Value;
            SelectedEndDate = dateTimePickerEnd.Value;
            // This is set only after both Selected fields are filled, and it closes the modal
            // dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
