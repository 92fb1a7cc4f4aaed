/*
 * Two plain value types: BlockDateRange pairs a start and an end DateTime, and BatchDetail holds
 * its batch fields, dates included, as strings. Only BatchDetail is marked Serializable.
 */
#region REFERENCES

using System;

#endregion

namespace DataManagerPro.BusinessLogic.DTO
{
    public struct BlockDateRange
    {
        public DateTime start;
        public DateTime end;
    }

    [Serializable]
    public struct BatchDetail
    {
        public string startDate;
        public string endDate;
        public string instrumentDetails;
        public string processGroup;
        public string batchNumber;
        public string batchID1;
        public string batchID2;
        public string batchID3;
        public string batchID1field;
        public string batchID2field;
        public string batchID3field;
        public string operatorID;
    }
}
