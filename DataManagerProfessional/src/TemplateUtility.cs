/*
 * Converts one saved template state, the unqualified SerializableObjects, into a new
 * DataManagerPro.BusinessLogic.DTO.SerializableObjects and hands it back through a ref parameter.
 * Channel headers and file headers are rebuilt one by one, and every enum field is translated by a
 * switch that pairs members with the same name. Nested settings objects (chart markers, chart
 * settings with 24 trace slots, annotations, batch detail) are recreated and filled property by
 * property. Lists, tables and show flags are assigned across as they are. On return the header
 * collections and every nested settings object on the result are non-null, even where the source
 * section was null.
 */
using DataManagerPro.BusinessLogic.DTO;
namespace DataManagerProfessional
{
    /// <summary>
    /// Has no fields and one static member, so an instance carries no state and calls need no setup
    /// or ordering.
    /// </summary>
    public class TemplateUtility
    {
        /// <summary>
        /// Replaces whatever serializableObjects referred to with a newly built object, so the
        /// caller's variable ends up pointing at the converted copy and any earlier object it held
        /// is dropped. oldSerializableObjects is only read, never reassigned. Work runs top to
        /// bottom: daylight-saving arrays, channel headers, file headers, direct assignments,
        /// markers, chart settings and trace slots, annotations, then batch detail. If any read
        /// throws partway, the caller's variable already holds the new, partly filled object,
        /// because it was replaced on the first line.
        /// </summary>
        public static void TemplateCompatible(ref SerializableObjects oldSerializableObjects, ref DataManagerPro.BusinessLogic.DTO.SerializableObjects serializableObjects)
        {
            // The new object is created before anything is read from the source, so every later
            // step writes into this instance and not into anything the caller passed in.
            serializableObjects = new DataManagerPro.BusinessLogic.DTO.SerializableObjects();
            // The start and end arrays are assigned straight across with no conversion, so their
            // types must match between the two SerializableObjects types.
            serializableObjects.DLSavingEndTimeArray = oldSerializableObjects.DLSavingEndTimeArray;
            serializableObjects.DLSavingStartTimeArray = oldSerializableObjects.DLSavingStartTimeArray;
            
            // The target list is always created, even when the source list is null. A null source
            // therefore gives an empty ArrayList rather than a null one, and code that enumerates
            // the result needs no null check.
            serializableObjects.channelHeaderCollection = new System.Collections.ArrayList();
            // Skipped entirely on a null source list. An empty source list also adds nothing, so
            // either way the result holds zero headers.
            if (oldSerializableObjects.channelHeaderCollection != null)
            {
                // Each element is cast to ChannelHeader by the foreach, so the ArrayList must hold
                // only ChannelHeader instances or the cast throws. The converted headers keep
                // source order: three source headers give a three-entry result with entry 0 built
                // from source entry 0.
                foreach (ChannelHeader InstVar in oldSerializableObjects.channelHeaderCollection)
                {
                    // A new DTO header is created for every source header, so the result never
                    // shares header objects with the source collection.
                    DataManagerPro.BusinessLogic.DTO.ChannelHeader channelHeader = new DataManagerPro.BusinessLogic.DTO.ChannelHeader();
                    // Maps the filter type by matching member name. For example, a source MaxMin
                    // becomes the DTO MaxMin, and the other five named members map the same way.
                    switch (InstVar.ChannelFilterType)
                    {
                        case FilterType.Average:
                            channelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Average;
                            break;
                        case FilterType.Instant:
                            channelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Instant;
                            break;
                        case FilterType.MaxMin:
                            channelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxMin;
                            break;
                        case FilterType.MaxOnly:
                            channelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxOnly;
                            break;
                        case FilterType.MinOnly:
                            channelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MinOnly;
                            break;
                        case FilterType.Unknown:
                            channelHeader.ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Unknown;
                            break;
                        // A source value outside the six named members, such as an integer cast to
                        // FilterType, falls here and leaves the DTO filter type as the new
                        // header's constructor set it.
                        default:
                            break;
                    }
                    // Name and selection flag are plain assignments, so these members must have
                    // compatible types on both header classes.
                    channelHeader.ChannelName = InstVar.ChannelName;
                    channelHeader.ChannelSelected = InstVar.ChannelSelected;
                    // Maps the channel type by name. Analog, Digital and Unknown are translated,
                    // and any other source value leaves the DTO channel type at its constructed
                    // default.
                    switch (InstVar.ChannelType)
                    {
                        case ChannelType.Analog:
                            channelHeader.ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Analog;
                            break;
                        case ChannelType.Digital:
                            channelHeader.ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Digital;
                            break;
                        case ChannelType.Unknown:
                            channelHeader.ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Unknown;
                            break;
                        default:
                            break;
                    }
                    // Engineering range, decimal places, log-scale flag, tags and unit are copied
                    // member for member with no range checks, so a low bound above a high bound
                    // passes through unchanged.
                    channelHeader.EngRangeDps = InstVar.EngRangeDps;
                    channelHeader.EngRangeHigh = InstVar.EngRangeHigh;
                    channelHeader.EngRangeLow = InstVar.EngRangeLow;
                    channelHeader.IsLogScale = InstVar.IsLogScale;
                    channelHeader.OffTag = InstVar.OffTag;
                    channelHeader.OnTag = InstVar.OnTag;
                    channelHeader.ShortTag = InstVar.ShortTag;
                    channelHeader.Tag = InstVar.Tag;
                    channelHeader.Unit = InstVar.Unit;
                    // The header is appended only after every field has been set, so each entry in
                    // the result is fully populated when it is added.
                    serializableObjects.channelHeaderCollection.Add(channelHeader);
                }
            }
            // As with channel headers, the file header list is created up front so a null source
            // yields an empty list, not null.
            serializableObjects.fileHeaderCollection = new System.Collections.ArrayList();
            if (oldSerializableObjects.fileHeaderCollection != null)
            {
                // Each element is cast to DataFileHeader, and the file headers are rebuilt in
                // source order, one DTO header per source header.
                foreach (DataFileHeader InstVar in oldSerializableObjects.fileHeaderCollection)
                {
                    // A fresh DTO file header is created per source entry. Its ChannelHeaderData
                    // stays as the constructor left it unless the source has channel header data
                    // further down.
                    DataManagerPro.BusinessLogic.DTO.DataFileHeader dataFileHeader = new DataManagerPro.BusinessLogic.DTO.DataFileHeader();
                    // CorruptedBlocks is copied as is, with no recount or validation.
                    dataFileHeader.CorruptedBlocks = InstVar.CorruptedBlocks;
                    // Only four date formats are translated here, and the source enum has no
                    // Unknown case in this switch.
                    switch (InstVar.DateFormatType)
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
                        // Any date format other than the four named ones leaves the DTO date
                        // format at the new header's default value.
                        default:
                            break;
                    }
                    // Maps the archived file type by identical member name across the binary, CSV,
                    // plain data and encrypted variants. For example, CsvAuditLogFile maps to the
                    // DTO CsvAuditLogFile.
                    switch (InstVar.FileType)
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
                        // A file type with no matching case, including any member added later to
                        // the source enum without a case here, leaves the DTO file type at its
                        // constructed default.
                        default:
                            break;
                    }
                    // Instrument identity, daylight-saving flag, process group name and record
                    // start time are assigned directly, so their types must match between the two
                    // header classes.
                    dataFileHeader.InstrumentSerialNumber = InstVar.InstrumentSerialNumber;
                    dataFileHeader.InstrumentTag = InstVar.InstrumentTag;
                    dataFileHeader.InstrumentType = InstVar.InstrumentType;
                    dataFileHeader.IsDaylightSavingFile = InstVar.IsDaylightSavingFile;
                    dataFileHeader.ProcessGroupName = InstVar.ProcessGroupName;
                    dataFileHeader.RecordStartTime = InstVar.RecordStartTime;
                    // Signature status is translated member by member, covering the missing-file,
                    // invalid-binary, correct, incorrect and Unknown states.
                    switch (InstVar.SignatureInfo)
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
                        case FileSignatureInfo.Unknown:
                            dataFileHeader.SignatureInfo = DataManagerPro.BusinessLogic.DTO.FileSignatureInfo.Unknown;
                            break;
                        // A signature status outside the seven named cases leaves the DTO value at
                        // the new header's default.
                        default:
                            break;
                    }
                    // When the source file header has no channel header data, the DTO header keeps
                    // whatever ChannelHeaderData its constructor gave it rather than receiving a
                    // new array.
                    if (InstVar.ChannelHeaderData != null)
                    {
                        int i;
                        // The new array is sized from the source array's Length. Two source
                        // channels, for example, give a two-slot array.
                        DataManagerPro.BusinessLogic.DTO.ChannelHeader[] _channelheaderData = new DataManagerPro.BusinessLogic.DTO.ChannelHeader[InstVar.ChannelHeaderData.Length];
                        // The bound comes from ChannelHeaderData.Length, while each source channel
                        // is read through the file header's indexer, so both must cover the same
                        // number of channels.
                        for (i = 0; i < InstVar.ChannelHeaderData.Length; i++)
                        {
                            ChannelHeader _channelHeader = InstVar[i];
                            switch (_channelHeader.ChannelFilterType)
                            {
                                case FilterType.Average:
                                    _channelheaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Average;
                                    break;
                                case FilterType.Instant:
                                    _channelheaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Instant;
                                    break;
                                case FilterType.MaxMin:
                                    _channelheaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxMin;
                                    break;
                                case FilterType.MaxOnly:
                                    _channelheaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MaxOnly;
                                    break;
                                case FilterType.MinOnly:
                                    _channelheaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.MinOnly;
                                    break;
                                case FilterType.Unknown:
                                    _channelheaderData[i].ChannelFilterType = DataManagerPro.BusinessLogic.DTO.FilterType.Unknown;
                                    break;
                                default:
                                    break;
                            }
                            _channelheaderData[i].ChannelName = InstVar[i].ChannelName;
                            _channelheaderData[i].ChannelSelected = InstVar[i].ChannelSelected;
                            switch (InstVar[i].ChannelType)
                            {
                                case ChannelType.Analog:
                                    _channelheaderData[i].ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Analog;
                                    break;
                                case ChannelType.Digital:
                                    _channelheaderData[i].ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Digital;
                                    break;
                                case ChannelType.Unknown:
                                    _channelheaderData[i].ChannelType = DataManagerPro.BusinessLogic.DTO.ChannelType.Unknown;
                                    break;
                                default:
                                    break;
                            }
                            _channelheaderData[i].EngRangeDps = InstVar[i].EngRangeDps;
                            _channelheaderData[i].EngRangeHigh = InstVar[i].EngRangeHigh;
                            _channelheaderData[i].EngRangeLow = InstVar[i].EngRangeLow;
                            _channelheaderData[i].IsLogScale = InstVar[i].IsLogScale;
                            _channelheaderData[i].OffTag = InstVar[i].OffTag;
                            _channelheaderData[i].OnTag = InstVar[i].OnTag;
                            _channelheaderData[i].ShortTag = InstVar[i].ShortTag;
                            _channelheaderData[i].Tag = InstVar[i].Tag;
                            _channelheaderData[i].Unit = InstVar[i].Unit;
                        }
                        // The array is attached only after the loop finishes, so the DTO header
                        // receives it in one step with the same length as the source array.
                        dataFileHeader.ChannelHeaderData = _channelheaderData;
                    }
                    // The converted file header is appended after its channel data is attached, so
                    // list entries appear in the same order as the source list.
                    serializableObjects.fileHeaderCollection.Add(dataFileHeader);
                }
            }
            // From here through the show flags, members are assigned directly with no conversion,
            // so each pair must be assignment-compatible. A null list or table in the source stays
            // null in the result.
            serializableObjects.chartList = oldSerializableObjects.chartList;
            serializableObjects.duplicateMarkerList = oldSerializableObjects.duplicateMarkerList;
            serializableObjects.markerList = oldSerializableObjects.markerList;
            serializableObjects.selectedYAxes = oldSerializableObjects.selectedYAxes;
            serializableObjects.dataTable = oldSerializableObjects.dataTable;
            serializableObjects.dataTableTraceList = oldSerializableObjects.dataTableTraceList;
            // The show flags copy the source's visibility choices one to one. Nothing here changes
            // or defaults a flag, so a false in the source stays false.
            serializableObjects.isShowAlarmLog = oldSerializableObjects.isShowAlarmLog;
            serializableObjects.isShowAppSignature = oldSerializableObjects.isShowAppSignature;
            serializableObjects.isShowAuditLog = oldSerializableObjects.isShowAuditLog;
            serializableObjects.isShowBatchInfoPanel = oldSerializableObjects.isShowBatchInfoPanel;
            serializableObjects.isShowBatchLog = oldSerializableObjects.isShowBatchLog;
            serializableObjects.isShowDualCursor = oldSerializableObjects.isShowDualCursor;
            serializableObjects.isShowDualCursorStatistic = oldSerializableObjects.isShowDualCursorStatistic;
            serializableObjects.isShowF0TotalizerLog = oldSerializableObjects.isShowF0TotalizerLog;
            serializableObjects.isShowMarkers = oldSerializableObjects.isShowMarkers;
            serializableObjects.isShowSingleCursor = oldSerializableObjects.isShowSingleCursor;
            serializableObjects.isShowTabularAuditLog = oldSerializableObjects.isShowTabularAuditLog;
            serializableObjects.isShowTabularAlarmLog = oldSerializableObjects.isShowTabularAlarmLog;
            serializableObjects.isShowTabularChannelData = oldSerializableObjects.isShowTabularChannelData;
            serializableObjects.isShowTabularTotalizerLog = oldSerializableObjects.isShowTabularTotalizerLog;
            serializableObjects.isShowTotalizerLog = oldSerializableObjects.isShowTotalizerLog;
            serializableObjects.isShowValueIndicator = oldSerializableObjects.isShowValueIndicator;
            serializableObjects.isShowYAxisTitles = oldSerializableObjects.isShowYAxisTitles;



            // The markers object is created unconditionally, so a null source leaves the six
            // marker slots at the DTO defaults instead of making chartMarkers null.
            serializableObjects.chartMarkers = new DataManagerPro.BusinessLogic.DTO.ChartMarkers();
            // When source markers exist, each of the six slots copies its enabled flag, colour,
            // scale and value. Marker 3 in the source, for example, fills only marker 3 in the
            // result.
            if (oldSerializableObjects.chartMarkers != null)
            {                
                serializableObjects.chartMarkers.IsMarker1Enabled = oldSerializableObjects.chartMarkers.IsMarker1Enabled;
                serializableObjects.chartMarkers.IsMarker2Enabled = oldSerializableObjects.chartMarkers.IsMarker2Enabled;
                serializableObjects.chartMarkers.IsMarker3Enabled = oldSerializableObjects.chartMarkers.IsMarker3Enabled;
                serializableObjects.chartMarkers.IsMarker4Enabled = oldSerializableObjects.chartMarkers.IsMarker4Enabled;
                serializableObjects.chartMarkers.IsMarker5Enabled = oldSerializableObjects.chartMarkers.IsMarker5Enabled;
                serializableObjects.chartMarkers.IsMarker6Enabled = oldSerializableObjects.chartMarkers.IsMarker6Enabled;
                serializableObjects.chartMarkers.Marker1Color = oldSerializableObjects.chartMarkers.Marker1Color;
                serializableObjects.chartMarkers.Marker1Scale = oldSerializableObjects.chartMarkers.Marker1Scale;
                serializableObjects.chartMarkers.Marker1Value = oldSerializableObjects.chartMarkers.Marker1Value;
                serializableObjects.chartMarkers.Marker2Color = oldSerializableObjects.chartMarkers.Marker2Color;
                serializableObjects.chartMarkers.Marker2Scale = oldSerializableObjects.chartMarkers.Marker2Scale;
                serializableObjects.chartMarkers.Marker2Value = oldSerializableObjects.chartMarkers.Marker2Value;
                serializableObjects.chartMarkers.Marker3Color = oldSerializableObjects.chartMarkers.Marker3Color;
                serializableObjects.chartMarkers.Marker3Scale = oldSerializableObjects.chartMarkers.Marker3Scale;
                serializableObjects.chartMarkers.Marker3Value = oldSerializableObjects.chartMarkers.Marker3Value;
                serializableObjects.chartMarkers.Marker4Color = oldSerializableObjects.chartMarkers.Marker4Color;
                serializableObjects.chartMarkers.Marker4Scale = oldSerializableObjects.chartMarkers.Marker4Scale;
                serializableObjects.chartMarkers.Marker4Value = oldSerializableObjects.chartMarkers.Marker4Value;
                serializableObjects.chartMarkers.Marker5Color = oldSerializableObjects.chartMarkers.Marker5Color;
                serializableObjects.chartMarkers.Marker5Scale = oldSerializableObjects.chartMarkers.Marker5Scale;
                serializableObjects.chartMarkers.Marker5Value = oldSerializableObjects.chartMarkers.Marker5Value;
                serializableObjects.chartMarkers.Marker6Color = oldSerializableObjects.chartMarkers.Marker6Color;
                serializableObjects.chartMarkers.Marker6Scale = oldSerializableObjects.chartMarkers.Marker6Scale;
                serializableObjects.chartMarkers.Marker6Value = oldSerializableObjects.chartMarkers.Marker6Value;
            }
            // Chart settings are always recreated. With a null source the colours, cursors, grid
            // divisions, ID and template name keep the DTO defaults, but the trace slots below are
            // still built.
            serializableObjects.chartSettings = new DataManagerPro.BusinessLogic.DTO.ChartSettings();
            // Copies background and grid colours, both cursors, the X and Y division counts, chart
            // ID and selected template name from the source only when it is non-null.
            if (oldSerializableObjects.chartSettings!=null)
            {
                serializableObjects.chartSettings.ChartBackColor = oldSerializableObjects.chartSettings.ChartBackColor;
                serializableObjects.chartSettings.ChartID = oldSerializableObjects.chartSettings.ChartID;
                serializableObjects.chartSettings.Cursor1Color = oldSerializableObjects.chartSettings.Cursor1Color;
                serializableObjects.chartSettings.Cursor1Enabled = oldSerializableObjects.chartSettings.Cursor1Enabled;
                serializableObjects.chartSettings.Cursor2Color = oldSerializableObjects.chartSettings.Cursor2Color;
                serializableObjects.chartSettings.Cursor2Enabled = oldSerializableObjects.chartSettings.Cursor2Enabled;
                serializableObjects.chartSettings.MajorDivision = oldSerializableObjects.chartSettings.MajorDivision;
                serializableObjects.chartSettings.MajorDivisionsYAxis = oldSerializableObjects.chartSettings.MajorDivisionsYAxis;
                serializableObjects.chartSettings.MajorGridColor = oldSerializableObjects.chartSettings.MajorGridColor;
                serializableObjects.chartSettings.MinorDivision = oldSerializableObjects.chartSettings.MinorDivision;
                serializableObjects.chartSettings.MinorDivisionsYAxis = oldSerializableObjects.chartSettings.MinorDivisionsYAxis;
                serializableObjects.chartSettings.MinorGridColor = oldSerializableObjects.chartSettings.MinorGridColor;
                serializableObjects.chartSettings.SelectedTemplate = oldSerializableObjects.chartSettings.SelectedTemplate;
            }
            // The trace array is always 24 slots long, whatever the source held, and it replaces
            // any TraceColorCollection the constructor may have set.
            serializableObjects.chartSettings.TraceColorCollection = new DataManagerPro.BusinessLogic.DTO.TraceColors[24];

            // Every one of the 24 slots gets its own TraceColors object before anything is copied,
            // so the result has no null slots even when the source has no trace data.
            serializableObjects.chartSettings.TraceColorCollection[0] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[1] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[2] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[3] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[4] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[5] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[6] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[7] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[8] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[9] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[10] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[11] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[12] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[13] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[14] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[15] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[16] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[17] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[18] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[19] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[20] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[21] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[22] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            serializableObjects.chartSettings.TraceColorCollection[23] = new DataManagerPro.BusinessLogic.DTO.TraceColors();
            // Both the settings object and its trace collection are checked, so either being null
            // leaves all 24 slots at TraceColors defaults. When they exist, indexes 0 to 23 are
            // read unconditionally, so the source collection must hold at least 24 non-null
            // entries.
            if (oldSerializableObjects.chartSettings != null && oldSerializableObjects.chartSettings.TraceColorCollection != null)
            {
                // Colours are copied slot for slot, so source slot 0 fills result slot 0 and so on
                // up to slot 23, with no reordering.
                serializableObjects.chartSettings.TraceColorCollection[0].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[0].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[1].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[1].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[2].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[2].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[3].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[3].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[4].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[4].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[5].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[5].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[6].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[6].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[7].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[7].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[8].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[8].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[9].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[9].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[10].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[10].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[11].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[11].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[12].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[12].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[13].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[13].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[14].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[14].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[15].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[15].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[16].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[16].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[17].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[17].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[18].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[18].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[19].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[19].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[20].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[20].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[21].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[21].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[22].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[22].traceColor;
                serializableObjects.chartSettings.TraceColorCollection[23].traceColor = oldSerializableObjects.chartSettings.TraceColorCollection[23].traceColor;
                // Widths are copied in a second pass over the same 24 indexes. Slot 5, for
                // example, gets both the colour and the width of source slot 5.
                serializableObjects.chartSettings.TraceColorCollection[0].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[0].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[1].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[1].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[2].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[2].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[3].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[3].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[4].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[4].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[5].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[5].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[6].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[6].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[7].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[7].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[8].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[8].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[9].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[9].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[10].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[10].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[11].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[11].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[12].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[12].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[13].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[13].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[14].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[14].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[15].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[15].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[16].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[16].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[17].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[17].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[18].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[18].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[19].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[19].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[20].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[20].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[21].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[21].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[22].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[22].traceWidth;
                serializableObjects.chartSettings.TraceColorCollection[23].traceWidth = oldSerializableObjects.chartSettings.TraceColorCollection[23].traceWidth;
            }

            // The annotation container is always created, so the result never has a null
            // chartAnnotation even when the source had none.
            serializableObjects.chartAnnotation = new DataManagerPro.BusinessLogic.DTO.ChartAnnotationsInfo();
            // The alarm, audit, batch and totalizer annotation lists are assigned across directly
            // when the source container exists. Otherwise they stay at the new container's
            // defaults.
            if (oldSerializableObjects.chartAnnotation != null)
            {
                serializableObjects.chartAnnotation.alarmLogAnnotationList = oldSerializableObjects.chartAnnotation.alarmLogAnnotationList;
                serializableObjects.chartAnnotation.auditLogAnnotationList = oldSerializableObjects.chartAnnotation.auditLogAnnotationList;
                serializableObjects.chartAnnotation.batchLogAnnotationList = oldSerializableObjects.chartAnnotation.batchLogAnnotationList;
                serializableObjects.chartAnnotation.totalizerLogAnnotationList = oldSerializableObjects.chartAnnotation.totalizerLogAnnotationList;
            }
            // The batch detail is recreated unconditionally as the last section. Unlike the
            // sections above, the source's batchDetail is read without a null check, so it must be
            // non-null when this method is called.
            serializableObjects.batchDetail = new DataManagerPro.BusinessLogic.DTO.BatchDetail();
            // The three batch ID values and their field entries, batch number, start and end
            // dates, instrument details, operator ID and process group are copied one to one with
            // no conversion.
            serializableObjects.batchDetail.batchID1 = oldSerializableObjects.batchDetail.batchID1;
            serializableObjects.batchDetail.batchID1field = oldSerializableObjects.batchDetail.batchID1field;
            serializableObjects.batchDetail.batchID2 = oldSerializableObjects.batchDetail.batchID2;
            serializableObjects.batchDetail.batchID2field = oldSerializableObjects.batchDetail.batchID2field;
            serializableObjects.batchDetail.batchID3 = oldSerializableObjects.batchDetail.batchID3;
            serializableObjects.batchDetail.batchID3field = oldSerializableObjects.batchDetail.batchID3field;
            serializableObjects.batchDetail.batchNumber = oldSerializableObjects.batchDetail.batchNumber;
            serializableObjects.batchDetail.endDate = oldSerializableObjects.batchDetail.endDate;
            serializableObjects.batchDetail.instrumentDetails = oldSerializableObjects.batchDetail.instrumentDetails;
            serializableObjects.batchDetail.operatorID = oldSerializableObjects.batchDetail.operatorID;
            serializableObjects.batchDetail.processGroup = oldSerializableObjects.batchDetail.processGroup;
            serializableObjects.batchDetail.startDate = oldSerializableObjects.batchDetail.startDate;
           
        }

    }
}
