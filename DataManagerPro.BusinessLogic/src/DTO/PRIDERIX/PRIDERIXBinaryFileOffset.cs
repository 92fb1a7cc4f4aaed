/*
 * Two constant tables for the binary data file: the byte positions of header fields, and the sizes
 * of fields and blocks. OffsetFirstSampleStart and DayLightSaving share offset 512, which equals
 * DataBlockSize.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIX200BinaryFileOffsetValue
  {
    public const int InstrumentTag               = 158;
    public const int ScaleTypeOff                = 408;
    public const int ProcessGroupNumber          = 410;
    public const int TraceColor                  = 464;
    public const int TraceColorArraySize         = 470;
    public const int DayLightSaving              = 512;
    /// <summary>
    /// ProcessGroupNumber at 410 and ChannelNumber at 411 leave one byte each before
    /// MaxRecordNumber's four bytes, which run from 412 to 416.
    /// </summary>
    public const int ChannelNumber               = 411 ;
    public const int MaxRecordNumber             = 412 ;
    public const int SampleRate                  = 532 ;
    public const int OffsetFirstSampleStart      = 512 ;
    public const int Samplesperblock             = 518 ;
  }

  public class PRIDERIX200BinaryFileOffsetSize
  {
    public const int InstrumentTagSize              = 42;
    public const int DataBlockSize                  = 512;
    public const int DayLightSaving                 = 4;
    public const int PriderixBlockStartRecordInfoSize    = 16;
    public const int PriderixRecordSampleSize            = 12 ; 
    /// <summary>
    /// 516 is the DayLightSaving offset of 512 plus its 4-byte size, the number of bytes needed to
    /// reach the end of that field.
    /// </summary>
    public const int ByteArryaSizeDayLightSaving    = 516 ;
    public const int MaxRecordNumberSize            = 4  ;
    public const int SampleRateSize                 = 4 ;
  }
}
