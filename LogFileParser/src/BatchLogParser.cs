/*
 * Builds a DataTable from a batch log whose columns come from the file's own header line.
 * ParseFile handles only Encrypted files, which are decoded into the temp folder, and PRIDERIX
 * files, which PRIDERIXBatchFileRecord parses; any other extension leaves the result null. For
 * decoded text, ParseFileContent first stores the date style in the static _formatInfo.
 * GetColumnHeaderLine then finds the header, AddColumns builds the schema, and CreateDataTable
 * fills rows using _formatInfo, so the steps must run in that order.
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
    
    public class BatchLogParser
    {
        #region Private Members

        // fresh declaration so that culture specific parsing is possible
        private static DateTimeFormatInfo _formatInfo = null;        

        #endregion

        #region Private Functions

        /// <summary>
        /// Column 0 is always a typed Date/Time column. Header fields from the third up to the one
        /// before last become string columns, and the last field is always left out; for a header
        /// ending in a comma, that is the empty piece after it. For example, "Date,Time,Temp,Flow,"
        /// splits into 5 parts and adds Temp and Flow.
        /// </summary>
        private static void AddColumns(ref DataTable dataTable, string header)
        {
            // An empty header adds no columns, not even Date/Time; if any data line then parses,
            // row[0] throws IndexOutOfRangeException and CreateDataTable returns null.
            if (string.IsNullOrEmpty(header))
                return;

            try
            {
                string[] tags = header.Split(',');

                // Master DateTime column
                dataTable.Columns.Add("Date/Time", typeof(DateTime));

                // Add all the other columns
                for (int i = 2; i < tags.Length - 1; i++)
                {
                    // A repeated name raises DuplicateNameException, a DataException that the
                    // catch below swallows, so the table keeps only the columns added before it.
                    dataTable.Columns.Add(tags[i]);
                }
            }
            catch (DataException)
            {
            }
        }
        #endregion

        #region Internal Functions

        /// <summary>
        /// Only encoded and PRIDERIX files are handled here; a plain text file falls through and null is
        /// returned.
        /// </summary>
        public static DataTable ParseFile(string fileName, ref bool isCheckSumValid)
        {
            DataTable datatable = null;                        
            
            try
            {

                switch (Utility.CheckFileType(fileName))
                {
                    case LogFileType.Encrypted:   // For DigiTwin
                        var tempPath = Path.GetTempPath();
                        var fileNameWithExt = Path.GetFileName(fileName);
                        var tempFileName = tempPath + "\\" + fileNameWithExt;
                        File.Delete(tempFileName);
                        Utility.DecryptFile(fileName, tempFileName);
                        var logData = File.ReadAllLines(tempFileName, Encoding.Default);
                        datatable = ParseFileContent(logData);
                        break;
                    case LogFileType.PRIDERIXEncrypted: // For PRIDERIX and T122G GPRS
                        var logFile = new PRIDERIXBatchFileRecord(fileName);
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
            var configLine = fileContent[0].Split(',');
            // A first line with fewer than six fields has no date style field, so parsing stops
            // here with null.
            if (configLine.Length < 6)
                return null;
            // get date format character
            var format = configLine[5];

            // set date format
            _formatInfo = Utility.GetDateFormatInfo(format);

            // set time format
            _formatInfo.ShortTimePattern = "HH:mm:ss";
            var dtBatch = new DataTable();

            string header = GetColumnHeaderLine(fileContent);

            AddColumns(ref dtBatch, header);
            // CreateDataTable fills the same table in place and returns it, or returns null after
            // a row error; either way that value replaces dtBatch.
            dtBatch = CreateDataTable(fileContent, ref dtBatch);
            return dtBatch;
        }

        /// <summary>
        /// Returns the first line containing "Date,Time," in any letter case. When no line matches,
        /// the loop leaves the last line in header and that line is returned, or an empty string
        /// for an empty array.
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

        private static DataTable CreateDataTable(string[] data, ref DataTable dataTable)
        {
            try
            {
                // Collect data values starting from Line 7 (batch data begins from 7th line)

                for (int i = 6; i < data.Length; i++)
                {
                    string dataLine = data[i];
                    if (!string.IsNullOrEmpty(dataLine))
                    {
                        // Text is cut at the first NUL character, so zero bytes left in a decoded
                        // line are dropped; a line made only of them becomes empty and is skipped
                        // below.
                        int nullIndex = dataLine.IndexOf('\0');
                        if (nullIndex != -1)
                        {
                            dataLine = dataLine.Substring(0, nullIndex);
                        }
                        if (dataLine.Length == 0)
                        {
                            continue;
                        }
                        // Adding a missing trailing comma makes every line split into at least two
                        // parts, so content[1] exists. It also makes the split end in one empty
                        // piece, matching how AddColumns leaves out the last header field.
                        if (dataLine.Substring(dataLine.Length-1,1) != ",")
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
                            // Lines whose first two fields don't form a date and time in the
                            // file's style are skipped, which also drops any non-data lines read
                            // from index 6 on.
                            continue;
                        }
                        

                        DataRow row = dataTable.NewRow();
                        
                        row[0] = dateTime;

                        // Field j+1 goes to column j, and the loop stops before the final empty
                        // piece. For example, "01/02/23,10:00:00,5,7," splits into 5 parts and
                        // sets row[1]=5 and row[2]=7. A line with more values than the table has
                        // columns makes row[j] throw IndexOutOfRangeException, and the whole table
                        // becomes null.
                        for (int j = 1; j < content.Length-2; j++)
                        {
                            string data1 = content[j + 1];
                            row[j] = data1;
                        }

                        dataTable.Rows.Add(row); // add row to datatable
                    }
                }

                return dataTable;
            }
            catch (DataException)
            {
                // Only DataException and IndexOutOfRangeException are turned into null here; other
                // exceptions reach ParseFile's catch, which also returns null.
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
