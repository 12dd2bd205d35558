/*
 * Wraps Excel COM objects used while merging tables. ServiceBook opens a scratch workbook through
 * ExcelHelper and pastes source ranges into its active sheet as values. It keeps every target
 * range so that Dispose can release them before closing the workbook without saving. WorkbookInfo
 * wraps an open workbook and, the first time WorkSheets is read, builds a SheetInfo for each sheet
 * that ExcelHelper enumerates. SheetInfo caches the protection state and the free row and column
 * counts. It can lift selection limits on protected sheets and restore them in Dispose, and it
 * manages a backup copy of its sheet, kept either in the same workbook or in a new one.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates.Localization;
using XLM = ObroVik.AddIns.XLMergeTables;
using ObroVik.AddIns.XLMergeTables.Localization;

#endregion Usings

namespace ObroVik.AddIns.XLMergeTables {
    internal partial class ServiceBook {

        #region Class Constructors, Destructor and Data

        private _Application xlApp;
        private _Workbook wb;
        private _Worksheet sheet;
        /// <summary>
        /// Ranges created by CopyTo, held until Dispose releases their COM references.
        /// </summary>
        private List<Range> releaseObjects;

        internal ServiceBook(_Application excelApp) {
            xlApp = excelApp;
            // Every CopyTo target lands on this workbook's active sheet.
            wb = ExcelHelper.GetNewWorkbook(xlApp);
            sheet = wb.ActiveSheet as _Worksheet;
            releaseObjects = new List<Range>();
        }

        #endregion Class Constructors, Destructor and Data

        #region Methods

        /// <summary>
        /// Releases the tracked ranges and the sheet first; errors from Close are swallowed so the
        /// finally block still releases the workbook reference.
        /// </summary>
        internal void Dispose() {
            releaseObjects.ForEach(obj => Marshal.ReleaseComObject(obj));
            if (sheet != null)
                Marshal.ReleaseComObject(sheet);
            if (wb != null)
                try {
                    wb.Close(false, Missing.Value, Missing.Value);
                }
                catch (Exception) { }
                finally {
                    Marshal.ReleaseComObject(wb);
                }
        }

        /// <summary>
        /// GetMetric reports the source's row, column, row count and column count to the callback,
        /// which requests a target with the same counts anchored at rowTo, columnTo. Returns null
        /// if GetRange gives null or the callback never runs.
        /// </summary>
        internal Range CopyTo(Range rangeFrom, int rowTo, int columnTo) {
            Range rangeTo = null;
            ExcelHelper.GetMetric(rangeFrom,
                (row, col, rowCount, colCount) =>
                {
                    rangeTo = ExcelHelper.GetRange(sheet, rowTo, columnTo, rowCount, colCount);
                    if (rangeTo != null) {
                        releaseObjects.Add(rangeTo);
                        // Copy goes through the clipboard and PasteSpecial takes values only, so
                        // formulas and formatting are not carried into the service sheet.
                        rangeFrom.Copy(Missing.Value);
                        rangeTo.PasteSpecial(XlPasteType.xlPasteValues, XlPasteSpecialOperation.xlPasteSpecialOperationNone, Missing.Value, Missing.Value);
                    }
                });
            return rangeTo;
        }

        #endregion Methods

    }

    internal partial class WorkbookInfo {

        #region Fields

        private string workBookName = string.Empty;
        /// <summary>
        /// Stays null until WorkSheets is first read; Dispose disposes the entries and resets it to
        /// null.
        /// </summary>
        private List<SheetInfo> workSheets;

        #endregion Fields

        #region Constructors and Destructor

        internal WorkbookInfo(_Workbook book) {
            workBook = book;
            workBookName = book.Name;
        }

        internal void Dispose() {
            if (workBook != null)
                Marshal.ReleaseComObject(workBook);
            if (workSheets != null) {
                workSheets.ForEach(shInfo => shInfo.Dispose());
                workSheets = null;
            }
        }

        #endregion Constructors and Destructor

        #region Properties and Indexers

        internal _Workbook Workbook { get { return workBook; } }

        internal string WorkbookName { get { return workBookName; } }

        /// <summary>
        /// Built once, so later reads return the same SheetInfo objects and their cached state.
        /// </summary>
        internal List<SheetInfo> WorkSheets {
            get {
                if (workSheets == null) {
                    workSheets = new List<SheetInfo>();
                    ExcelHelper.EnumWorksheets(workBook, sheet => workSheets.Add(new SheetInfo(this, sheet)));
                }
                return workSheets;
            }
        }

        #endregion Properties and Indexers

        #region Methods

        /// <summary>
        /// Finds the workbook's active sheet in the cached list by reference comparison; yields
        /// null if no entry matches or the callback is not invoked.
        /// </summary>
        internal SheetInfo GetSelectedSheet() {
            SheetInfo result = null;
            ExcelHelper.GetActiveSheet(workBook,
                ws => result = WorkSheets.FirstOrDefault(si => si.WorkSheet == ws));
            return result;
        }

        /// <summary>
        /// Opens the workbook in a minimized window, then activates whichever sheet is selected
        /// there.
        /// </summary>
        internal void Activate() {
            if (workBook != null)
                adxWorkbookUtils.OpenMinimizedWindow(workBook);
            SheetInfo sheetInfo = GetSelectedSheet();
            if (sheetInfo != null)
                sheetInfo.Activate();
        }

        #endregion Methods
    }

    internal partial class SheetInfo {

        #region Fields

        private string workSheetName = string.Empty;
        private WorkbookInfo owner;
        /// <summary>
        /// Defaults returned until GetMetrics has run its callback.
        /// </summary>
        private int availableRows = 65536;
        private int availableColumns = 256;
        /// <summary>
        /// Read from the sheet once, on first access to IsProtected.
        /// </summary>
        private bool? isProtected;

        /// <summary>
        /// Set by CreateBackup; RemoveBackup uses it to choose between closing a whole workbook and
        /// deleting a sheet.
        /// </summary>
        private bool backupNewBook;
        /// <summary>
        /// Captured at construction so Dispose can undo EnableSelection on protected sheets.
        /// </summary>
        private XlEnableSelection enableSelection;
        private string selectionAddress = string.Empty;
        /// <summary>
        /// Becomes true only inside the GetMetrics callback; until then every read of the Available
        /// properties retries GetMetrics.
        /// </summary>
        private bool updateMetrics;

        #endregion Fields

        #region Constructor and Destructor

        internal SheetInfo(WorkbookInfo wbInfo, _Worksheet sheet) {
            owner = wbInfo;
            workSheet = sheet;
            enableSelection = workSheet.EnableSelection;
            workSheetName = sheet.Name;
        }

        internal void Activate() {
            if (owner != null && owner.Workbook != null)
                adxWorkbookUtils.OpenMinimizedWindow(owner.Workbook);
            if (workSheet != null)
                workSheet.Activate();
        }

        /// <summary>
        /// Unprotected sheets are left unchanged.
        /// </summary>
        internal void EnableSelection() {
            if (IsProtected && (workSheet != null))
                workSheet.EnableSelection = XlEnableSelection.xlNoRestrictions;
        }

        /// <summary>
        /// BackupWorksheet calls the lambda with the target workbook and a flag for whether it is
        /// new. The lambda renames the copy to the backup name and keeps it. On failure the copy is
        /// released and a new workbook is closed without saving. The method returns false only when
        /// the backup fails and the user does not pick OK in the warning; choosing OK continues
        /// without a backup.
        /// </summary>
        internal bool CreateBackup(_Application xlApp) {
            if (!adxExcelUtils.BackupWorksheet(workSheet, true, (wb, newWb) =>
            {
                backupNewBook = newWb;
                _Workbook book = wb as _Workbook;
                _Worksheet copy = adxExcelUtils.GetCopyWorksheet(wb, newWb);
                if (copy != null) {
                    try {
                        copy.Name = XLM.Consts.BackupSheetName;
                        backupSheet = copy;
                        // Cleared so the finally block does not release the reference now held in
                        // backupSheet.
                        copy = null;
                        return true;
                    }
                    catch (Exception ex) {
                        if (newWb && copy != null) {
                            Marshal.ReleaseComObject(copy);
                            copy = null;
                            if (book != null)
                                book.Close(false, Missing.Value, Missing.Value);
                        }
                        ErrorExHandler.process(ex, true);
                    }
                    finally {
                        if (copy != null)
                            Marshal.ReleaseComObject(copy);
                    }
                }
                // Alerts are suppressed so closing the new workbook raises no save prompt, and
                // they are turned back on in finally.
                xlApp.DisplayAlerts = false;
                try {
                    if (newWb && book != null)
                        book.Close(false, Missing.Value, Missing.Value);
                }
                catch (Exception ex) {
                    ErrorExHandler.process(ex, true);
                }
                finally {
                    xlApp.DisplayAlerts = true;
                }
                return false;
            }) && Messages.ShowWarning(Templates.Localization.messages.ErrorCopyWorksheetFormat1, XLM.Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel) != DialogResult.OK)
                return false;
            return true;
        }

        /// <summary>
        /// A backup in its own workbook is removed by closing that workbook unsaved; otherwise only
        /// the backup sheet is deleted. Alerts stay off meanwhile so Excel shows no confirmation.
        /// </summary>
        internal void RemoveBackup() {
            _Application xlApp = ActionProcess.Instance.ExcelApp;
            xlApp.DisplayAlerts = false;
            try {
                if (backupSheet != null) {
                    if (backupNewBook) {
                        _Workbook wb = backupSheet.Parent as _Workbook;
                        if (wb != null) {
                            Marshal.ReleaseComObject(backupSheet);
                            backupSheet = null;
                            wb.Close(false, Missing.Value, Missing.Value);
                            Marshal.ReleaseComObject(wb);
                        }
                    }
                    else
                        backupSheet.Delete();
                }
            }
            finally {
                xlApp.DisplayAlerts = true;
            }
        }

        internal void StoreSelection(_Application xlApp) {
            // Only the first selection is recorded; later calls keep it.
            if (string.IsNullOrEmpty(selectionAddress)) {
                Range rt = xlApp.Selection as Range;
                if (rt != null) {
                    // The local address string is kept rather than the Range, so the COM range can
                    // be released immediately.
                    selectionAddress = ExcelHelper.GetAddressLocal(xlApp, rt, false);
                    Marshal.ReleaseComObject(rt);
                }
            }
        }

        internal void Dispose() {
            if (workSheet != null) {
                // Puts back the selection mode saved at construction, which EnableSelection may
                // have replaced.
                if (IsProtected)
                    workSheet.EnableSelection = enableSelection;
                Marshal.ReleaseComObject(workSheet);
            }
            if (backupSheet != null)
                Marshal.ReleaseComObject(backupSheet);
        }

        #endregion Constructor and Destructor

        #region Properties and Indexers

        internal _Worksheet WorkSheet { get { return workSheet; } }

        internal string WorkSheetName { get { return workSheetName; } }

        internal bool IsProtected {
            get {
                if (!isProtected.HasValue && (workSheet != null))
                    isProtected = workSheet.ProtectContents;
                // Falls back to false when there is no worksheet to query.
                return isProtected.HasValue ? isProtected.Value : false;
            }
        }

        internal WorkbookInfo BookInfo { get { return owner; } }

        internal int AvailableRows {
            get {
                // A value assigned through the setter before the first successful GetMetrics is
                // overwritten by the next read.
                if (!updateMetrics) GetMetrics();
                return availableRows;
            }
            set {
                availableRows = value;
            }
        }

        internal int AvailableColumns {
            get {
                if (!updateMetrics) GetMetrics();
                return availableColumns;
            }
            set {
                availableColumns = value;
            }
        }

        #endregion Properties and Indexers

        #region Methods

        /// <summary>
        /// Free space is the sheet's total minus the used count; for example, rows 1000 and
        /// usedRows 40 give availableRows 960.
        /// </summary>
        void GetMetrics() {
            if (workSheet != null)
                ExcelHelper.GetSheetMetrics(workSheet, (rows, cols, usedRows, usedCols) =>
                {
                    availableRows = rows - usedRows;
                    availableColumns = cols - usedCols;
                    updateMetrics = true;
                });
        }

        #endregion Methods
    }
}
