/*
 * Tracks which Excel tables the merge works on, checks them, and handles backup and selection
 * state for their sheets. InitializeMasterTable finds or registers the SheetInfo for the selected
 * range's workbook and sheet and wraps it as the master table. SetLookupTable builds the lookup
 * table when the sheet changes and gives the range controller a starting address.
 * TryUpdateSelection turns an address into a table range, runs launch checks that are stricter for
 * the master, and stores the result as the table's selection; SelectRange feeds a dialog result
 * into it. SheetInfo keeps a worksheet, its backup copy and a saved selection address, which it
 * can reselect on either sheet.
 */
using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.AddIns.XL;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using _Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    partial class ActionProcess
    {
        #region Singleton
        #endregion

        _Excel._Application xlApp;

        #region utilities

        internal void InitializeMasterTable(ObroVik.AddIns.Controllers.SelectRangeControllerItem controllerItem)
        {
            _Excel.Workbook wbook = controllerItem.SelectedRange.GetWorkbook();
            // The workbook of the selected range must already be in Workbooks, because bookInfo is
            // used below without a null check.
            WorkbookInfo bookInfo = Workbooks.FirstOrDefault(item => item.Workbook == wbook);
            List<SheetInfo> shInfoList = bookInfo.WorkSheets;
            _Excel.Worksheet wsheet = controllerItem.SelectedRange.GetWorksheet();
            SheetInfo sheetInfo = shInfoList.FirstOrDefault(item => item.WorkSheet == wsheet);
            // A sheet not yet tracked is added to its workbook's list, so later lookups for the
            // same sheet find this same SheetInfo.
            if (sheetInfo == null)
                bookInfo.WorkSheets.Add(sheetInfo = new SheetInfo(bookInfo, wsheet));
            masterTable = new MasterMergeTable(sheetInfo);
        }

        internal void SetLookupTable(SheetInfo si, ObroVik.AddIns.Controllers.SelectRangeControllerItem controllerItem)
        {
            // Picking a different sheet disposes the old lookup table. Picking the same sheet
            // keeps it and skips the whole block, so the controller is not reset.
            if (lookupTable != null && si != lookupTable.SheetInfo)
            {
                lookupTable.Dispose();
                lookupTable = null;
            }

            if (lookupTable == null)
            {
                // The workbook and sheet are activated first so that Application.Selection, read
                // below, comes from the target sheet.
                if (si.BookInfo != null)
                    si.BookInfo.Activate();
                si.Activate();

                string address = null;
                object xlRange = null;
                object oSheet = null;
                object sheet = null;
                _Excel.Range usedRange = null;
                try
                {
                    // The current selection is used only when it lies on the target sheet;
                    // otherwise the address falls back to the top-left cell of the used range.
                    xlRange = ObroVik.AddIns.XL.adxExcelUtils.Application.Selection;
                    if (xlRange != null && xlRange is _Excel.Range)
                    {
                        sheet = (xlRange as _Excel.Range).Worksheet;
                        if (adxWorksheetUtils.SameWorksheet(sheet as _Excel.Worksheet, si.WorkSheet as _Excel.Worksheet))
                            address = ObroVik.AddIns.Controllers.RangeWrapper.GetRangeAddress(xlRange as _Excel.Range);
                    }
                    if (String.IsNullOrEmpty(address))
                    {
                        usedRange = si.WorkSheet.UsedRange;
                        // Cells[1, 1] is relative to the used range, so a used range of B3:F20
                        // yields B3 rather than A1.
                        xlRange = usedRange.Cells[1, 1];
                        address = ObroVik.AddIns.Controllers.RangeWrapper.GetRangeAddress(xlRange as _Excel.Range);
                    }
                }
                catch (Exception) { }
                finally
                {
                    // Each COM object obtained in the try block is released here, whether or not
                    // an exception occurred.
                    if (usedRange != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
                    usedRange = null;
                    if (xlRange != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(xlRange);
                    xlRange = null;
                    if (oSheet != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(oSheet);
                    oSheet = null;
                    if (sheet != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
                    sheet = null;
                }

                // The lookup table is created even when no address could be found.
                lookupTable = new LookupMergeTable(si);

                if (!String.IsNullOrEmpty(address))
                    controllerItem.Reset(address);
                else
                    controllerItem.Reset((string)null);

                // Clearing mergeSettings drops any settings that were built against the previous
                // lookup table.
                mergeSettings = null;
            }
        }

        /// <summary>
        /// Returns false when the address cannot be resolved or a launch check fails, and passes
        /// the error text and the table's local address to actionError. With hidden set, the
        /// selection is stored without activating the table.
        /// </summary>
        internal bool TryUpdateSelection(string address, bool isMaster, Action<string, string> actionError, bool hidden = false)
        {
            bool noError = true;
            MergeTable table = isMaster ? MasterTable : LookupTable;
            _Excel.Range xlRange = ExcelHelper.GetRangeByAddress(address, (err) => { noError = false; if (actionError != null) actionError(err, table.AddressLocal); } );
            _Excel.Range tableRange = null;

            // defines the range as a table
            if (xlRange != null)
            {
                // The range is expanded to the surrounding table. The original range is released
                // only when a different object comes back, because the same object may become the
                // selection.
                tableRange = ObroVik.AddIns.XL.ExcelAutoSelect.GetTableRange(ExcelApp, xlRange);
                if (tableRange != xlRange)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlRange);
            }

            if (tableRange != null)
            {
                // The master must be more than one cell, a two-dimensional grid, on an unprotected
                // sheet, and have a header row; the lookup table only needs a header row.
                switch (isMaster)
                {
                    case true: if (ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.merge_tables_all_16_64, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort
                                           , new ObroVik.AddIns.XL.LaunchConditions.lcKind[]
                                           {
                                               ObroVik.AddIns.XL.LaunchConditions.lcKind.rkIsGridRangeMoreThanOne
                                             , ObroVik.AddIns.XL.LaunchConditions.lcKind.rkIsTwoDimensionalGridRange
                                             , ObroVik.AddIns.XL.LaunchConditions.lcKind.rkIsWorksheetUnprotected
                                             , ObroVik.AddIns.XL.LaunchConditions.lcKind.rkHasHeaderRow
                                           }
                                           , tableRange) != ObroVik.AddIns.XL.LaunchConditions.CheckResult.Success)
                                        noError = false;
                        break;
                    default: if (ObroVik.AddIns.XL.LaunchConditions.Check(AddinImages.merge_tables_all_16_64, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort
                                            , new ObroVik.AddIns.XL.LaunchConditions.lcKind[] { ObroVik.AddIns.XL.LaunchConditions.lcKind.rkHasHeaderRow }
                                            , tableRange) != ObroVik.AddIns.XL.LaunchConditions.CheckResult.Success)
                                        noError = false;
                        break;
                }

                // updates the selected range
                if (noError)
                {
                    table.Selection = tableRange;
                    if (!hidden)
                        table.Activate();
                }
                else
                    if (actionError != null) actionError(String.Empty, table.AddressLocal);
            }

            // If the address resolves but no table range is found, the method returns true and
            // leaves the selection unchanged.
            return noError;
        }

        internal void SelectRange(MergeTable table, string message, IntPtr ownerHandle)
        {
            // The dialog starts from the table's current selection and accepts a single cell or
            // whole columns.
            _Excel.Range selRange = ObroVik.AddIns.XL.SelectRangeDialog.Show(table != null ? table.Selection : null, message, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort, ownerHandle,
                                                                            ObroVik.AddIns.XL.SelectRangeDialog.Options.SingleCell |
                                                                            ObroVik.AddIns.XL.SelectRangeDialog.Options.SelectWholeColumns
                                                                          );
            if (selRange != null)
            {
                // Passing null for actionError means a failed update is not reported here, and the
                // old selection stays. The dialog range is released after its address has been
                // read.
                TryUpdateSelection(ExcelHelper.GetAddressLocal(ExcelApp, selRange, true), table.IsMaster, null);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(selRange);
            }
        }

        #region private

        void restoreSelection()
        {
            // Screen updating is turned off while the selection is restored and turned back on in
            // finally, even if the restore throws. Errors are logged, not rethrown.
            ExcelApp.ScreenUpdating = false;
            try
            {
                if (masterTable != null && masterTable.SheetInfo != null)
                    masterTable.SheetInfo.RestoreSelection(ExcelApp);
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("Run()", ex);
            }
            finally
            {
                ExcelApp.ScreenUpdating = true;
            }
        }

        void removeBackup()
        {
            MasterTable.SheetInfo.RemoveBackup();
        }

        void beforeComplete()
        {
            MasterTable.SheetInfo.Activate();
            try
            {
                // Setting CutCopyMode to the enum's default, zero, cancels any pending cut or copy
                // before completion. A failure is only logged.
                ExcelApp.CutCopyMode = default(XlCutCopyMode);
            }
            catch (Exception ex) { AddinManager.Logger.AddException("beforeComplete()", ex); }
        }

        bool isProgressVisible()
        {
            int masterRowsCount = 0;
            int lookupRowsCount = 0;
            ExcelHelper.GetMetric(MasterTable.Selection, (row, col, rowCount, colCount) => masterRowsCount = rowCount);
            ExcelHelper.GetMetric(LookupTable.Selection, (row, col, rowCount, colCount) => lookupRowsCount = rowCount);

            // The progress display is used when either selection has more than 1000 rows. For
            // example, 1001 master rows and 10 lookup rows give true, while exactly 1000 rows in
            // each gives false.
            return masterRowsCount > 1000 || lookupRowsCount > 1000;
        }
        #endregion

        internal void SetError(string err)
        {
            errorMsg = err;
        }

        #endregion

        #region properties

        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    partial class WorkbookInfo
    {
        _Excel._Workbook workBook;

    }

    [System.Runtime.InteropServices.ComVisible(false)]
    partial class SheetInfo
    {
        /// <summary>
        /// workSheet is the sheet being tracked; backupSheet is the copy set by
        /// CreateBackupWorksheet.
        /// </summary>
        _Excel._Worksheet workSheet;
        _Excel._Worksheet backupSheet;

        /// <summary>
        /// The callback records whether the backup went into a new workbook, keeps the copied
        /// sheet, and reselects the saved selection on it. If the backup fails, the user is warned
        /// and can choose OK to continue (true) or Cancel (false).
        /// </summary>
        internal bool CreateBackupWorksheet(_Excel._Application xlApp)
        {
            if (!ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(workSheet, true, (newSheet, newBookCreated) =>
            {
                backupNewBook = newBookCreated;
                backupSheet = newSheet as _Excel._Worksheet;
                if (!String.IsNullOrEmpty(selectionAddress))
                {
                    _Excel.Range selRange = null;
                    // Range[] takes A1 text, so an address saved while R1C1 style is active is
                    // first converted from R1C1 to A1.
                    if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1)
                        selRange = backupSheet.Range[selectionAddress];
                    else
                        selRange = backupSheet.Range[ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertFormulaLocal(selectionAddress, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1)];
                    if (selRange != null)
                    {
                        ExcelHelper.ActivateRange(selRange);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selRange);
                    }
                }

                return false;
            }))
            {
                return Common.Messages.ShowWarning(AddinImages.merge_tables_all_16_64, ObroVik.AddIns.Templates.Localization.messages.ErrorCopyWorksheetFormat1, Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel) == DialogResult.OK;
            }
            return true;
        }

        /// <summary>
        /// Reselects the saved address on the original sheet, using the same A1 or R1C1 handling as
        /// the backup. It does nothing when no address is saved or no sheet is set.
        /// </summary>
        internal void RestoreSelection(_Excel._Application xlApp)
        {
            if (!String.IsNullOrEmpty(selectionAddress))
            {
                if (workSheet != null)
                {
                    _Excel.Range selRange = null;
                    if (xlApp.ReferenceStyle == XlReferenceStyle.xlA1)
                        selRange = workSheet.Range[selectionAddress];
                    else
                        selRange = workSheet.Range[ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertFormulaLocal(selectionAddress, XlReferenceStyle.xlR1C1, XlReferenceStyle.xlA1)];
                    if (selRange != null)
                    {
                        ExcelHelper.ActivateRange(selRange);
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(selRange);
                    }
                }
            }
        }

        void getMetrics()
        {
            if (workSheet != null)
                ExcelHelper.GetSheetMetrics(workSheet, (rows, cols, usedRows, usedCols) =>
                {
                    // Free space is the sheet's capacity minus its used extent. For example,
                    // 1048576 rows with 100 used gives 1048476. updateMetrics marks the new values
                    // as computed.
                    availableRows = rows - usedRows;
                    availableColumns = cols - usedCols;
                    updateMetrics = true;
                });
        }

    }
}
