using System;

namespace DataManagerPro.DataAccess.DTO
{
    /// <summary>
    /// A signature put on one point of a chart trace.
    /// </summary>
    public struct SignatureDetails
    {
        public DateTime xValue;
        public double yValue;
        public string instrumentSerialNumber;
        public string instrumentTag;
        public string processGroupName;
        public string channelTag;
        public string OperatorId;
        public string message;
        public DateTime timeOfSignature;
    }
}
