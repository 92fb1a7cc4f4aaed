/*
 * Loads a whole totalizer log file into memory and decodes fixed 1024-byte records, starting at
 * byte 512, into DataTable rows. Each field property reads at a fixed distance from RecordOffset,
 * so its value belongs to whichever record the offset points at right now. The three parse methods
 * and IsValidRecords loop over a record count, read the properties, then move the offset on by
 * 1024. The offset is never reset, so a second parse or validation call on the same instance
 * starts after the records already read. An exception inside any loop is shown in a message box
 * and becomes a null or false result.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using DataManagerPro.BusinessLogic.ENUMS.PRIDERIX;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro_Utility.Classes;

namespace DataManagerPro.BusinessLogic.Classes
{
    public class PRIDERIXTotalizerFileRecord
    {
        private readonly byte[] _byteArray;
        private readonly string _fileName;
        /// <summary>
        /// Start of the current record: 512 for the first and 512 + 1024 × k for record k, so
        /// record 2 begins at 2560 and its stored checksum sits at 3580.
        /// </summary>
        private int _recordOffset;

        public PRIDERIXTotalizerFileRecord(string fileName)
        {
            _fileName = fileName;
            _byteArray = File.ReadAllBytes(_fileName);
            _recordOffset = 512;
        }

        public DateTime LogTime
        {
            get
            {
                // Eight bytes at record offset 560 (512 + 48), in the platform's byte order, count
                // seconds after the 1970 epoch; 86400 gives midnight one day later. The result's
                // Kind is Unspecified, so no time-zone conversion is applied.
                long Log_Time = BitConverter.ToInt64(_byteArray, RecordOffset + (512 + 48));
                var dt = new DateTime(1970, 1, 1).AddSeconds(Log_Time);
                return dt;
            }
        }

        public string TotalizerTag
        {
            get
            {
                // The 44 bytes are decoded as UTF-16 little-endian, a fixed 22-character field,
                // and the text is passed through RemoveNullCharacters before it is returned.
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 48, 44);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public string SourceTag
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 92, 36);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public string BatchTotal
        {
            get
            {
                // Each 24-byte text field holds 12 UTF-16 characters; totals and values stay as
                // the text stored in the file and are not parsed into numbers.
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 136, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public string TotalUnits
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 344, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public string MaxValue
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 168, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public DateTime MaxDateTime
        {
            get
            {
                // Same seconds-since-epoch encoding as LogTime, read from offset 608 (512 + 96).
                long Max_DateTime = BitConverter.ToInt64(_byteArray, RecordOffset + (512 + 96));
                var dt = new DateTime(1970, 1, 1).AddSeconds(Max_DateTime);
                return dt;
            }
        }

        public string MinValue
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 192, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public DateTime MinDateTime
        {
            get
            {
                long Min_DateTime = BitConverter.ToInt64(_byteArray, RecordOffset + (512 + 144));
                var dt = new DateTime(1970, 1, 1).AddSeconds(Min_DateTime);
                return dt;
            }
        }

        public string Average
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 320, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public string Units
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 504, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public string SecureTotal
        {
            get
            {
                var currentValue = Encoding.Unicode.GetString(_byteArray, RecordOffset + 376, 24);
                currentValue = currentValue.RemoveNullCharacters();
                return currentValue;
            }
        }

        public ushort Events
        {
            get
            {
                return BitConverter.ToUInt16(_byteArray, RecordOffset + 556);
            }
        }

        public ushort GroupNumber
        {
            get
            {
                // GetProcessGroupTag turns this into a tag, and the data-pane parse compares it
                // with the requested group to filter records.
                return BitConverter.ToUInt16(_byteArray, RecordOffset + 558);
            }
        }

        public ushort ChannelNumber
        {
            get
            {
                return BitConverter.ToUInt16(_byteArray, RecordOffset + 708);
            }
        }

        public uint CheckSum
        {
            get
            {
                // Last four bytes of the 1024-byte record, compared with Utility.CalculateCheckSum
                // over the first 1020; that sum is 16-bit, so only stored values up to 65535 can
                // match.
                return BitConverter.ToUInt32(_byteArray, RecordOffset + 1020);
            }
        }

        /// <summary>
        /// A caller can point every field property at any record by setting this; reads that run
        /// past the end of the array throw an argument exception.
        /// </summary>
        public int RecordOffset
        {
            get
            {
                return _recordOffset;
            }
            set
            {
                _recordOffset = value;
            }
        }

        public bool DaylightSaving
        {
            get
            {
                // Only a stored value of exactly 1 means daylight saving; 0 and any other value,
                // such as 2, give false.
                var day_Saving = BitConverter.ToUInt32(_byteArray, RecordOffset + 704);
                if (day_Saving == 1)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// isCheckSumValid starts as the header's IsValidHeader and is cleared by the first record
        /// whose checksum fails; from then on, or from the start if the header was already invalid,
        /// no record checksum is computed. Rows are added before the check, so a failing record
        /// still appears in the table. Exceptions in the header constructor, which runs before the
        /// try, are not caught here.
        /// </summary>
        public DataTable ParsePRIDERIXLogFileContent(ref bool isCheckSumValid)
        {

            var priderixLogFileHeader = new PRIDERIXLogFileHeader(_fileName);
            isCheckSumValid = priderixLogFileHeader.IsValidHeader;

            // Columns 0 to 14 come from the shared structure; the two added here become indexes 15
            // and 16, which the row assignments below use.
            var dt = ConstructTotalizerTableStructure();
            dt.Columns.Add("Group");
            dt.Columns.Add("GroupNumber");

            try
            {
                uint recordCount = priderixLogFileHeader.RecordCount;


                // The count comes from the header, not the file length; if fewer records are
                // present, the first read past the array throws and the method returns null.
                for (uint k = 0; k < recordCount; k++)
                {
                    var dr = dt.NewRow();

                    dr[0] = LogTime;
                    dr[1] = TotalizerTag;
                    dr[2] = SourceTag;
                    dr[3] = BatchTotal;
                    dr[4] = TotalUnits;
                    dr[5] = MaxValue;
                    // Date and time of day go into separate columns; ToShortDateString follows the
                    // current culture, so the date text differs between machines.
                    dr[6] = MaxDateTime.Date.ToShortDateString();
                    dr[7] = MaxDateTime.TimeOfDay;
                    dr[8] = MinValue;
                    dr[9] = MinDateTime.Date.ToShortDateString();
                    dr[10] = MinDateTime.TimeOfDay;
                    dr[11] = Average;
                    dr[12] = Units;
                    dr[13] = SecureTotal;
                    dr[14] = LanguageStringManager.GetNlsString(((TotalizerEventType)Events).GetDescription());
                    dr[15] = Utility.GetProcessGroupTag(GroupNumber, priderixLogFileHeader);
                    dr[16] = GroupNumber;
                    dt.Rows.Add(dr);

                    //Check if record is valid?
                    if (isCheckSumValid)
                    {
                        // Only the first 1020 bytes are summed, leaving out the stored checksum
                        // itself.
                        var buffer = new byte[(1024 - 4)];
                        Buffer.BlockCopy(_byteArray, _recordOffset, buffer, 0, buffer.Length);
                        uint checkSum = Utility.CalculateCheckSum(buffer, (1024 - 4));

                        if (checkSum != CheckSum)
                        {
                            isCheckSumValid = false;
                        }
                    }

                    // Must stay after the checksum step, because BlockCopy and the CheckSum
                    // property both use the offset of the record just added.
                    _recordOffset += 1024;
                }
            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
                return null;
            }

            return dt;
        }

        /// <summary>
        /// Adds only records whose GroupNumber equals processGroupNumber, but moves the offset on
        /// for every record so skipped ones never shift later reads. No checksums are checked.
        /// Instrument joins the header's tag and serial number, so tag TT1 and serial 42 give "TT1
        /// (42)", and PG holds the group's tag.
        /// </summary>
        public DataTable ParsePRIDERIXLogFileContentForDataPane(int processGroupNumber)
        {

            var priderixLogFileHeader = new PRIDERIXLogFileHeader(_fileName);

            var dt = ConstructTotalizerTableStructure();
            dt.Columns.Add("Instrument");
            dt.Columns.Add("PG");

            try
            {
                uint recordCount = priderixLogFileHeader.RecordCount;


                for (uint k = 0; k < recordCount; k++)
                {
                    if (GroupNumber == processGroupNumber)
                    {
                        var dr = dt.NewRow();

                        dr[0] = LogTime;
                        dr[1] = TotalizerTag;
                        dr[2] = SourceTag;
                        dr[3] = BatchTotal;
                        dr[4] = TotalUnits;
                        dr[5] = MaxValue;
                        dr[6] = MaxDateTime.Date.ToShortDateString();
                        dr[7] = MaxDateTime.TimeOfDay;
                        dr[8] = MinValue;
                        dr[9] = MinDateTime.Date.ToShortDateString();
                        dr[10] = MinDateTime.TimeOfDay;
                        dr[11] = Average;
                        dr[12] = Units;
                        dr[13] = SecureTotal;
                        dr[14] = LanguageStringManager.GetNlsString(((TotalizerEventType)Events).GetDescription());
                        dr[15] = priderixLogFileHeader.InstrumentTag + " ("
                                   + priderixLogFileHeader.InstrumentSerialNumber + ")" ;
                        dr[16] = Utility.GetProcessGroupTag(GroupNumber, priderixLogFileHeader);
                        dt.Rows.Add(dr);
                    }

                    _recordOffset += 1024;
                }
            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
                return null;
            }

            return dt;
        }

        /// <summary>
        /// Fills only columns 0 to 4 and 14 to 17, so the value, date and unit columns 5 to 13 stay
        /// DBNull. Index 15 holds the raw group number rather than a tag, and the added columns are
        /// string-typed because no type is given.
        /// </summary>
        public DataTable ParsePRIDERIXLogForAnnotaions()
        {
            var priderixLogFileHeader = new PRIDERIXLogFileHeader(_fileName);

            var dt = ConstructTotalizerTableStructure();
            dt.Columns.Add("GroupNumber");
            dt.Columns.Add("ChannelNumber");
            dt.Columns.Add("DaylightSaving");

            try
            {
                uint recordCount = priderixLogFileHeader.RecordCount;

                for (uint k = 0; k < recordCount; k++)
                {
                    var dr = dt.NewRow();

                    dr[0] = LogTime;
                    dr[1] = TotalizerTag;
                    dr[2] = SourceTag;
                    dr[3] = BatchTotal;
                    dr[4] = TotalUnits;
                    dr[14] = LanguageStringManager.GetNlsString(((TotalizerEventType)Events).GetDescription());
                    dr[15] = GroupNumber;
                    dr[16] = ChannelNumber;
                    dr[17] = DaylightSaving;

                    dt.Rows.Add(dr);

                    _recordOffset += 1024;
                }
            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
                return null;
            }

            return dt;
        }

        /// <summary>
        /// Builds the 15 shared columns, indexes 0 to 14; only the first is typed DateTime and the
        /// rest default to string. Callers append their own columns from 15 upward and write by
        /// index, so inserting or reordering a column here shifts every caller's data.
        /// </summary>
        public DataTable ConstructTotalizerTableStructure()
        {
            var priderixLogFileTotalizerTable = new DataTable();
            priderixLogFileTotalizerTable.Columns.Add("DateTime1", typeof(DateTime));
            priderixLogFileTotalizerTable.Columns.Add("Totalizer Tag");
            priderixLogFileTotalizerTable.Columns.Add("Source Tag");
            priderixLogFileTotalizerTable.Columns.Add("Batch Total");
            priderixLogFileTotalizerTable.Columns.Add("Total Units");
            priderixLogFileTotalizerTable.Columns.Add("Max Value");
            priderixLogFileTotalizerTable.Columns.Add("Max Date");
            priderixLogFileTotalizerTable.Columns.Add("Max Time");
            priderixLogFileTotalizerTable.Columns.Add("Min Value");
            priderixLogFileTotalizerTable.Columns.Add("Min Date");
            priderixLogFileTotalizerTable.Columns.Add("Min Time");
            priderixLogFileTotalizerTable.Columns.Add("Average");
            priderixLogFileTotalizerTable.Columns.Add("Units");
            priderixLogFileTotalizerTable.Columns.Add("Secure Total");
            priderixLogFileTotalizerTable.Columns.Add("Events");
            return priderixLogFileTotalizerTable;
        }

        /// <summary>
        /// Checks recordCount records from the current offset and stops at the first mismatch,
        /// leaving the offset on that record. A count of zero gives true; any exception, such as
        /// reading past the file's end, is shown to the user and gives false.
        /// </summary>
        public bool IsValidRecords(uint recordCount)
        {
            bool isValid = true;
            try
            {
                for (uint recCount = 0; recCount < recordCount; recCount++)
                {
                    var buffer = new byte[(1024 - 4)];
                    Buffer.BlockCopy(_byteArray, _recordOffset, buffer, 0, buffer.Length);
                    uint checkSum = Utility.CalculateCheckSum(buffer, (1024 - 4));

                    if (checkSum != CheckSum)
                    {
                        isValid = false;
                        break;
                    }

                    _recordOffset += 1024;
                }

            }
            catch (Exception ex)
            {
                UserMessages.ErrorMessageBox(ex.Message);
                return false;
            }

            return isValid;

        }
    }
}
