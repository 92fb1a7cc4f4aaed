/*
 * Holds one channel's descriptive settings (names and tags, unit, engineering range, type, filter,
 * scale flag, trace color and a selection flag) as a serializable value type with plain get/set
 * properties over private fields. Because it is a struct, assigning it or passing it by value
 * copies every field, so setting a property on a copy leaves the original unchanged.
 * default(ChannelHeader) has null strings, zero numbers, false flags and the zero value of each
 * enum.
 */
using System;

namespace DataManagerPro.BusinessLogic.DTO
{
    /// <summary>
    /// Channel Info Structure
    /// </summary>
    [Serializable]
    public struct ChannelHeader
    {
        private string channelName;
        private string tag;
        private string shortTag;
        private string unit;
        /// <summary>
        /// Nothing relates the low bound to the high bound; any pair of doubles, including low
        /// above high, is stored as given.
        /// </summary>
        private double engRangeLow;
        private double engRangeHigh; 
        private short engRangeDps;
        private string offTag;
        private string onTag;
        private ChannelType channelType;
        private FilterType channelFilterType;
        private bool isLogScale;
        /// <summary>
        /// Stored as a plain int; no color format is applied or checked here.
        /// </summary>
        private int traceColor;
        private bool blnChannelSelected;

        /// <summary>
        /// traceColor
        /// </summary>
        public int TraceColor
        {
            get { return traceColor; }
            set { traceColor = value; }
        }

        /// <summary>
        /// isLogScale
        /// </summary>
        public bool IsLogScale
        {
            get { return isLogScale; }
            set { isLogScale = value; }
        }

        /// <summary>
        /// ChannelFilterType
        /// </summary>
        public FilterType ChannelFilterType
        {
            get { return channelFilterType; }
            set { channelFilterType = value; }
        }

        /// <summary>
        /// Backed by blnChannelSelected and false until set.
        /// </summary>
        public bool ChannelSelected
        {
            get { return blnChannelSelected; }
            set { blnChannelSelected = value; }
        }

        /// <summary>
        /// ChannelName
        /// </summary>
        public string ChannelName
        {
            get { return channelName; }
            set { channelName = value; }
        }
        /// <summary>
        /// Tag and ShortTag are independent strings; neither is derived from the other.
        /// </summary>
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

        /// <summary>
        /// ChannelType
        /// </summary>
        public ChannelType ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }

        /// <summary>
        /// Unit
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// EngRangeLow
        /// </summary>
        public double EngRangeLow
        {
            get { return engRangeLow; }
            set { engRangeLow = value; }
        }

        /// <summary>
        /// EngRangeHigh
        /// </summary>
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
        /// <summary>
        /// OffTag
        /// </summary>
        public string OffTag
        {
            get { return offTag; }
            set { offTag = value; }
        }

        /// <summary>
        /// OnTag
        /// </summary>
        public string OnTag
        {
            get { return onTag; }
            set { onTag = value; }
        }
    }
}
