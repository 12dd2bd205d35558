// Stand-in for the maker's library launch conditions (ObroVik.AddIns.XL.LaunchConditions and
// ObroVik.AddIns.Common.XL.LaunchConditions): the checks an add-in runs on Excel, the workbook,
// the sheet, the selection or a range before it starts; a failed check shows the product's
// message through Messages.
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates.Localization;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
    public static class LaunchConditions
    {
        public enum lcKind
        {
            /// <summary>The active sheet is a worksheet (not a chart or macro sheet).</summary>
            MacroOrNotMaster,
            /// <summary>A workbook is open and active.</summary>
            MasterPresetOrBlank,
            /// <summary>The workbook holds macros that may react to changes: the user confirms.</summary>
            WorkbookContainsEvents,
            /// <summary>The active worksheet is not protected.</summary>
            CheckProtection,
            /// <summary>Only one sheet is selected (no group editing).</summary>
            EditGroupCheck,
            /// <summary>The selection is a range of cells.</summary>
            Selection,
            /// <summary>The range has more than one cell.</summary>
            rkIsGridRangeMoreThanOne,
            /// <summary>The range is one rectangular block.</summary>
            rkIsTwoDimensionalGridRange,
            /// <summary>The range's worksheet is not protected.</summary>
            rkIsWorksheetUnprotected,
            /// <summary>The range's first row is not empty.</summary>
            rkHasHeaderRow
        }

        public enum CheckResult
        {
            Ok = 0,
            Success = Ok,
            /// <summary>A check failed (its message was shown) or the user stopped.</summary>
            Cancel
        }

        private static Excel._Application App
        {
            get { return ObroVik.MSO.ADXAddinModule.CurrentInstance.HostApplication as Excel._Application; }
        }

        /// <summary>The check every add-in runs first: Excel has an active workbook and is not
        /// editing a cell.</summary>
        public static bool CheckBeforeStartAnyAddin(Icon icon, string caption)
        {
            Excel._Application app = App;
            if (app.ActiveWorkbook == null)
                return Fail(icon, messages.NoWorkbook, caption);
            if (!app.Ready)
                return Fail(icon, messages.CellEditMode, caption);
            return true;
        }

        /// <summary>Runs the checks on Excel's active workbook, sheet and selection, in order.</summary>
        public static CheckResult Check(Icon icon, string caption, lcKind[] kinds)
        {
            Excel._Application app = App;
            foreach (lcKind kind in kinds)
            {
                bool ok = true;
                switch (kind)
                {
                    case lcKind.MasterPresetOrBlank:
                        ok = app.ActiveWorkbook != null || Fail(icon, messages.NoWorkbook, caption);
                        break;
                    case lcKind.MacroOrNotMaster:
                        ok = app.ActiveSheet is Excel.Worksheet || Fail(icon, messages.NotWorksheet, caption);
                        break;
                    case lcKind.WorkbookContainsEvents:
                        Excel.Workbook book = app.ActiveWorkbook;
                        ok = book == null || !book.HasVBProject
                            || Messages.ShowWarning(icon, messages.WorkbookHasMacros, caption, MessageBoxButtons.OKCancel) == DialogResult.OK;
                        break;
                    case lcKind.CheckProtection:
                        Excel.Worksheet sheet = app.ActiveSheet as Excel.Worksheet;
                        ok = sheet == null || !sheet.ProtectContents || Fail(icon, messages.SheetProtected, caption);
                        break;
                    case lcKind.EditGroupCheck:
                        ok = app.ActiveWindow == null || app.ActiveWindow.SelectedSheets.Count <= 1 || Fail(icon, messages.GroupedSheets, caption);
                        break;
                    case lcKind.Selection:
                        ok = app.Selection is Excel.Range || Fail(icon, messages.NoSelection, caption);
                        break;
                    default:
                        ok = CheckRange(icon, caption, kind, app.Selection as Excel.Range);
                        break;
                }
                if (!ok)
                    return CheckResult.Cancel;
            }
            return CheckResult.Ok;
        }

        /// <summary>Runs the range checks on the given range, in order.</summary>
        public static CheckResult Check(Icon icon, string caption, lcKind[] kinds, Excel.Range range)
        {
            foreach (lcKind kind in kinds)
                if (!CheckRange(icon, caption, kind, range))
                    return CheckResult.Cancel;
            return CheckResult.Success;
        }

        private static bool CheckRange(Icon icon, string caption, lcKind kind, Excel.Range range)
        {
            if (range == null)
                return Fail(icon, messages.RangeNotValid, caption);
            switch (kind)
            {
                case lcKind.rkIsGridRangeMoreThanOne:
                    return range.Count > 1 || Fail(icon, messages.RangeSingleCell, caption);
                case lcKind.rkIsTwoDimensionalGridRange:
                    return range.Areas.Count == 1 || Fail(icon, messages.RangeSeveralAreas, caption);
                case lcKind.rkIsWorksheetUnprotected:
                    Excel.Worksheet sheet = range.Worksheet;
                    return !sheet.ProtectContents || Fail(icon, messages.SheetProtected, caption);
                case lcKind.rkHasHeaderRow:
                    return HasValueInFirstRow(range) || Fail(icon, messages.RangeNoHeader, caption);
                default:
                    return true;
            }
        }

        private static bool HasValueInFirstRow(Excel.Range range)
        {
            object value = range.Value2;
            object[,] values = value as object[,];
            if (values == null)
                return value != null && Convert.ToString(value).Length > 0;
            int row = values.GetLowerBound(0);
            for (int col = values.GetLowerBound(1); col <= values.GetUpperBound(1); col++)
                if (values[row, col] != null && Convert.ToString(values[row, col]).Length > 0)
                    return true;
            return false;
        }

        private static bool Fail(Icon icon, string text, string caption)
        {
            Messages.ShowWarning(icon, text, caption);
            return false;
        }
    }
}

namespace ObroVik.AddIns.Common.XL
{
    public static class LaunchConditions
    {
        public enum lcKind
        {
            /// <summary>The range has no hidden rows. Checked silently: the caller shows its own notice.</summary>
            RangeHasHiddenRows
        }

        public enum CheckResult
        {
            Ok,
            Failed
        }

        public static CheckResult Check(string caption, lcKind[] kinds, Excel.Range range)
        {
            foreach (lcKind kind in kinds)
            {
                if (kind == lcKind.RangeHasHiddenRows && range != null)
                {
                    // EntireRow.Hidden is false when no row is hidden, true when all are, null when mixed.
                    object hidden = range.EntireRow.Hidden;
                    if (!(hidden is bool) || (bool)hidden)
                        return CheckResult.Failed;
                }
            }
            return CheckResult.Ok;
        }
    }
}
