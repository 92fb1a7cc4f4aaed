/*
 * Declares the enums shared across the business layer for log, export, print and chart categories,
 * device and sample-rate codes, file signature and corruption states, archived file types and
 * column identifiers, plus a small struct of read limits. Every member has an explicit value, so
 * values can be stored and compared as integers. AnnotationType, LogType and ExportDataType number
 * the same kinds of log differently. Casting between them by number therefore changes the meaning:
 * AnnotationType.BatchLog is 2, which is LogType.TotalizerLog.
 */
#region REFERENCES


#endregion

namespace DataManagerPro.BusinessLogic.DTO
{
    public enum AnnotationType
    {
        AuditLog = 0,
        AlarmLog = 1,
        BatchLog = 2,
        TotalizerLog = 3
    }

    public enum LogType
    {
        AuditLog = 0,
        AlarmLog = 1,
        TotalizerLog = 2
    }

    public enum ExportDataType
    {
        AuditLog = 0,
        AlarmLog = 1,
        TotalizerLog = 2,
        BatchLog = 3,
        ChannelData = 4
    }

    /// <summary>
    /// The values are sparse (0, 4, 5, 32), so treat them as codes rather than a range; 0 marks an
    /// invalid file.
    /// </summary>
    public enum DeviceType
    {
        InvalidFile = 0,
        SM2000 = 4,
        SM500 = 5,
        SM3000 = 32
    }

    public enum SampleRateType
    {
        OneTenthOfSecond = 0,
        Second = 1,
        Minute = 2,
        Hour = 3,
        Day = 4
    }

    public enum ChartType
    {
        Linear = 0,
        Logarithmic = 1,
        Circular = 2,
        Trend = 3,
        // Several panes in one chart window (the quad chart).
        MultipleCharts = 4
    }

    /// <summary>
    /// Unknown sits at 5, with MassFlow and MassTotalizer after it, so it is not the highest value
    /// and cannot serve as an upper bound.
    /// </summary>
    public enum FilterType
    {
        Instant = 0,
        Average = 1,
        MinOnly = 2,
        MaxOnly = 3,
        MaxMin = 4,
        Unknown = 5,
        MassFlow = 6,
        MassTotalizer = 7
    }

    /// <summary>
    /// Only 0 reports a matching signature; every other value is a failure or unknown state.
    /// </summary>
    public enum FileSignatureInfo
    {
        SignatureIsCorrect = 0,
        SignatureIsIncorrect = 1,
        SignatureFileMissing = 2,
        DataFileMissing = 3,
        DataFileAndSignatureFileMissing = 4,
        BinaryFileInvalid = 5,
        Unknown = 6
    }

    public enum FileStatusCode
    {
        FileOK = 0,
        PartiallyCorrupted = 1,
        FullyCorrupted = 2
    }

    /// <summary>
    /// Value 18 is not used. The PRIDERIX types at 19 to 22 are the ones PRIDERIXLogFileHeader switches on.
    /// PRIDERIX_BABYRVG and PRIDERIX_Elite, files of recorders that FileImportEx leaves out, are returned by no file type check.
    /// </summary>
    public enum ArchivedFileTypes
    {
        None = 0,
        /// <summary>
        /// From 1 to 14 the types come in pairs for each kind of content: the odd value is the
        /// binary or encrypted form and the next even value is its CSV form, for example 13 and 14
        /// for totalizer logs.
        /// </summary>
        BinaryChannelDataFile = 1,
        CsvChannelDataFile = 2,
        EncryptedAlarmLogFile = 3,
        CsvAlarmLogFile = 4,
        EncryptedAuditLogFile = 5,
        CsvAuditLogFile = 6,
        BinaryBatchDataFile = 7,
        CsvBatchDataFile = 8,
        EncryptedBatchLogFile = 9,
        CsvBatchLogFile = 10,
        BinaryTotalizerDataFile = 11,
        CsvTotalizerDataFile = 12,
        EncryptedTotalizerLogFile = 13,
        CsvTotalizerLogFile = 14,
        DatFile = 15,
        UnknownArchiveFileType = 16,
        SignatureFile = 17,
        EncryptedPRIDERIXAlarmLogFile = 19,
        EncryptedPRIDERIXAuditLogFile = 20,
        EncryptedPRIDERIXTotalizerLogFile = 21,
        EncryptedPRIDERIXBatchLogFile = 22,
        /// <summary>
        /// Values 23 to 26 follow the four PRIDERIX log types, but neither switch in
        /// PRIDERIXLogFileHeader handles them.
        /// </summary>
        EncryptedPRIDERIXBinaryFile = 23,
        SettingsFile = 24,
        CalibrationFile = 25,
        FullConfigurationFile = 26,
        PRIDERIX_BABYRVG = 27,
        PRIDERIX_Elite = 28
    }

