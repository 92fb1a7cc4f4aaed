/*
 * A form that lets the user pick the time range for a print action: either the chart's visible
 * span (start/end dates) or a custom range inside the chart's full data limits (min/max). The main
 * constructor stores the chart objects, and the two radio-button handlers set _radioSelection and
 * refill the date pickers. The OK button copies the picker values into StartDate and EndDate, then
 * validates them for the current mode; it sets PrintAction to Print and closes, or it warns the
 * user and resets the pickers. Daylight-saving periods stored in _serializableObjects push
 * visible-span boundaries forward one hour, and validation applies the same shift so it matches
 * the pickers.
 */
using System;
using System.Windows.Forms;
using DataManagerPro.DataAccess.Utility;
using LightGraph;
using ZedGraph;
using DataManagerPro.BusinessLogic.DTO;


namespace DataManagerProfessional.UI
{
    public partial class RangeSelect : Form
    {
        /// <summary>
        /// Filled from the pickers on every OK click before validation, so they hold the last
        /// submitted values even when the range was rejected.
        /// </summary>
        DateTime _startDate;
        DateTime _endDate;
        PrintAction _printAction;
        /// <summary>
        /// 0 means the chart-area option and 1 the custom range. It starts at 0 to match the
        /// designer's checked chart-area button, and any other value makes ValidateTimestampRange
        /// fail.
        /// </summary>
        int _radioSelection;
        ChartTraceInfo _chartTraceInfo;
        ChartDetailsInfo _chartDetailsInfo;
        readonly HiDataChartFlags _hiDataChartFlags;
        /// <summary>
        /// Supplies DLSavingStartTimeArray and DLSavingEndTimeArray, read as parallel lists where
        /// index j of each bounds one daylight-saving period.
        /// </summary>
        SerializableObjects _serializableObjects;

        /// <summary>
        /// Set by ValidateTimestampRange when the visible-span start or end fell inside a
        /// daylight-saving period, so the added hour is taken back off that picker value before the
        /// order check.
        /// </summary>
        bool _isDaylightSavingStartdateSelected = false;
        bool _isDaylightSavingEnddateSelected = false;
        
        private string _dateTimeFormat = string.Empty;

        /// <summary>
        /// Setting this only changes the stored mode; it neither checks a radio button nor refills
        /// the pickers.
        /// </summary>
        public int RadioSelection
        {
            get { return _radioSelection; }

            set { _radioSelection = value; }
        }

        public DateTime StartDate
        {
            get { return _startDate; }

            set { _startDate = value; }
        }

        public DateTime EndDate
        {
            get { return _endDate; }

            set { _endDate = value; }
        }

        /// <summary>
        /// Sets whether print, save pdf, print preview by opening this range select dialog.
        /// </summary>
        internal PrintAction PrintAction
        {
            set { _printAction = value; }
            get { return _printAction; }
        }

