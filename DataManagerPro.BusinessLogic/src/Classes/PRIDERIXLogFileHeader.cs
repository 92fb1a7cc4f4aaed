/*
 * Loads the first 512 bytes of the file into memory when constructed and closes the file before
 * the constructor returns. Each property then decodes its field from a fixed offset in that
 * buffer: strings as byte ranges, numbers through BitConverter, and the two time fields shifted
 * into DateTime ticks. FileType, ChannelName and ProcessGroup depend on the file name rather than
 * on the buffer, through Utility.CheckFileType. GetProcessGroups and GetFileDetailInfoListFromFile
 * combine several decoded fields for callers. IsValidHeader compares a checksum computed over the
 * buffer with the one stored in its last four bytes.
 */
#region Reference

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility.Classes;

#endregion

namespace DataManagerPro.BusinessLogic.Classes
{
    #region Reference


    #endregion

    /// <summary>
    /// Reads the fixed 512-byte header of an PRIDERIX log file once at construction and decodes every
    /// field on demand from that buffer. Text fields are UTF-16 (Encoding.Unicode), two bytes per
    /// character, with trailing nulls stripped.
    /// </summary>
    public class PRIDERIXLogFileHeader
    {
        #region Reference

        /// <summary>
        /// Filled once in the constructor and only read afterwards, so every property decodes from
        /// the same snapshot even if the file on disk changes later.
        /// </summary>
        private readonly byte[] _byteArray;
        /// <summary>
        /// Open only while the constructor runs; CloseFiles sets it back to null.
        /// </summary>
        private FileStream _fileStream;
        /// <summary>
        /// Each text field from here to _instrumentSerialNumber, apart from _processGroup, is
        /// overwritten by its getter on every read and is read nowhere else.
        /// </summary>
        private string _configurationName;
        private string _instrumentTag;
        /// <summary>
        /// Shared by the ProcessGroup setter and getter; the getter overwrites it for audit and
        /// batch file types.
        /// </summary>
        private string _processGroup;
        private string _processGroup1Tag;
        private string _processGroup2Tag;
        private string _processGroup3Tag;
        private string _processGroup4Tag;
        private string _processGroup5Tag;
        private string _processGroup6Tag;
        private string _instrumentSerialNumber;
        private readonly string _fileName;
        /// <summary>
        /// Assigned only inside the ChannelName getter, and only for the four PRIDERIX log types.
        /// </summary>
        private string _channelName;

        #endregion

        public PRIDERIXLogFileHeader(string fileName)
        {
            _fileName = fileName;
            _byteArray = new byte[512];
            // FileShare.Read lets other readers keep the file open while this one reads.
            _fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
            // If the file holds fewer than 512 bytes, the rest of the new buffer stays zero, so
            // numeric fields past the end read as zero.
            _fileStream.Read(_byteArray, 0, 512);
            // From here on the object holds no file handle; every later property reads _byteArray
            // only.
            CloseFiles();
        }

        public int LogFileType
        {
            get
            {
                // Byte 0 is returned as a plain int from 0 to 255; nothing here maps it to the
                // LogFileType enum.
                return _byteArray[0];
            }
        }

        public int VersionId
        {
            get
            {
                return _byteArray[1];
            }
        }

        public String ConfigurationName
        {
            get
            {
                // 126 bytes from offset 4 decode to 63 UTF-16 characters (bytes 4 to 129); bytes 2
                // and 3 are read by no property.
                _configurationName = Encoding.Unicode.GetString(_byteArray, 4, 126);
                _configurationName = UtilityMethods.RemoveNullCharacters(_configurationName);
                return _configurationName;
            }
        }

        public String InstrumentTag
        {
            get
            {
                // 42 bytes at 130 to 171 decode to 21 characters.
                _instrumentTag = Encoding.Unicode.GetString(_byteArray, 130, 42);
                _instrumentTag = UtilityMethods.RemoveNullCharacters(_instrumentTag);
                return _instrumentTag;
            }
        }

        public String ProcessGroup1Tag
        {
            get
            {
                // The six process group tags lie back to back, 42 bytes each, at 172, 214, 256,
                // 298, 340 and 382; the last one ends at byte 423.
                _processGroup1Tag = Encoding.Unicode.GetString(_byteArray, 172, 42);
                _processGroup1Tag = UtilityMethods.RemoveNullCharacters(_processGroup1Tag);
                return _processGroup1Tag;
            }
        }

