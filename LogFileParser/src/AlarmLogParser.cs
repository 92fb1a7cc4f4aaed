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

    /// <summary>
    /// Parses alarm log files into a table of Date/Time, Type, Event Tag, Source Tag, Trip Value,
    /// Units, State and Ack columns.
    /// </summary>
    public class AlarmLogParser
    {
        #region Private Members

        // fresh declaration so that culture specific parsing is possible
        private static DateTimeFormatInfo _formatInfo = null;

        #endregion

        /// <summary>
        /// Returns null when any step throws, and also when the file extension maps to no handled
        /// type; isCheckSumValid is only written by the PRIDERIX path.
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
                        // Takes the file name alone (after the platform's last path separator), so
                        // the decoded copy lands directly in the temp folder.
                        string fileNameWithExt = Path.GetFileName(fileName);
                        // The decoded copy reuses the source file name in the temp folder, so
                        // parsing two files with the same name overwrites the earlier copy.
                        var tempFileName = tempPath + "\\" + fileNameWithExt;
                        // The return value is ignored; any earlier copy at the temp path is removed
                        // first, so a failed decode leaves no file to read.
                        File.Delete(tempFileName);
                        Utility.DecryptFile(fileName, tempFileName);
                        var rawData = File.ReadAllLines(tempFileName, Encoding.Default);
                        datatable = ParseFileContent(rawData);
                        break;
                    case LogFileType.Unencrypted: // For DigiToneR
                        var logData = File.ReadAllLines(fileName, Encoding.Default);
                        datatable = ParseFileContent(logData);
                        break;
                    case LogFileType.PRIDERIXEncrypted: // For PRIDERIX and T122G GPRS
                        PRIDERIXAlarmFileRecord logFile = new PRIDERIXAlarmFileRecord(fileName);
                        datatable = logFile.ParsePRIDERIXLogFileContent(ref isCheckSumValid);
                        break;
                }
            }
            catch (Exception)
            {
                return null;
            }
            
            return datatable;
        }

        /// <summary>
        /// The first line is a config line whose eighth comma field selects the date format; fewer
        /// fields throw and ParseFile returns null.
        /// </summary>
        private static DataTable ParseFileContent(string[] fileContent)
        {
            // get date format character
            string format = fileContent[0].Split(',')[7];

            // set date format
            _formatInfo = Utility.GetDateFormatInfo(format);

            // set time format
            _formatInfo.ShortTimePattern = "HH:mm:ss";

            DataTable dtAlarm = new DataTable();

            // Master Date Time column
            dtAlarm.Columns.Add("Date/Time", typeof(DateTime));

            dtAlarm.Columns.Add("Type");

            // Add Event Tag column
            dtAlarm.Columns.Add("Event Tag");

            // Add Source Tag column
            dtAlarm.Columns.Add("Source Tag");

            // Add trip Value column
            dtAlarm.Columns.Add("Trip Value");

            // Add Units column
            dtAlarm.Columns.Add("Units");

            // Add State column
            dtAlarm.Columns.Add("State");

            dtAlarm.Columns.Add("Ack");

            // Lines 0 to 7 are header lines and are skipped; data starts at the ninth line.
            int counter = 0;

            foreach (string dataLine in fileContent)
            {
                if (counter > 7)
                {
                    string[] content = dataLine.Split(',');
                    // Lines with fewer than nine fields cannot fill every column and are dropped.
                    if (content.Length < 9)
                        continue;

                    string dateTimeString = content[0] + " " + content[1];

                    DateTime? dateTime;

                    try
                    {
                        dateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(dateTimeString, _formatInfo);
                    }
                    catch (FormatException)
                    {
                        // Rows whose date and time do not match the declared format are skipped
                        // rather than failing the whole file.
                        continue;
                    }
                    
                    var row = dtAlarm.NewRow();

                    // Date/Time
                    row[0] = dateTime;

                    // Type
                    row[1] = content[2];

                    // Event Tag
                    row[2] = content[3];

                    // Source Tag
                    row[3] = content[4];

                    // Trip Value
                    row[4] = content[5];

                    string units = content[6];
                    
                    // Units
                    if (units.Length>0)
                    {
                        // 65533 is U+FFFD, the replacement character produced when a byte cannot
                        // be decoded with the default code page.
                        int unicodeValue = units.Substring(0, 1).ToCharArray()[0];
                        if (unicodeValue == 65533)
                        {                            
                            string strDegree = '\u00B0'.ToString(CultureInfo.InvariantCulture);
                            units = strDegree + units.Substring(1, units.Length-1);                            
                        }
                    }
                    
                    row[5] = units;

                    // State
                    row[6] = content[7];

                    // Ack
                    row[7] = content[8];
 
                    dtAlarm.Rows.Add(row); 
                }
                counter++;
            }

            return dtAlarm;
        }

    }
}
