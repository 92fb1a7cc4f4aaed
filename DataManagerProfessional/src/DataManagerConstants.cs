/*
 * Holds fixed string values for the application: two internal names, "SQLServer" and "Access", and
 * a run of public error codes of the form "ERR-1nn". Each error code is paired with the component
 * named in the comment above it, and the codes are grouped into a business-logic region and a
 * user-interface region. Within the list, each code value appears once, so a code read from a log
 * or message points back to a single component. The class has no methods or state; callers simply
 * read the constants by name.
 */
namespace DataManagerProfessional
{
    /// <summary>
    /// Every member is a const, so the class carries no instance data and creating an instance
    /// gives nothing. C# embeds a const's value into each assembly that uses it when that assembly
    /// is compiled. Changing one of the public codes therefore only reaches other assemblies once
    /// they are rebuilt. Adding a new component code should pick a value not already used here, to
    /// keep each code pointing to one component.
    /// </summary>
    public class DataManagerConstants
    {
        #region Common

        /// <summary>
        /// These two are internal, so only code in this assembly can use them, unlike the public
        /// error codes below. Consts are compared by value, so callers that match against
        /// "SQLServer" or "Access" depend on the exact spelling and case kept here.
        /// </summary>
        internal const string Sqlserver = "SQLServer";
        internal const string Access = "Access";
       
        #endregion
        #region BusinessLogic

        //ApplicationConfigHandler
        public const string AppConfigHandlerError = "ERR-100";
        
        //ArchivedFileParser 
        public const string ArchivedFileParserError = "ERR-101";
        
        //BinaryAlarmLogParser
        public const string BinaryAlarmLogParserError = "ERR-102";
        
        //BinaryAnalogFileParser
        public const string BinaryAnalogFileParserError = "ERR-103";
        
        //BinaryAuditLogParser
        public const string BinaryAuditLogParserError = "ERR-104";
        
        //BinaryBatchLogParser
        public const string BinaryBatchLogParserError = "ERR-105";
        
        //BinaryDigitalFileParser
        public const string BinaryDigitalFileParserError = "ERR-106";
        
        //ChartAnnotations
        public const string ChartAnnotationsError = "ERR-107";
        
        //ChartCursors
        public const string ChartCursorsError = "ERR-108";
        
        //ChartMarkers
        public const string ChartMarkersError = "ERR-109";
        
        //ChartSettings
        public const string ChartSettingsError = "ERR-110";
        
        //CsvAlarmLogParser
        public const string CsvAlarmLogParserError = "ERR-111";

        //CsvAnalogFileParser
        public const string CsvAnalogFileParserError = "ERR-112";

        //CsvAuditLogParser
        public const string CsvAuditLogParserError = "ERR-113";

        //CsvDigitalFileParser
        public const string CsvDigitalFileParserError = "ERR-114";

        //DatabaseMaintenance
        public const string DatabaseMaintenanceError = "ERR-115";

        //DatabaseManager
        public const string DatabaseManagerError = "ERR-116";

        //DataExport
        public const string DataExportError = "ERR-117";

        //DataManager
        public const string DataManagerError = "ERR-118";

        //DataVerification
        public const string DataVerificationError = "ERR-119";

        //ExcelArrayImporter
        public const string ExcelArrayImporterError = "ERR-120";

        //ExcelExportHandler
        public const string ExcelExportHandlerError = "ERR-121";

        //ExcelHandling
        public const string ExcelHandlingError = "ERR-122";

        //FileHeader
        public const string FileHeaderError = "ERR-123";

        //FileHeaderDetails
        public const string FileHeaderDetailsError = "ERR-124";

        //FileImport
        public const string FileImportError = "ERR-125";

        //FileTransferScheduler
        public const string FileTransferSchedulerError = "ERR-126";

        //FileTypeChecker
        public const string FileTypeCheckerError = "ERR-127";

        //FtpConnectionManager
        public const string FtpConnectionManagerError = "ERR-128";

        //GlobalDeclarations
        public const string GlobalDeclarationsError = "ERR-129";

        //HiDataChartHelper
        public const string HiDataChartHelperError = "ERR-130";

        //InstrumentObjectsGenerator
        public const string InstrumentObjectsGeneratorError = "ERR-131";

        //PrintManager
        public const string PrintManagerError = "ERR-132";

        //Program
        public const string ProgramError = "ERR-133";

        //ResourceManagerBroker
        public const string ResourceManagerBrokerError = "ERR-134";

        //SecurityManager
        public const string SecurityManagerError = "ERR-135";

        //SerializableObjects
        public const string SerializableObjectsError = "ERR-136";

        //State
        public const string StateError = "ERR-137";

        //Taskbar
        public const string TaskbarError = "ERR-138";

        //UserManager
        public const string UserManagerError = "ERR-139";

        //Utility
        public const string UtilityError = "ERR-140";

        //UtilityEx
        public const string UtilityExError = "ERR-141";
        
        #endregion        
        
        #region UserInterface

        //AboutBox
        public const string AboutBoxError = "ERR-142";

        //AddInstrumentDialog
        public const string AddInstrumentDialogError = "ERR-143";

        //AddSchedule
        public const string AddScheduleError = "ERR-144";

        //AddUser
        public const string AddUserError = "ERR-145";

        //ApplicationSettings
        public const string ApplicationSettingsError = "ERR-146";

        //AuditLogData
        public const string AuditLogDataError = "ERR-147";

        //BatchData
        public const string BatchDataError = "ERR-148";

        //ChartSettingsUI
        public const string ChartSettingsUIError = "ERR-149";

        //ChartTitleInput
        public const string ChartTitleInputError = "ERR-150";

        //ConnectingTo
        public const string ConnectingToError = "ERR-151";

        //CreateChart
        public const string CreateChartError = "ERR-152";

        //DatabaseBackup
        public const string DatabaseBackupError = "ERR-153";

        //DataExportUI
        public const string DataExportUIError = "ERR-154";

        //DataMangerApplication
        public const string DataMangerApplicationError = "ERR-155";

        //DataRemoval
        public const string DataRemovalError = "ERR-156";

        //DeviceFileSelect
        public const string DeviceFileSelectError = "ERR-157";
        //DeviceList
        public const string DeviceListError = "ERR-158";

        //DualCursorStatisticsDisplay
        public const string DualCursorStatisticsDisplayError = "ERR-159";

        //EditTrace
        public const string EditTraceError = "ERR-160";

        //FileImportUI
        public const string FileImportUIError = "ERR-161";

        //FileImportExUI
        public const string FileImportExError = "ERR-162";

        //HConnectionDetails
        public const string ConnectionDetailsError = "ERR-163";

        //HiDataChart
        public const string HiDataChartError = "ERR-164";

        //HImportFileList
        public const string ImportFileListError = "ERR-165";

        //Options
        public const string OptionsError = "ERR-167";
        
        //PasswordChange
        public const string PasswordChangeError = "ERR-168";

        //RangeSelect
        public const string RangeSelectError = "ERR-169";

        //RemoteFileDisplay
        public const string RemoteFileDisplayError = "ERR-170";

        //ReplaceFileDialog
        public const string ReplaceFileDialogError = "ERR-171";

        //ShowAllSchedules
        public const string ShowAllSchedulesError = "ERR-172";

        //SourceData
        public const string SourceDataError = "ERR-173";

        //TimeSync
        public const string TimeSynchronizationError = "ERR-174";

        //UserDelete
        public const string UserDeleteError = "ERR-175";
        #endregion
    }
}
