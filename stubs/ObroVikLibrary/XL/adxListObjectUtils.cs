// Stand-in for the maker's library Excel table helpers (ObroVik.AddIns.Common.XL.adxListObjectUtils):
// an Excel table (ListObject), handed over as object, and its parts.
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public static class adxListObjectUtils
    {
        public static int GetListRowsCount(object listObject)
        {
            return ((Excel.ListObject)listObject).ListRows.Count;
        }

        public static int GetListColumnsCount(object listObject)
        {
            return ((Excel.ListObject)listObject).ListColumns.Count;
        }

        /// <summary>The table's data rows, without header and totals; null when it has none.</summary>
        public static Excel.Range Get_DataBodyRange(object listObject)
        {
            return ((Excel.ListObject)listObject).DataBodyRange;
        }

        /// <summary>The whole table, header and totals included.</summary>
        public static Excel.Range Get_Range(object listObject)
        {
            return ((Excel.ListObject)listObject).Range;
        }

        public static bool HasHeaderRow(object listObject)
        {
            return ((Excel.ListObject)listObject).ShowHeaders;
        }

        /// <summary>Makes the table rowsCount data rows high and columnsCount columns wide, from its
        /// top-left cell; header and totals rows stay.</summary>
        public static void Resize(object listObject, int rowsCount, int columnsCount)
        {
            Excel.ListObject list = (Excel.ListObject)listObject;
            int rows = rowsCount + (list.ShowHeaders ? 1 : 0) + (list.ShowTotals ? 1 : 0);
            Excel.Range topLeft = list.Range.Cells[1, 1] as Excel.Range;
            list.Resize(topLeft.get_Resize(rows, columnsCount));
        }
    }
}