        public RangeSelect()
        {
            InitializeComponent();
            dateTimePicker1.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate);
            dateTimePicker2.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);
        }

        /// <summary>
        /// The fields must be assigned before the pickers are filled, because
        /// AssignDateTimePickerValue reads _serializableObjects.
        /// </summary>
        public RangeSelect(ref ChartTraceInfo chartTraceInfo, ref ChartDetailsInfo chartDetailsInfo, ref SerializableObjects serializableObject, ref HiDataChartFlags hiDataChartFlags)
        {
            InitializeComponent();
            _chartTraceInfo = chartTraceInfo;
            _chartDetailsInfo = chartDetailsInfo;
            _serializableObjects = serializableObject;
            _hiDataChartFlags = hiDataChartFlags;

            // The designer checks the chart-area option, so the pickers get the visible span with
            // its daylight-saving shift; otherwise they get the full data limits unshifted.
            if (radioButtonChartArea.Checked)
            {
                AssignDateTimePickerValue(chartDetailsInfo.chartStartDate, chartDetailsInfo.chartEndDate);

            }
            else
            {
                dateTimePicker1.Value = XDate.XLDateToDateTime(chartDetailsInfo.chartMin);
                dateTimePicker2.Value = XDate.XLDateToDateTime(chartDetailsInfo.chartMax);
            }
        }

        /// <summary>
        /// Runs when the button is checked and again when it is unchecked, so the body is guarded
        /// to act only on the checked transition.
        /// </summary>
        private void radioButtonSpecifyDateRange_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonSpecifyDateRange.Checked)
            {
                _radioSelection = 1; //specify date range selected
                dateTimePicker1.Enabled = true;
                dateTimePicker2.Enabled = true;

                // Both branches load the unshifted chart min and max, so a daylight-saving file
                // gets no hour shift in this mode.
                if (DayLightSaving())
                {
                    var startDate = XDate.XLDateToDateTime(_chartDetailsInfo.chartMin);
                    var endDate = XDate.XLDateToDateTime(_chartDetailsInfo.chartMax);

                    dateTimePicker1.Value = startDate;
                    dateTimePicker2.Value = endDate;

                }
                else
                {
                    dateTimePicker1.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartMin);
                    dateTimePicker2.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartMax);

                }
            }
        }

        private void RangeSelect_Load(object sender, EventArgs e)
        {
            SetLabels();

            // The culture's short date pattern plus a 24-hour time, for example "M/d/yyyy
            // HH:mm:ss" under en-US, is applied to both pickers.
            string currentDate = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            _dateTimeFormat = currentDate + " HH:mm:ss";
           
            dateTimePicker1.CustomFormat = _dateTimeFormat;
            dateTimePicker2.CustomFormat = _dateTimeFormat;
        }

        /// <summary>
        /// Replaces designer text with localized strings looked up by key.
        /// </summary>
        private void SetLabels()
        {
            Text = LanguageStringManager.GetNlsString("range_select");
            closeButton.Text = LanguageStringManager.GetNlsString("cancel");
            printButton.Text = LanguageStringManager.GetNlsString("ok");
            groupBoxDateRange.Text = LanguageStringManager.GetNlsString("select_range");
            radioButtonSpecifyDateRange.Text = LanguageStringManager.GetNlsString("specify_date_range");
            radioButtonChartArea.Text = LanguageStringManager.GetNlsString("chart_area");
            labelFrom.Text = LanguageStringManager.GetNlsString("from");
            labelTo.Text = LanguageStringManager.GetNlsString("to");
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            _startDate = dateTimePicker1.Value;
            _endDate = dateTimePicker2.Value;

            // Validation reads the pickers directly, not _startDate and _endDate.
            if (ValidateTimestampRange(_radioSelection))
            {
                // PrintAction becomes Print only on this path; a rejected range leaves it
                // unchanged.
                _printAction = PrintAction.Print;
                Close();
            }
            else
            {
                MessageBox.Show(LanguageStringManager.GetNlsString("select_valid_datetime_range"),
                    LanguageStringManager.GetNlsString("range_select"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // After the warning the pickers go back to the defaults for the current mode, so
                // any user edits are lost.
                switch (_radioSelection)
                {
                    case 0: //chart area
                        dateTimePicker1.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate);
                        dateTimePicker2.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);
                        break;
                    case 1: //specify date range
                        dateTimePicker1.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartMin);
                        dateTimePicker2.Value = XDate.XLDateToDateTime(_chartDetailsInfo.chartMax);
                        break;
                }
            }
        }

        /// <summary>
        /// Checking this option locks the pickers, because in this mode the range is always the
        /// visible chart span.
        /// </summary>
        private void radioButtonChartArea_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonChartArea.Checked)
            {
                _radioSelection = 0; //chart area selected
                dateTimePicker1.Enabled = false;
                dateTimePicker2.Enabled = false;

                AssignDateTimePickerValue(_chartDetailsInfo.chartStartDate, _chartDetailsInfo.chartEndDate);
            }
        }

        /// <summary>
        /// Converts both ZedGraph XL dates to DateTime and moves each bound forward one hour if it
        /// falls inside a stored daylight-saving period. The same shift is repeated in
        /// ValidateTimestampRange case 0, so the two must change together.
        /// </summary>
        private void AssignDateTimePickerValue(double chartStartDate, double chartEndDate)
        {
            var tmpStartDate = XDate.XLDateToDateTime(chartStartDate);
            var tmpEndDate = XDate.XLDateToDateTime(chartEndDate);

            //from file
            for (var j = 0; j < _serializableObjects.DLSavingStartTimeArray.Count; j++)
            {
                // Entry j of the start list is paired with entry j of the end list; only the start
                // list's Count bounds the loop.
                var startDateDL = (DateTime)_serializableObjects.DLSavingStartTimeArray[j];
                var endDateDL = (DateTime)_serializableObjects.DLSavingEndTimeArray[j];

                // Milliseconds are trimmed from both period bounds before comparing. For example,
                // 02:00:00.750 to 02:59:59.999 becomes 02:00:00 to 02:59:59, so a bound at
                // 02:59:59.500 no longer matches.
                startDateDL = startDateDL.AddMilliseconds(-(startDateDL.Millisecond));
                endDateDL = endDateDL.AddMilliseconds(-(endDateDL.Millisecond));

                //if date is comes into between daylight saving dates, then add 1 hour to date to go out of start date ane End date.
                if ((tmpStartDate.Ticks >= startDateDL.Ticks && tmpStartDate.Ticks <= endDateDL.Ticks))
                {
                    // The first matching period wins and the bound moves only once. For example, a
                    // start of 02:30 inside 02:00–02:59:59 becomes 03:30. With empty lists nothing
                    // moves.
                    tmpStartDate = tmpStartDate.AddHours(1);
                    break;
                }
            }

            // Same search for the end bound, independent of whether the start moved.
            for (var j = 0; j < _serializableObjects.DLSavingStartTimeArray.Count; j++)
            {
                var startDateDL = (DateTime)_serializableObjects.DLSavingStartTimeArray[j];
                var endDateDL = (DateTime)_serializableObjects.DLSavingEndTimeArray[j];

                startDateDL = startDateDL.AddMilliseconds(-(startDateDL.Millisecond));
                endDateDL = endDateDL.AddMilliseconds(-(endDateDL.Millisecond));

                //if date is comes into between daylight saving dates, then add 1 hour to date to go out of start date ane End date.
                if ((tmpEndDate.Ticks >= startDateDL.Ticks && tmpEndDate.Ticks <= endDateDL.Ticks))
                {
                    tmpEndDate = tmpEndDate.AddHours(1);
                    break;
                }
            }

            dateTimePicker1.Value = tmpStartDate;
            dateTimePicker2.Value = tmpEndDate;
        }

        /// <summary>
        /// Returns true when at least one chart in arChartList is flagged as a daylight-saving file
        /// and has a known archive type. An empty list, or daylight-saving files that are all of
        /// unknown type, gives false.
        /// </summary>
        private bool DayLightSaving()
        {
            var hasDLFile = false;
            var hasDLFileType = false;

            for (var i = 0; i < _chartTraceInfo.arChartList.Count; i++)
            {
                var chart = (PointPairListWithHeader)_chartTraceInfo.arChartList[i]; //used for daylight begin/end change

                if (chart.dataFileHeader.IsDaylightSavingFile)
                {
                    hasDLFile = true;
                    if (chart.dataFileHeader.FileType != ArchivedFileTypes.UnknownArchiveFileType)
                    {
                        hasDLFileType = true;
                        break;
                    }
                }
            }

            if (hasDLFile && hasDLFileType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the picker values against the limits of the given mode and requires the start to
        /// be strictly before the end. Both flags are cleared first so earlier calls leave no
        /// trace.
        /// </summary>
        private bool ValidateTimestampRange(int radioSelection)
        {
            _isDaylightSavingStartdateSelected = false;
            _isDaylightSavingEnddateSelected = false;

            if (_hiDataChartFlags.isFromBatch)
            {
                var batchStartDate = DateTime.Parse(GlobalData.batchDetail.startDate);
                var batchEndDate = DateTime.Parse(GlobalData.batchDetail.endDate);
            }
            else
            {
                switch (radioSelection)
                {
                    case 0: //chart area selected

                        // The visible span is shifted exactly as AssignDateTimePickerValue shifts
                        // it, so the locked picker values fall within these bounds.
                        var fileStartTime = XDate.XLDateToDateTime(_chartDetailsInfo.chartStartDate);
                        var fileEndTime = XDate.XLDateToDateTime(_chartDetailsInfo.chartEndDate);

                        //from file
                        for (var j = 0; j < _serializableObjects.DLSavingStartTimeArray.Count; j++)
                        {
                            var startDateDL = (DateTime)_serializableObjects.DLSavingStartTimeArray[j];
                            var endDateDL = (DateTime)_serializableObjects.DLSavingEndTimeArray[j];

                            startDateDL = startDateDL.AddMilliseconds(-(startDateDL.Millisecond));
                            endDateDL = endDateDL.AddMilliseconds(-(endDateDL.Millisecond));

                            //if date is comes into between daylight saving dates, then add 1 hour to date to go out of start date and End date.
                            if ((fileStartTime.Ticks >= startDateDL.Ticks && fileStartTime.Ticks <= endDateDL.Ticks))
                            {
                                _isDaylightSavingStartdateSelected = true;
                                fileStartTime = fileStartTime.AddHours(1);
                                break;
                            }
                        }

                        for (var j = 0; j < _serializableObjects.DLSavingStartTimeArray.Count; j++)
                        {
                            var startDateDL = (DateTime)_serializableObjects.DLSavingStartTimeArray[j];
                            var endDateDL = (DateTime)_serializableObjects.DLSavingEndTimeArray[j];

                            startDateDL = startDateDL.AddMilliseconds(-(startDateDL.Millisecond));
                            endDateDL = endDateDL.AddMilliseconds(-(endDateDL.Millisecond));

                            //if date is comes into between daylight saving dates, then add 1 hour to date to go out of start date ane End date.
                            if ((fileEndTime.Ticks >= startDateDL.Ticks && fileEndTime.Ticks <= endDateDL.Ticks))
                            {
                                _isDaylightSavingEnddateSelected = true;
                                fileEndTime = fileEndTime.AddHours(1);
                                break;
                            }
                        }

                        // A range outside the shifted bounds breaks out of the switch and reaches
                        // the final false.
                        if (dateTimePicker1.Value >= fileStartTime && dateTimePicker2.Value <= fileEndTime)
                        {
                            var tmpDatetimePicker1 = dateTimePicker1.Value;
                            var tmpDatetimePicker2 = dateTimePicker2.Value;

                            // Undoes the shift before ordering. For example, a start shifted from
                            // 02:30 to 03:30 is compared as 02:30, and an unshifted end of 05:00
                            // then passes.
                            if (_isDaylightSavingStartdateSelected)
                            {
                                tmpDatetimePicker1 = tmpDatetimePicker1.AddHours(-1);
                            }

                            if (_isDaylightSavingEnddateSelected)
                            {
                                tmpDatetimePicker2 = tmpDatetimePicker2.AddHours(-1);
                            }

                            // Equal start and end fail, as in the custom-range case.
                            if (tmpDatetimePicker1.Ticks < tmpDatetimePicker2.Ticks)
                            {
                                return true;
                            }

                            return false;
                        }
                        break;

                    case 1: //specify date range

                        var tmpChartMin = XDate.XLDateToDateTime(_chartDetailsInfo.chartMin);
                        var tmpChartMax = XDate.XLDateToDateTime(_chartDetailsInfo.chartMax);

                        // The bounds are inclusive at both ends, but start and end must differ, so
                        // a zero-length range is rejected.
                        if (dateTimePicker1.Value >= tmpChartMin && dateTimePicker2.Value <= tmpChartMax && dateTimePicker1.Value < dateTimePicker2.Value)
                        {
                            return true;
                        }
                        return false;
                }
            }

            // Reached for an out-of-bounds visible span and for any selection value other than 0
            // or 1.
            return false;
        }  
    }
}
