using System;
using System.Text.RegularExpressions;

using DataManagerPro.BusinessLogic.DTO;

namespace DataManagerProfessional
{
    /// <summary>
    /// Class contains methods which checks whether the file provided is valid or not and which type of file.
    /// </summary>
    internal class FileTypeChecker
    {
        #region Constructor
        /// <summary>
        /// Class constructor is declared private so that the class cannot be inherited.
        /// </summary>
        private FileTypeChecker()
        {
        }
        #endregion

        internal static ArchivedFileTypes CheckFileType(Object value)
        {
            if (value == null)
            {
                throw (new ArgumentNullException("value"));
            }
            else
            {
                if (value.ToString().IndexOf('.') >= 0)
                {
                    string[] tempString = (value.ToString().Split('.'));

                    int count = tempString.Length - 1;

                    if (tempString[count].Length == 3)
                    {                        
                        // Check whether the channel file contains the numeric value appended to D.
                        if (Regex.IsMatch(tempString[count], "[Dd][0-9][0-9]"))
                            return ArchivedFileTypes.CsvChannelDataFile;

                        // Check whether the archived file contains the numeric value appended to B or Dx.
                        if (Regex.IsMatch(tempString[count], "(([Bb][0-9][0-9])|([Dd][Xx][0-9]))"))
                            return ArchivedFileTypes.BinaryChannelDataFile;

                        // Check whether the batch file contains the numeric value appended to Xe.
                        if (Regex.IsMatch(tempString[count], "[Xx][Ee][0-9]"))
                            return ArchivedFileTypes.EncryptedBatchLogFile;

                        // Check whether the parameter file contains the numeric value appended to V or Dx.
                        if (Regex.IsMatch(tempString[count], "(([Vv][0-9][0-9])|([Dd][Xx][0-9]))"))
                            return ArchivedFileTypes.BinaryBatchDataFile;

                        // Check whether the audit trail file contains the numeric value appended to A.
                        if (Regex.IsMatch(tempString[count], "[Aa][0-9][0-9]"))
                            return ArchivedFileTypes.CsvAuditLogFile;

                        // Check whether the alarm totalizer file contains the numeric value appended to E.
                        if (Regex.IsMatch(tempString[count], "[Ee][0-9][0-9]"))
                            return ArchivedFileTypes.CsvAlarmLogFile;

                        // Check whether the summary totalizer file contains the numeric value appended to EE.
                        if (Regex.IsMatch(tempString[count], "[Ee][Ee][0-9]"))
                            return ArchivedFileTypes.EncryptedAlarmLogFile;

                        // Check whether the audit trail file contains the numeric value appended to Ae.
                        if (Regex.IsMatch(tempString[count], "[Aa][Ee][0-9]"))
                            return ArchivedFileTypes.EncryptedAuditLogFile;

                        // Check whether the batch file contains the numeric value appended to Xe.
                        if (Regex.IsMatch(tempString[count], "[Xx][Ee][0-9]"))
                            return ArchivedFileTypes.EncryptedBatchLogFile;

                        // Check whether the transmit alarm file contains the numeric value appended to Te.
                        if (Regex.IsMatch(tempString[count], "[Tt][Ee][0-9]"))
                            return ArchivedFileTypes.EncryptedTotalizerLogFile;

                        // Check whether the transmit log file contains the numeric value appended to T.
                        if (Regex.IsMatch(tempString[count], "[Tt][0-9][0-9]"))
                            return ArchivedFileTypes.CsvTotalizerLogFile;

                        // Check whether the file is dat type file.
                        if (Regex.IsMatch(tempString[count], "dat"))
                            return ArchivedFileTypes.DatFile;

                        // Check whether the signature file contains the numeric value appended to S.
                        if (Regex.IsMatch(tempString[count], "[Ss][0-9][0-9]"))
                            return ArchivedFileTypes.SignatureFile;

                        // Check whether the Event file contains the numeric value appended to Ex.
                        if (Regex.IsMatch(tempString[count], "[Ee][Xx][0-9]"))
                            return ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile;

                        // Check whether the Alarm log file contains the numeric value appended to Ax.
                        if (Regex.IsMatch(tempString[count], "[Aa][Xx][0-9]"))
                            return ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile;

                        // Check whether the Totalizer file contains the numeric value appended to Tx.
                        if (Regex.IsMatch(tempString[count], "[Tt][Xx][0-9]"))
                            return ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile;

                        // Check whether the Batch file contains the numeric value appended to Bx.
                        if (Regex.IsMatch(tempString[count], "[Bb][Xx][0-9]"))
                            return ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile;
                    }
                }
            }
            return ArchivedFileTypes.UnknownArchiveFileType;
        }
    }
}
