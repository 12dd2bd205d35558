// Stand-in for the maker's library range wrapper (ObroVik.AddIns.Controllers.RangeWrapper): the
// range a range picker holds, with its sheet, workbook and header rows, and the address text
// the pickers show and read back.
using ObroVik.AddIns.Common.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Controllers
{
    public class RangeWrapper
    {
        public RangeWrapper(Excel.Range range)
        {
            Range = range;
            HeaderRowsCount = 1;
        }

        public Excel.Range Range { get; private set; }

        /// <summary>How many rows at the top of the range are its header.</summary>
        public int HeaderRowsCount { get; set; }

        public Excel.Workbook GetWorkbook()
        {
            Excel.Worksheet sheet = GetWorksheet();
            return sheet != null ? sheet.Parent as Excel.Workbook : null;
        }

        public Excel.Worksheet GetWorksheet()
        {
            return Range != null ? Range.Worksheet : null;
        }

        /// <summary>The address of the range with its sheet, e.g. "Sheet1!$A$1:$C$9", and with its
        /// workbook when that is not the active one, e.g. "[Book2.xlsx]Sheet1!$A$1", in Excel's
        /// reference style.</summary>
        public static string GetRangeAddress(Excel.Range range)
        {
            if (range == null)
                return null;
            Excel.Worksheet sheet = range.Worksheet;
            Excel._Workbook book = sheet.Parent as Excel._Workbook;
            Excel._Application app = adxExcelUtils.Application.excelApp;
            Excel._Workbook active = app.ActiveWorkbook;
            string bookName = book != null && (active == null || active.Name != book.Name) ? book.Name : null;
            return adxRangeUtils.AddressPrefix(bookName, sheet.Name)
                + range.get_AddressLocal(true, true, app.ReferenceStyle, false, System.Type.Missing);
        }

        /// <summary>The range of an address that GetRangeAddress gave or the user typed.</summary>
        public static Excel.Range GetRangeByAddress(string address)
        {
            return adxRangeUtils.RangeByAddressLocal(address);
        }
    }
}
