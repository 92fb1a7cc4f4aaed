/*
 * Data types that hold a chart session's state: traces, file and channel headers, markers, cursor
 * and grid settings, annotations, and log and display toggles. Every type here is marked
 * Serializable, so binary serialization writes all of their fields, whether public, internal or
 * private. The XmlElement attributes on ChartMarkers and ChartSettings name the XML elements for
 * their public properties. DataFileHeader and ChannelHeader are structs. A DataFileHeader carries
 * its channels in a ChannelHeader array, which its indexer reads and writes.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Xml.Serialization;
using DataManagerPro.BusinessLogic.DTO;

namespace DataManagerProfessional
{
    /// <summary>
    /// Collections and the two settings objects start non-null when an instance is built.
    /// dataTable, fileHeaderCollection, channelHeaderCollection and batchDetail start null until
    /// assigned.
    /// </summary>
    [Serializable]
    public class SerializableObjects
    {
        internal ArrayList chartList = new ArrayList();

        internal DataTable dataTableTraceList = new DataTable();

        internal ChartMarkers chartMarkers = new ChartMarkers();

        /// <summary>
        /// These few members are public while most others are internal; XmlSerializer only sees
        /// public members, so it skips the internal state.
        /// </summary>
        public DataTable dataTable;

        public ArrayList fileHeaderCollection;

        public ArrayList channelHeaderCollection;

        internal ArrayList markerList = new ArrayList();
        internal ArrayList duplicateMarkerList = new ArrayList();
        internal bool isShowSingleCursor;
        internal bool isShowDualCursor;
        internal bool isShowDualCursorStatistic;
        internal bool isShowMarkers;
        internal bool isShowAppSignature;
        internal bool isShowAuditLog;
        internal bool isShowAlarmLog;
        internal bool isShowTotalizerLog;
        internal bool isShowBatchLog;
        internal bool isShowTabularAuditLog;
        internal bool isShowTabularAlarmLog;
        internal bool isShowTabularTotalizerLog;
        internal bool isShowF0TotalizerLog;
        internal bool isShowTabularChannelData;
        internal bool isShowValueIndicator;
        internal bool isShowBatchInfoPanel;
        internal bool isShowYAxisTitles;
        internal ChartSettings chartSettings = new ChartSettings();
        internal ChartAnnotations chartAnnotation = new ChartAnnotations();
        public BatchDetail batchDetail;
        internal ArrayList DLSavingStartTimeArray = new ArrayList();
        internal ArrayList DLSavingEndTimeArray = new ArrayList();
        internal ArrayList selectedYAxes = new ArrayList();
    }

    /// <summary>
    /// Holds six markers, each with an enabled flag, a double value, an ARGB color and a scale
    /// number. Each value is kept in its own field and property, so adding a seventh marker means
    /// adding all four members again.
    /// </summary>
    [Serializable]
    public class ChartMarkers
    {
        private bool isMarker1Enabled;
        private bool isMarker2Enabled;
        private bool isMarker3Enabled;
        private bool isMarker4Enabled;
        private bool isMarker5Enabled;
        private bool isMarker6Enabled;
       
        private double value1;
        private double value2;
        private double value3;
        private double value4;
        private double value5;
        private double value6;

        [XmlElement("IsMarker1Enabled")]
        public bool IsMarker1Enabled
        {
            get { return isMarker1Enabled; }
            set { isMarker1Enabled = value; }
        }

        [XmlElement("IsMarker2Enabled")]
        public bool IsMarker2Enabled
        {
            get { return isMarker2Enabled; }
            set { isMarker2Enabled = value; }
        }

        [XmlElement("IsMarker3Enabled")]
        public bool IsMarker3Enabled
        {
            get { return isMarker3Enabled; }
            set { isMarker3Enabled = value; }
        }

        [XmlElement("IsMarker4Enabled")]
        public bool IsMarker4Enabled
        {
            get { return isMarker4Enabled; }
            set { isMarker4Enabled = value; }
        }

        [XmlElement("IsMarker5Enabled")]
        public bool IsMarker5Enabled
        {
            get { return isMarker5Enabled; }
            set { isMarker5Enabled = value; }
        }

        [XmlElement("IsMarker6Enabled")]
        public bool IsMarker6Enabled
        {
            get { return isMarker6Enabled; }
            set { isMarker6Enabled = value; }
        }

        [XmlElement("Marker1Value")]
        public double Marker1Value
        {
            get { return value1; }
            set { value1 = value; }
        }

        [XmlElement("Marker2Value")]
        public double Marker2Value
        {
            get { return value2; }
            set { value2 = value; }
        }

        [XmlElement("Marker3Value")]
        public double Marker3Value
        {
            get { return value3; }
            set { value3 = value; }
        }

        [XmlElement("Marker4Value")]
        public double Marker4Value
        {
            get { return value4; }
            set { value4 = value; }
        }

        [XmlElement("Marker5Value")]
        public double Marker5Value
        {
            get { return value5; }
            set { value5 = value; }
        }

        [XmlElement("Marker6Value")]
        public double Marker6Value
        {
            get { return value6; }
            set { value6 = value; }
        }

        /// <summary>
        /// Each scale is -1 unless set; this is the value the XML element keeps when no scale is
        /// assigned.
        /// </summary>
        private int scale1 = -1;
        private int scale2 = -1;
        private int scale3 = -1;
        private int scale4 = -1;
        private int scale5 = -1;
        private int scale6 = -1;

        /// <summary>
        /// Colors are stored as ints from Color.ToArgb, packing alpha, red, green and blue, so they
        /// serialize as plain numbers. Black is -16777216 (0xFF000000), and Color.FromArgb turns
        /// the int back into a color.
        /// </summary>
        private int color1 = Color.Black.ToArgb();
        private int color2 = Color.Black.ToArgb();
        private int color3 = Color.Black.ToArgb();
        private int color4 = Color.Black.ToArgb();
        private int color5 = Color.Black.ToArgb();
        private int color6 = Color.Black.ToArgb();

        [XmlElement("Marker1Color")]
        public int Marker1Color
        {
            get { return color1; }
            set { color1 = value; }
        }

        [XmlElement("Marker2Color")]
        public int Marker2Color
        {
            get { return color2; }
            set { color2 = value; }
        }

        [XmlElement("Marker3Color")]
        public int Marker3Color
        {
            get { return color3; }
            set { color3 = value; }
        }

        [XmlElement("Marker4Color")]
        public int Marker4Color
        {
            get { return color4; }
            set { color4 = value; }
        }

        [XmlElement("Marker5Color")]
        public int Marker5Color
        {
            get { return color5; }
            set { color5 = value; }
        }

        [XmlElement("Marker6Color")]
        public int Marker6Color
        {
            get { return color6; }
            set { color6 = value; }
        }

        [XmlElement("Marker1Scale")]
        public int Marker1Scale
        {
            set { scale1 = value; }
            get { return scale1; }
        }

        [XmlElement("Marker2Scale")]
        public int Marker2Scale
        {
            get { return scale2; }
            set { scale2 = value; }
        }

        [XmlElement("Marker3Scale")]
        public int Marker3Scale
        {
            get { return scale3; }
            set { scale3 = value; }
        }

        [XmlElement("Marker4Scale")]
        public int Marker4Scale
        {
            get { return scale4; }
            set { scale4 = value; }
        }

        [XmlElement("Marker5Scale")]
        public int Marker5Scale
        {
            get { return scale5; }
            set { scale5 = value; }
        }

        [XmlElement("Marker6Scale")]
        public int Marker6Scale
        {
            get { return scale6; }
            set { scale6 = value; }
        }
    }

    /// <summary>
    /// Colors here are also ARGB ints, and every field defaults to 0 or false; an int color of 0 is
    /// fully transparent black.
    /// </summary>
    [Serializable]
    public class ChartSettings
    {
        private int intChartID;
        private bool blnCursor1;
        private bool blnCursor2;
        private int clrCursor1Color;
        private int clrCursor2Color;
        private int clrMajorGridColor;
        private int clrMinorGridColor;
        private int clrChartBackColor;
        private int intChartMajorDivision;
        private int intChartMinorDivision;
        private int majorDivisionsYAxis;
        private int minorDivisionsYAxis;
        private int selectedTemplate;

        private TraceColors[] traceColorCollection;

        [XmlElement("ChartID")]
        public int ChartID
        {
            set { intChartID = value; }
            get { return intChartID; }
        }

        [XmlElement("Cursor1Enabled")]
        public bool Cursor1Enabled
        {
            set { blnCursor1 = value; }
            get { return blnCursor1; }
        }

        [XmlElement("Cursor2Enabled")]
        public bool Cursor2Enabled
        {
            set { blnCursor2 = value; }
            get { return blnCursor2; }
        }

        [XmlElement("Cursor1Color")]
        public int Cursor1Color
        {
            set { clrCursor1Color = value; }
            get { return clrCursor1Color; }
        }

        [XmlElement("Cursor2Color")]
        public int Cursor2Color
        {
            set { clrCursor2Color = value; }
            get { return clrCursor2Color; }
        }

        [XmlElement("MajorGridColor")]
        public int MajorGridColor
        {
            set { clrMajorGridColor = value; }
            get { return clrMajorGridColor; }
        }

        [XmlElement("MinorGridColor")]
        public int MinorGridColor
        {
            set { clrMinorGridColor = value; }
            get { return clrMinorGridColor; }
        }

        [XmlElement("ChartBackColor")]
        public int ChartBackColor
        {
            set { clrChartBackColor = value; }
            get { return clrChartBackColor; }
        }

        [XmlElement("MajorDivision")]
        public int MajorDivision
        {
            set { intChartMajorDivision = value; }
            get { return intChartMajorDivision; }
        }

        [XmlElement("MinorDivision")]
        public int MinorDivision
        {
            set { intChartMinorDivision = value; }
            get { return intChartMinorDivision; }
        }

        /// <summary>
        /// The two Y-axis division properties have no XmlElement attribute, so XmlSerializer writes
        /// them under their property names.
        /// </summary>
        public int MajorDivisionsYAxis
        {
            set { majorDivisionsYAxis = value; }
            get { return majorDivisionsYAxis; }
        }

        public int MinorDivisionsYAxis
        {
            set { minorDivisionsYAxis = value; }
            get { return minorDivisionsYAxis; }
        }

        [XmlElement("SelectedTemplate")]
        public int SelectedTemplate
        {
            set { selectedTemplate = value; }
            get { return selectedTemplate; }
        }

        /// <summary>
        /// Each array entry is written as a repeated TraceColorCollection element, and the array
        /// stays null until assigned.
        /// </summary>
        [XmlElement("TraceColorCollection", typeof(TraceColors))]
        public TraceColors[] TraceColorCollection
        {
            set { traceColorCollection = value; }
            get { return traceColorCollection; }
        }
    }

    /// <summary>
    /// Four annotation lists, one per log type, each created empty with the object.
    /// </summary>
    [Serializable]
    public class ChartAnnotations
    {
        internal ArrayList auditLogAnnotationList = new ArrayList();
        internal ArrayList alarmLogAnnotationList = new ArrayList();
        internal ArrayList batchLogAnnotationList = new ArrayList();
        internal ArrayList totalizerLogAnnotationList = new ArrayList();
    }

    /// <summary>
    /// Width and ARGB color for one trace; the fields are internal, so only binary serialization
    /// and code in this assembly reach them.
    /// </summary>
    [Serializable]
    public class TraceColors
    {
        internal int traceColor;

        internal int traceWidth;
    }

    /// <summary>
    /// As a struct, it is copied on assignment and when returned from a property. The
    /// ChannelHeaderData and CorruptedBlocks references are copied with it, so those arrays and
    /// lists stay shared between copies. A default instance has null strings and a null channel
    /// array.
    /// </summary>
    [Serializable]
    public struct DataFileHeader
    {
        private string instrumentTag;
        private string instrumentSerialNumber;
        private string processGroupName;
        private DateTime recordStartTime;
        private bool isDaylightSavingFile;
        private ChannelHeader[] channelHeaderData;

        private ArchivedFileTypes filetype;

        public ArchivedFileTypes FileType
        {
            get { return filetype; }
            set { filetype = value; }
        }

        private DateFormatType dateFormatType;

        public DateFormatType DateFormatType
        {
            get { return dateFormatType; }
            set { dateFormatType = value; }
        }

        private FileSignatureInfo signatureInfo;

        public FileSignatureInfo SignatureInfo
        {
            get { return signatureInfo; }
            set { signatureInfo = value; }
        }

        private ArrayList corruptedBlocks;

        public ArrayList CorruptedBlocks
        {
            get { return corruptedBlocks; }
            set { corruptedBlocks = value; }
        }

        public string InstrumentTag
        {
            get { return instrumentTag; }
            set { instrumentTag = value; }
        }

        public string InstrumentSerialNumber
        {
            get { return instrumentSerialNumber; }
            set { instrumentSerialNumber = value; }
        }

        public string ProcessGroupName
        {
            get { return processGroupName; }
            set { processGroupName = value; }
        }

        public DateTime RecordStartTime
        {
            get { return recordStartTime; }
            set { recordStartTime = value; }
        }

        public bool IsDaylightSavingFile
        {
            get { return isDaylightSavingFile; }
            set { isDaylightSavingFile = value; }
        }

        public ChannelHeader[] ChannelHeaderData
        {
            get { return channelHeaderData; }
            set { channelHeaderData = value; }
        }

        /// <summary>
        /// Reads and writes ChannelHeaderData directly, so the array must be set and the index in
        /// range; setting an element changes the array that all copies share.
        /// </summary>
        public ChannelHeader this[int index]
        {
            get { return channelHeaderData[index]; }
            set { channelHeaderData[index] = value; }
        }

        private string instrumentType;
        public string InstrumentType
        {
            get { return instrumentType; }
            set { instrumentType = value; }
        }
    }

    /// <summary>
    /// Describes one channel: names and tags, unit, engineering range and its decimal places, on
    /// and off tags, type, filter type, log-scale flag and a selection flag. As a struct, changing
    /// a copy taken from an array element does not change the element itself.
    /// </summary>
    [Serializable]
    public struct ChannelHeader
    {
        private string channelName;
        private string tag;
        private string shortTag;
        private string unit;

        private double engRangeLow;

        private double engRangeHigh;

        /// <summary>
        /// The number of decimal places is held as a short, matching the 16-bit field EngRangeDps
        /// exposes.
        /// </summary>
        private short engRangeDps;

        private string offTag;

        private string onTag;

        private ChannelType channelType;

        private FilterType channelFilterType;

        private bool isLogScale;

        public bool IsLogScale
        {
            get { return isLogScale; }
            set { isLogScale = value; }
        }

        public FilterType ChannelFilterType
        {
            get { return channelFilterType; }
            set { channelFilterType = value; }
        }

        private bool blnChannelSelected;
        public bool ChannelSelected
        {
            get { return blnChannelSelected; }
            set { blnChannelSelected = value; }
        }

        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }

        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public string ShortTag
        {
            get { return shortTag; }
            set { shortTag = value; }
        }

        public ChannelType ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }

        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public double EngRangeLow
        {
            get { return engRangeLow; }
            set { engRangeLow = value; }
        }

        public double EngRangeHigh
        {
            get { return engRangeHigh; }
            set { engRangeHigh = value; }
        }

        public short EngRangeDps
        {
            get { return engRangeDps; }
            set { engRangeDps = value; }
        }

        public string OffTag
        {
            get { return offTag; }
            set { offTag = value; }
        }

        public string OnTag
        {
            get { return onTag; }
            set { onTag = value; }
        }
    }
}
