/*
 * Start offsets of the batch record fields. Each is the previous offset plus its width in
 * PRIDERIXBatchRecordSize, for example GroupTag 98 + 42 = Field1Title 140.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXBatchRecordOffset
  {
    public const int EventTime = 0 ;
    public const int EventTimeUnicode = 8 ;
    public const int EventDateUnicode = 28 ;
    public const int LocalTime = 48 ;    
    public const int LocalTimeUnicode= 56 ;
    public const int LocalDateUnicode= 76 ;
    public const int Group = 96 ;
    public const int GroupTag = 98 ;
    public const int Field1Title = 140 ;
    public const int Field1 = 182 ;
    public const int Field2Title = 224 ;
    public const int Field2 = 266 ;
    public const int Field3Title = 308 ;
    public const int Field3 = 350 ;
    public const int BatchNumber = 392 ;
    public const int OperatorName = 434 ;
    public const int ScreenInterval = 476 ;
    /// <summary>
    /// DayLightSaving is a single byte here, unlike the four-byte field in the alarm and audit
    /// records. Padding at 479 puts Event at 480.
    /// </summary>
    public const int DayLightSaving = 478 ;
    public const int Padding = 479 ;
    public const int Event = 480 ;
    public const int UcSpare = 492 ;
    public const int CheckSum = 508 ;
  }
}
