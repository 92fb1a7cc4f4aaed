/*
 * Fixed header and record sizes in bytes. Every size is 512 except the 1024-byte totalizer record,
 * and the alarm, audit, batch, totalizer and log-header size classes each sum to their entry here.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXFileInfo
  {
    public const int LogFileHeaderSize			    = 512;
    public const int BatchLogFileRecordSize       = 512;
    public const int AlarmLogFileRecordSize       = 512;
    public const int TotalizerLogFileRecordSize   = 1024;
    public const int AuditLogFileRecordSize       = 512;
    public const int BinaryFileHeaderSize         = 512;
    public const int BinaryFileRecordSize         = 512;
  }
}
