/*
 * Loads a binary data file into memory and checks the checksums of its consecutive 512-byte
 * records, starting at byte 512. Each record's first 508 bytes are summed and compared with the
 * 32-bit value stored in its last 4 bytes. The loop advances the shared offset, so a repeat check
 * on one instance needs RecordOffset reset to 512.
 */
using System;
using System.Linq;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro_Utility.Classes;
using System.IO;

namespace DataManagerPro.BusinessLogic.Classes
{
    /// <summary>
    /// To read the data from the priderix binary files
    /// </summary>
    public class PRIDERIXBinaryFileRecord
    {
        private readonly byte[] _byteArray;
        private readonly string _fileName;
        private int _recordOffset;

        public PRIDERIXBinaryFileRecord(string fileName)
        {
            _fileName = fileName;
            _byteArray = File.ReadAllBytes(_fileName);
            // The first record follows the leading 512 bytes.
            _recordOffset = 512;
        }

        public uint CheckSum
        {
            get
            {
                // Reads bytes 508–511 of whichever record RecordOffset points at.
                uint checksum = BitConverter.ToUInt32(_byteArray, RecordOffset + 508);
                return checksum;
            }
        }

        public int RecordOffset
        {
            get { return _recordOffset; }
            set { _recordOffset = value; }
        }

        /// <summary>
        /// Checks the Validity of the Record
        /// </summary>
        public bool IsValidRecords(uint recordCount)
        {
            bool isValid = true;

            try
            {

                // A count of zero skips the loop and returns true. The count comes from the
                // caller.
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
                        // Stops at the first mismatch, with the offset still on that record.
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
