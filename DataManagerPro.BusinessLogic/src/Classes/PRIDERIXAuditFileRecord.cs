using System;
using System.Data;
using System.IO;
using System.Text;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility.Classes;

namespace DataManagerPro.BusinessLogic.Classes
{
    /// <summary>
    /// Class handles the priderix audi log file details
    /// </summary>
    public class PRIDERIXAuditFileRecord 
    {
        private readonly byte[] _byteArray;
        private readonly string _fileName;
        private int _recordOffset;

        public PRIDERIXAuditFileRecord(string fileName)
        {
            _fileName = fileName;
            _byteArray = File.ReadAllBytes(_fileName);
            // Skips the 512-byte file header.
            _recordOffset = 512;
        }

        public int RecordOffset
        {
            get { return _recordOffset; }
            set { _recordOffset = value; }
        }


        /// <summary>
        /// Log time
        /// </summary>
        public DateTime LogTime
        {
            get
            {

                // Whole seconds since 1970-01-01, stored at offset 344 in audit records rather
                // than 48.
                long timeValue = BitConverter.ToInt64(_byteArray, (_recordOffset + 344));
                return (new DateTime(1970, 1, 1)).AddSeconds(timeValue);

            }
        }

        /// <summary>
        /// Event
        /// </summary>
        public string Event
        {
            get
            {
                string eventstring = Encoding.Unicode.GetString(_byteArray, _recordOffset + 48, 44);
                eventstring = UtilityMethods.RemoveNullCharacters(eventstring);
                return eventstring;
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                // 204 bytes of UTF-16 hold up to 102 characters.
                string description = Encoding.Unicode.GetString(_byteArray, _recordOffset + 92, 204);
                description = UtilityMethods.RemoveNullCharacters(description);
                return description;
            }
        }

        /// <summary>
        /// Operatorid
        /// </summary>
        public string OperatorId
        {
            get
            {
                string operatorId = Encoding.Unicode.GetString(_byteArray, _recordOffset + 296, 44);
                operatorId = UtilityMethods.RemoveNullCharacters(operatorId);
                return operatorId;
            }
        }


        /// <summary>
        /// Represents the group number
        /// </summary>
        public ushort GroupNumber
        {
            get
            {

                // Read as two bytes, so the value ranges from 0 to 65535.
                ushort ProcessGroupNumberValue = BitConverter.ToUInt16(_byteArray, _recordOffset + 340);
                return ProcessGroupNumberValue;
            }
        }

        public uint CheckSum
        {
            get
            {
                uint checksum = BitConverter.ToUInt32(_byteArray, _recordOffset + 508);
                return checksum;
            }
        }
        /// <summary>
        /// This method returns and stores the DST of the files
        /// </summary>
        public bool DaylightSaving
        {
            get
            {
                // Only a stored value of 1 counts as daylight saving.
                uint dayLightSaving = BitConverter.ToUInt32(_byteArray, RecordOffset + 392);
                return dayLightSaving == 1;
            }
        }

        /// <summary>
        /// Parses the PRIDERIX Audit log file content to DataTable
        /// </summary>
        public DataTable ParsePRIDERIXLogFileContent(ref bool isCheckSumValid)
        {
            var auditFileHeader = new PRIDERIXLogFileHeader(_fileName);
            isCheckSumValid = auditFileHeader.IsValidHeader;

            //PRIDERIX Audit File Structure
            var dataTable = new DataTable();
            dataTable.Columns.Add("Date/Time", typeof(DateTime));
            dataTable.Columns.Add("Event");
            dataTable.Columns.Add("Description");
            dataTable.Columns.Add("Operator Id");
            dataTable.Columns.Add("Group");

            try
            {
                //RecordCount represents number of records
                var countRecord = auditFileHeader.RecordCount;


                for (uint i = 0; i < countRecord; i++)
                {
                    DataRow dRow = dataTable.NewRow();

                    dRow[0] = LogTime; // Date/Time -- Index 0

                    dRow[1] = Event; //Event -- Index 1

                    dRow[2] = Description; //Description -- Index 2

                    dRow[3] = OperatorId; //Operator Id -- Index 3

                    // The group number is turned into a tag using names from the header.
                    dRow[4] = Utility.GetProcessGroupTag(GroupNumber, auditFileHeader); //Group -- Index 4

                    dataTable.Rows.Add(dRow);

                    //Note : Don't skip this check is for 508 bytes
                    if (isCheckSumValid)
                    {
                        var checkSumArrayData = new byte[508];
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
            catch (Exception exception)
            {
                UserMessages.ErrorMessageBox(exception.Message);
                return null;
            }



        }

        /// <summary>
        /// Parses the PRIDERIX Audit log file content to DataTable
        /// </summary>
        /// <returns>returns the datatable</returns>
        public DataTable ParsePRIDERIXLogForAnnotaions()
        {
            var auditfileHeader = new PRIDERIXLogFileHeader(_fileName);

            //PRIDERIX Audit File Structure
            var dataTable = new DataTable();
            dataTable.Columns.Add("Date/Time", typeof(DateTime));
            dataTable.Columns.Add("Event");
            dataTable.Columns.Add("DayLightSaving");

            try
            {
                //RecordCount represents number of records
                var countRecord = auditfileHeader.RecordCount;

                for (uint i = 0; i < countRecord; i++)
                {
                    DataRow dRow = dataTable.NewRow();

                    dRow[0] = LogTime; // Date/Time -- Index 0

                    dRow[1] = Event; //Event -- Index 1

                    dRow[2] = DaylightSaving;

                    dataTable.Rows.Add(dRow);

                    _recordOffset += 512;
                }
                return dataTable;
            }
            catch (Exception exception)
            {
                UserMessages.ErrorMessageBox(exception.Message);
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

                for (uint i = 0; i < recordCount; i++)
                {
                    var checkSumArrayData = new byte[508];
                    // The checksum covers only the first 508 bytes of the record.
                    Buffer.BlockCopy(_byteArray, _recordOffset, checkSumArrayData, 0, checkSumArrayData.Length);

                    //Calculate checksum of given size of the buffer
                    var completeCheckSum = Utility.CalculateCheckSum(checkSumArrayData, 508);

                    //Comparing against last 4 bytes in the buffer
                    if (completeCheckSum != CheckSum)
                    {
                        isValid = false;
                        break;
                    }

                    _recordOffset += 512;
                }



            }
            catch (Exception exception)
            {
                UserMessages.ErrorMessageBox(exception.Message);
                return false;
            }

            return isValid;
        }



    }
}
