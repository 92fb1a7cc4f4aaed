using System.Data;
using System.Data.OleDb;

namespace DataManagerPro.DataAccess
{
    /// <summary>
    /// This class represents structure.mdb, the byte layouts of the binary file schemas.
    /// </summary>
    public static class StructureDatabase
    {
        /// <summary>
        /// Gets every FileStructure row; callers pick the row of a schema and data type.
        /// </summary>
        public static DataTable GetFileStructureDetailsFromDb()
        {
            OleDbConnection structureConnection = DatabaseManager.OpenDatabaseConnection("structure.mdb", true);
            DataTable fileStructureTable = new DataTable();
            new OleDbDataAdapter("select * from FileStructure", structureConnection).Fill(fileStructureTable);
            DatabaseManager.CloseDatabaseConnection(structureConnection);
            return fileStructureTable;
        }
    }
}
