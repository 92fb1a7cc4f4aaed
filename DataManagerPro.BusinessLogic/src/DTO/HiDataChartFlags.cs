namespace DataManagerPro.BusinessLogic.DTO
{
  /// <summary>
  /// Holds mutable state flags that chart code reads and sets. Every flag starts false except the
  /// two integrity checks, which start true until a check fails.
  /// </summary>
  public class HiDataChartFlags
  {    
    /// <summary>
    /// To check if a chart is being edited.
    /// </summary>
    public bool isEditChart;

    /// <summary>
    /// To check if anything has been changed in the traces list.
    /// </summary>
    public bool isTraceListChanged;

    /// <summary>
    /// Used to indicate whether chart being opened is saved chart.
    /// </summary>
    public bool isShowingSavedChart;

    /// <summary>
    /// So as to indicate whether chart is being opened from a batch chart(s) or not.
    /// </summary>
    public bool isFromBatch;

    /// <summary>
    /// Used to differentiate between opening a chart associated with a package and a .smf file.
    /// </summary>
    public bool isOpenPackage;

    /// <summary>
    /// Make this TRUE when 2 files are open.
    /// </summary>
    public bool isDual;

    /// <summary>
    /// Used to check if the user is saving that particular chart as an index chart with another
    /// log package.
    /// </summary>
    public bool isSaveChartAsPackage;

    /// <summary>
    /// Used to check if scroll event occurred.
    /// </summary>
    public bool isScrollEvent;

    /// <summary>
    /// Used to check if single file PRIDERIX binary file is being open.
    /// </summary>
    public bool isSinglePRIDERIXFile;
  
    /// <summary>
    /// To check if the file integrity is proper i.e. valid file signature and valid file type.
    /// </summary>
    public bool isFileIntegrityOK = true;

    /// <summary>
    /// Used to check if checksum is valid.
    /// </summary>
    public bool isCheckSumValid = true;
  }
}
