// Stand-in for the maker's library range picker (ObroVik.AddIns.XL.SelectRangeDialog): asks the
// user for a range through Excel's InputBox (Type 8, a range), starting from the given range.
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
    public static class SelectRangeDialog
    {
        [Flags]
        public enum Options
        {
            /// <summary>A single cell may be picked (the caller widens it to its table).</summary>
            SingleCell = 1,
            /// <summary>Whole columns may be picked; they are cut down to the sheet's used rows.</summary>
            SelectWholeColumns = 2
        }

        /// <summary>The picked range, or null when the user cancelled or the pick is not allowed.</summary>
        public static Excel.Range Show(Excel.Range initial, string message, string caption, IntPtr ownerHandle, Options options)
        {
            Excel._Application app = ObroVik.MSO.ADXAddinModule.CurrentInstance.HostApplication as Excel._Application;
            object initialAddress = initial != null ? (object)initial.get_AddressLocal(true, true, Excel.XlReferenceStyle.xlA1, true, Type.Missing) : Type.Missing;
            // InputBox returns the range, or false when the user cancels.
            Excel.Range picked = app.InputBox(message, caption, initialAddress, Type.Missing, Type.Missing, Type.Missing, Type.Missing, 8) as Excel.Range;
            if (picked == null)
                return null;
            if (picked.Count == 1 && (options & Options.SingleCell) == 0)
                return null;
            Excel.Worksheet sheet = picked.Worksheet;
            if (picked.Rows.Count == sheet.Rows.Count)
            {
                if ((options & Options.SelectWholeColumns) == 0)
                    return null;
                return app.Intersect(picked, sheet.UsedRange);
            }
            return picked;
        }
    }
}
