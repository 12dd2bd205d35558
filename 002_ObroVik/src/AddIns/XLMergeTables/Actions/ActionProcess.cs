/*
 * Merges a lookup table into a master table in Excel through the COM interop API. It builds a text
 * key for each row of both tables in temporary work columns, finds each master row's partner row
 * with worksheet formulas, and then copies values into chosen master columns, appended columns, a
 * status column and, optionally, new rows at the bottom. Run is the entry point. It sets Excel to
 * a quiet, manual-calculation state, calls ProcessLookupData, and restores that state afterwards.
 * Progress goes to ProgressIndicator, and cancellation comes through InterruptSearch, which
 * CancelProcessing polls between blocks. The Validate* methods and CheckSharedWorkbook are meant
 * to run before Run and throw EAdxExcelAddinWarning to reject a range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Classes;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables.Actions {
	/// <summary>
	/// Holds one merge job: the options, the two source tables, the result counters kept on
	/// FirstSource, and the events raised while it runs. Only one run at a time uses the instance's
	/// fields.
	/// </summary>
	internal sealed class ActionProcess {
		#region ColumnMapItem Class

		/// <summary>
		/// Pairs a master column index with a lookup column index and the action that links them.
		/// ProcessLookupData uses the list of these pairs to copy new rows column by column and to
		/// copy column widths for appended columns.
		/// </summary>
		private class ColumnMapItem {
			public ColumnMapItem(int Table1ColumnIndex, int Table2ColumnIndex, ColumnActionType ActionType) {
				this.Table1ColumnIndex = Table1ColumnIndex;
				this.Table2ColumnIndex = Table2ColumnIndex;
				this.ActionType = ActionType;
			}

			public int Table1ColumnIndex { get; private set; }
			public int Table2ColumnIndex { get; private set; }
			public ColumnActionType ActionType { get; private set; }
		}
		#endregion

		/// <summary>
		/// Signature for BeforeStart and ProcessRows, which only pass the running instance.
		/// </summary>
		public delegate void ActionProcessEvent(ActionProcess Sender);
		/// <summary>
		/// Signature for AfterFinish. Success is true unless InterruptSearch was called during the
		/// run.
		/// </summary>
		public delegate void ActionProcessFinishEvent(ActionProcess Sender, bool Success);

		/// <summary>
		/// Both sources get this instance as owner. ActionResult starts empty and its row count is
		/// reset at the start of ProcessLookupData.
		/// </summary>
		public ActionProcess(AppOptions AOptions) {
			Options = AOptions;
			ActionResult = new ActionResult();
			FirstSource = new RangeSource(this);
			SecondSource = new xlRange(this);
		}

		/// <summary>
		/// Returns the length of the longest value in ARange by having Excel evaluate an array
		/// formula on the sheet. Cells holding errors count as 0. For example, keys "AB", "ABCDE"
		/// and #N/A give 5.
		/// </summary>
		private int CalculateMaxValueLength(Excel.Range ARange) {
			int result = 0;
			Excel.Worksheet wrkSheet = null;
			Excel.Areas areas = null;
			Excel.Range rngLastArea, rngSource;
			string strFormula;
			try	{
				wrkSheet = ARange.Worksheet;
				areas = ARange.Areas;
				rngLastArea = areas[areas.Count];
				// Spans from the first cell of the first area to the last cell of the last area,
				// so a multi-area range (visible rows only) is measured as one block, hidden rows
				// included.
				rngSource = (Excel.Range) wrkSheet.get_Range(areas[1].Cells[1, 1], rngLastArea.Cells[rngLastArea.Rows.Count, rngLastArea.Columns.Count]);
				// IFERROR exists only from Excel 2007 on, so older versions get the equivalent
				// IF(ISERROR()) form.
				if (adxExcelUtils.Application.appVersion >= ExcelVersion.ex2007) {
					strFormula = String.Format("=MAX(IFERROR(LEN({0}),0))", adxRangeUtils.Address(rngSource, true, true,
						adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
				} else {
					strFormula = String.Format("=MAX(IF(ISERROR(LEN({0})),0,LEN({0})))", adxRangeUtils.Address(rngSource, true, true,
						adxExcelUtils.Application.ReferenceStyle, false, Type.Missing));
				}
				// Evaluate returns the number boxed as a double, so it is unboxed before narrowing
				// to int.
				result =(int) (double) adxExcelUtils.InvokeMethod(wrkSheet, "Evaluate", new object[] {strFormula});
				return result;
			} finally {
				adxUtils.ReleaseComObject(areas);
				areas = null;
				adxUtils.ReleaseComObject(wrkSheet);
				wrkSheet = null;
			}
		}

		#region Private Methods

		/// <summary>
		/// Gives the number of tab separators that CreateConcatenationFormulaR1C1 puts into a key.
		/// With a single key column it is 1, because a tab is appended after that key. With n
		/// columns it is n - 1; for example, 3 key columns give 2. A key whose length equals this
		/// count therefore has only blank key cells.
		/// </summary>
		private int GetKeyValueSeparatorsCount(IList<xlColumnListItem> AKeyColumnList) {
			int result = 0;
			if (AKeyColumnList.Count == 1) {
				result = 1;
			} else {
				result = AKeyColumnList.Count - 1;
			}
			return result;
		}

		/// <summary>
		/// Builds one relative R1C1 formula that joins the key columns of a data row, with tabs in
		/// between, and upper-cases the result. The same formula is filled down a whole work
		/// column, and references are relative to the first cell of AFormulaRange. The upper-casing
		/// lets MATCH and VLOOKUP comparisons ignore case.
		/// </summary>
		private string CreateConcatenationFormulaR1C1(Excel.Range ADataRange, Excel.Range AFormulaRange, IList<xlColumnListItem> AKeyColumnList) {
			string result = String.Empty;
			StringBuilder strBuilder;
			Excel.Range rngDataCell = null;
			Excel.Range rngFormulaCell = null;
			int colCounter;
			try {
				rngDataCell = null;
				strBuilder = new StringBuilder(3000);
				// Starts the expression with an apostrophe string literal, so the joined key is
				// built as text from its first character.
				strBuilder.Append("\"'\"&");
				rngFormulaCell = AFormulaRange.Cells[1, 1] as Excel.Range;
				colCounter = 0;
				foreach (xlColumnListItem item in AKeyColumnList) {
					colCounter ++;
					try {
						rngDataCell = ADataRange.Cells[1, item.ColumnIndex] as Excel.Range;
						strBuilder.Append(colCounter > 1 ? "&" : String.Empty);
						// With IgnoreExtraSpaces, each key cell is wrapped in TRIM(CLEAN()), so
						// stray spaces and non-printing characters do not stop two keys from
						// matching.
						strBuilder.AppendFormat(Options.IgnoreExtraSpaces ? "TRIM(CLEAN({0}))" : "{0}", adxRangeUtils.AddressR1C1(rngDataCell, false, false, false, rngFormulaCell));
						// Adds a tab after every key but the last, or after the only key when
						// there is one. For keys A, B and C this gives A&tab&B&tab&C; for the
						// single key A it gives A&tab.
						strBuilder.Append(AKeyColumnList.Count == 1 || colCounter < AKeyColumnList.Count ? 
							String.Format("&\"{0}\"", "\t") : String.Empty);
					} finally {
						adxUtils.ReleaseComObject(rngDataCell);
						rngDataCell = null;
					}
				}
				// The result reads as =UPPER("'"&...), one formula for all rows of the work
				// column.
				result = String.Format("=UPPER({0})", strBuilder.ToString());
				return result;
			} finally {
				adxUtils.ReleaseComObject(rngFormulaCell);
				rngFormulaCell = null;
			}
		}

		#endregion

		/// <summary>
		/// Row count of each block the work columns are split into. Formulas are written, converted
		/// and checked one block at a time, and cancellation is polled between blocks.
		/// </summary>
		private int MAX_BLOCK_ROWS_COUNT = 1000;

		/// <summary>
		/// Set once in the constructor. CheckTable1ResultIntersection may still turn
		/// AddNewRowsToTheEnd off on this shared object.
		/// </summary>
		public readonly AppOptions Options = null;
		public readonly RangeSource FirstSource = null;
		public readonly xlRange SecondSource = null;
		/// <summary>
		/// Set by InterruptSearch and read by CancelProcessing. DoStartSearch resets it for each
		/// run.
		/// </summary>
		private bool searchStopped;

		public readonly ActionResult ActionResult = null;

		#region Public Methods

		/// <summary>
		/// Runs the merge. It switches off screen updating, interaction, the clipboard window,
		/// events, automatic table expansion and automatic calculation, runs ProcessLookupData, and
		/// restores those settings in the finally block. It raises BeforeStart first and
		/// AfterFinish last, even when processing throws.
		/// </summary>
		public void Run() {
			bool oldEnableEvents = false;
			bool newAutoExpandListRange = false;
            // Saves the lookup range in the shared temporary options before any columns are
            // inserted or deleted on its sheet.
            AppOptions.TemporaryOptions.SecondRangeSave = SecondSource.BaseRange;
			DoStartSearch();
			adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlWait;
			adxExcelUtils.Application.ScreenUpdating = false;
			adxExcelUtils.Application.Interactive = false;
			bool clipwinvisible = adxExcelUtils.Application.ClipboardWindowVisible;
			adxExcelUtils.Application.ClipboardWindowVisible = false;
			oldEnableEvents = adxExcelUtils.Application.EnableEvents;
			adxExcelUtils.Application.EnableEvents = false;
			object autoCorrect = null;
			// AutoExpandListRange is read and set by late binding, and only from Excel 2003 on.
			// Turning it off keeps tables from growing over the work columns that are inserted
			// next to them.
			if (adxExcelUtils.Application.appVersion >= ExcelVersion.ex2003) {
				autoCorrect = adxExcelUtils.Application.excelApp.GetType().InvokeMember("AutoCorrect", BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, null);
				newAutoExpandListRange =(bool) autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.GetProperty, null, autoCorrect, null);
				autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] {false});
			}
			// Manual calculation is restored in the finally block. Formulas written by
			// ProcessLookupData still produce values, because Excel calculates newly entered
			// formulas.
			Excel.XlCalculation oldCalculation = adxExcelUtils.Application.Calculation;
			adxExcelUtils.Application.Calculation = Excel.XlCalculation.xlCalculationManual;
			try {
				adxExcelUtils.Application.StatusBar = "Processing...";
				// Pumps pending window messages so that the status text and any progress window
				// redraw before the long run starts.
				System.Windows.Forms.Application.DoEvents();
				ProcessLookupData();
			} finally {
				if (adxExcelUtils.Application.appVersion >= ExcelVersion.ex2003) {
					autoCorrect.GetType().InvokeMember("AutoExpandListRange", BindingFlags.SetProperty, null, autoCorrect, new object[] {newAutoExpandListRange});
				}
				adxExcelUtils.Application.EnableEvents = oldEnableEvents;
				adxExcelUtils.Application.ClipboardWindowVisible = clipwinvisible;
				adxExcelUtils.Application.StatusBar = false;
				adxExcelUtils.Application.ScreenUpdating = true;
				adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlNorthwestArrow;
				adxUtils.ReleaseComObject(autoCorrect);
				adxExcelUtils.Application.Calculation = oldCalculation;
				// Raised after all settings are restored, so handlers see Excel in its normal
				// state.
				DoFinishSearch();
			}
		}
		#endregion

		#region Processing

		/// <summary>
		/// Raises AfterFinish with success equal to the opposite of searchStopped.
		/// </summary>
		private void DoFinishSearch() {
			if (AfterFinish != null) {
				AfterFinish(this, !searchStopped);
			}
		}

		/// <summary>
		/// Pumps window messages so a cancel control can call InterruptSearch, then reports whether
		/// it did. Every caller returns at once on true, and the finally blocks of
		/// ProcessLookupData still remove the work columns.
		/// </summary>
		private bool CancelProcessing() {
			System.Windows.Forms.Application.DoEvents();
			return searchStopped;
		}

		/// <summary>
		/// Resets the processed-row counter and the stop flag, then raises BeforeStart.
		/// </summary>
		private void DoStartSearch() {
			FirstSource.ProcessedRowsCount = 0;
			searchStopped = false;
			if (BeforeStart != null) {
				BeforeStart(this);
			}
		}

		/// <summary>
		/// Advances ProgressIndicator by one step. Step is set to 1 in ProcessLookupData.
		/// </summary>
		private void DoStep() {
			ProgressIndicator.PerformStep();
		}

		/// <summary>
		/// Raises ProcessRows after each master block, so listeners can read
		/// FirstSource.ProcessedRowsCount.
		/// </summary>
		private void DoProcessRows() {
			if (ProcessRows != null) {
				ProcessRows(this);
			}
		}

		/// <summary>
		/// Does the merge. It first creates work columns: key, row number and an optional new-row
		/// flag beside the lookup table; and key, match position, matched row, update formula and
		/// empty flag beside the master table. Formulas and value conversions fill them block by
		/// block to find each master row's partner row. Matched rows update the chosen master
		/// columns, fill the appended columns and set status text. Unmatched lookup rows may be
		/// appended as new rows. The finally blocks delete every work column and restore
		/// saved-state flags when nothing changed.
		/// </summary>
		private void ProcessLookupData() {
			// Indexed by the per-row flag in match1: 0 is no match, 1 is a match, and 3 is a match
			// with an updated value. The flag is set to 1 | 3 = 3, so index 2 is never read.
			String[] resultTextParts = {"Non-matching", "Matching", null, "Matching and updated"};
			const int FIRST_STATUS_COLUMN_WIDTH = 5;
			// The lookup sheet needs 2 work columns (key and original row number), plus a third
			// for the new-row test when rows are appended.
			int FIRST_KEY_COLUMN_WIDTH = 2 + (Options.AddNewRowsToTheEnd ? 1 : 0);
			Excel.Range lastDataColumn2 = null;
			Excel.Range lookupColumns = null;
			Excel.Range pasteCol = null;
			Excel.Range pasteCol2 = null;
			Excel.Range newRowsColumn = null;
			Excel.Range tempColumn2 = null;
			Excel.Range tempColumn = null;
			Excel.Range matchRowColumn = null;
			Excel.Range updateColumn = null;
			Excel.Range emptyFlagColumn = null;
			Excel.Range table1WorkColumns = null;
			Excel.Range insertedColumns = null;
			Excel.Range statusColumn = null;
			string strFormula2 = string.Empty;
			string strFormula4 = string.Empty;
			string strFormula3 = string.Empty;
			string strFormula6 = string.Empty;
			string strFormula1 = string.Empty;
			string strFormula0 = string.Empty;
			Excel.Range formulaCell = null;
			bool oldDisplayAlerts = adxExcelUtils.Application.DisplayAlerts;
			FirstSource.MatchedRowsCount = 0;
			FirstSource.AddedNewRowsCount = 0;
			FirstSource.ProcessedRowsCount = 0;
			ActionResult.ResultRowsCount = 0;
			// Outlines, subtotals and merged cells are rejected in both tables before anything is
			// inserted, because rows and columns are inserted, sorted and hidden later.
			if (adxRangeUtils.IsRowsOutlined(FirstSource.DataRange)) {
				throw new EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"" +
					"Master Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals" +
					" and run the wizard again.");
			}
			if (adxRangeUtils.ContainsMergedCells(FirstSource.DataRange)) {
				throw new EAdxExcelAddinWarning("You cannot use the Merge" +
					" Tables Wizard when the \"Master Table\" contains merged cells." +
					"\nPlease unmerge cells and run the wizard again.");
			}
			if (adxRangeUtils.IsRowsOutlined(SecondSource.DataRange)) {
				throw new EAdxExcelAddinWarning("You cannot use the Merge Tables Wizard when the \"" +
					"Lookup Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals" +
					" and run the wizard again.");
			}
			if (adxRangeUtils.ContainsMergedCells(SecondSource.DataRange)) {
				throw new EAdxExcelAddinWarning("You cannot use the Merge" +
					" Tables Wizard when the \"Lookup Table\" contains merged cells." +
					"\nPlease unmerge cells and run the wizard again.");
			}

			// May throw, ask the user, or clear Options.AddNewRowsToTheEnd. It must run before the
			// block counts and progress maximum are computed, because that option changes both.
			CheckTable1ResultIntersection();
			
			// Both workbooks' saved states are stored now, so the outer finally can restore them
			// after the temporary columns are removed.
			FirstSource.SaveWorkbookSavedState();
			SecondSource.SaveWorkbookSavedState();
			try {
				// Both tables are split into blocks of MAX_BLOCK_ROWS_COUNT rows only to size the
				// progress bar here; the work columns are split into blocks again below.
				adxExcelRowBlocks table1ProcessingBlocks = new adxExcelRowBlocks(FirstSource.DataRange, MAX_BLOCK_ROWS_COUNT);
				adxExcelRowBlocks table2ProcessingBlocks = new adxExcelRowBlocks(SecondSource.DataRange, MAX_BLOCK_ROWS_COUNT);
				ProgressIndicator.Minimum = 0;
				ProgressIndicator.Step = 1;
				// Matches the DoStep calls that follow: one after setup, one per lookup key block,
				// one after the sort, one per master block, one per new-row block when appending,
				// and one at the end. The last +1 is covered by setting Position to Maximum when
				// the run finishes.
				ProgressIndicator.Maximum = (table1ProcessingBlocks.Count + table2ProcessingBlocks.Count + 3 +
					(Options.AddNewRowsToTheEnd ? table2ProcessingBlocks.Count : 0) + 1);
				// Unless only filtered rows are processed, hidden rows are shown, so every row
				// takes part and the per-row arrays line up with the visible cells.
				if (!Options.ProcessFilteredRowsOnly) {
					FirstSource.DataRange.EntireRow.Hidden = false;
					SecondSource.DataRange.EntireRow.Hidden = false;
				}
				Excel.Range temp2 = null;
				try {
					try {
						// The sheet is activated before columns are inserted into it. Any failure
						// in this block is reported as stray data at the end of the sheet.
						adxWorksheetUtils.Activate(FirstSource.DataRange.Worksheet);
						temp2 = (FirstSource.DataRange.Cells[1, FirstSource.DataRange.Columns.Count] as Excel.Range)
							.get_Offset(0, 1).EntireColumn;
						// Lookup columns chosen for appending and the status column are inserted
						// directly right of the master data and trimmed to its rows. A placeholder
						// 1 goes into the last cell of each, and the inner finally block below
						// removes it again.
						if (FirstSource.InsertedRange2Columns.Count > 0) {
							insertedColumns = adxWorksheetUtils.InsertEntireColumns(temp2, FirstSource.InsertedRange2Columns.Count);
							insertedColumns = adxExcelUtils.Application.Intersect(FirstSource.DataRange.EntireRow, insertedColumns.EntireColumn);
							(insertedColumns.Cells[1, insertedColumns.Columns.Count] as Excel.Range).set_Value(Missing.Value, 1);
						}
						if (Options.InsertUpdateStatusColumn) {
							statusColumn = adxWorksheetUtils.InsertEntireColumns(temp2, 1);
							statusColumn = adxExcelUtils.Application.Intersect(FirstSource.DataRange.EntireRow, statusColumn.EntireColumn);
							(statusColumn.Cells[1, statusColumn.Columns.Count] as Excel.Range).set_Value(Missing.Value, 1);
						}
						// A master table that is an Excel table (ListObject) is widened by the
						// inserted columns, so they become part of it.
						if (adxRangeUtils.HasListObject(FirstSource.DataRange)) {
							object lstObj = adxRangeUtils.GetListObject(FirstSource.DataRange);
							adxListObjectUtils.Resize(lstObj, 
								adxListObjectUtils.GetListRowsCount(lstObj),
								adxListObjectUtils.GetListColumnsCount(lstObj)
								+ (Options.InsertUpdateStatusColumn ? 1 : 0) 
								+ FirstSource.InsertedRange2Columns.Count);
							adxUtils.ReleaseComObject(lstObj);
							lstObj = null;
						}
						// The five master work columns are placed right of the sheet's last used
						// cell, so no existing data sits inside them.
						temp2 = adxWorksheetUtils.FindLastCell(FirstSource.DataRange.Worksheet).get_Offset(0, 1).EntireColumn;
						table1WorkColumns = adxWorksheetUtils.InsertEntireColumns(temp2, FIRST_STATUS_COLUMN_WIDTH);
						table1WorkColumns = adxExcelUtils.Application.Intersect(FirstSource.DataRange.EntireRow, table1WorkColumns.EntireColumn);
						(table1WorkColumns.Cells[1, table1WorkColumns.Columns.Count] as Excel.Range).set_Value(Missing.Value, 1);
						// Column roles: 1 holds the master key text; 2 holds the MATCH position in
						// the sorted lookup keys; 3 holds the partner's original lookup row
						// number; 4 holds the update formula; 5 holds the temporary flags used for
						// blank clearing and coloring.
						tempColumn = table1WorkColumns.Columns[1, Type.Missing] as Excel.Range;		//First column in block
						tempColumn2 = table1WorkColumns.Columns[2, Type.Missing] as Excel.Range;		//Second
						matchRowColumn = table1WorkColumns.Columns[3, Type.Missing] as Excel.Range;		//Third
						updateColumn = table1WorkColumns.Columns[4, Type.Missing] as Excel.Range;		//Fourth
						emptyFlagColumn = table1WorkColumns.Columns[5, Type.Missing] as Excel.Range;	//Fifth
					} catch {
						throw new EAdxExcelAddinWarning("Merge Tables Wizard has found some extra data at the end of Sheet \"" +
							FirstSource.DataRange.Worksheet.Name + "\" that impede the correct work of the add-in.\n\nPlease press Ctrl + " +
							"End to locate such data and delete the cell(s).");
					}
					try {
						adxWorksheetUtils.Activate(SecondSource.DataRange.Worksheet);
						temp2 = adxWorksheetUtils.FindLastCell(SecondSource.DataRange.Worksheet).get_Offset(0, 1).EntireColumn;
						// The lookup work columns also go right of that sheet's last used cell and
						// are trimmed to the lookup data rows.
						lastDataColumn2 = adxWorksheetUtils.InsertEntireColumns(temp2, FIRST_KEY_COLUMN_WIDTH);
						lastDataColumn2 = adxExcelUtils.Application.Intersect(SecondSource.DataRange.EntireRow, lastDataColumn2.EntireColumn);
						(lastDataColumn2.Cells[1, lastDataColumn2.Columns.Count] as Excel.Range).set_Value(Missing.Value, 1);
						lookupColumns = lastDataColumn2;
						pasteCol = lookupColumns.Columns[1, Type.Missing] as Excel.Range;		//First column in block
						pasteCol2 = lookupColumns.Columns[2, Type.Missing] as Excel.Range;		//Second
						// newRowsColumn stays null unless rows are appended, and it is only used
						// inside the branch that appends rows.
						if (Options.AddNewRowsToTheEnd) {
							newRowsColumn = lookupColumns.Columns[3, Type.Missing] as Excel.Range;	//Third
						}						
					} catch {
						throw new EAdxExcelAddinWarning("Merge Tables Wizard has found some extra data at the end of Sheet \"" +
							SecondSource.DataRange.Worksheet.Name + "\" that impede the correct work of the add-in.\n\nPlease press Ctrl + " +
							"End to locate such data and delete the cell(s).");
					}
					
				} finally {
					// Runs on success as well: it removes the placeholder values and any formats
					// from the new columns so they start blank. Work columns are also narrowed to
					// 0.1 so they barely show while processing.
					adxUtils.ReleaseComObject(temp2);
					temp2 = null;
					if (insertedColumns != null) {
						(insertedColumns.Cells[1, insertedColumns.Columns.Count] as Excel.Range).set_Value(Missing.Value, string.Empty);
						insertedColumns.Clear();
						insertedColumns.NumberFormat = string.Empty;
					}
					if (statusColumn != null) {
						(statusColumn.Cells[1, statusColumn.Columns.Count] as Excel.Range).set_Value(Missing.Value, string.Empty);
						statusColumn.Clear();
						statusColumn.NumberFormat = string.Empty;
					}
					if (table1WorkColumns != null) {
						table1WorkColumns.ColumnWidth = 0.1f;
						(table1WorkColumns.Cells[1, table1WorkColumns.Columns.Count] as Excel.Range).set_Value(Missing.Value, string.Empty);
						table1WorkColumns.Clear();
						table1WorkColumns.NumberFormat = string.Empty;
					}
					if (lastDataColumn2 != null) {
						lastDataColumn2.ColumnWidth = 0.1f;
						(lastDataColumn2.Cells[1, lastDataColumn2.Columns.Count] as Excel.Range).set_Value(Missing.Value, string.Empty);
						lastDataColumn2.Clear();
						lastDataColumn2.NumberFormat = string.Empty;
					}
				}
				// One progress step for the setup, then the first cancellation check.
				DoStep();
				if (CancelProcessing()) {
					return;
				}
				(pasteCol2.Cells[1, 1] as Excel.Range).set_Value(Missing.Value, 1);
				// Numbers the lookup rows 1, 2, 3 and so on in the second column. Once the keys
				// are sorted, each key still carries the lookup row it came from. A single-cell
				// column keeps its 1 without AutoFill.
				if (pasteCol2.Rows.Count > 1 || pasteCol2.Columns.Count > 1) {
					(pasteCol2.Cells[1, 1] as Excel.Range).AutoFill(pasteCol2, Excel.XlAutoFillType.xlFillSeries);
				}
				// Alerts are off while formulas are converted to values, so Excel does not stop on
				// prompts. They are restored after the loop and again in the outer finally.
				oldDisplayAlerts = adxExcelUtils.Application.DisplayAlerts;
				adxExcelUtils.Application.DisplayAlerts = false;
				// Key formula for the lookup table, relative to the first key work cell so it
				// fills down correctly.
				strFormula3 = CreateConcatenationFormulaR1C1(SecondSource.DataRange, pasteCol, SecondSource.RangeColumns.KeyColumns);
				adxExcelRowBlocks hackBlocks = new adxExcelRowBlocks(pasteCol, MAX_BLOCK_ROWS_COUNT);
				Excel.Range rngHackBlock = null;
				// For each block, the key formula is written, the longest key is checked, formulas
				// are replaced by their text values, hyphens and apostrophes are handled by
				// ReplaceHyphenAndApostrophe, and then the block is released and progress and
				// cancellation are checked.
				for (int hackBlocksIndex = hackBlocks.LowerBound; hackBlocksIndex <= hackBlocks.UpperBound; hackBlocksIndex++) {
					rngHackBlock = hackBlocks[hackBlocksIndex];
					adxRangeUtils.set_FormulaR1C1(rngHackBlock, strFormula3);
					// Any block whose longest key is over 255 characters stops the whole merge
					// with a warning before more work is done.
					if (CalculateMaxValueLength(rngHackBlock) > 255) {
						throw new EAdxExcelAddinWarning("The total number of characters in one or more cells of the matching columns\n" +
							"exceeds the maximum limit of 254.");
					}
					// Converting to constants means the later sort and lookup formulas work on
					// fixed text that no longer depends on the lookup data.
					adxRangeUtils.RangeValueToConst(rngHackBlock, adxRangeUtils.ConstConversionType.ConvertFormulas);
					adxRangeUtils.ReplaceHyphenAndApostrophe(rngHackBlock);
					adxUtils.ReleaseComObject(rngHackBlock);
					rngHackBlock = null;
					DoStep();
					if (CancelProcessing()) {
						return;
					}
				}
				adxExcelUtils.Application.DisplayAlerts = oldDisplayAlerts;
				// Sorts the key and row-number columns together by key in descending order. MATCH
				// with type -1 below needs that order. A single row or single cell needs no sort.
				if (!adxRangeUtils.IsSingleCellRange(lookupColumns) && lookupColumns.Rows.Count > 1) {
					lookupColumns.Sort(pasteCol.Cells[1, 1], Excel.XlSortOrder.xlDescending, Type.Missing, 
						Type.Missing, Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending, 
						Excel.XlYesNoGuess.xlNo, 1, false, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin,
						Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
					adxWorksheetUtils.SortFieldsClear(lookupColumns.Worksheet);
				}
				DoStep();
				if (CancelProcessing()) {
					return;
				}
				// Key formula for the master table, written block by block in the loop below.
				strFormula2 = CreateConcatenationFormulaR1C1(FirstSource.DataRange, tempColumn, FirstSource.RangeColumns.KeyColumns);
				formulaCell = (tempColumn2.Cells[1, 1] as Excel.Range);
				// Builds the position formula. If the key has only separators, it gives
				// ERROR.TYPE(7), which is #N/A because 7 is not an error value. Otherwise it gives
				// MATCH(key, lookup keys, -1), the position of the smallest sorted key that is not
				// less than the master key.
				strFormula4 = String.Format("=IF(LEN({0})={1},ERROR.TYPE(7),MATCH({0},{2},{3}))",
					adxRangeUtils.AddressR1C1(tempColumn.Cells[1, 1] as Excel.Range, false, false, false, formulaCell),
					this.GetKeyValueSeparatorsCount(FirstSource.RangeColumns.KeyColumns),
					adxRangeUtils.AddressR1C1(pasteCol, true, true, true, Type.Missing), -1);
				adxUtils.ReleaseComObject(formulaCell);
				formulaCell = null;
				formulaCell = (matchRowColumn.Cells[1, 1] as Excel.Range);
				// Builds the row formula: it keeps the match only if the key found at that
				// position equals the master key exactly, and then returns the original lookup row
				// number from the second column. For example, master key "AB" with position 4 and
				// sorted keys ... "AC","AB" ... gives #N/A unless row 4 holds "AB".
				strFormula1 = String.Format("=IF(INDEX({0},{1},1)={2},INDEX({0},{1},2),ERROR.TYPE(7))",
					adxRangeUtils.AddressR1C1(lookupColumns, true, true, true, Type.Missing),
					adxRangeUtils.AddressR1C1(tempColumn2.Cells[1, 1] as Excel.Range, false, false, false, formulaCell), 
					adxRangeUtils.AddressR1C1(tempColumn.Cells[1, 1] as Excel.Range, false, false, false, formulaCell));
				adxUtils.ReleaseComObject(formulaCell);
				formulaCell = null;

				oldDisplayAlerts = adxExcelUtils.Application.DisplayAlerts;
				adxExcelUtils.Application.DisplayAlerts = false;
				// Master rows are handled one block at a time. Each block builds keys and match
				// rows, then appended columns, updates and status, and finally reports progress.
				adxExcelRowBlocks copyRowBlocks = new adxExcelRowBlocks(tempColumn, MAX_BLOCK_ROWS_COUNT);
				Excel.Range rngCopyBlock = null, rngSource = null;
				Excel.Range partnerRow = null;
				for (int copyBlocksIndex = copyRowBlocks.LowerBound; copyBlocksIndex <= copyRowBlocks.UpperBound; copyBlocksIndex++) {
					rngCopyBlock = copyRowBlocks[copyBlocksIndex];
					rngSource = rngCopyBlock;
					// In filtered mode only the visible cells of the block get formulas. A block
					// with no visible cells gives null and is skipped entirely, with no progress
					// step.
					if (Options.ProcessFilteredRowsOnly) {
						rngSource = adxRangeUtils.SpecialCells(rngCopyBlock, Excel.XlCellType.xlCellTypeVisible, Excel.XlSpecialCellsValue.xlLogical);
					}
					Excel.Range matchCells = null;
					Excel.Range matchRowCells = null;
					// partnerRow covers the entire rows of the processed cells. Intersecting it
					// with any work column gives that column's cells for the same rows, even when
					// rngSource has several areas.
					if (rngSource != null) {
						partnerRow = rngSource.EntireRow;
						// Master keys are built, length-checked and turned into constants in the
						// same way as the lookup keys.
						adxRangeUtils.set_FormulaR1C1(rngSource, strFormula2);
						if (CalculateMaxValueLength(rngSource) > 255) {
							throw new EAdxExcelAddinWarning("The total number of characters in one or more cells of the matching columns\n" +
								"exceeds the maximum limit of 254.");
						}
						adxRangeUtils.RangeValueToConst(rngSource, adxRangeUtils.ConstConversionType.ConvertFormulas);
						adxRangeUtils.ReplaceHyphenAndApostrophe(rngSource);
						// Match position and matched lookup row are written as formulas and left
						// live. Later formulas in this block read them.
						matchCells = adxExcelUtils.Application.Intersect(tempColumn2, partnerRow);
						adxRangeUtils.set_FormulaR1C1(matchCells, strFormula4);
						matchRowCells = adxExcelUtils.Application.Intersect(matchRowColumn, partnerRow);
						adxRangeUtils.set_FormulaR1C1(matchRowCells, strFormula1);
						// Each appended column gets INDEX(lookup table, matched row, source
						// column) for its rows. Unmatched rows and blank sources give "". Values
						// are then fixed, the "" results are cleared, and the number format is
						// copied from the first data cell of the source column.
						if (FirstSource.InsertedRange2Columns.Count > 0) {
							int addIndex = 0;
							int addColumnIndex = 1;
							while (addIndex < FirstSource.InsertedRange2Columns.Count) {
								Excel.Range addedCells = adxExcelUtils.Application.Intersect(insertedColumns.Columns[addColumnIndex, Type.Missing] as Excel.Range, partnerRow);
								formulaCell = addedCells.Cells[1, 1] as Excel.Range;
								adxRangeUtils.set_FormulaR1C1(addedCells,
									String.Format("=IF(ISERROR({0}),\"\",IF(INDEX({1},{0},{2})=\"\",\"\",INDEX({1},{0},{2})))",
									adxRangeUtils.AddressR1C1(matchRowCells.Cells[1, 1] as Excel.Range, false, false, false, formulaCell),
									adxRangeUtils.AddressR1C1(SecondSource.DataRange, true, true, true, Type.Missing),
									FirstSource.InsertedRange2Columns[addIndex].ColumnIndex));
								adxUtils.ReleaseComObject(formulaCell);
								formulaCell = null;
								adxRangeUtils.RangeValueToConst(addedCells, adxRangeUtils.ConstConversionType.ConvertFormulas);
								ClearContentsForEmptyCells(addedCells, emptyFlagColumn);
								// Takes the number format of the lookup column's first data cell
								// for the whole appended block.
								addedCells.NumberFormat = (SecondSource.DataRange.Cells[1, FirstSource.InsertedRange2Columns[addIndex].ColumnIndex] as Excel.Range).NumberFormat;
								adxUtils.ReleaseComObject(addedCells);
								addedCells = null;
								addIndex ++;
								addColumnIndex ++;
							}
						}
						// updateCells and matchRowCells cover only the processed cells. blockRows,
						// updateCheckCells and matchCheckCells cover every row of the block in
						// filtered mode, so the arrays below have one entry per block row, hidden
						// rows included.
						Excel.Range updateCells = adxExcelUtils.Application.Intersect(updateColumn, partnerRow);
						Excel.Range blockRows = Options.ProcessFilteredRowsOnly ? rngCopyBlock.EntireRow : partnerRow;
						Excel.Range updateCheckCells = Options.ProcessFilteredRowsOnly ? adxExcelUtils.Application.Intersect(updateColumn, blockRows) : updateCells;
						Excel.Range matchCheckCells = Options.ProcessFilteredRowsOnly ? adxExcelUtils.Application.Intersect(matchRowColumn, blockRows) : matchRowCells;
						// match1 gets 1 where the matched row is a number and 0 where it is an
						// error or blank. For example, the values 7, #N/A, 2 give 1, 0, 1 and a
						// matchResultsCount of 2.
						object[,] table1StatusArray = GetValueArray(matchCheckCells);
						int array1Count = adxRangeUtils.RowsCount(updateCheckCells);
						int[] match1 = new int[array1Count];
						int[] newKeyMatch1 = new int[array1Count];
						int matchResultsCount = 0;
						for (int matchCounter = 0; matchCounter < match1.Length; matchCounter++) {
							if (table1StatusArray[matchCounter + 1, 1] is double) {
								match1[matchCounter] = 1;
								matchResultsCount ++;
							} else {
								match1[matchCounter] = 0;
							}
						}
						table1StatusArray = null;
						// Each column that takes updates goes through the same steps: build an
						// update formula, compare its results with the current master values, and
						// write back only if some matched row differs.
						for (int addColumnCounter = 0; addColumnCounter < FirstSource.UpdatedColumns.Count; addColumnCounter++) {
							Excel.Range masterCells = adxExcelUtils.Application.Intersect(FirstSource.DataRange.Columns[FirstSource.UpdatedColumns[addColumnCounter].Range1Column.ColumnIndex, Type.Missing] as Excel.Range, partnerRow);
							Excel.Range masterCheckCells = Options.ProcessFilteredRowsOnly ? adxExcelUtils.Application.Intersect(
								FirstSource.DataRange.Columns[FirstSource.UpdatedColumns[addColumnCounter].Range1Column.ColumnIndex, Type.Missing] as Excel.Range, blockRows) : masterCells;
							// With ClearColorOfNonUpdatedCells, the fill is removed from every
							// processed cell of the column. Cells that get updated may be colored
							// again below.
							if (Options.ClearColorOfNonUpdatedCells) {
								masterCells.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
							}
							// With no matches in the block, the column is left as it is.
							if (matchResultsCount > 0) {
								strFormula0 = "";
								// Unmatched rows keep the master value, with blank kept as "". In
								// this branch, a matched row whose lookup cell is blank also keeps
								// the master value. In the other branch, a blank lookup cell
								// blanks the master cell.
								if (Options.UpdateWithNonEmptyValues) {
									formulaCell = updateCells.Cells[1, 1] as Excel.Range;
									strFormula0 = String.Format("IF(ISERROR({0}),IF({1}=\"\",\"\",{1}), IF(INDEX({2},{0},{3})=\"\",IF({1}=\"\",\"\",{1}),INDEX({2},{0},{3})) )",
											adxRangeUtils.AddressR1C1(matchRowCells.Cells[1, 1] as Excel.Range, false, false, false, formulaCell), 
											adxRangeUtils.AddressR1C1(masterCells.Cells[1, 1] as Excel.Range, false, false, false, formulaCell),
											adxRangeUtils.AddressR1C1(SecondSource.DataRange, true, true, true, Type.Missing),
											FirstSource.UpdatedColumns[addColumnCounter].Range2Column.ColumnIndex);
									adxUtils.ReleaseComObject(formulaCell);
									formulaCell = null;
								} else {
									formulaCell = updateCells.Cells[1, 1] as Excel.Range;
									strFormula0 = String.Format("IF(ISERROR({0}),IF({1}=\"\",\"\",{1}), IF(INDEX({2},{0},{3})=\"\",\"\",INDEX({2},{0},{3})) )",
											adxRangeUtils.AddressR1C1(matchRowCells.Cells[1, 1] as Excel.Range, false, false, false, formulaCell), 
											adxRangeUtils.AddressR1C1(masterCells.Cells[1, 1] as Excel.Range, false, false, false, formulaCell),
											adxRangeUtils.AddressR1C1(SecondSource.DataRange, true, true, true, Type.Missing),
											FirstSource.UpdatedColumns[addColumnCounter].Range2Column.ColumnIndex);
									adxUtils.ReleaseComObject(formulaCell);
									formulaCell = null;
								}
								// With UpdateOnlyEmptyMasterTableValues, the formula is wrapped so
								// that master cells holding a value keep it and only blank ones
								// take the lookup result.
								if (Options.UpdateOnlyEmptyMasterTableValues) {
									formulaCell = updateCells.Cells[1, 1] as Excel.Range;
									strFormula0 = String.Format("=IF({0}=\"\",{1},{0})", adxRangeUtils.AddressR1C1(masterCells.Cells[1, 1] as Excel.Range, false, false, false, formulaCell), strFormula0);
									adxUtils.ReleaseComObject(formulaCell);
									formulaCell = null;
								} else {
									strFormula0 = "=" + strFormula0;
								}
								// The update formula fills the update column for the processed
								// rows. Its results are read back as arrays and compared with the
								// master values row by row.
								adxRangeUtils.set_FormulaR1C1(updateCells, strFormula0);
								object[,] table2StatusArray = GetValueArray(updateCheckCells);
								object[,] sourceColumn3 = GetValueArray(masterCheckCells);
								int diffResultsCount = 0;
								// A row counts as updated only if it matched and its new value
								// differs from the master value according to ValueEqualsXL. Such a
								// row is flagged 3 in newKeyMatch1, and match1 becomes 1 | 3 = 3.
								for (int diffCounter = 0; diffCounter < match1.Length; diffCounter++) {
									if ((match1[diffCounter] > 0) && !ValueEqualsXL(table2StatusArray[diffCounter + 1, 1], sourceColumn3[diffCounter + 1, 1])) {
										newKeyMatch1[diffCounter] = 3;
										match1[diffCounter] = match1[diffCounter] | newKeyMatch1[diffCounter];
										diffResultsCount ++;
									} else {
										newKeyMatch1[diffCounter] = 0;
									}
								}
								// The update column is pasted as values over the master column
								// only when at least one value differs. Unchanged cells get back
								// the same value, and "" results are then cleared to true blanks.
								if (diffResultsCount > 0) {
									this.CopyMultiAreaRangeValues(updateCells, masterCells);
									ClearContentsForEmptyCells(masterCells, emptyFlagColumn);
									// Rows to color are marked by writing 3 into the flag column.
									// SpecialCells then turns the numeric constants into one
									// range, and that range's rows are colored in the master
									// column.
									if (Options.ChangeUpdatedValuesColor) {
										Excel.Range colorCells = adxExcelUtils.Application.Intersect(emptyFlagColumn, masterCheckCells.EntireRow);
										// In filtered mode the flag cells are written one by one
										// over the block's rows. Otherwise one 2D array of the
										// same height is assigned in a single call.
										object cellValue = (int) 3;
										if (Options.ProcessFilteredRowsOnly) {
											colorCells.Value2 = null;
											Excel.Range cells = colorCells.Cells;
											for (int copyCounter = 0; copyCounter < newKeyMatch1.Length; copyCounter++) {
												if (newKeyMatch1[copyCounter] > 0) {
													Excel.Range cell = (Excel.Range) cells[copyCounter + 1, 1];
													cell.Value2 = cellValue;
													adxUtils.ReleaseComObject(cell);
												}
											}
											adxUtils.ReleaseComObject(cells);
										} else {
											object[,] newValues = new object[newKeyMatch1.Length, 1];
											for (int copyCounter = 0; copyCounter < newKeyMatch1.Length; copyCounter++) {
												if (newKeyMatch1[copyCounter] > 0) {
													newValues[copyCounter, 0] = cellValue;
												}
											}
											colorCells.Value2 = newValues;
										}
										// SpecialCells returns null when no numeric flag exists,
										// and then nothing is colored.
										colorCells = adxRangeUtils.SpecialCells(colorCells, Excel.XlCellType.xlCellTypeConstants, Excel.XlSpecialCellsValue.xlNumbers);
										Excel.Range coloredCells = null;
										if (colorCells != null) {
											coloredCells = adxExcelUtils.Application.Intersect(masterCheckCells, colorCells.EntireRow);
										}
										if (coloredCells != null) {
											coloredCells.Interior.Color = ColorTranslator.ToOle(Options.UpdatedValuesColor);
										}
									}
								}
								adxUtils.ReleaseComObject(masterCells);
								masterCells = null;
							}
						} // For

						// The status column takes text from resultTextParts for each row of the
						// block. A block with no matches gets "Non-matching" throughout.
						if (Options.InsertUpdateStatusColumn) {
							Excel.Range statusCells = adxExcelUtils.Application.Intersect(statusColumn, blockRows);
							statusCells.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
							if (matchResultsCount > 0) { // matches found
								// In filtered mode every row of the block is set to "Non-matching"
								// first. Only the matched rows are then overwritten one cell at a
								// time.
								if (Options.ProcessFilteredRowsOnly) {
									statusCells.Value2 = "Non-matching";
									Excel.Range cells = statusCells.Cells;
									for (int copyCounter = 0; copyCounter < match1.Length; copyCounter++) {
										if (match1[copyCounter] > 0) {
											Excel.Range cell = (Excel.Range) cells[copyCounter + 1, 1];
											cell.Value2 = resultTextParts[match1[copyCounter]];
											adxUtils.ReleaseComObject(cell);
										}
									}
									adxUtils.ReleaseComObject(cells);
								} else {
									// Without filtering, the status cells and match1 have the same
									// rows, so one array assignment writes all the status texts.
									object[,] newValues = new object[match1.Length, 1];
									for (int copyCounter = 0; copyCounter < match1.Length; copyCounter++) {
										newValues[copyCounter, 0] = resultTextParts[match1[copyCounter]];
									}
									statusCells.Value2 = newValues;
								}
							} else { // No matches found
								statusCells.Value2 = "Non-matching";
							}
							adxUtils.ReleaseComObject(statusCells);
							statusCells = null;
						}
						// Counts only the processed (visible) rows. GetFinalMessage reports this
						// number as the total.
						FirstSource.ProcessedRowsCount += adxRangeUtils.RowsCount(rngSource);
						DoStep();
						DoProcessRows();
					} // if rngSource != null
					// These COM references are released after each block. matchCells and
					// matchRowCells may still be null when the block was skipped.
					adxUtils.ReleaseComObject(partnerRow);
					partnerRow = null;
					adxUtils.ReleaseComObject(rngSource);
					rngSource = null;
					adxUtils.ReleaseComObject(matchCells);
					matchCells = null;
					adxUtils.ReleaseComObject(matchRowCells);
					matchRowCells = null;
					// Handle stop request
					if (CancelProcessing()) {
						// Cancelling here leaves the blocks already processed merged. The outer
						// finally still removes the work columns.
						return;
					}
				}
				// When a header row exists, the cell above the status column is labelled and each
				// appended column gets the lookup column's name.
				adxExcelUtils.Application.DisplayAlerts = oldDisplayAlerts;
				if (FirstSource.HasHeaderRow) {
					if (statusColumn != null) {
						(statusColumn.Cells[1, 1] as Excel.Range).get_Offset(-1, 0).set_Value(Missing.Value, "MTW Status");
					}
					if (FirstSource.InsertedRange2Columns.Count > 0) {
						int addIndex = 0;
						int addColumnIndex = 1;
						while (addIndex < FirstSource.InsertedRange2Columns.Count) {
							(insertedColumns.Cells[1, addColumnIndex] as Excel.Range).get_Offset(-1, 0).set_Value(Missing.Value, FirstSource.InsertedRange2Columns[addIndex].ColumnName);
							addIndex ++;
							addColumnIndex ++;
						}
					}
				}
				// WorksheetFunction.Count counts only numeric cells, so it gives the number of
				// master rows that have a matched lookup row number. #N/A and blank cells are not
				// counted.
				FirstSource.MatchedRowsCount = (int) (double) adxExcelUtils.Application.WorksheetFunction.GetType().InvokeMember("Count",
					BindingFlags.InvokeMethod, null, adxExcelUtils.Application.WorksheetFunction, new object[] {matchRowColumn});
				// Builds the column map for copying new rows. Key columns are paired by position,
				// so both tables need the same number of keys. Updated columns are paired as
				// chosen. Appended columns map to the master columns that follow its
				// RangeColumns.Count columns.
				List<ColumnMapItem> columnsMap = new List<ColumnMapItem>();
				IList<xlColumnListItem> table1Keys = FirstSource.RangeColumns.KeyColumns;
				IList<xlColumnListItem> table2Keys = SecondSource.RangeColumns.KeyColumns;
				for (int keysIndex = 0; keysIndex < table1Keys.Count; keysIndex++) {
					columnsMap.Add(new ColumnMapItem(table1Keys[keysIndex].ColumnIndex, table2Keys[keysIndex].ColumnIndex, ColumnActionType.MatchWith));
				}
				foreach (xlUpdatedColumnsItem updatedColumn in FirstSource.UpdatedColumns) {
					columnsMap.Add(new ColumnMapItem(updatedColumn.Range1Column.ColumnIndex, 
						updatedColumn.Range2Column.ColumnIndex, ColumnActionType.UpdateValuesIn));
				}
				for (int addedIndex = 0; addedIndex < FirstSource.InsertedRange2Columns.Count; addedIndex++) {
					columnsMap.Add(new ColumnMapItem(FirstSource.RangeColumns.Count + addedIndex + 1,
						FirstSource.InsertedRange2Columns[addedIndex].ColumnIndex, ColumnActionType.AddToTheEnd));
				}
				// New rows are found only when all rows are processed. The master work columns are
				// cleared first so stale formulas don't depend on the coming sorts.
				if (!Options.ProcessFilteredRowsOnly && Options.AddNewRowsToTheEnd) {
					emptyFlagColumn.ClearContents();
					updateColumn.ClearContents();
					matchRowColumn.ClearContents();
					tempColumn2.ClearContents();
					// Sorting the lookup work columns by original row number in ascending order
					// puts every key back beside its own lookup row.
					if (!adxRangeUtils.IsSingleCellRange(lookupColumns) && lookupColumns.Rows.Count > 1) {
						lookupColumns.Sort(pasteCol2.Cells[1, 1], Excel.XlSortOrder.xlAscending, Type.Missing, 
							Type.Missing, Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending, 
							Excel.XlYesNoGuess.xlNo, 1, false, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin,
							Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
						adxWorksheetUtils.SortFieldsClear(lookupColumns.Worksheet);
					}
					// Master keys are sorted ascending, because VLOOKUP with TRUE (approximate
					// match) below needs sorted data.
					if (!adxRangeUtils.IsSingleCellRange(tempColumn) && tempColumn.Rows.Count > 1) {
						tempColumn.Sort(tempColumn.Cells[1, 1], Excel.XlSortOrder.xlAscending, Type.Missing, 
							Type.Missing, Excel.XlSortOrder.xlAscending, Type.Missing, Excel.XlSortOrder.xlAscending, 
							Excel.XlYesNoGuess.xlNo, 1, false, Excel.XlSortOrientation.xlSortColumns, Excel.XlSortMethod.xlPinYin,
							Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal, Excel.XlSortDataOption.xlSortNormal);
						adxWorksheetUtils.SortFieldsClear(tempColumn.Worksheet);
					}
					formulaCell = (newRowsColumn.Cells[1, 1] as Excel.Range);
					// New-row test for each lookup row. A row whose key has only separators is
					// skipped (TRUE) only if its whole lookup row is blank; otherwise it gives
					// #N/A. Any other key gives TRUE if VLOOKUP finds it exactly among the master
					// keys, and #N/A if not, including when it sorts before them all.
					strFormula6 = String.Format("=IF(LEN({0})={1},IF(COUNTBLANK({2})={3},TRUE,ERROR.TYPE(7)),IF(VLOOKUP({0},{4},1,TRUE)={0},TRUE,ERROR.TYPE(7)))",
						adxRangeUtils.AddressR1C1(pasteCol.Cells[1, 1] as Excel.Range, false, false, false, formulaCell),
						GetKeyValueSeparatorsCount(SecondSource.RangeColumns.KeyColumns),
						adxRangeUtils.AddressR1C1(SecondSource.DataRange.Rows[1, Type.Missing] as Excel.Range, false, false, false, formulaCell),
						SecondSource.DataRange.Columns.Count,
						adxRangeUtils.AddressR1C1(tempColumn, true, true, true, Type.Missing));
					adxUtils.ReleaseComObject(formulaCell);
					formulaCell = null;
					// Counts rows already appended, so each later block is written below the
					// previous one.
					int InsertedRowsCount = 0;
					adxExcelRowBlocks rngCopyBlocks = new adxExcelRowBlocks(newRowsColumn, MAX_BLOCK_ROWS_COUNT);
					for (int copyCounter = rngCopyBlocks.LowerBound; copyCounter <= rngCopyBlocks.UpperBound; copyCounter++) {
						Excel.Range newKeyCells = rngCopyBlocks[copyCounter];
						adxRangeUtils.set_FormulaR1C1(newKeyCells, strFormula6);
						// The error cells mark lookup rows with no master partner. SpecialCells
						// gives null when every row in the block matched.
						newKeyCells = adxRangeUtils.SpecialCells(newKeyCells, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlErrors);
						if (newKeyCells != null) {
							// New rows are added at the end of the master. An Excel table grows
							// through ListObjectAddRows; a plain range gets rows inserted below
							// its last data row and any rows added earlier.
							this.FirstSource.AddedNewRowsCount += newKeyCells.Cells.Count;
							adxWorksheetUtils.Activate(FirstSource.DataRange.Worksheet);
							if (adxRangeUtils.HasListObject(FirstSource.DataRange)) {
								ListObjectAddRows(adxRangeUtils.GetListObject(FirstSource.DataRange), 
									newKeyCells.Cells.Count);
							} else {
								Excel.Range insertBeforeRange = null;
								Excel.Range firstDataRow = FirstSource.DataRange.Rows[1, Type.Missing] as Excel.Range;
								if (firstDataRow != null) {
									try {
										// The offset from the first data row equals the row count
										// plus the rows added so far, so it points at the first
										// row below the data.
										insertBeforeRange = adxRangeUtils.RangeOffset(firstDataRow, FirstSource.DataRange.Rows.Count + InsertedRowsCount, 0);
										if (insertBeforeRange != null) {
											InsertRows(insertBeforeRange, newKeyCells.Cells.Count);
										}
									} finally {
										Marshal.ReleaseComObject(firstDataRow);
										if (insertBeforeRange != null) {
											Marshal.ReleaseComObject(insertBeforeRange);
										}
									}
								}
							}
							Excel.Range newRowCells = null;
							// Each mapped lookup column is copied from the unmatched rows and
							// pasted as values below the master's data. Number formats are also
							// pasted from Excel 2002 on. Copy mode is then cancelled, the fill is
							// removed, and "" cells are cleared.
							foreach (ColumnMapItem columnMap in columnsMap) {
								Excel.Range sourceCells = adxExcelUtils.Application.Intersect(newKeyCells.EntireRow,
									SecondSource.DataRange.Columns[columnMap.Table2ColumnIndex, Type.Missing] as Excel.Range);
								sourceCells.Copy(Type.Missing);
								newRowCells = (FirstSource.DataRange.Cells[1, columnMap.Table1ColumnIndex] as Excel.Range).get_Offset(
									FirstSource.DataRange.Rows.Count + InsertedRowsCount, 0).get_Resize(newKeyCells.Cells.Count, 1);
								if (adxExcelUtils.Application.appVersion >= ExcelVersion.ex2002) {
									newRowCells.PasteSpecial(Excel.XlPasteType.xlPasteValuesAndNumberFormats, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
								} else {
									newRowCells.PasteSpecial(Excel.XlPasteType.xlPasteValues,
										Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone, false, false);
								}
								adxExcelUtils.Application.CutCopyMode = false;
								newRowCells.Interior.ColorIndex = Excel.XlColorIndex.xlColorIndexNone;
								ClearContentsForEmptyCells(newRowCells, emptyFlagColumn);
							} // foreach
							//Set status value for an inserted rows.
							if (Options.InsertUpdateStatusColumn) {
								// New rows are labelled "New row" in the status column, over the
								// rows the last mapped paste wrote.
								Excel.Range newStatusCells = adxExcelUtils.Application.Intersect(statusColumn.EntireColumn, newRowCells.EntireRow);
								newStatusCells.set_Value(Missing.Value, "New row");
								newStatusCells.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
								adxUtils.ReleaseComObject(newStatusCells);
								newStatusCells = null;
							}
							InsertedRowsCount += newKeyCells.Cells.Count;
						}
						DoStep();
						if (CancelProcessing()) {
							return;
						}
					} // for
				} // if adding new rows to the end
				(FirstSource.BaseRange.Cells[1, 1] as Excel.Range).Copy(Type.Missing);
				// Copying the master's first cell and cancelling copy mode at once ends the copy
				// state left by the pastes above.
				adxExcelUtils.Application.CutCopyMode = false;
				// If nothing matched and nothing was added, the inserted and status columns are
				// deleted again, and the outer finally restores the master workbook's saved state.
				// Otherwise the status column is autofit and appended columns take their source
				// widths.
				if (FirstSource.MatchedRowsCount == 0 && FirstSource.AddedNewRowsCount == 0) {
					if (insertedColumns != null) {
						insertedColumns.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
					}
					if (statusColumn != null) {
						statusColumn.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
					}
					try {
						adxRangeUtils.RangeSelect(SecondSource.BaseRange);
					} catch (Exception) {
						
					}
					try {
						adxRangeUtils.RangeSelect(FirstSource.DataRange.Cells[1, 1] as Excel.Range);
					} catch (Exception) {
						
					}
				} else {
					if (statusColumn != null) {
						statusColumn.EntireColumn.AutoFit();
					}
					Excel.Range table1Column = null, table2Column = null;
					foreach (ColumnMapItem columnMap in columnsMap) {
						if (columnMap.ActionType == ColumnActionType.AddToTheEnd) {
							table1Column = FirstSource.DataRange.Cells[1, columnMap.Table1ColumnIndex] as Excel.Range;
							table2Column = SecondSource.DataRange.Cells[1, columnMap.Table2ColumnIndex] as Excel.Range;
							table1Column.ColumnWidth = table2Column.ColumnWidth;
							adxUtils.ReleaseComObject(table1Column);
							table1Column = null;
							adxUtils.ReleaseComObject(table2Column);
							table2Column = null;
						}
					}
					// The lookup range is selected first and the master range last, so the master
					// is left selected. Selection failures, such as on hidden sheets, are ignored.
					try {
						adxRangeUtils.RangeSelect(SecondSource.BaseRange);
					} catch (Exception) {
						
					}
					try {
						adxRangeUtils.RangeSelect(FirstSource.DataRange);
					} catch (Exception) {
						
					}
				}
				DoStep();
				if (CancelProcessing()) {
					return;
				}
				// The progress bar is filled completely, which also covers the extra unit in
				// Maximum.
				ProgressIndicator.Position = ProgressIndicator.Maximum;
				System.Windows.Forms.Application.DoEvents();
			} finally {
				// This cleanup runs on success, on cancel and on exceptions. It deletes every work
				// column whole, releases all COM references and resets the used range of both
				// sheets.
				adxExcelUtils.Application.DisplayAlerts = oldDisplayAlerts;
				Excel.Worksheet baseDataSheet = null;
				Excel.Workbook baseDataWorkbook = null;
				Excel.Worksheet resultsSheet = null;
				Excel.Workbook resultsWorkbook = null;
				try {
					if (lastDataColumn2 != null) {
						lastDataColumn2.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
					}
					adxUtils.ReleaseComObject(lastDataColumn2);
					lastDataColumn2 = null;
					adxUtils.ReleaseComObject(lookupColumns);
					lookupColumns = null;
					adxUtils.ReleaseComObject(pasteCol);
					pasteCol = null;
					adxUtils.ReleaseComObject(pasteCol2);
					pasteCol2 = null;
					adxUtils.ReleaseComObject(newRowsColumn);
					newRowsColumn = null;
					if (table1WorkColumns != null) {
						table1WorkColumns.EntireColumn.Delete(Excel.XlDeleteShiftDirection.xlShiftToLeft);
					}
					adxUtils.ReleaseComObject(table1WorkColumns);
					table1WorkColumns = null;
					adxUtils.ReleaseComObject(tempColumn);
					tempColumn = null;
					adxUtils.ReleaseComObject(tempColumn2);
					tempColumn2 = null;
					adxUtils.ReleaseComObject(matchRowColumn);
					matchRowColumn = null;
					adxUtils.ReleaseComObject(updateColumn);
					updateColumn = null;
					adxUtils.ReleaseComObject(emptyFlagColumn);
					emptyFlagColumn = null;
					adxUtils.ReleaseComObject(insertedColumns);
					insertedColumns = null;
					adxUtils.ReleaseComObject(statusColumn);
					statusColumn = null;
						
					// The workbook of each sheet is taken from the worksheet's Parent.
					baseDataSheet = FirstSource.DataRange.Worksheet;
					baseDataWorkbook = baseDataSheet.Parent as Excel.Workbook;
					resultsSheet = SecondSource.DataRange.Worksheet;
					resultsWorkbook = resultsSheet.Parent as Excel.Workbook;
					adxWorksheetUtils.ResetUsedRange(baseDataSheet);
					adxWorksheetUtils.ResetUsedRange(resultsSheet);
					// With no matches and no new rows, the master workbook's saved state is
					// restored, since its content ended up unchanged.
					if (FirstSource.MatchedRowsCount == 0 && FirstSource.AddedNewRowsCount == 0) {
						FirstSource.RestoreWorkbookSavedState();
					}
					// A lookup table in a separate workbook only had temporary columns, so its
					// saved state is restored every time. When both tables share a workbook, that
					// restore is left to the master check above.
					if (!adxWorkbookUtils.SameWorkbook(baseDataWorkbook, resultsWorkbook)) {
						SecondSource.RestoreWorkbookSavedState();
					}
				} finally {
					adxUtils.ReleaseComObject(resultsWorkbook);
					adxUtils.ReleaseComObject(resultsSheet);
					adxUtils.ReleaseComObject(baseDataWorkbook);
					adxUtils.ReleaseComObject(baseDataSheet);
				}
			}
		}

		/// <summary>
		/// Inserts ARowsCount rows just above the first row of AInsertBeforeRange and returns a
		/// range over them. On row 1 only the range's own columns shift down; elsewhere entire rows
		/// are inserted. ProcessLookupData calls it without using the result.
		/// </summary>
		private static Excel.Range InsertRows(Excel.Range AInsertBeforeRange, int ARowsCount) {
			Excel.Range result = null;
			Excel.Worksheet wrkSheet = null;
			try {
				result = (AInsertBeforeRange.Rows[1, Type.Missing] as Excel.Range);
				wrkSheet = result.Worksheet;
				int resultColumsStart, resultColumnsCount;
				// On row 1 there is no row above to anchor to, so the new rows are found from
				// where the shifted range ended up.
				if (result.Row == 1) {
					// When the count equals the sheet's row count, the new cells are rebuilt from
					// row 1 at the range's start column and width.
					if (ARowsCount == adxWorksheetUtils.RowsCount(wrkSheet)) {
						resultColumsStart = (result.Cells[1, 1] as Excel.Range).Column;
						resultColumnsCount = adxRangeUtils.ColumnsCount(result);
						adxRangeUtils.CheckRangeResize(result, ARowsCount);
						result.get_Resize(ARowsCount, Type.Missing).Insert(Excel.XlInsertShiftDirection.xlShiftDown, Missing.Value);
						return (wrkSheet.Cells[1, resultColumsStart] as Excel.Range).get_Resize(ARowsCount, resultColumnsCount);
					} else {
						adxRangeUtils.CheckRangeResize(result, ARowsCount);
						result.get_Resize(ARowsCount, Type.Missing).Insert(Excel.XlInsertShiftDirection.xlShiftDown, Missing.Value);
						// After the insert, result refers to the row that moved down. Stepping
						// back ARowsCount rows gives the inserted block; for example, 3 rows
						// inserted at row 1 leave result at row 4, and offset -3 gives rows 1 to
						// 3.
						return result.get_Offset(-ARowsCount, 0).get_Resize(ARowsCount, Type.Missing);
					}
				} else {
					// The row above does not move during the insert, so the row below it is the
					// first inserted row.
					Excel.Range aboveRow = result.get_Offset(-1, 0);
					adxRangeUtils.CheckRangeResize(result, ARowsCount);
					result.get_Resize(ARowsCount, Type.Missing).EntireRow.Insert(Excel.XlInsertShiftDirection.xlShiftDown, Missing.Value);
					return aboveRow.get_Offset(1, 0).get_Resize(ARowsCount, Type.Missing);
				}
			}
			finally {
				if (result != null) {
					adxUtils.ReleaseComObject(result);
				}
				if (wrkSheet != null) {
					adxUtils.ReleaseComObject(wrkSheet);
				}
			}
		}

		/// <summary>
		/// Adds ARowsCount rows at the end of an Excel table by late binding. ListRows.Add with no
		/// position appends one row, and ARowsCount - 1 more cells are inserted at that row,
		/// shifting down within the table. The caller ignores the returned range.
		/// </summary>
		public static Excel.Range ListObjectAddRows(object AListObject, int ARowsCount) {
			object listRows = null;
			object firstRow = null;
			Excel.Range result = null;
			Excel.Range resizedRange = null;
			Excel.Range trimmedRange = null;
			try {
				listRows = AListObject.GetType().InvokeMember("ListRows", BindingFlags.GetProperty, null, AListObject, null);
				firstRow = listRows.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, listRows, new object[] {Type.Missing});
				result = (Excel.Range) firstRow.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, firstRow, null);
				if (ARowsCount > 1) {
					trimmedRange = result.get_Resize(ARowsCount - 1, Type.Missing);
					trimmedRange.Insert(Excel.XlInsertShiftDirection.xlShiftDown,  Missing.Value);
				}
				resizedRange = result.get_Resize(ARowsCount, Type.Missing);
				return resizedRange;
			} catch (Exception) {
				throw;
			} finally {
				adxUtils.ReleaseComObject(trimmedRange);
				adxUtils.ReleaseComObject(result);
				adxUtils.ReleaseComObject(firstRow);
				adxUtils.ReleaseComObject(listRows);
			}
		}

		/// <summary>
		/// Compares two cell values with null treated as an empty string, so an empty cell equals a
		/// "" formula result. Numbers and text never compare equal; for example, 5.0 and "5" are
		/// unequal.
		/// </summary>
		private static bool ValueEqualsXL(object obj1, object obj2) {
			return Object.Equals((obj1 ?? string.Empty), (obj2 ?? string.Empty));
		}

		/// <summary>
		/// Returns a range's Value2 as a 1-based 2D array. A single cell gives a scalar, which is
		/// wrapped in a 1x1 array starting at [1,1], so callers can index [row + 1, 1] in both
		/// cases.
		/// </summary>
		private static object[,] GetValueArray(Excel.Range range) {
			object[,] result = null;
			object value2 = range.Value2;
			if (value2 is Array) {
				result = (object[,]) value2;
			} else {
				result = (object[,]) Array.CreateInstance(typeof(object), new int[] {1, 1}, new int[] {1, 1});
				result[1, 1] = value2;
			}
			return result;
		}

		/// <summary>
		/// Runs before anything changes. It collects the used cells below the master table and to
		/// its right, each null when there are none or the table touches the sheet edge.
		/// </summary>
		private void CheckTable1ResultIntersection() {
			Excel.Range lastDataCell = null;
			Excel.Range table1BottomRange = null;
			Excel.Range table1RightRange = null;
			//Validation against shifted destination
			lastDataCell = (FirstSource.DataRange.Cells[FirstSource.DataRange.Rows.Count, FirstSource.DataRange.Columns.Count] as Excel.Range);
			table1BottomRange = null;
			adxRangeUtils.TExcelRangePos rangePosition = new adxRangeUtils.TExcelRangePos();
			if (lastDataCell.Row < lastDataCell.Worksheet.Rows.Count) {
				rangePosition.TopLeft.Row = lastDataCell.Row + 1;
				rangePosition.TopLeft.Column = 1;
				rangePosition.BottomRight.Row = lastDataCell.Worksheet.Rows.Count;
				rangePosition.BottomRight.Column = lastDataCell.Worksheet.Columns.Count;
				table1BottomRange = adxRangeUtils.RangeByPos(lastDataCell.Worksheet, rangePosition);
				table1BottomRange = adxExcelUtils.Application.Intersect(table1BottomRange,
					table1BottomRange.Worksheet.UsedRange);
			}
			table1RightRange = null;
			rangePosition = new adxRangeUtils.TExcelRangePos();
			if (lastDataCell.Column < lastDataCell.Worksheet.Columns.Count) {
				rangePosition.TopLeft.Row = 1;
				rangePosition.TopLeft.Column = lastDataCell.Column + 1;
				rangePosition.BottomRight.Row = lastDataCell.Worksheet.Rows.Count;
				rangePosition.BottomRight.Column = lastDataCell.Worksheet.Columns.Count;
				table1RightRange = adxRangeUtils.RangeByPos(lastDataCell.Worksheet, rangePosition);
				table1RightRange = adxExcelUtils.Application.Intersect(table1RightRange,
					table1RightRange.Worksheet.UsedRange);
			}
			// On a shared sheet, a lookup table in those areas would be moved by the row and
			// column inserts, so the run is refused when any option inserts rows or columns.
			if (adxWorksheetUtils.SameWorksheet(FirstSource.DataRange.Worksheet, SecondSource.DataRange.Worksheet)) {
				if (Options.AddNewRowsToTheEnd || FirstSource.InsertedRange2Columns.Count > 0 || Options.InsertUpdateStatusColumn) {
					if ((table1BottomRange != null && adxExcelUtils.Application.Intersect(
							table1BottomRange, SecondSource.BaseRange) != null) ||
						(table1RightRange != null && adxExcelUtils.Application.Intersect(table1RightRange, SecondSource.BaseRange) != null)) {
						throw new EAdxExcelAddinWarning("Some cells in the Lookup Table may be shifted after merging." +
							"\nPlease move the Lookup Table to another worksheet or workbook and run the add-in again.");
					}
				}
			}
			//End validation
			//Validation NewRows inserted above Matched Rows
			if (Options.AddNewRowsToTheEnd && table1BottomRange != null && !adxRangeUtils.IsEmptyValuesRange(table1BottomRange)) {
				// If data sits below the master table, rows can't be appended safely. OK continues
				// with AddNewRowsToTheEnd turned off on the shared options, and Cancel aborts.
				if (System.Windows.Forms.MessageBox.Show("Merge Tables Wizard has found data below your Master table. To prevent data corruption, no new rows will be added to your main table." +
					"\nWould you like to continue?", "Merge Tables Wizard", MessageBoxButtons.OKCancel,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.OK) {
					Options.AddNewRowsToTheEnd = false;
				} else {
					throw new EAdxExcelAddinAbortException();
				}
			}
		}

		/// <summary>
		/// Copies values area by area, pairing area i of the source with area i of the destination.
		/// Both ranges must have the same area layout, as the partner-row intersections used by the
		/// caller do. Copy mode is cancelled at the end.
		/// </summary>
		private void CopyMultiAreaRangeValues(Excel.Range ASourceRange, Excel.Range ADestRange) {
			Excel.Areas sourceAreas = ASourceRange.Areas;
			Excel.Areas destAreas = ADestRange.Areas;
			Excel.Range sourceArea = null;
			Excel.Range destArea = null;
			try {
				for (int i = 1; i <= sourceAreas.Count; i++) {
					try {
						sourceArea = sourceAreas[i];
						destArea = destAreas[i];
						sourceArea.Copy(Type.Missing);
						destArea.PasteSpecial(Excel.XlPasteType.xlPasteValues, Excel.XlPasteSpecialOperation.xlPasteSpecialOperationNone,
							false, false);
					} finally {
						adxUtils.ReleaseComObject(sourceArea);
						adxUtils.ReleaseComObject(destArea);
					}
				}
			} finally {
				adxUtils.ReleaseComObject(sourceAreas);
				adxUtils.ReleaseComObject(destAreas);
				adxExcelUtils.Application.CutCopyMode = false;
			}
		}

		/// <summary>
		/// Turns cells holding "" into true blanks. It writes =IF(cell="",TRUE,0) into the flag
		/// column for the same rows, picks the TRUE results with SpecialCells, clears those rows in
		/// ADataColumnRange, then clears the flags. For example, values "", "x" give flags TRUE, 0,
		/// and only the first is cleared.
		/// </summary>
		private void ClearContentsForEmptyCells(Excel.Range ADataColumnRange, Excel.Range EmptyCellFlagColumn) {
			Excel.Range flagColumn = null;
			Excel.Range tempRange = null;
			Excel.Range temp9 = null;
			flagColumn = adxExcelUtils.Application.Intersect(EmptyCellFlagColumn.EntireColumn, ADataColumnRange.EntireRow);
			// The flag formula is relative to the first flag cell, so each row tests its own data
			// cell.
			adxRangeUtils.set_FormulaR1C1(flagColumn, String.Format("=IF({0}=\"\",TRUE,0)", adxRangeUtils.AddressR1C1(ADataColumnRange.Cells[1, 1] as Excel.Range,
				false, false, false, flagColumn.Cells[1, 1])));
			// SpecialCells finds no logical result when no cell is empty, and then nothing is
			// cleared.
			tempRange = adxRangeUtils.SpecialCells(flagColumn, Excel.XlCellType.xlCellTypeFormulas, Excel.XlSpecialCellsValue.xlLogical);
			if (tempRange != null) {
				temp9 = adxExcelUtils.Application.Intersect(tempRange.EntireRow, ADataColumnRange);
				temp9.ClearContents();
			}
			flagColumn.ClearContents();
		}

		/// <summary>
		/// Returns "" for null and for boxed ints; any other value is turned into text with
		/// ToString.
		/// </summary>
		private string CellValueToString(object cellValue) {
			if (cellValue != null) {
				if (cellValue is int) {
					return String.Empty;
				} else {
					return cellValue.ToString();
				}
			} else {
				return String.Empty;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Only sets the flag. Processing stops at the next CancelProcessing check, between blocks.
		/// </summary>
		public void InterruptSearch() {
			searchStopped = true;
		}

		/// <summary>
		/// Must be set before Run, because ProcessLookupData sets its range and steps it without a
		/// null check.
		/// </summary>
		public IProgressControl ProgressIndicator { get; set; }

		/// <summary>
		/// Checks the master range. It requires no grouped sheets, an unshared workbook that is not
		/// marked final, an unprotected sheet and no pivot table. It offers to turn off transition
		/// formula evaluation. Finally it requires some data, at least two rows and a single area.
		/// </summary>
		public void ValidateSourceRange(Excel.Range ARange) {
			if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
				throw new EAdxExcelAddinWarning(String.Format("Multiple sheets are selected in workbook \"{0}\".\n" +
					"For correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.",
					adxExcelUtils.Application.ActiveWorkbook.Name));
			}

			CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);

			if (adxRangeUtils.IsFinal(ARange)) {
				throw new EAdxExcelAddinWarning("Sorry, it's not possible to use the add-in on a workbook marked as final.\n\n" +
					"To unmark the book, go to\nFile -> Info -> Protect Workbook -> Mark as Final.");
			}
			// Protection, pivot table and transition evaluation are tested in an else-if chain, so
			// only the first one that applies is reported.
			if (ARange.Worksheet.ProtectContents) {
				throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelVersion.ex2007 ?
					"Sorry, it's not possible to use the add-in on a protected sheet." +
					"\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet." :
					"You can not use the Merge Tables Wizard on a protected sheet!" +
					"\n\nTo unprotect the sheet go to" +
					" Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");

			} else if (adxRangeUtils.HasPivotTable(ARange)) {
				throw new EAdxExcelAddinWarning("The Merge Tables Wizard can not process the Pivot Table.\n" +
					"Please select any other table.");
			} else if (ARange.Worksheet.TransitionExpEval) {
				string message = string.Empty;
				switch (adxExcelUtils.Application.appVersion) {
					case ExcelVersion.ex2003:
					case ExcelVersion.ex2002:
					case ExcelVersion.ex2000:
						message = "Tools->Options->Transition";
						break;
					case ExcelVersion.ex2007:
						message = "Excel Options->Advanced->Lotus compatibility Settings";
						break;
					default:
						message = "File->Options->Advanced->Lotus compatibility Settings";
						break;
				}
				DialogResult continueProcessing = System.Windows.Forms.MessageBox.Show(string.Format("The Merge Tables Wizard can not process data on the " +
									"sheet \"{0}\" where option \"Transition formula evaluation\" is selected." +
									"\n\nClick \"Yes\" if you want the add-in to clear this option automatically." +
									"\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear " +
									"\"Transition Formula Evaluation\" check box.", ARange.Worksheet.Name, message),
					"Merge Tables Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
				if (continueProcessing == System.Windows.Forms.DialogResult.Yes) {
					ARange.Worksheet.TransitionExpEval = false;
				} else {
					throw new EAdxExcelAddinAbortException();
				}
			}
			if (adxRangeUtils.IsEmptyValuesRange(ARange)) {
				throw new EAdxExcelAddinWarning("The Merge Tables Wizard cannot process the selected range." +
					"\nMake sure the selection contains any data and try again.");
			} else if (ARange.Rows.Count < 2 || ARange.Areas.Count > 1) {
				throw new EAdxExcelAddinWarning("The Master Table is not valid!\nIt must contain one block of contiguous" +
					" cells and at least two data rows.");
			}
		}

		/// <summary>
		/// Checks the lookup range the same way as ValidateSourceRange, but without the pivot and
		/// row-count checks. In addition, it requires a single unfiltered area.
		/// </summary>
		public void ValidateSecondRange(Excel.Range ARange) {
			if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
				throw new EAdxExcelAddinWarning(String.Format("Multiple sheets are selected in workbook \"{0}\".\n" +
					"For correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.",
					adxExcelUtils.Application.ActiveWorkbook.Name));
			}
			CheckSharedWorkbook(ARange.Worksheet.Parent as Excel.Workbook);
			if (adxRangeUtils.IsFinal(ARange)) {
				throw new EAdxExcelAddinWarning("Sorry, it's not possible to use the add-in on a workbook marked as final.\n\n" +
					"To unmark the book, go to\nFile -> Info -> Protect Workbook -> Mark as Final.");
			}
			if (ARange.Worksheet.ProtectContents) {
				throw new EAdxExcelAddinWarning(adxExcelUtils.Application.appVersion >= ExcelVersion.ex2007 ?
					"Sorry, it's not possible to use the add-in on a protected sheet." +
					"\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet." :
					"You can not use the Merge Tables Wizard on a protected sheet!" +
					"\n\nTo unprotect the sheet go to" +
					" Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
			} else if (ARange.Worksheet.TransitionExpEval) {
				string message = string.Empty;
				switch (adxExcelUtils.Application.appVersion) {
					case ExcelVersion.ex2003:
					case ExcelVersion.ex2002:
					case ExcelVersion.ex2000:
						message = "Tools->Options->Transition";
						break;
					case ExcelVersion.ex2007:
						message = "Excel Options->Advanced->Lotus compatibility Settings";
						break;
					default:
						message = "File->Options->Advanced->Lotus compatibility Settings";
						break;
				}
				DialogResult continueProcessing = System.Windows.Forms.MessageBox.Show(string.Format("The Merge Tables Wizard can not process data on the " +
									"sheet \"{0}\" where option \"Transition formula evaluation\" is selected." +
									"\n\nClick \"Yes\" if you want the add-in to clear this option automatically." +
									"\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear " +
									"\"Transition Formula Evaluation\" check box.", ARange.Worksheet.Name, message),
					"Merge Tables Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
				if (continueProcessing == System.Windows.Forms.DialogResult.Yes) {
					ARange.Worksheet.TransitionExpEval = false;
				} else {
					throw new EAdxExcelAddinAbortException();
				}
			}
			if (adxRangeUtils.IsEmptyValuesRange(ARange)) {
				throw new EAdxExcelAddinWarning("The Merge Tables Wizard cannot process the selected range.\nMake sure the" +
					" selection contains any data and try again.");
			} else if (ARange.Areas.Count > 1) {
				throw new EAdxExcelAddinWarning("The Lookup Table is not valid!\nIt must contain one block of contiguous cells.");
			} else if (adxRangeUtils.IsRangeFiltered(ARange)) {
				throw new EAdxExcelAddinWarning("For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered." +
					"\nPlease reset your filter and try again.");
			}
		}

		/// <summary>
		/// Activates the range's sheet with screen updating off to count the selected sheets, then
		/// activates the previous window again.
		/// </summary>
		private bool MultipleSheetsSelected(Excel.Range ARange) {
			bool result = false;
			bool oldScreenUpdating = adxExcelUtils.Application.ScreenUpdating;
			try {
				adxExcelUtils.Application.ScreenUpdating = false;
				Excel.Window oldActiveWindow = adxExcelUtils.Application.ActiveWindow;
				adxWorksheetUtils.Activate(ARange.Worksheet);
				result = adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1;
				oldActiveWindow.Activate();
				return result;
			} finally {
				adxExcelUtils.Application.ScreenUpdating = oldScreenUpdating;
			}
		}

		/// <summary>
		/// Throws AErrorMessage if the two ranges overlap. Intersect fails for ranges on different
		/// sheets, and that failure counts as no overlap.
		/// </summary>
		public void ValidateRangeIntersected(Excel.Range AFirstRange, Excel.Range ASecondRange, string AErrorMessage) {
			Excel.Range intersected = null;
			try {
				try {
					intersected = adxExcelUtils.Application.Intersect(AFirstRange, ASecondRange);
				} catch {
					intersected = null;
				}
				if (intersected != null) {
					throw new EAdxExcelAddinWarning(AErrorMessage);
				}
			} finally {
				adxUtils.ReleaseComObject(intersected);
				intersected = null;
			}
		}

		/// <summary>
		/// Rejects shared workbooks. The message uses markup for line breaks and a help link.
		/// </summary>
		public static void CheckSharedWorkbook(Excel.Workbook AWorkbook) {
			if (adxWorkbookUtils.IsShared(AWorkbook)) {
				throw new EAdxExcelAddinWarning(string.Format("Merge Tables Wizard can't process \"{0}\" workbook.<br>" +
					"Please stop sharing the workbook and try again.<br>" +
					"You can <a href=\"{1}\">visit our support page for the instructions.</a>",
					AWorkbook.Name, "http://www.vendor.example/support/faq.php#unshareworkbook"));
			}
		}
		#endregion

		/// <summary>
		/// Builds the summary shown after a run. For example, 5 matches among 20 processed rows
		/// with 2 updated columns give "5 of 20 matching rows were found." followed by "2 columns
		/// were updated." on a new line.
		/// </summary>
		public string GetFinalMessage() {
			string result = string.Empty;
			if (FirstSource.MatchedRowsCount==0)	{
				result = "No matching rows were found." + (FirstSource.AddedNewRowsCount > 0 ? "\n" +
					String.Format("{0} new rows were added.", FirstSource.AddedNewRowsCount) : string.Empty);
			}	else {
				result = String.Format("{0} of {1} matching rows were found.", FirstSource.MatchedRowsCount, FirstSource.ProcessedRowsCount)
					+ (FirstSource.UpdatedColumns.Count > 0 ? "\n" + 
					String.Format("{0} columns were updated.", FirstSource.UpdatedColumns.Count) : string.Empty) +
					(FirstSource.InsertedRange2Columns.Count > 0 ? "\n" +
					String.Format("{0} columns were inserted.", FirstSource.InsertedRange2Columns.Count) : string.Empty) +
					(FirstSource.AddedNewRowsCount > 0 ? "\n" +
					String.Format("{0} new rows were added.", FirstSource.AddedNewRowsCount) : string.Empty);
			}		
			return result;
		}

		/// <summary>
		/// Raised by DoStartSearch after the counters and stop flag are reset.
		/// </summary>
		public event ActionProcessEvent BeforeStart;
		/// <summary>
		/// Raised at the end of Run after Excel's settings are restored.
		/// </summary>
		public event ActionProcessFinishEvent AfterFinish;
		/// <summary>
		/// Raised after each master block that had cells to process.
		/// </summary>
		public event ActionProcessEvent ProcessRows;
	}
}