    public enum FileSource
    {
        LocalSystem = 0,
        Ftp = 1
    }

    public enum Column
    {
        /// <summary>
        /// After None the values run from 2 to 29 without gaps, which leaves 1 unused.
        /// </summary>
        None = 0,
        OffsetSerialNumber = 2,
        SizeSerialNumber = 3,
        OffsetShortChannelTag = 4,
        SizeShortChannelTag = 5,
        OffsetChannelTag = 6,
        SizeChannelTag = 7,
        OffsetProcessGroup = 8,
        SizeProcessGroup = 9,
        OffsetBlockSize = 10,
        OffsetEngRangeHigh = 11,
        OffsetEngRangeLow = 12,
        OffsetEngRangeDps = 13,
        OffsetUnits = 14,
        SizeUnits = 15,
        OffsetOffTag = 16,
        SizeOffTag = 17,
        OffsetOnTag = 18,
        SizeOnTag = 19,
        HeaderSize = 20,
        SampleSize = 21,
        OffsetFirstSampleStart = 22,
        OffsetSamplesInFirstBlock = 23,
        OffsetSampleRate = 24,
        OffsetFirstBlockStartTime = 25,
        MaxSamples = 26,
        OffsetDaylightSavingMarker = 27,
        OffsetBlockStatus = 28,
        OffsetFilterType = 29
    }


    public enum ChannelType
    {
        Analog = 0,
        Digital = 1,
        Unknown = 2
    }

    public enum ChartSource
    {
        Database = 0,
        ArchivedFiles = 1
    }

    /// <summary>
    /// PRIDERIXEncrypted comes after Unknown, so it cannot be checked with a simple range test.
    /// </summary>
    public enum LogFileType
    {
        Unencrypted = 0,
        Encrypted = 1,
        Unknown = 2,
        PRIDERIXEncrypted = 3
    }

    public enum SearchDirection
    {
        Before = 0,
        After = 1,
        Any = 2
    }

    public enum DateFormatType
    {
        ddMMyyHHmmss = 0,
        MMddyyHHmmss = 1,
        ddMMMyyHHmmss = 2,
        yyyyMMddHHmmss = 3
    }

    public enum PrintSource
    {
        Chart = 0,
        ChannelData = 1,
        AuditLog = 2,
        AlarmEventLog = 3,
        BatchLog = 4,
        TotalizerLog = 5
    }

    public enum PaperType
    {
        A3 = 0,
        A4 = 1,
        A5 = 2,
        B4 = 3,
        B5 = 4,
        JapanesePostcard = 5,
        Legal = 6,
        Letter = 7,
        Tabloid = 8
    }

    public enum PrintAction
    {
        PrintPreview = 0,
        Print = 1
    }

    /// <summary>
    /// Both fields are 0 when the struct is created without setting them.
    /// </summary>
    public struct ApplicationGlobalSettings
    {
        public int MaximumRecordsRead;
        public int MaximumDataRange;
    }
}
