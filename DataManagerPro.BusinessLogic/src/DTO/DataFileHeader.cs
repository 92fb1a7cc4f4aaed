/*
 * Value-type header for one data file, with each item behind a get/set property. It holds
 * instrument identity strings, the record start time, daylight-saving and file-kind flags, format
 * and signature info, the channel headers and a list of corrupted blocks. Because it is a struct,
 * assigning or passing it copies the value fields, while the channel array and the corrupted-block
 * ArrayList stay shared between the copies.
 */
using System;
using System.Collections;

namespace DataManagerPro.BusinessLogic.DTO
{
  /// <summary>
  /// A custom data type used here. Contains the information about the logs header in 
  /// properties - mainly instrument tag name, instrument serial number, instrument type 
  /// and record start time.
  /// </summary>
  [Serializable]
	public struct DataFileHeader
	{
    string _instrumentTag;
    string _instrumentSerialNumber;
    string _processGroupName;
    DateTime _recordStartTime;
    bool _isDaylightSavingFile;
    bool _isPRIDERIXFile;
    /// <summary>
    /// The channel array has no initializer, so in a default header it is null and both
    /// ChannelHeaderData and the indexer see null until an array is assigned.
    /// </summary>
    ChannelHeader [] _channelHeaderData;
    ArchivedFileTypes _filetype;
    DateFormatType _dateFormatType;
    FileSignatureInfo _signatureInfo;
    /// <summary>
    /// [Serializable] covers every field, so for the runtime formatters ChannelHeader,
    /// FileSignatureInfo, the enum types and every object stored in the ArrayList must be
    /// serializable too.
    /// </summary>
    ArrayList _corruptedBlocks;

    string _instrumentType;
    int _processGroupNumber;
    int _channelNumber;

    /// <summary>
    /// The start-block and end-block flags are independent of IsDaylightSavingFile; nothing here
    /// derives any one of them from the others.
    /// </summary>
    bool _isDayLightSavingStartBlock;
    bool _isDayLightSavingEndBlock;
    
    public int ChannelNumber
    {
      get { return(_channelNumber); }
      set{ _channelNumber = value; } 
    }

    public ArrayList CorruptedBlocks
    {
      get { return(_corruptedBlocks); }
      set{ _corruptedBlocks = value; } 
    }

    public FileSignatureInfo SignatureInfo
    {
      get { return(_signatureInfo); }
      set{ _signatureInfo = value; } 
    }

    //Define DateFormatType : - MM/dd/yyyy,dd/MM/yyyy
    public DateFormatType DateFormatType
    {
      get { return(_dateFormatType); }
      set{ _dateFormatType = value; } 
    }
    
    public bool IsDayLightSavingStartBlock
    {
      get { return(_isDayLightSavingStartBlock); }
      set{ _isDayLightSavingStartBlock = value; } 
    }
    
    public bool IsDayLightSavingEndBlock
    {
      get { return(_isDayLightSavingEndBlock); }
      set{ _isDayLightSavingEndBlock = value; } 
    }

    public ArchivedFileTypes FileType
    {
      get { return(_filetype); }
      set{ _filetype = value; } 
    }

    public string InstrumentTag
    {
      get { return(_instrumentTag); }
      set{ _instrumentTag = value; } 
    }

    public string InstrumentSerialNumber
    {
      get { return(_instrumentSerialNumber); }
      set{ _instrumentSerialNumber = value; } 
    }

    public string ProcessGroupName
    {
      get { return(_processGroupName); }
      set{ _processGroupName = value; } 
    }

    public DateTime RecordStartTime
    {
      get { return(_recordStartTime); }
      set{ _recordStartTime = value; } 
    }

    public bool IsDaylightSavingFile
    {
      get { return(_isDaylightSavingFile); }
      set{ _isDaylightSavingFile = value; } 
    }

    public ChannelHeader [] ChannelHeaderData
    {
      get { return(_channelHeaderData); }
      set{ _channelHeaderData = value; } 
    }

    /// <summary>
    /// The indexer reads and writes the shared array directly. A null array throws
    /// NullReferenceException, and an index outside 0..Length-1 throws IndexOutOfRangeException. A
    /// write through any copy of the struct changes the same array.
    /// </summary>
    public ChannelHeader this[int index]
    {
      get { return _channelHeaderData[index] ; }
      set {  _channelHeaderData[index] = value ; } 
    }

    public string InstrumentType
    {
      get {return (_instrumentType);}
      set {_instrumentType = value;}
    }

    //Determines whether the file is of an PRIDERIX1000 battery powered instrument.
    public bool IsPRIDERIXFile
    {
      get { return (_isPRIDERIXFile); }
      set { _isPRIDERIXFile = value; }
    }

    //Define this property which is read from LMF - Log Media File(PRIDERIX1000).
    public int ProcessGroupNumber
    {
      get { return(_processGroupNumber);}
      set {_processGroupNumber = value;}
    }
	}
}
