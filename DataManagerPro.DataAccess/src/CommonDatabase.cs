using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using System.Data.OleDb;
using System.Data;
using System.Globalization;

namespace DataManagerPro.DataAccess
{
    /// <summary>
    /// This class represents tables associated with common.mdb
    /// </summary>
    public class CommonDatabase
    {
        /// <summary>
        ///  This method deletes chart signature from chartsignature table based on deleteQuery.
        /// </summary>
        /// <param name="deleteQuery">contains sql delete query.</param>
        public static void DeleteChartSignature(string deleteQuery)
        {
            // The caller's SQL text runs as given, so it decides which rows are deleted.
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand deleteCommand = new OleDbCommand();
            deleteCommand.CommandText = deleteQuery;
            deleteCommand.Connection = commonConnection;

            deleteCommand.ExecuteNonQuery();

            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        /// This method deletes chart signature from chartsignature table based on serialNumber, instrumentTag,
        /// processGroup and channelTag.
        /// </summary>
        /// <param name="serialNumber">contains the serialNumber.</param>
        /// <param name="instrumentTag">contains instrumentTag.</param>
        /// <param name="processGroup">contains processGroup.</param>
        /// <param name="channelTag">contains channelTag</param>

        public static void DeleteChartSignature(string serialNumber, string instrumentTag, string processGroup, string channelTag)
        {
            OleDbCommand deleteCommand = new OleDbCommand();
            OleDbParameter parameterserialNumber = new OleDbParameter("serialNumber", OleDbType.VarChar);
            OleDbParameter parameterInstrumentTag = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter parameterProcessGroup = new OleDbParameter("processGroup", OleDbType.VarChar);
            OleDbParameter parameterchannelTag = new OleDbParameter("channelTag", OleDbType.VarChar);

            parameterserialNumber.Value = serialNumber;
            deleteCommand.Parameters.Add(parameterserialNumber);

            parameterInstrumentTag.Value = instrumentTag;
            deleteCommand.Parameters.Add(parameterInstrumentTag);

            parameterProcessGroup.Value = processGroup;
            deleteCommand.Parameters.Add(parameterProcessGroup);

            parameterchannelTag.Value = channelTag;
            deleteCommand.Parameters.Add(parameterchannelTag);

            // Placeholders bind by position, so the parameters must be added in the order serial
            // number, instrument tag, process group, channel tag. Their names do not matter to
            // Jet.
            deleteCommand.CommandText = "Delete from ChartSignature where instrumentserialnumber = ? and InstrumentTag=? and ProcessGroup=? and ChannelTag=?";

            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);

            deleteCommand.Connection = commonConnection;

            deleteCommand.ExecuteNonQuery();

            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        /// This method deletes chart signature from chartsignature table based on serialNumber, instrumentTag,
        /// processGroup.
        /// </summary>
        /// <param name="serialNumber">contains the serialNumber</param>
        /// <param name="instrumentTag">contains instrumentTag</param>
        /// <param name="processGroup">contains processGroup</param>
        public static void DeleteChartSignature(string serialNumber, string instrumentTag, string processGroup)
        {
            OleDbCommand deleteCommand = new OleDbCommand();
            OleDbParameter parameterserialNumber = new OleDbParameter("serialNumber", OleDbType.VarChar);
            OleDbParameter parameterInstrumentTag = new OleDbParameter("instrument", OleDbType.VarChar);
            OleDbParameter parameterProcessGroup = new OleDbParameter("processGroup", OleDbType.VarChar);

            parameterserialNumber.Value = serialNumber;
            deleteCommand.Parameters.Add(parameterserialNumber);

            parameterInstrumentTag.Value = instrumentTag;
            deleteCommand.Parameters.Add(parameterInstrumentTag);

            parameterProcessGroup.Value = processGroup;
            deleteCommand.Parameters.Add(parameterProcessGroup);

            // This is the same positional binding without the channel filter, so it deletes every
            // channel of the group.
            deleteCommand.CommandText = "Delete from ChartSignature where instrumentserialnumber = ? and InstrumentTag=? and ProcessGroup=?";

            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);

            deleteCommand.Connection = commonConnection;

            deleteCommand.ExecuteNonQuery();

            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        /// This method deletes chart signature from chartsignature table based on serialNumber and 
        /// instrument tag.
        /// </summary>
        /// <param name="serialNumber">contains serialNumber</param>
        /// <param name="instrumentTag">contains instrumentTag</param>
        public static void DeleteChartSignature(string serialNumber, string instrumentTag)
        {
            OleDbCommand deleteCommand = new OleDbCommand();
            OleDbParameter parameterserialNumber = new OleDbParameter("serialNumber", OleDbType.VarChar);
            OleDbParameter parameterInstrumentTag = new OleDbParameter("instrument", OleDbType.VarChar);

            parameterserialNumber.Value = serialNumber;
            deleteCommand.Parameters.Add(parameterserialNumber);

            parameterInstrumentTag.Value = instrumentTag;
            deleteCommand.Parameters.Add(parameterInstrumentTag);

            // It deletes all chart signatures of the instrument across every process group and
            // channel.
            deleteCommand.CommandText = "Delete from ChartSignature where instrumentserialnumber = ? and InstrumentTag=? ";

            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);

            deleteCommand.Connection = commonConnection;

            deleteCommand.ExecuteNonQuery();

            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        /// This method updates days in scheduletimeanddays table.
        /// </summary>
        public static void UpdateDatabase()
        {
            OleDbConnection commonConnection;
            try
            {
                commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
                // Day names stored as text are rewritten to the digits 0 to 6, with Sunday as 0,
                // matching the numbering used in the DayofWeek filter of GetGarreriaSchedules. Each
                // statement only touches rows still holding a name, so running this again changes
                // nothing.
                string updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '0' where DayOfWeek='Sunday'";
                OleDbCommand command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables
                command.ExecuteNonQuery();

                updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '1' where DayOfWeek='Monday'";
                command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables
                command.ExecuteNonQuery();

                updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '2' where DayOfWeek='Tuesday'";
                command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables
                command.ExecuteNonQuery();

                updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '3' where DayOfWeek='Wednesday'";
                command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables
                command.ExecuteNonQuery();

                updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '4' where DayOfWeek='Thursday'";
                command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables
                command.ExecuteNonQuery();

                updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '5' where DayOfWeek='Friday'";
                command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables
                command.ExecuteNonQuery();

                updateScheduleTimeandDays = "update ScheduleTimeandDays set DayOfWeek = '6' where DayOfWeek='Saturday'";
                command = new OleDbCommand(updateScheduleTimeandDays, commonConnection);

                // moves changes that were made to the appropriate tables                          
                command.ExecuteNonQuery();

                // Any failure is swallowed, leaving earlier updates applied and later ones not,
                // with the connection still open.
                commonConnection.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets details about time synchronization of recorder from time synchronization configuration database.
        /// </summary>
        /// <returns>Return's time synchronization schedule details</returns>
        public static DataTable GetTimeSyncDetails()
        {
            DataTable timeSyncDetails = new DataTable();
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand cmd = commonConnection.CreateCommand();
            cmd.CommandText = "SELECT Recorder_IP, Port, Frequency,On1,At1,User_Name,Password FROM RecorderTimeSync";
            OleDbDataAdapter timeSyncAdapter = new OleDbDataAdapter(cmd);
            timeSyncDetails = new DataTable();
            timeSyncAdapter.Fill(timeSyncDetails);
            DatabaseManager.CloseDatabaseConnection(commonConnection);
            return timeSyncDetails;
        }

        /// <summary>
        /// Saves the time sync data to Commmon database
        /// </summary>
        /// <param name="recordTimeSyncParamenters">The recorder IP, port, frequency, on, at, user name and password of the schedule</param>
        /// <returns>Returns a bool flag with a true if succesfull and false otherwise</returns>
        public static bool AddTimeSyncSchedule(List<string> recordTimeSyncParamenters)
        {
            bool isSavedSuccessfully;

            // The port arrives as text at index 1 and is converted first, so a non-numeric port
            // throws before the connection is opened.
            int recorderPort = Convert.ToInt32(recordTimeSyncParamenters[1]);
            // Values are positional: the list must hold exactly the seven columns in table order,
            // namely IP, port, frequency, on, at, user name and password.
            string recordTimeSync = "Insert into RecorderTimeSync values(?,?,?,?,?,?,?)";

            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand timeSyncDetails = new OleDbCommand(recordTimeSync, commonConnection);
            // OLE DB binds '?' placeholders by position, not by name, so the Add order must match
            // the column order.
            timeSyncDetails.Parameters.AddWithValue("Recorder_IP", recordTimeSyncParamenters[0]);
            timeSyncDetails.Parameters.AddWithValue("Port", recorderPort);
            timeSyncDetails.Parameters.AddWithValue("Frequency", recordTimeSyncParamenters[2]);
            timeSyncDetails.Parameters.AddWithValue("On1", recordTimeSyncParamenters[3]);
            timeSyncDetails.Parameters.AddWithValue("At1", recordTimeSyncParamenters[4]);
            timeSyncDetails.Parameters.AddWithValue("User_Name", recordTimeSyncParamenters[5]);
            timeSyncDetails.Parameters.AddWithValue("Password", recordTimeSyncParamenters[6]);
            try
            {
                timeSyncDetails.ExecuteNonQuery();
                isSavedSuccessfully = true;
            }
            catch (OleDbException ex)
            {
                // This HRESULT is the generic OLE DB error code, treated here as a duplicate key.
                // Any other OleDbException still returns false but shows no message.
                if (ex.ErrorCode == -2147467259)
                {
                    string message = LanguageStringManager.GetNlsString("instrument_already_exist");
                    string caption = LanguageStringManager.GetNlsString("duplicate_record");
                    MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                isSavedSuccessfully = false;
            }
            finally
            {
                DatabaseManager.CloseDatabaseConnection(commonConnection);
            }

            return isSavedSuccessfully;
        }

        /// <summary>
        /// Deletes Schedule time sync details from SCommon database
        /// </summary>
        /// <param name="port">Port of the recorder</param>
        /// <param name="recorderIp">IP address of the recorder</param>
        public static void DeleteTimeSyncDetails(int port, string recorderIp)
        {
            // The port is an int and is concatenated into the SQL, while the IP is bound as the
            // only positional parameter.
            string deleteTimeSync = "Delete from RecorderTimeSync where Recorder_IP =? and Port =" + port;

            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand timeSyncDeleteCmd = new OleDbCommand(deleteTimeSync, commonConnection);
            timeSyncDeleteCmd.Parameters.AddWithValue("Recorder_IP", recorderIp);
            try
            {
                timeSyncDeleteCmd.ExecuteNonQuery();
                // The connection is closed only on success; after an OleDbException it is left
                // open.
                commonConnection.Close();
            }
            catch (OleDbException oleEx)
            {
                UserMessages.ErrorMessageBox(oleEx.Source + ":" + oleEx.Message);
            }
        }

        /// <summary>
        /// This method gets details from chartsignature table.
        /// </summary>
        /// <returns>details as datatable</returns>
        public static DataTable GetApplicationChartSignature()
        {
            DataTable chsTable = new DataTable();
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbDataAdapter chSignCmd = new OleDbDataAdapter(@"select * from ChartSignature", commonConnection);
            chSignCmd.Fill(chsTable);
            DatabaseManager.CloseDatabaseConnection(commonConnection);
            return chsTable;

        }

        /// <summary>
        /// Gets all schedules from the GARRERIA table.
        /// </summary>
        /// <returns>Returns the GARRERIA table read from common.mdb</returns>
        public static DataTable GetGarreriaSchedules()
        {

            OleDbCommand affectedSchedulesCommand = new OleDbCommand();
            OleDbDataAdapter garreriaDataAdapter = new OleDbDataAdapter();
            DataTable garreriaDataTable = new DataTable();

            affectedSchedulesCommand.CommandText = "select * from GARRERIA";
            affectedSchedulesCommand.Connection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);

            garreriaDataAdapter.SelectCommand = affectedSchedulesCommand;
            garreriaDataAdapter.Fill(garreriaDataTable);

            affectedSchedulesCommand.Connection.Close();
            return garreriaDataTable;
        }

        /// <summary>
        /// Checks whether the instrument is already exist or not.
        /// </summary>
        /// <param name="ip">This contains ip address information about instrumnet</param>
        /// <param name="port"> This contains port information about instrumnet</param>
        /// <returns>true if instrument already exists</returns>
        public static bool CheckIfInstrumentAlreadyExists(string ip, int port)
        {
            string query = "select count(*) from GARRERIA where UnitIPAddress=? and PortNumber = " + port;
            OleDbCommand scheduleCountCommand = new OleDbCommand(query, DatabaseManager.OpenDatabaseConnection("Common.mdb", true));
            scheduleCountCommand.Parameters.AddWithValue("UnitIPAddress", ip);
            string presentSchedulesCount = scheduleCountCommand.ExecuteScalar().ToString();
            // COUNT(*) is read back as text and parsed with the invariant culture, so the result
            // is always a non-negative integer.
            int count = int.Parse(presentSchedulesCount, CultureInfo.InvariantCulture);
            scheduleCountCommand.Connection.Close();
            return count > 0;
        }

        /// <summary>
        /// Deletes selected schedule from GARRERIA table.
        /// </summary>
        /// <param name="scheduleId">This contains id required to perform delete operation on GARRERIA table.</param>
        /// <param name="garreriaDatatable">This contains GARRERIA table which was get from common database.</param>
        public static void DeleteGarreriaSchedules(int scheduleId, ref DataTable garreriaDatatable)
        {
            OleDbDataAdapter garreriaDataAdapter = new OleDbDataAdapter();
            string deleteScheduleQuery = "delete from Garreria where ScheduleId=" + scheduleId;
            OleDbCommand deleteSchedulesCommand = new OleDbCommand(deleteScheduleQuery, DatabaseManager.OpenDatabaseConnection("Common.mdb", true));


            // The row is deleted in the database directly. AcceptChanges then marks every row in
            // the passed table unchanged, so the following Update has no pending changes to send.
            deleteSchedulesCommand.ExecuteNonQuery();
            garreriaDatatable.AcceptChanges();
            garreriaDataAdapter.Update(garreriaDatatable);

            deleteSchedulesCommand.Connection.Close();
        }

        /// <summary>
        /// Deletes days details of the selected schedule from ScheduleTimeandDays table.
        /// </summary>
        /// <param name="scheduleId">This contains id required to delete data from sheduleTime and days table.</param>
        public static void DeleteDaysDetails(int scheduleId)
        {
            try
            {
                string deleteScheduleQuery = "delete from ScheduleTimeandDays where scheduleId=" + scheduleId;
                OleDbCommand deleteSchedulesCommand = new OleDbCommand(deleteScheduleQuery, DatabaseManager.OpenDatabaseConnection("Common.mdb", true));

                deleteSchedulesCommand.ExecuteNonQuery();
                deleteSchedulesCommand.Connection.Close();
            }
            catch (DataException ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
            }
            catch (Exception)
            {
                UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
            }
        }

        /// <summary>
        /// Sets the status of the given instrument while downloading
        /// </summary>
        /// <param name="ipAddress">Ip address of the instrument</param>
        /// <param name="port">port in instrumnet</param>
        /// <param name="status">status of the ipaddress and port combination</param>
        public static void SetDownloadStatus(string ipAddress, int port, int status)
        {
            OleDbConnection commonConnection;
            string UpdateStatus;
            OleDbCommand commnadUpdate;

            try
            {
                commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
                // The connection is opened here only if DatabaseManager handed it back closed.
                if (commonConnection.State == ConnectionState.Closed)
                {
                    commonConnection.Open();
                }

                // Status and port are ints written into the SQL text; the IP is the only bound
                // parameter.
                UpdateStatus = "update GARRERIA set status=" + status.ToString() + " where UnitIpAddress=?"
                                             + " and PortNumber=" + port.ToString();
                commnadUpdate = new OleDbCommand(UpdateStatus, commonConnection);
                commnadUpdate.Parameters.AddWithValue("UnitIpAddress", ipAddress);
                commnadUpdate.ExecuteNonQuery();

                commonConnection.Close();
            }
            catch (Exception ex)
            {
                // Failures are written to a fixed file path that is overwritten each time, and
                // nothing is shown to the user.
                StreamWriter logger = new StreamWriter("C:\\one.txt");
                logger.WriteLine(ex.Message);
                logger.Close();
            }
        }

        /// <summary>
        /// Finds the proper ScheduleID or SettingID by finding the max ID from 
        /// the database. The probability here is that if we get a max ID there 
        /// must already be a record somewhere in the database with that ID. 
        /// </summary>
        /// <param name="tableName">Name of the database table</param>
        /// <param name="fieldName">name of the field</param>
        /// <returns>Returns the max ID found in the database plus one.</returns>
        public static int FindMaxID(string tableName, string fieldName)
        {
            // The table and field names are concatenated into the SQL, so they must be plain
            // identifiers supplied by code.
            string query = "select max(" + fieldName + ") from " + tableName;
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand scheduleCountCommand = new OleDbCommand(query, commonConnection);

            object scheduleCount = null;
            try
            {
                scheduleCount = scheduleCountCommand.ExecuteScalar();
            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
            }
            finally
            {
                DatabaseManager.CloseDatabaseConnection(commonConnection);
            }

            // MAX over an empty table gives DBNull, so the first ID is 1. For example, a maximum
            // of 7 gives 8.
            if (scheduleCount == DBNull.Value)
            {
                return 1;
            }

            // If ExecuteScalar threw, scheduleCount stays null and Convert.ToInt32(null) gives 0,
            // so the method returns 1.
            return Convert.ToInt32(scheduleCount) + 1;
        }

        /// <summary>
        /// This method saves chart signature to table.
        /// </summary>
        public static void SaveChartSignature(int signatureId, string userName, string ptDateTime, string ptVal, string message, SignatureDetails signatureDetails)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbParameter parameterChartSID = new OleDbParameter("SignatureID", OleDbType.Integer);
            OleDbParameter parameterUserName = new OleDbParameter("OperatorName", OleDbType.VarChar);
            OleDbParameter parameterPointDateTime = new OleDbParameter("PointDateTime", OleDbType.Date);
            OleDbParameter parameterPointVal = new OleDbParameter("PointVal", OleDbType.Double);
            OleDbParameter parameterSignatureTime = new OleDbParameter("SignatureTime", OleDbType.Date);
            OleDbParameter parameterMessage = new OleDbParameter("OperatorMessage", OleDbType.VarChar);
            OleDbParameter parameterInstrumentSerialNumber = new OleDbParameter("InstrumentSerialNumber", OleDbType.VarChar);
            OleDbParameter parameterInstrumentTag = new OleDbParameter("InstrumentTag", OleDbType.VarChar);
            OleDbParameter parameterProcessGroup = new OleDbParameter("ProcessGroup", OleDbType.VarChar);
            OleDbParameter parameterChannelTag = new OleDbParameter("ChannelTag", OleDbType.VarChar);

            // Ten positional placeholders are bound in the order the parameters are added below,
            // which must match this column list.
            string query = "Insert into ChartSignature(ChartSignatureID,OperatorID,PointDateTime,PointValue,SignatureDateTime,OperatorMessage,InstrumentSerialNumber,InstrumentTag,ProcessGroup,ChannelTag)values(?,?,?,?,?,?,?,?,?,?)";
            OleDbCommand commonCommand = new OleDbCommand(query, commonConnection);

            commonCommand.Parameters.Add(parameterChartSID);
            commonCommand.Parameters.Add(parameterUserName);
            commonCommand.Parameters.Add(parameterPointDateTime);
            commonCommand.Parameters.Add(parameterPointVal);
            commonCommand.Parameters.Add(parameterSignatureTime);
            commonCommand.Parameters.Add(parameterMessage);
            commonCommand.Parameters.Add(parameterInstrumentSerialNumber);
            commonCommand.Parameters.Add(parameterInstrumentTag);
            commonCommand.Parameters.Add(parameterProcessGroup);
            commonCommand.Parameters.Add(parameterChannelTag);

            parameterChartSID.Value = signatureId;
            parameterUserName.Value = userName;
            // The point time is parsed with the current culture; text it cannot parse throws
            // before the insert and leaves the connection open.
            parameterPointDateTime.Value = Convert.ToDateTime(ptDateTime);
            parameterPointVal.Value = ptVal;
            // The signature time is the local clock at the moment of saving, not a value from the
            // caller.
            parameterSignatureTime.Value = DateTime.Now;
            parameterMessage.Value = message;
            parameterInstrumentSerialNumber.Value = signatureDetails.instrumentSerialNumber;
            parameterInstrumentTag.Value = signatureDetails.instrumentTag;
            parameterProcessGroup.Value = signatureDetails.processGroupName;
            parameterChannelTag.Value = signatureDetails.channelTag;

            try
            {
                commonCommand.ExecuteNonQuery();
            }
            catch (DataException dataEx)
            {
                UserMessages.ErrorMessageBox(dataEx.Message);
            }
            catch (OleDbException databaseEx)
            {
                UserMessages.ErrorMessageBox(databaseEx.Message);
            }
            finally
            {
                DatabaseManager.CloseDatabaseConnection(commonConnection);
            }
        }

        /// <summary>
        /// Sets the downloadStatus flag to 0 once the download process has completed.
        /// </summary>
        /// <param name="status">if status = 0 then its the end of download process</param>
        public static void SetDownloadStatus(int status)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            if (commonConnection.State == ConnectionState.Closed)
            {
                commonConnection.Open();
            }

            // No WHERE clause: this sets the status of every GARRERIA row at once.
            string updateStatus = "update GARRERIA set status=" + status.ToString(CultureInfo.InvariantCulture);
            OleDbCommand commnadUpdate = new OleDbCommand(updateStatus, commonConnection);

            try
            {
                commnadUpdate.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
            }
            finally
            {
                commonConnection.Close();
            }
        }

        /// <summary>
        /// Get the list of schedules that are configured to run on program start
        /// </summary>
        /// <returns>returns the data table with the list of instruments</returns>
        public static DataTable GetSchedulesConfiguredToRunOnProgramStart()
        {
            DataTable garreriaDataTable = new DataTable();
            try
            {
                OleDbConnection connectionAtSchedule = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
                // A null connection gives an empty table instead of an exception.
                if (connectionAtSchedule == null)
                {
                    return garreriaDataTable;
                }

                // OnProgramStart is a Yes/No field compared with the Jet literal Yes.
                string query = "Select ScheduleName, InstrumentTag,  InstrumentType, UnitIPAddress, PortNumber, UserName, InstrumentPassword from garreria where OnProgramStart=Yes";
                OleDbCommand garreriaSchedulesCommand = new OleDbCommand(query, connectionAtSchedule);
                OleDbDataAdapter autoSchedule = new OleDbDataAdapter(garreriaSchedulesCommand);
                autoSchedule.Fill(garreriaDataTable);
                connectionAtSchedule.Close();
            }
            catch (OleDbException)
            {
            }

            return garreriaDataTable;
        }

        /// <summary>
        ///  Get the list of schedules that are configured to run 
        /// </summary>
        /// <returns>returns the data table with the list of instruments</returns>
        public static DataTable GetSchedulesConfiguredToRun()
        {
            DataTable garreriaDataTable = new DataTable();
            try
            {
                OleDbConnection connectionAtSchedule = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
                if (connectionAtSchedule == null)
                {
                    return garreriaDataTable;
                }

                string query = "Select ScheduleName, InstrumentTag,  InstrumentType, UnitIPAddress, PortNumber, UserName, InstrumentPassword from garreria";
                OleDbCommand garreriaSchedulesCommand = new OleDbCommand(query, connectionAtSchedule);
                OleDbDataAdapter autoSchedule = new OleDbDataAdapter(garreriaSchedulesCommand);
                autoSchedule.Fill(garreriaDataTable);
                connectionAtSchedule.Close();
            }
            catch (OleDbException)
            {
            }

            return garreriaDataTable;
        }

        /// <summary>
        /// Gets the schedule details from the GARRERIA table
        /// </summary>
        /// <param name="garreriaDatatable">This list of schedule ids</param>
        /// <returns>Collection of id, ip, port and instrument id</returns>
        public static DataTable GetSchedulesfromGarreria(ref DataTable garreriaDatatable)
        {
            OleDbCommand schedulesCommand = new OleDbCommand();
            OleDbDataAdapter garreriaDataAdapter = new OleDbDataAdapter();
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            // Fill appends to the caller's table, so rows already in it are kept, and the same
            // instance is returned.
            schedulesCommand.CommandText = "select ScheduleID, ScheduleName, InstrumentTag , \r\n                UnitIPAddress, PortNumber, Hourly, FirstTransfer, SecondTransfer, ThirdTransfer, \r\n                FourthTransfer, HourlyStart, HourlyEnd, OnProgramStart,status, username, \r\n                InstrumentPassword from GARRERIA";
            schedulesCommand.Connection = commonConnection;
            garreriaDataAdapter.SelectCommand = schedulesCommand;
            garreriaDataAdapter.Fill(garreriaDatatable);
            commonConnection.Close();
            return garreriaDatatable;
        }

        /// <summary>
        /// Gets the schedule details of the supplied scheduleid from the ScheduleTimeandDays table
        /// </summary>
        /// <param name="scheduleId">Id of the selected schedule</param>
        /// <returns>All other details of that schedule</returns>
        public static DataTable GetScheduleTimeandDays(int scheduleId)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            string queryNEW = "select * from ScheduleTimeandDays where scheduleID=" + scheduleId;
            OleDbCommand commonCommand = new OleDbCommand(queryNEW, commonConnection);
            OleDbDataAdapter commonDataAdapter = new OleDbDataAdapter(commonCommand);
            DataTable daysDatatable = new DataTable();
            commonDataAdapter.Fill(daysDatatable);
            commonConnection.Close();
            return daysDatatable;
        }

