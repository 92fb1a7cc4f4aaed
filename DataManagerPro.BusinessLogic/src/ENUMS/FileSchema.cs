namespace DataManagerPro.BusinessLogic.ENUMS
{

    public static class FileSchema
    {
        /// <summary>
        /// The schema number expected for PRIDERIX log files.
        /// </summary>
        public const int PRIDERIX200LogFileSchema = 8;
    }
}
