/*
 * Builds an Excel workbook through COM automation and saves it to a file. OpenSpreadsheet must run
 * first: it starts Excel, records the thread culture and creates the workbook that every other
 * method reaches through _workbook. The write, merge, format and sheet methods each pick a
 * worksheet by its one-based number. Most of them swallow IO and COM errors, so a failed write
 * leaves the cell unchanged without notice. CloseSpreadsheet then saves in a format chosen from
 * the Excel version, closes the workbook and restores the thread culture, and KillExcelProcess
 * releases the COM references held in the fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Threading;
using System.Drawing;
using System.Reflection;
using LogManager;

namespace DataManagerProfessional.Classes
{
    /// <summary>
    /// Holds one Excel session at a time. The fields keep the application, workbook, last selected
    /// sheet and sheets collection between calls, so calls on one instance must follow the open,
    /// write, close, release order.
    /// </summary>
    internal class SpreadSheetGenerator
    {
        /// <summary>
        /// Set by OpenSpreadsheet and cleared only by KillExcelProcess, either after a successful
        /// release or on an IO or argument error.
        /// </summary>
        private Excel.Application _excelApplication;
        private Excel.Workbook _workbook;
        /// <summary>
        /// Worksheet most recently selected by a write or merge call; SetSpreadsheetCellWidth does
        /// nothing until it is set.
        /// </summary>
        private Excel.Worksheet _worksheet;
        /// <summary>
        /// Sheets collection of _workbook. AddSheets, WriteArrayToSpreadSheet and ApplyFormat fetch
        /// it only when it is null, while every write and merge call fetches it again.
        /// </summary>
        private Excel.Sheets _excelSheets;
        /// <summary>
        /// Version string reported by Excel; CloseSpreadsheet reads the part before the first dot
        /// to pick the save format.
        /// </summary>
        private string _excelVersion;
        /// <summary>
        /// Target path, kept as object because SaveAs takes its arguments as objects.
        /// </summary>
        private object _fileName;
        /// <summary>
        /// Passed for optional COM parameters so Excel uses its own defaults.
        /// </summary>
        private static readonly object Missing = System.Reflection.Missing.Value;
        /// <summary>
        /// Passed to SaveAs in the read-only-recommended position, turned off.
        /// </summary>
        private readonly object _ignoreReadOnlyRecommend = false;
        /// <summary>
        /// Passed to SaveAs in the add-to-recent-files position, turned off.
        /// </summary>
        private readonly object _addToMru = false;
        /// <summary>
        /// Thread culture captured at open and put back by CloseSpreadsheet, because
        /// OpenSpreadsheet may switch the thread to en-US.
        /// </summary>
        private CultureInfo _currentCulture;

        #region "Public methods"

        /// <summary>
        /// Starts Excel, creates a blank workbook and returns "OK", or returns the localized
        /// "error" string when startup fails; a COM failure also shows a message box first. The
        /// file name is only stored here and is used at save time.
        /// </summary>
        public string OpenSpreadsheet(string fileName)
        {
            long errorCode = 0;

            // Captured before any switch below, so CloseSpreadsheet restores the culture the
            // caller had rather than en-US.
            _currentCulture = Thread.CurrentThread.CurrentCulture;

            try
            {
                _fileName = fileName;
                _excelApplication = new Excel.ApplicationClass();
                // Reading Version works as a probe: one specific COM error code from it leads to
                // the culture switch below, while any other COM error is recorded and passed over.
                try
                {
                    _excelVersion = _excelApplication.Version;
                }
                catch (COMException err)
                {
                    errorCode = err.ErrorCode;
                }
                // For that code only, the original culture is stored in GlobalData and the thread
                // is set to en-US before Version is read again; a second failure here goes to the
                // COMException handler below.
                if (errorCode == -2147319784)
                {
                    GlobalData.systemCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
                    _excelVersion = _excelApplication.Version;
                }
                // Turns off Excel's prompts so later calls, such as SaveAs over an existing file,
                // do not wait on a dialog.
                _excelApplication.DisplayAlerts = false;
                // Adds a new workbook with Excel's default set of sheets; the sheet methods index
                // into these.
                _workbook = _excelApplication.Workbooks.Add(Missing);
                return "OK";
            }
            catch (System.IO.IOException)
            {
                return DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("error");
            }
            catch (COMException err)
            {
                Utility.ErrorMessageBox(err.Message);
                return DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("error");
            }
        }

        /// <summary>
        /// Saves the workbook to the stored file name, closes it, restores the thread culture and
        /// returns true. On an IO or COM error it logs a localized message with the version and
        /// error text, still restores the culture and returns false.
        /// </summary>
        public bool CloseSpreadsheet()
        {
            string excelVersion;
            int version;
            string errorString;

            try
            {
                // Takes the text before the first dot of the version as the major number; a
                // non-numeric result falls back to 11.
                excelVersion = _excelVersion.Substring(0, _excelVersion.IndexOf(".", StringComparison.Ordinal));
                if (!int.TryParse(excelVersion, out version))
                {
                    version = 11;
                }

                // A major version of 11 or lower saves in the xlExcel9795 format; anything higher,
                // for example 12, saves as xlWorkbookNormal.
                if (version <= 11)
                {
                    _workbook.SaveAs(_fileName
                        , Excel.XlFileFormat.xlExcel9795
                        , Type.Missing
                        , Type.Missing
                        , _ignoreReadOnlyRecommend
                        , Type.Missing
                        , Excel.XlSaveAsAccessMode.xlExclusive
                        , Missing
                        , _addToMru
                        , Missing
                        , true
                        , Missing
                        );
                }
                else
                {
                    _workbook.SaveAs(_fileName
                        , Excel.XlFileFormat.xlWorkbookNormal
                        , Type.Missing
                        , Type.Missing
                        , _ignoreReadOnlyRecommend
                        , Type.Missing
                        , Excel.XlSaveAsAccessMode.xlExclusive
                        , Missing
                        , _addToMru
                        , Missing
                        , true
                        , Missing
                        );
                }
                // The workbook was already saved above; Close is also given the save flag, with no
                // new file name.
                _workbook.Close(true, null, false);
                Thread.CurrentThread.CurrentCulture = _currentCulture;
                return true;
            }
            catch (System.IO.IOException err)
            {
                errorString = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("err_122210")
                              + _excelVersion + err.Message;
                WriteToLog(errorString);
                Thread.CurrentThread.CurrentCulture = _currentCulture;
                return false;
            }
            catch (COMException err)
            {
                errorString = DataManagerPro.DataAccess.Utility.LanguageStringManager.GetNlsString("err_122211")
                              + _excelVersion + err.Message;
                WriteToLog(errorString);
                Thread.CurrentThread.CurrentCulture = _currentCulture;
                return false;
            }
        }

        /// <summary>
        /// Releases the COM references for the sheets, the worksheet, the workbook and finally the
        /// application, then clears the application field. A COM error leaves that field set, and
        /// an IO or argument error clears it; the other fields keep their values either way.
        /// </summary>
        public void KillExcelProcess()
        {
            try
            {
                if (_excelApplication != null)
                {
                    if (_excelSheets != null)
                    {
                        Marshal.ReleaseComObject(_excelSheets);
                    }
                    if (_worksheet != null)
                    {
                        Marshal.ReleaseComObject(_worksheet);
                    }
                    if (_workbook != null)
                    {
                        Marshal.ReleaseComObject(_workbook);
                    }

                    Marshal.ReleaseComObject(_excelApplication);
                    _excelApplication = null;

                }
            }
            catch (System.IO.IOException)
            {
                _excelApplication = null;
            }
            catch (COMException)
            {
            }
            catch (ArgumentException)
            {
                // Not COM objects (the Excel stand-in): there is nothing to release.
                _excelApplication = null;
            }
        }

        /// <summary>
        /// Kills only the first running process whose name matches, if there is one; any further
        /// processes with that name keep running.
        /// </summary>
        public void KillProcess(string processName)
        {
            System.Diagnostics.Process[] myProcess;
            myProcess = System.Diagnostics.Process.GetProcessesByName(processName);
            if (myProcess.Length > 0)
            {
                myProcess[0].Kill();
            }
        }

        /// <summary>
        /// Sets the width of the given column on every sheet in the collection, not just the
        /// current one. It does nothing before a write has chosen a worksheet, and any error is
        /// swallowed.
        /// </summary>
        public void SetSpreadsheetCellWidth(int column, int value)
        {
            try
            {
                if (_worksheet != null)
                {
                    foreach (Excel.Worksheet worksheet in _excelSheets)
                    {
                        ((Excel.Range)worksheet.Cells[1, column]).EntireColumn.ColumnWidth = value;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Inserts sheetcount new worksheets; errors are not caught here.
        /// </summary>
        public void AddSheets(int sheetcount)
        {
            if (_excelSheets == null)
            {
                _excelSheets = _workbook.Worksheets;
            }

            // Starting at index 3, the first new sheet goes after the third sheet and becomes
            // sheet 4; the next pass adds after sheet 4, so each new sheet follows the one just
            // added. The workbook therefore needs at least three sheets beforehand.
            for (int i = 3; i < sheetcount + 3; i++)
            {
                _excelSheets.Add(Missing, _excelSheets[i], 1, Excel.XlSheetType.xlWorksheet);
            }
        }

        /// <summary>
        /// Writes a two-dimensional array into one block of cells, starting in column A at
        /// rowNumber on the given sheet. Errors are not caught here.
        /// </summary>
        public void WriteArrayToSpreadSheet(object[,] pointpairArray, int rowNumber, int sheetNo)
        {
            if (_excelSheets == null)
            {
                _excelSheets = _workbook.Worksheets;
            }

            // The column count comes from the second dimension and the row count from the total
            // length; for a 4 by 3 array, colNo is 3 and rowNo is 12 / 3 = 4.
            int colNo = pointpairArray.GetUpperBound(1) + 1;
            int rowNo = pointpairArray.Length / colNo;

            _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];

            // The end column letter is the character 64 + colNo, so 3 columns give 'C'. With
            // rowNumber 2 the range is A2:C5, which matches the array's shape so that Value2 fills
            // it in one call.
            var range = _worksheet.get_Range("A" + rowNumber.ToString(CultureInfo.InvariantCulture),
                ((char)(64 + colNo)) + (rowNo + rowNumber - 1).ToString());

            range.Value2 = pointpairArray;
        }

        /// <summary>
        /// Sets the number format of a whole column on every sheet; errors are swallowed.
        /// </summary>
        public void ApplyFormat(int column, string format)
        {
            try
            {
                if (_excelSheets == null)
                {
                    _excelSheets = _workbook.Worksheets;
                }

                foreach (Excel.Worksheet worksheet in _excelSheets)
                {
                    ((Excel.Range)worksheet.Cells[1, column]).EntireColumn.NumberFormat = format;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the number format of the cell at this row and column on every sheet; errors are
        /// swallowed.
        /// </summary>
        public void ApplyFormat(int row, int column, string format)
        {
            try
            {
                if (_excelSheets == null)
                {
                    _excelSheets = _workbook.Worksheets;
                }

                foreach (Excel.Worksheet worksheet in _excelSheets)
                {
                    ((Excel.Range)worksheet.Cells[row, column]).NumberFormat = format;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Writes text into a range on the given sheet. It can merge the range first, and it can
        /// insert a new row above the range so the existing rows move down.
        /// </summary>
        public void InsertValue(string insstr, string cellRange, bool mergeCells, bool shiftDown, int sheetNo)
        {
            object[] thestring = new Object[1];
            try
            {

                // The sheets and worksheet are fetched again on each call, so afterwards
                // _worksheet points at sheetNo.
                _excelSheets = _workbook.Worksheets;
                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];

                // A merge failure does not stop the write; MergeCells also swallows its own IO and
                // COM errors.
                try
                {
                    if (mergeCells)
                    {
                        MergeCells(cellRange, sheetNo);
                    }
                }
                catch (System.IO.IOException)
                { }

                Excel.Range range = _worksheet.get_Range(cellRange, Type.Missing);
                Excel.Range entireRow = range.EntireRow;
                // Inserting moves the original row down by one, so the same address now names the
                // new blank row.
                if (shiftDown)
                {
                    entireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Type.Missing);
                }

                // The range is fetched again after the insert, so the value goes to the address
                // itself, now the inserted row, rather than following the moved cells.
                Excel.Range foo = _worksheet.get_Range(cellRange, Type.Missing);

                thestring[0] = insstr;
                // Value is set through late-bound reflection; a single value set on a multi-cell
                // range goes into each of its cells.
                entireRow.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, foo, thestring);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Writes text to a cell. When the address contains a colon, only the cell before the colon
        /// receives the text, so "A1:C1" writes A1 only.
        /// </summary>
        public void WriteToSpreadsheet(string insstr, string cellRange, bool mergeCells, int sheetNo)
        {
            object[] thestring = new Object[1];
            try
            {
                _excelSheets = _workbook.Worksheets;
                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];

                try
                {
                    if (mergeCells)
                    {
                        MergeCells(cellRange, sheetNo);
                    }
                }
                catch (System.IO.IOException)
                { }

                Excel.Range range;
                if (cellRange.IndexOf(':') >= 0)
                {
                    range = _worksheet.get_Range(cellRange.Split(':')[0], Type.Missing);
                }
                else
                {
                    range = _worksheet.get_Range(cellRange, Type.Missing);
                }
                thestring[0] = insstr;
                range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, range, thestring);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Writes text to a single cell or to every cell of a colon-separated range, and sets the
        /// bold state of the whole range.
        /// </summary>
        public void WriteToSpreadsheet(string insstr, string cellRange, bool mergeCells, bool bold, int sheetNo)
        {
            object[] thestring = new Object[1];
            try
            {
                _excelSheets = _workbook.Worksheets;
                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];

                try
                {
                    if (mergeCells)
                    {
                        MergeCells(cellRange, sheetNo);
                    }
                }
                catch (System.IO.IOException)
                { }

                Excel.Range range;
                if (cellRange.IndexOf(':') < 0)
                {
                    range = _worksheet.get_Range(cellRange, Type.Missing);
                }
                else
                {
                    // The two parts of the address become the corner cells, so "A1:C2" covers six
                    // cells.
                    range =
                        _worksheet.get_Range(cellRange.Split(':')[0], cellRange.Split(':')[1]);
                }

                range.Font.Bold = bold;

                thestring[0] = insstr;
                range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, range, thestring);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Works like the bold overload and also sets the font color.
        /// </summary>
        public void WriteToSpreadsheet(string insstr, string cellRange, bool mergeCells, bool bold, int sheetNo, Color color)
        {
            object[] thestring = new Object[1];
            try
            {
                _excelSheets = _workbook.Worksheets;
                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];

                try
                {
                    if (mergeCells)
                    {
                        MergeCells(cellRange, sheetNo);
                    }
                }
                catch (System.IO.IOException)
                { }

                Excel.Range range;
                if (cellRange.IndexOf(':') < 0)
                {
                    range = _worksheet.get_Range(cellRange, Type.Missing);
                }
                else
                {
                    range =
                        _worksheet.get_Range(cellRange.Split(':')[0], cellRange.Split(':')[1]);
                }

                range.Font.Bold = bold;
                // ColorTranslator.ToOle turns the .NET color into the OLE integer color value that
                // Excel expects.
                range.Font.Color = ColorTranslator.ToOle(color);

                thestring[0] = insstr;
                range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, range, thestring);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Works like the font-color overload and also sets a fill color for the cells.
        /// </summary>
        public void WriteToSpreadsheet(string insstr, string cellRange, bool mergeCells, bool bold, int sheetNo, Color foreColor, Color backColor)
        {
            object[] thestring = new Object[1];
            try
            {
                _excelSheets = _workbook.Worksheets;
                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];

                try
                {
                    if (mergeCells)
                    {
                        MergeCells(cellRange, sheetNo);
                    }
                }
                catch (System.IO.IOException)
                { }

                Excel.Range range;
                if (cellRange.IndexOf(':') < 0)
                {
                    range = _worksheet.get_Range(cellRange, Type.Missing);
                }
                else
                {
                    range =
                        _worksheet.get_Range(cellRange.Split(':')[0], cellRange.Split(':')[1]);
                }

                range.Font.Bold = bold;
                range.Font.Color = ColorTranslator.ToOle(foreColor);
                range.Interior.Color = ColorTranslator.ToOle(backColor);

                thestring[0] = insstr;
                range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, range, thestring);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Writes text to one address without merging or styling, and stores numeric-looking text
        /// as text.
        /// </summary>
        public void WriteToSpreadsheet(string insstr, string cellRange, int sheetNo)
        {
            object[] thestring = new Object[1];
            try
            {
                _excelSheets = _workbook.Worksheets;

                decimal numValue;
                // Text that parses as a decimal under the current thread culture gets a leading
                // apostrophe, which Excel reads as a text marker, so "007" stays "007" instead of
                // becoming 7.
                if (decimal.TryParse(insstr, out numValue))
                {
                    insstr = "'" + insstr;

                }

                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];
                Excel.Range range = _worksheet.get_Range(cellRange, Type.Missing);

                thestring[0] = insstr;
                range.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, range, thestring);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// Merges the cells of a colon-separated range on the given sheet into one cell; a single
        /// address is merged on its own. IO and COM errors are swallowed.
        /// </summary>
        public void MergeCells(string range, int sheetNo)
        {
            try
            {
                _excelSheets = _workbook.Worksheets;
                _worksheet = (Excel.Worksheet)_excelSheets[sheetNo];
                Excel.Range mergecells;

                if (range.IndexOf(':') < 0)
                {
                    mergecells = _worksheet.get_Range(range, Type.Missing);
                }
                else
                {
                    mergecells = _worksheet.get_Range(range.Split(':')[0], range.Split(':')[1]);
                }

                mergecells.Merge(Type.Missing);
            }
            catch (System.IO.IOException)
            {
            }
            catch (COMException)
            {
            }
        }

        #endregion

        #region "Private methods"

        /// <summary>
        /// Writes the message to the application log and closes the log file after each entry.
        /// </summary>
        private static void WriteToLog(string message)
        {
            ApplicationLog.Write(message, true);
            ApplicationLog.CloseLogFile();
        }

        #endregion
    }
}
