/*
 * Byte widths of the audit record fields, summing to 512, which is
 * PRIDERIXFileInfo.AuditLogFileRecordSize. Spare's 112 bytes fill 396 to 508, so CheckSum takes
 * the last four.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXAuditRecordSize
  {
    public const int EventTime=	8;
    public const int EventTimeUnicode=	20;
    public const int EventDateUnicode=	20;
    public const int EventName=	44;
    public const int EventDescription=	204;
    public const int OperatorId=	44;
    public const int Group=	2;
    public const int EventTypeId=	2;
    public const int LocalTime=	8;
    public const int LocalTimeUnicode= 20;
    public const int LocalDateUnicode= 20;
    public const int DayLightSaving= 4;
    public const int Spare= 112;
    public const int CheckSum=	4;
  }
}
