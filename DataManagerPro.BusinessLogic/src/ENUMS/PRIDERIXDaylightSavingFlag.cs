namespace DataManagerPro.BusinessLogic.ENUMS
{
    /// <summary>
    /// The daylight-saving marker of a PRIDERIX binary block, as the hex text of its four bytes:
    /// C0 00 00 00 marks standard time, a first byte starting D daylight saving.
    /// </summary>
    public static class PRIDERIXDaylightSavingFlag
    {
        public const string DaylightSavingDisabled = "C0000000";
        public const string DaylightSavingEnabled = "D";
        public const string DaylightSavingInvalid = "Invalid";
    }
}
