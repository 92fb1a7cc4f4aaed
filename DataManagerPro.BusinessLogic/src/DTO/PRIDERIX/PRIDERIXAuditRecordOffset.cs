/*
 * Start offsets of the audit record fields. Each is the previous offset plus that field's width in
 * PRIDERIXAuditRecordSize, for example EventName 48 + 44 = EventDescription 92.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXAuditRecordOffset
  {
    public const int EventTime=	0;
    public const int EventTimeUnicode=	8;
    public const int EventDateUnicode=	28;
    public const int EventName=	48;
    public const int EventDescription=	92;
    public const int OperatorId=	296;
    public const int Group=	340;
    public const int EventTypeId=	342;
    public const int LocalTime=	344;
    public const int LocalTimeUnicode=	352;
    public const int LocalDateUnicode=	372;
    public const int DayLightSaving=	392;
    public const int Spare=	396;
    public const int CheckSum=	508;
  }
}
