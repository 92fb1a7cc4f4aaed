/*
 * Carries one batch log row between the database and the chart as settable properties; only
 * BatchLogDate is typed, and every other column is held as text.
 */
using System;

namespace DataManagerPro.DataAccess.DTO
{
    /// <summary>
    /// One BatchLog row, in the table's column order.
    /// </summary>
    public class BatchFileDetailInfo
    {
        /// <summary>
        /// A row that never sets this keeps DateTime.MinValue, the default of DateTime.
        /// </summary>
        public DateTime BatchLogDate { get; set; }
        public string Instrument { get; set; }
        public string Event { get; set; }
        public string Group { get; set; }
        public string Field1Title { get; set; }
        public string Field1 { get; set; }
        public string Field2Title { get; set; }
        public string Field2 { get; set; }
        public string Field3Title { get; set; }
        public string Field3 { get; set; }
        public string Batch { get; set; }
        public string Operator { get; set; }
        public string ScreenInterval { get; set; }
        public string DS { get; set; }
    }
}