        /// <summary>
        /// Gets the schedule to populate the DataGrid in the schedule page
        /// </summary>
        /// <returns>Returns a List of all available instruments</returns>
        public static DataTable FillScheduleTable()
        {
            DataTable schedulebackupTable = new DataTable();
            OleDbCommand schedulesViewCommand = new OleDbCommand();
            schedulesViewCommand.CommandText = "select * from GARRERIA";
            schedulesViewCommand.Connection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbDataAdapter scheduleDataAdapter = new OleDbDataAdapter();
            scheduleDataAdapter.SelectCommand = schedulesViewCommand;
            scheduleDataAdapter.Fill(schedulebackupTable);
            DatabaseManager.CloseDatabaseConnection(schedulesViewCommand.Connection);
            return schedulebackupTable;
        }

        /// <summary>
        ///  This method gets IP address information about instrument
        /// </summary>
        /// <returns>IP address of  instrument </returns>
        public static DataTable PopulateInstruments()
        {
            DataTable instrumentsTable = new DataTable();
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);

            OleDbCommand instrumentsCommand = new OleDbCommand("select * from InstrumentAddress", commonConnection);
            OleDbDataAdapter instrumentsCommandAdapter = new OleDbDataAdapter();
            instrumentsCommandAdapter.SelectCommand = instrumentsCommand;
            instrumentsCommandAdapter.Fill(instrumentsTable);

