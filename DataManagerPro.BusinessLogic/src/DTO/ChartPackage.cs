/*
 * A serializable bundle of what one chart needs: serialized objects, CSV lines, audit, alarm and
 * totalizer log rows, signatures, a version string and a checksum flag.
 */
#region Reference

using System;
using System.Collections;

#endregion

namespace DataManagerPro.BusinessLogic.DTO
{
    #region Reference

    #endregion

    [Serializable]
    public struct ChartPackage
    {
        public SerializableObjects serializableObjects;
        public ArrayList csvLines;
        public ArrayList auditLogData;
        public ArrayList alarmLogData;
        public ArrayList totalizerLogData;
        public ArrayList chartSignatures;
        public int slowestSampleRate;
        public String version;
        public bool isCheckSumValid;
    }
}
