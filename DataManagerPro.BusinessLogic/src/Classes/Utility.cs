/*
 * Static helpers for the PRIDERIX log readers: classifying an archived file by its three-character
 * extension, summing record bytes into a checksum, turning an integer's low byte into a '0'/'1'
 * array, mapping process group numbers or flag arrays onto header tags or number lists, and
 * checking a header's serial number and instrument tag. IsValidRecords joins several of them,
 * classifying the file name with CheckFileType and running the matching record class's checksum
 * loop. Default and error texts come from LanguageStringManager by key.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

namespace DataManagerPro.BusinessLogic.Classes
{
    public class Utility
    {
        /// <summary>
        /// Only the text after the last '.' is examined, and it must be exactly three characters;
        /// anything else, including a name with no dot, is UnknownArchiveFileType. Tests run in
        /// order and the first match wins, and since every pattern is three characters wide, an
        /// unanchored match still covers the whole extension. Letters match in either case except
        /// "dat", which must be lower case, so "DAT" is unknown. For example "run.T05" is
        /// CsvTotalizerLogFile and "run.TX5" is EncryptedPRIDERIXTotalizerLogFile.
        /// </summary>
        public static ArchivedFileTypes CheckFileType(object value)
        {

            if (value == null) throw new ArgumentNullException("value");

            if (value.ToString().IndexOf('.') >= 0)
            {
                string[] arr = value.ToString().Split('.');
                int lastArrayPosition = arr.Length - 1;

                if (arr[lastArrayPosition].Length == 3)
                {
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Dd][0-9][0-9]"))
                    {
                        return ArchivedFileTypes.CsvChannelDataFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "(([Bb][0-9][0-9])|([Dd][Xx][0-9]))"))
                    {
                        return ArchivedFileTypes.BinaryChannelDataFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Xx][Ee][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedBatchLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "(([Vv][0-9][0-9])|([Dd][Xx][0-9]))"))
                    {
                        return ArchivedFileTypes.BinaryBatchDataFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Aa][0-9][0-9]"))
                    {
                        return ArchivedFileTypes.CsvAuditLogFile;
                    }
                    // This pattern needs digits in the last two places, so "EE1" falls through to
                    // the encrypted alarm test below.
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Ee][0-9][0-9]"))
                    {
                        return ArchivedFileTypes.CsvAlarmLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Ee][Ee][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedAlarmLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Aa][Ee][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedAuditLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Xx][Ee][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedBatchLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Tt][Ee][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedTotalizerLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Tt][0-9][0-9]"))
                    {
                        return ArchivedFileTypes.CsvTotalizerLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "dat"))
                    {
                        return ArchivedFileTypes.DatFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Ss][0-9][0-9]"))
                    {
                        return ArchivedFileTypes.SignatureFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Ee][Xx][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Aa][Xx][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Tt][Xx][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile;
                    }
                    if (Regex.IsMatch(arr[lastArrayPosition], "[Bb][Xx][0-9]"))
                    {
                        return ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile;
                    }
                    return ArchivedFileTypes.UnknownArchiveFileType;
                }

                return ArchivedFileTypes.UnknownArchiveFileType;
            }
            return ArchivedFileTypes.UnknownArchiveFileType;
        }

        /// <summary>
        /// Calculates the RVCX check sum for the given record and a given length
        /// </summary>
        /// <param name="byteArray">the byte array of values</param>
        /// <param name="size">the number of bytes to sum</param>
        /// <returns>checksum of the record</returns>
        public static uint CalculateCheckSum(byte[] byteArray, int size)
        {
            int i;
            // The accumulator is 16-bit, so under the default unchecked arithmetic the sum wraps
            // modulo 65536: 1020 bytes of 0xFF add up to 260100, which leaves 63492. size must not
            // exceed the array length.
            ushort checksum = 0;

            // Read the whole record from value, summing the binary values.
            for (i = 0; i < size; i++)
            {
                checksum += byteArray[i];
            }

            return (checksum);
        }

        /// <summary>
        /// Returns eight '0'/'1' characters for the low eight bits of n, least significant first: n
        /// = 5 (binary 101) gives "10100000", and 261 gives the same because higher bits are
        /// ignored. Indexes 0 to 5 line up with how the two alarm process group methods read groups
        /// 1 to 6.
        /// </summary>
        public static char[] GetBitsForIntByte(int n)
        {

            char[] ret = new char[8];
            int counter = 0;

            for (int i = 0; i < 8; i++)
            {

                if ((n & (1 << i)) != 0)
                {
                    ret[counter] = '1';
                }
                else
                    ret[counter] = '0';
                counter++;
            }

            return ret;
        }

        /// <summary>
        /// Groups 1 to 6 map to the header's matching ProcessGroupNTag; 0, 7 and any other number
        /// fall back to the localized "default_processGroup" text.
        /// </summary>
        public static string GetProcessGroupTag(int group, PRIDERIXLogFileHeader priderixLogFileHeader)
        {
            string pg;
            switch (group)
            {
                case 1:
                    pg = priderixLogFileHeader.ProcessGroup1Tag;
                    break;
                case 2:
                    pg = priderixLogFileHeader.ProcessGroup2Tag;
                    break;
                case 3:
                    pg = priderixLogFileHeader.ProcessGroup3Tag;
                    break;
                case 4:
                    pg = priderixLogFileHeader.ProcessGroup4Tag;
                    break;
                case 5:
                    pg = priderixLogFileHeader.ProcessGroup5Tag;
                    break;
                case 6:
                    pg = priderixLogFileHeader.ProcessGroup6Tag;
                    break;
                default:
                    pg = LanguageStringManager.GetNlsString("default_processGroup");
                    break;
            }

            return pg;
        }

        /// <summary>
        /// Reads indexes 0 to 5 as groups 1 to 6, so the array needs at least six entries or the
        /// first test throws. When all six are '1' the localized default group name replaces the
        /// list. Otherwise the tags of groups marked '1' are joined with commas in group order, so
        /// "10100000" gives group 1's tag, a comma and group 3's tag; characters other than '1' are
        /// skipped, and no '1' gives an empty string.
        /// </summary>
        public static string GetAlarmProcessGroupTag(char[] processGroups, PRIDERIXLogFileHeader priderixLogFileHeader)
        {
            if (processGroups[0] == '1' && processGroups[1] == '1' && processGroups[2] == '1' && processGroups[3] == '1' && processGroups[4] == '1' && processGroups[5] == '1')
            {
                return LanguageStringManager.GetNlsString("default_processGroup");
            }

            var sb = new StringBuilder();

            // A '1' past index 5 reaches the default branch and appends an empty string, so the
            // seventh and eighth bits of a GetBitsForIntByte result add no text.
            for (int i = 0; i < processGroups.Length; i++)
            {
                string pg;
                switch (processGroups[i])
                {
                    case '0':
                        continue;
                    case '1':
                        break;
                    default:
                        continue;
                }

                switch (i)
                {
                    case 0:
                        pg = priderixLogFileHeader.ProcessGroup1Tag;
                        break;
                    case 1:
                        // The comma is written only when text is already present, so the first tag
                        // written has no leading comma.
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = priderixLogFileHeader.ProcessGroup2Tag;
                        break;
                    case 2:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = priderixLogFileHeader.ProcessGroup3Tag;
                        break;
                    case 3:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = priderixLogFileHeader.ProcessGroup4Tag;
                        break;
                    case 4:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = priderixLogFileHeader.ProcessGroup5Tag;
                        break;
                    case 5:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = priderixLogFileHeader.ProcessGroup6Tag;
                        break;
                    default:
                        pg = string.Empty;
                        break;
                }
                sb.Append(pg);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same flag reading as GetAlarmProcessGroupTag, but yields group numbers: "10100000" gives
        /// "1,3", all six set gives "1,2,3,4,5,6" through the early return, and no '1' gives an
        /// empty string.
        /// </summary>
        public static string GetAlarmProcessGroupNumber(char[] processGroups)
        {
            if (processGroups[0] == '1' && processGroups[1] == '1' && processGroups[2] == '1' && processGroups[3] == '1' && processGroups[4] == '1' && processGroups[5] == '1')
            {
                return "1,2,3,4,5,6";
            }

            var sb = new StringBuilder();

            for (int i = 0; i < processGroups.Length; i++)
            {
                string pg;
                switch (processGroups[i])
                {
                    case '0':
                        continue;
                    case '1':
                        break;
                    default:
                        continue;
                }

                switch (i)
                {
                    case 0:
                        pg = "1";
                        break;
                    case 1:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = "2";
                        break;
                    case 2:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = "3";
                        break;
                    case 3:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = "4";
                        break;
                    case 4:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = "5";
                        break;
                    case 5:
                        if (sb.Length != 0)
                        {
                            sb.Append(',');
                        }
                        pg = "6";
                        break;
                    default:
                        pg = string.Empty;
                        break;
                }
                sb.Append(pg);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each case builds a fresh record reader from the file name, so its checksum walk starts
        /// from that reader's initial offset. The two binary data types share one reader. Types
        /// with no case here, such as the CSV logs or an unknown extension, come back valid without
        /// any check.
        /// </summary>
        public static bool IsValidRecords(uint recordCount, string fileName)
        {
            bool isValid = true;

            switch(CheckFileType(fileName))
            {
                case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
                    var priderixAuditFileRecord = new PRIDERIXAuditFileRecord(fileName);
                    isValid = priderixAuditFileRecord.IsValidRecords(recordCount);
                    break;
                case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
                    var priderixBatchFileRecord = new PRIDERIXBatchFileRecord(fileName);
                    isValid = priderixBatchFileRecord.IsValidRecords(recordCount);
                    break;
                case ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile:
                    var priderixAlarmFileRecord = new PRIDERIXAlarmFileRecord(fileName);
                    isValid = priderixAlarmFileRecord.IsValidRecords(recordCount);
                    break;
                case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
                    var priderixTotalizerFileRecord = new PRIDERIXTotalizerFileRecord(fileName);
                    isValid = priderixTotalizerFileRecord.IsValidRecords(recordCount);
                    break;
                case ArchivedFileTypes.BinaryChannelDataFile:
                case ArchivedFileTypes.BinaryBatchDataFile:
                    var priderixBinaryFileRecord = new PRIDERIXBinaryFileRecord(fileName);
                    isValid = priderixBinaryFileRecord.IsValidRecords(recordCount);
                    break;
            }

            return isValid;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, leaving a localized reason in
        /// whyNotValid, which is cleared first so it is empty on success. A missing serial number
        /// and one with a disallowed character both report the same "serial_number_not_found" text.
        /// The null-or-empty test has to come first, because IsSerialNumberValid calls ToCharArray
        /// and throws on null.
        /// </summary>
        public static bool IsPRIDERIXFileHeaderValid(PRIDERIXLogFileHeader priderixLogFileHeader, ref string whyNotValid)
        {
            whyNotValid = string.Empty;

            //Is Serial Number present?
            if (string.IsNullOrEmpty(priderixLogFileHeader.InstrumentSerialNumber))
            {
                whyNotValid = LanguageStringManager.GetNlsString("serial_number_not_found");
                return false;
            }

            //Is Serial Number valid?
            if (!IsSerialNumberValid(priderixLogFileHeader.InstrumentSerialNumber))
            {
                whyNotValid = LanguageStringManager.GetNlsString("serial_number_not_found");
                return false;
            }

            //Is Instrument Tag Number present?
            if (string.IsNullOrEmpty(priderixLogFileHeader.InstrumentTag))
            {
                whyNotValid = LanguageStringManager.GetNlsString("instrument_tag_missing");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The allowed range runs from 0x2F to 0x7A and so also admits digits, both letter cases
        /// and characters such as ':', '@' and '_'; a hyphen (0x2D) or a space (0x20) fails. An
        /// empty string passes because the loop never runs.
        /// </summary>
        public static bool IsSerialNumberValid(string serialNumber)
        {
            // Check to see if serial number characters are valid
            char[] serialChars = serialNumber.ToCharArray();

            foreach (char serialChar in serialChars)
            {
                // Only characters from '/' to 'z' are allowed.  Anything else, sn must be bad.
                int tmpVal = serialChar;
                if (tmpVal < 0x2F || tmpVal > 0x7A)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
