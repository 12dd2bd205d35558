/*
 * Coordinates a merge of two Excel tables for one shared instance, holding the master and lookup
 * tables, wrappers for the open workbooks, merge settings and run statistics. Initialize builds
 * the master table from the auto-detected selection, SetLookupTable chooses the lookup table, and
 * Run executes the merge through a progress dialog in four stages: backup, read both tables, join,
 * then update. RunCompleted afterwards reports either the captured error text or the statistics,
 * and Dispose restores sheet selections and releases the tables and workbook wrappers. Excel
 * screen updating and calculation mode are suspended during a run and restored in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.XLMergeTables.Localization;

namespace ObroVik.AddIns.XLMergeTables {
    internal partial class ActionProcess {
        /// <summary>
        /// Lazily creates the instance on first access; because the constructor is private, this
        /// property is the only way to obtain one.
        /// </summary>
        internal static ActionProcess Instance {
            get {
                if (instance == null) {
                    instance = new ActionProcess();
                }
                return instance;
            }
        }

        /// <summary>
        /// Filled lazily by the Workbooks property; GetActiveWorkbook and GetSheetInfo search this
        /// list directly.
        /// </summary>
        List<WorkbookInfo> workBooks;
        MergeTable masterTable;
        MergeTable lookupTable;
        MergeSettings mergeSettings;
        MergeStatistic statistic;
        bool isProtectedSheet;
        /// <summary>
        /// Set at the end of Run, read by RunCompleted and reset by Initialize.
        /// </summary>
        bool cancelByUser;
        /// <summary>
        /// An empty value means the last run ended without an exception; RunCompleted shows any
        /// other value instead of the statistics.
        /// </summary>
        string errorMsg = string.Empty;
        static ActionProcess instance;
        /// <summary>
        /// Backing delegate for the SelectionChanged event, invoked by DoSelectionChanged.
        /// </summary>
        Action<MergeTable> selectionChanged;

        ActionProcess() {
        }

        /// <summary>
        /// Selections are restored first because RestoreSelection reads the tables' SheetInfo
        /// before they are disposed; assigning null to Workbooks disposes every wrapper through the
        /// setter.
        /// </summary>
        internal void Dispose() {
            RestoreSelection();

            Workbooks = null;
            
            if (masterTable != null) {
                masterTable.Dispose();
                masterTable = null;
            }

            if (lookupTable != null) {
                lookupTable.Dispose();
                lookupTable = null;
            }

            mergeSettings = null;
        }

        /// <summary>
        /// Resets per-run state, then replaces the master table only when the selection's workbook
        /// has a wrapper in the list; a sheet wrapper is added when missing so GetSheetInfo can
        /// find it later.
        /// </summary>
        internal void Initialize() {
            cancelByUser = false;
            errorMsg = string.Empty;
            statistic = new MergeStatistic();

            // Reading the property here fills the list on first use, before the callback searches
            // it.
            var books = Workbooks;

            var selection = ExcelAutoSelect.GetTableRange(ExcelApp);

            ExcelHelper.GetWorkbook(selection, (wbook, wsheet) => {
                var wookBook = books.FirstOrDefault(item => item.Workbook == wbook);

                if (wookBook != null) {
                    var arrWorksheets = wookBook.WorkSheets;
                    var sheetInfo = arrWorksheets.FirstOrDefault(item => item.WorkSheet == wsheet);

                    if (sheetInfo == null) {
                        arrWorksheets.Add(sheetInfo = new SheetInfo(wookBook, wsheet));
                    }

                    if (masterTable != null) {
                        masterTable.Dispose();
                    }

                    masterTable = new MasterMergeTable(sheetInfo);
                    isProtectedSheet = sheetInfo.IsProtected;
                }
            });

            // The selection is assigned after the callback so it lands on the table just created.
            MasterTable.Selection = selection;
            MasterTable.InitSelection();
        }

        /// <summary>
        /// Keeps the current lookup table when the same sheet is chosen again; a new table clears
        /// mergeSettings so the MergeSettings property builds a fresh one on next access.
        /// </summary>
        internal void SetLookupTable(SheetInfo si) {
            if (lookupTable != null && si != lookupTable.SheetInfo) {
                lookupTable.Dispose();
                lookupTable = null;
            }

            if (lookupTable == null) {
                lookupTable = new LookupMergeTable(si);
                lookupTable.Activate();
                lookupTable.InitSelection();
                mergeSettings = null;
            }
        }

        /// <summary>
        /// Returns null when the active workbook has no matching wrapper in the list.
        /// </summary>
        internal WorkbookInfo GetActiveWorkbook() {
            WorkbookInfo result = null;
            ExcelHelper.GetActiveWorkbook(ExcelApp, (wb) => {
                result = workBooks.FirstOrDefault(bi => bi.Workbook == wb);
            });

            return result;
        }

        /// <summary>
        /// Runs the worker overload through the progress dialog; any result other than OK,
        /// including cancellation, shows the cancel message.
        /// </summary>
        internal void Run() {
            if (ProgressForm.DialogExecuteThread(Run, IsProgressVisible(), null, DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName, strings.ProductNameShort) != DialogResult.OK) {
                Messages.ShowInformation(messages.msgCancelByUser, strings.ProductNameShort);
            }
        }

        internal void Run(ProgressValueArgs e) {
            var events = new ProgressEvent(e);
            events.UpdateCount = 4;

            // The previous calculation mode is saved so the outer finally can restore it even
            // after an early return or an exception.
            ExcelApp.ScreenUpdating = false;
            var oldCalculation = ExcelApp.Calculation;
            ExcelApp.Calculation = Excel.XlCalculation.xlCalculationManual;

            // The inner try turns exceptions into errorMsg and cleans up the master table; the
            // outer finally always records the cancel flag and restores Excel settings, including
            // after the early returns on cancel.
            try {
                try {
                    events.UpdateText(string.Format(ui.prCreateBackup, MasterTable.ToString()));
                    // When the backup fails, no stage runs, but both finally blocks still execute.
                    if (CreateBackup()) {
                        #region Get Data
                        // The report stays disabled unless the update stage completes, so a
                        // cancelled, failed or unprepared run produces no statistics report.
                        statistic.EnableReport = false;
                        events.UpdateText(string.Format(ui.prGetDataFromExcel, MasterTable.ToString()));
                        MasterTable.ToggleFilter(true);
                        MasterTable.GetData(events.GetChild());
                        // Returning here still runs both finally blocks, so filters are reset and
                        // cancelByUser is recorded.
                        if (events.Cancel) {
                            return; 
                        }

                        events.UpdateText(string.Format(ui.prGetDataFromExcel, LookupTable.ToString()));
                        LookupTable.ToggleFilter(false);
                        LookupTable.GetData(events.GetChild());
                        if (events.Cancel) {
                            return;
                        }
                        #endregion

                        #region Prepare Data
                        // When PrepareData returns false, join and update are skipped with no
                        // error text, leaving the report disabled.
                        if(MasterTable.PrepareData(null)) {
                        #endregion

                        #region Join
                            events.UpdateText(ui.prJoin);
                            MasterTable.Join(LookupTable, events.GetChild());
                            if (events.Cancel) {
                                return;
                            }

                            // Search resources are released once the join is done and before the
                            // update, lowering memory use for the write stage.
                            MasterTable.ReleaseSearchResources();
                            LookupTable.ReleaseSearchResources();
                            Utils.ReleaseMemory();
                        #endregion

                        #region Update
                            events.UpdateText(ui.prUpdateTables);
                            MasterTable.Update(LookupTable, events.GetChild(), null);
                        #endregion

                            statistic.EnableReport = true;
                        }
                    }
                } catch (Exception ex) {
                    statistic.EnableReport = false;

                    // The exception text, passed through Utils.LineToText with 64, becomes the
                    // message RunCompleted shows.
                    errorMsg = Utils.LineToText(ex.Message, 64);

                    // Out-of-memory errors use the localized message instead of the exception
                    // text.
                    if (ex is OutOfMemoryException) {
                        errorMsg = messages.msgOutOfmemory;
                    }
                } finally {
                    MasterTable.ReleaseColumns();
                    MasterTable.ToggleFilter(false);

                    // The backup is kept only if the master data changed, which also covers a
                    // failure after a partial update.
                    if (!MasterTable.DataChanged) {
                        RemoveBackup();
                    }

                    events.UpdateText(ui.prFinish);
                }
            } finally {
                cancelByUser = events.Cancel;
                // Activates the master sheet and clears Excel's cut/copy mode before control
                // returns.
                BeforeComplete();
                Utils.ReleaseMemory();

                xlApp.Calculation = oldCalculation;
                ExcelApp.ScreenUpdating = true;
            }
        }

        internal bool CheckOutsideData() {
            return masterTable.CheckOutsideData();
        }

        internal bool CheckIsProtected() {
            bool result = false;
            ExcelHelper.GetActiveWorkbook(xlApp, (wb) => {
                result = false;
            });
            return result;
        }

        /// <summary>
        /// When MergeSettings reports unmatching items, the action gets false at once with no
        /// warning; otherwise it gets true only after OK, and on Cancel it is never called. Ticking
        /// the do-not-show box turns the warning option off.
        /// </summary>
        internal void CheckNeedUpdateAction(Action<bool> action) {
            var onlyAdd = mergeSettings.UnmatchingExists();
            if (action != null) {
                if (onlyAdd) {
                    action(false);
                    return;
                }
                DialogResult dr = DialogResult.OK;
                if (Options.Instance.AllUpdatingColumnsWarning) {
                    bool isChecked = false;
                    dr = Messages.ShowWarning(MtwWizard.Instance, messages.msgAllUpdatingColumnsAreSelected,
                        strings.ProductNameShort, MessageBoxButtons.OKCancel,
                        Templates.Localization.ui.DoNotShowThisMessageAgain, ref isChecked);
                    Options.Instance.AllUpdatingColumnsWarning = !isChecked;
                }
                if (dr == DialogResult.OK) {
                    action(true);
                }
            }

        }

        internal DialogResult CheckBackupCopy() {
            DialogResult result = DialogResult.No;
            return result;
        }

        /// <summary>
        /// Returns the first sheet wrapper whose worksheet compares equal, or null when none
        /// matches in any workbook.
        /// </summary>
        internal SheetInfo GetSheetInfo(Excel.Worksheet wsheet) {
            SheetInfo result = null;
            foreach (var item in workBooks) {
                foreach (var wsi in item.WorkSheets) {
                    if (wsi.WorkSheet == wsheet) {
                        result = wsi;
                        break;
                    }
                }
                if (result != null) {
                    break;
                }
            }
            return result;
        }

        internal void GetApplication(Action<Excel.Application> action) {
            if (xlApp != null && action != null) {
                action(xlApp.Application);
            }
        }

        internal event Action<MergeTable> SelectionChanged { add { selectionChanged += value; } remove { selectionChanged -= value; } }

        internal Excel._Application ExcelApp {
            get {
                return xlApp;
            }
            set {
                xlApp = value;
            }
        }

        /// <summary>
        /// The getter enumerates open workbooks only while the list is null; the setter disposes
        /// the current wrappers before replacing the list.
        /// </summary>
        internal List<WorkbookInfo> Workbooks {
            get {
                if (workBooks == null) {
                    workBooks = new List<WorkbookInfo>();
                    ExcelHelper.EnumWorkbooks(xlApp, wb => workBooks.Add(new WorkbookInfo(wb)));
                }
                return workBooks;
            }
            set {
                if (workBooks != null) {
                    workBooks.ForEach(wb => wb.Dispose());
                }
                workBooks = value;
            }
        }

        internal MergeTable MasterTable {
            get { return masterTable; }
        }

        internal MergeTable LookupTable {
            get { return lookupTable; }
        }

        /// <summary>
        /// Created on demand with a reference to this instance; SetLookupTable clears it so the
        /// next access rebuilds it.
        /// </summary>
        internal MergeSettings MergeSettings {
            get {
                if (mergeSettings == null) {
                    mergeSettings = new MergeSettings(this);
                }
                return mergeSettings;
            }
        }

        /// <summary>
        /// This and the next two properties read the mergeSettings field directly, so they expect
        /// MergeSettings to have been accessed first.
        /// </summary>
        internal MergeExpression MatchColumnExpression {
            get {
                var mergeSettingItems = mergeSettings.MatchingItems;
                if (mergeSettingItems == null) {
                    return null;
                }
                return mergeSettingItems.Expression;
            }
        }

        internal MergeExpression UpdateColumnExpression {
            get {
                var mergeSettingItems = mergeSettings.UpdatingItems;
                if (mergeSettingItems == null) {
                    return null;
                }
                return mergeSettingItems.Expression;
            }
        }

        internal MergeExpression AddColumnExpression {
            get {
                var mergeSettingItems = mergeSettings.AddItems;
                if (mergeSettingItems == null) {
                    return null;
                }
                return mergeSettingItems.Expression;
            }
        }

        internal MergeStatistic Statistic {
            get { return statistic; }
        }

        /// <summary>
        /// Restores the lookup sheet before the master sheet; exceptions are ignored and screen
        /// updating is always switched back on.
        /// </summary>
        void RestoreSelection() {
            this.ExcelApp.ScreenUpdating = false;
            try {
                if (lookupTable != null && lookupTable.SheetInfo != null) {
                    lookupTable.SheetInfo.RestoreSelection(this.ExcelApp);
                }

                if (masterTable != null && masterTable.SheetInfo != null) {
                    masterTable.SheetInfo.RestoreSelection(this.ExcelApp);
                }
            } catch (Exception) {
            } finally {
                ExcelApp.ScreenUpdating = true;
            }
        }

        /// <summary>
        /// With the backup option off, the run proceeds as if the backup succeeded.
        /// </summary>
        bool CreateBackup() {
            if (!Options.Instance.CreateBackup) {
                return true;
            }
            return MasterTable.SheetInfo.CreateBackup(this.ExcelApp);
        }

        void RemoveBackup() {
            MasterTable.SheetInfo.RemoveBackup();
        }

        void BeforeComplete() {
            MasterTable.SheetInfo.Activate();

            try {
                // Errors from clearing the copy mode are ignored so completion is not interrupted.
                ExcelApp.CutCopyMode = 0;
            }
            catch(Exception) { }
        }

        /// <summary>
        /// The dialog is shown only when either selection has more than 1000 rows: 1000 and 500
        /// rows keep it hidden, while 1001 master rows show it.
        /// </summary>
        bool IsProgressVisible() {
            int masterRowsCount = 0;
            int lookupRowsCount = 0;
            ExcelHelper.GetMetric(MasterTable.Selection, (row , col, rowCount, colCount) => { masterRowsCount = rowCount; });
            ExcelHelper.GetMetric(LookupTable.Selection, (row , col, rowCount, colCount) => { lookupRowsCount = rowCount; });
            return masterRowsCount > 1000 || lookupRowsCount > 1000;
        }

        /// <summary>
        /// Subscribers are notified before the three settings lists are cleared; going through the
        /// property creates the settings first if they are null.
        /// </summary>
        internal void DoSelectionChanged(MergeTable table) {
            if (selectionChanged != null) {
                selectionChanged(table);
            }
            this.MergeSettings.MatchingItems = null;
            this.MergeSettings.UpdatingItems = null;
            this.MergeSettings.AddItems = null;
        }

        /// <summary>
        /// An error message takes priority over the statistics; a cancelled run shows neither,
        /// since Run already showed the cancel message.
        /// </summary>
        internal void RunCompleted() {
            if (!string.IsNullOrEmpty(errorMsg)) {
                Messages.ShowInformation(new Win32WindowAdapter(WinAPI.GetActiveWindow()), errorMsg, strings.ProductNameShort);
            }
            else if (!cancelByUser) {
                Statistic.Show();
            }
        }
    }
}
