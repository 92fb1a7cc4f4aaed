// Stand-in for Excel automation (Microsoft.Office.Interop.Excel, COM): the types and members the
// code calls, handed on to EPPlus 4.5.3.3, which writes the workbook with its sheets, cell values,
// fonts, fills, number formats, column widths and merged cells. EPPlus writes Office Open XML
// (.xlsx) whatever file name and FileFormat SaveAs is given. Range.Value/Value2 are plain
// properties, as the code also sets Value through InvokeMember.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using OfficeOpenXml;
using OfficeOpenXml.Style;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143,
        xlExcel9795 = 43
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public enum XlSheetType
    {
        xlWorksheet = -4167
    }

    public enum XlInsertShiftDirection
    {
        xlShiftDown = -4121
    }

    public class Application
    {
        private readonly Workbooks _workbooks = new Workbooks();

        // Excel 2007, the first to write the Office Open XML workbooks that EPPlus writes.
        public string Version
        {
            get { return "12.0"; }
        }

        public bool DisplayAlerts { get; set; }

        public Workbooks Workbooks
        {
            get { return _workbooks; }
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        public Workbook Add(object Template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly ExcelPackage _package = new ExcelPackage();
        private string _fileName;

        internal Workbook()
        {
            // A new workbook has three sheets, as in Excel.
            for (int i = 1; i <= 3; i++)
                _package.Workbook.Worksheets.Add("Sheet" + i);
        }

        public Sheets Worksheets
        {
            get { return new Sheets(_package.Workbook.Worksheets); }
        }

        /// <summary>
        /// Only Filename is used here: Password, WriteResPassword and the other options are
        /// ignored, whereas Excel would protect the saved file with the given passwords.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            _fileName = (string)Filename;
            _package.SaveAs(new FileInfo(_fileName));
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // Saved under Filename, else under the name it was saved as.
            if (Equals(SaveChanges, true) && (Filename ?? _fileName) != null)
                _package.SaveAs(new FileInfo((string)(Filename ?? _fileName)));
            _package.Dispose();
        }
    }

    public class Sheets : IEnumerable
    {
        private readonly ExcelWorksheets _sheets;

        internal Sheets(ExcelWorksheets sheets)
        {
            _sheets = sheets;
        }

        // 1-based, as in Excel.
        public object this[object Index]
        {
            // A sheet name as Index makes Convert.ToInt32 throw here, whereas Excel looks the
            // sheet up by name.
            get { return new Worksheet(_sheets[Convert.ToInt32(Index)]); }
        }

        /// <summary>
        /// Before and Type are ignored: with no After, the new sheets are appended at the end,
        /// whereas Excel puts them before Before or before the active sheet.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            Worksheet after = After as Worksheet;
            Worksheet added = null;
            for (int i = 0; i < Convert.ToInt32(Count); i++)
            {
                int number = _sheets.Count + 1;
                while (_sheets["Sheet" + number] != null)
                    number++;
                added = new Worksheet(_sheets.Add("Sheet" + number));
                if (after != null)
                    _sheets.MoveAfter(added.Sheet.Name, after.Sheet.Name);
                after = added;
            }
            return added;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (ExcelWorksheet sheet in _sheets)
                yield return new Worksheet(sheet);
        }
    }

    public class Worksheet
    {
        internal Worksheet(ExcelWorksheet sheet)
        {
            Sheet = sheet;
        }

        internal ExcelWorksheet Sheet { get; private set; }

        public Range Cells
        {
            get { return new Range(Sheet, 1, 1, ExcelPackage.MaxRows, ExcelPackage.MaxColumns); }
        }

        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell1 and Cell2 must be address strings here; Range objects, which Excel also
            // accepts, fail the cast.
            ExcelAddressBase address = new ExcelAddressBase(Cell2 is string ? Cell1 + ":" + Cell2 : (string)Cell1);
            return new Range(Sheet, address.Start.Row, address.Start.Column, address.End.Row, address.End.Column);
        }
    }

    public class Range
    {
        private readonly ExcelWorksheet _sheet;
        private readonly int _fromRow, _fromColumn, _toRow, _toColumn;

        internal Range(ExcelWorksheet sheet, int fromRow, int fromColumn, int toRow, int toColumn)
        {
            _sheet = sheet;
            _fromRow = fromRow;
            _fromColumn = fromColumn;
            _toRow = toRow;
            _toColumn = toColumn;
        }

        private ExcelRange Cells
        {
            get { return _sheet.Cells[_fromRow, _fromColumn, _toRow, _toColumn]; }
        }

        // The cell at RowIndex, ColumnIndex (1-based) from the range's top left cell.
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = _fromRow + Convert.ToInt32(RowIndex) - 1, column = _fromColumn + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(_sheet, row, column, row, column);
            }
        }

        public Range EntireColumn
        {
            get { return new Range(_sheet, 1, _fromColumn, ExcelPackage.MaxRows, _toColumn); }
        }

        public Range EntireRow
        {
            get { return new Range(_sheet, _fromRow, 1, _toRow, ExcelPackage.MaxColumns); }
        }

        public object ColumnWidth
        {
            set
            {
                for (int column = _fromColumn; column <= _toColumn; column++)
                    _sheet.Column(column).Width = Convert.ToDouble(value);
            }
        }

        public object NumberFormat
        {
            set { Cells.Style.Numberformat.Format = (string)value; }
        }

        // A single value goes into every cell; a leading apostrophe keeps the rest as text.
        public object Value
        {
            set { Value2 = value; }
        }

        // A 2-D array fills the range from its top left cell.
        public object Value2
        {
            set
            {
                object[,] values = value as object[,];
                for (int row = _fromRow; row <= _toRow; row++)
                {
                    for (int column = _fromColumn; column <= _toColumn; column++)
                    {
                        object cell = values != null ? values[row - _fromRow, column - _fromColumn] : value;
                        string text = cell as string;
                        if (text != null && text.StartsWith("'"))
                            cell = text.Substring(1);
                        _sheet.Cells[row, column].Value = cell is DBNull ? null : cell;
                    }
                }
            }
        }

        public Font Font
        {
            get { return new Font(Cells.Style.Font); }
        }

        public Interior Interior
        {
            get { return new Interior(Cells.Style.Fill); }
        }

        // Inserts whole rows above the range (called on EntireRow), shifting the cells below down.
        public object Insert(object Shift, object CopyOrigin)
        {
            _sheet.InsertRow(_fromRow, _toRow - _fromRow + 1);
            return true;
        }

        public void Merge(object Across)
        {
            // Across is ignored, so the whole range becomes one merged cell, whereas Excel with
            // Across true merges each row separately.
            Cells.Merge = true;
        }
    }

    public class Font
    {
        private readonly ExcelFont _font;

        internal Font(ExcelFont font)
        {
            _font = font;
        }

        public object Bold
        {
            set { _font.Bold = Convert.ToBoolean(value); }
        }

        // An OLE colour, as ColorTranslator.ToOle gives.
        public object Color
        {
            set { _font.Color.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value))); }
        }
    }

    public class Interior
    {
        private readonly ExcelFill _fill;

        internal Interior(ExcelFill fill)
        {
            _fill = fill;
        }

        public object Color
        {
            set
            {
                _fill.PatternType = ExcelFillStyle.Solid;
                _fill.BackgroundColor.SetColor(ColorTranslator.FromOle(Convert.ToInt32(value)));
            }
        }
    }
}