            commonConnection.Close();
            return instrumentsTable;
        }

        /// <summary>
        ///  Adds instrument address to  common database.
        /// </summary>
        /// <param name="p"> This contains IPs information to be added to database</param>
        public static void SaveInstruments(string p)
        {
            string s = p;
            string[] IPs;
            // The input is "ip" or "ip:port". With no port, 21 is stored. With any other number of
            // parts the command text stays empty and the execute fails.
            IPs = s.Split(':');

            string insertinstrument = string.Empty;

            if (IPs.Length == 2)
            {
                insertinstrument = "Insert into InstrumentAddress values(?,?,'','')";
            }
            else if (IPs.Length == 1)
            {
                insertinstrument = "Insert into InstrumentAddress values(?,21,'','')";
            }

            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);

            OleDbCommand commonCommand = new OleDbCommand(insertinstrument, commonConnection);
            if (IPs.Length == 2 || IPs.Length == 1)
            {
                commonCommand.Parameters.AddWithValue("IPAddress", IPs[0]);
            }

            if (IPs.Length == 2)
            {
                // The port is bound as the text after the colon, not as a number.
                commonCommand.Parameters.AddWithValue("Port", IPs[1]);
            }

            int rowsaffected = commonCommand.ExecuteNonQuery();

            // Anything other than exactly one inserted row is reported as an error, but no
            // exception is raised.
            if (rowsaffected != 1)
            {
                UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("err_15001"));
            }

            DatabaseManager.CloseDatabaseConnection(commonConnection);

        }

        /// <summary>
        ///  This method saves user name and password details in database.
        /// </summary>
        /// <param name="ip">This is the IP of the given instrument </param>
        /// <param name="password">This is the password associated with the instrument acess</param>
        /// <param name="port">This is the port number through which the instrument is accessed</param>
        /// <param name="userName">This is the unique user anme associated with the instrument.</param>
        /// <param name="checkBoxSaveUser">This checks if the user wants to save the userName and password</param>
        public static void SaveUserDetails(string ip, string password, int port, string userName, bool checkBoxSaveUser)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand commonCommand = new OleDbCommand();
            string query = string.Empty;

            if (checkBoxSaveUser == true)
            {
                query = "update InstrumentAddress set UserName=?,Password1=? where IPAddress = ? and port = " + port;
                commonCommand.Parameters.AddWithValue("UserName", userName);
                commonCommand.Parameters.AddWithValue("Password1", password);
            }
            else
            {
                // When saving is off, the name and password are cleared to empty strings instead
                // of being left unchanged.
                query = "update InstrumentAddress set UserName='" + string.Empty + "',Password1='" + string.Empty + "' where IPAddress = ? and port = " + port;
            }

            // This parameter is added after the name and password so that it lines up with the
            // third '?' in the saving case and the only '?' otherwise.
            commonCommand.Parameters.AddWithValue("IPAddress", ip);
            commonCommand.Connection = commonConnection;
            commonCommand.CommandText = query;
            commonCommand.ExecuteNonQuery();
            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        ///  This method deletes given instrument from databse
        /// </summary>
        /// <param name="ipPorts">This contains IP  related to the instrument to be deleted.</param>
        /// <returns>true if operation is succesful</returns>
        public static bool DeleteInstrumentFromDb(string[] ipPorts)
        {
            bool isInstrumentDeleted = false;
            string deleteinstrument = string.Empty;
            // The IP is at index 0 and the port, when it isn't the default 21, at index 1; only
            // the row with that IP and port is deleted.
            deleteinstrument = "Delete from InstrumentAddress where IPAddress=? and port=?";
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand commonCommand = new OleDbCommand(deleteinstrument, commonConnection);
            commonCommand.Parameters.AddWithValue("IPAddress", ipPorts[0]);
            commonCommand.Parameters.AddWithValue("Port", ipPorts.Length > 1 ? ipPorts[1] : "21");

            int rowsaffected = commonCommand.ExecuteNonQuery();
            // More than one deleted row is reported as an error too, even though the rows are
            // already gone.
            if (rowsaffected != 1)
            {
                UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("err_013"));
            }
            else
            {
                isInstrumentDeleted = true;
                string message = LanguageStringManager.GetNlsString("one_instrument_deleted");
                string caption = LanguageStringManager.GetNlsString("delete_successful");
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0);
            }

            DatabaseManager.CloseDatabaseConnection(commonConnection);
            return isInstrumentDeleted;
        }

        /// <summary>
        ///  Reads the recorder time sync details from the database passed as parameter.
        /// </summary>
        /// <param name="databaseName">This is database name where the particular data is to be Read.</param>
        /// <returns>Returns table containing the time sync details</returns>
        public static DataTable GetRecorderTimeSyncDetails(string databaseName)
        {
            // This opens the given database file directly rather than through DatabaseManager,
            // using the common database password. The adapter opens and closes the connection
            // itself during Fill.
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + databaseName + "; Jet OLEDB:Database Password=" + DatabaseParameters.CommonDbPassword + ";";

            DataTable timeSyncDetails = new DataTable();
            OleDbConnection commonConnection = new OleDbConnection(connectionString);
            OleDbCommand timeSyncCmd = new OleDbCommand("select * from RecorderTimeSync", commonConnection);
            OleDbDataAdapter timeSyncAdapter = new OleDbDataAdapter(timeSyncCmd);
            timeSyncAdapter.Fill(timeSyncDetails);
            commonConnection.Close();
            return timeSyncDetails;
        }        

        /// <summary>
        ///  Gets the list of schedules when called.
        /// </summary>
        /// <param name="dtNow">Current date time value.</param>
        /// <param name="dayOfWeek">Current day.</param>
        /// <param name="databaseName">Database name for which needs retrieve.</param>
        /// <returns>returns the data table with the list of instruments</returns>
        public static DataTable GetGarreriaSchedules(DateTime dtNow, int dayOfWeek, string databaseName)
        {
            DataTable garreriaDataTable = new DataTable();
            string connectionString;

            connectionString = "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + databaseName + "; Jet OLEDB:Database Password=" + DatabaseParameters.CommonDbPassword + ";";

            // Transfer times are matched by forcing the current time onto the fixed date
            // 01/01/2000, so stored transfer and hourly times are compared on that same date. For
            // example 14:30 today becomes #01/01/2000 14:30#. AND binds tighter than OR in this
            // condition, so "Hourly = False" applies only to the FourthTransfer test, not to the
            // first three.
            string query = "Select ScheduleName, UnitIPAddress,InstrumentPassword,PortNumber, UserName,InstrumentType, Hourly, HourlyStart, HourlyEnd from GARRERIA,ScheduleTimeandDays where " +
                           " GARRERIA.ScheduleID=ScheduleTimeandDays.ScheduleID and ((FirstTransfer = #" + dtNow.ToString("01/01/2000 HH:mm", CultureInfo.InvariantCulture) + "# or SecondTransfer = #" +
                            dtNow.ToString("01/01/2000 HH:mm", CultureInfo.InvariantCulture) + "#  or ThirdTransfer = #" + dtNow.ToString("01/01/2000 HH:mm", CultureInfo.InvariantCulture) + "# or FourthTransfer = #" +
                           dtNow.ToString("01/01/2000 HH:mm", CultureInfo.InvariantCulture) + "# and Hourly = False) or (Hourly = True and HourlyStart <=#" + dtNow.ToString("01/01/2000 HH:mm", CultureInfo.InvariantCulture) + "# and HourlyEnd >=#" +
                           dtNow.ToString("01/01/2000 HH:mm", CultureInfo.InvariantCulture) + "#)) and (GARRERIA.Status<1 or GARRERIA.Status is NULL) and DayofWeek='" + dayOfWeek + "'";



            OleDbConnection connectionAtSchedule = new OleDbConnection(connectionString);
            OleDbCommand garreriaSchedulesCommand = new OleDbCommand(query, connectionAtSchedule);
            OleDbDataAdapter autoSchedule = new OleDbDataAdapter(garreriaSchedulesCommand);

            // AddWithKey brings in primary key information so the returned table carries the key
            // columns of the joined tables.
            autoSchedule.MissingSchemaAction = MissingSchemaAction.AddWithKey;
            autoSchedule.Fill(garreriaDataTable);
            connectionAtSchedule.Close();
            return garreriaDataTable;
        }

        /// <summary>
        /// Gets the GARRERIA details associated with a particular ScheduleId from database.
        /// </summary>
        /// <param name="scheduleMode">This contains mode required to check the mode where this method is used.</param>
        /// <param name="scheduleId">This contains the id related to schedules whose details are to be obtained.</param>
        /// <returns>Collection of GARRERIA rows for the associated scheduleId</returns>
        public static DataTable GetGarreriaDetails(Mode scheduleMode, int scheduleId)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            string queryForGarreriaTable = string.Empty;
            DataTable garreriaDataTable = new DataTable();

            if (scheduleMode == Mode.Add)
            {
                // "1 = 2" returns no rows but gives the table schema, so the add form starts from
                // an empty table of the right shape. Any mode other than Add, Edit or View leaves
                // the query empty and Fill throws.
                queryForGarreriaTable = "Select * from GARRERIA where 1 = 2";
            }
            else if (scheduleMode == Mode.Edit || scheduleMode == Mode.View)
            {
                queryForGarreriaTable = "Select * from GARRERIA where scheduleId=" + scheduleId;
            }

            OleDbCommand commonCommand = new OleDbCommand();
            commonCommand.CommandText = queryForGarreriaTable;
            commonCommand.Connection = commonConnection;
            OleDbDataAdapter commonDataAdapter = new OleDbDataAdapter();
            commonDataAdapter.SelectCommand = commonCommand;
            commonDataAdapter.Fill(garreriaDataTable);
            commonConnection.Close();
            return garreriaDataTable;
        }

        /// <summary>
        /// Gets the ScheduleTimeandDays Details associated with particular schedule.
        /// </summary>
        /// <param name="scheduleMode">This contains mode required to check the mode where this method is used.</param>
        /// <param name="scheduleId">This is the id required to get the details from ScheduleTimeandDays for various modes. </param>
        /// <returns>Table with the ScheduleTimeandDays rows of the schedule</returns>
        public static DataTable GetScheduleTimeandDaysDetails(Mode scheduleMode, int scheduleId)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            string queryForScheduleTimeandDaysTable = string.Empty;
            DataTable scheduleTimeandDaysTable = new DataTable();

            if (scheduleMode == Mode.Add)
            {
                // The empty result gives the table schema for a new schedule; other modes must be
                // Edit or View.
                queryForScheduleTimeandDaysTable = "Select * from ScheduleTimeandDays where 1 = 2";
            }
            else if (scheduleMode == Mode.Edit || scheduleMode == Mode.View)
            {
                queryForScheduleTimeandDaysTable = "Select * from ScheduleTimeandDays where scheduleId=" + scheduleId;
            }

            OleDbCommand commonCommand = new OleDbCommand();
            OleDbDataAdapter commonDataAdapter = new OleDbDataAdapter();

            commonCommand.CommandText = queryForScheduleTimeandDaysTable;
            commonCommand.Connection = commonConnection;
            commonDataAdapter.SelectCommand = commonCommand;
            commonDataAdapter.Fill(scheduleTimeandDaysTable);
            commonConnection.Close();
            return scheduleTimeandDaysTable;
        }

        /// <summary>
        /// Update Garreria Details into database.
        /// </summary>
        /// <param name="scheduleMode">This contains mode required to check the mode where this method is used.</param>
        /// <param name="scheduleId">This is the id required to get the details from GARRERIA table.</param>
        /// <param name="isSaving">result of the save operation.</param>
        /// <param name="dtGarreria">This is the GARRERIA table to be saved.</param>
        public static void UpdateGarreriaDetails(Mode scheduleMode, int scheduleId, out bool isSaving, DataTable dtGarreria)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbTransaction dbTransaction = null;
            bool isDbOperationSuccessful = true;
            try
            {
                string queryForGarreriaTable = string.Empty;

                if (scheduleMode == Mode.Add)
                {
                    queryForGarreriaTable = "Select * from GARRERIA where 1 = 2";
                }
                else if (scheduleMode == Mode.Edit || scheduleMode == Mode.View)
                {
                    queryForGarreriaTable = "Select * from GARRERIA where scheduleId=" + scheduleId;
                }

                OleDbCommand dbCommand = new OleDbCommand();
                dbCommand.CommandText = queryForGarreriaTable;
                dbCommand.Connection = commonConnection;
                OleDbDataAdapter dbDataAdapter = new OleDbDataAdapter();
                dbDataAdapter.SelectCommand = dbCommand;
                // The command builder creates the insert, update and delete commands from the
                // select, so the select must include the table's primary key.
                OleDbCommandBuilder dbCommandBuilder = new OleDbCommandBuilder(dbDataAdapter);
                
                dbCommandBuilder.GetInsertCommand();
                dbCommandBuilder.GetDeleteCommand();
                dbCommandBuilder.GetUpdateCommand();

                // The builder's commands are fetched before the transaction starts, then each is
                // attached to it, because Jet rejects commands on a connection with an open
                // transaction unless they are enlisted.
                dbTransaction = commonConnection.BeginTransaction();

                dbCommandBuilder.GetInsertCommand().Transaction = dbTransaction;
                dbCommandBuilder.GetDeleteCommand().Transaction = dbTransaction;
                dbCommandBuilder.GetUpdateCommand().Transaction = dbTransaction;

                // Rows added, changed or deleted in the table are written inside one transaction,
                // so a failure on any row rolls all of them back.
                dbDataAdapter.Update(dtGarreria);
                dbTransaction.Commit();

                commonConnection.Close();
            }
            catch (IOException isoEx)
            {
                isDbOperationSuccessful = false;
                UserMessages.ErrorMessageBox(isoEx.Message);
                // The out parameter must be set on every path; the final line overwrites it with
                // the same value.
                isSaving = false;
            }
            catch (DataException dataExEx)
            {
                isDbOperationSuccessful = false;
                UserMessages.ErrorMessageBox(dataExEx.Message);
                isSaving = false;
            }
            catch
            {
                isDbOperationSuccessful = false;
                UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                isSaving = false;
            }
            finally
            {
                if (!isDbOperationSuccessful && dbTransaction != null)
                {
                    dbTransaction.Rollback();
                }
            }

            isSaving = isDbOperationSuccessful;
        }

        /// <summary>
        /// Update Schedulden and day values .
        /// </summary>
        /// <param name="scheduleMode">This contains mode required to check the mode where this method is used.</param>
        /// <param name="scheduleId">This is the id required to get the details from sheduleTime and days table.</param>
        /// <param name="isSaving">result of the save operation.</param>
        /// <param name="scheduleTimeandDaysDataTable">Table contains sheduleTime and dsys details.</param>
        public static void UpdateScheduleTimeandDaysDetails(Mode scheduleMode, int scheduleId, out bool isSaving, DataTable scheduleTimeandDaysDataTable)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbTransaction dbTransaction = null;
            bool isDbOperationSuccessful = true;
            try
            {
                string queryForScheduleTimeandDaysTable = string.Empty;

                if (scheduleMode == Mode.Add)
                {
                    queryForScheduleTimeandDaysTable = "Select * from ScheduleTimeandDays where 1 = 2";
                }
                else if (scheduleMode == Mode.Edit || scheduleMode == Mode.View)
                {
                    queryForScheduleTimeandDaysTable = "Select * from ScheduleTimeandDays where scheduleId=" + scheduleId;
                }

                OleDbCommand dbCommand = new OleDbCommand();
                OleDbDataAdapter dbDataAdapter = new OleDbDataAdapter();

                dbCommand.CommandText = queryForScheduleTimeandDaysTable;
                dbCommand.Connection = commonConnection;
                dbDataAdapter.SelectCommand = dbCommand;

                OleDbCommandBuilder dbCommandBuilder = new OleDbCommandBuilder(dbDataAdapter);
                dbCommandBuilder.GetInsertCommand();
                dbCommandBuilder.GetDeleteCommand();
                dbCommandBuilder.GetUpdateCommand();

                // The commands are enlisted in the transaction before Update, so all row changes
                // commit or roll back together.
                dbTransaction = commonConnection.BeginTransaction();

                dbCommandBuilder.GetInsertCommand().Transaction = dbTransaction;
                dbCommandBuilder.GetDeleteCommand().Transaction = dbTransaction;
                dbCommandBuilder.GetUpdateCommand().Transaction = dbTransaction;

                dbDataAdapter.Update(scheduleTimeandDaysDataTable);

                dbTransaction.Commit();

                commonConnection.Close();
            }
            catch (IOException isoEx)
            {
                isDbOperationSuccessful = false;
                UserMessages.ErrorMessageBox(isoEx.Message);
                isSaving = false;
            }
            catch (DataException dataExEx)
            {
                isDbOperationSuccessful = false;
                UserMessages.ErrorMessageBox(dataExEx.Message);
                isSaving = false;
            }
            catch
            {
                isDbOperationSuccessful = false;
                UserMessages.ErrorMessageBox(LanguageStringManager.GetNlsString("unknown_error"));
                isSaving = false;
            }
            finally
            {
                if (!isDbOperationSuccessful && dbTransaction != null)
                {
                    dbTransaction.Rollback();
                }
            }

            isSaving = isDbOperationSuccessful;
        }

        /// <summary>
        /// Checks whether the schedule name already exists or not.
        /// </summary>
        /// <param name="scheduleName">The caller provides the name of the schedule to be validated.</param>
        /// <returns>false if Name Already Exist</returns>
        public static bool ValidateDuplicateScheduleName(string scheduleName)
        {
            bool result = true;
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbDataAdapter dbDataAdapter = new OleDbDataAdapter();
            OleDbCommand dbCommand = new OleDbCommand();
            DataTable dataTableToValidateDuplicateNames = new DataTable();

            dbCommand.CommandText = "Select distinct ScheduleName from GARRERIA";
            dbCommand.Connection = commonConnection;
            dbDataAdapter.SelectCommand = dbCommand;
            dbDataAdapter.Fill(dataTableToValidateDuplicateNames);

            // The comparison is exact and case-sensitive, so names that differ only in case or in
            // trailing spaces count as different.
            foreach (DataRow dataRow in dataTableToValidateDuplicateNames.Rows)
            {
                if (dataRow[0].ToString().Equals(scheduleName))
                {
                    string MessageBoxText = LanguageStringManager.GetNlsString("schedule_name_already_exist");
                    string MessageBoxCaption = LanguageStringManager.GetNlsString("schedule_name");
                    UserMessages.ErrorMessageBox(MessageBoxText, MessageBoxCaption);
                    result = false;
                    // The first match is enough; the user is warned once and false is returned.
                    break;
                }
            }

            commonConnection.Close();
            return result;
        }

        /// <summary>
        /// Deletes row data from GARRERIA data table using the delete query passed as parameter.
        /// </summary>
        /// <param name="deleteQuery">This contains sql query to delete particular recorde.</param>
        public static void DeletefromGarreria(string deleteQuery)
        {
            // The caller's SQL runs unchanged; nothing here confirms it targets GARRERIA.
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand deleteCommand = new OleDbCommand();
            deleteCommand.CommandText = deleteQuery;
            deleteCommand.Connection = commonConnection;
            deleteCommand.ExecuteNonQuery();
            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        /// Deletes row data from ScheduleTimeandDays data table using the delete query passed as parameter.
        /// </summary>
        /// <param name="deleteQuery">This contains sql query to delete particular recorde.</param>
        public static void DeletefromScheduleTimeandDays(string deleteQuery)
        {
            OleDbConnection commonConnection = DatabaseManager.OpenDatabaseConnection("Common.mdb", true);
            OleDbCommand deleteCommand = new OleDbCommand();
            deleteCommand.CommandText = deleteQuery;
            deleteCommand.Connection = commonConnection;
            deleteCommand.ExecuteNonQuery();
            DatabaseManager.CloseDatabaseConnection(commonConnection);
        }

        /// <summary>
        /// Creates a list of data table between the given start and end index.
        /// </summary>
        /// <param name="startDate">start date of the file</param>
        /// <param name="endDate">end date of the file</param>
        /// <param name="dataView">table which contains the details.</param>
        /// <returns>Rows between the start and end date, or null if none are found</returns>
        public static DataTable ExtractDataTableFrmStartDateIndexToEndateIndex(DateTime startDate, DateTime endDate, DataView dataView)
        {
            DataTable dt = dataView.ToTable();
            // Both filters compare DateTime1 against the dates as text formatted in the current
            // culture, so the match depends on DataTable expression parsing of that string. The
            // first row at or after startDate gives the start index, so rows are assumed to be in
            // ascending DateTime1 order for the slice to be meaningful.
            DataRow[] drS = dt.Select("DateTime1 >= '" + startDate + "'");

            DataRow drSelectedRow;
            if (drS.Length > 0)
            {
                drSelectedRow = drS[0];
            }
            else
            {
                // No row is at or after startDate, so the caller gets null rather than an empty
                // table.
                return null;
            }

            int startIndex = dt.Rows.IndexOf(drSelectedRow);
            // The table is rebuilt from the view before the second search; the indexes found in
            // each copy are both positions in the same view order.
            dt = dataView.ToTable();
            drS = dt.Select("DateTime1 <= '" + endDate + "'");
            if (drS.Length > 0)
            {
                // The last row at or before endDate is taken as the end of the range. If endIndex
                // is below startIndex the loop adds nothing and an empty clone is returned.
                drSelectedRow = drS[drS.Length - 1];
            }
            else
            {
                return null;
            }

            int endIndex = dt.Rows.IndexOf(drSelectedRow);

            // Clone copies only the schema, so rows are added from item arrays to keep them
            // detached from the source table.
            DataTable dtDataSetTableSelectedInterval = dt.Clone();
            for (int intInd = startIndex; intInd <= endIndex; intInd++)
            {
                dtDataSetTableSelectedInterval.Rows.Add(dt.Rows[intInd].ItemArray);
            }

            return dtDataSetTableSelectedInterval;
        }
    }
}
