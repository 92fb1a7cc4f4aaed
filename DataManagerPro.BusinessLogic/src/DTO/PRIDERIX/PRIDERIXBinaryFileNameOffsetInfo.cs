/*
 * Holds index and length constants. Index 38 is 32 plus the single-digit length 6, the first
 * position past the shorter name.
 */
#region Reference


#endregion

namespace DataManagerPro.BusinessLogic.DTO.PRIDERIX
{
    public static class PRIDERIXBinaryFileNameOffsetInfo
    {
        public const int ChannelNameStartIndex = 32;
        public const int ChannelNameIndexforDigitCount = 38;
        public const int ChannelNameLengthTwoDigit = 7;
        public const int ChannelNameLengthSingleDigit = 6;
    }
}
