// Stand-in for the maker's library range helpers (ObroVik.AddIns.Common.XL.adxRangeUtils): finds
// ranges from the addresses the user types or sees (in Excel's reference style and the list
// separator of its culture), gives their addresses, sizes and states, and writes formulas and
// values into them, area by area.
using System;
using System.Runtime.InteropServices;
using System.Text;
using ObroVik.AddIns.XLCommon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public class adxRangeUtils
    {
        /// <summary>A cell position: row and column numbers.</summary>
        public struct TExcelCellPos
        {
            public int Row;
            public int Column;
        }

        /// <summary>A block of cells by its top-left and bottom-right cells.</summary>
        public struct TExcelRangePos
        {
            public TExcelCellPos TopLeft;
            public TExcelCellPos BottomRight;
        }

        /// <summary>What RangeValueToConst replaces by its value.</summary>
        public enum ConstConversionType
        {
            /// <summary>The formulas; constants stay as they are.</summary>
            ConvertFormulas
        }

        /// <summary>The range of an address such as "Sheet1!$A$1:$C$9", "'[Book 2.xlsx]My sheet'!A1"
        /// or "A1:C9" (on the active sheet). Throws when the book, sheet or reference is not valid.</summary>
        public static Excel.Range RangeByAddressLocal(string address)
        {
            adxExcelApplication application = adxExcelUtils.Application;
            Excel._Application app = application.excelApp;
            try
            {
                string book, sheet, reference;
                SplitAddress(address, out book, out sheet, out reference);

                Excel._Workbook workbook = book != null ? app.Workbooks[book] : app.ActiveWorkbook;
                Excel._Worksheet worksheet = sheet != null
                    ? workbook.Worksheets[sheet] as Excel._Worksheet
                    : (book != null ? workbook.ActiveSheet : app.ActiveSheet) as Excel._Worksheet;
                if (worksheet == null)
                    throw new ArgumentException("The address does not refer to a worksheet.");

                string separator = application.excelCulture.TextInfo.ListSeparator;
                if (separator != ",")
                    reference = reference.Replace(separator, ",");
                if (app.ReferenceStyle == Excel.XlReferenceStyle.xlR1C1)
                    reference = application.ConvertFormulaLocal(reference, Excel.XlReferenceStyle.xlR1C1, Excel.XlReferenceStyle.xlA1);
                return worksheet.Range[reference];
            }
            catch (Exception ex)
            {
                throw new EAdxExcelUtilsException(EAdxExcelUtilsException.InvalidAddress, "\"" + address + "\" is not a valid range address: " + ex.Message);
            }
        }

        /// <summary>The range's address without its sheet, in Excel's reference style, e.g. "$A$1:$C$9".</summary>
        public static string GetLocalAddress(Excel.Range range)
        {
            return range.get_AddressLocal(true, true, adxExcelUtils.Application.excelApp.ReferenceStyle, false, Type.Missing);
        }

        /// <summary>The address with its workbook and sheet, e.g. "'[Book1.xlsx]My sheet'!$A$1:$C$9";
        /// an address that names its sheet already, or one without a sheet, stays as it is.</summary>
        public static string CompileFullAddress(Excel._Worksheet sheet, string address)
        {
            if (sheet == null || string.IsNullOrEmpty(address) || address.Contains("!"))
                return address;
            Excel._Workbook book = sheet.Parent as Excel._Workbook;
            return AddressPrefix(book != null ? book.Name : null, sheet.Name) + address.Trim();
        }

        /// <summary>Activates the range's workbook and sheet, then selects the range.</summary>
        public static void RangeSelect(Excel.Range range)
        {
            if (range == null)
                return;
            adxWorksheetUtils.Activate(range.Worksheet);
            range.Select();
        }

        public static string Address(Excel.Range range, bool rowAbsolute, bool columnAbsolute, Excel.XlReferenceStyle style, bool external, object relativeTo)
        {
            return range.get_Address(rowAbsolute, columnAbsolute, style, external, relativeTo);
        }

        /// <summary>The R1C1 address, relative to the cell relativeTo where a part is not absolute.</summary>
        public static string AddressR1C1(Excel.Range range, bool rowAbsolute, bool columnAbsolute, bool external, object relativeTo)
        {
            return range.get_Address(rowAbsolute, columnAbsolute, Excel.XlReferenceStyle.xlR1C1, external, relativeTo);
        }

        /// <summary>Writes the R1C1 formula into every cell of every area.</summary>
        public static void set_FormulaR1C1(Excel.Range range, string formula)
        {
            foreach (Excel.Range area in range.Areas)
                area.FormulaR1C1 = formula;
        }

        /// <summary>Replaces the formulas of the range by their values (errors stay errors, texts
        /// stay texts; a text's leading apostrophe is taken as Excel's text mark, as when typed).</summary>
        public static void RangeValueToConst(Excel.Range range, ConstConversionType conversion)
        {
            Excel.Range formulas = SpecialCells(range, Excel.XlCellType.xlCellTypeFormulas, null);
            if (formulas == null)
                return;
            foreach (Excel.Range area in formulas.Areas)
                area.Value2 = AsInput(area.Value2, null);
        }

        /// <summary>Replaces hyphens and apostrophes in the range's texts by characters that Excel's
        /// sort and its MATCH order alike (sorting skips hyphens and apostrophes, MATCH does not).</summary>
        public static void ReplaceHyphenAndApostrophe(Excel.Range range)
        {
            foreach (Excel.Range area in range.Areas)
                area.Value2 = AsInput(area.Value2, text => text.Replace('-', '\u2012').Replace('\'', '\u2019'));
        }

        /// <summary>The cells of the given kind; null when there are none (where Excel throws).</summary>
        public static Excel.Range SpecialCells(Excel.Range range, Excel.XlCellType type, object value)
        {
            try
            {
                if (type == Excel.XlCellType.xlCellTypeVisible || value == null)
                    return range.SpecialCells(type);
                return range.SpecialCells(type, value);
            }
            catch (COMException)
            {
                return null;
            }
        }

        /// <summary>True when the range is one cell (a column of a Columns view counts its cells).</summary>
        public static bool IsSingleCellRange(Excel.Range range)
        {
            return range.Cells.Count == 1;
        }

        /// <summary>The rows of all areas together.</summary>
        public static int RowsCount(Excel.Range range)
        {
            int rows = 0;
            foreach (Excel.Range area in range.Areas)
                rows += area.Rows.Count;
            return rows;
        }

        /// <summary>The columns of all areas together.</summary>
        public static int ColumnsCount(Excel.Range range)
        {
            int columns = 0;
            foreach (Excel.Range area in range.Areas)
                columns += area.Columns.Count;
            return columns;
        }

        /// <summary>Throws when the range, made rowsCount rows high, would not fit on its sheet.</summary>
        public static void CheckRangeResize(Excel.Range range, int rowsCount)
        {
            if (rowsCount < 1 || range.Row + rowsCount - 1 > range.Worksheet.Rows.Count)
                throw new EAdxExcelUtilsException(1, string.Format("{0} rows from row {1} do not fit on the sheet.", rowsCount, range.Row));
        }

        public static Excel.Range RangeOffset(Excel.Range range, int rowOffset, int columnOffset)
        {
            return range.get_Offset(rowOffset, columnOffset);
        }

        public static TExcelRangePos GetRangePos(Excel.Range range)
        {
            Excel.Range last = range.Cells[range.Rows.Count, range.Columns.Count] as Excel.Range;
            TExcelRangePos pos = new TExcelRangePos();
            pos.TopLeft.Row = range.Row;
            pos.TopLeft.Column = range.Column;
            pos.BottomRight.Row = last.Row;
            pos.BottomRight.Column = last.Column;
            return pos;
        }

        public static Excel.Range RangeByPos(Excel._Worksheet sheet, TExcelRangePos pos)
        {
            return sheet.get_Range(sheet.Cells[pos.TopLeft.Row, pos.TopLeft.Column], sheet.Cells[pos.BottomRight.Row, pos.BottomRight.Column]);
        }

        /// <summary>A single cell (or, with always set, any range) grows to its current region;
        /// null stays null.</summary>
        public static Excel.Range ExpandRange(Excel.Range range, bool always)
        {
            if (range == null)
                return null;
            return always || range.Count == 1 ? range.CurrentRegion : range;
        }

        /// <summary>The part of the range inside its sheet's used range; null when there is none.</summary>
        public static Excel.Range GetUsedDataRange(Excel.Range range)
        {
            if (range == null)
                return null;
            return adxExcelUtils.Application.Intersect(range, range.Worksheet.UsedRange);
        }

        /// <summary>True when no cell of the range holds a value.</summary>
        public static bool IsEmptyValuesRange(Excel.Range range)
        {
            foreach (Excel.Range area in range.Areas)
            {
                object values = area.Value2;
                object[,] array = values as object[,];
                if (array == null)
                {
                    if (!IsEmpty(values))
                        return false;
                    continue;
                }
                foreach (object value in array)
                    if (!IsEmpty(value))
                        return false;
            }
            return true;
        }

        /// <summary>True when the range's workbook is marked as final.</summary>
        public static bool IsFinal(Excel.Range range)
        {
            return adxWorksheetUtils.IsFinal(range.Worksheet);
        }

        /// <summary>True when a pivot table of the sheet overlaps the range. The sheet's pivot
        /// tables are asked for late-bound, as over COM; a sheet that knows none has none.</summary>
        public static bool HasPivotTable(Excel.Range range)
        {
            object tables;
            try
            {
                tables = adxExcelUtils.InvokeMethod(range.Worksheet, "PivotTables", new object[0]);
            }
            catch (MissingMemberException)
            {
                return false;
            }
            int count = Convert.ToInt32(tables.GetProperty("Count"));
            for (int i = 1; i <= count; i++)
            {
                object table = adxExcelUtils.InvokeMethod(tables, "Item", new object[] { i });
                if (Overlap(table.GetProperty("TableRange2") as Excel.Range, range))
                    return true;
            }
            return false;
        }

        /// <summary>True when the sheet's filter hides rows and its filter range overlaps the range.</summary>
        public static bool IsRangeFiltered(Excel.Range range)
        {
            Excel._Worksheet sheet = range.Worksheet;
            return sheet.AutoFilterMode && sheet.FilterMode && Overlap(sheet.AutoFilter.Range, range);
        }

        /// <summary>True when rows of the range are grouped (an outline level above 1).</summary>
        public static bool IsRowsOutlined(Excel.Range range)
        {
            foreach (Excel.Range area in range.Areas)
            {
                object level = area.Rows.OutlineLevel;
                if (level == null || level is DBNull || Convert.ToInt32(level) > 1)
                    return true;
            }
            return false;
        }

        /// <summary>True when a cell of the range is part of merged cells.</summary>
        public static bool ContainsMergedCells(Excel.Range range)
        {
            foreach (Excel.Range area in range.Areas)
            {
                object merged = area.MergeCells;
                if (merged == null || merged is DBNull || Convert.ToBoolean(merged))
                    return true;
            }
            return false;
        }

        /// <summary>True when the range's first cell is in an Excel table.</summary>
        public static bool HasListObject(Excel.Range range)
        {
            return range != null && range.ListObject != null;
        }

        /// <summary>The Excel table of the range's first cell; null when there is none.</summary>
        public static object GetListObject(Excel.Range range)
        {
            return range.ListObject;
        }

        /// <summary>The column letters, e.g. 1 gives "A", 28 gives "AB".</summary>
        public static string ColumnNumberToName(int column)
        {
            string name = string.Empty;
            while (column > 0)
            {
                int rest = (column - 1) % 26;
                name = (char)('A' + rest) + name;
                column = (column - 1) / 26;
            }
            return name;
        }

        /// <summary>True when a formula in a workbook in Excel 97-2003 mode can refer to both ranges:
        /// they lie within its 65536 rows and 256 columns.</summary>
        public static bool CanReferToRangeInFormula(Excel.Range formulaRange, Excel.Range referredRange)
        {
            return WithinExcel8Grid(formulaRange) && WithinExcel8Grid(referredRange);
        }

        private static bool WithinExcel8Grid(Excel.Range range)
        {
            TExcelRangePos pos = GetRangePos(range);
            return pos.BottomRight.Row <= 65536 && pos.BottomRight.Column <= 256;
        }

        private static bool Overlap(Excel.Range range1, Excel.Range range2)
        {
            if (range1 == null || range2 == null || !adxWorksheetUtils.SameWorksheet(range1.Worksheet, range2.Worksheet))
                return false;
            return adxExcelUtils.Application.Intersect(range1, range2) != null;
        }

        private static bool IsEmpty(object value)
        {
            return value == null || (value is string && ((string)value).Length == 0);
        }

        // Values read through Value2, made fit to be written back as typed input: errors (their
        // Int32 codes) as errors, texts behind an apostrophe so they stay texts (unless they begin
        // with one already).
        private static object AsInput(object values, Func<string, string> changeText)
        {
            object[,] array = values as object[,];
            if (array == null)
                return AsInputValue(values, changeText);
            object[,] result = (object[,])array.Clone();
            for (int r = array.GetLowerBound(0); r <= array.GetUpperBound(0); r++)
                for (int c = array.GetLowerBound(1); c <= array.GetUpperBound(1); c++)
                    result[r, c] = AsInputValue(array[r, c], changeText);
            return result;
        }

        private static object AsInputValue(object value, Func<string, string> changeText)
        {
            if (value is int)
                return new ErrorWrapper((int)value);
            string text = value as string;
            if (text != null && text.Length > 0)
            {
                text = changeText != null ? changeText(text) : text;
                return text[0] == '\'' ? text : "'" + text;
            }
            return value;
        }

        /// <summary>Splits "'[book]sheet'!reference" into its parts; a missing part is null.</summary>
        internal static void SplitAddress(string address, out string book, out string sheet, out string reference)
        {
            book = null;
            sheet = null;
            string text = (address ?? string.Empty).Trim();
            if (text.StartsWith("="))
                text = text.Substring(1).Trim();
            string prefix = null;
            if (text.StartsWith("'"))
            {
                StringBuilder name = new StringBuilder();
                int i = 1;
                for (; i < text.Length; i++)
                {
                    if (text[i] == '\'')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '\'')
                        {
                            name.Append('\'');
                            i++;
                            continue;
                        }
                        break;
                    }
                    name.Append(text[i]);
                }
                if (i + 1 >= text.Length || text[i + 1] != '!')
                    throw new ArgumentException("The address is not valid: " + address);
                prefix = name.ToString();
                text = text.Substring(i + 2);
            }
            else
            {
                int mark = text.LastIndexOf('!');
                if (mark >= 0)
                {
                    prefix = text.Substring(0, mark);
                    text = text.Substring(mark + 1);
                }
            }
            if (prefix != null)
            {
                if (prefix.StartsWith("["))
                {
                    int close = prefix.IndexOf(']');
                    if (close < 0)
                        throw new ArgumentException("The address is not valid: " + address);
                    book = prefix.Substring(1, close - 1);
                    prefix = prefix.Substring(close + 1);
                }
                sheet = prefix.Length > 0 ? prefix : null;
            }
            if (text.Length == 0)
                throw new ArgumentException("The address is not valid: " + address);
            reference = text;
        }

        /// <summary>"[book]sheet!" for a sheet, quoted when the names need it, e.g. "'My sheet'!".</summary>
        internal static string AddressPrefix(string book, string sheet)
        {
            string prefix = (book != null ? "[" + book + "]" : string.Empty) + sheet;
            bool plain = true;
            foreach (char c in sheet + book)
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                    plain = false;
            return (plain ? prefix : "'" + prefix.Replace("'", "''") + "'") + "!";
        }
    }
}

namespace ObroVik.AddIns.XL
{
    /// <summary>The same helpers under the library's other namespace.</summary>
    public class adxRangeUtils : ObroVik.AddIns.Common.XL.adxRangeUtils
    {
    }
}
