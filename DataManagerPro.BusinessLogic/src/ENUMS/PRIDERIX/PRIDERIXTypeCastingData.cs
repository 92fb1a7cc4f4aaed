/*
 * Declares the enums for PRIDERIX log entry fields and trace colors. The first four enums tag each
 * member with a DescriptionAttribute whose text is lower-case and joined by underscores. In
 * AlarmType, TotalizerEventType and PRIDERIXTraceColorType only the first member is numbered, so
 * each later member is one more than the one before it. Inserting or reordering a member there
 * shifts every value after it and changes how stored integers map to names.
 */
#region Reference

using System.ComponentModel;

#endregion

namespace DataManagerPro.BusinessLogic.ENUMS.PRIDERIX
{
    /// <summary>
    /// AcknowledgeState and AlarmState share names, values and descriptions, so casting one to the
    /// other by number keeps the same name.
    /// </summary>
    public enum AcknowledgeState : int
    {
        [Description("off")]
        Off = 0,
        [Description("undefined")]
        Undefined = 1,
        [Description("on")]
        On = 2,
        [Description("reset")]
        Reset = 3,
    }

    public enum AlarmState : int
    {
        [Description("off")]
        Off = 0,
        [Description("undefined")]
        Undefined = 1,
        [Description("on")]
        On = 2,
        [Description("reset")]
        Reset = 3,
    }
    /// <summary>
    /// Values run from 0 to 19, so StopBatchAlarm is 19. Some descriptions differ from the member
    /// name: RealTime reads real_time_alarm, HighProcessDelayed reads delayed_high_process and
    /// SignatureAlarmEvent reads chart_signature, so a lookup by text must use the description.
    /// </summary>
    public enum AlarmType : int
    {
        [Description("off")]
        Off = 0,
        [Description("high_process")]
        HighProcess,
        [Description("low_process")]
        LowProcess,
        [Description("high_latch")]
        HighLatch,
        [Description("low_latch")]
        LowLatch,
        [Description("high_annunciate")]
        HighAnnunciate,
        [Description("low_annunciate")]
        LowAnnunciate,
        [Description("fast_rate")]
        FastRate,
        [Description("slow_rate")]
        SlowRate,
        [Description("operator_message")]
        OperatorMessage,
        [Description("real_time_alarm")]
        RealTime,
        [Description("logic_equation")]
        LogicEquation,
        [Description("delayed_high_process")]
        HighProcessDelayed,
        [Description("delayed_low_process")]
        LowProcessDelayed,
        [Description("daylight_saving")]
        DayLightSave,
        [Description("dfo_alarm")]
        DfoAlarm,
        [Description("dfo_milkingevent")]
        DfoMilkingevent,
        [Description("chart_signature")]
        SignatureAlarmEvent,
        [Description("start_batch")]
        StartBatchAlarm,
        [Description("stop_batch")]
        StopBatchAlarm
    }

    /// <summary>
    /// Values run from 0 to 10, so DaylightSaving is 10; TimedEvent carries the plural text
    /// timed_events.
    /// </summary>
    public enum TotalizerEventType : int
    {
        [Description("not_applicable")]
        NotApplicable = 0,
        [Description("timed_events")]
        TimedEvent,
        [Description("start")]
        Start,
        [Description("stop")]
        Stop,
        [Description("wrap")]
        Wrap,
        [Description("first_stage")]
        FirstStage,
        [Description("reset")]
        Reset,
        [Description("triggered_event")]
        TriggeredEvent,
        [Description("power_failure")]
        PowerFailure,
        [Description("power_recovery")]
        PowerRecovery,
        [Description("daylight_saving")]
        DaylightSaving
    }
    /// <summary>
    /// Values run from 0 to 27: the 26 colors take 0 to 25, Default is 26 and NotValid is 27. No
    /// member carries a description.
    /// </summary>
    public enum PRIDERIXTraceColorType
    {
        White = 0,
        Cyan,
        Magenta,
        Blue,
        LightGray,
        DarkGray,
        DarkCyan,
        DarkMagenta,
        DarkBlue,
        Yellow,
        Green,
        Gold,
        DarkGreen,
        Red,
        DarkRed,
        Black,
        Orange,
        Violet,
        Brown,
        Indigo,
        OrangeRed,
        Olive,
        MediumVioletRed,
        PeachPuff,
        DarkTurquoise,
        LightGreen,
        Default,
        NotValid,
    }
}
