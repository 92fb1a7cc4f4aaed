using System;

namespace DataManagerPro.DataAccess.Utility
{
    /// <summary>
    /// One row of the data integrity grid, in its column order.
    /// </summary>
    public class CheckSumValidationDTO
    {
        public string FileName { get; set; }
        public string ChannelTag { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
