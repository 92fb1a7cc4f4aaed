/*
 * Turns an audit log into a DataTable with Date/Time, Event, Description and Operator Id columns.
 * ParseFile picks a route from the file extension through Utility.CheckFileType. Encrypted files
 * are first rewritten to the temp folder by Utility.DecryptFile, plain files are read directly,
 * and PRIDERIX files go to PRIDERIXAuditFileRecord. Both text routes end in ParseFileContent,
 * which stores the file's date style in the static _formatInfo before parsing any data line with
 * it.
 */
namespace LogFileParser
{
    #region Using

    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using DataManagerPro.BusinessLogic.Classes;
    using DataManagerPro.BusinessLogic.DTO;
    using DataManagerPro_Utility;
    using System.Text;

    #endregion

    public class AuditLogParser
    {
        // fresh declaration so that culture specific parsing is possible
        private static DateTimeFormatInfo _formatInfo = null;

        /// <summary>
        /// Returns null when any step throws or the extension maps to no handled type;
        /// isCheckSumValid is only written for PRIDERIX files.
        /// </summary>
        public static DataTable ParseFile(string fileName, ref bool isCheckSumValid)
        {
            DataTable datatable = null; 
            
            try
            {                
                switch (Utility.CheckFileType(fileName))
                {
                    case LogFileType.Encrypted:   // For DigiTwin
                        string tempPath = Path.GetTempPath();
                        string fileNameWithExt = Path.GetFileName(fileName);
                        var tempFileName = tempPath + "\\" + fileNameWithExt;
                        // Clears any earlier copy at the temp path, so a decode that writes
                        // nothing leaves no stale file to be read.
                        File.Delete(tempFileName);
                        Utility.DecryptFile(fileName, tempFileName);
                        var rawData = File.ReadAllLines(tempFileName, Encoding.Default);
                        // The decoded copy is removed as soon as its lines are in memory, so
                        // nothing is left in the temp folder after a successful read.
                        File.Delete(tempFileName);
                        datatable = ParseFileContent(rawData);
                        break;
                    case LogFileType.Unencrypted: // For DigiToneR
                        var logData = File.ReadAllLines(fileName, Encoding.Default);
                        datatable = ParseFileContent(logData);
                        break;
                    case LogFileType.PRIDERIXEncrypted: // For PRIDERIX and T122G GPRS
                        PRIDERIXAuditFileRecord logFile = new PRIDERIXAuditFileRecord(fileName);
                        datatable = logFile.ParsePRIDERIXLogFileContent(ref isCheckSumValid);
                        break;
                }
            }
            catch (Exception)
            {
                // Any failure ends here, such as an unreadable file, a missing temp copy or a
                // first line with fewer than six fields. The caller then gets null rather than a
                // partial table.
                return null;
            }
            
            return datatable;
        }

        private static DataTable ParseFileContent(string[] fileContent)
        {
            // get date format character
            string format = fileContent[0].Split(',')[5];

            // set date format
            _formatInfo = Utility.GetDateFormatInfo(format);

            // set time format
            _formatInfo.ShortTimePattern = "HH:mm:ss";

            DataTable dtAudit = new DataTable();

            // Master Date Time column
            dtAudit.Columns.Add("Date/Time", typeof(DateTime));

            // Add Event column
            dtAudit.Columns.Add("Event");

            // Add Description column
            dtAudit.Columns.Add("Description");

            // Add Operator Id column
            dtAudit.Columns.Add("Operator Id");

            int counter = 0;

            foreach (string dataLine in fileContent)
            {
                // Indexes 0 to 5 hold the config and header block, so rows start at index 6, the
                // seventh line.
                if (counter > 5)
                {
                    string[] content = dataLine.Split(',');
                    // Lines with fewer than five comma-separated fields are dropped, and fields
                    // after the fifth are ignored; for example, "a,b,c,d" splits into 4 parts and
                    // is skipped.
                    if (content.Length < 5)
                        continue;

                    // Joining with a space lets one parse apply the date pattern from the first
                    // line followed by HH:mm:ss.
                    string dateTimeString = content[0]+" "+content[1];

                    DateTime? dateTime;

                    try
                    {
                        dateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(dateTimeString, _formatInfo);
                    }
                    catch (FormatException)
                    {
                        // A line whose first two fields don't parse as a date and time is skipped
                        // rather than failing the whole table.
                        continue;
                    }
                    

                    var row = dtAudit.NewRow();

                    // Date/Time
                    row[0] = dateTime;

                    // Event
                    row[1] = content[2];

                    // Description
                    row[2] = content[3];

                    // Operator Id
                    row[3] = content[4];

                    dtAudit.Rows.Add(row); 
                }

                counter++;
            }

            return dtAudit;
        }
    }
}
