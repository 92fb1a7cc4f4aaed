/*
 * Dialog with a read-only grid of CheckSumValidationDTO rows. On load it takes its texts from
 * LanguageStringManager, then binds the list it was given and sizes, titles and formats the first
 * four generated columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerProfessional.UI
{
    public partial class CheckSumValidation : Form
    {
        /// <summary>
        /// Stays empty unless the ref constructor replaces it with the caller's list, which the
        /// grid then binds directly.
        /// </summary>
        readonly List<CheckSumValidationDTO> _checkSumValidationDTO = new List<CheckSumValidationDTO>();

        public CheckSumValidation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the CheckSumValidation class
        /// </summary>
        /// <param name="checkSumValidationDTO"></param>
        public CheckSumValidation(ref List<CheckSumValidationDTO> checkSumValidationDTO)
        {
            InitializeComponent();
            _checkSumValidationDTO = checkSumValidationDTO;
        }

        private void CheckSumValidation_Load(object sender, EventArgs e)
        {
            SetLabels();
            AssignDataToDataGrid();
        }

        private void SetLabels()
        {
            lblInforMessage.Text = LanguageStringManager.GetNlsString("data_integrity_message");
            Text = LanguageStringManager.GetNlsString("data_integrity_verification");
            btnOk.Text = LanguageStringManager.GetNlsString("ok");
        }

        private void AssignDataToDataGrid()
        {
            // Binding generates the columns from the DTO's properties, so indexes 0 to 3 must be
            // file name, channel tag, start date and end date, in that order.
            dgviewChecksum.DataSource = _checkSumValidationDTO;
            dgviewChecksum.Columns[0].Width = GetWidth(43);
            dgviewChecksum.Columns[1].Width = GetWidth(19);
            dgviewChecksum.Columns[2].Width = GetWidth(19);
            dgviewChecksum.Columns[3].Width = GetWidth(19);
            dgviewChecksum.Columns[0].HeaderText = LanguageStringManager.GetNlsString("filename");
            dgviewChecksum.Columns[1].HeaderText = LanguageStringManager.GetNlsString("channel_tag");
            dgviewChecksum.Columns[2].HeaderText = LanguageStringManager.GetNlsString("start_date");
            dgviewChecksum.Columns[3].HeaderText = LanguageStringManager.GetNlsString("end_date");
            dgviewChecksum.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgviewChecksum.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgviewChecksum.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgviewChecksum.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // Both date columns show the current culture's short date followed by a 24-hour time.
            string datetimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern + " HH:mm:ss";
            dgviewChecksum.Columns[2].DefaultCellStyle.Format = datetimeFormat;
            dgviewChecksum.Columns[3].DefaultCellStyle.Format = datetimeFormat;
            dgviewChecksum.Refresh();
        }

        private int GetWidth(int percent)
        {
            // Divides before multiplying, so widths step in whole hundredths: a 795-pixel grid
            // gives 795 / 100 = 7, and 43 percent becomes 301.
            return dgviewChecksum.Width / 100 * percent;
        }
    }
}
