/*
 * Draws DataGridView contents and a cursor-statistics panel onto printed pages with GDI+, and
 * opens the print and print-preview dialogs for a single PrintDocument. The default constructor
 * wires the document's BeginPrint and PrintPage events to this class. BeginPrint clears the page
 * counter and the drawing flags. Each PrintPage call then picks a drawing routine from PrintSource
 * and passes its result on as HasMorePages. The page routines share _pageNumber, _rowsPerPage,
 * _isTopLineDrawn and _headerHeight across calls, so the rows a page draws depend on the pages
 * drawn before it in the same job.
 */
#region USING_DIRECTIVES

using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DataManagerPro.BusinessLogic.DTO;
using LightGraph;
using ZedGraph;
using DataManagerPro.DataAccess.Utility;

#endregion

// ReSharper disable once CheckNamespace
namespace DataManagerProfessional.Classes
{
    public class PrintManager
    {
        #region Instance Variables
               
        /// <summary>
        /// Row count of the grid or collection being paged. It is refreshed at the start of each
        /// page routine and compared with the next row index to detect the end of the rows.
        /// </summary>
        private int _rowCount;
        /// <summary>
        /// Set once the channel header has been drawn in the current job, so only the first
        /// ChannelData page carries it; BeginPrint clears it.
        /// </summary>
        private bool _isHeaderPrinted;
        /// <summary>
        /// Margins and paper width are read from the document's default page settings. Every
        /// table's right edge is _pageWidth minus _rightMargin.
        /// </summary>
        private readonly int _leftMargin;
        private readonly int _topMargin;
        private readonly int _rightMargin;
        private readonly int _pageWidth;
        /// <summary>
        /// The document that every dialog and print in this class runs through; its events drive
        /// the page routines.
        /// </summary>
        private readonly PrintDocument _printDocument;

        #endregion

        #region Properties

        #region DataGridViewControl

        /// <summary>
        /// Grid whose Rows the audit and alarm log routines page through.
        /// </summary>
        private DataGridView _dataGridViewControl;
        public DataGridView DataGridViewControl
        {
            get
            {
                return  _dataGridViewControl;
            }

            set
            {
                _dataGridViewControl = value;
            }

        }

        #endregion

        #region DataGridViewRowCollection

        /// <summary>
        /// Rows that PrintTabularData pages through for ChannelData prints.
        /// </summary>
        private DataGridViewRowCollection _dataGridViewRowCollection;
        public DataGridViewRowCollection DataGridViewRowCollection
        {
            get
            {
                return _dataGridViewRowCollection;
            }

            set
            {
                _dataGridViewRowCollection = value;
            }
        }

        #endregion

        #region HeaderHeight

        /// <summary>
        /// Y coordinate just below the channel header, written by PrintHeader as the top margin
        /// plus 200. The first tabular page and the first-page column divider start from it.
        /// </summary>
        private int _headerHeight;

        #endregion

        #region RowsPerPage

        /// <summary>
        /// Rows drawn on the current page. Each page routine overwrites it with its first-page or
        /// later-page count before drawing.
        /// </summary>
        private int _rowsPerPage = 40;

        #endregion

        #region PrintSource

        /// <summary>
        /// Chooses which routine the PrintPage handler calls. A value with no matching case draws
        /// nothing and leaves HasMorePages at its default of false.
        /// </summary>
        private PrintSource _printSource;
        internal PrintSource PrintSource
        {
            get
            {
                return _printSource;
            }

            set
            {
                _printSource = value;
            }
        }

        #endregion

        #region PageNumber

        /// <summary>
        /// Zero-based index of the page being drawn in the current job. It is incremented only when
        /// a routine fills a page, and it is used to compute each page's first row.
        /// </summary>
        private int _pageNumber;

        #endregion

        #region IsTopLineDrawn

        /// <summary>
        /// Whether the outline rectangle around the first page's rows has been drawn; it is drawn
        /// once per job and cleared by BeginPrint.
        /// </summary>
        private bool _isTopLineDrawn;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Copies the left, right and top margins from the given document's default page settings.
        /// </summary>
        public PrintManager(PrintDocument printDocument)
        {
            _printDocument = printDocument;
            _leftMargin = _printDocument.DefaultPageSettings.Margins.Left;
            _rightMargin = _printDocument.DefaultPageSettings.Margins.Right;
            _topMargin = _printDocument.DefaultPageSettings.Margins.Top;
        }