        public String ProcessGroup2Tag
        {
            get
            {
                _processGroup2Tag = Encoding.Unicode.GetString(_byteArray, 214, 42);
                _processGroup2Tag = UtilityMethods.RemoveNullCharacters(_processGroup2Tag);
                return _processGroup2Tag;
            }
        }


        public String ProcessGroup3Tag
        {
            get
            {
                _processGroup3Tag = Encoding.Unicode.GetString(_byteArray, 256, 42);
                _processGroup3Tag = UtilityMethods.RemoveNullCharacters(_processGroup3Tag);
                return _processGroup3Tag;
            }
        }


        public String ProcessGroup4Tag
        {
            get
            {
                _processGroup4Tag = Encoding.Unicode.GetString(_byteArray, 298, 42);
                _processGroup4Tag = UtilityMethods.RemoveNullCharacters(_processGroup4Tag);
                return _processGroup4Tag;
            }
        }

        public String ProcessGroup5Tag
        {
            get
            {
                _processGroup5Tag = Encoding.Unicode.GetString(_byteArray, 340, 42);
                _processGroup5Tag = UtilityMethods.RemoveNullCharacters(_processGroup5Tag);
                return _processGroup5Tag;
            }
        }

        public String ProcessGroup6Tag
        {
            get
            {
                _processGroup6Tag = Encoding.Unicode.GetString(_byteArray, 382, 42);
                _processGroup6Tag = UtilityMethods.RemoveNullCharacters(_processGroup6Tag);
                return _processGroup6Tag;
            }
        }

        public String InstrumentSerialNumber
        {
            get
            {
                // 32 bytes at 424 to 455 give 16 characters; the integer fields start immediately
                // after.
                _instrumentSerialNumber = Encoding.Unicode.GetString(_byteArray, 424, 32);
                _instrumentSerialNumber = UtilityMethods.RemoveNullCharacters(_instrumentSerialNumber);
                return _instrumentSerialNumber;
            }
        }

        public ArchivedFileTypes FileType
        {
            get
            {
                // Decided from the file name, not the header bytes, by calling
                // Utility.CheckFileType again on every read, then cast through int into
                // ArchivedFileTypes.
                var filetype = (int)Utility.CheckFileType(_fileName);
                return (ArchivedFileTypes)filetype;
            }
        }

        public int DateFormat
        {
            get
            {
                // Three Int32 values sit at 456, 460 and 464, decoded in the machine's byte order
                // by BitConverter.
                return BitConverter.ToInt32(_byteArray, 456);
            }
        }

        public int TimeFormat
        {
            get
            {
                return BitConverter.ToInt32(_byteArray, 460);
            }
        }

        public int Language
        {
            get
            {
                return BitConverter.ToInt32(_byteArray, 464);
            }
        }

        public long FileEndTime
        {
            get
            {
                // The stored value is treated as 100-nanosecond ticks counted from
                // DateTime.MinValue plus 1600 years; adding that base's Ticks gives ordinary
                // DateTime ticks, so a stored 0 yields exactly MinValue.AddYears(1600).Ticks.
                var endtime = BitConverter.ToInt64(_byteArray, 468);
                var tmpDateTime = DateTime.MinValue;

                var dateTime = endtime + tmpDateTime.AddYears(1600).Ticks;
                return dateTime;
            }
        }

        public long FileStartTime
        {
            get
            {
                // Same conversion as FileEndTime, from the eight bytes at 476 to 483; bytes 484 to
                // 491 are read by no property.
                var starttime = BitConverter.ToInt64(_byteArray, 476);
                var startDateTime = DateTime.MinValue;

                var dateTime = starttime + startDateTime.AddYears(1600).Ticks;
                return dateTime;
            }
        }

        public uint CurrentRecordNumber
        {
            get
            {
                // Bytes 492 to 495; RecordCount reads the same four bytes, so the two properties
                // always return the same value.
                return BitConverter.ToUInt32(_byteArray, 492);
            }
        }

        public uint MaxRecordNumber
        {
            get
            {
                // Bytes 496 to 499; bytes 500 to 507 are read by no property.
                return BitConverter.ToUInt32(_byteArray, 496);
            }
        }

