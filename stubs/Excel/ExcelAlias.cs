// Plugs the Excel automation stand-in (stubs/Excel, over EPPlus) in under the name the code uses,
// `Excel.` (as `using Excel = Microsoft.Office.Interop.Excel;` would).
global using Excel = Microsoft.Office.Interop.Excel;
