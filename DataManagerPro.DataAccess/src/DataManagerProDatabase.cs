using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using DataManagerPro.DataAccess.DTO;

namespace DataManagerPro.DataAccess
{
    /// <summary>
    /// This class represents the FileDetails table of DataManagerPro.mdb: the imported files of
    /// each instrument, process group and channel, with their file names relative to the database
    /// location.
    /// </summary>
    public static class DataManagerProDatabase
    {
        private const string FileKey = "InstrumentSerialNumber=? and InstrumentTag=? and ProcessGroup=?";

        /// <summary>
        /// A command on a new connection to DataManagerPro.mdb, its values bound to the ? placeholders in order.
        /// </summary>
        private static OleDbCommand NewCommand(string sql, object[] values)
        {
            OleDbCommand command = new OleDbCommand(sql, DatabaseManager.OpenDatabaseConnection());
            foreach (object value in values)
            {
                command.Parameters.AddWithValue("?", value);
            }
            return command;
        }

        private static DataTable Select(string query, params object[] values)
        {
            OleDbCommand command = NewCommand(query, values);
            DataTable dataTable = new DataTable();
            new OleDbDataAdapter(command).Fill(dataTable);
            DatabaseManager.CloseDatabaseConnection(command.Connection);
            return dataTable;
        }

        /// <summary>
        /// Runs the statement and returns the affected row count.
        /// </summary>
        private static int Execute(string statement, params object[] values)
        {
            OleDbCommand command = NewCommand(statement, values);
            int affectedRows = command.ExecuteNonQuery();
            DatabaseManager.CloseDatabaseConnection(command.Connection);
            return affectedRows;
        }

        /// <summary>
        /// Gets the files of one channel, file name first, oldest first.
        /// </summary>
        public static DataTable GetFilesForSelectedChannel(string instrumentTag, string instrumentSerialNumber, string processGroup, string channelTag, string channelName)
        {
            return Select("select FileName from FileDetails where InstrumentTag=? and InstrumentSerialNumber=? and ProcessGroup=? and ChannelTag=? and ChannelName=? order by StartTime",
                instrumentTag, instrumentSerialNumber, processGroup, channelTag, channelName);
        }

        /// <summary>
        /// Gets the files of one process group, the file name at index 4.
        /// </summary>
        public static DataTable GetSelectedFileDetails(string instrumentTag, string instrumentSerialNumber, string processGroup)
        {
            return Select("select InstrumentTag, InstrumentSerialNumber, ProcessGroup, ChannelTag, FileName, ChannelName from FileDetails where InstrumentTag=? and InstrumentSerialNumber=? and ProcessGroup=? order by StartTime",
                instrumentTag, instrumentSerialNumber, processGroup);
        }

        /// <summary>
        /// Gets the names of the files whose data ends at or before the given time.
        /// </summary>
        public static DataTable GetFileList(DateTime dateTime)
        {
            return Select("select FileName from FileDetails where EndTime <= ?", dateTime);
        }

        public static void DeleteOlderThanSelectedTime(DateTime dateTime)
        {
            Execute("delete from FileDetails where EndTime <= ?", dateTime);
        }

        public static void DeleteEntireDatabase()
        {
            Execute("delete from FileDetails");
        }

        public static void DeleteFilesForSelectedInstruments(string instrumentTag, string instrumentSerialNumber)
        {
            Execute("delete from FileDetails where InstrumentTag=? and InstrumentSerialNumber=?", instrumentTag, instrumentSerialNumber);
        }

        public static void DeleteFilesForSelectedProcessGroups(string instrumentTag, string processGroup, string instrumentSerialNumber)
        {
            Execute("delete from FileDetails where " + FileKey, instrumentSerialNumber, instrumentTag, processGroup);
        }

        /// <summary>
        /// Deletes the rows of one file and returns how many there were.
        /// </summary>
        public static int DeleteFilesFromDatabase(string instrumentSerialNumber, string instrumentTag, string processGroup, string fileName)
        {
            return Execute("delete from FileDetails where " + FileKey + " and FileName=?", instrumentSerialNumber, instrumentTag, processGroup, fileName);
        }

        /// <summary>
        /// Deletes the row of one channel of a file and returns how many there were.
        /// </summary>
        public static int DeleteFilesFromDatabase(string instrumentSerialNumber, string instrumentTag, string processGroup, string fileName, string channelName)
        {
            return Execute("delete from FileDetails where " + FileKey + " and FileName=? and ChannelName=?", instrumentSerialNumber, instrumentTag, processGroup, fileName, channelName);
        }

        /// <summary>
        /// Deletes the rows of a file whose channel name or channel tag matches (a log's rows have a
        /// name and an empty tag) and returns how many there were.
        /// </summary>
        public static int DeleteFilesFromDatabase(string instrumentSerialNumber, string instrumentTag, string processGroup, string fileName, string channelName, string channelTag)
        {
            return Execute("delete from FileDetails where " + FileKey + " and FileName=? and (ChannelName=? or ChannelTag=?)", instrumentSerialNumber, instrumentTag, processGroup, fileName, channelName, channelTag);
        }

        /// <summary>
        /// Runs the caller's query, whose five ? placeholders take serial number, instrument tag,
        /// process group and two channel values.
        /// </summary>
        public static DataTable GetFileNameFromFileDetails(string query, string instrumentSerialNumber, string instrumentTag, string processGroup, string channel1, string channel2)
        {
            return Select(query, instrumentSerialNumber, instrumentTag, processGroup, channel1, channel2);
        }

        public static DataTable GetInstrumentObjectTreefromDB(string query)
        {
            return Select(query);
        }

        /// <summary>
        /// Records the imported files. A new file of a channel is added; a file that the channel
        /// already has (the same start time) is updated when it now ends later, or always when
        /// update is set.
        /// </summary>
        public static void ImportFileDetailToDataBase(List<FileDetailInfo> fileDetailInfoList, bool update)
        {
            const string channelKey = FileKey + " and ChannelName=? and ChannelTag=? and StartTime like ?";
            foreach (FileDetailInfo fileDetailInfo in fileDetailInfoList)
            {
                object[] key = { fileDetailInfo.InstrumentSerialNumber, fileDetailInfo.InstrumentTag, fileDetailInfo.ProcessGroup,
                                   fileDetailInfo.ChannelName, fileDetailInfo.ChannelTag, fileDetailInfo.RecordStartDate };
                DataTable existing = update ? null : Select("select EndTime from FileDetails where " + channelKey, key);
                if (existing != null && existing.Rows.Count == 0)
                {
                    Execute("insert into FileDetails(InstrumentSerialNumber,InstrumentTag,ProcessGroup,ChannelName,ChannelTag,FileName,StartTime,EndTime,IsValid) values(?,?,?,?,?,?,?,?,?)",
                        fileDetailInfo.InstrumentSerialNumber, fileDetailInfo.InstrumentTag, fileDetailInfo.ProcessGroup, fileDetailInfo.ChannelName,
                        fileDetailInfo.ChannelTag, fileDetailInfo.FileName, fileDetailInfo.RecordStartDate, fileDetailInfo.RecordEndDate, fileDetailInfo.FileSignatureInfo);
                }
                else if (existing == null || fileDetailInfo.RecordEndDate > Convert.ToDateTime(existing.Rows[0][0]))
                {
                    var values = new List<object> { fileDetailInfo.RecordEndDate, fileDetailInfo.FileName };
                    values.AddRange(key);
                    Execute("update FileDetails set EndTime=?, FileName=? where " + channelKey, values.ToArray());
                }
            }
        }
    }
}
