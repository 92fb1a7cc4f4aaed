/*
 * Prints a Windows Forms DataGrid as paged tables, each page with a title, a timestamp, a column
 * header row and a page footer, plus a channel table on the first page and an optional diagonal
 * watermark. Print_DataGrid first collects options from a PrintOptions dialog. It then runs a
 * silent estimate pass on printDoc2, whose PrintPage handler walks the rows without drawing in
 * order to count pages. After that it drives the real pass on printDoc through either a preview
 * dialog or a print dialog. All state lives in static fields shared by both passes and their event
 * handlers, so each pass's BeginPrint handler must run before its PrintPage handler, and handlers
 * are attached just before printing and removed again before Print_DataGrid returns normally.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;

using DataManagerProfessional.UI;

#endregion

namespace DataManagerProfessional.Classes
{
    /// <summary>
    ///     For printing DataGrid with header and title.
    ///     This class contains all nethods to print datagrid.
    /// </summary>
    internal class PrintDG
    {
        #region Fields

        /// <summary>
        /// X positions of the selected columns, in grid order. The list is filled on the first page
        /// of each real print run and read by index on every later page together with ColumnWidths
        /// and ColumnTypes, so all three lists stay the same length.
        /// </summary>
        private static readonly ArrayList ColumnLefts = new ArrayList();

        /// <summary>
        /// Printed width of each selected column, after scaling to the margin width and, in
        /// portrait, after trimming 10 units.
        /// </summary>
        private static readonly ArrayList ColumnWidths = new ArrayList();

        /// <summary>
        /// Runtime type of each selected column style. PrintPage compares its full type name to
        /// choose between drawing text and drawing a checkbox image.
        /// </summary>
        private static readonly ArrayList ColumnTypes = new ArrayList();

        /// <summary>
        /// Document for the real print or preview. Because it is static, it keeps its handlers,
        /// page settings and print controller between calls, which is why handlers are removed
        /// after each job and the controller is set before Print.
        /// </summary>
        private static readonly PrintDocument printDoc = new PrintDocument();

        /// <summary>
        /// Document for the estimate pass. It is printed with a PreviewPrintController, so its
        /// pages are rendered in memory and never reach a printer.
        /// </summary>
        private static readonly PrintDocument printDoc2 = new PrintDocument();

        /// <summary>
        /// Shared string format for every cell. Its Alignment is changed per cell, so header
        /// drawing sets it back to Near first.
        /// </summary>
        private static StringFormat _strFormat;

        /// <summary>
        /// Reused off-screen checkbox whose image is drawn into boolean cells.
        /// </summary>
        private static CheckBox _chkBox;

        /// <summary>
        /// Sum of the grid widths of the selected columns. It is the denominator when columns are
        /// scaled to the page width.
        /// </summary>
        private static int _totalWidth;

        /// <summary>
        /// The _est_ fields mirror the real-pass fields of the same name but belong only to the
        /// estimate pass, so counting pages never disturbs the state of the real job.
        /// </summary>
        private static int _est_totalWidth;

        /// <summary>
        /// Index into the data view of the next row to print.
        /// </summary>
        private static int _rowPos;

        private static int _est_rowPos;

        /// <summary>
        /// True when the next row drawn must first be preceded by the page title, the timestamp and
        /// the column header row.
        /// </summary>
        private static bool _newPage;

        private static bool _est_newPage;

        /// <summary>
        /// Set whenever a header is drawn, so the watermark is drawn once on that page, after its
        /// first data row.
        /// </summary>
        private static bool _newPageWaterMark;

        /// <summary>
        /// Current page number during the real pass. It starts at _startPageNo and grows by one at
        /// every page break.
        /// </summary>
        private static int _pageNo;

        private static int _est_pageNo;

        /// <summary>
        /// Height of every header and data row: the measured height of a column header plus 11.
        /// Because each selected column overwrites it, the last selected column measured sets the
        /// value.
        /// </summary>
        private static int _height;

        private static int _est_height;

        /// <summary>
        /// Number of rows drawn on the start page only. It is not reset between pages, so once the
        /// start page holds a row it stays nonzero.
        /// </summary>
        private static int _rowsPerPage;

        private static int _est_rowsPerPage;

        private static DataGrid _dataGrid;

        /// <summary>
        /// Font for header and cell text. It starts as the grid font and may be replaced by the
        /// font chosen in PrintOptions.
        /// </summary>
        private static Font _printFont;

        private static Font _printFont2;

        private static Color _printFontColor;

        /// <summary>
        /// Page title drawn at the top left of each page. It persists across calls and is passed
        /// back to PrintOptions as the dialog's starting value.
        /// </summary>
        private static string _printTitle = string.Empty;

        /// <summary>
        /// Text received as signatureText and drawn as the diagonal watermark; an empty value means
        /// no watermark.
        /// </summary>
        private static string _printTitleFirstPage = string.Empty;

        /// <summary>
        /// Header texts of the columns to print. Grid columns are matched against this list by
        /// header text, not by position.
        /// </summary>
        private static List<string> _selectedColumns = new List<string>();

        private static List<string> _est_selectedColumns = new List<string>();

        /// <summary>
        /// Header texts of all grid column styles, rebuilt on each call and offered in
        /// PrintOptions.
        /// </summary>
        private static List<string> AvailableColumns = new List<string>();

        /// <summary>
        /// When false, only rows selected in the grid are printed, and unselected rows are skipped
        /// without taking space.
        /// </summary>
        private static bool _printAllRows = true;

        private static bool _est_printAllRows = true;

        /// <summary>
        /// First page of the requested range. Rows start at (_startPageNo − 1) times the
        /// rows-per-page value, so a later start page skips earlier rows without drawing them.
        /// </summary>
        private static int _startPageNo;

        private static int _est_startPageNo;

        /// <summary>
        /// Last page to print, inclusive. It also appears as the total in the footer.
        /// </summary>
        private static int _endPageNo;

        /// <summary>
        /// ChannelHeader items. Entry k describes grid column k + 1, because grid column 0 holds
        /// the date and time.
        /// </summary>
        private static ArrayList _channelHeaderCollection = new ArrayList();

        #endregion

        #region Public Methods

        /// <summary>
        ///     Prints datagrid. Shows printing dialogue along with title page.
        /// </summary>
        /// <param name="dg1">
        ///     datagrid to be printed.
        /// </param>
        /// <param name="channelHeaderCollection">
        ///     channel headers to be printed
        /// </param>
        /// <param name="signatureText">
        ///     string to be printed
        /// </param>
        public static void Print_DataGrid(DataGrid dg1, ArrayList channelHeaderCollection, string signatureText)
        {
            try
            {
                // Keeps the grid in a static field so the print event handlers, which receive only
                // sender and event args, can reach it.
                _dataGrid = dg1;
                _printFont = _dataGrid.Font;
                _printFontColor = _dataGrid.ForeColor;
                AvailableColumns.Clear();

                // Renames the first column header before the column list is built, so PrintOptions
                // and the printed header row both show the localized date and time label.
                _dataGrid.TableStyles[0].GridColumnStyles[0].HeaderText = LanguageStringManager.GetNlsString("date_slash_time");

                foreach (DataGridColumnStyle columnStyle in _dataGrid.TableStyles[0].GridColumnStyles)
                {
                    AvailableColumns.Add(columnStyle.HeaderText);
                }

                // Show print options
                var printOptionsForm = new PrintOptions(_printTitle, AvailableColumns);
                // OK means print through the print dialog, and Yes means show a print preview
                // first. Any other result leaves without printing.
                DialogResult result = printOptionsForm.ShowDialog();

                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    _channelHeaderCollection = channelHeaderCollection;
                    _printTitleFirstPage = signatureText;

                    _printTitle = printOptionsForm.PrintTitle;

                    _printAllRows = printOptionsForm.PrintAllRows;
                    // The estimate pass reads its own copy so that it honours the same choice
                    // between all rows and selected rows.
                    _est_printAllRows = _printAllRows;

                    _selectedColumns = printOptionsForm.GetSelectedColumns();

                    if (printOptionsForm.PrintFont != null)
                    {
                        _printFont = printOptionsForm.PrintFont;
                    }

                    // A chosen color replaces the grid's fore color only when its Name is neither
                    // empty nor "0".
                    if (!string.IsNullOrEmpty(printOptionsForm.PrintFontColor.Name) &
                        printOptionsForm.PrintFontColor.Name != "0")
                    {
                        _printFontColor = printOptionsForm.PrintFontColor;
                    }

                    #region Page Preparation Begin

                    // Estimate pass. It runs printDoc2 from start to end to find how many pages
                    // the rows will fill, leaving that count in _est_pageNo for the preview path.
                    _est_rowsPerPage = 0;
                    GlobalData._est_rowsPerPage = CalculatePagesForHeaderInfo();
                    // A PreviewPrintController renders pages in memory, so Print here shows no
                    // dialog and sends nothing to a printer.
                    printDoc2.PrintController = new PreviewPrintController();
                    printDoc2.BeginPrint += EstimatedPagetobePrinted_BeginPrint;
                    printDoc2.PrintPage += EstimatePagesToBePrinted_PrintPage;
                    // Print raises BeginPrint once, then raises PrintPage again for as long as the
                    // handler sets HasMorePages.
                    printDoc2.Print();
                    // Detaching right after the run keeps the static printDoc2 from gathering a
                    // second set of handlers on the next call, which would run each page twice.
                    printDoc2.BeginPrint -= EstimatedPagetobePrinted_BeginPrint;
                    printDoc2.PrintPage -= EstimatePagesToBePrinted_PrintPage;

                    // Add printing events
                    _rowsPerPage = 0;
                    // Seeds GlobalData.rowsPerPage with the computed rows per page. PrintPage
                    // later overwrites it with the row index at which each page ended.
                    GlobalData.rowsPerPage = CalculateRowsPerPage();
                    // The real-pass handlers stay attached only while this call prints; every
                    // return path below detaches them first.
                    printDoc.BeginPrint += printDoc_BeginPrint;
                    printDoc.PrintPage += printDoc_PrintPage;

                    #endregion Page Preparation End

                    // Check if user has chosen to display Print Preview dialog.
                    if (result == DialogResult.Yes)
                    {
                        // The preview dialog runs printDoc itself to render the pages it shows.
                        var printPreviewDialog = new PrintPreviewDialog();
                        printPreviewDialog.Document = printDoc;

                        // Limiting to 50 pages.
                        // Initialize start page number and
                        // end page number from page number printed above
                        _startPageNo = 1;
                        // The preview covers page 1 up to the page count found by the estimate
                        // pass.
                        _endPageNo = _est_pageNo;

                        // Remove printing events
                        printDoc.BeginPrint -= EstimatedPagetobePrinted_BeginPrint;
                        printDoc.PrintPage -= EstimatePagesToBePrinted_PrintPage;


                        // Check if page set is above the limit which is 50
                        if (_endPageNo >= 50)
                        {
                            // Caps the preview at 50 pages. The estimate pass also stops counting
                            // at page 50, so any count of 50 or more shows the limit message.
                            _endPageNo = 50;
                            string limitMessage = LanguageStringManager.GetNlsString("print_limit");
                            string limitMessageTitle = LanguageStringManager.GetNlsString("print_preview");
                            MessageBox.Show(
                                limitMessage, limitMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        // Cancelling the preview detaches the handlers and leaves without
                        // printing.
                        if (printPreviewDialog.ShowDialog() != DialogResult.OK)
                        {
                            printDoc.BeginPrint -= printDoc_BeginPrint;
                            printDoc.PrintPage -= printDoc_PrintPage;

                            return;
                        }
                        // Mono's print preview leaves its preview controller on the document it shows.
                        printDoc.PrintController = new StandardPrintController();
                        // Printing after the preview runs printDoc_BeginPrint again, which resets
                        // page and row state, so the printed job starts fresh at _startPageNo.
                        printDoc.Print();
                    }
                    else if (result == DialogResult.OK)
                    {
                        var printDialog = new PrintDialog();
                        printDialog.Document = printDoc;
                        // Lets the user pick a page range; the FromPage and ToPage set below are
                        // the dialog's starting values.
                        printDialog.AllowSomePages = true;
                        printDialog.AllowCurrentPage = true;

                        // Initialize start page number and end page number
                        printDoc.PrinterSettings.FromPage = 1;
                        // Example: 100 rows at 28 rows per page gives floor(99 / 28) = 3, so
                        // ToPage becomes 4. Any result of 50 or more caps ToPage at 50.
                        if (CalculateTotalNoOfPages() >= 50)
                        {
                            printDoc.PrinterSettings.ToPage = 50;
                        }
                        else
                        {
                            printDoc.PrinterSettings.ToPage = CalculateTotalNoOfPages() + 1;
                        }

                        // Remembers the proposed last page before the dialog opens, because the
                        // user may change ToPage.
                        int noOfPages = printDoc.PrinterSettings.ToPage;

                        if (printDialog.ShowDialog() == DialogResult.OK)
                        {
                            _startPageNo = printDoc.PrinterSettings.FromPage;
                            _endPageNo = printDoc.PrinterSettings.ToPage;

                            // A range that ends past the proposed page count is refused with a
                            // message naming the allowed range, and nothing is printed.
                            if (_endPageNo > noOfPages)
                            {
                                string message = LanguageStringManager.GetNlsString(
                                    "select_page_between_x_y");
                                var arguments = new ArrayList();
                                arguments.Add(_startPageNo);
                                arguments.Add(noOfPages);

                                message = Utility.InsertVariableText(message, arguments);
                                Utility.ErrorMessageBox(message);

                                printDoc.BeginPrint -= printDoc_BeginPrint;
                                printDoc.PrintPage -= printDoc_PrintPage;
                                return;
                            }

                            string printMessage = LanguageStringManager.GetNlsString("print_from_n1_to_n2");

                            var arguments2 = new ArrayList();
                            arguments2.Add(_startPageNo);
                            arguments2.Add(_endPageNo);

                            printMessage = Utility.InsertVariableText(printMessage, arguments2);

                            string printTitle = LanguageStringManager.GetNlsString("print_confirmation");

                            // Printing starts only after the user confirms the chosen range;
                            // answering No detaches the handlers and returns.
                            if (MessageBox.Show(
                                printMessage,
                                printTitle,
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Asterisk,
                                MessageBoxDefaultButton.Button1,
                                0)
                                == DialogResult.Yes)
                            {
                                // printDoc is static: an earlier preview left Mono's preview controller on it.
                                printDoc.PrintController = new StandardPrintController();
                                printDoc.Print();
                            }
                            else
                            {
                                printDoc.BeginPrint -= printDoc_BeginPrint;
                                printDoc.PrintPage -= printDoc_PrintPage;
                                return;
                            }
                        }
                    }
                    // Detaches the real-pass handlers after printing, or after a cancelled print
                    // dialog, so the next call attaches a fresh set.
                    printDoc.BeginPrint -= printDoc_BeginPrint;
                    printDoc.PrintPage -= printDoc_PrintPage;
                }
            }
            catch (IOException ex)
            {
                // Only IOException is caught here; any other exception reaches the caller.
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        #endregion

        #region Implementation

        /// <summary>
        ///     Calculates total no of pages from no of rows in DataGrid source
        /// </summary>
        /// <returns></returns>
        private static int CalculateTotalNoOfPages()
        {
            DataView dataView;
            // The grid source is used as a DataTable when its type name matches. Otherwise it is
            // cast to DataView, so any other source type makes the cast throw.
            if (_dataGrid.DataSource.GetType().Name == "DataTable")
            {
                dataView = ((DataTable)_dataGrid.DataSource).DefaultView;
            }
            else
            {
                dataView = (DataView)_dataGrid.DataSource;
            }

            // Returns floor((rows − 1) / rowsPerPage), one less than the number of pages whenever
            // there is at least one row. Example: 56 rows at 28 per page gives floor(55 / 28) = 1
            // for two pages, and no rows gives −1. It counts all rows, not only selected ones, and
            // needs GlobalData.rowsPerPage set by CalculateRowsPerPage first.
            return (int)Math.Floor(((dataView.Count - 1) / (double)GlobalData.rowsPerPage));
        }

        /// <summary>
        ///     This function resets all variables
        /// </summary>
        /// <param name="sender">
        ///     sender
        /// </param>
        /// <param name="e">
        ///     printEventArgs
        /// </param>
        private static void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            try
            {
                // Resets all real-pass state at the start of every print or preview run, because
                // the same static printDoc can run more than once in one call.
                _strFormat = new StringFormat();
                _strFormat.Alignment = StringAlignment.Near;
                _strFormat.LineAlignment = StringAlignment.Center;
                _strFormat.Trimming = StringTrimming.EllipsisCharacter;

                // Clearing the layout lists here is what lets PrintPage refill them on the first
                // page of this run.
                ColumnLefts.Clear();
                ColumnWidths.Clear();
                ColumnTypes.Clear();
                _height = 0;
                _rowsPerPage = 0;

                //To get CheckBox image
                _chkBox = new CheckBox();

                // Calculate total width of all columns and number of pages to print
                _totalWidth = 0;
                // Example: selected columns that are 100, 150 and 250 wide give _totalWidth = 500.
                foreach (DataGridColumnStyle current in _dataGrid.TableStyles[0].GridColumnStyles)
                {
                    if (_selectedColumns.Contains(current.HeaderText))
                    {
                        _totalWidth += current.Width;
                    }
                }

                // Starting at _startPageNo makes the first PrintPage call build the column layout
                // and take its rows from the start of the requested range.
                _pageNo = _startPageNo;
                _newPage = true;
                _rowPos = 0;
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        /// Resets estimate-pass state before printDoc2 runs. Unlike the real pass, the estimate
        /// always counts from page 1, whatever range the user picks later.
        /// </summary>
        private static void EstimatedPagetobePrinted_BeginPrint(object sender, PrintEventArgs e)
        {
            try
            {
                _est_height = 0;
                _est_rowsPerPage = 0;

                //To get CheckBox image
                _chkBox = new CheckBox();

                // Calculate total width of all columns and number of pages to print
                _est_totalWidth = 0;
                foreach (DataGridColumnStyle current in _dataGrid.TableStyles[0].GridColumnStyles)
                {
                    if (_selectedColumns.Contains(current.HeaderText))
                    {
                        _est_totalWidth += current.Width;
                    }
                }

                _est_startPageNo = 1;
                _est_pageNo = _est_startPageNo;

                _est_newPage = true;
                _est_rowPos = 0;
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        ///     Calculates rows per page. This will help to check if next page should be printed or
        ///     not.
        /// </summary>
        /// <returns></returns>
        private static int CalculateRowsPerPage()
        {
            // Builds page settings from the saved settings, where each margin value is multiplied
            // by 100 (a setting of 1.0 becomes 100), and assigns them to printDoc so the real pass
            // lays out the same page.
            var printPageSettings = new PageSettings();
            // Some settings are not contained in PageSetup dialog and persist settings separately.
            // Copies, Collate, Orientation, and default printer.
            printPageSettings.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100.0f);
            printPageSettings.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100.0f);

            printPageSettings.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100.0f);
            printPageSettings.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100.0f);

            printPageSettings.Landscape = Properties.Settings.Default.Landscape;
            // GetPaperSize returns portrait dimensions, so in landscape the height below is taken
            // from the paper's Width.
            printPageSettings.PaperSize = GetPaperSize();

            // Setting Landscape and paper size doesn't affect PaperSize below.
            int paperHeight = printPageSettings.Landscape
                                  ? printPageSettings.PaperSize.Width
                                  : printPageSettings.PaperSize.Height;
            printDoc.DefaultPageSettings = printPageSettings;

            // Set top most point upto which rows can be printed.
            int top = printPageSettings.Margins.Top;

            if (_channelHeaderCollection != null)
            {
                // Reserves one 25-unit line for the channel table's header row plus one line for
                // each channel.
                top += (_channelHeaderCollection.Count + 1) * 25;
            }

            // Signature Header and
            // Title header
            // 25 * 2 = 50
            top += 50;

            // Column row text header
            top += 25;

            // Page footer
            top += 25;

            // Worked example: Letter in portrait (height 1100), top and bottom margins of 100,
            // three channels. Then top = 100 + 4 × 25 + 50 + 25 + 25 = 300, the printable height
            // is 1100 − 300 − 100 = 700, and 700 / 25 gives 28 rows.
            decimal printableHeight = paperHeight - top - printPageSettings.Margins.Bottom;

            // Ceiling counts a partial line as a whole row; the division is in decimal, so nothing
            // is truncated before rounding.
            int rowsPerPage = (int)Math.Ceiling(printableHeight / 25);

            if (_channelHeaderCollection != null)
            {
                return rowsPerPage;
            }
            else
            {
                // Without channel headers, a fixed value of 17 rows per page is returned instead
                // of the computed figure.
                return 17;
            }
        }

        /// <summary>
        ///     Calculates Pages for Channel Header Info
        /// </summary>
        /// <returns></returns>
        private static int CalculatePagesForHeaderInfo()
        {
            // Performs the same computation as CalculateRowsPerPage, but the settings go to
            // printDoc2 and the result seeds GlobalData._est_rowsPerPage for the estimate pass.
            // Keep the two methods in step, or the estimated page count will drift from what is
            // printed.
            var printPageSettings = new PageSettings();
            // Some settings are not contained in PageSetup dialog and persist settings separately.
            // Copies, Collate, Orientation, and default printer.
            printPageSettings.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100.0f);
            printPageSettings.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100.0f);

            printPageSettings.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100.0f);
            printPageSettings.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100.0f);

            printPageSettings.Landscape = Properties.Settings.Default.Landscape;
            printPageSettings.PaperSize = GetPaperSize();

            // Setting Landscape and paper size doesn't affect PaperSize below.
            int paperHeight = printPageSettings.Landscape
                                  ? printPageSettings.PaperSize.Width
                                  : printPageSettings.PaperSize.Height;
            printDoc2.DefaultPageSettings = printPageSettings;

            // Set top most point upto which rows can be printed.
            int top = printPageSettings.Margins.Top;

            if (_channelHeaderCollection != null)
            {
                top += (_channelHeaderCollection.Count + 1) * 25;
            }

            // Signature Header and
            // Title header
            // 25 * 2 = 50
            top += 50;

            // Column row text header
            top += 25;

            // Page footer
            top += 25;

            decimal printableHeight = paperHeight - top - printPageSettings.Margins.Bottom;

            int rowsPerPage = (int)Math.Ceiling(printableHeight / 25);

            if (_channelHeaderCollection != null)
            {
                return rowsPerPage;
            }
            else
            {
                return 17;
            }
        }

        /// <summary>
        ///     Gets the paper size, depending on the paper type selected in the Page Setup.
        /// </summary>
        /// <returns></returns>
        private static PaperSize GetPaperSize()
        {
            // Sizes are portrait, in hundredths of an inch. For example, Letter at 850 × 1100 is
            // 8.5 × 11 inches.
            PaperKind paperKind = Properties.Settings.Default.PaperSize;
            var paperSize = new PaperSize();

            switch (paperKind)
            {
                case PaperKind.Letter:
                    paperSize.Width = 850;
                    paperSize.Height = 1100;
                    break;
                case PaperKind.A3:
                    paperSize.Width = 1169;
                    paperSize.Height = 1654;
                    break;
                case PaperKind.A4:
                    paperSize.Width = 827;
                    paperSize.Height = 1169;
                    break;
                case PaperKind.A5:
                    paperSize.Width = 583;
                    paperSize.Height = 827;
                    break;
                case PaperKind.B4:
                    paperSize.Width = 1012;
                    paperSize.Height = 1433;
                    break;
                case PaperKind.B5:
                    paperSize.Width = 717;
                    paperSize.Height = 1012;
                    break;
                case PaperKind.JapanesePostcard:
                    paperSize.Width = 450;
                    paperSize.Height = 600;
                    break;
                case PaperKind.Legal:
                    paperSize.Width = 850;
                    paperSize.Height = 1400;
                    break;
                case PaperKind.Tabloid:
                    paperSize.Width = 1100;
                    paperSize.Height = 1700;
                    break;
                // Any paper kind not listed falls back to Letter dimensions.
                default:
                    paperSize.Width = 850;
                    paperSize.Height = 1100;
                    break;
            }

            return paperSize;
        }

        /// <summary>
        ///     This function estimates total pages
        ///     to be printed.
        /// </summary>
        /// <param name="sender">
        ///     sender
        /// </param>
        /// <param name="e">
        ///     printPageEventArgs
        /// </param>
        private static void EstimatePagesToBePrinted_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Runs once per estimated page. It walks the rows the same way printDoc_PrintPage
            // does, moving nTop down by row heights without drawing, and increments _est_pageNo at
            // each page break; when the rows run out, _est_pageNo holds the page count.
            var pageSetting = new PageSettings();

            // Some settings are not contained in PageSetup dialog and persist settings separately.
            // Copies, Collate, Orientation, and default printer.
            pageSetting.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100.0f);
            pageSetting.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100.0f);

            pageSetting.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100.0f);
            pageSetting.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100.0f);

            pageSetting.Landscape = Properties.Settings.Default.Landscape;
            pageSetting.PaperSize = GetPaperSize();

            int nTop;
            int nLeft;

            // Determine top left point, from where print should be done from margin bounds.
            nTop = e.MarginBounds.Top;
            nLeft = e.MarginBounds.Left;

            // Check for Data
            if (_dataGrid.DataSource == null)
            {
                // With no data source nothing is counted, and HasMorePages keeps its default of
                // false, so the run ends after one page.
                return;
            }

            // Data View from DataGrid object
            DataView dataView;
            if (_dataGrid.DataSource.GetType().Name == "DataTable")
            {
                dataView = ((DataTable)_dataGrid.DataSource).DefaultView;
            }
            else
            {
                dataView = (DataView)_dataGrid.DataSource;
            }

            try
            {
                if (_printFont2 == null)
                {
                    _printFont2 = _dataGrid.Font;
                }

                // The header height is measured only on the first page of the run; later pages
                // reuse _est_height.
                if (_est_pageNo == _est_startPageNo)
                {
                    // Print first header row
                    foreach (DataGridColumnStyle columnStyle in _dataGrid.TableStyles[0].GridColumnStyles)
                    {
                        // The width below reduces to Width × MarginBounds.Width / _est_totalWidth.
                        // For example, a 150-wide column out of 500 on a 650-wide margin gets 195.
                        if (_selectedColumns.Contains(columnStyle.HeaderText))
                        {
                            // To even fit total width of all columns in the MarginBounds.Width
                            int columnWidth = (int)Math.Floor(
                                columnStyle.Width / (double)_est_totalWidth * _est_totalWidth
                                * (e.MarginBounds.Width / (double)_est_totalWidth));

                            // To check how much height a column header requires
                            _est_height = (int)e.Graphics.MeasureString(
                                columnStyle.HeaderText, 
                                _printFont, 
                                columnWidth).Height + 11;

                            // To leave table (only) as it is in portrait.
                            if (!pageSetting.Landscape)
                            {
                                // Width change measured to assert 100 percent scaling.
                                columnWidth -= 10;
                            }

                            nLeft += columnWidth;
                        }
                    }
                }

                _est_rowPos = 0;

                // Chooses the first row for this page. Page 1 starts at row 0, and a mid-range
                // start page starts at (page − 1) × GlobalData._est_rowsPerPage. Any other page
                // starts at the row index where the previous page stopped, which the break below
                // stores in GlobalData._est_rowsPerPage.
                if (_est_pageNo == 1)
                {
                    _est_rowPos = 0;
                }
                else if (_est_pageNo == _est_startPageNo)
                {
                    _est_rowPos = (_est_pageNo - 1) * GlobalData._est_rowsPerPage;
                }
                else
                {
                    _est_rowPos = GlobalData._est_rowsPerPage;
                }

                // Loop till maximum rows or pages reached
                while (_est_rowPos <= dataView.Count - 1 & _est_pageNo >= _est_startPageNo & _est_pageNo <= 50)
                {
                    // Selected rows instead of All rows option
                    if (!_est_printAllRows && !_dataGrid.IsSelected(_est_rowPos))
                    {
                        // Skipped rows take no space, so with the selected-rows option a page may
                        // cover more grid rows than it shows.
                        _est_rowPos += 1;
                        continue;
                    }

                    // Counting stops at page 50 without setting HasMorePages, which ends the run;
                    // the preview's 50-page cap relies on this.
                    if (_est_pageNo == 50)
                    {
                        return;
                    }

                    // Pick the current row to be printed
                    DataRowView currentRow = dataView[_est_rowPos];

                    // Height required to draw this row
                    if (nTop + _est_height >= e.MarginBounds.Height)
                    {
                        // A page break increments the page count and asks for another PrintPage
                        // call; the row index saved below is where the next call resumes.
                        _est_newPage = true;
                        _est_pageNo += 1;
                        e.HasMorePages = true;

                        // Stores number of rows for future use
                        GlobalData._est_rowsPerPage = _est_rowPos;

                        return;
                    }

                    if (_est_newPage && _est_pageNo >= _est_startPageNo && _est_pageNo <= 50)
                    {
                        string title = $"{DateTime.Now.ToLongDateString()} {DateTime.Now.ToShortTimeString()}";
                        title = FormatDate(DateTime.Parse(title));

                        // Add page header
                        nTop = e.MarginBounds.Top;

                        // Only the first page carries the channel table, so its height is added
                        // only there.
                        if (_est_pageNo == _est_startPageNo)
                        {
                            EstimateChannelHeaderTextHeight(e, ref nTop);
                        }

                        // Space for the column header row.
                        nTop += _est_height;

                        _est_newPage = false;
                    }

                    // Space for the data row itself.
                    nTop += _est_height;

                    _est_rowPos += 1;

                    // Rows are counted on the first page only.
                    if (_est_pageNo == _est_startPageNo)
                    {
                        _est_rowsPerPage++;
                    }
                }

                // If no row was counted on the first page, the run ends with HasMorePages still
                // false.
                if (_est_rowsPerPage == 0)
                {
                    return;
                }

                // The rows ran out, so this page is the last one and _est_pageNo holds the
                // estimated total.
                e.HasMorePages = false;
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        ///     Prints DataGrid
        /// </summary>
        /// <param name="sender">
        ///     sender
        /// </param>
        /// <param name="e">
        ///     printPageEvents args
        /// </param>
        private static void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Draws one page of the real job. The first call of a run builds the column layout.
            // Each call then picks its starting row and draws rows until the page fills or the
            // rows run out, adding the title, the timestamp, the channel table on the start page,
            // the column header row, the watermark and the footer.
            var pageSetting = new PageSettings();
            // Some settings are not contained in PageSetup dialog and persist settings separately.
            // Copies, Collate, Orientation, and default printer.
            pageSetting.Margins.Left = (int)(Properties.Settings.Default.LeftMargin * 100.0f);
            pageSetting.Margins.Right = (int)(Properties.Settings.Default.RightMargin * 100.0f);

            pageSetting.Margins.Top = (int)(Properties.Settings.Default.TopMargin * 100.0f);
            pageSetting.Margins.Bottom = (int)(Properties.Settings.Default.BottomMargin * 100.0f);

            pageSetting.Landscape = Properties.Settings.Default.Landscape;
            // Only the Landscape flag of pageSetting is read below; positions come from
            // e.MarginBounds.
            pageSetting.PaperSize = GetPaperSize();

            int nTop;
            int nLeft;

            // Determine top left point, from where print should be done from margin bounds.
            nTop = e.MarginBounds.Top;
            nLeft = e.MarginBounds.Left;

            // Check for Data
            if (_dataGrid.DataSource == null)
            {
                // With no data source nothing is drawn, and the job ends after one blank page.
                return;
            }

            // Data View from DataGrid object
            DataView dataView;
            if (_dataGrid.DataSource.GetType().Name == "DataTable")
            {
                dataView = ((DataTable)_dataGrid.DataSource).DefaultView;
            }
            else
            {
                dataView = (DataView)_dataGrid.DataSource;
            }

            try
            {
                if (_printFont == null)
                {
                    _printFont = _dataGrid.Font;
                }

                // The column layout is built once per run, on the run's first page, and reused on
                // every later page of that run.
                if (_pageNo == _startPageNo)
                {
                    // Print first header row
                    foreach (DataGridColumnStyle columnStyle in _dataGrid.TableStyles[0].GridColumnStyles)
                    {
                        // Columns scale to the margin width. For example, a 150-wide column out of
                        // 500 on a 650-wide margin gets 195, and in portrait 10 is then trimmed,
                        // giving 185.
                        if (_selectedColumns.Contains(columnStyle.HeaderText))
                        {
                            // To even fit total width of all columns in the MarginBounds.Width
                            int columnWidth = (int)Math.Floor(
                                columnStyle.Width / (double)_totalWidth * _totalWidth
                                * (e.MarginBounds.Width / (double)_totalWidth));

                            // To check how much height a column header requires
                            _height = (int)e.Graphics.MeasureString(columnStyle.HeaderText, _printFont, columnWidth).Height
                                          + 11;

                            // To leave table (only) as it is in portrait.
                            if (!pageSetting.Landscape)
                            {
                                // Width change measured to assert 100 percent scaling.
                                columnWidth -= 10;
                            }

                            // ColumnLefts takes the running x position before it advances, so each
                            // column starts where the previous one ended.
                            ColumnLefts.Add(nLeft);
                            ColumnWidths.Add(columnWidth);
                            ColumnTypes.Add(columnStyle.GetType());

                            nLeft += columnWidth;
                        }
                    }
                }

                _rowPos = 0;

                // Example: start page 3 at 28 rows per page starts at row 56. A page after the
                // start page resumes at the row index that the previous page break stored in
                // GlobalData.rowsPerPage.
                if (_pageNo == 1)
                {
                    _rowPos = 0;
                }
                else if (_pageNo == _startPageNo)
                {
                    _rowPos = (_pageNo - 1) * GlobalData.rowsPerPage;
                }
                else
                {
                    _rowPos = GlobalData.rowsPerPage;
                }

                // Loop till maximum rows or pages reached
                while (_rowPos <= dataView.Count - 1 & _pageNo >= _startPageNo & _pageNo <= _endPageNo)
                {
                    // Selected rows instead of All rows option
                    if (!_printAllRows && !_dataGrid.IsSelected(_rowPos))
                    {
                        // Unselected rows are skipped without taking space when only selected rows
                        // are printed.
                        _rowPos += 1;
                        continue;
                    }

                    // Pick the current row to be printed
                    DataRowView currentRow = dataView[_rowPos];

                    // Height required to draw this row
                    if (nTop + _height >= e.MarginBounds.Height)
                    {
                        // The footer is drawn before _pageNo increments, so it shows the number of
                        // the page just finished.
                        DrawFooter(e);

                        _newPage = true;
                        _pageNo += 1;
                        // HasMorePages = true makes PrintDocument raise PrintPage again for the
                        // next page, as long as that page is within the requested range.
                        e.HasMorePages = _pageNo <= _endPageNo;

                        // Stores number of rows for future use
                        GlobalData.rowsPerPage = _rowPos;

                        return;
                    }

                    if (_newPage && _pageNo >= _startPageNo && _pageNo <= _endPageNo)
                    {
                        // The long date and short time text is parsed back into a DateTime, so
                        // FormatDate can render it with the short date pattern and a 24-hour time.
                        string title = DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToShortTimeString();
                        title = FormatDate(DateTime.Parse(title));

                        // Add page header
                        e.Graphics.DrawString(
                            _printTitle, 
                            new Font(_printFont, FontStyle.Bold), 
                            Brushes.Black, 
                            e.MarginBounds.Left, 
                            e.MarginBounds.Top - e.Graphics
                                                  .MeasureString(
                                                      _printTitle, 
                                                      new Font(_printFont, FontStyle.Bold), 
                                                      e.MarginBounds.Width).Height - 13);

                        // The timestamp is right-aligned on the same line as the title, which sits
                        // above MarginBounds.Top by the title's measured height plus 13.
                        e.Graphics.DrawString(
                            title, 
                            new Font(_printFont, FontStyle.Bold), 
                            Brushes.Black, 
                            e.MarginBounds.Left + (e.MarginBounds.Width
                                                   - e.Graphics.MeasureString(
                                                       title, 
                                                       new Font(_printFont, FontStyle.Bold), 
                                                       e.MarginBounds.Width).Width), 
                            e.MarginBounds.Top - e.Graphics
                                                  .MeasureString(
                                                      _printTitle, 
                                                      new Font(_printFont, FontStyle.Bold), 
                                                      e.MarginBounds.Width).Height - 13);

                        // Rows start at the top margin; the title and timestamp lie above it.
                        nTop = e.MarginBounds.Top;

                        if (_pageNo == _startPageNo)
                        {
                            // The channel table is drawn only on the run's first page, and drawing
                            // it moves nTop past the table.
                            DrawChannelHeaderText(e, ref nTop);
                        }

                        // Leaves one row of space below the top margin, or below the channel
                        // table, before the column header row.
                        nTop += _height;

                        // Print first header row
                        int i = 0;
                        // i indexes the layout lists and advances only for selected columns, which
                        // keeps it aligned with ColumnLefts and ColumnWidths.
                        foreach (DataGridColumnStyle columnStyle in _dataGrid.TableStyles[0].GridColumnStyles)
                        {
                            // Display the Left ,Center and right alignments
                            _strFormat.Alignment = StringAlignment.Near;

                            if (_selectedColumns.Contains(columnStyle.HeaderText))
                            {
                                Rectangle headerRect = new Rectangle(
                                    (int)ColumnLefts[i], nTop, (int)ColumnWidths[i], _height);

                                e.Graphics.FillRectangle(
                                    new SolidBrush(Color.LightGray), headerRect);

                                e.Graphics.DrawRectangle(Pens.Black, headerRect);

                                var cfHeader = new RectangleF(
                                    (int)ColumnLefts[i], nTop, (int)ColumnWidths[i], _height);

                                e.Graphics.DrawString(
                                    columnStyle.HeaderText,
                                    _printFont,
                                    new SolidBrush(_printFontColor),
                                    cfHeader,
                                    _strFormat);

                                i += 1;
                            }
                        }

                        _newPage = false;
                        // Arms the watermark so it is drawn after this page's first data row.
                        _newPageWaterMark = true;
                    }

                    // Each row first moves down one row height, so the first data row sits
                    // directly below the column header row.
                    nTop += _height;

                    int j = 0;
                    bool firstColumn = true;

                    foreach (DataGridColumnStyle columnStyle in _dataGrid.TableStyles[0].GridColumnStyles)
                    {
                        if (_selectedColumns.Contains(columnStyle.HeaderText))
                        {
                            // Each cell is read by its column's MappingName from the underlying
                            // DataRow, then trimmed.
                            string str = currentRow.Row[columnStyle.MappingName].ToString().Trim();

                            // Format the date only in the grid's first column, the date and time.
                            if (firstColumn && _dataGrid.TableStyles[0].GridColumnStyles.IndexOf(columnStyle) == 0)
                            {
                                // That column must hold text that DateTime.Parse accepts in the
                                // current culture.
                                str = FormatDate(DateTime.Parse(str));
                                firstColumn = false;
                            }

                            // Check the Cell Type and Format accodingly
                            if (ColumnTypes[j].ToString() == "System.Windows.Forms.DataGridTextBoxColumn")
                            {
                                // Display the Left, Center and right alignments
                                switch (columnStyle.Alignment)
                                {
                                    case (HorizontalAlignment.Right):
                                        _strFormat.Alignment = StringAlignment.Far;
                                        break;
                                    case (HorizontalAlignment.Left):
                                        _strFormat.Alignment = StringAlignment.Near;
                                        break;
                                    case (HorizontalAlignment.Center):
                                        _strFormat.Alignment = StringAlignment.Center;
                                        break;
                                }

                                // Align cell value for Channels.
                                int gridIndex = _dataGrid.TableStyles[0].GridColumnStyles.IndexOf(columnStyle);
                                // gridIndex is the column's position among all grid columns, not
                                // among the selected ones. Values in columns after the first go to
                                // GetStringFormat, which rounds them to their channel's decimal
                                // places.
                                if (gridIndex > 0)
                                {
                                    str = GetStringFormat(gridIndex, str);
                                }

                                var cellRectF = new RectangleF(
                                    (int)ColumnLefts[j], nTop, (int)ColumnWidths[j], _height);

                                e.Graphics.DrawString(
                                    str,
                                    _printFont,
                                    new SolidBrush(_printFontColor),
                                    cellRectF,
                                    _strFormat);
                            }
                            else if (ColumnTypes[j].ToString() == "System.Windows.Forms.DataGridBoolColumn")
                            {
                                // Draw Checkbox in the cell inplace of text
                                _chkBox.Size = new Size(14, 14);
                                // The cell value is cast straight to bool, so this column's values
                                // must be booleans.
                                _chkBox.Checked = (bool)(currentRow.Row[columnStyle.MappingName]);

                                // The checkbox is drawn, centred, into a white bitmap the size of
                                // the cell, and that bitmap is then drawn at the cell's top-left
                                // corner.
                                var bmp = new Bitmap((int)ColumnWidths[j], _height);
                                Graphics tmpGraphics = Graphics.FromImage(bmp);
                                tmpGraphics.FillRectangle(Brushes.White, new Rectangle(0, 0, bmp.Width, bmp.Height));
                                _chkBox.DrawToBitmap(
                                    bmp, 
                                    new Rectangle((bmp.Width - _chkBox.Width) / 2, 
                                                  (bmp.Height - _chkBox.Height) / 2, _chkBox.Width, _chkBox.Height));

                                e.Graphics.DrawImage(bmp, new Point((int)ColumnLefts[j], nTop));
                            }

                            // Draw Rectangle in the cell
                            var cellRect2 = new Rectangle((int)ColumnLefts[j], nTop, (int)ColumnWidths[j], _height);
                            // Every selected column gets a cell border, whatever its type; j moves
                            // to the next layout entry only for selected columns.
                            e.Graphics.DrawRectangle(Pens.Black, cellRect2);
                            j += 1;
                        }
                    }

                    // For First Page, Zoom Out the Text and Display the Watermark Text
                    if (_newPageWaterMark)
                    {
                        // The watermark is drawn once per page, over the content drawn so far.
                        // DrawWaterMarkText resets the transform, so later rows draw normally.
                        if (!string.IsNullOrEmpty(_printTitleFirstPage))
                        {
                            DrawWaterMarkText(_printTitleFirstPage, e);
                        }

                        _newPageWaterMark = false;
                    }

                    _rowPos += 1;

                    // Only rows on the start page add to _rowsPerPage.
                    if (_pageNo == _startPageNo)
                    {
                        _rowsPerPage++;
                    }
                }

                // If the start page drew no row, the page ends without a footer.
                if (_rowsPerPage == 0)
                {
                    return;
                }

                // Draw Footer
                DrawFooter(e);

                //To no of pages printing done.
                e.HasMorePages = false;
            }
            catch (IOException ex)
            {
                Utility.ErrorMessageBox(ex.Message);
            }
        }

        /// <summary>
        ///     Format date.
        /// </summary>
        /// <param name="date">
        ///     Date to be formatted.
        /// </param>
        /// <returns>
        ///     Date as string.
        /// </returns>
        public static string FormatDate(DateTime date)
        {
            // Renders the date with the culture's short date pattern plus a 24-hour time, then
            // pads the first two date parts to two digits. Example: with the pattern M/d/yyyy and
            // '/' as separator, month 3 and day 7 come out as 03/07 followed by the year and time.
            string dayTemp, monthTemp;
            string formatStringTemp = DateTimeFormatInfo.CurrentInfo.ShortDatePattern;
            formatStringTemp += " HH:mm:ss";

            string formatdDate = date.ToString(formatStringTemp);
            string separator = DateTimeFormatInfo.CurrentInfo.DateSeparator;
            char[] sep = separator.ToCharArray();

            // Splitting on the date separator leaves the time attached to the last part, so only
            // the first two parts are changed.
            string[] splitString = formatdDate.Split(sep);

            int numberOfChar = splitString[0].Length;
            // The first part must parse as an integer, or int.Parse throws a FormatException. A
            // one-character value below 10 gets a leading zero.
            if (int.Parse(splitString[0]) < 10 & numberOfChar < 2)
            {
                dayTemp = "0" + splitString[0];
            }
            else
            {
                dayTemp = splitString[0];
            }

            numberOfChar = splitString[1].Length;
            // The second part follows the same rule: it must parse as an integer, and a single
            // digit is padded to two.
            if (int.Parse(splitString[1]) < 10 & numberOfChar < 2)
            {
                monthTemp = "0" + splitString[1];
            }
            else
            {
                monthTemp = splitString[1];
            }

            splitString[0] = dayTemp;
            splitString[1] = monthTemp;

            // Rejoins the parts with the culture's separator, leaving the remaining parts and the
            // time unchanged.
            formatdDate = string.Join(separator, splitString);

            return formatdDate;
        }

        /// <summary>
        ///     Format string.
        /// </summary>
        /// <param name="i">
        ///     Index.
        /// </param>
        /// <param name="cellval">
        ///     Value of the cell.
        /// </param>
        /// <returns>
        ///     Cell value
        /// </returns>
        private static string GetStringFormat(int i, string cellval)
        {
            // Rounds a numeric cell to the channel's EngRangeDps decimal places, formatted in the
            // current culture. Example: "3.14159" with 2 places becomes "3.14", and with 0 places
            // it becomes "3".
            double result;
            bool isDoubleParseable = double.TryParse(cellval, out result);

            // Text that is empty or not a number, or any text when there is no channel list, is
            // returned unchanged.
            if (_channelHeaderCollection == null || string.IsNullOrEmpty(cellval) || !isDoubleParseable)
            {
                return cellval;
            }

            // Grid column i maps to channel i − 1 because column 0 holds the date and time, so the
            // list must hold at least i entries.
            var ch = (ChannelHeader)_channelHeaderCollection[i - 1];

            // Values of EngRangeDps outside 0 to 10 leave the text unchanged. The #0 pattern keeps
            // at least one digit before the point, so 0.456 with 1 place prints as 0.5.
            switch (ch.EngRangeDps)
            {
                case 0:
                    cellval = $"{Convert.ToDouble(cellval):#0}";
                    break;
                case 1:
                    cellval = $"{Convert.ToDouble(cellval):#0.0}";
                    break;
                case 2:
                    cellval = $"{Convert.ToDouble(cellval):#0.00}";
                    break;
                case 3:
                    cellval = $"{Convert.ToDouble(cellval):#0.000}";
                    break;
                case 4:
                    cellval = $"{Convert.ToDouble(cellval):#0.0000}";
                    break;
                case 5:
                    cellval = $"{Convert.ToDouble(cellval):#0.00000}";
                    break;
                case 6:
                    cellval = $"{Convert.ToDouble(cellval):#0.000000}";
                    break;
                case 7:
                    cellval = $"{Convert.ToDouble(cellval):#0.0000000}";
                    break;
                case 8:
                    cellval = $"{Convert.ToDouble(cellval):#0.00000000}";
                    break;
                case 9:
                    cellval = $"{Convert.ToDouble(cellval):#0.000000000}";
                    break;
                case 10:
                    cellval = $"{Convert.ToDouble(cellval):#0.0000000000}";
                    break;
            }

            return cellval;
        }

        /// <summary>
        ///     Format and print Channel Header Text
        /// </summary>
        /// <param name="e">
        ///     Print page event args
        /// </param>
        /// <param name="nTop">
        ///     Top of this rectangle.
        /// </param>
        private static void DrawChannelHeaderText(PrintPageEventArgs e, ref int nTop)
        {
            // Draws a three-column table of tag, unit and range with one row per channel, and
            // moves nTop down by (channels + 1) × _height. Example: 3 channels at a height of 30
            // add 120.
            if (_channelHeaderCollection == null)
            {
                return;
            }

            // These locals hide the static column layout lists of the same names, so the channel
            // table has its own fixed layout.
            var ColumnLefts = new ArrayList();
            var ColumnWidths = new ArrayList();
            var ColumnHeaders = new ArrayList();

            // The table's x position comes from the saved left margin setting times 100, not from
            // e.MarginBounds.
            float leftMarginCms = Properties.Settings.Default.LeftMargin * 100.0f;
            int nLeft = (int)leftMarginCms;

            // Page Header
            // Column Header
            ColumnLefts.Add(nLeft);
            // The columns are 200, 150 and 150 wide, placed side by side from the left margin.
            ColumnLefts.Add(nLeft + 200);
            ColumnLefts.Add(nLeft + 350);

            ColumnWidths.Add(200);
            ColumnWidths.Add(150);
            ColumnWidths.Add(150);

            ColumnHeaders.Add(LanguageStringManager.GetNlsString("channel_tag"));
            ColumnHeaders.Add(LanguageStringManager.GetNlsString("unit"));
            ColumnHeaders.Add(LanguageStringManager.GetNlsString("range"));

            int i = 0;
            // The header row of the table: a grey-filled, bordered cell for each of the three
            // labels.
            while (i < 3)
            {
                Rectangle headerRect = new Rectangle((int)ColumnLefts[i], nTop, (int)ColumnWidths[i], _height);

                e.Graphics.FillRectangle(
                    new SolidBrush(Color.LightGray), headerRect);

                e.Graphics.DrawRectangle(Pens.Black, headerRect);

                var cfHeader = new RectangleF(
                    (int)ColumnLefts[i], nTop, (int)ColumnWidths[i], _height);

                e.Graphics.DrawString(
                    ColumnHeaders[i].ToString(),
                    _printFont,
                    new SolidBrush(_printFontColor),
                    cfHeader,
                    _strFormat);

                i += 1;
            }

            nTop += _height;

            if (_channelHeaderCollection != null)
            {
                int k = 0;
                while (k < _channelHeaderCollection.Count)
                {
                    var ch = (ChannelHeader)_channelHeaderCollection[k];
                    string sTag = ch.ShortTag;
                    string sUnit = ch.Unit;
                    string sRange = string.Empty;
                    // Analog channels show "low - high" in invariant culture, and digital channels
                    // show their on and off tags; any other channel type leaves the range cell
                    // empty.
                    if (ch.ChannelType == ChannelType.Analog)
                    {
                        double dEngRangeLow = ch.EngRangeLow;
                        sRange = dEngRangeLow.ToString(CultureInfo.InvariantCulture) + " - "
                                + ch.EngRangeHigh.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (ch.ChannelType == ChannelType.Digital)
                    {
                        sRange = ch.OnTag + " - " + ch.OffTag;
                    }

                    // Channel rows get borders but no grey fill, unlike the header row.
                    e.Graphics.DrawString(
                        sTag, 
                        _printFont, 
                        new SolidBrush(_printFontColor), 
                        new RectangleF((int)ColumnLefts[0], nTop, (int)ColumnWidths[0], _height), 
                        _strFormat);

                    e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)ColumnLefts[0], nTop, (int)ColumnWidths[0], _height));

                    e.Graphics.DrawString(
                        sUnit, 
                        _printFont, 
                        new SolidBrush(_printFontColor), 
                        new RectangleF((int)ColumnLefts[1], nTop, (int)ColumnWidths[1], _height), 
                        _strFormat);

                    e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)ColumnLefts[1], nTop, (int)ColumnWidths[1], _height));

                    e.Graphics.DrawString(
                        sRange, 
                        _printFont, 
                        new SolidBrush(_printFontColor), 
                        new RectangleF((int)ColumnLefts[2], nTop, (int)ColumnWidths[2], _height), 
                        _strFormat);

                    e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)ColumnLefts[2], nTop, (int)ColumnWidths[2], _height));

                    // Each channel takes one row of the shared row height.
                    nTop += _height;
                    k++;
                }
            }
        }

        /// <summary>
        /// Estimate Channel Header Text.
        /// </summary>
        /// <param name="e">
        /// Print page arguments.
        /// </param>
        /// <param name="_nTop">
        /// Top most pint of the rectangle.
        /// </param>
        private static void EstimateChannelHeaderTextHeight(PrintPageEventArgs e, ref int _nTop)
        {
            // Mirrors the vertical movement of DrawChannelHeaderText without drawing: one row for
            // the table header plus one per channel, using _est_height. With no channel list nTop
            // is left unchanged.
            if (_channelHeaderCollection == null)
            {
                return;
            }

            _nTop += _est_height;

            if (_channelHeaderCollection != null)
            {
                for (var k = 0; k < _channelHeaderCollection.Count; k++)
                {
                    _nTop += _est_height;
                }
            }
        }

        /// <summary>
        /// Draw water mark text.
        /// </summary>
        /// <param name="waterMarkText">
        /// Water mark text
        /// </param>
        /// <param name="e">
        /// Print page event arguments
        /// </param>
        private static void DrawWaterMarkText(string waterMarkText, PrintPageEventArgs e)
        {
            // Black at an alpha of 153 out of 255, so the table shows through the text.
            var brush = new SolidBrush(Color.FromArgb(153, 0, 0, 0));
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Font waterMarkFont = new Font("Times New Roman", 14);

            SizeF size = new SizeF(
                e.Graphics.MeasureString(waterMarkText, new Font(waterMarkFont, FontStyle.Bold), e.PageBounds.Width));

            // With an angle of 0 the sine terms vanish and the cosines equal 1, so the origin
            // moves to ((page width − text width) / 2, (page height − text height) / 2).
            e.Graphics.TranslateTransform(
                ((e.PageBounds.Width) + (float)(size.Height * Math.Sin((0) * Math.PI / 180))
                 - (float)(size.Width * Math.Cos((0) * Math.PI / 180))) / 2,
                ((e.PageBounds.Height) - (float)(size.Height * Math.Cos((0) * Math.PI / 180))
                 - (float)(size.Width * Math.Sin((0) * Math.PI / 180))) / 2);

            // Rotates 45 degrees counter-clockwise about that origin, so the text rises diagonally
            // from its starting point.
            e.Graphics.RotateTransform(-45);

            e.Graphics.DrawString(waterMarkText, new Font(waterMarkFont, FontStyle.Bold), brush, 0, 0);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            // The transform must be reset because the same Graphics object draws the remaining
            // rows of the page.
            e.Graphics.ResetTransform();
        }

        /// <summary>
        /// Draw footer text.
        /// </summary>
        /// <param name="e">
        /// Print page arguments.
        /// </param>
        private static void DrawFooter(PrintPageEventArgs e)
        {
            int v_rowCount = 0;

            // Check for Data
            if (_dataGrid.DataSource == null)
            {
                // With no data source, no footer is drawn.
                return;
            }

            // Data View from DataGrid object
            DataView dataView;
            if (_dataGrid.DataSource.GetType().Name == "DataTable")
            {
                dataView = ((DataTable)_dataGrid.DataSource).DefaultView;
            }
            else
            {
                dataView = (DataView)_dataGrid.DataSource;
            }

            // Selected rows instead of All rows option
            var rowIdx = default(int);
            if (_printAllRows)
            {
                // Row count
                v_rowCount = dataView.Count - 1;
            }
            else
            {
                for (rowIdx = 0; rowIdx < dataView.Count; rowIdx++)
                {
                    if (_dataGrid.IsSelected(rowIdx))
                    {
                        v_rowCount += 1;
                    }
                }
            }

            // The footer reads as the current page "of" _endPageNo. The last page of the range
            // serves as the total even when printing starts after page 1.
            string footer = _pageNo.ToString(CultureInfo.InvariantCulture) + " of " + _endPageNo.ToString();

            // The footer uses the grid's own font rather than the chosen print font, centred
            // within the margin width at a y position of MarginBounds.Height + 20.
            e.Graphics.DrawString(
                footer, 
                _dataGrid.Font, 
                Brushes.Black, 
                e.MarginBounds.Left + (e.MarginBounds.Width
                                       - e.Graphics.MeasureString(
                                           footer, 
                                           _dataGrid.Font, 
                                           e.MarginBounds.Width).Width) / 2, 
                e.MarginBounds.Height + 20);
        }
        #endregion
    }
}
