/*
 * Drives SpreadSheetGenerator through an export sequence: open, insert header rows, write merged
 * and plain cells, write a two-dimensional array from row 10, set column number formats and a
 * width, then close. It then opens the saved file with EPPlus and checks values, bold font, merged
 * ranges, number formats and column width.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using DataManagerProfessional.Classes;
using OfficeOpenXml;
using Xunit;

/// <summary>
/// The spreadsheet export (004's SpreadSheetGenerator over the Excel stand-in), called in the
/// order the export screen (DataExportUI) calls it, read back with EPPlus.
/// </summary>
public class SpreadsheetTests
{
    [Fact]
    public void ExportWritesCellsNumberFormatsAndMergedRanges()
    {
        string folder = BusinessLogicTests.TempFolder();
        var generator = new SpreadSheetGenerator();
        // OpenSpreadsheet reports success as the string "OK".
        Assert.Equal("OK", generator.OpenSpreadsheet(folder + "\\" + "export" + ".xls"));
        // The header block: rows inserted at row 2, the integrity note over A1:C1, the channel list.
        for (int i = 0; i < 4; i++)
            generator.InsertValue("", "A2:B2", false, true, 1);
        generator.WriteToSpreadsheet("Data integrity valid", "A1:C1", true, true, 1, Color.White, Color.DarkBlue);
        generator.WriteToSpreadsheet("Channel tag", "A2:B2", true, true, 1);
        // This call's A3:B3 range ends up merged, while C3 on the next line stays a single cell.
        generator.WriteToSpreadsheet("TT101", "A3:B3", true, 1);
        generator.WriteToSpreadsheet("12", "C3", 1);
        generator.WriteToSpreadsheet("Date/Time", "A7", false, true, 1);
        var time = new DateTime(2024, 3, 1, 10, 15, 30);
        // The array goes in from row 10, column 1: the first row fills A10:B10 and the second
        // A11:B11.
        generator.WriteArrayToSpreadSheet(new object[,] { { time, 1.5 }, { time.AddSeconds(1), 2.25 } }, 10, 1);
        // Formats are applied by column number, so 1 is column A with the times and 2 is column B
        // with the values.
        generator.ApplyFormat(1, "dd/MM/yyyy HH:mm:ss");
        generator.ApplyFormat(2, "0.00");
        generator.SetSpreadsheetCellWidth(1, 20);
        Assert.True(generator.CloseSpreadsheet());
        generator.KillExcelProcess();
        generator.KillProcess("Excel");

        using (var package = new ExcelPackage(new FileInfo(Path.Combine(folder, "export.xls"))))
        {
            Assert.Equal(3, package.Workbook.Worksheets.Count);
            // EPPlus numbers worksheets from 1 here, so this is the first sheet.
            ExcelWorksheet sheet = package.Workbook.Worksheets[1];
            Assert.Equal("Data integrity valid", sheet.Cells["A1"].Text);
            Assert.True(sheet.Cells["A1"].Style.Font.Bold);
            // Only the three ranges appear as merged; A7, written with a one-cell address, is not
            // in the list.
            Assert.Equal(new[] { "A1:C1", "A2:B2", "A3:B3" }, sheet.MergedCells.OrderBy(a => a).ToArray());
            Assert.Equal("TT101", sheet.Cells["A3"].Text);
            // "12" was written as text, so the cell's value is the string, not a number.
            Assert.Equal("12", sheet.Cells["C3"].Value);
            Assert.Equal(time, sheet.Cells["A10"].GetValue<DateTime>());
            Assert.Equal("dd/MM/yyyy HH:mm:ss", sheet.Cells["A11"].Style.Numberformat.Format);
            Assert.Equal(2.25, sheet.Cells["B11"].GetValue<double>());
            Assert.Equal("0.00", sheet.Cells["B11"].Style.Numberformat.Format);
            Assert.Equal(20, sheet.Column(1).Width);
        }
        // The temporary folder is removed only if every assertion above passed.
        Directory.Delete(folder, true);
    }
}
