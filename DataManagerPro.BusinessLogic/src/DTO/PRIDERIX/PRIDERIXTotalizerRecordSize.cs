/*
 * Byte widths of the totalizer record fields, named as in PRIDERIXTotalizerRecordOffset.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  /// <summary>
  /// The sizes total 1024, which is PRIDERIXFileInfo.TotalizerLogFileRecordSize. Changing one size
  /// shifts every later offset.
  /// </summary>
  public class PRIDERIXTotalizerRecordSize
  {
    public const int EventTime	= 8;
    public const int EventTimeUnicode	= 20;
    public const int EventDateUnicode	= 20;
    public const int TotalizerTag	= 44;
    /// <summary>
    /// SourceTag is 36 bytes while TotalizerTag is 44, so code that reads either tag must use that
    /// tag's own width.
    /// </summary>
    public const int SourceTag	= 36;
    public const int BatchTotal	= 8;
    public const int BatchTotalText	= 24;
    public const int MaxValue	= 4;
    public const int MinValue	= 4;
    public const int Max	= 24;
    public const int Min	= 24;
    /// <summary>
    /// Each timestamp group is an 8-byte time followed by a 20-byte time text and a 20-byte date
    /// text, 48 bytes in all; for example, MaxTime at 216 + 48 = MinTime at 264.
    /// </summary>
    public const int MaxTime= 8;
    public const int MaxTimeUnicode= 20;
    public const int MaxDateUnicode= 20;
    public const int MinTime= 8;
    public const int MinTimeUnicode= 20;
    public const int MinDateUnicode= 20;
    public const int AverageValue	= 8;
    public const int Average	= 24;
    public const int Units	= 24;
    public const int SecureTotal	= 8;
    public const int SecureTotalText	= 24;
    /// <summary>
    /// EntryStatus is 32 bytes, while the four Eng fields and Name are 24 bytes each.
    /// </summary>
    public const int EntryStatus	= 32;
    public const int EngHigh	= 24;
    public const int EngLow	= 24;
    public const int EngDp	= 24;
    public const int EngUnits	= 24;
    public const int Name	= 24;
    public const int DP	= 2;
    public const int TotalizerId= 2;
    public const int EventTypeId	= 2;
    public const int TotalizerGroupId	= 2;
    public const int LocalTime	= 8;
    public const int LocalTimeUnicode	= 20;
    public const int LocalDateUnicode	= 20;
    public const int MaxLocalTime= 8;
    public const int MaxLocalTimeUnicode= 20;
    public const int MaxLocalDateUnicode= 20;
    public const int MinLocalTime= 8;
    public const int MinLocalTimeUnicode= 20;
    public const int MinLocalDateUnicode= 20;
    public const int DaylightSaving = 4 ;
    public const int TotalizerChannelId	= 2;
    public const int Padding= 2;
    /// <summary>
    /// Spare's 308 bytes fill 712 to 1020, leaving the final four bytes for CheckSum.
    /// </summary>
    public const int Spare= 308;
    public const int CheckSum	= 4;
  }
}
