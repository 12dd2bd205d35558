/*
 * Merges a lookup table into a master table using Excel itself. Run puts Excel into a quiet state:
 * no screen updates, no events, no automatic table growth and manual calculation. It then calls
 * ProcessLookupData and restores those settings afterwards. ProcessLookupData adds helper columns
 * beside both tables and writes concatenated key formulas block by block, freezing them as text.
 * It matches each master key against a descending-sorted copy of the lookup keys to get a lookup
 * row number. From that number it fills inserted columns, rewrites updated columns, writes status
 * text and can append unmatched lookup rows, then deletes every helper column. A cancel flag set
 * by InterruptSearch is polled between blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLMergeTables;
using ObroVik.AddIns.XLMergeTables.Classes;
using ObroVik.AddIns.XLMergeTables.Utilities;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.Utilities;
using ObroVik.AddIns.Common.XL;
using Excel = Microsoft.Office.Interop.Excel;
using System.Reflection;

namespace ObroVik.AddIns.XLMergeTables.Actions
{
    /// <summary>
    /// Holds the master table (FirstSource), the lookup table (SecondSource), the options and the
    /// counters of one merge. ProcessLookupData sets and steps ProgressIndicator without a null
    /// check, so it must be assigned before Run.
    /// </summary>
    internal sealed class ActionProcess
    {
        public readonly AppOptions Options;
        /// <summary>
        /// Cancel flag. DoStartSearch clears it, InterruptSearch sets it while DoEvents pumps
        /// messages, CancelProcessing polls it after each block, and DoFinishSearch reports its
        /// inverse as Success.
        /// </summary>
        private bool searchStopped;
        public readonly ActionResult ActionResult;
        public readonly RangeSource FirstSource;
        public readonly xlRange SecondSource;
        /// <summary>
        /// Rows per block when formulas are written and converted. Every block loop and the
        /// progress maximum are counted in blocks of this size.
        /// </summary>
        int MAX_BLOCK_ROWS_COUNT = 1000;

        /// <summary>
        /// Pairs a master column index with a lookup column index and the role of the pair. The
        /// list of these decides which lookup columns are copied into appended rows and which
        /// inserted columns take lookup column widths.
        /// </summary>
        private class ColumnMapItem
        {
            public ColumnMapItem(int Table1ColumnIndex, int Table2ColumnIndex, ColumnActionType ActionType)
            {
                this.Table1ColumnIndex = Table1ColumnIndex;
                this.Table2ColumnIndex = Table2ColumnIndex;
                this.ActionType = ActionType;
            }

            public int Table1ColumnIndex {get; private set;}
            public int Table2ColumnIndex {get; private set;}
            public ColumnActionType ActionType { get; private set; }
        }

        /// <summary>
        /// Both sources are given this instance, so they share the options and counters of the same
        /// run.
        /// </summary>
        public ActionProcess(AppOptions AOptions)
        {
            this.Options = AOptions;
            this.ActionResult = new ActionResult();
            this.FirstSource = new RangeSource(this);
            this.SecondSource = new xlRange(this);
        }

        /// <summary>
        /// Returns the longest text length among the range's cells, with error cells counted as 0.
        /// The measured rectangle runs from the first cell of the first area to the last cell of
        /// the last area. For a visible-cells selection, the hidden rows between the areas are
        /// therefore measured too.
        /// </summary>
        private int CalculateMaxValueLength(Excel.Range ARange) {
            int Result = 0;
            Excel.Range ARange1 = null;
            string AFormula;
            Excel.Worksheet AWorksheet = null;
            Excel.Areas ARangeAreas = null;
            try {
              AWorksheet = ARange.Worksheet;
              ARangeAreas = ARange.Areas;
              Excel.Range ALastAreaRange = (Excel.Range)ARangeAreas[ARangeAreas.Count];
              ARange1 = AWorksheet.get_Range(ARangeAreas[1].Cells[1, 1], ALastAreaRange.Cells[ALastAreaRange.Rows.Count, ALastAreaRange.Columns.Count]);
              // IFERROR exists from Excel 2007 (version 12). Older versions get the equivalent
              // IF(ISERROR(...)) form, which repeats the LEN call.
              if ((int)adxExcelUtils.Application.appVersion >= 12) 
                AFormula = string.Format("=MAX(IFERROR(LEN({0}),0))", adxRangeUtils.Address(ARange1, true, true,
                    adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
              else
                AFormula = string.Format("=MAX(IF(ISERROR(LEN({0})),0,LEN({0})))", adxRangeUtils.Address(ARange1, true, true,
                    adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));                
              // Worksheet.Evaluate computes the array formula in one call and returns a double, so
              // 37.0 becomes 37. The finally releases the areas and worksheet references taken
              // above.
              Result = (int)(double)adxExcelUtils.InvokeMethod(AWorksheet, "Evaluate", AFormula);
              return Result;
            }
            finally {
              adxUtils.ReleaseComObject(ARangeAreas);
              ARangeAreas = null;
              adxUtils.ReleaseComObject(AWorksheet);
              AWorksheet = null;
            }
        }

        /// <summary>
        /// Counts the tab characters a concatenated key contains, matching
        /// CreateConcatenationFormulaR1C1. One key column gets a trailing tab, giving 1. Otherwise
        /// there are n-1 tabs between n columns, so 3 keys give 2. The check formulas treat a key
        /// whose length equals this count as blank.
        /// </summary>
        private int GetKeyValueSeparatorsCount(IList<xlColumnListItem> AKeyColumnList) {
          int Result = 0;
          if (AKeyColumnList.Count == 1) Result = 1;
          else
            Result = (AKeyColumnList.Count - 1);
          return Result;
        }

        /// <summary>
        /// Builds one R1C1 formula relative to the first cell of AFormulaRange, so writing it into
        /// a whole column gives each row its own key. The formula prefixes an apostrophe, joins the
        /// row's key cells with tabs and upper-cases the result. For key columns 2 and 4 with
        /// IgnoreExtraSpaces it takes the shape
        /// =UPPER("'"&amp;TRIM(CLEAN(c2))&amp;TAB&amp;TRIM(CLEAN(c4))), with relative references.
        /// The tab keeps "ab"+"c" distinct from "a"+"bc".
        /// </summary>
        private string CreateConcatenationFormulaR1C1(Excel.Range ADataRange, Excel.Range AFormulaRange, IList<xlColumnListItem> AKeyColumnList) {
          string Result = string.Empty;
          Excel.Range firstCell = null;

          try {
            Excel.Range col = null;
            StringBuilder formula = new StringBuilder(3000);
            formula.Append("\"'\"&");
            firstCell = AFormulaRange.Cells[1, 1] as Excel.Range;
            int i = 0;
            foreach (xlColumnListItem item in AKeyColumnList) {
              i++;
              try {
                // Row 1 of the data range is addressed relative to the formula's first cell, so
                // the reference moves down row by row when the formula fills a column.
                col = ADataRange.Cells[1, item.ColumnIndex] as Excel.Range;
                formula.Append(i> 1 ? "&" : string.Empty);
                // TRIM and CLEAN drop extra spaces and non-printing characters, so keys that
                // differ only in those compare equal.
                formula.AppendFormat(Options.IgnoreExtraSpaces ? "TRIM(CLEAN({0}))" : "{0}", adxRangeUtils.AddressR1C1(col, false, false, false, 
                  firstCell));
                // A tab follows every key but the last. With a single key column a trailing tab is
                // still added, which GetKeyValueSeparatorsCount mirrors.
                formula.Append(AKeyColumnList.Count == 1 || i < AKeyColumnList.Count ? string.Format("&\"{0}\"", '\t') : string.Empty);
              }
              finally {
                // Each cell reference is released inside the loop, because a new COM object is
                // taken per key column.
                adxUtils.ReleaseComObject(col);
                col = null;
              }
            }
            // The whole chain is upper-cased, so master and lookup keys are stored in the same
            // case before they are compared.
            Result = string.Format("=UPPER({0})", formula.ToString());
            return Result;
          }
          finally {
            adxUtils.ReleaseComObject(firstCell);
            firstCell = null;
          }
        }

        /// <summary>
        /// BeforeStart fires before any Excel setting changes. The finally puts back events, table
        /// auto-expansion, status bar, screen updating, cursor and calculation mode, then raises
        /// AfterFinish. This happens even when processing throws or is cancelled.
        /// </summary>
        public void Run() {
            bool prevEvent = false;
            bool prevAutoExpandListRange = false;

            // Keeps the lookup table's base range in the shared temporary options before the run
            // changes any sheet.
            AppOptions.TemporaryOptions.SecondRangeSave = SecondSource.BaseRange;

            
            DoStartSearch();
            adxExcelUtils.Application.Cursor = XlMousePointer.xlWait;
            adxExcelUtils.Application.ScreenUpdating = false;
            adxExcelUtils.Application.Interactive = false;
            bool prevClipboardWindowVisible = adxExcelUtils.Application.ClipboardWindowVisible;
            adxExcelUtils.Application.ClipboardWindowVisible = false;
            prevEvent = adxExcelUtils.Application.EnableEvents;
            adxExcelUtils.Application.EnableEvents = false;
            Object autoCorrect = null;
            // AutoCorrect.AutoExpandListRange exists from Excel 2003 (version 11) and is reached
            // through late binding. Switching it off stops Excel from growing a table when cells
            // next to it are filled.
            if ((int)adxExcelUtils.Application.appVersion >= 11) {
                autoCorrect = adxExcelUtils.Application.excelApp.GetType().InvokeMember(
                            "AutoCorrect",
                            BindingFlags.GetProperty,
                            null,
                            adxExcelUtils.Application.excelApp,
                            null);
                prevAutoExpandListRange = (bool)autoCorrect.GetType().InvokeMember(
                                "AutoExpandListRange",
                                BindingFlags.GetProperty,
                                null,
                                autoCorrect,
                                null);
                autoCorrect.GetType().InvokeMember(
                                "AutoExpandListRange",
                                BindingFlags.SetProperty,
                                null,
                                autoCorrect,
                                new object[] { false });
            }
            XlCalculation calcMode = adxExcelUtils.Application.Calculation;
            // Manual calculation keeps Excel from recalculating the workbook while thousands of
            // helper formulas are written. The previous mode is restored in the finally.
            adxExcelUtils.Application.Calculation = XlCalculation.xlCalculationManual;
            try {
                adxExcelUtils.Application.StatusBar = "Processing...";
                // DoEvents lets the status text and progress display repaint before the long
                // synchronous work starts.
                System.Windows.Forms.Application.DoEvents();
                // the actual run of the search
                ProcessLookupData();
            }
            finally {
                // The same version test guards the restore, so autoCorrect is non-null whenever it
                // is used here.
                if ((int)adxExcelUtils.Application.appVersion >= 11) {
                    autoCorrect.GetType().InvokeMember(
                                "AutoExpandListRange",
                                BindingFlags.SetProperty,
                                null,
                                autoCorrect,
                                new object[] { prevAutoExpandListRange });
                }

                adxExcelUtils.Application.EnableEvents = prevEvent;
                bool clipboardWindowVisible = adxExcelUtils.Application.ClipboardWindowVisible;
                adxExcelUtils.Application.StatusBar = false;
                adxExcelUtils.Application.ScreenUpdating = true;
                adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                adxUtils.ReleaseComObject(autoCorrect);
                adxExcelUtils.Application.Calculation = calcMode;
                DoFinishSearch();
            }
        }

        
        /// <summary>
        /// Success is true unless InterruptSearch was called during the run.
        /// </summary>
        private void DoFinishSearch()
        {
            if (AfterFinish != null) {
                AfterFinish(this, searchStopped == false);
            }
        }

        /// <summary>
        /// Pumps pending window messages so a cancel click can reach InterruptSearch, then returns
        /// the flag. Callers return at once, which still runs the cleanup finally blocks.
        /// </summary>
        private bool CancelProcessing()
        {
            System.Windows.Forms.Application.DoEvents();

            return searchStopped;
        }

        /// <summary>
        /// Resets the processed-row counter and the cancel flag before BeforeStart handlers see the
        /// process.
        /// </summary>
        private void DoStartSearch()
        {
            FirstSource.ProcessedRowsCount = 0;
            searchStopped = false;
            if (BeforeStart != null)
            {
                BeforeStart(this);
            }
            
        }

        /// <summary>
        /// One progress step. ProcessLookupData sizes the indicator's maximum to match the number
        /// of these calls.
        /// </summary>
        private void DoStep()
        {
            ProgressIndicator.PerformStep();
        }

        /// <summary>
        /// Raised after each master block, so handlers can show the growing
        /// FirstSource.ProcessedRowsCount.
        /// </summary>
        private void DoProcessRows()
        {
            if (this.ProcessRows != null) {
                this.ProcessRows(this);
            }
        }

        /// <summary>
        /// Performs the merge in sheet cells rather than in memory. On the master sheet, five
        /// helper columns hold per row the key, the MATCH position, the matched lookup row number,
        /// the computed new value and scratch flags. On the lookup sheet, helper columns hold the
        /// key and the original row number. When rows are appended, a third column marks lookup
        /// rows absent from the master. The outer finally deletes all helper columns and restores
        /// workbook saved states where nothing should change.
        /// </summary>
        private void ProcessLookupData()
        {
          // Status texts indexed by a row's flag. 0 is unmatched, 1 is matched, and 1|3 = 3 is
          // matched with at least one changed cell.
          string[] MtStatus = new string[] { "Non-matching", "Matching", string.Empty, "Matching and updated" };
          // Number of helper columns inserted on the master sheet; their roles are assigned right
          // after insertion.
          const int AFixColumnCount = 3 + 2;
          // Two helper columns on the lookup sheet, plus a third for the new-row check when new
          // rows are appended.
          int ADestMatchedColumn = 2 + (Options.AddNewRowsToTheEnd ? 1 : 0);
          Excel.Range ADestRange = null; //worksheet range where columns with row numbers are inserted
          Excel.Range ADestColumn1 = null; 
          Excel.Range ADestColumn2 = null;
          Excel.Range ADestColumn3 = null;
          Excel.Range ARowNumberRange = null;
          Excel.Range ARowKeyRange = null;
          Excel.Range ARowMatchPositionRange = null;
          Excel.Range ARowMatchedRange = null;
          Excel.Range ARowValuesRange = null;
          Excel.Range ARowNewValuesRange = null;
          Excel.Range AInsertedColumnsRange = null;
          Excel.Range AMtStatusRange = null;
          String AResultRowNumberFormula = string.Empty;
          String AResultErrorCheckFormulaFormat = string.Empty;
          String AResultMatchedFormulaFormat = string.Empty;
          String AResultValueFormulaFormat = string.Empty;
          String AResultMtStatusFormulaFormat = string.Empty;
          Excel.Range ARangeDestColumn3Header = null;
          // Captured before anything is inserted, so the outer finally can restore DisplayAlerts
          // even if an exception comes before the later captures.
          bool prevDisplayAlert = adxExcelUtils.Application.DisplayAlerts;
          int AActiveIndex;
          
          FirstSource.MatchedRowsCount = 0;
          FirstSource.AddedNewRowsCount = 0;
          FirstSource.ProcessedRowsCount = 0;
          this.ActionResult.ResultRowsCount = 0;

          // Outlines, subtotals and merged cells in either table are refused before anything is
          // inserted.
          if (adxRangeUtils.IsRowsOutlined(FirstSource.DataRange)) {
            throw new EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Master Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");
          }
          if (adxRangeUtils.ContainsMergedCells(FirstSource.DataRange)) {
            throw new EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Master Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.");
          }
          if (adxRangeUtils.IsRowsOutlined(SecondSource.DataRange)) {
            throw new EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Lookup Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.");
          }
          if (adxRangeUtils.ContainsMergedCells(SecondSource.DataRange)) {
            throw new EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"Lookup Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.");
          }
          
          // Runs before any column is inserted. It can throw, or ask the user and clear
          // Options.AddNewRowsToTheEnd. That removes the new-row pass and its progress steps,
          // which are counted just below.
          CheckTable1ResultIntersection();

          // The master workbook's saved state is restored in the outer finally when nothing was
          // matched or added. The lookup workbook's state is restored whenever it is a different
          // workbook from the master's.
          FirstSource.SaveWorkbookSavedState();
          SecondSource.SaveWorkbookSavedState();

          try
          {
            adxExcelRowBlocks SourceDataBlocks = new adxExcelRowBlocks(FirstSource.DataRange, MAX_BLOCK_ROWS_COUNT);
            adxExcelRowBlocks BaseSourceBlocks = new adxExcelRowBlocks(SecondSource.DataRange, MAX_BLOCK_ROWS_COUNT);
            ProgressIndicator.Minimum = 0;
            ProgressIndicator.Step = 1;
            // Counts one step per lookup block for keys, one per master block and, when appending,
            // one per lookup block for the new-row pass. It adds the single steps after insertion,
            // sorting and finishing. Position is forced to Maximum at the end.
            ProgressIndicator.Maximum = SourceDataBlocks.Count + BaseSourceBlocks.Count + 3 + (Options.AddNewRowsToTheEnd ? BaseSourceBlocks.Count : 0) + 1;
            FirstSource.DataRange.EntireRow.Hidden = false;
            SecondSource.DataRange.EntireRow.Hidden = false;
            Excel.Range ALastFooterCell = null;
            try {
              try {
                adxWorksheetUtils.Activate(FirstSource.DataRange.Worksheet);
                // The whole column just right of the master table's last column. Inserted lookup
                // columns and the status column go there, directly beside the table.
                ALastFooterCell = (FirstSource.DataRange.Cells[1, FirstSource.DataRange.Columns.Count] as Excel.Range).Offset[0, 1].EntireColumn;
                if (FirstSource.InsertedRange2Columns.Count > 0) {
                  // The Intersect trims the new whole columns to the master's rows. The 1 written
                  // to the last cell keeps the columns occupied while the later helper insertion
                  // looks for the sheet's end, and the finally below erases it.
                  AInsertedColumnsRange = adxWorksheetUtils.InsertEntireColumns(ALastFooterCell, FirstSource.InsertedRange2Columns.Count);
                  AInsertedColumnsRange = adxExcelUtils.Application.Intersect(FirstSource.DataRange.EntireRow, AInsertedColumnsRange.EntireColumn);
                  (AInsertedColumnsRange.Cells[1, AInsertedColumnsRange.Columns.Count] as Excel.Range).Value = 1;
                }

                if (Options.InsertUpdateStatusColumn) {
                  AMtStatusRange = adxWorksheetUtils.InsertEntireColumns(ALastFooterCell, 1);
                  AMtStatusRange = adxExcelUtils.Application.Intersect(FirstSource.DataRange.EntireRow, AMtStatusRange.EntireColumn);
                  (AMtStatusRange.Cells[1, AMtStatusRange.Columns.Count] as Excel.Range).Value = 1;
                }


                // When the master is an Excel table, the ListObject is widened by the status
                // column and the inserted columns so they become part of the table.
                if (adxRangeUtils.HasListObject(FirstSource.DataRange)) {
                  Object AListObject = adxRangeUtils.GetListObject(FirstSource.DataRange);
                  adxListObjectUtils.Resize(AListObject,
                                        adxListObjectUtils.GetListRowsCount(AListObject),
                                        adxListObjectUtils.GetListColumnsCount(AListObject) +
                                    (Options.InsertUpdateStatusColumn ? 1 : 0) + FirstSource.InsertedRange2Columns.Count);
                  adxUtils.ReleaseComObject(AListObject);
                  AListObject = null;
                }


                // The five helper columns go after the worksheet's last used cell, away from the
                // table and from the columns just inserted.
                ALastFooterCell = adxWorksheetUtils.FindLastCell(FirstSource.DataRange.Worksheet).Offset[0, 1].EntireColumn;
                ARowNumberRange = adxWorksheetUtils.InsertEntireColumns(ALastFooterCell, AFixColumnCount);
                ARowNumberRange = adxExcelUtils.Application.Intersect(FirstSource.DataRange.EntireRow, ARowNumberRange.EntireColumn);
                (ARowNumberRange.Cells[1, ARowNumberRange.Columns.Count] as Excel.Range).Value = 1;
                // The five helper columns in order: key, MATCH position, matched lookup row
                // number, computed new value, and scratch flags for empty cells and changed rows.
                ARowKeyRange = ARowNumberRange.Columns[1, Type.Missing] as Excel.Range;
                ARowMatchPositionRange = ARowNumberRange.Columns[2, Type.Missing] as Excel.Range;
                ARowMatchedRange = ARowNumberRange.Columns[3, Type.Missing] as Excel.Range;
                ARowValuesRange = ARowNumberRange.Columns[4, Type.Missing] as Excel.Range;
                ARowNewValuesRange = ARowNumberRange.Columns[5, Type.Missing] as Excel.Range;
              }
              catch {
                // Any failure while inserting or reshaping the master columns is replaced by this
                // warning about stray data at the sheet's end.
                throw new EAdxExcelAddinWarning(string.Format("Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", ((Excel._Worksheet)FirstSource.DataRange.Worksheet).Name));
              }

              try {
                adxWorksheetUtils.Activate(SecondSource.DataRange.Worksheet);
                ALastFooterCell = adxWorksheetUtils.FindLastCell(SecondSource.DataRange.Worksheet).Offset[0, 1].EntireColumn;
                // Lookup helper columns also go after the lookup sheet's last used cell: the key,
                // the original row number and, when appending, the new-row check column.
                ADestRange = adxWorksheetUtils.InsertEntireColumns(ALastFooterCell, ADestMatchedColumn);
                ADestRange = adxExcelUtils.Application.Intersect(SecondSource.DataRange.EntireRow, ADestRange.EntireColumn);
                (ADestRange.Cells[1, ADestRange.Columns.Count] as Excel.Range).Value = 1;
                ADestColumn1 = ADestRange.Columns[1, Type.Missing] as Excel.Range;
                ADestColumn2 = ADestRange.Columns[2, Type.Missing] as Excel.Range;
                if (Options.AddNewRowsToTheEnd) {
                  ADestColumn3 = ADestRange.Columns[3, Type.Missing] as Excel.Range;
                }
              }
              catch {
                throw new EAdxExcelAddinWarning(string.Format("Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).", ((Excel._Worksheet)SecondSource.DataRange.Worksheet).Name));
              }
            }
            finally {
              // Runs whether insertion succeeded or not. It erases the temporary 1s, clears
              // content and formats from the new columns, and narrows the helper columns to width
              // 0.1 so they stay almost invisible while formulas fill them.
              adxUtils.ReleaseComObject(ALastFooterCell);
              ALastFooterCell = null;
              if (AInsertedColumnsRange != null) {
                (AInsertedColumnsRange.Cells[1, AInsertedColumnsRange.Columns.Count] as Excel.Range).Value = string.Empty;
                AInsertedColumnsRange.Clear();
                AInsertedColumnsRange.NumberFormat = string.Empty;
              }
              if (AMtStatusRange != null) {
                (AMtStatusRange.Cells[1, AMtStatusRange.Columns.Count] as Excel.Range).Value = string.Empty;
                AMtStatusRange.Clear();
                AMtStatusRange.NumberFormat = string.Empty;
              }
              if (ARowNumberRange != null) {
                ARowNumberRange.ColumnWidth = 0.1;
                (ARowNumberRange.Cells[1, ARowNumberRange.Columns.Count] as Excel.Range).Value = string.Empty;
                ARowNumberRange.Clear();
                ARowNumberRange.NumberFormat = string.Empty;
              }
              if (ADestRange != null) {
                ADestRange.ColumnWidth = 0.1;
                (ADestRange.Cells[1, ADestRange.Columns.Count] as Excel.Range).Value = string.Empty;
                ADestRange.Clear();
                ADestRange.NumberFormat = string.Empty;
              }
            }

            DoStep();
            // Cancel is checked right after insertion. An early return still reaches the outer
            // finally, which deletes the helper columns.
            if (CancelProcessing()) return;

            (ADestColumn2.Cells[1, 1] as Excel.Range).Value = 1;
            // Numbers the lookup rows 1, 2, 3 and so on before any sorting, so each key keeps its
            // original row position after the key sort. AutoFill needs more than one cell, so a
            // one-row lookup keeps just the 1.
            if (ADestColumn2.Rows.Count > 1 || ADestColumn2.Columns.Count > 1) 
              (ADestColumn2.Cells[1, 1] as Excel.Range).AutoFill(ADestColumn2, XlAutoFillType.xlFillSeries);

            prevDisplayAlert = adxExcelUtils.Application.DisplayAlerts;
            // Alerts stay off while formula results are turned into constants in place. The
            // previous value returns after the loop and again in the outer finally.
            adxExcelUtils.Application.DisplayAlerts = false;
            AResultMatchedFormulaFormat = CreateConcatenationFormulaR1C1(SecondSource.DataRange, ADestColumn1, SecondSource.RangeColumns.KeyColumns);
            
            adxExcelRowBlocks ADestRowBlocks = new adxExcelRowBlocks(ADestColumn1, MAX_BLOCK_ROWS_COUNT);
            Excel.Range ABlockRange = null;
            // For each block of lookup rows, the loop writes key formulas and rejects any key over
            // 255 characters. It then freezes the results as text constants, normalises hyphens
            // and apostrophes, and steps progress before checking for cancel.
            for (int i = ADestRowBlocks.LowerBound; i <= ADestRowBlocks.UpperBound; i++) {
              ABlockRange = ADestRowBlocks[i];
              adxRangeUtils.set_FormulaR1C1(ABlockRange, AResultMatchedFormulaFormat);
              if (CalculateMaxValueLength(ABlockRange) > 255) {
                throw new EAdxExcelAddinWarning("The total number of characters in one or more cells of the matching columns\nexceeds the maximum limit of 254.");
              }
              adxRangeUtils.RangeValueToConst(ABlockRange, adxRangeUtils.ConstConversionType.xlMakeTextConst);
              adxRangeUtils.ReplaceHyphenAndApostrophe(ABlockRange);
              adxUtils.ReleaseComObject(ABlockRange);
              ABlockRange = null;
              DoStep();
              if (CancelProcessing()) return;
            }
            
            adxExcelUtils.Application.DisplayAlerts = prevDisplayAlert;

            // MATCH with match type -1 needs descending data. The key and row-number helper
            // columns are therefore sorted together by key, descending. A single row is left
            // unsorted.
            if (!adxRangeUtils.IsSingleCellRange(ADestRange))
              if (ADestRange.Rows.Count > 1) {
                ADestRange.Sort(ADestColumn1.Cells[1, 1], XlSortOrder.xlDescending, Type.Missing, Type.Missing,
                    XlSortOrder.xlAscending, Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlNo, 1, false,
                    XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin);
                // Clears the worksheet's stored sort fields, so the helper sort is not kept in the
                // sheet's sort settings.
                adxWorksheetUtils.SortFieldsClear(ADestRange.Worksheet);
              }
            DoStep();
            if (CancelProcessing()) return;

            // Master keys use the same formula shape as lookup keys, so equal key cells produce
            // identical key strings.
            AResultRowNumberFormula = CreateConcatenationFormulaR1C1(FirstSource.DataRange, ARowKeyRange, FirstSource.RangeColumns.KeyColumns);
            ARangeDestColumn3Header = ARowMatchPositionRange.Cells[1, 1] as Excel.Range;
            // Match-position formula. A key whose length equals the separator count (all key cells
            // empty) yields #N/A, because ERROR.TYPE of a non-error value is #N/A. Any other key
            // gets MATCH with -1, which returns the position of the smallest lookup key not less
            // than the master key. That key need not be equal.
            AResultErrorCheckFormulaFormat = 
              string.Format("=IF(LEN({0})={1},ERROR.TYPE(7),MATCH({0},{2},{3}))", 
                adxRangeUtils.AddressR1C1(ARowKeyRange.Cells[1, 1] as Excel.Range, false, false, false, ARangeDestColumn3Header),
                GetKeyValueSeparatorsCount(FirstSource.RangeColumns.KeyColumns), 
                adxRangeUtils.AddressR1C1(ADestColumn1, true, true, true, Type.Missing), 
                -1);            
            adxUtils.ReleaseComObject(ARangeDestColumn3Header);
            ARangeDestColumn3Header = null;
            ARangeDestColumn3Header = ARowMatchedRange.Cells[1, 1] as Excel.Range;
            // Matched-row formula. The key at the found position is compared with the master key.
            // An equal key returns its original lookup row number; an unequal key, or an error
            // position, gives #N/A. For example, a master key found at position 4, holding the
            // same key with row number 2, shows 2.
            AResultValueFormulaFormat =
              string.Format("=IF(INDEX({0},{1},1)={2},INDEX({0},{1},2),ERROR.TYPE(7))",
                adxRangeUtils.AddressR1C1(ADestRange, true, true, true, Type.Missing),
                adxRangeUtils.AddressR1C1(ARowMatchPositionRange.Cells[1, 1] as Excel.Range, false, false, false, 
                ARangeDestColumn3Header),
                adxRangeUtils.AddressR1C1(ARowKeyRange.Cells[1, 1] as Excel.Range, false, false, false, ARangeDestColumn3Header));
            adxUtils.ReleaseComObject(ARangeDestColumn3Header);
            ARangeDestColumn3Header = null;

            //prescan formulas for rows
            prevDisplayAlert = adxExcelUtils.Application.DisplayAlerts;
            adxExcelUtils.Application.DisplayAlerts = false;
            // Per block of master rows, the loop writes keys, match positions and matched row
            // numbers. It then fills inserted columns and computes updated values and status for
            // the block's rows.
            adxExcelRowBlocks ARowNumberRowBlocks = new adxExcelRowBlocks(ARowKeyRange, MAX_BLOCK_ROWS_COUNT);
            Excel.Range ABlockRowRange = null;
            Excel.Range AActiveBlockRange = null;
            Excel.Range AEntireRowBlockRange = null;
            for (int i = ARowNumberRowBlocks.LowerBound; i <= ARowNumberRowBlocks.UpperBound; i++) {
              ABlockRowRange = ARowNumberRowBlocks[i];
              AActiveBlockRange = ABlockRowRange;
              // With ProcessFilteredRowsOnly, only visible rows get formulas. When no row is
              // visible the result is null, and the block only counts toward progress.
              if (Options.ProcessFilteredRowsOnly) AActiveBlockRange = adxRangeUtils.SpecialCells(ABlockRowRange,
                Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeVisible, Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlLogical);


              Excel.Range AMaxMatchedRowRange = null;
              Excel.Range ARowValuesSourceRange = null;
              if (AActiveBlockRange != null) {
                AEntireRowBlockRange = AActiveBlockRange.EntireRow;
                adxRangeUtils.set_FormulaR1C1(AActiveBlockRange, AResultRowNumberFormula);
                // Master keys face the same 255-character limit as lookup keys.
                if (CalculateMaxValueLength(AActiveBlockRange) > 255) {
                  throw new EAdxExcelAddinWarning("The total number of characters in one or more cells of the matching columns\nexceeds the maximum limit of 254.");
                }
                adxRangeUtils.RangeValueToConst(AActiveBlockRange, adxRangeUtils.ConstConversionType.xlMakeTextConst);
                adxRangeUtils.ReplaceHyphenAndApostrophe(AActiveBlockRange);
                // Match positions and matched row numbers are written only on the rows of the
                // active cells.
                AMaxMatchedRowRange = adxExcelUtils.Application.Intersect(ARowMatchPositionRange, AEntireRowBlockRange);
                adxRangeUtils.set_FormulaR1C1(AMaxMatchedRowRange, AResultErrorCheckFormulaFormat);
                ARowValuesSourceRange = adxExcelUtils.Application.Intersect(ARowMatchedRange, AEntireRowBlockRange);
                adxRangeUtils.set_FormulaR1C1(ARowValuesSourceRange, AResultValueFormulaFormat);
                if (FirstSource.InsertedRange2Columns.Count > 0) {
                  AActiveIndex = 0;
                  int k = 1;
                  // j indexes InsertedRange2Columns and k is the matching 1-based column of
                  // AInsertedColumnsRange. AActiveIndex advances in step with j.
                  for (int j = 0; j < FirstSource.InsertedRange2Columns.Count; j++, k++) {
                    Excel.Range ARowInsertedColumnsRange = adxExcelUtils.Application.Intersect(AInsertedColumnsRange.Columns[k, Missing.Value] as Excel.Range, AEntireRowBlockRange);
                    Excel.Range ARowInsertedColumnFormulaCell = ARowInsertedColumnsRange.Cells[1, 1] as Excel.Range;
                    // For each row, returns the lookup cell in the configured column of the
                    // matched row. An unmatched row or an empty lookup cell gives "", so blanks do
                    // not appear as 0.
                    adxRangeUtils.set_FormulaR1C1(ARowInsertedColumnsRange, string.Format("=IF(ISERROR({0}),\"\",IF(INDEX({1},{0},{2})=\"\",\"\",INDEX({1},{0},{2})))",
                      adxRangeUtils.AddressR1C1(ARowValuesSourceRange.Cells[1, 1] as Excel.Range, false, false, false, ARowInsertedColumnFormulaCell),
                      adxRangeUtils.AddressR1C1(SecondSource.DataRange, true, true, true, Type.Missing), FirstSource.InsertedRange2Columns[AActiveIndex].ColumnIndex));

                    adxUtils.ReleaseComObject(ARowInsertedColumnFormulaCell);
                    ARowInsertedColumnFormulaCell = null;
                    // The results are frozen as text, and the "" results are emptied through the
                    // flag column. The number format of the lookup column's first data cell is
                    // then applied to the whole inserted block.
                    adxRangeUtils.RangeValueToConst(ARowInsertedColumnsRange, adxRangeUtils.ConstConversionType.xlMakeTextConst);
                    ClearContentsForEmptyCells(ARowInsertedColumnsRange, ARowNewValuesRange);
                    ARowInsertedColumnsRange.NumberFormat = (SecondSource.DataRange.Cells[1,
                      FirstSource.InsertedRange2Columns[AActiveIndex].ColumnIndex] as Excel.Range).NumberFormat;
                    adxUtils.ReleaseComObject(ARowInsertedColumnsRange);
                    ARowInsertedColumnsRange = null;
                    AActiveIndex += 1;
                  }
                }

                // For updated columns, one pass over the block decides per row whether it matched,
                // and then whether any updated cell changed.
                if (FirstSource.UpdatedColumns.Count > 0) {
                  Excel.Range ALastRange = adxExcelUtils.Application.Intersect(ARowValuesRange, AEntireRowBlockRange);
                  Excel.Range ARowCheckColumnsRange1 = null;
                  // In filtered mode, both comparison ranges span the whole block, hidden rows
                  // included. Hidden rows hold no formulas, read as empty and stay inactive, so
                  // array positions line up with block rows.
                  if (Options.ProcessFilteredRowsOnly)
                    ARowCheckColumnsRange1 = adxExcelUtils.Application.Intersect(ARowValuesRange, ABlockRowRange.EntireRow);
                  else
                    ARowCheckColumnsRange1 = ALastRange;
                  Excel.Range ARowCheckColumnsRange2 = null;
                  if (Options.ProcessFilteredRowsOnly)
                    ARowCheckColumnsRange2 = adxExcelUtils.Application.Intersect(ARowMatchedRange, ABlockRowRange.EntireRow);
                  else
                    ARowCheckColumnsRange2 = ARowValuesSourceRange;

                  // A numeric value in the matched-row column means the row found its lookup row;
                  // errors and empty cells leave it inactive. For example, values {2, #N/A, 5}
                  // give AActiveRows {1, 0, 1} and ACountOfRows 2.
                  object[, ] ARowCheckValues1 = GetValueArray(ARowCheckColumnsRange2);
                  int ABlockRowCount = adxRangeUtils.RowsCount(ARowCheckColumnsRange1);
                  int[] AActiveRows = new int[ABlockRowCount];
                  int[] AMatchedRows = new int[ABlockRowCount];
                  int ACountOfRows = 0;
                  for (int r = 0; r < AActiveRows.Length; r++)
                    if (ARowCheckValues1[r + 1, 1] is Double) {
                      AActiveRows[r] = 1; ACountOfRows++;
                    }
                    else AActiveRows[r] = 0;

                  ARowCheckValues1 = null;
                
                  for (int j = 0; j < FirstSource.UpdatedColumns.Count; j++) {
                    // ADataUpdateRange1 is the master column on the active rows. ADataUpdateRange2
                    // is the same column over the whole block in filtered mode, so it indexes like
                    // the comparison arrays.
                    Excel.Range ADataUpdateRange1 = 
                      adxExcelUtils.Application.Intersect(
                        FirstSource.DataRange.Columns[FirstSource.UpdatedColumns[j].Range1Column.ColumnIndex, Type.Missing]  as Excel.Range, 
                        AEntireRowBlockRange);
                    Excel.Range ADataUpdateRange2 = (Options.ProcessFilteredRowsOnly) ? 
                      adxExcelUtils.Application.Intersect(
                        FirstSource.DataRange.Columns[FirstSource.UpdatedColumns[j].Range1Column.ColumnIndex, Type.Missing] as Excel.Range, 
                        ARowCheckColumnsRange2.EntireRow) : ADataUpdateRange1;
                    
                    // Optionally clears the fill colour on the column's active cells before new
                    // highlights are applied.
                    if (Options.ClearColorOfNonUpdatedCells)
                        ADataUpdateRange1.Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
                    
                    // Only blocks with at least one matched row compute new values for this
                    // column.
                    if (ACountOfRows > 0) {
                      // New-value formula per row. Unmatched rows keep the master value, or ""
                      // when it is blank. Matched rows take the lookup value. When that value is
                      // empty, the row keeps the master value under UpdateWithNonEmptyValues,
                      // otherwise it becomes "".
                      if (Options.UpdateWithNonEmptyValues) {
                        Excel.Range ADataUpdateFormulaCell = ALastRange.Cells[1, 1] as Excel.Range;
                        AResultMtStatusFormulaFormat =
                          string.Format("IF(ISERROR({0}),IF({1}=\"\",\"\",{1}), IF(INDEX({2},{0},{3})=\"\",IF({1}=\"\",\"\",{1}),INDEX({2},{0},{3})) )",
                            adxRangeUtils.AddressR1C1(ARowValuesSourceRange.Cells[1, 1] as Excel.Range, false, false, false, ADataUpdateFormulaCell),
                            adxRangeUtils.AddressR1C1(ADataUpdateRange1.Cells[1, 1] as Excel.Range, false, false, false, ADataUpdateFormulaCell),
                            adxRangeUtils.AddressR1C1(SecondSource.DataRange, true, true, true, Type.Missing), FirstSource.UpdatedColumns[j].Range2Column.ColumnIndex);
                        adxUtils.ReleaseComObject(ADataUpdateFormulaCell);
                        ADataUpdateFormulaCell = null;
                      } else {
                        Excel.Range ADataUpdateFormulaCell = ALastRange.Cells[1, 1] as Excel.Range;
                        AResultMtStatusFormulaFormat =
                          string.Format("IF(ISERROR({0}),IF({1}=\"\",\"\",{1}), IF(INDEX({2},{0},{3})=\"\",\"\",INDEX({2},{0},{3})) )",
                            adxRangeUtils.AddressR1C1(ARowValuesSourceRange.Cells[1, 1] as Excel.Range, false, false, false, ADataUpdateFormulaCell),
                            adxRangeUtils.AddressR1C1(ADataUpdateRange1.Cells[1, 1] as Excel.Range, false, false, false, ADataUpdateFormulaCell),
                            adxRangeUtils.AddressR1C1(SecondSource.DataRange, true, true, true, Type.Missing), FirstSource.UpdatedColumns[j].Range2Column.ColumnIndex);
                        adxUtils.ReleaseComObject(ADataUpdateFormulaCell);
                        ADataUpdateFormulaCell = null;
                      }
                      // UpdateOnlyEmptyMasterTableValues wraps the formula so non-empty master
                      // cells keep their value. In both branches the leading = is added only here.
                      if (Options.UpdateOnlyEmptyMasterTableValues) {
                        Excel.Range ADataUpdateFormulaCell = ALastRange.Cells[1, 1] as Excel.Range;
                        AResultMtStatusFormulaFormat = string.Format("=IF({0}=\"\",{1},{0})",
                          adxRangeUtils.AddressR1C1(ADataUpdateRange1.Cells[1, 1] as Excel.Range, false, false, false, ADataUpdateFormulaCell), AResultMtStatusFormulaFormat);
                        adxUtils.ReleaseComObject(ADataUpdateFormulaCell);
                        ADataUpdateFormulaCell = null;
                      } else {
                        AResultMtStatusFormulaFormat = string.Format("={0}", AResultMtStatusFormulaFormat);
                      }
                      // Computed values go into the value helper column. They are read back
                      // together with the current master values for the row-by-row comparison.
                      adxRangeUtils.set_FormulaR1C1(ALastRange, AResultMtStatusFormulaFormat);
                      object[, ] ARowCheckValues3 = GetValueArray(ARowCheckColumnsRange1);
                      object[, ] ARowCheckValues2 = GetValueArray(ADataUpdateRange2);

                      int ARowCount = 0;
                      // Only active rows are compared. A difference sets the row's change flag to
                      // 3 and ORs it into AActiveRows, so 1 becomes 3 and the status reads
                      // "Matching and updated".
                      for (int r = 0; r < AActiveRows.Length; r++)
                        if (AActiveRows[r] > 0) {
                          if (!ValueEqualsXL(ARowCheckValues3[r + 1, 1], ARowCheckValues2[r + 1, 1])) {
                            AMatchedRows[r] = 3;
                            AActiveRows[r] = AActiveRows[r] | AMatchedRows[r];
                            ARowCount++;
                          } else AMatchedRows[r] = 0;
                        }

                      // When any row changed, the computed values replace the master column area
                      // by area, and cells left holding "" are emptied.
                      if (ARowCount > 0) {
                        CopyMultiAreaRangeValues(ALastRange, ADataUpdateRange1);
                        ClearContentsForEmptyCells(ADataUpdateRange1, ARowNewValuesRange);
                        // For highlighting, 3 is written into the flag column on changed rows and
                        // SpecialCells picks those numeric constants. The master cells on those
                        // rows then get UpdatedValuesColor.
                        if (Options.ChangeUpdatedValuesColor) {
                          Excel.Range ADiffRow = adxExcelUtils.Application.Intersect(ARowNewValuesRange, ADataUpdateRange2.EntireRow);
                          var AParam = 3;
                          object[, ] AMatchedArray = new object[AMatchedRows.Length, 1];
                          for (int r = 0; r < AMatchedRows.Length; r++)
                            if (AMatchedRows[r] > 0) AMatchedArray[r, 0] = AParam;
                          ADiffRow.Value2 = AMatchedArray;
                          ADiffRow = adxRangeUtils.SpecialCells(ADiffRow, Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeConstants, Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlNumbers);
                          Excel.Range ADataUpdateRow = adxExcelUtils.Application.Intersect(ADataUpdateRange2, ADiffRow.EntireRow);
                          if (ADataUpdateRow != null) ADataUpdateRow.Interior.Color = System.Drawing.ColorTranslator.ToOle(Options.UpdatedValuesColor);
                        }
                      }
                      adxUtils.ReleaseComObject(ADataUpdateRange1);
                      ADataUpdateRange1 = null;
                    }
                  }

                  // Status column: each row gets the text for its flag. When nothing in the block
                  // matched, every row gets "Non-matching".
                  if (Options.InsertUpdateStatusColumn) {
                    Excel.Range ACheckAllRange = adxExcelUtils.Application.Intersect(AMtStatusRange, ABlockRowRange.EntireRow);
                    ACheckAllRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    if (ACountOfRows > 0) {
                      object[, ] AMatchedArray = new object[AActiveRows.Length, 1];
                      for (int r = 0; r < AActiveRows.Length; r++) 
                        AMatchedArray[r, 0] = MtStatus[AActiveRows[r]];
                      ACheckAllRange.Value2 = AMatchedArray;
                    }
                    else ACheckAllRange.Value2 = MtStatus[0];
                    adxUtils.ReleaseComObject(ACheckAllRange);
                    ACheckAllRange = null;
                  }
                }

              }

              // Adds the active block's row count; GetFinalMessage shows this total as the number
              // of processed rows.
              if (AActiveBlockRange != null) FirstSource.ProcessedRowsCount += AActiveBlockRange.Rows.Count;
              DoStep();
              DoProcessRows();
              adxUtils.ReleaseComObject(AEntireRowBlockRange); AEntireRowBlockRange = null;
              adxUtils.ReleaseComObject(AActiveBlockRange); AActiveBlockRange = null;
              adxUtils.ReleaseComObject(AMaxMatchedRowRange); AMaxMatchedRowRange = null;
              adxUtils.ReleaseComObject(ARowValuesSourceRange); ARowValuesSourceRange = null;
              if (CancelProcessing()) return;
            }

            adxExcelUtils.Application.DisplayAlerts = prevDisplayAlert;

            // With a header row, the cell above each new column gets "MTW Status" or the lookup
            // column's name.
            if (this.FirstSource.HasHeaderRow) {
              if (AMtStatusRange != null) (AMtStatusRange.Cells[1, 1] as Excel.Range).Offset[-1, 0].Value = "MTW Status";
              if (FirstSource.InsertedRange2Columns.Count > 0) {
                int AIndex = 0;
                int k = 1;
                for (int j = 0; j < FirstSource.InsertedRange2Columns.Count; j++, k++) {
                  (AInsertedColumnsRange.Cells[1, k] as Excel.Range).Offset[-1, 0].Value = FirstSource.InsertedRange2Columns[AIndex].ColumnName;
                  AIndex += 1;
                }
              }
            }

            // WorksheetFunction.Count, called late-bound, counts numeric cells only.
            // MatchedRowsCount is therefore the number of master rows holding a lookup row number;
            // #N/A cells are not counted.
            FirstSource.MatchedRowsCount = (int)(double)adxExcelUtils.Application.WorksheetFunction.GetType().InvokeMember(
                                            "Count", BindingFlags.InvokeMethod, null, 
                                            adxExcelUtils.Application.WorksheetFunction, 
                                            new object[] { ARowMatchedRange });
            // Column pairs for the new-row pass. Key columns are paired by position, indexing both
            // key lists together, so they need the same count. Updated columns follow, then
            // inserted columns.
            List<ColumnMapItem> AColumMapList = new List<ColumnMapItem>();
            IList<xlColumnListItem> ASourceColumns = FirstSource.RangeColumns.KeyColumns;
            IList<xlColumnListItem> ABaseColumns = SecondSource.RangeColumns.KeyColumns;
            for (int i = 0; i < ASourceColumns.Count; i++)
              AColumMapList.Add(new ColumnMapItem(ASourceColumns[i].ColumnIndex, ABaseColumns[i].ColumnIndex, ColumnActionType.MatchWith));

            foreach (xlUpdatedColumnsItem AColumn in FirstSource.UpdatedColumns)
              AColumMapList.Add(new ColumnMapItem(AColumn.Range1Column.ColumnIndex, AColumn.Range2Column.ColumnIndex, ColumnActionType.UpdateValuesIn));

            // Inserted columns sit after the master's own columns. With RangeColumns.Count at 4,
            // the first two inserted columns map to master columns 5 and 6.
            for (int j = 0; j < FirstSource.InsertedRange2Columns.Count; j++)
              AColumMapList.Add(new ColumnMapItem(FirstSource.RangeColumns.Count + j + 1, FirstSource.InsertedRange2Columns[j].ColumnIndex, ColumnActionType.AddToTheEnd));

            
            // New rows are appended only when not restricted to filtered rows. Helper columns 2 to
            // 5 are cleared first, since only the key column is needed from here.
            if (!Options.ProcessFilteredRowsOnly && Options.AddNewRowsToTheEnd) {
              ARowNewValuesRange.ClearContents();

              ARowValuesRange.ClearContents();
              ARowMatchedRange.ClearContents();
              ARowMatchPositionRange.ClearContents();

              // Sorting the lookup helpers back by original row number puts each key on its own
              // lookup row. The copy step relies on this, because it takes lookup cells from the
              // rows of the error cells.
              if (!adxRangeUtils.IsSingleCellRange(ADestRange)) if (ADestRange.Rows.Count > 1) {
                ADestRange.Sort(ADestColumn2.Cells[1, 1], XlSortOrder.xlAscending, Type.Missing, Type.Missing,
                    XlSortOrder.xlAscending, Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlNo, 1, 
                    false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin);
                adxWorksheetUtils.SortFieldsClear(ADestRange.Worksheet);
              }

              // Only the master key column is sorted, ascending, because VLOOKUP with TRUE needs
              // ascending data. The keys no longer have to stay on their master rows.
              if (!adxRangeUtils.IsSingleCellRange(ARowKeyRange)) if (ARowKeyRange.Rows.Count > 1) {
                ARowKeyRange.Sort(ARowKeyRange.Cells[1, 1], XlSortOrder.xlAscending, Type.Missing, Type.Missing,
                    XlSortOrder.xlAscending, Type.Missing, XlSortOrder.xlAscending, XlYesNoGuess.xlNo, 1, 
                    false, XlSortOrientation.xlSortColumns, XlSortMethod.xlPinYin);
                adxWorksheetUtils.SortFieldsClear(ARowKeyRange.Worksheet);
              }

              ARangeDestColumn3Header = ADestColumn3.Cells[1, 1] as Excel.Range;
              // New-row check per lookup row. A blank key gives TRUE when the whole lookup row is
              // blank, else an error. Any other key gives TRUE when VLOOKUP finds an equal master
              // key, else an error. The error includes the #N/A returned when every master key is
              // greater. Error cells mark the lookup rows to append.
              AResultErrorCheckFormulaFormat =
                string.Format("=IF(LEN({0})={1},IF(COUNTBLANK({2})={3},TRUE,ERROR.TYPE(7)),IF(VLOOKUP({0},{4},1,TRUE)={0},TRUE,ERROR.TYPE(7)))",
                  adxRangeUtils.AddressR1C1(ADestColumn1.Cells[1, 1] as Excel.Range, false, false, false, ARangeDestColumn3Header),
                  GetKeyValueSeparatorsCount(SecondSource.RangeColumns.KeyColumns),
                  adxRangeUtils.AddressR1C1(SecondSource.DataRange.Rows[1, Type.Missing] as Excel.Range, false, false, false, ARangeDestColumn3Header), 
                  SecondSource.DataRange.Columns.Count, 
                  adxRangeUtils.AddressR1C1(ARowKeyRange, true, true, true, Type.Missing));

              adxUtils.ReleaseComObject(ARangeDestColumn3Header); ARangeDestColumn3Header = null;
              int AAddedRowsCount = 0;
              adxExcelRowBlocks ARowErrorCheckFinalRange2 = new adxExcelRowBlocks(ADestColumn3, 
                  MAX_BLOCK_ROWS_COUNT);
              // Per lookup block, the loop writes the check formulas, collects the error cells,
              // and appends that many rows to the master.
              for (int i = ARowErrorCheckFinalRange2.LowerBound; i <= ARowErrorCheckFinalRange2.UpperBound; i++) {
                Excel.Range AErrorCheckFinalBlockRange = ARowErrorCheckFinalRange2[i];
                adxRangeUtils.set_FormulaR1C1(AErrorCheckFinalBlockRange, AResultErrorCheckFormulaFormat);
                AErrorCheckFinalBlockRange = adxRangeUtils.SpecialCells(AErrorCheckFinalBlockRange,
                      Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeFormulas, 
                      Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlErrors);

                // Null means every lookup row in the block already exists in the master or is
                // blank.
                if (AErrorCheckFinalBlockRange != null) {
                  FirstSource.AddedNewRowsCount += AErrorCheckFinalBlockRange.Cells.Count;
                  adxWorksheetUtils.Activate(FirstSource.DataRange.Worksheet);
                  // A table grows by list rows. A plain range gets rows inserted just below its
                  // data plus any rows appended by earlier blocks.
                  if (adxRangeUtils.HasListObject(FirstSource.DataRange))
                  {
                      adxListObjectUtils.ListObjectAddRows(adxRangeUtils.GetListObject(FirstSource.DataRange),
                          AErrorCheckFinalBlockRange.Cells.Count);
                  }
                  else 
                  {
                      adxWorksheetUtils.InsertRows(adxRangeUtils.RangeOffset(FirstSource.DataRange.Rows[1, Type.Missing] as Excel.Range, 
                          FirstSource.DataRange.Rows.Count + AAddedRowsCount, 0), AErrorCheckFinalBlockRange.Cells.Count);
                  }

                  Excel.Range ALastRow = null;
                  // For each mapped column, the lookup cells on the error rows are copied and
                  // pasted into the new master rows as one block of that many rows. From Excel
                  // 2002 (version 10) values and number formats are pasted, otherwise only values.
                  // Fill is then cleared and "" cells are emptied.
                  foreach (ColumnMapItem AColumnItem in AColumMapList)
                  {

                      Excel.Range ACopyRange = adxExcelUtils.Application.Intersect(AErrorCheckFinalBlockRange.EntireRow, 
                          SecondSource.DataRange.Columns[AColumnItem.Table2ColumnIndex, Type.Missing] as Excel.Range);
                      ACopyRange.Copy(Type.Missing);
                      ALastRow = (FirstSource.DataRange.Cells[1, AColumnItem.Table1ColumnIndex] as Excel.Range).Offset[FirstSource.DataRange.Rows.Count + AAddedRowsCount, 0].Resize[AErrorCheckFinalBlockRange.Cells.Count, 1];
                      if ((int)adxExcelUtils.Application.appVersion >= 10)
                        ALastRow.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValuesAndNumberFormats, Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                      else
                          ALastRow.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValues,
                          Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
                      adxExcelUtils.Application.CutCopyMode = false;

                      ALastRow.Interior.ColorIndex = XlColorIndex.xlColorIndexNone;
                      ClearContentsForEmptyCells(ALastRow, ARowNewValuesRange);
                  }

                  // "New row" is written across the rows of the last pasted range, which spans
                  // every row appended in this block.
                  if (Options.InsertUpdateStatusColumn) {
                    Excel.Range ARange = adxExcelUtils.Application.Intersect(AMtStatusRange.EntireColumn, ALastRow.EntireRow);
                    ARange.Value = "New row";
                    ARange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                    adxUtils.ReleaseComObject(ARange);
                    ARange = null;
                  }
                  // Later blocks append below the rows added so far.
                  AAddedRowsCount += AErrorCheckFinalBlockRange.Cells.Count;
                }
                DoStep();
                if (CancelProcessing()) return;
              }

            }

            (this.FirstSource.BaseRange.Cells[1, 1] as Excel.Range).Copy(Type.Missing);
            // Copying a single master cell and then leaving copy mode replaces the large copied
            // range in Excel's copy state.
            adxExcelUtils.Application.CutCopyMode = false;
            

            // When nothing matched or was added, the inserted and status columns are deleted.
            // Otherwise the status column is autofitted and each inserted column takes the width
            // of its lookup column.
            if (this.FirstSource.MatchedRowsCount == 0 && this.FirstSource.AddedNewRowsCount == 0) {
              if (AInsertedColumnsRange != null) AInsertedColumnsRange.EntireColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);
              if (AMtStatusRange != null) AMtStatusRange.EntireColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);

              adxRangeUtils.RangeSelect(SecondSource.BaseRange);
              adxRangeUtils.RangeSelect(FirstSource.DataRange.Cells[1, 1] as Excel.Range);
            }
            else 
            {
              if (AMtStatusRange != null) AMtStatusRange.EntireColumn.AutoFit();

              Excel.Range AMaxFirstRange = null;
              Excel.Range ABaseColumnRange = null;
              
              foreach (ColumnMapItem AColumn in AColumMapList)
              {
                if (AColumn.ActionType == ColumnActionType.AddToTheEnd)
                {

                  AMaxFirstRange = (Excel.Range)FirstSource.DataRange.Cells[1, AColumn.Table1ColumnIndex];
                  ABaseColumnRange = (Excel.Range)SecondSource.DataRange.Cells[1, AColumn.Table2ColumnIndex];

                  AMaxFirstRange.ColumnWidth = ABaseColumnRange.ColumnWidth;
                  adxUtils.ReleaseComObject(AMaxFirstRange);
                  AMaxFirstRange = null;
                  adxUtils.ReleaseComObject(ABaseColumnRange);
                  ABaseColumnRange = null;
                }
              }

              

              adxRangeUtils.RangeSelect(SecondSource.BaseRange);
              adxRangeUtils.RangeSelect(FirstSource.DataRange);

            }
            
            DoStep();
            if (CancelProcessing()) return;
            // Fills the bar completely, whatever the number of steps actually taken.
            ProgressIndicator.Position = ProgressIndicator.Maximum;
            System.Windows.Forms.Application.DoEvents();
          }
          finally
          {
            // Cleanup runs on success, cancel and exception alike. It deletes the helper columns
            // on both sheets, releases COM references, resets used ranges and restores saved
            // workbook states.
            Excel.Workbook ABaseWorkbook1 = null;
            Excel.Worksheet ABaseWorksheet1 = null;
            Excel.Workbook ABaseWorkbook2 = null;
            Excel.Worksheet ABaseWorksheet2 = null;
            try
            {
              if (ADestRange != null) ADestRange.EntireColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);
              adxUtils.ReleaseComObject(ADestRange); ADestRange = null;
              adxUtils.ReleaseComObject(ADestColumn1); ADestColumn1 = null;
              adxUtils.ReleaseComObject(ADestColumn2); ADestColumn2 = null;
              adxUtils.ReleaseComObject(ADestColumn3); ADestColumn3 = null;
              if (ARowNumberRange != null) ARowNumberRange.EntireColumn.Delete(XlDeleteShiftDirection.xlShiftToLeft);
              adxUtils.ReleaseComObject(ARowNumberRange); ARowNumberRange = null;
              adxUtils.ReleaseComObject(ARowKeyRange); ARowKeyRange = null;
              adxUtils.ReleaseComObject(ARowMatchPositionRange); ARowMatchPositionRange = null;
              adxUtils.ReleaseComObject(ARowMatchedRange); ARowMatchedRange = null;
              adxUtils.ReleaseComObject(ARowValuesRange); ARowValuesRange = null;
              adxUtils.ReleaseComObject(ARowNewValuesRange); ARowNewValuesRange = null;
              adxUtils.ReleaseComObject(AInsertedColumnsRange); AInsertedColumnsRange = null;
              adxUtils.ReleaseComObject(AMtStatusRange); AMtStatusRange = null;


              ABaseWorksheet1 = FirstSource.DataRange.Worksheet;
              ABaseWorkbook1 = (ABaseWorksheet1.Parent as Workbook);

              ABaseWorksheet2 = SecondSource.DataRange.Worksheet;
              ABaseWorkbook2 = (ABaseWorksheet2.Parent as Workbook);

              // Resetting the used range stops the deleted helper columns from still counting as
              // part of each sheet's used area.
              adxWorksheetUtils.ResetUsedRange(ABaseWorksheet1);
              adxWorksheetUtils.ResetUsedRange(ABaseWorksheet2);


              // The master workbook returns to the state saved by SaveWorkbookSavedState only when
              // nothing was matched or added. A lookup table in another workbook is always
              // restored, since it only gained helper columns.
              if (this.FirstSource.MatchedRowsCount == 0 && this.FirstSource.AddedNewRowsCount == 0)
                FirstSource.RestoreWorkbookSavedState();

              if (!adxWorkbookUtils.SameWorkbook(ABaseWorkbook1, ABaseWorkbook2))
                SecondSource.RestoreWorkbookSavedState();

            }
            finally
            {
              // DisplayAlerts is put back and the workbook and sheet references are released even
              // if the cleanup above throws.
              adxExcelUtils.Application.DisplayAlerts = prevDisplayAlert;
              adxUtils.ReleaseComObject(ABaseWorkbook2);
              adxUtils.ReleaseComObject(ABaseWorksheet2);

              adxUtils.ReleaseComObject(ABaseWorkbook1);
              adxUtils.ReleaseComObject(ABaseWorksheet1);
            }
          }
        }

        /// <summary>
        /// Treats null (an empty cell) as an empty string, so an empty cell equals a "" result.
        /// Other values compare with Equals, so 5.0 and "5" are different.
        /// </summary>
        static bool ValueEqualsXL(object obj1, object obj2)
        {
          return (obj1 ?? string.Empty).Equals(obj2 ?? string.Empty);
        }

        /// <summary>
        /// Value2 gives a 1-based 2-D array for several cells but a bare value for one cell. A
        /// single value is wrapped in a 1-based 1x1 array, so callers can always index [row, 1].
        /// </summary>
        static object[, ] GetValueArray(Excel.Range range)
        {
            object[, ] result = null;
            // retrieve as object and check if an array
            object val = range.Value2;

            if (val is System.Array)
            {
                result = (object[, ])val;
            }
            else
            {
                // range is a single cell, 
                // so construct a 2 dimensional array manually
                result = (object[, ])Array.CreateInstance(typeof(object),
                    new int[] { 1, 1 }, new int[] { 1, 1 });
                result[1, 1] = val;
            }
            return result;
        }

        /// <summary>
        /// Builds two used-range regions, one below the master's last row and one right of its last
        /// column. If the lookup table sits on the same sheet inside either region and the run will
        /// add rows or columns, it throws. If rows are to be appended and anything non-empty lies
        /// below the master, the user either continues without appending or aborts.
        /// </summary>
        private void CheckTable1ResultIntersection() {
          Excel.Range LastFirstRange = null;
          Excel.Range WorksheetFirstRange1 = null;
          Excel.Range WorksheetFirstRange2 = null;

          LastFirstRange = FirstSource.DataRange.Cells[FirstSource.DataRange.Rows.Count, FirstSource.DataRange.Columns.Count] as Excel.Range;
          WorksheetFirstRange1 = null;
          // A table ending on the sheet's last row has nothing below it, so that region stays
          // null. The column test below works the same way.
          if (LastFirstRange.Row < LastFirstRange.Worksheet.Rows.Count)
          {
            adxRangeUtils.TExcelRangePos ATextRangePos = new adxRangeUtils.TExcelRangePos();
            ATextRangePos.TopLeft.Row = LastFirstRange.Row + 1;
            ATextRangePos.TopLeft.Column = 1;
            ATextRangePos.BottomRight.Row = LastFirstRange.Worksheet.Rows.Count;
            ATextRangePos.BottomRight.Column = LastFirstRange.Worksheet.Columns.Count;
            WorksheetFirstRange1 = adxRangeUtils.RangeByPos(LastFirstRange.Worksheet, ATextRangePos);
            WorksheetFirstRange1 = adxExcelUtils.Application.Intersect(WorksheetFirstRange1, WorksheetFirstRange1.Worksheet.UsedRange);
          }
            
          WorksheetFirstRange2 = null;
          if (LastFirstRange.Column < LastFirstRange.Worksheet.Columns.Count)
          {
            adxRangeUtils.TExcelRangePos ATextRangePos2 = new adxRangeUtils.TExcelRangePos();
            ATextRangePos2.TopLeft.Row = 1;
            ATextRangePos2.TopLeft.Column = LastFirstRange.Column + 1;
            ATextRangePos2.BottomRight.Row = LastFirstRange.Worksheet.Rows.Count;
            ATextRangePos2.BottomRight.Column = LastFirstRange.Worksheet.Columns.Count;
            WorksheetFirstRange2 = adxRangeUtils.RangeByPos(LastFirstRange.Worksheet, ATextRangePos2);
            WorksheetFirstRange2 = adxExcelUtils.Application.Intersect(WorksheetFirstRange2, WorksheetFirstRange2.Worksheet.UsedRange);
          }

          // Only a lookup table on the master's sheet can be shifted by the inserted columns or
          // rows.
          if (adxWorksheetUtils.SameWorksheet(FirstSource.DataRange.Worksheet, SecondSource.BaseRange.Worksheet))
          {
            if (Options.AddNewRowsToTheEnd || FirstSource.InsertedRange2Columns.Count > 0 || Options.InsertUpdateStatusColumn)
            {
              if ((WorksheetFirstRange1 != null && adxExcelUtils.Application.Intersect(WorksheetFirstRange1, SecondSource.BaseRange) != null) ||
                (WorksheetFirstRange2 != null && adxExcelUtils.Application.Intersect(WorksheetFirstRange2, SecondSource.BaseRange) != null))
              {
                throw new EAdxExcelAddinWarning("Some cells in the Lookup Table may be shifted after merging.\nPlease move the Lookup Table to another worksheet or workbook and run the add-in again.");
              }
            }
          }

          // OK switches AddNewRowsToTheEnd off in the options; Cancel throws the abort exception.
          if (Options.AddNewRowsToTheEnd && WorksheetFirstRange1 != null && !adxRangeUtils.IsEmptyValuesRange(WorksheetFirstRange1))
          {
            if (MessageBox.Show("Merge Tables Wizard has found data below your Master table. To prevent data corruption, no new rows will be added to your main table.\nWould you like to continue?","Merge Tables Wizard",MessageBoxButtons.OKCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
              Options.AddNewRowsToTheEnd = false;
            }
            else
            {
              throw new EAdxExcelAddinAbortException();
            }
          }
        }

        /// <summary>
        /// Copies values area by area, pairing source and destination areas by index. Both ranges
        /// therefore need the same area layout, such as the same visible-row areas of two columns.
        /// Copy mode is ended in the finally.
        /// </summary>
        private void CopyMultiAreaRangeValues(Excel.Range ASourceRange, Excel.Range ADestRange) {
          Excel.Areas ASourceAreas = ASourceRange.Areas;
          Excel.Areas ADestAreas = ADestRange.Areas;
          Excel.Range ASourceCopyRange = null, ADestCopyRange = null;

          try {
            for (int i = 1; i <= ASourceAreas.Count; i++) {
              try {
                ASourceCopyRange = ASourceAreas[i] as Excel.Range;
                ADestCopyRange = ADestAreas[i] as Excel.Range;
                ASourceCopyRange.Copy(Type.Missing);
                ADestCopyRange.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteValues, 
                  Microsoft.Office.Interop.Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
              }
              finally {
                adxUtils.ReleaseComObject(ASourceCopyRange);
                adxUtils.ReleaseComObject(ADestCopyRange);
              }
            }
          }
          finally {
            adxUtils.ReleaseComObject(ASourceAreas);
            adxUtils.ReleaseComObject(ADestAreas);
            adxExcelUtils.Application.CutCopyMode = false;
          }
        }

        

        /// <summary>
        /// Empties cells whose value is "". A TRUE/0 flag formula is written per row in
        /// EmptyCellFlagColumn, SpecialCells picks the TRUE results, and the matching data cells
        /// are cleared. The flags are then erased so the column can be reused. For example, data
        /// {"x", "", 7} gives flags {0, TRUE, 0}, and only the middle cell is cleared.
        /// </summary>
        private void ClearContentsForEmptyCells(Excel.Range ADataColumnRange, Excel.Range EmptyCellFlagColumn)
        {
            Excel.Range EmptyCellFlags = null;
            Excel.Range EmptyCells = null;
            Excel.Range EmptyRows = null;

            
            EmptyCellFlags = adxExcelUtils.Application.Intersect(EmptyCellFlagColumn.EntireColumn, ADataColumnRange.EntireRow);

            adxRangeUtils.set_FormulaR1C1(EmptyCellFlags, string.Format("=IF({0}=\"\",TRUE,0)", adxRangeUtils.AddressR1C1(ADataColumnRange.Cells[1, 1] as Excel.Range, false, false, 
              false, EmptyCellFlags.Cells[1, 1])));


            // SpecialCells yields null when no row is empty, and then nothing but the flags is
            // cleared.
            EmptyCells = adxRangeUtils.SpecialCells(EmptyCellFlags, XlCellType.xlCellTypeFormulas, XlSpecialCellsValue.xlLogical);
            if (EmptyCells != null) {
              EmptyRows = adxExcelUtils.Application.Intersect(EmptyCells.EntireRow, ADataColumnRange);
              EmptyRows.ClearContents();
            }

            EmptyCellFlags.ClearContents();
        }

        /// <summary>
        /// Returns "" for null and for a boxed int, which is how Value2 reports error cells. Every
        /// other value uses ToString.
        /// </summary>
        private string CellValueToString(Object cellValue)
        {
            if (cellValue == null || cellValue is int)
            {
                return string.Empty;
            }
            return cellValue.ToString();
        }

        /// <summary>
        /// Only sets the flag. Processing stops at the next CancelProcessing poll, after the
        /// current block finishes.
        /// </summary>
        public void InterruptSearch()
        {
            this.searchStopped = true;
        }


        /// <summary>
        /// Checks the master range and throws a warning on the first problem found. The checks
        /// cover grouped sheets, a shared workbook, a protected sheet, a pivot table, empty values,
        /// fewer than two rows, and more than one area. For transition formula evaluation it asks
        /// the user and either clears the option or aborts.
        /// </summary>
        public void ValidateSourceRange(Excel.Range ARange)
        {
          if (adxExcelUtils.Application.ActiveWindow != null)
            if (adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
            {
              throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.", ((_Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
            }

            CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);
            if (ARange.Worksheet.ProtectContents)
            {
              // The menu path in the message depends on version, with ribbon wording from Excel
              // 2007 (version 12).
              throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ? "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." : "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
            }

            if (adxRangeUtils.HasPivotTable(ARange))
            {
                throw new EAdxExcelAddinWarning("The Merge Tables Wizard can not process the Pivot Table.\nPlease select any other table.");
            }

            if (ARange.Worksheet.TransitionExpEval)
            {
                string AString = string.Empty;
                // Picks the menu path shown in the prompt for the running Excel version; any
                // version after Excel 2007 takes the default.
                switch (adxExcelUtils.Application.appVersion)
                {
                    case ExcelVersion.Excel2000:
                    case ExcelVersion.Excel2002:
                    case ExcelVersion.Excel2003:
                        AString = "Tools->Options->Transition";
                        break;
                    case ExcelVersion.Excel2007:
                        AString = "Excel Options->Advanced->Lotus compatibility Settings";
                        break;
                    default:
                        AString = "File->Options->Advanced->Lotus compatibility Settings";
                        break;
                }

                if (DialogResult.Yes == MessageBox.Show(string.Format("The Merge Tables Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.", ARange.Worksheet.Name, AString), "Merge Tables Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand))
                {
                    ARange.Worksheet.TransitionExpEval = false;
                }
                else
                {
                    throw new EAdxExcelAddinAbortException();
                }
            }
            if (adxRangeUtils.IsEmptyValuesRange(ARange))
            {
              throw new EAdxExcelAddinWarning("The Merge Tables Wizard cannot process the selected range.\nMake sure the selection contains any data and try again.");
            }

            if (ARange.Rows.Count < 2 || ARange.Areas.Count > 1)
            {
              throw new EAdxExcelAddinWarning("The Master Table is not valid!\nIt must contain one block of contiguous cells and at least two data rows.");
            }
        }

        /// <summary>
        /// Runs the same checks as ValidateSourceRange for the lookup range, without the
        /// pivot-table and two-row tests. It also refuses a filtered range.
        /// </summary>
        public void ValidateSecondRange(Excel.Range ARange)
        {
          if (adxExcelUtils.Application.ActiveWindow != null)
            if (adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
            {
              throw new EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.", ((_Workbook)adxExcelUtils.Application.ActiveWorkbook).Name));
            }

            CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);

            if (ARange.Worksheet.ProtectContents)
            {
              throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ? "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to\nReview tab -> Changes group -> Unprotect Sheet button.\nYou may be prompted for a password." : "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
            }

            if (ARange.Worksheet.TransitionExpEval)
            {
                string AString = string.Empty;
                switch (adxExcelUtils.Application.appVersion)
                {
                    case ExcelVersion.Excel2000:
                    case ExcelVersion.Excel2002:
                    case ExcelVersion.Excel2003:
                        AString = "Tools->Options->Transition";
                        break;
                    case ExcelVersion.Excel2007:
                        AString = "Excel Options->Advanced->Lotus compatibility Settings";
                        break;
                    default:
                        AString = "File->Options->Advanced->Lotus compatibility Settings";
                        break;
                }


                if (DialogResult.Yes == MessageBox.Show(string.Format("The Merge Tables Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.", ARange.Worksheet.Name, AString), "Merge Tables Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand))
                {
                    ARange.Worksheet.TransitionExpEval = false;
                }
                else
                {
                    throw new EAdxExcelAddinAbortException();
                }
            }
            if (adxRangeUtils.IsEmptyValuesRange(ARange))
            {
              throw new EAdxExcelAddinWarning("The Merge Tables Wizard cannot process the selected range.\nMake sure the selection contains any data and try again.");
            }

            if (ARange.Areas.Count > 1)
            {
              throw new EAdxExcelAddinWarning("The Lookup Table is not valid!\nIt must contain one block of contiguous cells.");
            }
            if (adxRangeUtils.IsRangeFiltered(ARange))
            {
              throw new EAdxExcelAddinWarning("For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered.\nPlease reset your filter and try again.");
            }
        }

        /// <summary>
        /// Activates the range's sheet to read the selected-sheet count of its window, then
        /// reactivates the window that was active. Screen updating is off meanwhile and restored in
        /// the finally.
        /// </summary>
        private bool MultipleSheetsSelected(Excel.Range ARange)
        {
          bool Result = false;
          bool prevScreenUpdating = adxExcelUtils.Application.ScreenUpdating;
          try
          {
            adxExcelUtils.Application.ScreenUpdating = false;
            Excel.Window AWindow = adxExcelUtils.Application.ActiveWindow;
            adxWorksheetUtils.Activate(ARange.Worksheet);
            Result = (adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1);
            AWindow.Activate();
            return Result;
          }
          finally
          {
            adxExcelUtils.Application.ScreenUpdating = prevScreenUpdating;
          }
        }

        /// <summary>
        /// Throws AErrorMessage when the ranges overlap. An exception from Intersect, as for ranges
        /// on different sheets, counts as no overlap.
        /// </summary>
        public void ValidateRangeIntersected(Excel.Range AFirstRange, Excel.Range ASecondRange, string AErrorMessage)
        {
          Excel.Range AIntersectRange = null;
          try
          {
            try
            {
              AIntersectRange = adxExcelUtils.Application.Intersect(AFirstRange, ASecondRange);
            }
            catch
            {
              AIntersectRange = null;
            }
            if (AIntersectRange != null)
            {
              throw new EAdxExcelAddinWarning(AErrorMessage);
            }
          }
          finally
          {
            adxUtils.ReleaseComObject(AIntersectRange);
            AIntersectRange = null;
          }
        }
    /// <summary>
    /// Throws a warning naming the workbook when it is shared; both validators call it.
    /// </summary>
    public static void CheckSharedWorkbook(Excel.Workbook AWorkbook) {
      if (adxWorkbookUtils.IsShared(AWorkbook))
      {
        throw new EAdxExcelAddinWarning(string.Format("Merge Tables Wizard can\'t process \"{0}\" workbook.<br>Please stop sharing the workbook and try again.<br>You can <a href=\"http://support.example/faq.php#unshareworkbook\">visit our support page for the instructions.</a>", AWorkbook.Name));
      }
    }
        /// <summary>
        /// Builds the summary from the counters of the last run, adding one line per non-zero item.
        /// For example, 40 matched of 50 processed with 2 updated columns gives "40 of 50 matching
        /// rows were found." and then "2 columns were updated." on a second line.
        /// </summary>
        public string GetFinalMessage()
        {
          string Result = string.Empty;
          if (FirstSource.MatchedRowsCount == 0)
          {
            Result = "No matching rows were found." + (FirstSource.AddedNewRowsCount > 0 ? "\n" + string.Format("{0} new rows were added.", FirstSource.AddedNewRowsCount) : string.Empty);
          }
          else
          {
            Result =
                string.Format("{0} of {1} matching rows were found.", FirstSource.MatchedRowsCount, FirstSource.ProcessedRowsCount)
                + ((FirstSource.UpdatedColumns.Count > 0) ? "\n" + string.Format("{0} columns were updated.", FirstSource.UpdatedColumns.Count) : string.Empty)
                + ((FirstSource.InsertedRange2Columns.Count > 0) ? "\n" + string.Format("{0} columns were inserted.", FirstSource.InsertedRange2Columns.Count) : string.Empty)
                + ((FirstSource.AddedNewRowsCount > 0) ? "\n" + string.Format("{0} new rows were added.", FirstSource.AddedNewRowsCount) : string.Empty);
          }
          return Result;
        }

        /// <summary>
        /// Must be set before Run: ProcessLookupData sets its range and steps it without a null
        /// check.
        /// </summary>
        public IProgressControl ProgressIndicator{get;set;}

        public delegate void ActionProcessEvent(ActionProcess Sender);
        public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);

        /// <summary>
        /// BeforeStart fires at the start of Run, ProcessRows after each master block, and
        /// AfterFinish at the end, with Success false after a cancel.
        /// </summary>
        public event ActionProcessEvent BeforeStart;
        public event ActionProcessFinishEvent AfterFinish;
        public event ActionProcessEvent ProcessRows;
     }

}