        /// <summary>
        /// Creates its own document and attaches the BeginPrint and PrintPage handlers before
        /// reading the page settings.
        /// </summary>
        public PrintManager()
        {
            _printDocument = new PrintDocument();
            // Reading the settings can throw InvalidPrinterException when no valid printer is
            // available. Both catches swallow the error, and any margin or width field not yet
            // read stays at zero.
            try
            {
                _printDocument.PrintPage += printDocument_PrintPage;
                _printDocument.BeginPrint += printDocument_BeginPrint;
                _leftMargin = _printDocument.DefaultPageSettings.Margins.Left;
                _rightMargin = _printDocument.DefaultPageSettings.Margins.Right;
                _topMargin = _printDocument.DefaultPageSettings.Margins.Top;
                _pageWidth = _printDocument.DefaultPageSettings.PaperSize.Width;
            }
            catch (InvalidPrinterException)
            {
                // Silently ignore 
            }
            catch
            {
                // Unknown exception. Do not panic.
            }
        }

        #endregion

        #region Private Methods

        #region printDocument_PrintPage

        /// <summary>
        /// Called by the document once per page; the routine chosen by _printSource decides whether
        /// another page follows.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            switch (_printSource)
            {
                case PrintSource.ChannelData:
                    // The header must be drawn before PrintTabularData on the first page, because
                    // PrintRows places its first row at the _headerHeight that PrintHeader
                    // computes.
                    if (!_isHeaderPrinted)
                    {
                        PrintHeader(e.Graphics);
                        _isHeaderPrinted = true;
                    }
                    e.HasMorePages = PrintTabularData(e.Graphics, _dataGridViewRowCollection);
                    break;

                case PrintSource.AuditLog:
                    e.HasMorePages = PrintAuditLog(e.Graphics);
                    break;

                case PrintSource.AlarmEventLog:
                    e.HasMorePages = PrintAlarmEventLog(e.Graphics);
                    break;

                case PrintSource.BatchLog:
                    e.HasMorePages = PrintBatchLog();
                    break;

                case PrintSource.TotalizerLog:
                    e.HasMorePages = PrintTotalizerLog();
                    break;
            }
        }

        #endregion

        #region PrintAuditLog

        /// <summary>
        /// Draws one page of the grid's first two columns: date-time at the left margin and
        /// instrument 200 units to the right, 25 units per row. The first page starts at
        /// _headerHeight with 30 rows. Each later page starts 50 units above the top margin with 35
        /// rows. Returns true when the page fills, and false once the rows run out.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1817:DoNotCallPropertiesThatCloneValuesInLoops")]
        private bool PrintAuditLog(Graphics g)
        {
            _rowCount = _dataGridViewControl.Rows.Count;
            var leftMargin = _leftMargin;
            int topMargin;

            if (_pageNumber == 0)
            {
                topMargin = _headerHeight;
                _rowsPerPage = 30;
            }
            else
            {
                topMargin = _topMargin - 50;
                _rowsPerPage = 35;
            }

            // Page n (n ≥ 1) begins at row 30 + (n - 1) * 35. With 70 rows, page 0 draws rows 0 to
            // 29 and returns true, and page 1 draws rows 30 to 64 and returns true. Page 2 draws
            // rows 65 to 69, then reaches the row count and returns false.
            var startRow = _pageNumber == 0 ? 0 : 30 + (_pageNumber - 1) * _rowsPerPage;
            var rowCounter = 1;
            while (rowCounter <= _rowsPerPage)
            {
                // Reaching the row count ends the job. On later pages, the top rule, both outer
                // edges and the divider at +180 are first drawn down to the last row's bottom.
                // With no rows at all, the first page returns at once and draws nothing.
                if (startRow == _rowCount)
                {
                    if (_pageNumber > 0)
                    {
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, _pageWidth - _rightMargin, _topMargin - 50);
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, leftMargin - 10, topMargin - 5);
                        g.DrawLine(Pens.Black, leftMargin + 180, _topMargin - 50, leftMargin + 180, topMargin - 5);
                        g.DrawLine(Pens.Black, _pageWidth - _rightMargin, _topMargin - 50, _pageWidth - _rightMargin, topMargin - 5);
                    }                    
                    return false;
                }

                // Cells 0 and 1 are converted with ToString, so each needs a non-null value.
                var row = _dataGridViewControl.Rows[startRow];
                var dateTime = row.Cells[0].Value.ToString();
                var instrument = row.Cells[1].Value.ToString();

