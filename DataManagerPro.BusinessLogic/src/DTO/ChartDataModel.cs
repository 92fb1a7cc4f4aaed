#region REFERENCES

using System;
using System.Collections;

#endregion

namespace DataManagerPro.BusinessLogic.DTO
{
    [Serializable]
    public struct ChartData
    {
        /// <summary>
        /// The two bounds are doubles rather than DateTime, holding numeric chart X-axis values.
        /// </summary>
        public ArrayList chartList;

        /// <summary>
        ///     Minimum value for the X-axis to be displayed
        /// </summary>
        public double chartStartTime;

        /// <summary>
        ///     Maximum value for the X-axis to be displayed
        /// </summary>
        public double chartEndTme;

        public SerializableObjects serializableObject;
    }


    /// <summary>
    /// Each ArrayList holds one entry per zoom step, and matching indices describe the same step.
    /// </summary>
    public struct XZoomDetails
    {
        public ArrayList NoOfPoints;
        public ArrayList ZoomLevel;
        public bool IsScrolledAfterZoom;
        public ArrayList xMin;
        public ArrayList xMax;
        public ArrayList yMin;
        public ArrayList yMax;
        public ArrayList HZoomEnabled;
        public ArrayList VZoomEnabled;
        public ArrayList PanningEnabled;
    }
}
