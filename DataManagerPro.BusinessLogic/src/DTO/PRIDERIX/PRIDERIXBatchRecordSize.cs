/*
 * Byte widths of the batch record fields, named as in PRIDERIXBatchRecordOffset.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  /// <summary>
  /// The sizes total 512. Changing one size shifts every later offset in PRIDERIXBatchRecordOffset.
  /// </summary>
  public class PRIDERIXBatchRecordSize
  {
    public const int EventTime = 8 ;
    public const int EventTimeUnicode = 20 ;
    public const int EventDateUnicode = 20 ;
    public const int LocalTime = 8 ;    
    public const int LocalTimeUnicode = 20 ;
    public const int LocalDateUnicode = 20 ;
    public const int Group = 2 ;
    /// <summary>
    /// GroupTag through OperatorName are nine 42-byte fields, 378 bytes running from 98 to 476.
    /// </summary>
    public const int GroupTag = 42 ;
    public const int Field1Title = 42 ;
    public const int Field1 = 42 ;
    public const int Field2Title = 42 ;
    public const int Field2 = 42 ;
    public const int Field3Title = 42 ;
    public const int Field3 = 42 ;
    public const int BatchNumber = 42 ;
    public const int OperatorName = 42 ;
    public const int ScreenInterval = 2 ;
    /// <summary>
    /// The one-byte daylight-saving flag and one byte of padding together keep Event at 480;
    /// UcSpare then fills 492 to 508.
    /// </summary>
    public const int DayLightSaving = 1 ;
    public const int Padding = 1 ;
    public const int Event = 12 ;
    public const int UcSpare = 16 ;
    public const int CheckSum = 4 ;
  }
}
