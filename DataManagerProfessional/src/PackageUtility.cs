/*
 * Converts a chart package from the DataManagerProfessional model into the BusinessLogic DTO
 * model, one field at a time. One static method writes into the target package the caller
 * supplies. Plain values and lists are assigned directly. Enum fields are translated case by case
 * in switch statements. Nested objects (channel headers, file headers, markers, settings,
 * annotations, batch detail) are rebuilt as new DTO instances. The source's nested groups are
 * null-checked, but the target's are always created, so the target ends with non-null collections
 * and settings objects even when the source lacks them.
 */
using DataManagerPro.BusinessLogic.DTO;
using System.Linq;
using DataManagerProfessional;
using System.Collections;

namespace DataManagerProfessional
{
    /// <summary>
    /// Has no fields and only a static method, so there is no state to share between calls and no
    /// instance is needed.
    /// </summary>
    public class PackageUtility
    {

        /// <summary>
        /// Method to make old package compatible to new.
        /// </summary>
        /// <param name="oldchartPackage">chartPackage byte from parsing</param>
        /// <param name="chartPackage">compatible chartPackage byte to be passed out</param>
        public static void PackageCompatible(ref ChartPackage oldchartPackage, ref DataManagerPro.BusinessLogic.DTO.ChartPackage chartPackage)
        {

            #region basic property

            // These top-level members are assigned directly, with no translation. The assignments
            // compile, so the old and new members must have assignable types. No new objects are
            // built for them here.
            chartPackage.alarmLogData = oldchartPackage.alarmLogData;
            chartPackage.auditLogData = oldchartPackage.auditLogData;
            // Signatures are carried over as they are. Nothing in this method checks them again
            // against the converted data.
            chartPackage.chartSignatures = oldchartPackage.chartSignatures;
            chartPackage.csvLines = oldchartPackage.csvLines;
            chartPackage.slowestSampleRate = oldchartPackage.slowestSampleRate;
            chartPackage.totalizerLogData = oldchartPackage.totalizerLogData;
            // The version is copied unchanged, so the converted package reports the source
            // package's version, not a value chosen for the DTO model.
            chartPackage.version = oldchartPackage.version;
            #region serializableobject
             // The target's serializableObjects is replaced by a fresh DTO object, so whatever the
             // caller's package held there before is discarded. The source's serializableObjects
             // is read here with no null check, so the source must carry one. Only
             // DLSavingStartTimeArray and DLSavingEndTimeArray are set in this initializer; every
             // other member is filled in below.
             chartPackage.serializableObjects = new DataManagerPro.BusinessLogic.DTO.SerializableObjects
             
            {
                DLSavingEndTimeArray = oldchartPackage.serializableObjects.DLSavingEndTimeArray,
                DLSavingStartTimeArray = oldchartPackage.serializableObjects.DLSavingStartTimeArray
            };

            // The list is created before the null check. When the source has no channel header
            // collection, the target gets an empty list instead of null.
            chartPackage.serializableObjects.channelHeaderCollection = new ArrayList();
            // A null source collection skips the loop entirely and leaves the new target list
            // empty.
            if (oldchartPackage.serializableObjects.channelHeaderCollection != null)
            {
                    
                // ArrayList is untyped, so foreach casts each element to the source ChannelHeader
                // type. An element of any other type throws InvalidCastException, which stops the
                // conversion with the target only partly filled.
                foreach (ChannelHeader channelHeader in oldchartPackage.serializableObjects.channelHeaderCollection)
                {
                    // Each source element gets its own new DTO header. Entries are appended as the
                    // loop runs, so target order matches source order.
                    DataManagerPro.BusinessLogic.DTO.ChannelHeader dummyChannelHeader = new DataManagerPro.BusinessLogic.DTO.ChannelHeader();
                     
                        // Enum values are matched by member name instead of cast, so the two enums
                        // may assign different integers to the same name. For example, a source
                        // FilterType.MaxMin becomes DTO FilterType.MaxMin whatever number each
                        // enum gives it.
                        switch (channelHeader.ChannelFilterType)
                        {
                            case FilterType.Average:
                                dummyChannelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Average;
                                break;
                            case FilterType.Instant:
                                dummyChannelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Instant;
                                break;
                            case FilterType.MaxMin:
                                dummyChannelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxMin;
                                break;
                            case FilterType.MaxOnly:
                                dummyChannelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxOnly;
                                break;
                            case FilterType.MinOnly:
                                dummyChannelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MinOnly;
                                break;
                            // Unknown has its own case, so an Unknown source filter becomes DTO
                            // Unknown instead of reaching the default branch.
                            case FilterType.Unknown:
                                dummyChannelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Unknown;
                                break;
                            // A source value with no case here leaves the DTO header's
                            // ChannelFilterType at whatever the new object held after
                            // construction.
                            default:
                                break;
                        }

                        // The name and selection flag need no translation and are copied directly.
                        dummyChannelHeader.ChannelName = channelHeader.ChannelName;
                        dummyChannelHeader.ChannelSelected = channelHeader.ChannelSelected;
                        // Channel type uses the same name-for-name mapping: Analog, Digital and
                        // Unknown each go to the DTO member of the same name.
                        switch (channelHeader.ChannelType)
                        {
                            case ChannelType.Analog:
                                dummyChannelHeader.ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Analog;
                                break;
                            case ChannelType.Digital:
                                dummyChannelHeader.ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Digital;
                                break;
                            case ChannelType.Unknown:
                                dummyChannelHeader.ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Unknown;
                                break;
                            // An unmatched channel type assigns nothing, so the constructed value
                            // stays.
                            default:
                                break;
                        }

                        // The engineering range, log-scale flag, tags and unit pass through
                        // unchanged. Low and high are copied as they are; nothing here checks
                        // their order or the decimal places value.
                        dummyChannelHeader.EngRangeDps = channelHeader.EngRangeDps;
                        dummyChannelHeader.EngRangeHigh = channelHeader.EngRangeHigh;
                        dummyChannelHeader.EngRangeLow = channelHeader.EngRangeLow;
                        dummyChannelHeader.IsLogScale = channelHeader.IsLogScale;
                        dummyChannelHeader.OffTag = channelHeader.OffTag;
                        dummyChannelHeader.OnTag = channelHeader.OnTag;
                        dummyChannelHeader.ShortTag = channelHeader.ShortTag;
                        dummyChannelHeader.Tag = channelHeader.Tag;
                        dummyChannelHeader.Unit = channelHeader.Unit;
                        // The header is appended only after all its fields are set. An exception
                        // thrown partway through an element therefore leaves that element out of
                        // the target list.
                        chartPackage.serializableObjects.channelHeaderCollection.Add(dummyChannelHeader);
                    
                    }
                }
            
            // As with the channel headers, the target file-header list is always created, so it is
            // empty, not null, when the source has none.
            chartPackage.serializableObjects.fileHeaderCollection = new ArrayList();
            if (oldchartPackage.serializableObjects.fileHeaderCollection != null)
            {
                // Each element is cast to the source DataFileHeader type. An element of another
                // type throws InvalidCastException and ends the conversion early.
                foreach (DataFileHeader fileHeader in oldchartPackage.serializableObjects.fileHeaderCollection)
                {
                    // One new DTO file header is built for each source header. It is filled field
                    // by field and appended at the end of the iteration.
                    DataManagerPro.BusinessLogic.DTO.DataFileHeader dataFileHeader = new DataManagerPro.BusinessLogic.DTO.DataFileHeader();
                    // CorruptedBlocks is assigned directly, so its type must be assignable between
                    // the two models.
                    dataFileHeader.CorruptedBlocks = fileHeader.CorruptedBlocks;
                    // Date formats are matched by name over the listed patterns. For example,
                    // source ddMMMyyHHmmss becomes DTO ddMMMyyHHmmss.
                    switch (fileHeader.DateFormatType)
                    {
                        case DateFormatType.MMddyyHHmmss:
                            dataFileHeader.DateFormatType = DataManagerPro.BusinessLogic.DTO.DateFormatType.MMddyyHHmmss;
                            break;
                        case DateFormatType.ddMMMyyHHmmss:
                            dataFileHeader.DateFormatType = DataManagerPro.BusinessLogic.DTO.DateFormatType.ddMMMyyHHmmss;
                            break;
                        case DateFormatType.ddMMyyHHmmss:
                            dataFileHeader.DateFormatType = DataManagerPro.BusinessLogic.DTO.DateFormatType.ddMMyyHHmmss;
                            break;
                        case DateFormatType.yyyyMMddHHmmss:
                            dataFileHeader.DateFormatType = DataManagerPro.BusinessLogic.DTO.DateFormatType.yyyyMMddHHmmss;
                            break;
                        // A date format with no case here leaves the DTO header's DateFormatType
                        // at its constructed value.
                        default:
                            break;
                    }

                    // File types are translated one to one by name. Any source value not listed
                    // leaves the DTO header's FileType at its constructed value.
                    switch (fileHeader.FileType)
                    {
                        case ArchivedFileTypes.BinaryBatchDataFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryBatchDataFile;
                            break;
                        case ArchivedFileTypes.BinaryChannelDataFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryChannelDataFile;
                            break;
                        case ArchivedFileTypes.BinaryTotalizerDataFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.BinaryTotalizerDataFile;
                            break;
                        case ArchivedFileTypes.CsvAlarmLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvAlarmLogFile;
                            break;
                        case ArchivedFileTypes.CsvAuditLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvAuditLogFile;
                            break;
                        case ArchivedFileTypes.CsvBatchDataFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvBatchDataFile;
                            break;
                        case ArchivedFileTypes.CsvBatchLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvBatchLogFile;
                            break;
                        case ArchivedFileTypes.CsvChannelDataFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvChannelDataFile;
                            break;
                        case ArchivedFileTypes.CsvTotalizerDataFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvTotalizerDataFile;
                            break;
                        case ArchivedFileTypes.CsvTotalizerLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.CsvTotalizerLogFile;
                            break;
                        case ArchivedFileTypes.DatFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.DatFile;
                            break;
                        case ArchivedFileTypes.EncryptedAlarmLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.EncryptedAlarmLogFile;
                            break;
                        case ArchivedFileTypes.EncryptedAuditLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.EncryptedAuditLogFile;
                            break;
                        case ArchivedFileTypes.EncryptedBatchLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.EncryptedBatchLogFile;
                            break;
                        case ArchivedFileTypes.EncryptedPRIDERIXBinaryFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.EncryptedPRIDERIXBinaryFile;
                            break;
                        case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile;
                            break;
                        case ArchivedFileTypes.EncryptedTotalizerLogFile:
                            dataFileHeader.FileType = DataManagerPro.BusinessLogic.DTO.ArchivedFileTypes.EncryptedTotalizerLogFile;
                            break;
                        // If a member is added to either ArchivedFileTypes enum, it needs a case
                        // here too. Otherwise that value falls through and the target keeps its
                        // default.
                        default:
                            break;
                    }

                    // Instrument serial number, tag and type, the daylight-saving flag and the
                    // process group name are copied across without change.
                    dataFileHeader.InstrumentSerialNumber = fileHeader.InstrumentSerialNumber;
                    dataFileHeader.InstrumentTag = fileHeader.InstrumentTag;
                    dataFileHeader.InstrumentType = fileHeader.InstrumentType;
                    dataFileHeader.IsDaylightSavingFile = fileHeader.IsDaylightSavingFile;
                    dataFileHeader.ProcessGroupName = fileHeader.ProcessGroupName;
                    // The start time is assigned as it is. No time zone or daylight-saving
                    // adjustment is applied here, even when IsDaylightSavingFile is true.
                    dataFileHeader.RecordStartTime = fileHeader.RecordStartTime;
                    // Signature status is carried over by name, not computed again. For example, a
                    // source header marked SignatureIsIncorrect arrives in the target as DTO
                    // SignatureIsIncorrect.
                    switch (fileHeader.SignatureInfo)
                    {
                        case FileSignatureInfo.BinaryFileInvalid:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.BinaryFileInvalid;
                            break;
                        case FileSignatureInfo.DataFileAndSignatureFileMissing:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.DataFileAndSignatureFileMissing;
                            break;
                        case FileSignatureInfo.DataFileMissing:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.DataFileMissing;
                            break;
                        case FileSignatureInfo.SignatureFileMissing:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.SignatureFileMissing;
                            break;
                        case FileSignatureInfo.SignatureIsCorrect:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.SignatureIsCorrect;
                            break;
                        case FileSignatureInfo.SignatureIsIncorrect:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.SignatureIsIncorrect;
                            break;
                        // Unknown is mapped explicitly, so it stays distinguishable from a value
                        // that hit the default branch and kept the constructor's setting.
                        case FileSignatureInfo.Unknown:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.Unknown;
                            break;
                        default:
                            break;
                    }
                    

                    // Per-file channel headers are optional. When the source array is null, the
                    // DTO header's ChannelHeaderData is never assigned and keeps its constructed
                    // value.
                    if (fileHeader.ChannelHeaderData != null)
                    {
                        // The target array has the same length as the source array, so each index
                        // maps to the same index. A zero-length source produces an empty target
                        // array and the loop does not run.
                        DataManagerPro.BusinessLogic.DTO.ChannelHeader[] dummyChannelHeaderData = new DataManagerPro.BusinessLogic.DTO.ChannelHeader[fileHeader.ChannelHeaderData.Length];

                        // The loop bound comes from ChannelHeaderData.Length, but each value is
                        // read through the source header's indexer, fileHeader[i]. Every index
                        // below that length must be valid for the indexer as well.
                        for (int i = 0; i < fileHeader.ChannelHeaderData.Length; i++)
                        {
                            // The filter type is mapped with the same name-for-name switch used
                            // for the package-level channel headers.
                            switch (fileHeader[i].ChannelFilterType)
                            {
                                case FilterType.Average:
                                     dummyChannelHeaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Average;
                                    break;
                                case FilterType.Instant:
                                     dummyChannelHeaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Instant;
                                    break;
                                case FilterType.MaxMin:
                                     dummyChannelHeaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxMin;
                                    break;
                                case FilterType.MaxOnly:
                                     dummyChannelHeaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxOnly;
                                    break;
                                case FilterType.MinOnly:
                                     dummyChannelHeaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MinOnly;
                                    break;
                                case FilterType.Unknown:
                                     dummyChannelHeaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Unknown;
                                    break;
                                // An unmatched filter type leaves this array element's
                                // ChannelFilterType as it was.
                                default:
                                    break;
                            }

                            dummyChannelHeaderData[i].ChannelName = fileHeader[i].ChannelName;
                            dummyChannelHeaderData[i].ChannelSelected = fileHeader[i].ChannelSelected;
                            // Channel type is translated the same way as for the package-level
                            // headers, by member name.
                            switch (fileHeader[i].ChannelType)
                            {
                                case ChannelType.Analog:
                                     dummyChannelHeaderData[i].ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Analog;
                                    break;
                                case ChannelType.Digital:
                                     dummyChannelHeaderData[i].ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Digital;
                                    break;
                                case ChannelType.Unknown:
                                     dummyChannelHeaderData[i].ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Unknown;
                                    break;
                                default:
                                    break;
                            }
                            // The remaining channel fields are copied from source channel i to
                            // target index i, so position in the array keeps the channel's
                            // identity.
                            dummyChannelHeaderData[i].EngRangeDps = fileHeader[i].EngRangeDps;
                            dummyChannelHeaderData[i].EngRangeHigh = fileHeader[i].EngRangeHigh;
                            dummyChannelHeaderData[i].EngRangeLow = fileHeader[i].EngRangeLow;
                            dummyChannelHeaderData[i].IsLogScale = fileHeader[i].IsLogScale;
                            dummyChannelHeaderData[i].OffTag = fileHeader[i].OffTag;
                            dummyChannelHeaderData[i].OnTag = fileHeader[i].OnTag;
                            dummyChannelHeaderData[i].ShortTag = fileHeader[i].ShortTag;
                            dummyChannelHeaderData[i].Tag = fileHeader[i].Tag;
                            dummyChannelHeaderData[i].Unit = fileHeader[i].Unit;
                        }

                         // The filled array is attached to the DTO header only inside the non-null
                         // branch.
                         dataFileHeader.ChannelHeaderData = dummyChannelHeaderData;
                    }
                    // Every source file header produces exactly one target entry, whether or not
                    // its channel header array was null.
                    chartPackage.serializableObjects.fileHeaderCollection.Add(dataFileHeader);
                }
            }
            // From here on, the chart list, marker lists, selected axes, data table and trace list
            // are assigned directly, with no new objects built and no element conversion.
            chartPackage.serializableObjects.chartList = oldchartPackage.serializableObjects.chartList;

            chartPackage.serializableObjects.duplicateMarkerList = oldchartPackage.serializableObjects.duplicateMarkerList;
            chartPackage.serializableObjects.markerList = oldchartPackage.serializableObjects.markerList;
            chartPackage.serializableObjects.selectedYAxes = oldchartPackage.serializableObjects.selectedYAxes;
            chartPackage.serializableObjects.dataTable = oldchartPackage.serializableObjects.dataTable;
            chartPackage.serializableObjects.dataTableTraceList = oldchartPackage.serializableObjects.dataTableTraceList;
            // The isShow display flags are copied one for one. A flag added to either model needs
            // its own assignment here, or it will not carry over.
            chartPackage.serializableObjects.isShowAlarmLog = oldchartPackage.serializableObjects.isShowAlarmLog;
            chartPackage.serializableObjects.isShowAppSignature = oldchartPackage.serializableObjects.isShowAppSignature;
            chartPackage.serializableObjects.isShowAuditLog = oldchartPackage.serializableObjects.isShowAuditLog;
            chartPackage.serializableObjects.isShowBatchInfoPanel = oldchartPackage.serializableObjects.isShowBatchInfoPanel;
            chartPackage.serializableObjects.isShowBatchLog = oldchartPackage.serializableObjects.isShowBatchLog;
            chartPackage.serializableObjects.isShowDualCursor = oldchartPackage.serializableObjects.isShowDualCursor;
            chartPackage.serializableObjects.isShowDualCursorStatistic = oldchartPackage.serializableObjects.isShowDualCursorStatistic;
            chartPackage.serializableObjects.isShowF0TotalizerLog = oldchartPackage.serializableObjects.isShowF0TotalizerLog;
            chartPackage.serializableObjects.isShowMarkers = oldchartPackage.serializableObjects.isShowMarkers;
            chartPackage.serializableObjects.isShowSingleCursor = oldchartPackage.serializableObjects.isShowSingleCursor;
            chartPackage.serializableObjects.isShowTabularAuditLog = oldchartPackage.serializableObjects.isShowTabularAuditLog;
            chartPackage.serializableObjects.isShowTabularAlarmLog = oldchartPackage.serializableObjects.isShowTabularAlarmLog;
            chartPackage.serializableObjects.isShowTabularChannelData = oldchartPackage.serializableObjects.isShowTabularChannelData;
            chartPackage.serializableObjects.isShowTabularTotalizerLog = oldchartPackage.serializableObjects.isShowTabularTotalizerLog;
            chartPackage.serializableObjects.isShowTotalizerLog = oldchartPackage.serializableObjects.isShowTotalizerLog;
            chartPackage.serializableObjects.isShowValueIndicator = oldchartPackage.serializableObjects.isShowValueIndicator;
            chartPackage.serializableObjects.isShowYAxisTitles = oldchartPackage.serializableObjects.isShowYAxisTitles;

            // Markers are always recreated, so the target has a ChartMarkers object even when the
            // source has none. In that case every marker field keeps the values set by the DTO
            // constructor.
            chartPackage.serializableObjects.chartMarkers = new DataManagerPro.BusinessLogic.DTO.ChartMarkers();
            if (oldchartPackage.serializableObjects.chartMarkers != null )
            {
                // There are six markers, each with an enabled flag, color, scale and value.
                // Numbers match on both sides, so source marker 3 feeds target marker 3.
                chartPackage.serializableObjects.chartMarkers.IsMarker1Enabled = oldchartPackage.serializableObjects.chartMarkers.IsMarker1Enabled;
                chartPackage.serializableObjects.chartMarkers.IsMarker2Enabled = oldchartPackage.serializableObjects.chartMarkers.IsMarker2Enabled;
                chartPackage.serializableObjects.chartMarkers.IsMarker3Enabled = oldchartPackage.serializableObjects.chartMarkers.IsMarker3Enabled;
                chartPackage.serializableObjects.chartMarkers.IsMarker4Enabled = oldchartPackage.serializableObjects.chartMarkers.IsMarker4Enabled;
                chartPackage.serializableObjects.chartMarkers.IsMarker5Enabled = oldchartPackage.serializableObjects.chartMarkers.IsMarker5Enabled;
                chartPackage.serializableObjects.chartMarkers.IsMarker6Enabled = oldchartPackage.serializableObjects.chartMarkers.IsMarker6Enabled;
                chartPackage.serializableObjects.chartMarkers.Marker1Color = oldchartPackage.serializableObjects.chartMarkers.Marker1Color;
                chartPackage.serializableObjects.chartMarkers.Marker1Scale = oldchartPackage.serializableObjects.chartMarkers.Marker1Scale;
                chartPackage.serializableObjects.chartMarkers.Marker1Value = oldchartPackage.serializableObjects.chartMarkers.Marker1Value;
                chartPackage.serializableObjects.chartMarkers.Marker2Color = oldchartPackage.serializableObjects.chartMarkers.Marker2Color;
                chartPackage.serializableObjects.chartMarkers.Marker2Scale = oldchartPackage.serializableObjects.chartMarkers.Marker2Scale;
                chartPackage.serializableObjects.chartMarkers.Marker2Value = oldchartPackage.serializableObjects.chartMarkers.Marker2Value;
                chartPackage.serializableObjects.chartMarkers.Marker3Color = oldchartPackage.serializableObjects.chartMarkers.Marker3Color;
                chartPackage.serializableObjects.chartMarkers.Marker3Scale = oldchartPackage.serializableObjects.chartMarkers.Marker3Scale;
                chartPackage.serializableObjects.chartMarkers.Marker3Value = oldchartPackage.serializableObjects.chartMarkers.Marker3Value;
                chartPackage.serializableObjects.chartMarkers.Marker4Color = oldchartPackage.serializableObjects.chartMarkers.Marker4Color;
                chartPackage.serializableObjects.chartMarkers.Marker4Scale = oldchartPackage.serializableObjects.chartMarkers.Marker4Scale;
                chartPackage.serializableObjects.chartMarkers.Marker4Value = oldchartPackage.serializableObjects.chartMarkers.Marker4Value;
                chartPackage.serializableObjects.chartMarkers.Marker5Color = oldchartPackage.serializableObjects.chartMarkers.Marker5Color;
                chartPackage.serializableObjects.chartMarkers.Marker5Scale = oldchartPackage.serializableObjects.chartMarkers.Marker5Scale;
                chartPackage.serializableObjects.chartMarkers.Marker5Value = oldchartPackage.serializableObjects.chartMarkers.Marker5Value;
                chartPackage.serializableObjects.chartMarkers.Marker6Color = oldchartPackage.serializableObjects.chartMarkers.Marker6Color;
                chartPackage.serializableObjects.chartMarkers.Marker6Scale = oldchartPackage.serializableObjects.chartMarkers.Marker6Scale;
                chartPackage.serializableObjects.chartMarkers.Marker6Value = oldchartPackage.serializableObjects.chartMarkers.Marker6Value;  
        }

            // Settings are created before the null check because the trace-color block below
            // writes into this object without any guard.
            chartPackage.serializableObjects.chartSettings  = new DataManagerPro.BusinessLogic.DTO.ChartSettings();
            // Background color, chart ID, both cursors, grid divisions and colors, and the
            // selected template are copied only when the source has settings. Otherwise they keep
            // the DTO defaults.
            if(oldchartPackage.serializableObjects.chartSettings!= null)
            {
                // ChartID is carried over, so the converted settings keep the source chart's
                // identifier.
                chartPackage.serializableObjects.chartSettings.ChartBackColor = oldchartPackage.serializableObjects.chartSettings.ChartBackColor;
                chartPackage.serializableObjects.chartSettings.ChartID = oldchartPackage.serializableObjects.chartSettings.ChartID;
                chartPackage.serializableObjects.chartSettings.Cursor1Color = oldchartPackage.serializableObjects.chartSettings.Cursor1Color;
                chartPackage.serializableObjects.chartSettings.Cursor1Enabled = oldchartPackage.serializableObjects.chartSettings.Cursor1Enabled;
                chartPackage.serializableObjects.chartSettings.Cursor2Color = oldchartPackage.serializableObjects.chartSettings.Cursor2Color;
                chartPackage.serializableObjects.chartSettings.Cursor2Enabled = oldchartPackage.serializableObjects.chartSettings.Cursor2Enabled;
                chartPackage.serializableObjects.chartSettings.MajorDivision = oldchartPackage.serializableObjects.chartSettings.MajorDivision;
                chartPackage.serializableObjects.chartSettings.MajorDivisionsYAxis = oldchartPackage.serializableObjects.chartSettings.MajorDivisionsYAxis;
                chartPackage.serializableObjects.chartSettings.MajorGridColor = oldchartPackage.serializableObjects.chartSettings.MajorGridColor;
                chartPackage.serializableObjects.chartSettings.MinorDivision = oldchartPackage.serializableObjects.chartSettings.MinorDivision;
                chartPackage.serializableObjects.chartSettings.MinorDivisionsYAxis = oldchartPackage.serializableObjects.chartSettings.MinorDivisionsYAxis;
                chartPackage.serializableObjects.chartSettings.MinorGridColor = oldchartPackage.serializableObjects.chartSettings.MinorGridColor;
                chartPackage.serializableObjects.chartSettings.SelectedTemplate = oldchartPackage.serializableObjects.chartSettings.SelectedTemplate;

            }
            // A 24-slot trace array is built on every call, replacing whatever the settings
            // constructor set. This happens even when the source has no settings.
            chartPackage.serializableObjects.chartSettings.TraceColorCollection = new DataManagerPro.BusinessLogic.DTO.TraceColors[24];
            // Every slot gets its own new TraceColors, so the index writes below never land on a
            // null slot, and slots not copied from the source still hold usable default objects.
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[0] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[1] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[2] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[3] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[4] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[5] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[6] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[7] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[8] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[9] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[10] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[11] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[12] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[13] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[14] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[15] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[16] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[17] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[18] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[19] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[20] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[21] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[22] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            chartPackage.serializableObjects.chartSettings.TraceColorCollection[23] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
        
            // The copy needs both the settings object and its trace collection to be non-null. If
            // either is missing, all 24 target slots keep default TraceColors values. The copy
            // reads indices 0 through 23 directly, so the source collection must hold at least 24
            // entries, each non-null, or an exception ends the method at this point.
            if(oldchartPackage.serializableObjects.chartSettings != null && oldchartPackage.serializableObjects.chartSettings.TraceColorCollection !=null)
            {
                // Colors for all 24 traces are copied first, then widths in a second pass. The two
                // fields of a slot are independent, so this order does not change the result.
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[0].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[0].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[1].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[1].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[2].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[2].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[3].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[3].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[4].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[4].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[5].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[5].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[6].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[6].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[7].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[7].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[8].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[8].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[9].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[9].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[10].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[10].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[11].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[11].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[12].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[12].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[13].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[13].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[14].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[14].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[15].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[15].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[16].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[16].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[17].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[17].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[18].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[18].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[19].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[19].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[20].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[20].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[21].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[21].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[22].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[22].traceColor;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[23].traceColor = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[23].traceColor;
                
                // Widths are copied by the same index, so target trace n takes both its color and
                // its width from source trace n.
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[0].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[0].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[1].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[1].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[2].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[2].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[3].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[3].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[4].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[4].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[5].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[5].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[6].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[6].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[7].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[7].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[8].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[8].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[9].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[9].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[10].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[10].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[11].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[11].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[12].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[12].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[13].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[13].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[14].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[14].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[15].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[15].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[16].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[16].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[17].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[17].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[18].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[18].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[19].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[19].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[20].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[20].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[21].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[21].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[22].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[22].traceWidth;
                chartPackage.serializableObjects.chartSettings.TraceColorCollection[23].traceWidth = oldchartPackage.serializableObjects.chartSettings.TraceColorCollection[23].traceWidth;
            }

            // The annotation container is always created. The four log annotation lists are
            // assigned only when the source has one; otherwise they stay as the new DTO object
            // sets them.
            chartPackage.serializableObjects.chartAnnotation = new DataManagerPro.BusinessLogic.DTO.ChartAnnotationsInfo();
            if(oldchartPackage.serializableObjects.chartAnnotation != null)
            {
                // Each annotation list is assigned whole, not rebuilt, so no per-annotation
                // conversion happens.
                chartPackage.serializableObjects.chartAnnotation.alarmLogAnnotationList = oldchartPackage.serializableObjects.chartAnnotation.alarmLogAnnotationList;
                chartPackage.serializableObjects.chartAnnotation.auditLogAnnotationList = oldchartPackage.serializableObjects.chartAnnotation.auditLogAnnotationList;
                chartPackage.serializableObjects.chartAnnotation.batchLogAnnotationList = oldchartPackage.serializableObjects.chartAnnotation.batchLogAnnotationList;
                chartPackage.serializableObjects.chartAnnotation.totalizerLogAnnotationList = oldchartPackage.serializableObjects.chartAnnotation.totalizerLogAnnotationList;
            }

            // Batch detail is built in an object initializer that reads the source batchDetail
            // with no null check, unlike markers, settings and annotations. If batchDetail is a
            // reference type, the source must supply one. Every listed field, from the batch IDs
            // to the start and end dates, is assigned directly without translation.
            chartPackage.serializableObjects.batchDetail = new DataManagerPro.BusinessLogic.DTO.BatchDetail
            {

                batchID1 = oldchartPackage.serializableObjects.batchDetail.batchID1,
                batchID1field = oldchartPackage.serializableObjects.batchDetail.batchID1field,
                batchID2 = oldchartPackage.serializableObjects.batchDetail.batchID2,
                batchID2field = oldchartPackage.serializableObjects.batchDetail.batchID2field,
                batchID3 = oldchartPackage.serializableObjects.batchDetail.batchID3,
                batchID3field = oldchartPackage.serializableObjects.batchDetail.batchID3field,
                batchNumber = oldchartPackage.serializableObjects.batchDetail.batchNumber,
                endDate = oldchartPackage.serializableObjects.batchDetail.endDate,
                instrumentDetails = oldchartPackage.serializableObjects.batchDetail.instrumentDetails,
                operatorID =oldchartPackage.serializableObjects.batchDetail.operatorID,
                processGroup = oldchartPackage.serializableObjects.batchDetail.processGroup,
                startDate = oldchartPackage.serializableObjects.batchDetail.startDate,
            };
            #endregion
            #endregion
        }

    }
}
