/*
 * Byte widths of the log-file header fields, named as in PRIDERIXLogFileOffsets.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  /// <summary>
  /// The sizes total 512, which is PRIDERIXFileInfo.LogFileHeaderSize. The checksum is the last four
  /// bytes, from 508.
  /// </summary>
  public class PRIDERIXLogFileOffsetSize
  {
    /// <summary>
    /// The four one-byte fields fill bytes 0 to 3, so ConfigurationName starts at 4.
    /// </summary>
    public const int LogFileType 		= 1 ;
    public const int VersionId 			= 1 ;
    public const int Spare1 			= 1 ;
    public const int Spare2 			= 1 ;
    public const int ConfigurationName 		= 126 ;
    /// <summary>
    /// InstrumentTag and the six process group tags are seven 42-byte fields, 294 bytes running
    /// from 130 to 424.
    /// </summary>
    public const int InstrumentTag 		= 42 ;
    public const int ProcessGroup1Tag 		= 42 ;
    public const int ProcessGroup2Tag 		= 42 ;
    public const int ProcessGroup3Tag 		= 42 ;
    public const int ProcessGroup4Tag 		= 42 ;
    public const int ProcessGroup5Tag 		= 42 ;
    public const int ProcessGroup6Tag 		= 42 ;
    public const int InstrumentSerialNumber 	= 32 ;
    public const int DateFormat 		= 4 ;
    public const int TimeFormat 		= 4 ;
    public const int Language 			= 4 ;
    public const int FileEndTime 		= 8 ;
    public const int FileStartTime 		= 8 ;
    public const int FileStartPointer 		= 4 ;
    public const int FileEndPointer 		= 4 ;
    public const int CurrentRecordNumber 	= 4 ;
    public const int MaxRecordNumber 		= 4 ;
    /// <summary>
    /// Spare3's 8 bytes run from 500 to 508, so a new field has to take its bytes from here to keep
    /// the header at 512.
    /// </summary>
    public const int Spare3 			= 8 ;
    public const int CheckSum 			= 4 ;
  }
}
