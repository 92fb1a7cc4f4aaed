/*
 * Reads and writes the BatchLog table in BatchData.mdb through OleDb. Most methods open a
 * connection through DatabaseManager, run one command, close the connection and keep no state
 * between calls. Queries fill a DataTable through an adapter, and deletes run ExecuteNonQuery. The
 * insert path passes its own open connection to IsBatchLogRecordExists for each record, so a
 * record is added only when no row matches it on date, instrument, event, process group and batch
 * number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using DataManagerPro.DataAccess.DTO;
using System.Globalization;
using System.Windows.Forms;

namespace DataManagerPro.DataAccess
{
    /// <summary>
    /// All members are static and the class holds no fields, so every call works on its own
    /// connection.
    /// </summary>
    public class BatchData
    {

        /// <summary>
        /// Get the distinct Instruments
        /// </summary>
        /// <returns></returns>
        public static DataTable GetBatchInstrumentfromDb() // Batch Instrument
        {
            var connection = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);
            var command = connection.CreateCommand();
            // Grouping on both columns gives one row per distinct instrument and process group
            // pair. For example, one instrument logged under two process groups yields two rows.
            command.CommandText = "SELECT instrument,processgroup  FROM batchlog group by instrument, processgroup";
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);
            DataTable dt = new DataTable();
            adapter.Fill(dt);
            connection.Close();
            return dt;
        }

        /// <summary>
        /// deletes the batch log records up to the date time
        /// </summary>
        /// <param name="dateTime"></param>
        public static void DeleteOlderThanForBatch(DateTime dateTime)
        {
            OleDbConnection con = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);

            OleDbCommand cmd = new OleDbCommand();
            // OleDb binds the ? placeholders by position, so the parameter name is not used for
            // binding. The only parameter here fills the single ? below.
            OleDbParameter dateTimeParam = new OleDbParameter("datetime", OleDbType.Date);
            dateTimeParam.Value = dateTime;
            cmd.Parameters.Add(dateTimeParam);
            // The comparison is <=, so rows stamped exactly at dateTime are deleted as well as
            // older ones.
            cmd.CommandText = "Delete from BatchLog where DateTime1 <=?";
            cmd.Connection = con;

            cmd.ExecuteNonQuery();
            DatabaseManager.CloseDatabaseConnection(con);
        }

        /// <summary>
        /// gets the start batches
        /// </summary>
        /// <returns></returns>
        public static DataTable GetStartBatches()
        {
            OleDbConnection conn = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);

            var command = conn.CreateCommand();
            // Only rows whose event is exactly 'Start' are returned, ordered by DateTime1
            // ascending so the earliest start comes first.
            command.CommandText = "SELECT * FROM BatchLog where event='Start' order by DateTime1";
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);
            DataTable dt = new DataTable();
            adapter.Fill(dt);

            DatabaseManager.CloseDatabaseConnection(conn);

            return dt;
        }

        /// <summary>
        /// gets the stop batches
        /// </summary>
        /// <returns></returns>
        public static DataTable GetStopBatches()
        {
            OleDbConnection conn = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);

            var command = conn.CreateCommand();
            command.CommandText = "SELECT * FROM BatchLog where event='Stop' order by DateTime1";
            OleDbDataAdapter adapter = new OleDbDataAdapter(command);
            DataTable dt = new DataTable();
            // Setting the invariant locale makes culture-sensitive work on this table, such as
            // sorting, filtering and string comparison, behave the same on every machine.
            // GetStartBatches does not set it, so its table uses the default locale.
            dt.Locale = CultureInfo.InvariantCulture;
            adapter.Fill(dt);

            DatabaseManager.CloseDatabaseConnection(conn);

            return dt;
        }

        /// <summary>
        /// deletes the batch files from database
        /// </summary>
        /// <param name="deleteQuery"></param>
        public static void DeleteBatchFilesFromDatabase(string deleteQuery)
        {
            OleDbConnection conn = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);

            OleDbCommand command = new OleDbCommand();
            // The caller supplies the whole SQL statement, which runs exactly as given with no
            // parameters bound.
            command.CommandText = deleteQuery;
            command.Connection = conn;
            command.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// deletes batch file from database
        /// </summary>
        /// <param name="deleteQuery"></param>
        /// <param name="instrument"></param>
        public static void DeleteBatchFilesFromDatabase(string deleteQuery, string instrument)
        {
            OleDbConnection conn = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);

            OleDbCommand command = new OleDbCommand();
            // The caller's query must contain exactly one ? placeholder, and it receives the
            // instrument value.
            OleDbParameter instrumentParam = new OleDbParameter("instrument", OleDbType.VarChar);
            instrumentParam.Value = instrument;
            command.Parameters.Add(instrumentParam);
            command.CommandText = deleteQuery;
            command.Connection = conn;
            command.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        /// deletes the batch files 
        /// </summary>
        /// <param name="deleteQuery"></param>
        /// <param name="instrument"></param>
        /// <param name="processgroup"></param>
        public static void DeleteBatchFilesFromDatabase(string deleteQuery, string instrument,string processgroup)
        {
            OleDbConnection conn = DatabaseManager.OpenDatabaseConnection("BatchData.mdb", true);

            OleDbCommand command = new OleDbCommand();
            // Parameters bind by the order they are added, not by name, so the query's first ?
            // must take the instrument and its second ? the process group.
            OleDbParameter instrumentParam = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter processgroupparam = new OleDbParameter("processGroup",OleDbType.VarChar);
            instrumentParam.Value = instrument;
            command.Parameters.Add(instrumentParam);
            processgroupparam.Value = processgroup;
            command.Parameters.Add(processgroupparam);
            command.CommandText = deleteQuery;
            command.Connection = conn;
            command.ExecuteNonQuery();
            conn.Close();
        }

        /// <summary>
        ///  inserts the batchLogFile to database
        /// </summary>
        /// <param name="batchFileDetailInfolist"></param>
        public static void InsertBacthLogfiletoDb(List<BatchFileDetailInfo> batchFileDetailInfolist)
        {
            var command = new OleDbCommand();
            // This method opens its connection with OpenBatchDatabaseConnection, not
            // OpenDatabaseConnection("BatchData.mdb", true) as the other methods do.
            OleDbConnection conn = DatabaseManager.OpenBatchDatabaseConnection();
            // creat the paramaters

            OleDbParameter paraDateTime = new OleDbParameter("datetime", OleDbType.Date);
            OleDbParameter paraDateInstrument = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter paraDateEvent = new OleDbParameter("event", OleDbType.VarChar);
            OleDbParameter paraDateGroup = new OleDbParameter("group", OleDbType.VarChar);

            OleDbParameter paraDateField1Title = new OleDbParameter("field1Title", OleDbType.VarChar);
            OleDbParameter paraDateField1 = new OleDbParameter("field1", OleDbType.VarChar);
            OleDbParameter paraDateField2Title = new OleDbParameter("field2Title", OleDbType.VarChar);
            OleDbParameter paraDateField2 = new OleDbParameter("field2", OleDbType.VarChar);
            OleDbParameter paraDateField3Title = new OleDbParameter("field3Title", OleDbType.VarChar);
            OleDbParameter paraDateField3 = new OleDbParameter("field3", OleDbType.VarChar);

            OleDbParameter paraDateBatch = new OleDbParameter("batch", OleDbType.VarChar);
            OleDbParameter paraDateOperato = new OleDbParameter("operator", OleDbType.VarChar);
            OleDbParameter paraDateScreenInterval = new OleDbParameter("screenInterval", OleDbType.VarChar);

            OleDbParameter paraDateDs = new OleDbParameter("DS", OleDbType.VarChar);

            // The order of these Add calls sets which value fills which ? in the insert statement.
            // Index 2 is the event and index 3 is the group, and the loop below writes by those
            // same indexes.
            command.Parameters.Add(paraDateTime);
            command.Parameters.Add(paraDateInstrument);
            command.Parameters.Add(paraDateEvent);
            command.Parameters.Add(paraDateGroup);

            command.Parameters.Add(paraDateField1Title);
            command.Parameters.Add(paraDateField1);
            command.Parameters.Add(paraDateField2Title);
            command.Parameters.Add(paraDateField2);
            command.Parameters.Add(paraDateField3Title);
            command.Parameters.Add(paraDateField3);
            command.Parameters.Add(paraDateBatch);
            command.Parameters.Add(paraDateOperato);
            command.Parameters.Add(paraDateScreenInterval);
            command.Parameters.Add(paraDateDs);

            command.Connection = conn;
            // The statement has no column list, so its values fill the table's columns in table
            // order. Fourteen come from parameters and the fifteenth, the last column, always gets
            // the literal -1.
            command.CommandText = "insert into batchlog values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,-1)";

            // One command and parameter set serve every record. Each pass overwrites the values
            // before executing, so nothing carries over from the previous record.
            foreach (BatchFileDetailInfo bP in batchFileDetailInfolist)
            {
                // An InvalidOperationException or OleDbException for one record is swallowed, that
                // record is silently left out, and the loop goes on to the next. The caller gets
                // no sign of which records failed.
                try
                {
                    // The check runs on the same open connection, so it also sees rows inserted
                    // earlier in this loop. If the list holds the same record twice, the second
                    // copy finds the first and is skipped. A record that matches an existing row
                    // on these five fields but differs only in the field, operator or interval
                    // values is also treated as existing and not inserted.
                    if (!IsBatchLogRecordExists(conn, bP.BatchLogDate, bP.Instrument, bP.Group, bP.Event, bP.Batch))
                    {
                        command.Parameters[0].Value = bP.BatchLogDate;
                        command.Parameters[1].Value = bP.Instrument;
                        command.Parameters[2].Value = bP.Event;
                        command.Parameters[3].Value = bP.Group;

                        command.Parameters[4].Value = bP.Field1Title;
                        command.Parameters[5].Value = bP.Field1;
                        command.Parameters[6].Value = bP.Field2Title;
                        command.Parameters[7].Value = bP.Field2;
                        command.Parameters[8].Value = bP.Field3Title;
                        command.Parameters[9].Value = bP.Field3;
                        command.Parameters[10].Value = bP.Batch;
                        command.Parameters[11].Value = bP.Operator;
                        command.Parameters[12].Value = bP.ScreenInterval;
                        command.Parameters[13].Value = bP.DS;

                        command.ExecuteNonQuery();
                    }
                }
                catch(InvalidOperationException)
                {
                }
                catch(OleDbException)
                {
                }

            }

            // The connection is closed only after every record has been tried.
            conn.Close();
        }

        /// <summary>
        /// checks if the batch log record exists in the database
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="batchDate"></param>
        /// <param name="instrument"></param>
        /// <param name="processGroup"></param>
        /// <param name="event1"></param>
        /// <param name="batchNo"></param>
        /// <returns></returns>
        public static bool IsBatchLogRecordExists(OleDbConnection connection, DateTime batchDate
            , string instrument,string processGroup,string event1,string batchNo)
        {
            // The caller must pass an open connection, and this method neither opens nor closes
            // it.
            var command = new OleDbCommand();
            OleDbParameter paraDatetime = new OleDbParameter("datetime", OleDbType.Date);
            OleDbParameter paraDateIntrument = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter paraDateEvent = new OleDbParameter("event", OleDbType.VarChar);
            OleDbParameter paraDateProcessGroup = new OleDbParameter("group", OleDbType.VarChar);
            OleDbParameter paraDateBatch = new OleDbParameter("batch", OleDbType.VarChar);

            // These are added in the order of the placeholders in the query below: date,
            // instrument, event, process group, batch number. Event comes before process group
            // here, the reverse of this method's own parameter list.
            command.Parameters.Add(paraDatetime);
            command.Parameters.Add(paraDateIntrument);
            command.Parameters.Add(paraDateEvent);
            command.Parameters.Add(paraDateProcessGroup);
            command.Parameters.Add(paraDateBatch);

            command.Connection = connection;
            command.CommandText = "select count(*) from batchlog where DateTime1=? and instrument=? and event=? and ProcessGroup=? and BatchNo=?";
            paraDatetime.Value = batchDate;
            paraDateIntrument.Value = instrument;
            paraDateEvent.Value = event1;
            paraDateProcessGroup.Value = processGroup;
            paraDateBatch.Value = batchNo;
            try
            {
                // ExecuteScalar returns the single count(*) value as an object.
                Object o = command.ExecuteScalar();

                // The count is turned into text and parsed as an integer, so a count of 2 becomes
                // "2" and then 2, and the method returns true.
                var count = int.Parse(o.ToString(), CultureInfo.InvariantCulture);

                if (count > 0)
                {
                    return true;
                }

                return false;

            }
            catch
            {
                // Any failure, such as a closed connection, a query error or a null result, is
                // reported as false. The insert loop then treats the record as absent and tries to
                // insert it.
                return false;
            }
        }
    }
}
