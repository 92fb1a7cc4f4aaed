/*
 * Stores chart annotation settings, a position and a color for each of the audit, alarm, batch and
 * totalizer logs and the chart signature plus a set of boolean flags, and maps them to XML under
 * the root element AnnotationsSettings. Each property is a plain get/set over a private field and
 * is written as the element named in its XmlElement attribute, so those strings, not the property
 * names, form the saved format. Renaming one stops XML written earlier from loading into that
 * property, and elements missing from a document leave their property at 0 or false.
 */
using System.Xml.Serialization;

namespace DataManagerPro.BusinessLogic.DTO
{
    [XmlRoot("AnnotationsSettings")]
    public class ChartAnnotationsSettings
    {
        /// <summary>
        /// Positions and colors are plain ints with no range or format applied here, and all start
        /// at 0.
        /// </summary>
        private int auditLogPosition;
        private int auditLogColor;
        private int alarmLogPosition;
        private int alarmLogColor;
        private int batchLogPosition;
        private int batchLogColor;
        private int totalizerLogPosition;
        private int totalizerLogColor;
        private int chartSignaturePosition;
        private int chartSignatureColor;
        /// <summary>
        /// The boolean flags start as false, both on construction and when their element is absent
        /// from the XML.
        /// </summary>
        private bool isConfigChange;
        private bool isDateTimeChange;
        private bool isPowerFailure;
        private bool isPowerRecovery;
        private bool isAllAlarmMessages;
        private bool isAllOperatorMessages;
        private bool isInstrumentChartSignature;
        private bool isAllAuditEvents;
        private bool isAlarmLogAllEventMessages;
        private bool isAlarmLogBatchEvents;
        private bool isAllTotalizerEvents;
        private bool isAllTotalizerTimedEvents;
        private bool isTotalizerResetEvents;

        [XmlElement("AuditLogPosition")]
        public int AuditLogPosition
        {
            get { return auditLogPosition; }
            set { auditLogPosition = value; }
        }

        [XmlElement("AuditLogColor")]
        public int AuditLogColor
        {
            get { return auditLogColor; }
            set { auditLogColor = value; }
        }

        [XmlElement("AlarmLogPosition")]
        public int AlarmLogPosition
        {
            get { return alarmLogPosition; }
            set { alarmLogPosition = value; }
        }

        [XmlElement("AlarmLogColor")]
        public int AlarmLogColor
        {
            get { return alarmLogColor; }
            set { alarmLogColor = value; }
        }

        [XmlElement("BatchLogPosition")]
        public int BatchLogPosition
        {
            get { return batchLogPosition; }
            set { batchLogPosition = value; }
        }

        [XmlElement("BatchLogColor")]
        public int BatchLogColor
        {
            get { return batchLogColor; }
            set { batchLogColor = value; }
        }

        [XmlElement("TotalizerLogPosition")]
        public int TotalizerLogPosition
        {
            get { return totalizerLogPosition; }
            set { totalizerLogPosition = value; }
        }

        [XmlElement("TotalizerLogColor")]
        public int TotalizerLogColor
        {
            get { return totalizerLogColor; }
            set { totalizerLogColor = value; }
        }

        [XmlElement("ChartSignaturePosition")]
        public int ChartSignaturePosition
        {
            get { return chartSignaturePosition; }
            set { chartSignaturePosition = value; }
        }

        [XmlElement("ChartSignatureColor")]
        public int ChartSignatureColor
        {
            get { return chartSignatureColor; }
            set { chartSignatureColor = value; }
        }

        [XmlElement("IsConfigChange")]
        public bool IsConfigChange
        {
            get { return isConfigChange; }
            set { isConfigChange = value; }
        }

        [XmlElement("IsDateTimeChange")]
        public bool IsDateTimeChange
        {
            get { return isDateTimeChange; }
            set { isDateTimeChange = value; }
        }

        [XmlElement("IsPowerFailure")]
        public bool IsPowerFailure
        {
            get { return isPowerFailure; }
            set { isPowerFailure = value; }
        }

        [XmlElement("IsPowerRecovery")]
        public bool IsPowerRecovery
        {
            get { return isPowerRecovery; }
            set { isPowerRecovery = value; }
        }

        [XmlElement("IsAllAlarmMessages")]
        public bool IsAllAlarmMessages
        {
            get { return isAllAlarmMessages; }
            set { isAllAlarmMessages = value; }
        }

        [XmlElement("IsAllOperatorMessages")]
        public bool IsAllOperatorMessages
        {
            get { return isAllOperatorMessages; }
            set { isAllOperatorMessages = value; }
        }

        /// <summary>
        /// The element is IsInstChartSignature, shorter than the property name, so XML written or
        /// read by hand must use that spelling.
        /// </summary>
        [XmlElement("IsInstChartSignature")]
        public bool IsInstrumentChartSignature
        {
            get { return isInstrumentChartSignature; }
            set { isInstrumentChartSignature = value; }
        }

        [XmlElement("IsAllAuditEvents")]
        public bool IsAllAuditEvents
        {
            get { return isAllAuditEvents; }
            set { isAllAuditEvents = value; }
        }

        /// <summary>
        /// The element name IsAllAlarmEventMessages differs in word order from the property
        /// IsAlarmLogAllEventMessages.
        /// </summary>
        [XmlElement("IsAllAlarmEventMessages")]
        public bool IsAlarmLogAllEventMessages
        {
            get { return isAlarmLogAllEventMessages; }
            set { isAlarmLogAllEventMessages = value; }
        }

        /// <summary>
        /// The element name IsBatchEvents drops the AlarmLog part of the property name.
        /// </summary>
        [XmlElement("IsBatchEvents")]
        public bool IsAlarmLogBatchEvents
        {
            get { return isAlarmLogBatchEvents; }
            set { isAlarmLogBatchEvents = value; }
        }

        [XmlElement("IsAllTotalizerEvents")]
        public bool IsAllTotalizerEvents
        {
            get { return isAllTotalizerEvents; }
            set { isAllTotalizerEvents = value; }
        }

        [XmlElement("IsAllTotalizerTimedEvents")]
        public bool IsAllTotalizerTimedEvents
        {
            get { return isAllTotalizerTimedEvents; }
            set { isAllTotalizerTimedEvents = value; }
        }

        [XmlElement("IsTotalizerResetEvents")]
        public bool IsTotalizerResetEvents
        {
            get { return isTotalizerResetEvents; }
            set { isTotalizerResetEvents = value; }
        }
    }
}