        public String ChannelName
        {

            get
            {
                // Audit and batch logs get an empty name. For any type outside the four cases the
                // field is left unchanged, so the getter returns null unless an earlier read set
                // it.
                switch (FileType)
                {
                    case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
                    case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
                        _channelName = string.Empty;
                        break;
                    case ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile:
                        _channelName = "Alarm Log";
                        break;
                    case ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile:
                        _channelName = "Totalizer Log";
                        break;
                }
                return _channelName;


            }
        }


        public String ProcessGroup
        {
            get
            {
                // Only audit and batch PRIDERIX logs override the value here; for every other type
                // the getter returns what the setter stored last, or null. A value set on an audit
                // or batch file is replaced on the next read.
                switch (FileType)
                {
                    case ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile:
                        _processGroup = "Audit Log";
                        break;
                    case ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile:
                        _processGroup = "Batch Log";
                        break;
                }

                return _processGroup;
            }
            set { _processGroup = value; }
        }

        public uint CheckSum
        {
            get
            {
                // The last four bytes of the header, 508 to 511.
                return BitConverter.ToUInt32(_byteArray, 508);
            }
        }

        public Boolean IsValidHeader
        {
            get
            {
                // Utility.CalculateCheckSum gets the buffer and 508, the offset where the stored
                // checksum begins; the header counts as valid only when the two values match.
                uint checkSum = Utility.CalculateCheckSum(_byteArray, 508);

                return checkSum == CheckSum;
            }
        }

        public uint RecordCount
        {
            get
            {

                return BitConverter.ToUInt32(_byteArray, 492);
            }
        }

        public void CloseFiles()
        {
            if (_fileStream != null)
            {
                // Setting the field to null afterwards makes any further call do nothing.
                _fileStream.Close();
                _fileStream = null;
            }
        }

        public List<string> GetProcessGroups()
        {
            // Tags are added in slot order 1 to 6, and null or empty ones are skipped. For
            // example, if only slots 2 and 5 hold text, the list is [tag2, tag5]. Each kept tag is
            // decoded twice, once for the test and once for the add.
            var processGroups = new List<string>();
            if (!string.IsNullOrEmpty(ProcessGroup1Tag))
            {
                processGroups.Add(ProcessGroup1Tag);
            }
            if (!string.IsNullOrEmpty(ProcessGroup2Tag))
            {
                processGroups.Add(ProcessGroup2Tag);
            }
            if (!string.IsNullOrEmpty(ProcessGroup3Tag))
            {
                processGroups.Add(ProcessGroup3Tag);
            }
            if (!string.IsNullOrEmpty(ProcessGroup4Tag))
            {
                processGroups.Add(ProcessGroup4Tag);
            }
            if (!string.IsNullOrEmpty(ProcessGroup5Tag))
            {
                processGroups.Add(ProcessGroup5Tag);
            }
            if (!string.IsNullOrEmpty(ProcessGroup6Tag))
            {
                processGroups.Add(ProcessGroup6Tag);
            }
            return processGroups;
        }

        public List<FileDetailInfo> GetFileDetailInfoListFromFile(string fileNameinDB, int isValid,string _processGroupName)
        {
            // Always returns a list with exactly one entry. The process group comes from the
            // caller rather than from the header tags, and ChannelTag is left empty.
            var fileDetailInfoList = new List<FileDetailInfo>();

            var fileDetailInfo = new FileDetailInfo();
            fileDetailInfo.ChannelTag = string.Empty;
            fileDetailInfo.InstrumentSerialNumber = InstrumentSerialNumber;
            fileDetailInfo.InstrumentTag = InstrumentTag;
            fileDetailInfo.ProcessGroup = _processGroupName;
            fileDetailInfo.ChannelName = ChannelName;
            fileDetailInfo.FileName = fileNameinDB;
            fileDetailInfo.FileSignatureInfo = isValid;
            // FileStartTime and FileEndTime are already DateTime ticks; new DateTime throws
            // ArgumentOutOfRangeException if a stored value pushes them outside DateTime's range.
            fileDetailInfo.RecordStartDate = new DateTime(FileStartTime);
            fileDetailInfo.RecordEndDate = new DateTime(FileEndTime);
            fileDetailInfoList.Add(fileDetailInfo);

            return fileDetailInfoList;
        }
    }
}
