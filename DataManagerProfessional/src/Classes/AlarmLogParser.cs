using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro_Utility;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// AlarmLogParser class is used to parse alarm log file.
    /// </summary>
    class AlarmLogParser : ArchiveFileParser
    {
        /// <summary>
        /// Parse the log file passed to it.
        /// </summary>
        /// <param name="fileName">
        /// Name of the file to be parsed.
        /// </param>
        /// <returns>
        /// Returns DataTable of data for the log file.
        /// </returns>
        public static DataTable ParseFile(string fileName)
        {
            string[] log;
            // Any file type other than the two alarm history formats gives null instead of a
            // table.
            switch (FileTypeChecker.CheckFileType(fileName))
            {
                // if archived file then goes inside this case
                case ArchivedFileTypes.EncryptedAlarmLogFile:
                    //Extracted temporary folder path
                    string tempFolderPath = Path.GetTempPath();
                    //Name of the file to be parsed
                    string currentFileName = fileName.Substring(fileName.LastIndexOf("\\", StringComparison.Ordinal) + 1);
                    //Path for placing decrypted file
                    string path = tempFolderPath + "\\" + currentFileName;
                    // The decrypted copy goes into the temp folder under the same file name; an
                    // earlier copy with that name there is removed first.
                    File.Delete(path);
                    Utility.DecryptFile(fileName, path);
                    //Read the decrypted file using ReadAllLines method
                    log = File.ReadAllLines(path, Encoding.Default);
                    break;
                // else part(if plain text file directly reads.
                case ArchivedFileTypes.CsvAlarmLogFile:
                    log = File.ReadAllLines(fileName, Encoding.Default);
                    break;
                default:
                    return null;
            }
            // Only parsing is guarded; read or decryption failures above still throw to the
            // caller.
            try
            {
                //returns a DataTable containing parsed data for the log file.
                var table = ParseFileContent(log);
                return table;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Throws if the file is empty or line 0 has fewer than eight comma-separated fields;
        /// ParseFile turns any exception into a null result.
        /// </summary>
        private static DataTable ParseFileContent(string[] fileContent)
        {
            //Collects Date format
            var dateFormat = fileContent[0].Split(',')[7];
            //Retrieves the DateTimeFormatInfo instance of the Date format
            var dateTimeInfo = Utility.GetDateFormatInfo(dateFormat);
            // Times in the records are 24-hour with seconds, so the short time pattern is fixed
            // regardless of the date format from the header.
            dateTimeInfo.ShortTimePattern = @"HH:mm:ss";
            //Columns of the data table
            var table = new DataTable();
            table.Columns.Add("Date/Time", typeof(DateTime));
            table.Columns.Add("Type");
            table.Columns.Add("Event Tag");
            table.Columns.Add("Source Tag");
            table.Columns.Add("Trip Value");
            table.Columns.Add("Units");
            table.Columns.Add("State");
            table.Columns.Add("Ack");

            // Counts every line, including skipped short ones, so the header cut-off stays tied to
            // physical line position.
            var count = 0;
            foreach (var eachLine in fileContent)
            {
                // The first eight lines (indexes 0 to 7) are header lines and are never parsed as
                // records; line 0 still supplies the date format read above.
                if (count > 7)
                {
                    //splits the record at the commas
                    var record = eachLine.Split(',');
                    //skips records with too few fields
                    if (record.Length < 9)
                    {
                        // Short lines are skipped rather than failing the whole file; extra fields
                        // beyond the ninth are ignored.
                        continue;
                    }
                    //creates string by appending the selected list items
                    var key = String.Concat(record[0], " ", record[1]);
                    //Converts the given string to the selected date-format 
                    var convertTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(key, dateTimeInfo);
                    //Creates new row
                    var row = table.NewRow();
                    //Adds the parsed to the data table
                    row[0] = convertTime;
                    row[1] = record[2];
                    row[2] = record[3];
                    row[3] = record[4];
                    row[4] = record[5];

                    var unitValue = record[6];
                    if (unitValue.Length > 0)
                    {
                        var unitCheck = unitValue.Substring(0, 1).ToCharArray()[0];
                        // U+FFFD (65533) is the replacement character produced when a degree sign
                        // in the file could not be decoded; only the first character is swapped
                        // for '°', and the rest of the unit text is kept unchanged.
                        if (unitCheck == 65533)
                        {
                            var unitValueTemp = '°'.ToString();
                            unitValue = unitValueTemp +
                                        unitValue.Substring(1, unitValue.Length - 1);
                        }
                    }

                    row[5] = unitValue;
                    row[6] = record[7];
                    row[7] = record[8];
                    table.Rows.Add(row);
                }
                count++;
            }
            return table;
        }
    }
}