                // The outline is drawn once per job, on the first page, sized for a full page of
                // _rowsPerPage rows at 25 units each (750 units for 30 rows).
                if (!_isTopLineDrawn)
                {
                    g.DrawRectangle(Pens.Black, leftMargin - 10, topMargin - 5, _pageWidth - _rightMargin - _leftMargin + 10, _rowsPerPage * 25);
                    _isTopLineDrawn = true;
                }

                // Text sits at the row's top with a separator rule 20 units below it, and the next
                // row starts 25 units down.
                g.DrawString(dateTime, new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin, topMargin));
                g.DrawString(instrument, new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin + 200, topMargin));

                g.DrawLine(Pens.Black, leftMargin - 10, topMargin + 20, _pageWidth - _rightMargin, topMargin + 20);

                topMargin = topMargin + 25;

                // On the last row slot of a full page the column lines are closed off. A later
                // page draws its top rule, outer edges and divider; the first page is already
                // outlined, so it only needs the divider from the header bottom.
                if (rowCounter == _rowsPerPage && startRow < _rowCount)
                {
                    if (_pageNumber > 0)
                    {
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, _pageWidth - _rightMargin, _topMargin - 50);
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, leftMargin - 10, topMargin - 5);
                        g.DrawLine(Pens.Black, leftMargin + 180, _topMargin - 50, leftMargin + 180, topMargin - 5);
                        g.DrawLine(Pens.Black, _pageWidth - _rightMargin, _topMargin - 50, _pageWidth - _rightMargin, topMargin - 5);
                    }
                    else
                    {
                        // This block for the first page only
                        g.DrawLine(Pens.Black, leftMargin + 180, _headerHeight - 5, leftMargin + 180, topMargin - 5);
                    }

                    // Advancing the page here is what makes the next call start at the following
                    // row.
                    _pageNumber++;
                    return true;
                }
                startRow++;
                rowCounter++;
            }

            return false;
        }

        #endregion

        #region PrintAlarmEventLog

        /// <summary>
        /// Uses the same layout and paging as PrintAuditLog, except that the first page starts at
        /// the top margin instead of below a header and holds 40 rows. Page n (n ≥ 1) therefore
        /// begins at row 40 + (n - 1) * 35; with 100 rows, the pages start at rows 0, 40 and 75.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1817:DoNotCallPropertiesThatCloneValuesInLoops")]
        private bool PrintAlarmEventLog(Graphics g)
        {
            _rowCount = _dataGridViewControl.Rows.Count;
            var leftMargin = _leftMargin;
            int topMargin;

            if (_pageNumber == 0)
            {
                topMargin = _topMargin;                
                _rowsPerPage = 40;
            }
            else
            {
                topMargin = _topMargin - 50;                
                _rowsPerPage = 35;
            }

            var startRow = _pageNumber == 0 ? 0 : 40 + (_pageNumber - 1) * _rowsPerPage;
            var rowCounter = 1;
            while (rowCounter <= _rowsPerPage)
            {
                // Reaching the row count closes off a later page's lines and ends the job.
                if (startRow == _rowCount)
                {
                    if (_pageNumber > 0)
                    {
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, _pageWidth - _rightMargin, _topMargin - 50);
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, leftMargin - 10, topMargin - 5);
                        g.DrawLine(Pens.Black, leftMargin + 180, _topMargin - 50, leftMargin + 180, topMargin - 5);
                        g.DrawLine(Pens.Black, _pageWidth - _rightMargin, _topMargin - 50, _pageWidth - _rightMargin, topMargin - 5);
                    }
                    
                    return false;
                }

                var row = _dataGridViewControl.Rows[startRow];
                var dateTime = row.Cells[0].Value.ToString();
                var instrument = row.Cells[1].Value.ToString();

                // On the first page the outline covers 40 rows, which is 1000 units high.
                if (!_isTopLineDrawn)
                {
                    g.DrawRectangle(Pens.Black, leftMargin - 10, topMargin - 5, _pageWidth - _rightMargin - _leftMargin + 10, _rowsPerPage * 25);
                    _isTopLineDrawn = true;
                }

                g.DrawString(dateTime, new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin, topMargin));
                g.DrawString(instrument, new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin + 200, topMargin));

                g.DrawLine(Pens.Black, leftMargin - 10, topMargin + 20, _pageWidth - _rightMargin, topMargin + 20);

                topMargin = topMargin + 25;

                // A full page closes its column lines, moves the page counter on and asks for
                // another page.
                if (rowCounter == _rowsPerPage && startRow < _rowCount)
                {                    
                    if (_pageNumber > 0)
                    {
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, _pageWidth - _rightMargin, _topMargin - 50);
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, leftMargin - 10, topMargin - 5);
                        g.DrawLine(Pens.Black, leftMargin + 180, _topMargin - 50, leftMargin + 180, topMargin - 5);
                        g.DrawLine(Pens.Black, _pageWidth - _rightMargin, _topMargin - 50, _pageWidth - _rightMargin, topMargin - 5);
                    }
                    else
                    {
                        // This block for the first page only
                        g.DrawLine(Pens.Black, leftMargin + 180, _headerHeight - 5, leftMargin + 180, topMargin - 5);
                    }

                    _pageNumber++;
                    return true;
                }
                startRow++;
                rowCounter++;
            }

            return false;
        }

        #endregion

        #region PrintTotalizerLog

        private static bool PrintTotalizerLog()
        {
            return true;
        }

        #endregion

        #region PrintBatchLog

        private static bool PrintBatchLog()
        {
            return true;
        }

        #endregion

        #endregion

        ///<summary>
        /// Print ReadingTable
        ///</summary>
        public bool PrintTabularData(Graphics g, DataGridViewRowCollection dataGridViewRowCollection)
        {
            // Pages the rows held in the DataGridViewRowCollection property through PrintRows.
            return PrintRows(g, _dataGridViewRowCollection);
        }


        #region PrintHeader

        /// <summary>
        /// Draws the boxed channel table at the top margin. It has a bold heading row of four
        /// localized labels at offsets 0, 100, 400 and 500, followed by six copies of one fixed
        /// data row, each row 25 units tall. The box is 175 units high: one heading row plus six
        /// data rows.
        /// </summary>
        private void PrintHeader(Graphics graphics)
        {
            var leftMargin = _leftMargin;
            var topMargin = _topMargin;

            graphics.DrawRectangle(Pens.Black, leftMargin - 10, topMargin - 5, _pageWidth - _rightMargin - _leftMargin + 10, 175);

            graphics.DrawString(LanguageStringManager.GetNlsString("channel"), new Font("Times New Roman", 12, FontStyle.Bold), Brushes.Black, new PointF(leftMargin, topMargin));
            graphics.DrawString(LanguageStringManager.GetNlsString("channel_tag"), new Font("Times New Roman", 12, FontStyle.Bold), Brushes.Black, new PointF(leftMargin + 100, topMargin));
            graphics.DrawString(LanguageStringManager.GetNlsString("eng_range"), new Font("Times New Roman", 12, FontStyle.Bold), Brushes.Black, new PointF(leftMargin + 400, topMargin));
            graphics.DrawString(LanguageStringManager.GetNlsString("instrument"), new Font("Times New Roman", 12, FontStyle.Bold), Brushes.Black, new PointF(leftMargin + 500, topMargin));

            graphics.DrawLine(Pens.Black, leftMargin - 10, topMargin + 20, _pageWidth - _rightMargin, topMargin + 20);

            topMargin = topMargin + 25;

            const int count = 6;
            for (var i = 0; i < count; i++)
            {
                graphics.DrawString("Ch1.1", new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin, topMargin));
                graphics.DrawString(LanguageStringManager.GetNlsString("temperature"), new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin + 100, topMargin));
                graphics.DrawString("0-1300", new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin + 400, topMargin));
                graphics.DrawString("Oven 1", new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin + 500, topMargin));

                graphics.DrawLine(Pens.Black, leftMargin - 10, topMargin + 20, _pageWidth - _rightMargin, topMargin + 20);

                topMargin = topMargin + 25;
            }

            // Column dividers at +80, +380 and +480 sit 20 units left of the second, third and
            // fourth text columns and run from the box top to the last row's bottom.
            graphics.DrawLine(Pens.Black, leftMargin + 80, _topMargin - 5, leftMargin + 80, topMargin - 5);
            graphics.DrawLine(Pens.Black, leftMargin + 380, _topMargin - 5, leftMargin + 380, topMargin - 5);
            graphics.DrawLine(Pens.Black, leftMargin + 480, _topMargin - 5, leftMargin + 480, topMargin - 5);

            // After the loop, topMargin is the top margin plus 175, so _headerHeight becomes the
            // top margin plus 200. With a top margin of 100, the first tabular row is drawn at
            // 300.
            _headerHeight = topMargin + 25;
        }

        #endregion

        #region PrintRows

        /// <summary>
        /// Pages a row collection with the same layout and row arithmetic as PrintAuditLog: 30 rows
        /// below _headerHeight on the first page, and 35 rows from 50 units above the top margin on
        /// later pages, starting at row 30 + (n - 1) * 35. It reads the passed collection, whose
        /// cells 0 and 1 must hold non-null values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1817:DoNotCallPropertiesThatCloneValuesInLoops")]
        private bool PrintRows(Graphics g, DataGridViewRowCollection dataGridViewRowCollection)
        {
            _rowCount = dataGridViewRowCollection.Count;
            var leftMargin = _leftMargin;
            int topMargin;

            if (_pageNumber == 0)
            {
                // Relies on PrintHeader having already run in this job; the PrintPage handler
                // ensures that order for ChannelData.
                topMargin = _headerHeight;
                _rowsPerPage = 30;
            }
            else
            {
                topMargin = _topMargin - 50;
                _rowsPerPage = 35;
            }

            var startRow = _pageNumber == 0 ? 0 : 30 + (_pageNumber - 1) * _rowsPerPage;
            var rowCounter = 1;
            while (rowCounter <= _rowsPerPage)
            {
                // Reaching the row count closes off a later page's column lines and ends the job.
                if (startRow == _rowCount)
                {
                    if (_pageNumber > 0)
                    {
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, _pageWidth - _rightMargin, _topMargin - 50);
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, leftMargin - 10, topMargin - 5);
                        g.DrawLine(Pens.Black, leftMargin + 180, _topMargin - 50, leftMargin + 180, topMargin - 5);
                        g.DrawLine(Pens.Black, _pageWidth - _rightMargin, _topMargin - 50, _pageWidth - _rightMargin, topMargin - 5);
                    }                    
                    return false;
                }

                var row1 = dataGridViewRowCollection[startRow];
                var lineNumber = row1.Cells[0].Value.ToString();
                var cellValue = row1.Cells[1].Value.ToString();

                if (!_isTopLineDrawn)
                {
                    g.DrawRectangle(Pens.Black, leftMargin - 10, topMargin - 5, _pageWidth - _rightMargin - _leftMargin + 10, _rowsPerPage * 25);
                    _isTopLineDrawn = true;
                }

                g.DrawString(lineNumber, new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin, topMargin));
                g.DrawString(cellValue, new Font("Times New Roman", 12), Brushes.Black, new PointF(leftMargin + 200, topMargin));
                g.DrawLine(Pens.Black, leftMargin - 10, topMargin + 20, _pageWidth - _rightMargin, topMargin + 20);

                topMargin = topMargin + 25;
                // A full page closes its column lines, moves the page counter on and asks for
                // another page.
                if (rowCounter == _rowsPerPage && startRow < _rowCount)
                {                    
                    if (_pageNumber > 0)
                    {
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, _pageWidth - _rightMargin, _topMargin - 50);
                        g.DrawLine(Pens.Black, leftMargin - 10, _topMargin - 50, leftMargin - 10, topMargin - 5);
                        g.DrawLine(Pens.Black, leftMargin + 180, _topMargin - 50, leftMargin + 180, topMargin - 5);
                        g.DrawLine(Pens.Black, _pageWidth - _rightMargin, _topMargin - 50, _pageWidth - _rightMargin, topMargin - 5);
                    }
                    else
                    {
                        // This block for the first page only
                        g.DrawLine(Pens.Black, leftMargin + 180, _headerHeight - 5, leftMargin + 180, topMargin - 5);
                    }
                    

                    _pageNumber++;
                    return true;
                }
                startRow++;
                rowCounter++;
            }            
            return false;
        }

        #endregion

        // Every print, also the one a print preview starts, begins at the first row and page.
        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            _pageNumber = 0;
            _isHeaderPrinted = false;
            _isTopLineDrawn = false;
        }

        #region DoPrintPreview

        /// <summary>
        /// Shows a modal preview of the document. An IOException raised during the preview is
        /// reported in an error box; other exceptions propagate to the caller.
        /// </summary>
        public void DoPrintPreview()
        {
            try
            {
                if (_printDocument != null)
                {
                    var pd = new PrintPreviewDialog
                    {
                        Document = _printDocument
                    };
                    pd.ShowDialog();
                }
            }
            catch (IOException exp)
            {
                Utility.ErrorMessageBox(exp.Message);
            }
        }

        #endregion

        #region DoPrint

        /// <summary>
        /// Prints only if the user confirms the dialog with OK. The dialog is bound to the same
        /// document, so the printer settings chosen there apply when Print runs the page handlers.
        /// </summary>
        public void DoPrint()
        {
            var pd = new PrintDialog();

            if (_printDocument != null)
            {
                pd.Document = _printDocument;
                if (pd.ShowDialog() == DialogResult.OK)
                {
                    _printDocument.Print();
                }
            }
        }

        #endregion

        #region PrintDualCursorStatistics

        /// <summary>
        /// Statistics source for PrintDualCursorStatistics. It must be assigned first, because its
        /// positions, time difference and grid are read without a null check.
        /// </summary>
        internal DualCursorStatisticsData CursorStatisticsData;

        /// <summary>
        /// Draws a 440-unit-wide panel to the right of the graph pane, spanning the pane's full
        /// height. It contains a shaded 25-unit title band with three lines of cursor data, then,
        /// from 120 units down, a table with a channel-tag column followed by max, min, avg,
        /// min-date and max-date columns. Every table row is 40 units tall.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1817:DoNotCallPropertiesThatCloneValuesInLoops")]
        internal void PrintDualCursorStatistics(PrintPageEventArgs e, MasterPane mPane)
        {            
            e.Graphics.DrawRectangle(new Pen(Color.Black), mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top, 440, mPane.Rect.Height);
            e.Graphics.FillRectangle(Brushes.LightGray, mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top, 440, 25);
            e.Graphics.DrawRectangle(new Pen(Color.Black), mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top, 440, 25);

            // Text starts 10 units inside the panel and 5 below its top; the title lines then step
            // down by 40, 20 and 20 units.
            var xpos = (int)mPane.Rect.Width + e.MarginBounds.Left + 10;
            var ypos = (int) mPane.Rect.Top + 5;

            var normalFont = new Font("Times New Roman", 10);
            var smallFont = new Font("Times New Roman", 8);
            var boldFont = new Font("Times New Roman", 10, FontStyle.Bold);

            var pointF = new PointF(xpos, ypos);
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("dual_cursor_statistics"), boldFont, Brushes.Black, pointF);
            pointF.Y = pointF.Y + 40;
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("cursor_one_position") + " " + CursorStatisticsData.cursor1Position, boldFont, Brushes.Black, pointF);
            pointF.Y = pointF.Y + 20;            
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("cursor_two_position") + " " + CursorStatisticsData.cursor2Position, boldFont, Brushes.Black, pointF);
            pointF.Y = pointF.Y + 20;
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("time_difference") + " " + CursorStatisticsData.timeDifference, normalFont, Brushes.Black, pointF);                        

            // The table box starts 120 units below the pane top. The channel-tag heading sits at
            // its top, and a rule at 140 units closes the heading row.
            e.Graphics.DrawRectangle(new Pen(Color.Black), mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top + 120, 440, mPane.Rect.Height - 120);            
            var chtagPoint = new PointF(mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top + 120);
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("channel_tag"), boldFont, Brushes.Black, chtagPoint);
            
            var firstPoint = new PointF(mPane.Rect.Width + e.MarginBounds.Left, mPane.Rect.Top + 140);
            var secondPoint = new PointF(mPane.Rect.Width + e.MarginBounds.Left + 440, mPane.Rect.Top + 140);                        
            e.Graphics.DrawLine(new Pen(Color.Black), firstPoint, secondPoint);            
            var initialYpos = new PointF();
            initialYpos.Y = firstPoint.Y;

            // Draws each row's header-cell text 5 units into its row and a rule 40 units below the
            // previous one; the header cell must hold a value. After the loop, firstPoint.Y is the
            // bottom of the last row, for example top + 220 for two rows, and that sets the length
            // of every column divider.
            for (var dataGrid = 0; dataGrid < CursorStatisticsData.dataGridViewCursorStatistics.Rows.Count; dataGrid++)
            {
                var dataGridRowCollectionColumnZero = CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].HeaderCell.Value.ToString();
                firstPoint.Y = firstPoint.Y + 5;                
                e.Graphics.DrawString(dataGridRowCollectionColumnZero, smallFont, Brushes.Black, firstPoint);

                firstPoint.Y = firstPoint.Y + 35;
                secondPoint.Y = secondPoint.Y + 40;
                e.Graphics.DrawLine(new Pen(Color.Black), firstPoint, secondPoint);
            }
            
            // The max column begins 165 units into the panel; its divider runs from the heading
            // row's top to the last row's bottom.
            var maxHeadingPoint = new PointF(mPane.Rect.Width + e.MarginBounds.Left + 165, mPane.Rect.Top + 120);
            var maxPoint = new PointF(mPane.Rect.Width + e.MarginBounds.Left + 165, firstPoint.Y);            
            chtagPoint.X = mPane.Rect.Width + e.MarginBounds.Left + 165;
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("max"), boldFont, Brushes.Black, chtagPoint);
            e.Graphics.DrawLine(new Pen(Color.Black), maxHeadingPoint, maxPoint);
            // Each value column resets to 5 units below the heading rule, so its text lines up
            // with the channel-tag text of the same row.
            firstPoint.Y = initialYpos.Y + 5;
            for (var dataGrid = 0; dataGrid < CursorStatisticsData.dataGridViewCursorStatistics.Rows.Count; dataGrid++)
            {                
                var dataGridRowCollectionColumnOne = string.Empty;

                // A missing cell or null value prints as an empty string. Cell 0 goes under the
                // max heading, and cells 1 to 4 go under min, avg, min_date and max_date.
                if (CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[0] != null && CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[0].Value != null)
                {
                    dataGridRowCollectionColumnOne =
                        CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[0].Value.ToString();
                }
                
                firstPoint.X = maxHeadingPoint.X;
                
                e.Graphics.DrawString(dataGridRowCollectionColumnOne, smallFont, Brushes.Black, firstPoint);
                firstPoint.Y = firstPoint.Y + 40;
                secondPoint.Y = secondPoint.Y + 40;
                
            }

            // The min, avg and min-date columns follow in 50-unit steps, at offsets 215, 265 and
            // 315.
            maxHeadingPoint.X = maxHeadingPoint.X + 50;
            maxPoint.X = maxPoint.X + 50;
            chtagPoint.X = maxHeadingPoint.X;
            
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("min"), boldFont, Brushes.Black, chtagPoint);
            e.Graphics.DrawLine(new Pen(Color.Black), maxHeadingPoint, maxPoint);
            firstPoint.Y = initialYpos.Y + 5;
            for (var dataGrid = 0; dataGrid < CursorStatisticsData.dataGridViewCursorStatistics.Rows.Count; dataGrid++)
            {                
                var dataGridRowCollectionColumnTwo = string.Empty;

                if (CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[1] != null && CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[1].Value != null)
                {
                    dataGridRowCollectionColumnTwo =
                        CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[1].Value.ToString();
                }
                
                firstPoint.X = maxHeadingPoint.X;                
                e.Graphics.DrawString(dataGridRowCollectionColumnTwo, smallFont, Brushes.Black, firstPoint);
                firstPoint.Y = firstPoint.Y + 40;                
                secondPoint.Y = secondPoint.Y + 40;
            }

            maxHeadingPoint.X = maxHeadingPoint.X + 50;
            maxPoint.X = maxPoint.X + 50;
            chtagPoint.X = maxHeadingPoint.X;
            
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("avg"), boldFont, Brushes.Black, chtagPoint);
            e.Graphics.DrawLine(new Pen(Color.Black), maxHeadingPoint, maxPoint);
            firstPoint.Y = initialYpos.Y + 5;            
            for (var dataGrid = 0; dataGrid < CursorStatisticsData.dataGridViewCursorStatistics.Rows.Count; dataGrid++)
            {                
                var dataGridRowCollectionColumnThree = string.Empty;

                if (CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[2] != null && CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[2].Value != null)
                {
                    dataGridRowCollectionColumnThree =
                        CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[2].Value.ToString();
                }
                
                firstPoint.X = maxHeadingPoint.X;                
                e.Graphics.DrawString(dataGridRowCollectionColumnThree, smallFont, Brushes.Black, firstPoint);
                firstPoint.Y = firstPoint.Y + 40;                
                secondPoint.Y = secondPoint.Y + 40;
            }

            maxHeadingPoint.X = maxHeadingPoint.X + 50;
            maxPoint.X = maxPoint.X + 50;
            chtagPoint.X = maxHeadingPoint.X;
            
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("min_date"), boldFont, Brushes.Black, chtagPoint);
            e.Graphics.DrawLine(new Pen(Color.Black), maxHeadingPoint, maxPoint);
            firstPoint.Y = initialYpos.Y + 5;
            for (var dataGrid = 0; dataGrid < CursorStatisticsData.dataGridViewCursorStatistics.Rows.Count; dataGrid++)
            {
                var dataGridRowCollectionColumnFour = string.Empty;

                if (CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[3] != null && CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[3].Value != null)
                {
                    dataGridRowCollectionColumnFour =
                        CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[3].Value.ToString();
                }
                
                var formatDate = dataGridRowCollectionColumnFour.Split(" ".ToCharArray());                
                if (formatDate.Length == 1)
                {
                    firstPoint.X = maxHeadingPoint.X;                    
                    e.Graphics.DrawString(dataGridRowCollectionColumnFour, smallFont, Brushes.Black, firstPoint);
                    firstPoint.Y = firstPoint.Y + 40;
                    secondPoint.Y = secondPoint.Y + 40;
                }
                else if (formatDate.Length == 2)
                {
                    firstPoint.X = maxHeadingPoint.X;                    
                    e.Graphics.DrawString(formatDate[0], smallFont, Brushes.Black, firstPoint);

                    firstPoint.Y = firstPoint.Y + 15;
                    secondPoint.Y = secondPoint.Y + 15;
                    e.Graphics.DrawString(formatDate[1], smallFont, Brushes.Black, firstPoint);
                    firstPoint.Y = firstPoint.Y + 25;
                    secondPoint.Y = secondPoint.Y + 25;
                }
                else
                {
                    firstPoint.X = maxHeadingPoint.X;                    
                    e.Graphics.DrawString(dataGridRowCollectionColumnFour, smallFont, Brushes.Black, firstPoint);
                    firstPoint.Y = firstPoint.Y + 40;
                    secondPoint.Y = secondPoint.Y + 40;
                }                
            }

            // The max-date column sits 60 units after min-date, at offset 375, which gives the
            // date text more room.
            maxHeadingPoint.X = maxHeadingPoint.X + 60;
            maxPoint.X = maxPoint.X + 60;
            chtagPoint.X = maxHeadingPoint.X;
            
            e.Graphics.DrawString(LanguageStringManager.GetNlsString("max_date"), boldFont, Brushes.Black, chtagPoint);
            e.Graphics.DrawLine(new Pen(Color.Black), maxHeadingPoint, maxPoint);
            firstPoint.Y = initialYpos.Y + 5;
            for (var dataGrid = 0; dataGrid < CursorStatisticsData.dataGridViewCursorStatistics.Rows.Count; dataGrid++)
            {
                var dataGridRowCollectionColumnFive = string.Empty;

                if (CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[4] != null && CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[4].Value != null)
                {
                    dataGridRowCollectionColumnFive =
                        CursorStatisticsData.dataGridViewCursorStatistics.Rows[dataGrid].Cells[4].Value.ToString();
                }
                
                // Uses the same one-space split as the min-date column.
                var formatDate = dataGridRowCollectionColumnFive.Split(" ".ToCharArray());
                if (formatDate.Length == 1)
                {
                    firstPoint.X = maxHeadingPoint.X;                    
                    e.Graphics.DrawString(dataGridRowCollectionColumnFive, smallFont, Brushes.Black, firstPoint);
                    firstPoint.Y = firstPoint.Y + 40;
                    secondPoint.Y = secondPoint.Y + 40;
                }
                else if (formatDate.Length == 2)
                {
                    firstPoint.X = maxHeadingPoint.X;
                    e.Graphics.DrawString(formatDate[0], smallFont, Brushes.Black, firstPoint);

                    firstPoint.Y = firstPoint.Y + 15;
                    secondPoint.Y = secondPoint.Y + 15;
                    e.Graphics.DrawString(formatDate[1], smallFont, Brushes.Black, firstPoint);
                    firstPoint.Y = firstPoint.Y + 25;
                    secondPoint.Y = secondPoint.Y + 25;
                }
                else
                {
                    firstPoint.X = maxHeadingPoint.X;                    
                    e.Graphics.DrawString(dataGridRowCollectionColumnFive, smallFont, Brushes.Black, firstPoint);
                    firstPoint.Y = firstPoint.Y + 40;
                    secondPoint.Y = secondPoint.Y + 40;
                }                             
            }
        }

        #endregion
    }
}
