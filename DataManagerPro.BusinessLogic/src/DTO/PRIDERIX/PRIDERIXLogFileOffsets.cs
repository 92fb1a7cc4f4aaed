/*
 * Start offsets of the log-file header fields. Each is the previous offset plus its width in
 * PRIDERIXLogFileOffsetSize, for example ConfigurationName 4 + 126 = InstrumentTag 130.
 */
namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
  public class PRIDERIXLogFileOffsets
  {
    public const int LogFileType 		= 0	;
    public const int VersionId 			= 1	;
    public const int Spare1 			= 2	;
    public const int Spare2 			= 3	;
    public const int ConfigurationName 		= 4	;
    public const int InstrumentTag 		= 130	;
    public const int ProcessGroup1Tag 		= 172	;
    public const int ProcessGroup2Tag 		= 214	;
    public const int ProcessGroup3Tag 		= 256	;
    public const int ProcessGroup4Tag 		= 298	;
    public const int ProcessGroup5Tag 		= 340	;
    public const int ProcessGroup6Tag 		= 382	;
    public const int InstrumentSerialNumber	= 424	;
    public const int DateFormat 		= 456	;
    public const int TimeFormat 		= 460	;
    public const int Language 			= 464	;
    /// <summary>
    /// FileEndTime comes before FileStartTime in the layout, at 468 and 476, and each takes 8
    /// bytes.
    /// </summary>
    public const int FileEndTime 		= 468	;
    public const int FileStartTime 		= 476	;
    public const int FileStartPointer 		= 484	;
    public const int FileEndPointer 		= 488	;
    public const int CurrentRecordNumber 	= 492	;
    public const int MaxRecordNumber 		= 496	;
    public const int Spare3 			= 500	;
    /// <summary>
    /// CheckSum at 508 plus its 4 bytes ends at 512, which is PRIDERIXFileInfo.LogFileHeaderSize.
    /// </summary>
    public const int CheckSum 			= 508	;
  }
}
