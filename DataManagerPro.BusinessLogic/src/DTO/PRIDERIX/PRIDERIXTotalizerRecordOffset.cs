/*
 * Start offsets of the fields in the 1024-byte totalizer record. Each is the previous offset plus
 * that field's width in PRIDERIXTotalizerRecordSize, for example TotalizerTag 48 + 44 = SourceTag
 * 92.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXTotalizerRecordOffset
  {
    public const int EventTime	= 0;
    public const int EventTimeUnicode	= 8;
    public const int EventDateUnicode	= 28;
    public const int TotalizerTag	= 48;
    public const int SourceTag	= 92;
    /// <summary>
    /// BatchTotal's 8 bytes at 128 are followed by a 24-byte BatchTotalText at 136.
    /// AverageValue/Average and SecureTotal/SecureTotalText pair up the same way.
    /// </summary>
    public const int BatchTotal	= 128;
    public const int BatchTotalText	= 136;
    public const int MaxValue	= 160;
    public const int MinValue	= 164;
    /// <summary>
    /// MaxValue and MinValue are 4 bytes each at 160 and 164, separate from the 24-byte Max and Min
    /// at 168 and 192.
    /// </summary>
    public const int Max	= 168;
    public const int Min	= 192;
    public const int MaxTime= 216;
    public const int MaxTimeUnicode= 224;
    public const int MaxDateUnicode= 244;
    public const int MinTime= 264;
    public const int MinTimeUnicode= 272;
    public const int MinDateUnicode= 292;
    public const int AverageValue	= 312;
    public const int Average	= 320;
    public const int Units	= 344;
    public const int SecureTotal	= 368;
    public const int SecureTotalText	= 376;
    public const int EntryStatus	= 400;
    public const int EngHigh	= 432;
    public const int EngLow	= 456;
    public const int EngDp	= 480;
    public const int EngUnits	= 504;
    public const int Name	= 528;
    public const int DP	= 552;
    public const int TotalizerId= 554;
    public const int EventTypeId	= 556;
    public const int TotalizerGroupId	= 558;
    public const int LocalTime	= 560;
    public const int LocalTimeUnicode	= 568;
    public const int LocalDateUnicode	= 588;
    public const int MaxLocalTime= 608;
    public const int MaxLocalTimeUnicode= 616;
    public const int MaxLocalDateUnicode= 636;
    public const int MinLocalTime= 656;
    public const int MinLocalTimeUnicode= 664;
    public const int MinLocalDateUnicode= 684;
    public const int DaylightSaving = 704 ;
    public const int TotalizerChannelId	= 708;
    /// <summary>
    /// TotalizerChannelId's 2 bytes plus 2 bytes of Padding put Spare at 712.
    /// </summary>
    public const int Padding= 710;
    public const int Spare= 712;
    public const int CheckSum	= 1020;
  }
}
