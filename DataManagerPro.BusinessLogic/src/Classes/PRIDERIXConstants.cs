/*
 * Shared layout numbers: checksum size and offset, record-number offset, default process group.
 */
namespace DataManagerPro.BusinessLogic.Classes
{
    public class PRIDERIXConstants
    {
        public const int DefaultProcessGroup = 7;
        public const int CheckSumSize = 4;
        public const int CheckSumOffset = 508;
        public const int CurrentRecordNumberOffset = 412;
    }
}
