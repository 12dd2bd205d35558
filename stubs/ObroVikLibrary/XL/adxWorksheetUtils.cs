// Stand-in for the maker's library worksheet helpers (ObroVik.AddIns.Common.XL.adxWorksheetUtils
// and ObroVik.AddIns.XL.adxWorksheetUtils).
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public class adxWorksheetUtils
    {
        /// <summary>True when both are the same sheet of the same workbook.</summary>
        public static bool SameWorksheet(Excel._Worksheet sheet1, Excel._Worksheet sheet2)
        {
            if (sheet1 == null || sheet2 == null)
                return false;
            if (sheet1 == sheet2)
                return true;
            Excel._Workbook book1 = sheet1.Parent as Excel._Workbook;
            Excel._Workbook book2 = sheet2.Parent as Excel._Workbook;
            return sheet1.Name == sheet2.Name && book1 != null && book2 != null && book1.Name == book2.Name;
        }

        /// <summary>Activates the sheet's workbook (restoring a minimized window) and the sheet.</summary>
        public static void Activate(Excel._Worksheet sheet)
        {
            if (sheet == null)
                return;
            Excel._Workbook book = sheet.Parent as Excel._Workbook;
            if (book != null)
                adxWorkbookUtils.OpenMinimizedWindow(book);
            sheet.Activate();
        }

        public static bool IsWorksheet(object sheet)
        {
            return sheet is Excel._Worksheet;
        }

        public static bool IsProtected(Excel._Worksheet sheet)
        {
            return sheet != null && sheet.ProtectContents;
        }

        /// <summary>True when the sheet's workbook is marked as final.</summary>
        public static bool IsFinal(Excel._Worksheet sheet)
        {
            Excel._Workbook book = sheet != null ? sheet.Parent as Excel._Workbook : null;
            return book != null && book.Final;
        }

        /// <summary>The last cell of the sheet's used range (Excel's Ctrl+End).</summary>
        public static Excel.Range FindLastCell(Excel._Worksheet sheet)
        {
            Excel.Range used = sheet.UsedRange;
            return used.Cells[used.Rows.Count, used.Columns.Count] as Excel.Range;
        }

        /// <summary>Inserts count empty columns in front of the column of at and returns them.</summary>
        public static Excel.Range InsertEntireColumns(Excel.Range at, int count)
        {
            Excel._Worksheet sheet = at.Worksheet;
            int column = at.Column;
            Excel.Range first = sheet.Cells[1, column] as Excel.Range;
            first.get_Resize(1, count).EntireColumn.Insert(Excel.XlInsertShiftDirection.xlShiftToRight);
            first = sheet.Cells[1, column] as Excel.Range;
            return first.get_Resize(1, count).EntireColumn;
        }

        public static int RowsCount(Excel._Worksheet sheet)
        {
            return sheet.Rows.Count;
        }

        /// <summary>Forgets the sort fields the sheet remembers from its last sort.</summary>
        public static void SortFieldsClear(Excel._Worksheet sheet)
        {
            sheet.Sort.SortFields.Clear();
        }

        /// <summary>Makes Excel work out the sheet's used range anew.</summary>
        public static void ResetUsedRange(Excel._Worksheet sheet)
        {
            Excel.Range used = sheet.UsedRange;
        }

        /// <summary>Gives Excel's Find back its default options after the add-in searched. The
        /// stand-in Excel keeps no Find options, so there is nothing to reset.</summary>
        public static void ResetFindOptions(Excel._Worksheet sheet)
        {
        }
    }
}

namespace ObroVik.AddIns.XL
{
    /// <summary>The same helpers under the library's other namespace.</summary>
    public class adxWorksheetUtils : ObroVik.AddIns.Common.XL.adxWorksheetUtils
    {
    }
}
