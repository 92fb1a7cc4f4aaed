/*
 * Byte widths of the alarm record fields, one for each name in PRIDERIXAlarmRecordOffset.
 */
using System;

namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  /// <summary>
  /// The sizes total 512, which is PRIDERIXFileInfo.AlarmLogFileRecordSize. Changing one size shifts
  /// every later offset.
  /// </summary>
  public class PRIDERIXAlarmRecordSize
  {
    public const int EventTime	= 8;
    public const int EventTimeUnicode	= 20;
    public const int EventDateUnicode	= 20;
    public const int LocalTime	= 8;
    public const int LocalTimeUnicode	= 20;
    public const int LocalDateUnicode	= 20;
    public const int EventTag	= 44;
    public const int Trip	= 16;
    public const int SourceTag	= 44;
    public const int AlarmLogEntryId	= 2;
    public const int State	= 2;
    public const int AckState	= 2;
    public const int OperatorId	= 44;
    public const int Name	= 32;
    public const int Type	= 2;
    public const int EngUnits	= 24;
    /// <summary>
    /// GroupAssociationMask takes one byte at 308 and UcSpare takes the next 11, so AlarmTrip
    /// starts at 320.
    /// </summary>
    public const int GroupAssociationMask = 1;
    public const int UcSpare = 11;
    public const int AlarmTrip	= 4;
    public const int DayLightSaving	= 4;
    public const int AlarmLogEntryGroup	= 2;
    public const int AlarmLogEntryChannel	= 2;
    /// <summary>
    /// Spare fills bytes 332 to 508, so adding or widening an earlier field means shrinking Spare
    /// to keep the total at 512.
    /// </summary>
    public const int Spare	= 176;
    public const int CheckSum	= 4;
  }
}
