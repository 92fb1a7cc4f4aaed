/*
 * Holds the state and controls of one chart window: chart settings, trace, cursor and
 * daylight-range objects, data sets and tables for the log tabs, scroll and zoom bookkeeping, and
 * many on/off flags. Field initializers create most of the shared objects before the constructor
 * body runs. The constructor then builds the designer controls, creates the serializable object,
 * and hands the same chartSettingsUIInfo (plus hiDataChartFlags for cursors) to a ChartSettingsUI
 * and a ChartCursors, so the form and both helpers start from one set of settings. Only then does
 * it fill graphSettings slot 0 and create the PrintManager. Printing goes through the
 * PrintDocument property, which builds one document on first use and hooks Graph_PrintPage to it.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerProfessional.Classes;
using DataManagerProfessional.UI;
using Ekc;
using LightGraph;
using ZedGraph;
using Telerik.WinControls.UI;
using ValueIndicator;
using Path = System.IO.Path;
using Padding = System.Drawing.Printing.Margins;
using PaperSize = System.Drawing.Printing.PaperSize;
using PrintDocument = System.Drawing.Printing.PrintDocument;
using Timer = System.Windows.Forms.Timer;

#endregion

namespace DataManagerProfessional
{
    public partial class HiDataChart : Form
    {
        /// <summary>
        /// Fixed font size of 12 points; as a const it cannot be changed at run time and is baked
        /// into each place that reads it.
        /// </summary>
        private const float fontSize = 12f;
        /// <summary>
        /// Has no initializer and is created in the constructor only after InitializeComponent
        /// returns, so it is still null while InitializeComponent runs.
        /// </summary>
        public SerializableObjects serializableObject;
        public FullScreenShowUpHiDataChart fullScreenShowUpHiDataChart;
        public FullScreenFlag fullScreenFlag;
        /// <summary>
        /// These settings objects are created by field initializers, which C# runs before the
        /// constructor body, so they are already non-null when the constructor passes
        /// chartSettingsUIInfo and hiDataChartFlags on to the helpers.
        /// </summary>
        public ChartDetailsInfo chartDetailsInfo = new ChartDetailsInfo();
        public ChartDayLightRange chartDayLightRange = new ChartDayLightRange();
        public HiDataChartFlags hiDataChartFlags = new HiDataChartFlags();
        /// <summary>
        /// Starts at 1, while the pane index beside it starts at 0.
        /// </summary>
        public int selectedDataSource = 1;
        public int selectedPaneIndex = 0;
        public ChartSettingsUIInfo chartSettingsUIInfo = new ChartSettingsUIInfo();
        public ChartTraceInfo chartTraceInfo = new ChartTraceInfo();
        /// <summary>
        /// A non-generic Hashtable: keys and values are plain objects that callers must cast, and
        /// reading a missing key returns null rather than throwing.
        /// </summary>
        public Hashtable hashInstrument = new Hashtable();
        /// <summary>
        /// Starts null and nothing here assigns it, so any code that reads it must allow for there
        /// being no image.
        /// </summary>
        public Image HeaderFooterImage = null;
        public string headerData;
        public string footerData;
        /// <summary>
        /// Untyped list, so each color read back out has to be cast to its real type.
        /// </summary>
        public ArrayList traceColor = new ArrayList();
        /// <summary>
        /// These bool and DateTime fields have no initializer, so they start as false and the
        /// default DateTime value until other code sets them.
        /// </summary>
        internal bool isMaxDateFound;
        internal DateTime dayLightSavingStartTime;
        internal DateTime dayLightSavingEndTime;
        internal bool isdayLightSavingBatchStartDate;
        internal bool isdayLightSavingBatchEndDate;
        public int chartID;
        private int actualScrollCount;
        private bool flag24channels;
        /// <summary>
        /// Unlike most flags in this class, this one starts true.
        /// </summary>
        internal bool isFirstTime = true;
        /// <summary>
        /// These selection strings start as empty strings rather than null.
        /// </summary>
        private string strProcessGroup = string.Empty;
        private string strinstrument = string.Empty;
        private string strinstrumentAlarmLog = string.Empty;
        private string strInstrumentTotalizer = string.Empty;
        private string strInstrumentTotalizerProcessGroup = string.Empty;
        private string strF0InstrumentTotalizer = string.Empty;
        private string strF0TotalizerProcessGroup = string.Empty;
        /// <summary>
        /// Each data set and table here is created empty with the form, so these fields are
        /// non-null from the start even before any data is loaded.
        /// </summary>
        private DataSet dsAuditLog = new DataSet();
        private DataSet dsAlarmLog = new DataSet();
        private DataSet dataSetTotalizerLog = new DataSet();
        internal DataSet dataSetF0TotalizerLog = new DataSet();
        private DataTable tabularChannelDataTable = new DataTable();
        private ArrayList channelHeaderCollection = new ArrayList();
        private DataTable tabularChannelDataSelectedRange = new DataTable();
        private DataTable dt_DownSampled = new DataTable();
        private int sampleinterval;
        private int chartCount;
        /// <summary>
        /// Each show flag below is paired with a matching ...Added flag; all of them start false.
        /// </summary>
        private bool isAuditLog;
        private bool isAuditLogAdded;
        private bool IsAlarmLog;
        private bool isAlarmLogAdded;
        private bool IsBatchLog;
        private bool isBatchLogAdded;
        private bool isDualCursor;
        private bool isDualCursorAdded;
        private bool isShowMarker;
        private bool isMarkerAdded;
        private bool isTotalizerLog;
        private bool isTotalizerLogAdded;
        /// <summary>
        /// Legends start shown, the reverse of the other display flags.
        /// </summary>
        private bool isShowLegends = true;
        private int markerStartIndex;
        private int markerEndIndex;
        private bool isOpenChart;
        private bool isQuickView;
        private bool isCreateChart;
        /// <summary>
        /// A ZedGraph TextObj created once with the form and held for reuse.
        /// </summary>
        private TextObj valueIndicatorText = new TextObj();
        private ChartAnnotations chartAnnotation = new ChartAnnotations();
        /// <summary>
        /// Explicitly null until a chart-creation object is assigned elsewhere.
        /// </summary>
        private CreateChart createChart = null;
        private int digitalChannelAdded;
        private int currentCursorsShown;
        /// <summary>
        /// Readonly, so it can only be set in the constructor and the same PrintManager stays with
        /// the form for its lifetime.
        /// </summary>
        private readonly PrintManager printManager;
        /// <summary>
        /// These log tables have no initializer and stay null until assigned, unlike the DataSet
        /// fields above which start empty.
        /// </summary>
        private DataTable dtAlrmLogData;
        private DataTable dtTotalizerLogData;
        private DataTable dtF0TotalizerLogData;
        private PrintSource printSource;
        public SampleRateType sampleRateType;
        private int nextButtonCount;
        private bool isGoToFunction;
        /// <summary>
        /// Scroll bar maximum starts at 100.
        /// </summary>
        private int scrollBarMax = 100;
        private int actualBlocksRead = 0;
        /// <summary>
        /// Starts true, unlike the other cursor-related flags.
        /// </summary>
        private bool moveCursor = true;
        /// <summary>
        /// Starts as Point.Empty, the point (0, 0).
        /// </summary>
        private Point mousePoint = Point.Empty;
        /// <summary>
        /// Declared null here and replaced in the constructor, which passes the form's settings and
        /// flags to each.
        /// </summary>
        private ChartSettingsUI chartSettingsUI = null;
        private ChartCursors chartCursors = null;
        private ArrayList missingPointArray = new ArrayList();
        /// <summary>
        /// Starts at 1, not 0.
        /// </summary>
        private int firstValueIndicator = 1;
        /// <summary>
        /// Both direction flags start true.
        /// </summary>
        internal bool timerForFiveSecForwardFlag = true;
        internal bool timerForFiveSecReverseFlag = true;
        /// <summary>
        /// Fully qualified because the file's Timer alias names the Windows Forms timer; these are
        /// System.Timers timers, created stopped with the library default interval of 100 ms. Their
        /// Elapsed event fires on a thread-pool thread unless a SynchronizingObject is set, so
        /// handlers that touch controls have to marshal back to the UI thread.
        /// </summary>
        private System.Timers.Timer tTickForward = new System.Timers.Timer();
        private System.Timers.Timer tTickReverse = new System.Timers.Timer();

        private CsvAnalogFileParser csvAnlgParser;
        private bool isShowPointValues;
        private bool isShowCursorValues;
        private bool isLogScale;
        /// <summary>
        /// Holds a worker thread reference; null until one is assigned.
        /// </summary>
        private Thread thread;
        int dps;
        private int scrollPosition;
        /// <summary>
        /// Created empty; the list and dictionary below hold DateTime values for scrolling.
        /// </summary>
        List<DateTime> scrollInfo = new List<DateTime>();
        /// <summary>
        /// Scroll step starts at 1.
        /// </summary>
        int scrollSteps = 1;
        /// <summary>
        /// A generic Dictionary: unlike the Hashtable above, reading a missing key through the
        /// indexer throws KeyNotFoundException, so callers need ContainsKey or TryGetValue.
        /// </summary>
        internal Dictionary<int, List<DateTime>> scrollDictionary = new Dictionary<int, List<DateTime>>();
        /// <summary>
        /// Backing field for the PrintDocument property; the file's alias makes this
        /// System.Drawing.Printing.PrintDocument. It stays null until the property getter first
        /// runs or a caller assigns one.
        /// </summary>
        private PrintDocument _pdSave = null;

        private bool isValueIndicatorAdded;
        /// <summary>
        /// Explicitly null, and separate from auditLogTable declared below.
        /// </summary>
        DataTable dataTableAuditLog = null;
        private string chartFileName;

        private DataTable auditLogTable;
        private DataTable alarmLogTable;
        private DataTable totalizerLogTable;
        private XZoomDetails objXZoomDetails;
        private int xZoomLevel;
        public BatchDetail batchDetail;
        private int radUnit;
        private int scrollInfoStartIndex;
        private int scrollInfoEndIndex;
        internal DataTable chartSignatures;
        private int currentDataPointer;
        private int chartPackageStart;
        private int chartPackageEnd;
        private int chartPackageStartGoToRange;
        private int chartPackageEndGoToRange;
        internal bool isClosing;
        private bool isCreateChartOK;
        internal InstantKeyCheck Kc;
        internal bool loadingDataPoints;
        private bool isZoomEvent;
        private bool isMovingCursor;
        private int selectedCursor;
        private double XAxisMin;
        public bool isCursor1Visible;
        public bool isCursor2Visible;
        private bool isNeedZoomOut;
        private bool isGotoRange;
        private bool MaximumPointsCross;
        private bool isCancelLoading;
        private bool isThreadFinished;
        internal int firstAlgorithmBlockCount;
        private bool isThreadFinishedReverse;
        private bool isThreadFinishedForward;
        private bool isEndDateNeededtoAdd;
        private bool isStartDateNeededtoAdd;
        internal DateTime dateTimeForZoomIn;
        public ArrayList nearestPointArray = new ArrayList();
        /// <summary>
        /// Readonly helper created once with the form and never replaced.
        /// </summary>
        private readonly HiDataChartHelper hiDataChartHelper = new HiDataChartHelper();

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, so code outside the form can reach the graph control directly.
        /// </summary>
        public LightGraph.LightGraphControl lightGraph1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbAuditLog;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddTrace;
        private System.Windows.Forms.ToolStripButton toolStripButtonChartSettings;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowAlarmLog;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowCursor;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowDualCursorStatistics;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowMarkers;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomX;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomY;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomXY;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOutAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveChartAsImage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.GroupBox groupBoxTraceValueIndicator;
        private System.Windows.Forms.ToolStripTextBox toolStripCursorIndicator;
        private System.Windows.Forms.ToolStripButton toolStripButtonValueIndicator;
        private System.Windows.Forms.ToolStripButton toolStripButtonChannelData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButtonAuditLog;
        private System.Windows.Forms.ToolStripButton toolStripButtonAlarmLog;
        private System.Windows.Forms.ToolStripButton toolStripButtonTotalizerLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowTotalizerLog;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowBatchLog;
        private System.Windows.Forms.Label labelChannelData;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopyChart;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageValueIndicators;
        private System.Windows.Forms.TabPage tabPageAuditLog;
        private System.Windows.Forms.TabPage tabPageAlarmLog;
        private System.Windows.Forms.TabPage tabPageTotalizerLog;
        private System.Windows.Forms.TabPage tabPageChannelData;
        private System.Windows.Forms.ToolStripButton toolStripButtonBatchInfo;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolbarsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartToolbarToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonExport;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOutInStages;
        private System.Windows.Forms.TabPage tabDualCursorStatistics;
        internal System.Windows.Forms.DataGridView dataGridViewDualCursorStatistics;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showCursorValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonArrow;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelStatusMessage;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar;
        private System.Windows.Forms.ToolStripPanel BottomToolStripPanel;
        private System.Windows.Forms.ToolStripPanel TopToolStripPanel;
        private System.Windows.Forms.ToolStripPanel RightToolStripPanel;
        private System.Windows.Forms.ToolStripPanel LeftToolStripPanel;
        private System.Windows.Forms.ToolStripContentPanel ContentPanel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem saveChartToolStripMenuItem;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveChartAsImage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBoxBatchInformation;
        private System.Windows.Forms.TextBox textBoxBatchID3;
        private System.Windows.Forms.TextBox textBoxBatchID2;
        private System.Windows.Forms.TextBox textBoxBatchID1;
        private System.Windows.Forms.TextBox textBoxOperator;
        private System.Windows.Forms.TextBox textBoxStop;
        private System.Windows.Forms.TextBox textBoxStart;
        private System.Windows.Forms.TextBox textBoxBatchNo;
        private System.Windows.Forms.Label labelBatchId3;
        private System.Windows.Forms.Label labelBatchId2;
        private System.Windows.Forms.Label labelBatchId1;
        private System.Windows.Forms.Label labelStop;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.Label labelOperator;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveChartAsDataFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveChartAsImageFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem editChartToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem showPointValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator singleCursorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem singleCursorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dualCursorToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem undoAllZoomPanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chartSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonScaleSelect;
        private System.Windows.Forms.ToolStripMenuItem scaleSelectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.ComboBox cmbInstrument;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPrintChart;
        private System.Windows.Forms.ToolStripMenuItem chartToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem channelDataToolStripMenuItem1;
        private System.Windows.Forms.ComboBox cmbInstrumentAlarmLog;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbProcessGroup;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemChartAnnotations;
        private System.Windows.Forms.ToolStripMenuItem auditLogDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alarmEventDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem totalizerLogDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem batchLogDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem chartSettingsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tabularDataPaneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tabularDataPaneToolStripMenuItem1;
        private System.Windows.Forms.Button btnAuditLogExport;
        private System.Windows.Forms.Button btnAlarmLogExport;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonPan;
        private System.Windows.Forms.ToolStripMenuItem horizontalPanToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem verticalPanToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonShowDualCursor;
        private System.Windows.Forms.ToolStripMenuItem showLegendsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem applicationChartSignatureToolStripMenuItem;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.ToolStripSplitButton toolStripButtonChartSignature;
        private System.Windows.Forms.ToolStripMenuItem signTheChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showSignaturesToolStripMenuItem;
        private System.Windows.Forms.Button buttonTotalizerLogExport;
        private System.Windows.Forms.ComboBox comboBoxInstrumentTotalizer;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// A Windows Forms timer: its Tick runs on the UI thread, unlike the System.Timers timers
        /// declared above.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button firstPageButton;
        private System.Windows.Forms.Button previousPageButton;
        private System.Windows.Forms.Button lastPageButton;
        private System.Windows.Forms.Button nextPageButton;
        private System.Windows.Forms.TextBox pageNumberTextBox;
        private System.Windows.Forms.Label labelLoadingChannelTabularData;
        private System.Windows.Forms.ProgressBar progressBarTabularChannelData;
        private System.Windows.Forms.ToolStripMenuItem exportToExcelToolStripMenuItem;
        private System.Windows.Forms.Button btnPrintAlarmLogData;
        private System.Windows.Forms.Button buttonPrintAuditLog;
        private System.Windows.Forms.Button buttonTotalizerLogPrint;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem fullScreenToolStripMenuItem;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.DataGridView totalizerLogGridView;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.DataGridView dataGridAuditLogView;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.DataGridView dataGridAlarmLogView;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// Twenty-four value indicator controls, numbered 1 to 24, though declared out of numeric
        /// order.
        /// </summary>
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl1;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl2;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl6;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl5;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl4;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl3;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl7;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl8;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl12;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl11;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl10;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl9;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl24;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl23;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl22;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl21;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl20;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl19;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl18;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl17;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl16;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl15;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl14;
        private ValueIndicator.ValueIndicatorControl valueIndicatorControl13;
        private System.Windows.Forms.ToolStripMenuItem goToToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem goToToolStripMenuItem1;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxCursor2Position;
        private System.Windows.Forms.TextBox textBoxCursor1Position;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ToolStripMenuItem channelDataToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem auditLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alarmLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem totalizerLogToolStripMenuItem;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Panel panel17;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelBatchInfoClose;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Label labelTimeDifference;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ToolStripMenuItem showYAxisTitleToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveChart;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbTotalizerProcessGroup;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrintPreview;
        internal System.Windows.Forms.ToolStripMenuItem scaleSelectOffToolStripMenuItem;
        /// <summary>
        /// Horizontal scroll bar from the Telerik control library rather than a standard WinForms
        /// scroll bar.
        /// </summary>
        private Telerik.WinControls.UI.RadHScrollBar radHorizScrollBar;
        private System.Windows.Forms.ToolStripButton toolStripButtonBackToChart;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemGoToRange;
        private System.Windows.Forms.ToolStripMenuItem goToRangeToolStripMenuItem;
        private System.Windows.Forms.Button buttonCursor2Goto;
        private System.Windows.Forms.Button buttonCursor1Goto;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSaveChartAsPackage;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonCancelLoading;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveChartAsPackage;
        /// <summary>
        /// BackgroundWorker runs DoWork on a thread-pool thread, while ProgressChanged and
        /// RunWorkerCompleted are raised back on the UI thread when RunWorkerAsync is called from
        /// it.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripMenuItem backToOriginalChartToolStripMenuItem;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButtonBacktoChart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.Windows.Forms.ToolStripButton toolStripButtonF0TotalizerLog;
        private System.Windows.Forms.ToolStripMenuItem f0TotalizerLogToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPageF0TotalizerLog;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Label lblPgF0Totalizer;
        private System.Windows.Forms.ComboBox cmbF0TotalizerProcessGroup;
        private System.Windows.Forms.ComboBox comboBoxF0InstrumentTotalizer;
        private System.Windows.Forms.Label lblInstrumentF0Totalizer;
        private System.Windows.Forms.DataGridView f0TotalizerdataGridView;
        private System.Windows.Forms.Panel panel18;
        private System.Windows.Forms.Button btnF0TotalizerPrint;
        private System.Windows.Forms.Label lblf0statusmessage;
        private System.Windows.Forms.ProgressBar f0progressBar;
        private System.Windows.Forms.Label lblDownSamplingRange;
        private System.Windows.Forms.Panel panel19;
        private System.Windows.Forms.Button btnTabularDataPrint;
        private System.Windows.Forms.Button btnTabularDataExport;
        private System.Windows.Forms.DataGridView dataGridViewChannelData;
        private System.Windows.Forms.NumericUpDown numericUpDownSampleInterval;
        private System.Windows.Forms.Button btnSampleInterval;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Plain wrapper with no checks, so any value including null is stored as given.
        /// </summary>
        public string ChartFileName
        {
            get { return chartFileName; }
            set { chartFileName = value; }
        }

        /// <summary>
        /// Builds the print document lazily so the form only creates one when printing is first
        /// needed.
        /// </summary>
        public PrintDocument PrintDocument
        {
            get
            {
                try
                {
                    // A document is created and Graph_PrintPage hooked only when none exists yet,
                    // so repeated reads do not add the handler again; adding it twice would print
                    // each page twice.
                    if (_pdSave == null)
                    {
                        _pdSave = new PrintDocument();
                        _pdSave.PrintPage += new PrintPageEventHandler(this.Graph_PrintPage);
                    }
                }
                catch (Exception ex)
                {
                    Utility.ErrorMessageBox(ex.Message);
                }
                return _pdSave;
            }
            // The assigned document is stored as is; the getter hooks Graph_PrintPage only on
            // documents it creates, so one set here prints through whatever handlers it already
            // has. Setting null makes the next read create a fresh document.
            set { _pdSave = value; }
        }

        /// <summary>
        /// Plain flag wrappers over the matching private fields, with no side effects.
        /// </summary>
        public bool IsOpenChart
        {
            get { return isOpenChart; }
            set { isOpenChart = value; }
        }

        public bool IsQuickView
        {
            get { return isQuickView; }
            set { isQuickView = value; }
        }

        public bool IsCreateChart
        {
            get { return isCreateChart; }
            set { isCreateChart = value; }
        }

        /// <summary>
        /// Field initializers have already run, so the settings and flag objects exist before this
        /// body starts.
        /// </summary>
        public HiDataChart()
        {
            // Called first so the designer controls are built before the rest of the setup.
            InitializeComponent();
            serializableObject = new SerializableObjects();
            // The field is passed by ref, so if the ChartSettingsUI constructor assigns to that
            // parameter the form's own field changes as well.
            chartSettingsUI = new ChartSettingsUI(ref chartSettingsUIInfo);
            // ChartCursors receives the same settings field as ChartSettingsUI and also the flags
            // field, both by ref.
            chartCursors = new ChartCursors(ref chartSettingsUIInfo, ref hiDataChartFlags);
            // Slot 0 is filled only after both helpers are constructed, so their constructors see
            // whatever slot 0 held before this line.
            chartSettingsUIInfo.graphSettings[0] = new GraphSettings();
            // The readonly field must be assigned here, as it cannot be set anywhere outside a
            // constructor.
            printManager = new PrintManager();
        }

        /// <summary>
        /// These fields start false, and the scroll count is explicitly 0.
        /// </summary>
        bool isMin = false;
        bool tabularChannelDataVisible = false;

        private bool threadExResult = false;

        int scrollCount = 0;

        /// <summary>
        /// Refresh invalidates the channel data grid and redraws it at once; it only repaints and
        /// does not reload or rebind the grid's data. Like other control calls it belongs on the UI
        /// thread.
        /// </summary>
        public void UpdateGridView()
        {
            dataGridViewChannelData.Refresh();
        }

    }
}
