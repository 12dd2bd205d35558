// Stand-in for the maker's library table detection (ObroVik.AddIns.Common.XL.ExcelAutoSelect and
// ObroVik.AddIns.XL.ExcelAutoSelect): widens a selection to the table it belongs to.
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public class ExcelAutoSelect
    {
        /// <summary>The table around Excel's current selection; null when no cells are selected.</summary>
        public static Excel.Range GetTableRange(Excel._Application app)
        {
            return GetTableRange(app, app.Selection as Excel.Range);
        }

        /// <summary>A single cell gives its current region (the block of filled cells around it); a
        /// larger range is cut to the sheet's used range (e.g. whole columns); several areas are
        /// returned as they are.</summary>
        public static Excel.Range GetTableRange(Excel._Application app, Excel.Range range)
        {
            if (range == null)
                return null;
            if (range.Areas.Count > 1)
                return range;
            if (range.Rows.Count == 1 && range.Columns.Count == 1)
                return range.CurrentRegion;
            Excel.Range used = range.Worksheet.UsedRange;
            Excel.Range table = app.Intersect(range, used);
            return table ?? range;
        }
    }
}

namespace ObroVik.AddIns.XL
{
    /// <summary>The same detection under the library's other namespace.</summary>
    public class ExcelAutoSelect : ObroVik.AddIns.Common.XL.ExcelAutoSelect
    {
    }
}
