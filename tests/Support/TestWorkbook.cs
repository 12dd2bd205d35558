using System;
using System.IO;
using ClosedXML.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace MergeTables.Tests
{
    /// <summary>Writes small workbooks for the tests: one sheet per table, bold header rows.</summary>
    internal static class TestWorkbook
    {
        internal static string Create(params (string Sheet, object[,] Cells)[] sheets)
        {
            // Every call gets a new temp file, so no two tests share a workbook.
            string path = Path.Combine(Path.GetTempPath(), "mtw-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var book = new XLWorkbook())
            {
                foreach (var sheet in sheets)
                {
                    IXLWorksheet ws = book.AddWorksheet(sheet.Sheet);
                    // Array indexes are 0-based and cells are 1-based, so [0, 0] lands in A1.
                    for (int r = 0; r < sheet.Cells.GetLength(0); r++)
                        for (int c = 0; c < sheet.Cells.GetLength(1); c++)
                            ws.Cell(r + 1, c + 1).Value = XLCellValue.FromObject(sheet.Cells[r, c]);
                    ws.Row(1).Style.Font.Bold = true;
                }
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>The main table (ID, Name, Price) and the lookup table (ID, Price, Stock).</summary>
        internal static string MainAndLookup()
        {
            return Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 }, { 3, "Plum", null } }),
                ("Lookup", new object[,] { { "ID", "Price", "Stock" }, { 1, 1.2, 10 }, { 3, 2.5, 7 }, { 4, 9.9, 1 } }));
        }

        internal static object Value(Excel.Application app, string sheet, string address)
        {
            Excel.Worksheet ws = (Excel.Worksheet)app.ActiveWorkbook.Worksheets[sheet];
            return ws.Range[address].Value2;
        }
    }
}
