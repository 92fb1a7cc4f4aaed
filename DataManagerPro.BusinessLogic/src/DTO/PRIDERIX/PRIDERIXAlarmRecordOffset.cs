using System;

namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  /// <summary>
  /// Byte offsets in the 512-byte alarm record. Each offset is the previous one plus its size in
  /// PRIDERIXAlarmRecordSize, for example EventTag 96 + 44 = Trip 140.
  /// </summary>
  public class PRIDERIXAlarmRecordOffset
  {
    public const int EventTime	= 0;
    public const int EventTimeUnicode	= 8;
    public const int EventDateUnicode	= 28;
    public const int LocalTime	= 48;
    public const int LocalTimeUnicode	= 56;
    public const int LocalDateUnicode	= 76;
    public const int EventTag	= 96;
    public const int Trip	= 140;
    public const int SourceTag	= 156;
    public const int AlarmLogEntryId	= 200;
    public const int State	= 202;
    public const int AckState	= 204;
    public const int OperatorId	= 206;
    public const int Name	= 250;
    public const int Type	= 282;
    public const int EngUnits	= 284;
    public const int GroupAssociationMask	= 308;
    public const int UcSpare	= 309;
    public const int AlarmTrip	= 320;
    public const int DayLightSaving = 324 ;
    public const int AlarmLogEntryGroup	= 328;
    public const int AlarmLogEntryChannel	= 330;
    public const int Spare	= 332;
    /// <summary>
    /// 508 + 4 = 512, so the checksum takes the last four bytes of the record.
    /// </summary>
    public const int CheckSum	= 508;
  }
}
