/*
 * Builds a DataTable from a totalizer log whose columns come from the file's own header line.
 * ParseFile picks the route from the extension: Encrypted files are decoded into the temp folder,
 * plain files are read directly, and PRIDERIX files go to PRIDERIXTotalizerFileRecord. For text,
 * ParseFileContent stores the date style from the eighth field of the first line in the static
 * _formatInfo. GetColumnHeaderLine then finds the header, AddColumns builds the schema, and
 * CreateDataTable fills rows from index 16 using _formatInfo.
 */
namespace LogFileParser
{
    #region Using

    using System;
    using System.Data;
    using System.Globalization;
    using DataManagerPro.BusinessLogic.DTO;
    using DataManagerPro_Utility;
    using System.IO;
    using System.Text;
    using DataManagerPro.BusinessLogic.Classes;

    #endregion

    public class TotalizerLogParser
    {
        #region Private Members

        // fresh declaration so that culture specific parsing is possible
        private static DateTimeFormatInfo _formatInfo = null;       

        #endregion

        #region Functions

        /// <summary>
        /// Column 0 is the typed Date/Time column, followed by header fields from the third up to
        /// the one before last; for example, "Date,Time,Total1,Total2," adds Total1 and Total2.
        /// With no try block here, a repeated name raises DuplicateNameException past
        /// ParseFileContent's catch, so ParseFile returns null.
        /// </summary>
        private static void AddColumns(ref DataTable dataTable, string header)
        {
            // With an empty header no columns are made, so a parsed data line later fails at
            // row[0] and the table comes back null.
            if (string.IsNullOrEmpty(header))
                return;
            string[] tags = header.Split(',');

            // Master DateTime column
            dataTable.Columns.Add("Date/Time", typeof(DateTime));

            // Add all other columns
            for (int i = 2; i < tags.Length - 1; i++)
            {
                dataTable.Columns.Add(tags[i]);
            }            
        }
        #endregion

        #region Internal Functions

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
                        File.Delete(tempFileName);
                        Utility.DecryptFile(fileName, tempFileName);
                        var rawData = File.ReadAllLines(tempFileName, Encoding.Default);
                        datatable = ParseFileContent(rawData);
                        break;
                    case LogFileType.Unencrypted: // For DigiToneR
                        var logData = File.ReadAllLines(fileName, Encoding.Default);
                        datatable = ParseFileContent(logData);
                        break;
                    case LogFileType.PRIDERIXEncrypted: // For PRIDERIX
                        PRIDERIXTotalizerFileRecord logFile = new PRIDERIXTotalizerFileRecord(fileName);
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

        private static DataTable ParseFileContent(string[] fileContent)
        {   
            try
            {
                // get date format character
                string format = fileContent[0].Split(',')[7];

                // set date format
                _formatInfo = Utility.GetDateFormatInfo(format);

                // set time format
                _formatInfo.ShortTimePattern = "HH:mm:ss";

                var dtTotalizer = new DataTable();

                string header = GetColumnHeaderLine(fileContent);

                AddColumns(ref dtTotalizer, header);
                dtTotalizer = CreateDataTable(fileContent, ref dtTotalizer);
                return dtTotalizer;
            }
            catch (IndexOutOfRangeException)
            {
                // Covers an empty file and a first line with fewer than eight fields, plus any
                // IndexOutOfRangeException escaping the steps above; the parse then ends with
                // null.
                return null;
            }
        }

        /// <summary>
        /// Returns the first line containing "Date,Time," in any letter case; if none matches, the
        /// last line is returned, or an empty string for an empty array.
        /// </summary>
        private static string GetColumnHeaderLine(string[] lines)
        {
            string header = string.Empty;
            for (int i = 0; i < lines.Length; i++)
            {
                header = lines[i];
                if (header.IndexOf("Date,Time,", StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return header;
                }
            }

            return header;
        }

        /// <summary>
        /// Must run after ParseFileContent has set _formatInfo, because every date is parsed with
        /// it. The table passed in is filled in place and returned, or null is returned after an
        /// index or IO error.
        /// </summary>
        internal static DataTable CreateDataTable(string[] data, ref DataTable dataTable)
        {
            try
            {
                // Collect data values starting from Line 17 (totaliser values begins from 17th line)
                for (int i = 16; i < data.Length; i++)
                {
                    string dataLine = data[i];
                    if (!string.IsNullOrEmpty(dataLine))
                    {
                        // Cutting at the first NUL character drops zero bytes left in a decoded
                        // line; a line made only of them is skipped just below.
                        int nullIndex = dataLine.IndexOf('\0');
                        if (nullIndex != -1)
                        {
                            dataLine = dataLine.Substring(0, nullIndex);
                        }
                        if (dataLine.Length == 0)
                        {
                            continue;
                        }
                        // A missing trailing comma is added, so the split always has at least two
                        // parts for the date and time and ends in one empty piece that the column
                        // loop leaves out.
                        if (dataLine.Substring(dataLine.Length - 1, 1) != ",")
                        {
                            dataLine += ",";
                        }
                        string[] content = dataLine.Split(',');

                        // concatenate Date and Time columns and set it to Master Date/Time column
                        string dateTimeString = content[0] + " " + content[1];
                        
                        DateTime? dateTime;
                        
                        try
                        {
                            dateTime = CultureSupport.ParseDateTimeIrrespectiveToCulture(dateTimeString, _formatInfo);
                        }
                        catch (FormatException)
                        {
                            // Lines before the data, or with an unreadable date or time, are
                            // skipped here instead of ending the parse.
                            continue;
                        }

                        DataRow row = dataTable.NewRow();
                        
                        row[0] = dateTime;

                        // Field j+1 fills column j; for "01/02/23,10:00:00,40,12," the split has 5
                        // parts, giving row[1]=40 and row[2]=12. More values than columns makes
                        // row[j] throw IndexOutOfRangeException, and the catch below returns null.
                        for (int j = 1; j < content.Length - 2; j++)
                        {
                            string data1 = content[j + 1];
                            row[j] = data1;
                        }

                        dataTable.Rows.Add(row); // add row to datatable
                    }
                }

                return dataTable;
            }
            catch (IOException)
            {
                // Only IOException and IndexOutOfRangeException give null here; other errors pass
                // up to ParseFile, which also returns null.
                return null;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }
        #endregion
    }
}
