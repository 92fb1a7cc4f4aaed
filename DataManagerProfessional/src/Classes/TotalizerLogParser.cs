using System;
using System.Text;
using System.Data;
using System.IO;
using DataManagerPro.BusinessLogic;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerProfessional.Classes;
using DataManagerPro_Utility;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// DataParser class
    /// This class contains various methods to read various formats of DataLog files.
    /// </summary>
	internal class TotalizerLogParser : ArchiveFileParser    
	{
        #region private_variables
        /// <summary>
        /// Holds the lines of the last CSV file read by ParseCSVFile or ParseF0TotalizerCsvFile;
        /// the encrypted paths take their lines from FileHeaderManager and leave this untouched.
        /// </summary>
        private string[] _lines;
        /// <summary>
        /// Static, so one date format is shared by every instance; each parse overwrites it from
        /// its file's sample before rows are built, and row builders use whatever value was set
        /// last.
        /// </summary>
        private static System.Globalization.DateTimeFormatInfo _formatInfo;
        #endregion private_variables
		#region private_helpermethods
        /// <summary>
        /// Builds the schema that CreateDataTable fills by position: column 0 is DateTime1, then
        /// header fields from index 2 up to but not including the last one, then Instrument and PG.
        /// For "Date,Time,A,B,C," the split gives six fields ending in an empty one, so A, B and C
        /// are added and the table has six columns.
        /// </summary>
        private static void AddColumns(ref DataTable dataTable, string header)
        {
            // A null or empty header adds no columns, so any data row later fails with an index
            // error and CreateDataTable returns null.
            if (string.IsNullOrEmpty(header))
            {
                return;
            }
            try
            {
                var columns = header.Split(',');
                dataTable.Columns.Add("DateTime1", typeof(DateTime));
                // Skips indices 0 and 1, the date and time that are merged into DateTime1, and the
                // final field, which is empty when the header ends with a comma.
                for (int j = 2; j < columns.Length - 1; j++)
                {
                    // Columns are added as untyped strings; a name repeated in the header makes
                    // Add throw DuplicateNameException, which this method does not catch.
                    dataTable.Columns.Add(columns[j]);
                }
                dataTable.Columns.Add("Instrument");
                dataTable.Columns.Add("PG");
            }
            catch (IndexOutOfRangeException)
            {
                // Index errors are reported with a localized invalid-file message box instead of
                // being thrown; columns added before the failure stay in the table.
                string str1 = LanguageStringManager.GetNlsString("invalid_file_or_file_not_supported");
                string str2 = LanguageStringManager.GetNlsString("invalid_file");
                Utility.ErrorMessageBox(str1, str2);
            }
        }
        #endregion private_helpermethods
		#region internal_methods
        /// <summary>
        ///	This method gets datatable from the given summary file and returns it. 
        ///	If the column format is not supported returns null.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>Checks file format and returns the table.</returns>
		internal DataTable ParseFile(string fileName, out DataFileHeader dataFileHeader)
		{
			// Starts with an empty header so the caller gets a non-null value even when the file
			// type is unsupported and null is returned.
			dataFileHeader = new DataFileHeader();
            
            DataSet dataSet;
			// Only the two totalizer log types are parsed; any other type yields null.
			switch (FileTypeChecker.CheckFileType(fileName))
            {
				case ArchivedFileTypes.EncryptedTotalizerLogFile:
                    // Passing the inherited fileHeader field as the out argument lets the parser
                    // fill that field directly, which CreateDataTable reads for the Instrument and
                    // PG columns; the same object is then handed back to the caller.
                    dataSet = ParseEncryptedFile(fileName, out this.fileHeader);
                    dataFileHeader = this.fileHeader;
					break;
				case ArchivedFileTypes.CsvTotalizerLogFile:
                    dataSet = ParseCSVFile(fileName, out this.fileHeader);
                    dataFileHeader = this.fileHeader;
					break;
				default:
                    dataSet = null;
					break;
			}
            // The parsers return null on I/O or row-index failure; otherwise the DataSet holds
            // exactly one table.
            if (dataSet == null)
            {
                return null;
            }
			return dataSet.Tables[0];
		}

        /// <summary>
        /// Parses the file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        internal DataTable ParseFile(string fileName)
        {
            // Resets the shared header first, so for an unsupported type it is empty rather than
            // holding a previous file's values.
            this.fileHeader = new DataFileHeader();
            DataSet dataSet;
            // Same dispatch as the overload above, but the header is not handed back; it stays in
            // the inherited fileHeader field.
            switch (FileTypeChecker.CheckFileType(fileName))
            {
                case ArchivedFileTypes.EncryptedTotalizerLogFile:
                    dataSet = ParseEncryptedFile(fileName, out this.fileHeader);
                    break;
                case ArchivedFileTypes.CsvTotalizerLogFile:
                    dataSet = ParseCSVFile(fileName, out this.fileHeader);
                    break;
                default:
                    dataSet = null;
                    break;
            }
            if (dataSet == null)
            {
                return null;
            }
            return dataSet.Tables[0];
        }

        /// <summary>
        /// This method parses the csv file and converts into a dataset.
        /// that contains summary file information.
        /// </summary>
        /// <param name="fileName">CSV file name.</param>
        /// <returns>Dataset.</returns>
        internal DataSet ParseCSVFile(string fileName, out DataFileHeader dataFileHeader)
		{
            DataSet dataSet = new DataSet();

            // Assigned first because an out parameter must be set on every path, including the
            // null returns below.
            dataFileHeader = new DataFileHeader();

            try
            {
                // Lines are decoded with Encoding.Default, so the result depends on the runtime's
                // default encoding.
                _lines = File.ReadAllLines(fileName, Encoding.Default);
                FileHeaderManager fileHeaderMngr = new FileHeaderManager(fileName);
                // The date format is inferred from the eighth comma-separated field (index 7) of
                // the first header line; a first line with fewer than eight fields throws
                // IndexOutOfRangeException, which this method does not catch.
                string sample = fileHeaderMngr.csvChanneldataHeaderLines[0].Split(',')[7];
                _formatInfo = Utility.GetDateFormatInfo(sample);

                // Header values are stored before CreateDataTable runs because the row builder
                // reads them from fileHeader; when called through ParseFile, dataFileHeader is
                // that very field.
                dataFileHeader.InstrumentTag = fileHeaderMngr.InstrumentTag;
                dataFileHeader.InstrumentSerialNumber = fileHeaderMngr.InstrumentSerialNumber;
                dataFileHeader.ProcessGroupName = fileHeaderMngr.ProcessGroup;

                DataTable dataTable = new DataTable();
                // The column line is searched for in the raw file lines, and the same array goes
                // to the row builder, which starts at index 16.
                string columnLine = GetColumnHeaderLine(_lines);
                AddColumns(ref dataTable, columnLine);
                DataTable parsedTable = CreateDataTable(_lines, ref dataTable);
                // A null table means a row failed with an index error; the whole file is rejected
                // rather than partly loaded.
                if (parsedTable == null)
                {
                    return null;
                }
                dataSet.Tables.Add(parsedTable);
                
            }
            catch (IOException)
            {
                // A missing or unreadable file (FileNotFoundException derives from IOException)
                // gives null; other exceptions propagate.
                return null;
            }
            return dataSet;
		}

        /// <summary>
        /// Parses the encrypted file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private DataSet ParseEncryptedFile(string fileName, out DataFileHeader dataFileHeader)
        {
            // Unlike ParseCSVFile, both the column header line and the rows come from
            // FileHeaderManager's csvChanneldataHeaderLines rather than from reading the file
            // directly, and there is no IOException handler here.
            FileHeaderManager fileHeaderMngr = new FileHeaderManager(fileName);
            string sample = fileHeaderMngr.csvChanneldataHeaderLines[0].Split(',')[7];
            _formatInfo = Utility.GetDateFormatInfo(sample);
            // The out value is set only after the FileHeaderManager calls; if those throw, the
            // exception leaves the method and no assignment is needed.
            dataFileHeader = new DataFileHeader();
            dataFileHeader.InstrumentTag = fileHeaderMngr.InstrumentTag;
            dataFileHeader.InstrumentSerialNumber = fileHeaderMngr.InstrumentSerialNumber;
            dataFileHeader.ProcessGroupName = fileHeaderMngr.ProcessGroup;
            DataTable dataTable = new DataTable();
            string columnLine = GetColumnHeaderLine(fileHeaderMngr.csvChanneldataHeaderLines);
            AddColumns(ref dataTable, columnLine);
            DataTable parsedTable = CreateDataTable(fileHeaderMngr.csvChanneldataHeaderLines,
                                                  ref dataTable);
            if (parsedTable == null)
            {
                return null;
            }
            // Wraps the single parsed table in a new DataSet, the one-table shape that ParseFile
            // reads with Tables[0].
            return new DataSet
                       {
                           Tables =
                               {
                                   parsedTable
                               }
                       };
        }

        /// <summary>
        /// Gets the column header line.
        /// </summary>
        /// <param name="lines">The lines.</param>
        /// <returns></returns>
        private static string GetColumnHeaderLine(string[] lines)
        {
            // Returns the first line containing "Date,Time," compared case-insensitively under the
            // current culture. When no line matches, it returns the last line examined, or an
            // empty string for an empty array; for lines "x" and "y" it returns "y".
            string line = string.Empty;
            for (int i = 0; i < lines.Length; i++)
            {
                line = lines[i];
                if (line.IndexOf("Date,Time,", StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    return line;
                }
            }
            return line;
        }
        /// <summary>
        /// Creates the data table.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataTable">The data table.</param>
        /// <returns></returns>
        internal DataTable CreateDataTable(string[] data, ref DataTable dataTable) 
        {
            try
            {
                // Rows start at index 16, so the first sixteen lines are treated as header and
                // never parsed, wherever the column line was found.
                for (int i = 16; i < data.Length; i++)
                {
                    string singleLine = data[i];
                    if (!string.IsNullOrEmpty(singleLine))
                    {
                        // Everything from the first NUL character on is dropped, so a NUL-padded
                        // line keeps only the text before the padding; a line that starts with NUL
                        // becomes empty and is skipped.
                        int nullCharacterIndex = singleLine.IndexOf('\0');
                        if (nullCharacterIndex != -1)
                        {
                            singleLine = singleLine.Substring(0, nullCharacterIndex);
                        }

                        if (singleLine.Length == 0)
                        {
                            continue;
                        }
                        // A trailing comma is ensured so Split always ends with one empty field,
                        // which the loop bound below excludes; "d,t,1,2,3" becomes "d,t,1,2,3,"
                        // and splits into six fields.
                        if (singleLine.Substring(singleLine.Length - 1, 1) != ",")
                        {
                            singleLine += ",";
                        }
                        string[] dataArray = singleLine.Split(',');
                        DataRow dataRow = dataTable.NewRow();

                        // The date and time fields are joined with a space and parsed with the
                        // shared _formatInfo into column 0.
                        string dateTimeString = dataArray[0] + " " + dataArray[1];
                        dataRow[0] = CultureSupport.ParseDateTimeIrrespectiveToCulture(dateTimeString, _formatInfo);

                        int lastElement = 0;
                        // Shifts fields left by one: for the six fields above, j runs from 1 to 3
                        // and sets dataRow[1] to dataRow[3] from dataArray[2] to dataArray[4],
                        // leaving lastElement at 3.
                        for (int j = 1; j < dataArray.Length - 2; j++)
                        {
                            //ignore first two elements as they are already used and ignore last element as it is created
                            string columnValue = dataArray[j + 1];
                            dataRow[j] = columnValue;
                            lastElement = j;
                        }

                        // The label "Tag (Serial)" goes right after the last data field and the
                        // process group after it, at indices 4 and 5 in the example; these land in
                        // the Instrument and PG columns when the row has as many fields as the
                        // header.
                        dataRow[lastElement + 1] = (fileHeader.InstrumentTag + " (" + fileHeader.InstrumentSerialNumber) + ")";
                        dataRow[lastElement + 2] = fileHeader.ProcessGroupName;
                        dataTable.Rows.Add(dataRow);
                    }
                }   
                return dataTable;
            }
            catch (IOException)
            {
                return null;
            }
            catch (IndexOutOfRangeException)
            {
                // A row with more fields than the table has columns makes the DataRow indexer
                // throw, and null is returned; rows added before the failure stay in the table
                // passed by reference.
                return null;
            }
        }
        /// <summary>
        /// Adds F0 Totalizer columns.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        /// <param name="header">The header.</param>
        private static void AddF0TotalizerColumns (ref DataTable dataTable, string header)
        {
            // A null or empty header adds no columns.
            if (string.IsNullOrEmpty(header))
            {
                return;
            }
            try
            {
                var columns = header.Split(',');
                // The timestamp column is named TotalizerDateTime here, not DateTime1.
                dataTable.Columns.Add("TotalizerDateTime", typeof(DateTime));
                // Keeps header fields at indices 2, 3, 4, 5 and 15 as columns 1 to 5, followed by
                // Instrument and PG; index 15 is reached only when the header splits into at least
                // 17 fields, so a shorter header gives fewer data columns.
                for (int j = 2; j < columns.Length -1 ; j++)
                {
                    if (j == 2 || j == 3 || j == 4 || j == 5 || j == 15)
                    {
                        dataTable.Columns.Add(columns[j]);   
                    }
                }
                dataTable.Columns.Add("Instrument");
                dataTable.Columns.Add("PG"); 
            }
            catch (IndexOutOfRangeException)
            {
                string str1 = LanguageStringManager.GetNlsString("invalid_file_or_file_not_supported");
                string str2 = LanguageStringManager.GetNlsString("invalid_file");
                Utility.ErrorMessageBox(str1, str2);
            }
        }
        /// <summary>
        /// Creates the F0 Totalizer data table.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataTable">The data table.</param>
        /// <returns></returns>
        internal DataTable CreateF0TotalizerDataTable(string[] data, ref DataTable dataTable) 
        {
            try
            {
                for (int i = 16; i < data.Length; i++)
                {
                    string singleLine = data[i];
                    if (!string.IsNullOrEmpty(singleLine))
                    {
                        int nullCharacterIndex = singleLine.IndexOf('\0');
                        if (nullCharacterIndex != -1)
                        {
                            singleLine = singleLine.Substring(0, nullCharacterIndex);
                        }

                        if (singleLine.Length == 0)
                        {
                            continue;
                        }
                        if (singleLine.Substring(singleLine.Length - 1, 1) != ",")
                        {
                            singleLine += ",";
                        }
                        string[] dataArray = singleLine.Split(',');
                        DataRow dataRow = dataTable.NewRow();

                        string dateTimeString = dataArray[0] + " " + dataArray[1];
                        dataRow[0] = CultureSupport.ParseDateTimeIrrespectiveToCulture(dateTimeString, _formatInfo);

                        // Here lastElement is the next write position, starting at 1, not the last
                        // index written as in CreateDataTable.
                        int lastElement = 1;
                        // Unlike CreateDataTable, fields are taken at their own index:
                        // dataArray[2], [3], [4], [5] and [15] fill dataRow[1] to dataRow[5]. For
                        // a row that splits into 18 fields, j runs up to 16, all five are copied,
                        // and lastElement ends at 6.
                        for (int j = 1; j <= dataArray.Length - 2; j++)
                        {
                            if (j == 2 || j == 3 || j == 4 || j == 5 || j == 15)
                            {
                                string columnValue = dataArray[j];
                                dataRow[lastElement] = columnValue;
                                lastElement++;
                            }
                        }
                        // In that case the instrument label and process group go to indices 6 and
                        // 7, the Instrument and PG columns from AddF0TotalizerColumns; both come
                        // from the inherited fileHeader field.
                        dataRow[lastElement] = (fileHeader.InstrumentTag + " (" + fileHeader.InstrumentSerialNumber) + ")";
                        dataRow[lastElement + 1] = fileHeader.ProcessGroupName;
                        dataTable.Rows.Add(dataRow);
                    }
                }   
                return dataTable;
            }
            catch (IOException)
            {
                return null;
            }
            catch (IndexOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>
        /// This method gets datatable from the given summary file and returns it. 
        /// If the column format is not supported returns null.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns>Checks file format and returns the table.</returns>
        internal DataTable ParseF0TotalizerFile(string fileName, out DataFileHeader dataFileHeader)
        {
            // Starts as an empty DataSet; when the instrument type check fails it stays without
            // tables, so the final test returns null.
            DataSet dataSet = new DataSet();
            // ReadFileHeader is called before FileHeader is read for the instrument type test
            // below.
            ReadFileHeader(fileName);

            dataFileHeader = new DataFileHeader();
            switch (FileTypeChecker.CheckFileType(fileName))
            {
                case ArchivedFileTypes.EncryptedTotalizerLogFile:
                    DataFileHeader currentFileHeader = FileHeader;
                    // Only a file whose InstrumentType equals, ignoring case, one of two localized
                    // instrument type strings is parsed; any other instrument leaves the DataSet
                    // empty.
                    if ((string.Compare(currentFileHeader.InstrumentType, LanguageStringManager.GetNlsString("instrument_type_sm500"), StringComparison.OrdinalIgnoreCase) == 0) ||
                        (string.Compare(FileHeader.InstrumentType, LanguageStringManager.GetNlsString("instrument_type_a305"), StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        dataSet = ParseF0TotalizerEncryptedFile(fileName, out dataFileHeader);
                    }
                    break;
                case ArchivedFileTypes.CsvTotalizerLogFile:
                    currentFileHeader = FileHeader;
                    if ((string.Compare(currentFileHeader.InstrumentType, LanguageStringManager.GetNlsString("instrument_type_sm500"), StringComparison.OrdinalIgnoreCase) == 0) ||
                        (string.Compare(FileHeader.InstrumentType, LanguageStringManager.GetNlsString("instrument_type_a305"), StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        dataSet = ParseF0TotalizerCsvFile(fileName, out dataFileHeader);
                    }
                    break;
                default:
                    dataSet = null;
                    break;
            }
            // Null when the type is unsupported, the instrument check fails or parsing failed;
            // otherwise the first table.
            return (dataSet == null || dataSet.Tables.Count <= 0) ? null : dataSet.Tables[0];
        }


        /// <summary>
        /// This method parses the csv file and converts into a dataset.
        /// that contains Totalizer file information.
        /// </summary>
        /// <param name="fileName">CSV file name.</param>
        /// <returns>Dataset.</returns>
        private DataSet ParseF0TotalizerCsvFile(string fileName, out DataFileHeader dataFileHeader)
        {
            DataSet dataSet = new DataSet();

            dataFileHeader = new DataFileHeader();

            try
            {
                _lines = File.ReadAllLines(fileName, Encoding.Default);
                FileHeaderManager fileHeaderMngr = new FileHeaderManager(fileName);
                string sample = fileHeaderMngr.csvChanneldataHeaderLines[0].Split(',')[7];
                _formatInfo = Utility.GetDateFormatInfo(sample);

                // These values reach only the out parameter; CreateF0TotalizerDataTable takes
                // Instrument and PG from the inherited fileHeader field, which this method does
                // not assign.
                dataFileHeader.InstrumentTag = fileHeaderMngr.InstrumentTag;
                dataFileHeader.InstrumentSerialNumber = fileHeaderMngr.InstrumentSerialNumber;
                dataFileHeader.ProcessGroupName = fileHeaderMngr.ProcessGroup;

                DataTable dataTable = new DataTable();
                string columnLine = GetColumnHeaderLine(_lines);
                // The F0 column and row builders must be used as a pair, since both rely on the
                // same five field positions.
                AddF0TotalizerColumns(ref dataTable, columnLine);
                DataTable totalizerTable = CreateF0TotalizerDataTable(_lines, ref dataTable);
                if (totalizerTable == null)
                {
                    return null;
                }
                dataSet.Tables.Add(totalizerTable);

            }
            catch (IOException)
            {
                // A missing or unreadable file gives null; other exceptions propagate.
                return null;
            }
            return dataSet;
        }

        /// <summary>
        /// Parses the encrypted file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns></returns>
        private DataSet ParseF0TotalizerEncryptedFile(string fileName, out DataFileHeader dataFileHeader)
        {
            // As in ParseEncryptedFile, the header line and the rows both come from
            // csvChanneldataHeaderLines, with no IOException handling here.
            FileHeaderManager fileHeaderMngr = new FileHeaderManager(fileName);
            string sample = fileHeaderMngr.csvChanneldataHeaderLines[0].Split(',')[7];
            _formatInfo = Utility.GetDateFormatInfo(sample);
            dataFileHeader = new DataFileHeader();
            dataFileHeader.InstrumentTag = fileHeaderMngr.InstrumentTag;
            dataFileHeader.InstrumentSerialNumber = fileHeaderMngr.InstrumentSerialNumber;
            dataFileHeader.ProcessGroupName = fileHeaderMngr.ProcessGroup;
            DataTable dataTable = new DataTable();
            string columnLine = GetColumnHeaderLine(fileHeaderMngr.csvChanneldataHeaderLines);
            AddF0TotalizerColumns(ref dataTable, columnLine);
            DataTable totalizerTable = CreateF0TotalizerDataTable(fileHeaderMngr.csvChanneldataHeaderLines,
                                        ref dataTable);
            if (totalizerTable == null)
            {
                return null;
            }
            return new DataSet
            {
                Tables =
                    {
                        totalizerTable
                    }
            };
        }
        #endregion internal_methods

	}
}
