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
    class ActionProcess
    {
        #region Singleton
        static ActionProcess instance;
        internal static ActionProcess Instance
        {
            get
            {
                // Created on first access. Dispose does not clear the instance, so per-run state
                // is reset through Initialize.
                if (instance == null)
                    instance = new ActionProcess();
                return instance;
            }
        }
        #endregion

        _Excel._Application xlApp;
        List<WorkbookInfo> workBooks;
        MergeTable masterTable;
        MergeTable lookupTable;
        MergeSettings mergeSettings;
        MergeStatistic statistic;
        bool cancelByUser = false;
        string errorMsg = String.Empty;

        ActionProcess() { }
        #region utilities
        /// <summary>
        /// Selection must be restored before masterTable is cleared, because restoreSelection reads
        /// masterTable.SheetInfo.
        /// </summary>
        internal void Dispose()
        {
            restoreSelection();

            // This goes through the Workbooks setter, which disposes every WorkbookInfo and so
            // releases their workbook and sheet COM objects.
            Workbooks = null;
            if (masterTable != null)
            {
                masterTable.Dispose();
                masterTable = null;
            }
            if (lookupTable != null)
            {
                lookupTable.Dispose();
                lookupTable = null;
            }

            mergeSettings = null;
        }

        internal void Initialize()
        {
            cancelByUser = false;
            errorMsg = String.Empty;
            statistic = new MergeStatistic();
        }


        /// <summary>
        /// A sheet missing from the cached list is appended so that GetSheetInfo can find it later.
        /// </summary>
        internal void InitializeMasterTable(ObroVik.AddIns.Controllers.SelectRangeControllerItem controllerItem)
        {
            _Excel.Workbook wbook = controllerItem.SelectedRange.GetWorkbook();
            WorkbookInfo bookInfo = Workbooks.FirstOrDefault(item => item.Workbook == wbook);
            List<SheetInfo> shInfoList = bookInfo.WorkSheets;
            _Excel.Worksheet wsheet = controllerItem.SelectedRange.GetWorksheet();
            SheetInfo sheetInfo = shInfoList.FirstOrDefault(item => item.WorkSheet == wsheet);
            if (sheetInfo == null)
                bookInfo.WorkSheets.Add(sheetInfo = new SheetInfo(bookInfo, wsheet));
            masterTable = new MasterMergeTable(sheetInfo);
        }

        internal void SetLookupTable(SheetInfo si, ObroVik.AddIns.Controllers.SelectRangeControllerItem controllerItem)
        {
            // A table is rebuilt only when a different sheet is chosen; picking the same sheet
            // keeps the current table and leaves the controller untouched.
            if (lookupTable != null && si != lookupTable.SheetInfo)
            {
                lookupTable.Dispose();
                lookupTable = null;
            }


            if (lookupTable == null)
            {
                // The book and then the sheet are activated so that Application.Selection below
                // refers to the lookup sheet's window.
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
                    xlRange = ObroVik.AddIns.XL.adxExcelUtils.Application.Selection;
                    if (xlRange != null && xlRange is _Excel.Range)
                    {
                        sheet = (xlRange as _Excel.Range).Worksheet;
                        // The current selection is used only when it lies on the lookup sheet;
                        // otherwise the top-left cell of the used range is used instead.
                        if (adxWorksheetUtils.SameWorksheet(sheet as _Excel.Worksheet, si.WorkSheet as _Excel.Worksheet))
                            address = ObroVik.AddIns.Controllers.RangeWrapper.GetRangeAddress(xlRange as _Excel.Range);
                    }
                    if (String.IsNullOrEmpty(address))
                    {
                        usedRange = si.WorkSheet.UsedRange;
                        xlRange = usedRange.Cells[1, 1];
                        address = ObroVik.AddIns.Controllers.RangeWrapper.GetRangeAddress(xlRange as _Excel.Range);
                    }
                }
                catch (Exception) { }
                finally
                {
                    // Every interim COM reference is released here, including the range taken from
                    // Application.Selection.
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


                lookupTable = new LookupMergeTable(si);

                if (!String.IsNullOrEmpty(address))
                    controllerItem.Reset(address);
                else
                    controllerItem.Reset((string)null);

                // Settings built for the previous lookup columns are dropped, and the
                // MergeSettings property rebuilds them on next access.
                mergeSettings = null;
            }
        }

        /// <summary>
        /// Returns false when the address cannot be resolved or a launch check fails. With hidden
        /// set, the table is not activated after a successful update.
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
                // The address is widened to the surrounding table. The original range is released
                // only when a different object comes back, because the same object may be returned
                // and kept.
                tableRange = ObroVik.AddIns.XL.ExcelAutoSelect.GetTableRange(ExcelApp, xlRange);
                if (tableRange != xlRange)
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlRange);
            }

            if (tableRange != null)
            {
                // The master table must have more than one cell, be two-dimensional, have a header
                // row and sit on an unprotected sheet, since Update writes to it. The lookup table
                // only needs a header row.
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

            return noError;
        }


        internal void SelectRange(MergeTable table, string message, IntPtr ownerHandle)
        {
            _Excel.Range selRange = ObroVik.AddIns.XL.SelectRangeDialog.Show(table != null ? table.Selection : null, message, ObroVik.AddIns.XLMergeTables.Localization.strings.ProductNameShort, ownerHandle,
                                                                            ObroVik.AddIns.XL.SelectRangeDialog.Options.SingleCell |
                                                                            ObroVik.AddIns.XL.SelectRangeDialog.Options.SelectWholeColumns
                                                                          );
            if (selRange != null)
            {
                // The range is passed on as an address because TryUpdateSelection resolves and
                // expands its own range, so selRange can be released right after.
                TryUpdateSelection(ExcelHelper.GetAddressLocal(ExcelApp, selRange, true), table.IsMaster, null);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(selRange);
            }
        }

        internal void Run()
        {
            // If the backup is refused or fails, the merge does not run at all.
            bool backupCopy = createBackup();
            if (backupCopy)
            {
                // The ProgressValueArgs overload of Run is the one executed by the progress
                // dialog. Any result other than OK is reported as a user cancel.
                DialogResult dlgRes = ObroVik.AddIns.Templates.ProgressForm.DialogExecuteThread(Run, isProgressVisible(), null, Localization.strings.ProductNameShort);
                if (dlgRes != DialogResult.OK)
                    Common.Messages.ShowInformation(AddinImages.merge_tables_all_16_64, Localization.messages.msgCancelByUser, Localization.strings.ProductNameShort);
            }
        }

        internal void Run(ObroVik.AddIns.Templates.ProgressValueArgs e)
        {
            ProgressEvent mainEvent = new ProgressEvent(e);
            // Four child progress stages follow (master read, lookup read, join, update), one
            // GetChild call each, so the count must change if a stage is added or removed.
            mainEvent.UpdateCount = 4;
            // Screen updating is turned off and calculation set to manual while sheets are read
            // and written. The previous calculation mode is saved so the finally block can restore
            // it.
            ExcelApp.ScreenUpdating = false;
            XlCalculation calcMode = ExcelApp.Calculation;
            ExcelApp.Calculation = XlCalculation.xlCalculationManual;

            try
            {
                Clipboard.Clear();
                // The report stays off unless Update finishes, so a cancel, an exception or
                // PrepareData returning false all end with no statistics shown.
                statistic.EnableReport = false;

                // Getting data from master table
                mainEvent.UpdateText(String.Format(Localization.ui.prGetDataFromExcel, MasterTable.ToString()));
                // The master filter is toggled on for reading and always toggled off again in
                // finally. The lookup filter is only toggled off.
                MasterTable.ToggleFilter(true);
                MasterTable.GetData(mainEvent.GetChild());
                // An early return still passes through finally, so the Excel state is restored on
                // cancel.
                if (mainEvent.Cancel) return;

                // Getting data from lookup table
                mainEvent.UpdateText(String.Format(Localization.ui.prGetDataFromExcel, LookupTable.ToString()));
                LookupTable.ToggleFilter(false);
                LookupTable.GetData(mainEvent.GetChild());
                if (mainEvent.Cancel) return;

                if (MasterTable.PrepareData(null))
                {

                    // Join query results
                    mainEvent.UpdateText(Localization.ui.prJoin);
                    MasterTable.Join(LookupTable, mainEvent.GetChild());
                    if (mainEvent.Cancel) return;

                    // Release
                    MasterTable.ReleaseSearchResources();
                    LookupTable.ReleaseSearchResources();
                    Utils.ReleaseMemory();

                    // Update worksheet data
                    mainEvent.UpdateText(Localization.ui.prUpdateTables);
                    MasterTable.Update(LookupTable, mainEvent.GetChild(), null);
                    statistic.EnableReport = true;
                }
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("Run()", ex);
                statistic.EnableReport = false;
                // The message is limited through LineToText with 64. An out-of-memory error is
                // replaced by a localized message.
                errorMsg = Utils.LineToText(ex.Message, 64);
                if (ex is OutOfMemoryException)
                    errorMsg = Localization.messages.msgOutOfmemory;
            }
            finally
            {
                // This nested try/finally makes sure that calculation mode and screen updating are
                // restored even if a cleanup step throws.
                try
                {
                    // Release
                    MasterTable.ReleaseColumns();
                    MasterTable.ToggleFilter(false);
                    // The backup is kept only when the master data actually changed, so a cancel
                    // or failure before any write also removes it.
                    if (!MasterTable.DataChanged)
                        removeBackup();
                    mainEvent.UpdateText(Localization.ui.prFinish);
                }
                finally
                {
                    // The cancel flag is copied here for RunCompleted, where a non-empty errorMsg
                    // still takes precedence over it.
                    cancelByUser = mainEvent.Cancel;
                    beforeComplete();

                    Utils.ReleaseMemory();

                    xlApp.Calculation = calcMode;
                    ExcelApp.ScreenUpdating = true;
                }
            }
        }

        internal bool CheckOutsideData()
        {
            return masterTable.CheckOutsideData();
        }

        internal void CheckNeedUpdateAction(Action<bool> action)
        {
            // When unmatching items exist the action gets false at once. Otherwise it gets true
            // only after the optional warning is confirmed, so Cancel means the action is never
            // called.
            bool unmatchingExists = this.mergeSettings.UnmatchingExists();
            if (action != null)
            {
                if (unmatchingExists)
                    action(false);
                else
                {
                    DialogResult dlgRes = DialogResult.OK;
                    if (Options.Instance.AllUpdatingColumnsWarning)
                    {
                        bool doNotShow = false;
                        dlgRes = Common.Messages.ShowWarning(AddinImages.merge_tables_all_16_64, Localization.messages.msgAllUpdatingColumnsAreSelected, Localization.strings.ProductNameShort,
                                                           MessageBoxButtons.OKCancel, ObroVik.AddIns.Templates.Localization.ui.DoNotShowThisMessageAgain, ref doNotShow);
                        // Ticking "do not show" turns the warning off for later runs.
                        Options.Instance.AllUpdatingColumnsWarning = !doNotShow;
                    }

                    if (dlgRes == DialogResult.OK)
                        action(true);
                }
            }
        }

        internal DialogResult CheckBackupCopy()
        {
            // This always answers No.
            return DialogResult.No;
        }

        /// <summary>
        /// Compares COM wrappers by reference, searches only the cached entries, and returns null
        /// when the sheet is not found.
        /// </summary>
        internal SheetInfo GetSheetInfo(_Excel.Worksheet wsheet)
        {
            SheetInfo sheetInfo = null;
            foreach (WorkbookInfo bookInfo in workBooks)
            {
                foreach (SheetInfo si in bookInfo.WorkSheets)
                {
                    if (si.WorkSheet == wsheet)
                    {
                        sheetInfo = si;
                        break;
                    }
                }
                if (sheetInfo != null)
                    break;
            }

            return sheetInfo;
        }

        /// <summary>
        /// An error message wins over the statistics. A user cancel with no error shows nothing.
        /// </summary>
        internal void RunCompleted()
        {
            if (!String.IsNullOrEmpty(errorMsg))
                Common.Messages.ShowInformation(AddinImages.merge_tables_all_16_64, errorMsg, Localization.strings.ProductNameShort);
            else if (!cancelByUser)
            {
                Statistic.Show();
                new Common.AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), Common.AdxThreadInfoCheck.DialogueMode.Remind, Common.DisplayModeParameters.Instance, true);
            }
        }

        #region private
        /// <summary>
        /// Returns true when backups are off, so Run proceeds. The status bar text is saved and put
        /// back in finally.
        /// </summary>
        bool createBackup()
        {
            ExcelApp.ScreenUpdating = false;
            object oldStatus = ExcelApp.StatusBar;
            ExcelApp.StatusBar = Localization.ui.prCreateBackup;
            try
            {
                if (!Options.Instance.BackupChecked)
                    return true;
                if (Options.Instance.BackupAction == ObroVik.AddIns.AdxControls.AutoBackupActions.baBackupBook)
                    return Common.AutoBackup.CreateBackup(null, Localization.ui.ribbonButtonCaption, MasterTable.SheetInfo.WorkSheet as Worksheet, AddinImages.merge_tables_all_16_64, Localization.strings.ProductNameShort);
                else
                    return Options.Instance.BackupChecked ? MasterTable.SheetInfo.CreateBackupWorksheet(ExcelApp) : true;
            }
            finally
            {
                ExcelApp.ScreenUpdating = true;
                ExcelApp.StatusBar = oldStatus;
            }
        }

        void restoreSelection()
        {
            ExcelApp.ScreenUpdating = false;
            try
            {
                if (masterTable != null && masterTable.SheetInfo != null)
                    masterTable.SheetInfo.RestoreSelection(ExcelApp);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so Dispose can go on releasing COM objects.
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
                // Resetting CutCopyMode clears Excel's copy mode, matching the Clipboard.Clear
                // call at the start of Run.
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

            // The progress dialog is shown only above 1000 rows in either table: 1000 rows shows
            // none, 1001 shows it.
            return masterRowsCount > 1000 || lookupRowsCount > 1000;
        }
        #endregion

        internal void SetError(string err)
        {
            errorMsg = err;
        }

        internal event Action<MergeTable> SelectionChanged;
        internal void DoSelectionChanged(MergeTable table)
        {
            if (SelectionChanged != null)
                SelectionChanged(table);
            // Chosen matching, updating and add columns are cleared because a new range may have
            // different columns. The MergeSettings property creates settings if needed.
            this.MergeSettings.MatchingItems = null;
            this.MergeSettings.UpdatingItems = null;
            this.MergeSettings.AddItems = null;
        }

        #endregion

        #region properties
        internal _Excel._Application ExcelApp
        {
            get { return xlApp; }
            set { xlApp = value; }
        }

        /// <summary>
        /// Open workbooks are enumerated once and cached, so books opened later stay missing until
        /// the list is reset.
        /// </summary>
        internal List<WorkbookInfo> Workbooks
        {
            get
            {
                if (workBooks == null)
                {
                    workBooks = new List<WorkbookInfo>();
                    ExcelHelper.EnumWorkbooks(xlApp, wb => workBooks.Add(new WorkbookInfo(wb)));
                }
                return workBooks;
            }
            set
            {
                if (workBooks != null)
                    workBooks.ForEach(wb => wb.Dispose());
                workBooks = value;
            }
        }

        internal MergeTable MasterTable
        {
            get { return masterTable; }
        }

        internal MergeTable LookupTable
        {
            get { return lookupTable; }
        }

        internal MergeSettings MergeSettings
        {
            get
            {
                if (mergeSettings == null)
                    mergeSettings = new MergeSettings(this);
                return mergeSettings;
            }
        }

        internal MergeExpression MatchColumnExpression
        {
            get
            {
                MergeSettingsItems setItems = mergeSettings.MatchingItems;
                // Returns null when no items are set.
                if (setItems == null) return null;
                return setItems.Expression;
            }
        }

        internal MergeExpression UpdateColumnExpression
        {
            get
            {
                MergeSettingsItems setItems = mergeSettings.UpdatingItems;
                if (setItems == null) return null;
                return setItems.Expression;
            }
        }

        internal MergeExpression AddColumnExpression
        {
            get
            {
                MergeSettingsItems setItems = mergeSettings.AddItems;
                if (setItems == null) return null;
                return setItems.Expression;
            }
        }

        internal MergeStatistic Statistic
        {
            get { return statistic; }
        }
        #endregion
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    class WorkbookInfo
    {
        _Excel._Workbook workBook;
        List<SheetInfo> workSheets;
        internal _Excel._Workbook Workbook
        {
            get { return workBook; }
        }

        internal WorkbookInfo(_Excel._Workbook book)
        {
            workBook = book;
        }

        /// <summary>
        /// Releases the workbook wrapper and disposes each SheetInfo.
        /// </summary>
        internal void Dispose()
        {
            if (workBook != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(workBook);
            if (workSheets != null)
            {
                workSheets.ForEach(shInfo => shInfo.Dispose());
                workSheets = null;
            }
        }

        internal SheetInfo GetSelectedSheet()
        {
            SheetInfo sInfo = null;
            ExcelHelper.GetActiveSheet(workBook, ws =>
            {
                // Yields null when the active sheet is not in the tracked list.
                sInfo = workSheets.FirstOrDefault(si => si.WorkSheet == ws);
            });
            return sInfo;
        }
        internal void Activate()
        {
            if (workBook != null)
                adxWorkbookUtils.OpenMinimizedWindow(workBook);
            SheetInfo sInfo = GetSelectedSheet();
            if (sInfo != null)
                sInfo.Activate();
        }

        internal List<SheetInfo> WorkSheets
        {
            get
            {
                if (workSheets == null)
                {
                    workSheets = new List<SheetInfo>();
                    ExcelHelper.EnumWorksheets(workBook, (sheet) => workSheets.Add(new SheetInfo(this, sheet)));
                }

                return workSheets;
            }
        }
    }

    /// <summary>
    /// Wraps one worksheet: the cached protection state, the backup copy and the stored selection
    /// address.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class SheetInfo
    {
        _Excel._Worksheet workSheet;
        WorkbookInfo owner;
        bool? isProtected;
        bool backupNewBook = false;
        _Excel._Worksheet backupSheet;
        XlEnableSelection enableSelection;

        internal _Excel._Worksheet WorkSheet
        {
            get
            {
                return workSheet;
            }
        }

        /// <summary>
        /// A successful read is cached. A failed read returns false without caching, so it is tried
        /// again next time.
        /// </summary>
        internal bool IsProtected
        {
            get
            {
                try
                {
                    if (!isProtected.HasValue && workSheet != null)
                        isProtected = workSheet.ProtectContents;
                    return isProtected.HasValue ? isProtected.Value : false;
                }
                catch { return false; }
            }
        }

        internal WorkbookInfo BookInfo
        {
            get { return owner; }
        }

        /// <summary>
        /// These defaults apply until getMetrics succeeds. A value assigned to AvailableRows is
        /// overwritten by the next read unless metrics are already loaded.
        /// </summary>
        int availableRows = 65536;
        int availableColumns = 256;
        bool updateMetrics = false;
        internal int AvailableRows
        {
            get
            {
                if (!updateMetrics)
                    getMetrics();
                return availableRows;
            }
            set { availableRows = value; }
        }

        internal int AvailableColumns
        {
            get
            {
                if (!updateMetrics)
                    getMetrics();
                return availableColumns;
            }
        }

        string selectionAddress = String.Empty;
        internal SheetInfo(WorkbookInfo wbInfo, _Excel._Worksheet sheet)
        {
            owner = wbInfo;
            workSheet = sheet;
            // The original EnableSelection is captured here, before EnableSelection() changes it,
            // so Dispose can restore it.
            enableSelection = workSheet.EnableSelection;
        }

        internal void Activate()
        {
            if (owner != null && owner.Workbook != null)
                adxWorkbookUtils.OpenMinimizedWindow(owner.Workbook);
            if (workSheet != null)
                workSheet.Activate();
        }

        internal void EnableSelection()
        {
            // This is changed only on protected sheets, matching Dispose, which restores it only
            // when the sheet is protected.
            if (IsProtected && workSheet != null)
                workSheet.EnableSelection = XlEnableSelection.xlNoRestrictions;
        }

        internal bool CreateBackupWorksheet(_Excel._Application xlApp)
        {
            if (!ObroVik.AddIns.XL.adxExcelUtils.BackupWorksheet(workSheet, true, (newSheet, newBookCreated) =>
            {
                backupNewBook = newBookCreated;
                backupSheet = newSheet as _Excel._Worksheet;
                if (!String.IsNullOrEmpty(selectionAddress))
                {
                    _Excel.Range selRange = null;
                    // The stored address uses the application's reference style, so an R1C1
                    // address is converted to A1 before it is used in Range[].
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
                // When the backup fails the user may choose to continue; OK returns true and the
                // merge runs without a backup.
                return Common.Messages.ShowWarning(AddinImages.merge_tables_all_16_64, ObroVik.AddIns.Templates.Localization.messages.ErrorCopyWorksheetFormat1, Localization.strings.ProductNameShort, MessageBoxButtons.OKCancel) == DialogResult.OK;
            }
            return true;
        }

        internal void RemoveBackup()
        {
            _Excel._Application bookApp = ActionProcess.Instance.ExcelApp;
            // Alerts are off so that Delete and Close do not prompt the user. They are turned back
            // on in finally.
            bookApp.DisplayAlerts = false;

            try
            {
                if (backupSheet != null)
                {
                    if (backupNewBook)
                    {
                        _Excel._Workbook bookInfo = backupSheet.Parent as _Excel._Workbook;
                        if (bookInfo != null)
                        {
                            // The sheet reference is released before its new book is closed
                            // without saving. A sheet deleted in the same book keeps its reference
                            // until Dispose.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(backupSheet);
                            backupSheet = null;
                            bookInfo.Close(false);
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(bookInfo);
                        }
                    }
                    else
                        backupSheet.Delete();
                }
            }
            finally
            {
                bookApp.DisplayAlerts = true;
            }
        }

        internal void StoreSelection(_Excel._Application xlApp)
        {
            // Only the first selection is kept; later calls do not overwrite it.
            if (String.IsNullOrEmpty(selectionAddress))
            {
                _Excel.Range selRange = xlApp.Selection as _Excel.Range;
                if (selRange != null)
                {
                    selectionAddress = ExcelHelper.GetAddressLocal(xlApp, selRange, false);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(selRange);
                }
            }
        }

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
                    // Free space is the total minus the used part, e.g. 65536 rows with 100 used
                    // leaves 65436.
                    availableRows = rows - usedRows;
                    availableColumns = cols - usedCols;
                    updateMetrics = true;
                });
        }

        internal void Dispose()
        {
            if (workSheet != null)
            {
                // Selection rights are restored before the sheet's COM object is released.
                if (IsProtected)
                    workSheet.EnableSelection = enableSelection;
                System.Runtime.InteropServices.Marshal.ReleaseComObject(workSheet);
            }
            if (backupSheet != null)
                System.Runtime.InteropServices.Marshal.ReleaseComObject(backupSheet);
        }
    }
}
