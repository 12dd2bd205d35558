// Stand-in for the maker's library workbook helpers (ObroVik.AddIns.Common.XL.adxWorkbookUtils).
using System;
using ObroVik.AddIns.XLCommon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public static class adxWorkbookUtils
    {
        /// <summary>Activates the workbook, restoring its window first when it is minimized.</summary>
        public static void OpenMinimizedWindow(Excel._Workbook workbook)
        {
            if (workbook.Windows.Count > 0)
            {
                Excel.Window window = workbook.Windows[1];
                if (window.WindowState == Excel.XlWindowState.xlMinimized)
                    window.WindowState = Excel.XlWindowState.xlNormal;
            }
            workbook.Activate();
        }

        public static bool SameWorkbook(Excel._Workbook book1, Excel._Workbook book2)
        {
            return book1 != null && book2 != null && (book1 == book2 || book1.FullName == book2.FullName);
        }

        /// <summary>True when the workbook is shared for editing by several users.</summary>
        public static bool IsShared(Excel._Workbook workbook)
        {
            return workbook != null && workbook.MultiUserEditing;
        }

        /// <summary>True when the workbook is in Excel 97-2003 compatibility mode. Asked for
        /// late-bound, as over COM; a workbook that does not know the mode is not in it.</summary>
        public static bool Excel8CompatibilityMode(Excel._Workbook workbook)
        {
            if (workbook == null)
                return false;
            try
            {
                return Convert.ToBoolean(workbook.GetProperty("Excel8CompatibilityMode"));
            }
            catch (MissingMemberException)
            {
                return false;
            }
        }
    }
}
