using System;

namespace DataManagerPro.DataAccess.DTO
{
    /// <summary>
    /// One FileDetails row: an archived file of one channel and the time range it holds.
    /// </summary>
    public class FileDetailInfo
    {
        public string InstrumentSerialNumber { get; set; }
        public string InstrumentTag { get; set; }
        public string ProcessGroup { get; set; }
        public string ChannelName { get; set; }
        public string ChannelTag { get; set; }
        public string FileName { get; set; }
        public DateTime RecordStartDate { get; set; }
        public DateTime RecordEndDate { get; set; }
        public int FileSignatureInfo { get; set; }
    }
}
