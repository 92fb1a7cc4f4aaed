/*
 * Loads a batch log file into memory and decodes fixed 512-byte records, the first at byte 512,
 * into either BatchFileDetailInfo objects or a DataTable. Each field property reads at
 * RecordOffset plus a fixed position, and the loops advance that offset by 512 after each record.
 * The record count, instrument tag and serial number, and header validity come from a
 * PRIDERIXLogFileHeader built from the same file. Each pass leaves the offset past its last
 * record, so one instance gives a single pass unless RecordOffset is reset to 512.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility.Classes;

namespace DataManagerPro.BusinessLogic.Classes
{
    /// <summary>
    /// Class handles the priderix batch log file details
    /// </summary>
    public class PRIDERIXBatchFileRecord
    {

        /// <summary>
        /// Whole file contents. All getters index directly into this array.
        /// </summary>
        private readonly byte[] _byteArray;
        private readonly string _fileName;
        /// <summary>
        /// Offset of the current record. It starts at 512 and grows by 512 per record consumed.
        /// </summary>
        private int _recordOffset;

        public PRIDERIXBatchFileRecord(string fileName)
        {
            _fileName = fileName;
            _byteArray = File.ReadAllBytes(_fileName);
            _recordOffset = 512;
        }


        /// <summary>
        /// Log time
        /// </summary>
        public DateTime LogTime
        {
            get
            {
                // Whole seconds since the Unix epoch, stored as a signed 64-bit value at record
                // byte 48. For example, a value of 60 yields one minute past the epoch.
                long timeValue = BitConverter.ToInt64(_byteArray, RecordOffset + 48);
                return (new DateTime(1970, 1, 1)).AddSeconds(timeValue);
            }
        }

        /// <summary>
        /// Event
        /// </summary>
        public string EventTag
        {
            get
            {
                // 12 bytes, or 6 UTF-16 characters, starting just after the DS byte at 478.
                // Padding nulls are removed.
                string eventtag = Encoding.Unicode.GetString(_byteArray, RecordOffset + 480, 12);
                eventtag = UtilityMethods.RemoveNullCharacters(eventtag);
                return eventtag;
            }
        }

        /// <summary>
        /// Group
        /// </summary>
        public string GroupTag
        {
            get
            {
                // The text fields from here through OperatorName sit in back-to-back 42-byte slots
                // of 21 UTF-16 characters each: 98, 140, 182, 224, 266, 308, 350, 392 and 434,
                // ending at byte 476.
                string groupTag = Encoding.Unicode.GetString(_byteArray, RecordOffset + 98, 42);
                groupTag = UtilityMethods.RemoveNullCharacters(groupTag);
                return groupTag;
            }
        }

        /// <summary>
        /// Field1Title
        /// </summary>
        public string Field1Title
        {

            get
            {
                // The second slot, at 140.
                string field1Title = Encoding.Unicode.GetString(_byteArray, RecordOffset + 140, 42);
                field1Title = UtilityMethods.RemoveNullCharacters(field1Title);
                return field1Title;
            }
        }

        /// <summary>
        /// Field1
        /// </summary>
        public string Field1
        {
            get
            {
                // Slot at 182, directly after Field1Title.
                string field1 = Encoding.Unicode.GetString(_byteArray, RecordOffset + 182, 42);
                field1 = UtilityMethods.RemoveNullCharacters(field1);
                return field1;
            }
        }

        /// <summary>
        /// Field2Title
        /// </summary>
        public string Field2Title
        {
            get
            {
                // Slot at 224.
                string field2Title = Encoding.Unicode.GetString(_byteArray, RecordOffset + 224, 42);
                field2Title = UtilityMethods.RemoveNullCharacters(field2Title);
                return field2Title;
            }
        }

        /// <summary>
        /// Field2
        /// </summary>
        public string Field2
        {
            get
            {
                // Slot at 266.
                string field2 = Encoding.Unicode.GetString(_byteArray, RecordOffset + 266, 42);
                field2 = UtilityMethods.RemoveNullCharacters(field2);
                return field2;
            }
        }

        /// <summary>
        /// Field3Title
        /// </summary>
        public string Field3Title
        {
            get
            {
                // Slot at 308.
                string field3Title = Encoding.Unicode.GetString(_byteArray, RecordOffset + 308, 42);
                field3Title = UtilityMethods.RemoveNullCharacters(field3Title);
                return field3Title;
            }

        }

        /// <summary>
        /// Field3
        /// </summary>
        public string Field3
        {
            get
            {
                // Slot at 350.
                string field3 = Encoding.Unicode.GetString(_byteArray, RecordOffset + 350, 42);
                field3 = UtilityMethods.RemoveNullCharacters(field3);
                return field3;
            }
        }


        /// <summary>
        /// Batch
        /// </summary>
        public string Batch
        {
            get
            {
                // Slot at 392.
                string batch = Encoding.Unicode.GetString(_byteArray, RecordOffset + 392, 42);
                batch = UtilityMethods.RemoveNullCharacters(batch);
                return batch;
            }
        }

        /// <summary>
        /// OperatorName
        /// </summary>
        public string OperatorName
        {
            get
            {
                // Last slot, at 434. It ends at 476, where ScreenInterval begins.
                string operatorName = Encoding.Unicode.GetString(_byteArray, RecordOffset + 434, 42);
                operatorName = UtilityMethods.RemoveNullCharacters(operatorName);
                return operatorName;
            }
        }

        /// <summary>
        /// ScreenInterval
        /// </summary>
        public short ScreenInterval
        {
            // Signed 16-bit value at bytes 476–477.
            get { return BitConverter.ToInt16(_byteArray, RecordOffset + 476); }
        }

        /// <summary>
        /// DS
        /// </summary>
        public int DS
        {
            get
            {
                // A single byte, so the value is 0–255. A value of exactly 1 shifts the time back
                // one hour in the detail-info conversion.
                return _byteArray[RecordOffset + 478];
            }
        }


        public int RecordOffset
        {
            get { return _recordOffset; }
            // The getters do no bounds check, so any value set here must leave a full record
            // inside the file.
            set { _recordOffset = value; }
        }

        public uint CheckSum
        {
            get
            {
                // Bytes 508–511 of the record, following the 508 checksummed bytes.
                uint checksum = BitConverter.ToUInt32(_byteArray, _recordOffset + 508);
                return checksum;
            }
        }

        /// <summary>
        /// Converts the Binary to a list of BatchFileDetailInfo
        /// </summary>
        public List<BatchFileDetailInfo> ParsePRIDERIXLogFileToBatchDetailInfo()
        {
            var logFileHeaderinformation = new PRIDERIXLogFileHeader(_fileName);
            var batchDetailInfo = new List<BatchFileDetailInfo>();

            try
            {
                var recordCount = logFileHeaderinformation.RecordCount;
                // A record count of zero returns an empty list.
                for (uint i = 0; i < recordCount; i++)
                {
                    var batchInfo = new BatchFileDetailInfo();
                    DateTime date = LogTime;
                    // The ToString and Convert round trip gives back the same integer. When DS is
                    // 1, one hour is subtracted, so a record logged at 10:30 is reported at 09:30.
                    if (Convert.ToInt32(DS.ToString(CultureInfo.InvariantCulture)) == 1)
                    {
                        date = date.AddHours(-1.0);
                    }
                    batchInfo.BatchLogDate = date;
                    // Combines the header's tag and serial number, for example "Tag(123)".
                    batchInfo.Instrument = logFileHeaderinformation.InstrumentTag + "(" +
                        logFileHeaderinformation.InstrumentSerialNumber + ")";
                    batchInfo.Event = EventTag;
                    batchInfo.Group = GroupTag;
                    batchInfo.Field1Title = Field1Title;
                    batchInfo.Field1 = Field1;
                    batchInfo.Field2Title = Field2Title;
                    batchInfo.Field2 = Field2;
                    batchInfo.Field3Title = Field3Title;
                    batchInfo.Field3 = Field3;
                    batchInfo.Batch = Batch;
                    batchInfo.Operator = OperatorName;
                    // Numbers are converted with the invariant culture, so the text does not
                    // depend on the user's locale.
                    batchInfo.ScreenInterval = ScreenInterval.ToString(CultureInfo.InvariantCulture);
                    batchInfo.DS = DS.ToString(CultureInfo.InvariantCulture);

                    batchDetailInfo.Add(batchInfo);

                    _recordOffset += 512;
                }
            }
            catch (Exception exception)
            {
                // On an exception, a message is shown and null is returned, and the partial list
                // is dropped. Callers must check for null.
                UserMessages.ErrorMessageBox(exception.Message);
                return null;
            }

            return batchDetailInfo;
        }

        /// <summary>
        /// Parses the PRIDERIX batch log file content to DataTable
        /// </summary>
        public DataTable ParsePRIDERIXLogFileContent(ref bool isCheckSumValid)
        {
            var logFileHeaderinformation = new PRIDERIXLogFileHeader(_fileName);
            // If the header is invalid, the flag starts false and the per-record checksum checks
            // never run.
            isCheckSumValid = logFileHeaderinformation.IsValidHeader;

            //PRIDERIX Batch File Structure
            var dataTable = new DataTable();
            // Only this column is typed as DateTime. The rest take the default string type, so
            // numeric values written to them are held as text.
            dataTable.Columns.Add("Date/Time", typeof(DateTime));
            dataTable.Columns.Add("Event");
            dataTable.Columns.Add("Group");
            dataTable.Columns.Add("Field1Title");
            dataTable.Columns.Add("Field1");
            dataTable.Columns.Add("Field2Title");
            dataTable.Columns.Add("Field2");
            dataTable.Columns.Add("Field3Title");
            dataTable.Columns.Add("Field3");
            dataTable.Columns.Add("Batch");
            dataTable.Columns.Add("Operator");
            dataTable.Columns.Add("ScreenInterval");
            dataTable.Columns.Add("DS");
            // Date and Time are extra columns derived from the same LogTime as column 0.
            dataTable.Columns.Add("Date");
            dataTable.Columns.Add("Time");

            try
            {
                //RecordCount represents number of records
                var countRecord = logFileHeaderinformation.RecordCount;

                for (uint i = 0; i < countRecord; i++)
                {
                    DataRow dRow = dataTable.NewRow();

                    // Unlike the detail-info method, no DS hour adjustment is applied here.
                    dRow[0] = LogTime; // Date/Time -- Index 0

                    dRow[1] = EventTag; //Event -- Index 1

                    dRow[2] = GroupTag; //Group -- Index 2

                    dRow[3] = Field1Title; //Field1Title -- Index 3

                    dRow[4] = Field1; //Field1  -- Index 4

                    dRow[5] = Field2Title; //Field2Title -- Index 5

                    dRow[6] = Field2; //Field2 -- Index 6

                    dRow[7] = Field3Title; //Field3Title -- Index 7

                    dRow[8] = Field3; //Field3 -- Index 8

                    dRow[9] = Batch; //Batch -- Index 9

                    dRow[10] = OperatorName; //Operator -- Index 10

                    dRow[11] = ScreenInterval; //ScreenInterval -- Index 11

                    dRow[12] = DS; //DS -- Index 12

                    // ToShortDateString follows the current culture, so this text varies by
                    // machine locale.
                    dRow[13] = LogTime.Date.ToShortDateString(); //Date -- Index 13

                    // A TimeSpan from midnight, stored into a string column.
                    dRow[14] = LogTime.TimeOfDay; //Time -- Index 14

                    // The row is added before its checksum is tested, so failing records still
                    // appear.
                    dataTable.Rows.Add(dRow);

                    //Note : Don't skip this check is for 508 bytes
                    if (isCheckSumValid)
                    {
                        var checkSumArrayData = new byte[508];
                        // Copies the record's first 508 bytes. This must happen before the offset
                        // is advanced below.
                        Buffer.BlockCopy(_byteArray, _recordOffset, checkSumArrayData, 0, checkSumArrayData.Length);

                        //Calculate checksum of given size of the buffer
                        var completeCheckSum = Utility.CalculateCheckSum(checkSumArrayData, 508);

                        //Comparing against last 4 bytes in the buffer
                        if (completeCheckSum != CheckSum)
                        {
                            // Once false, the flag stays false and later records skip the check.
                            isCheckSumValid = false;
                        }
                    }

                    //Note : Increment offset with 512 For skipping Remaining Bytes
                    _recordOffset += 512;
                }

                return dataTable;
            }
            catch (Exception exception)
            {
                UserMessages.ErrorMessageBox(exception.Message);
                // Any exception discards the table and returns null. The ref flag holds whatever
                // value it had reached.
                return null;
            }
        }


        /// <summary>
        /// Checks the Validity of the Record
        /// </summary>
        public bool IsValidRecords(uint recordCount)
        {
            bool isValid = true;

            try
            {

                // Uses the caller's count, starting at the current offset. A count of zero returns
                // true.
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
                        // Leaves the offset on the first failing record.
                        break;
                    }

                    _recordOffset += 512;
                }



            }
            catch (Exception exception)
            {
                UserMessages.ErrorMessageBox(exception.Message);
                // An exception, such as reading past the end of the file, reports a message and
                // gives false.
                return false;
            }

            return isValid;
        }

    }
}
