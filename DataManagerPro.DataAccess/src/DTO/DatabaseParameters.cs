using System;

namespace DataManagerPro.DataAccess.DTO
{
    /// <summary>
    /// Where the databases and the archive live, as stored in the settings database. The
    /// program loads them at start; DatabaseManager.SaveDBLocation changes them.
    /// </summary>
    public static class DatabaseParameters
    {
        public static string databaseLocation;
        public static string databaseBackupLocation;
        public static string databaseLocationUserName;
        public static string databaseLocationPassword;
        public static string backupLocationUserName;
        public static string backupLocationPassword;

        public static readonly string settingsCommonDatabasePath =
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\DataManagerPro\settings.mdb";

        public const string CommonDbPassword = "<database-password>";

        public static string DbLocation
        {
            get { return databaseLocation; }
        }
    }
}
