// Stand-in for the COM library "Microsoft Jet and Replication Objects" (JRO), as 006
// DatabaseManager.CompactDatabase uses it: JetEngine.CompactDatabase copies the database named by
// the source connection string's Data Source, compacted, to the destination's Data Source (both
// SQLite files, see stubs/Jet). Like Jet it fails, with a COMException, if the destination exists
// or the source is missing.
using System.IO;
using System.Runtime.InteropServices;
using Jet;

namespace JRO
{
    public interface JetEngine
    {
        void CompactDatabase(string SourceConnection, string Destconnection);
    }

    public class JetEngineClass : JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string destination = new OleDbConnection(Destconnection).DataSource;
            if (File.Exists(destination))
                throw new COMException("Database already exists.", unchecked((int)0x80004005));
            using (var source = new OleDbConnection(SourceConnection))
            {
                try
                {
                    source.Open();
                    OleDbCommand vacuum = source.CreateCommand();
                    vacuum.CommandText = "VACUUM INTO ?";
                    vacuum.Parameters.AddWithValue("destination", destination);
                    vacuum.ExecuteNonQuery();
                }
                catch (OleDbException e)
                {
                    throw new COMException(e.Message, e.ErrorCode);
                }
            }
        }
    }
}
