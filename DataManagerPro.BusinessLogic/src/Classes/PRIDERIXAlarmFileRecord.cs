/*
 * Loads a whole alarm log file into memory and decodes it as fixed 512-byte records, the first
 * starting at byte 512, into DataTable rows. Every field property reads at RecordOffset plus a
 * fixed position, so the same getters return the values of whichever record the offset points at.
 * The parse and validation loops move the offset forward by 512 after each record. The record
 * count and header validity come from a PRIDERIXLogFileHeader built from the same file name. Each
 * pass leaves the offset past its last record, so a second pass on one instance needs RecordOffset
 * set back to 512 first.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using DataManagerPro.BusinessLogic.ENUMS;
using PRIDERIX = DataManagerPro.BusinessLogic.ENUMS.PRIDERIX;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility.Classes;

namespace DataManagerPro.BusinessLogic.Classes
{
    public class PRIDERIXAlarmFileRecord
    {

        /// <summary>
        /// Entire file contents. Every getter indexes into this array, so a record that runs past
        /// the end of the file makes the getter throw, and the parse methods catch that.
        /// </summary>
        private readonly byte[] _byteArray;
        private readonly string _fileName;
        /// <summary>
        /// Start of the current record. It begins at 512 and grows by 512 for each record a loop
        /// consumes.
        /// </summary>
        private int _recordOffset;

        public PRIDERIXAlarmFileRecord(string fileName)
        {
            _fileName = fileName;
            _byteArray = File.ReadAllBytes(_fileName);
            // The first record begins after the leading 512 bytes of the file.
            _recordOffset = 512;
        }


        public DateTime LogTime
        {
            get
            {
                // Signed 64-bit whole seconds since the Unix epoch, at record byte 48. For
                // example, 3600 yields one hour past midnight on the epoch day. No time-zone or
                // daylight adjustment is applied here.
                long timeValue = BitConverter.ToInt64(_byteArray, RecordOffset + 48);
                return (new DateTime(1970, 1, 1)).AddSeconds(timeValue);
            }
        }

        /// <summary>
        /// Type of the alarm
        /// </summary>
        public ushort Type
        {
            // The raw value is cast to PRIDERIX.AlarmType in the parse methods. A number with no
            // matching enum member still casts without error.
            get { return BitConverter.ToUInt16(_byteArray, RecordOffset + 282); }
        }

        public string EventTag
        {
            get
            {
                // 44 bytes of UTF-16 little-endian text, which is 22 characters. Padding nulls are
                // stripped after decoding.
                string eventTag = Encoding.Unicode.GetString(_byteArray, RecordOffset + 96, 44);
                eventTag = UtilityMethods.RemoveNullCharacters(eventTag);
                return eventTag;
            }
        }

        public string SourceTag
        {
            get
            {
                string sourcetag = Encoding.Unicode.GetString(_byteArray, RecordOffset + 156, 44);
                sourcetag = UtilityMethods.RemoveNullCharacters(sourcetag);
                return sourcetag;
            }
        }

        public string TripValue
        {
            get
            {
                // 16 bytes, or 8 UTF-16 characters, lying between the end of EventTag at byte 140
                // and the start of SourceTag at byte 156.
                string tripValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 140, 16);
                tripValue = UtilityMethods.RemoveNullCharacters(tripValue);
                return tripValue;
            }
        }

        public string Units
        {
            get
            {
                // 24 bytes, or 12 UTF-16 characters, starting directly after the Type value at
                // bytes 282–283.
                string strUnitsData = Encoding.Unicode.GetString(_byteArray, RecordOffset + 284, 24);
                strUnitsData = UtilityMethods.RemoveNullCharacters(strUnitsData);
                return strUnitsData;
            }
        }

        public short State
        {
            get { return BitConverter.ToInt16(_byteArray, RecordOffset + 202); }
        }

        public short AckState
        {
            get { return BitConverter.ToInt16(_byteArray, RecordOffset + 204); }
        }

        public int Group
        {
            get
            {
                // A single byte, so the value is always in the range 0–255.
                int group = _byteArray[RecordOffset + 308];
                return group;

            }
        }

        public uint CheckSum
        {
            get
            {
                // Stored in bytes 508–511, right after the 508 bytes it covers.
                uint checksum = BitConverter.ToUInt32(_byteArray, RecordOffset + 508);
                return checksum;
            }
        }

        /// <summary>
        /// Represents the channel number 
        /// </summary>
        public ushort ChannelNumber
        {
            get { return BitConverter.ToUInt16(_byteArray, RecordOffset + 330); }
        }

        public ushort GroupNumber
        {
            get { return BitConverter.ToUInt16(_byteArray, RecordOffset + 328); }
        }


        /// <summary>
        /// The getters do no bounds check, so any value set here must leave a full 512-byte record
        /// inside the file.
        /// </summary>
        public int RecordOffset
        {
            get { return _recordOffset; }
            set { _recordOffset = value; }
        }


        /// <summary>
        /// This method specified the occurance of the event based on daylight saving.User can utilise the
        /// datetime according to the requirement.
        /// </summary>
        public bool DaylightSaving
        {
            get
            {
                // True only when the 32-bit value is exactly 1. Any other value gives false.
                uint dayLightSaving = BitConverter.ToUInt32(_byteArray, RecordOffset + 324);
                return dayLightSaving == 1;
            }
        }

        /// <summary>
        /// Parses the PRIDERIX Alarm log file content to DataTable
        /// </summary>
        public DataTable ParsePRIDERIXLogFileContent(ref bool isCheckSumValid)
        {
            var alarmFileHeader = new PRIDERIXLogFileHeader(_fileName);
            // The flag starts as the header validity. If the header is invalid, the per-record
            // checksum checks are skipped and the flag stays false.
            isCheckSumValid = alarmFileHeader.IsValidHeader;

            //PRIDERIX Alarm File Structure
            var dataTable = ConstructAlarmLogStructure();

            // These columns are appended after the six base columns, so that indices 6 to 10 match
            // the dRow writes below.
            dataTable.Columns.Add("State");
            dataTable.Columns.Add("Ack");
            dataTable.Columns.Add("Group");
            dataTable.Columns.Add("ChannelNumber");
            dataTable.Columns.Add("GroupNumber");

            try
            {
                //RecordCount represents number of records
                var countRecord = alarmFileHeader.RecordCount;

                // A record count of zero returns an empty table that still has all its columns.
                for (uint i = 0; i < countRecord; i++)
                {
                    DataRow dRow = dataTable.NewRow();

                    dRow[0] = LogTime; // Date/Time -- Index 0

                    // The raw value is cast to the enum, the enum's description text is looked up,
                    // and that text is translated for display.
                    dRow[1] = LanguageStringManager.GetNlsString(UtilityMethods.GetDescription((PRIDERIX.AlarmType)Type)); // Type --Index 1

                    dRow[2] = EventTag; // EventTag -- Index 2

                    dRow[3] = SourceTag; //SourceTag -- Index 3

                    dRow[4] = TripValue; //Trip value

                    var strUnits = Units;
                    // This guard keeps Substring from running on an empty string.
                    if (strUnits.Length > 0)
                    {
                        int str = strUnits.Substring(0, 1).ToCharArray()[0];
                        if (str == 65533)
                        {
                            var symbol = '\u00B0'.ToString(CultureInfo.InvariantCulture);
                            strUnits = symbol + strUnits.Substring(1, strUnits.Length - 1);
                        }
                    }
                    dRow[5] = strUnits;//Units

                    dRow[6] = LanguageStringManager.GetNlsString(UtilityMethods.GetDescription((PRIDERIX.AlarmState)State));//State

                    dRow[7] = LanguageStringManager.GetNlsString(UtilityMethods.GetDescription((PRIDERIX.AcknowledgeState)AckState));//Acknowledge

                    // The single group byte is split into bits, and that one bit array feeds both
                    // the group tag lookup and the group number.
                    var arrAlarmProcessGroup = Utility.GetBitsForIntByte(Group);
                    dRow[8] = Utility.GetAlarmProcessGroupTag(arrAlarmProcessGroup, alarmFileHeader);

                    dRow[9] = ChannelNumber;

                    dRow[10] = Utility.GetAlarmProcessGroupNumber(arrAlarmProcessGroup);

                    // The row is added before the checksum test, so a record that fails the
                    // checksum still appears in the table.
                    dataTable.Rows.Add(dRow);

                    //Note : Don't skip this check is for 508 bytes
                    if (isCheckSumValid)
                    {
                        var checkSumArrayData = new byte[508];
                        // Copies bytes 0–507 of the current record. This must happen before the
                        // offset moves to the next record.
                        Buffer.BlockCopy(_byteArray, _recordOffset, checkSumArrayData, 0, checkSumArrayData.Length);

                        //Calculate checksum of given size of the buffer
                        var completeCheckSum = Utility.CalculateCheckSum(checkSumArrayData, 508);

                        //Comparing against last 4 bytes in the buffer
                        if (completeCheckSum != CheckSum)
                        {
                            isCheckSumValid = false;
                        }
                    }

                    //Note : Increment offset with 512 For skipping Remaining Bytes
                    _recordOffset += 512;
                }


                return dataTable;
            }
            catch (Exception ex)
            {
                // On any exception, a message is shown and null is returned, and the rows built so
                // far are lost. The ref flag keeps whatever value it had reached, so callers must
                // check for null.
                UserMessages.ErrorMessageBox(ex.Message);
                return null;
            }


        }

        /// <summary>
        /// Parses the PRIDERIX Alarm log file content to DataTable
        /// </summary>
        /// <returns>Returns the datatable</returns>
        public DataTable ParsePRIDERIXLogForAnnotaions()
        {
            // Unlike the method above, this builds no checksum state. Its extra columns place
            // ChannelNumber at 6, the group number at 7 and the daylight flag at 8.
            var alarmFileHeader = new PRIDERIXLogFileHeader(_fileName);

            //PRIDERIX Alarm File Structure
            var dataTable = ConstructAlarmLogStructure();

            dataTable.Columns.Add("ChannelNumber");
            dataTable.Columns.Add("GroupNumber");
            dataTable.Columns.Add("DayLightSaving");
            try
            {
                //RecordCount represents number of records
                var countRecord = alarmFileHeader.RecordCount;

                for (uint i = 0; i < countRecord; i++)
                {
                    DataRow dRow = dataTable.NewRow();

                    dRow[0] = LogTime; // Date/Time -- Index 0

                    dRow[1] = LanguageStringManager.GetNlsString(UtilityMethods.GetDescription((PRIDERIX.AlarmType)Type)); // Type --Index 1

                    dRow[2] = EventTag; // EventTag -- Index 2

                    dRow[3] = SourceTag; //SourceTag -- Index 3

                    dRow[4] = TripValue; //Trip value

                    var strUnits = Units;
                    if (strUnits.Length > 0)
                    {
                        int str = strUnits.Substring(0, 1).ToCharArray()[0];
                        if (str == 65533)
                        {
                            var symbol = '\u00B0'.ToString(CultureInfo.InvariantCulture);
                            strUnits = symbol + strUnits.Substring(1, strUnits.Length - 1);
                        }
                    }
                    dRow[5] = strUnits;//Units

                    dRow[6] = ChannelNumber;

                    var arrAlarmProcessGroup = Utility.GetBitsForIntByte(Group);
                    dRow[7] = Utility.GetAlarmProcessGroupNumber(arrAlarmProcessGroup);

                    // The column was added without a type, so it has the default string type and
                    // holds the flag as text.
                    dRow[8] = DaylightSaving;
                    dataTable.Rows.Add(dRow);
                    _recordOffset += 512;
                }
                return dataTable;
            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
                return null;
            }


        }

        /// <summary>
        /// Returns structure for PRIDERIX Alarm File log
        /// </summary>
        public DataTable ConstructAlarmLogStructure()
        {
            // Only Date/Time is typed as DateTime, and the other columns default to string. Both
            // parse methods append their own columns after index 5.
            var dataTable = new DataTable();
            dataTable.Columns.Add("Date/Time", typeof(DateTime));
            dataTable.Columns.Add("Type");
            dataTable.Columns.Add("Event Tag");
            dataTable.Columns.Add("Source Tag");
            dataTable.Columns.Add("Trip Value");
            dataTable.Columns.Add("Units");
            return dataTable;
        }

        /// <summary>
        /// Checks the Validity of the Record
        /// </summary>
        public bool IsValidRecords(uint recordCount)
        {
            // A recordCount of zero leaves the loop unentered and returns true.
            bool isValid = true;

            try
            {

                // The count comes from the caller, not from the header. Checking starts wherever
                // the offset currently points.
                for (uint i = 0; i < recordCount; i++)
                {
                    var checkSumArrayData = new byte[508];
                    Buffer.BlockCopy(_byteArray, _recordOffset, checkSumArrayData, 0, checkSumArrayData.Length);

                    //Calculate checksum of given size of the buffer
                    var completeCheckSum = Utility.CalculateCheckSum(checkSumArrayData, 508);

                    //Comparing against last 4 bytes in the buffer
                    if (completeCheckSum != CheckSum)
                    {
                        isValid = false;
                        // Stops at the first mismatch. The offset is left on the failing record,
                        // not advanced past it.
                        break;
                    }

                    _recordOffset += 512;
                }



            }
            catch (Exception exception)
            {
                // Any exception, such as a record running past the end of the file, reports a
                // message and gives false.
                UserMessages.ErrorMessageBox(exception.Message);
                return false;
            }

            return isValid;
        }



    }
}
