using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro_Utility;

namespace DataManagerProfessional.Classes
{
    class AuditLogParser:ArchiveFileParser
    {
        #region Member Variables

        /// <summary>
        /// Shared by all calls and rebuilt on each parse, so two files parsed at the same time can
        /// overwrite each other's format.
        /// </summary>
        private static DateTimeFormatInfo _formatInfo;
        #endregion

        #region Public Methods

        /// <summary>
        /// This method is responsible for getting given file parsed.
        /// </summary>
        /// <param name="fileName">csvFile that has to parsed.</param>
        /// <returns>Datatable object having the values of all parsed logs.</returns>
        public static DataTable ParseFile(string fileName)
        {
            string[] fileContent;

            switch (FileTypeChecker.CheckFileType(fileName))
            {
                case ArchivedFileTypes.EncryptedAuditLogFile:
                    string extactPath = Path.GetTempPath();
                    // Keeps only the part after the last backslash, so the decrypted copy gets the
                    // same name in the temp folder; a name without a backslash is kept whole.
                    string tempFileName =
                        fileName.Substring(fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                    string extractedFile = extactPath + "\\" + tempFileName;
                    try
                    {
                        Utility.DecryptFile(fileName, extractedFile);
                        // The decrypted copy is removed from the temp folder once it has been read.
                        fileContent = File.ReadAllLines(extractedFile, Encoding.Default);
                    }
                    finally
                    {
                        File.Delete(extractedFile);
                    }
                    break;

                case ArchivedFileTypes.CsvAuditLogFile:
                    fileContent = File.ReadAllLines(fileName, Encoding.Default);
                    break;

                default:
                    return null;
            }

            // Only parsing is guarded; a failed decryption or read throws to the caller instead of
            // returning null.
            try
            {
                DataTable table = ParseFileContent(fileContent);
                return table;
            }
            catch
            {
                return null;
            }

        }

         /// <summary>
        /// This method is responsible for parsing a csv file and create 
        /// a DataTable object having the values of all parsed logs.
        /// </summary>       
        /// <param name="fileContent">Content of the CSV file.</param>
        private static DataTable ParseFileContent(string[] fileContent)
        {
            // The sixth comma-separated field of the first header line holds the date format; a
            // header with fewer than six fields throws here, and ParseFile turns that into a null
            // result.
            string dateFormat = fileContent[0].Split(',')[5];
            _formatInfo = Utility.GetDateFormatInfo(dateFormat);
            // Seconds must be read on every row, so the time pattern is forced to 24-hour with
            // seconds whatever the format table supplies.
            _formatInfo.ShortTimePattern = "HH:mm:ss";
            var table = new DataTable();
            table.Columns.Add("Date/Time", typeof(DateTime));
            table.Columns.Add("Event");
            table.Columns.Add("Description");
            table.Columns.Add("Operator Id");

            int counter = 0;
            //Skip First 6 lines as they contain the logger information
            foreach (string logLine in fileContent)
            {
                if (counter > 5)
                {
                    //Split the line content using comma as delimeter.
                    string[] lineContent = logLine.Split(',');
                    // Lines with fewer than five fields, such as blank lines, are skipped; fields
                    // past the fifth are ignored.
                    if (lineContent.Length < 5)
                    {
                        continue;
                    }

                    //Date and time are held in separate columns, hence join them.
                    string dateTimeString = lineContent[0] + " " + lineContent[1];
                    // A row whose date cannot be parsed with the header's format makes the whole
                    // file return null.
                    DateTime dateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(dateTimeString, _formatInfo);
                    DataRow row = table.NewRow();
                    row[0] = dateTime;
                    row[1] = lineContent[2];
                    row[2] = lineContent[3];
                    row[3] = lineContent[4];
                    table.Rows.Add(row);
                }
                counter++;
            }
            return table;
        }
        #endregion
    }
}
