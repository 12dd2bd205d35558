/*
 * Static helpers over the Excel COM interop API that derive ranges (first and last cells, merge
 * areas, table parts, header-less bodies, blocks beside or below a range), enumerate workbooks,
 * sheets, areas, columns, cells, tables and filters, insert rows and columns, compare columns, and
 * read, write or clear values. Most helpers obtain a COM object, hand it to a caller's callback
 * and then release it with Marshal.ReleaseComObject, so a callback should not keep that object
 * unless the helper's return-value convention leaves it unreleased. GetMetric is the shared source
 * of geometry: it reports a range's top-left row and column and its row and column counts, and the
 * intersection, last-cell, clearing and sheet-size helpers all build on it. Many setters and
 * lookups swallow exceptions, so a failure shows up as a skipped callback, a null result or an
 * unchanged range.
 */
namespace ObroVik.AddIns.XLMergeTables {
	
	using System;
	using System.Reflection;
	using XLCommonExtensions = ObroVik.AddIns.XLCommon.XLCommonExtensionsMethods;
	
	
	/// <summary>
	/// Stateless; every member is static and works only on the objects passed in.
	/// </summary>
	internal class ExcelHelper {
		
		/// <summary>
		/// Only the top-left cell of the range is passed on, relative to the range and not the
		/// sheet. The cell is released only when getCell returns true; on false the callback keeps
		/// it.
		/// </summary>
		internal static void GetFirstCell(global::Microsoft.Office.Interop.Excel.Range range, System.Func<global::Microsoft.Office.Interop.Excel.Range, bool> getCell) {
			if (((range != null) 
						&& (getCell != null))) {
				global::Microsoft.Office.Interop.Excel.Range cell = (range.Cells[1, 1] as global::Microsoft.Office.Interop.Excel.Range);
				if (getCell(cell)) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
				}
			}
		}
		
		/// <summary>
		/// Excel gives the whole merged block containing the range; for an unmerged cell that is
		/// the cell itself. Any COM error is swallowed and getMerge is then not called.
		/// </summary>
		internal static void GetMergeArea(global::Microsoft.Office.Interop.Excel.Range range, System.Action<global::Microsoft.Office.Interop.Excel.Range> getMerge) {
			if (((range != null) 
						&& (getMerge != null))) {
				try {
					global::Microsoft.Office.Interop.Excel.Range merge = range.MergeArea;
					if ((merge != null)) {
						getMerge(merge);
						System.Runtime.InteropServices.Marshal.ReleaseComObject(merge);
					}
				}
				catch (System.Exception) {
				}
			}
		}
		
		/// <summary>
		/// The cell at (rowCount, colCount) relative to the range is its bottom-right cell; for a
		/// range at B2 with 3 rows and 4 columns that is E4. As in GetFirstCell, the cell is
		/// released only when getCell returns true.
		/// </summary>
		internal static void GetLastCell(global::Microsoft.Office.Interop.Excel.Range range, System.Func<global::Microsoft.Office.Interop.Excel.Range, bool> getCell) {
			ExcelHelper.GetMetric(range, ((row, col, rowCount, colCount) => {
				global::Microsoft.Office.Interop.Excel.Range cell = (range.Cells[rowCount, colCount] as global::Microsoft.Office.Interop.Excel.Range);
				if (((cell != null) 
							&& getCell(cell))) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
				}
			}));
		}
		
		/// <summary>
		/// Address resolution is delegated entirely; on any exception the result is null and only
		/// the exception message reaches errorHandler.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range GetRangeByAddress(string address, System.Action<string> errorHandler) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			try {
				result = ObroVik.AddIns.Common.XL.adxRangeUtils.RangeByAddressLocal(address);
			}
			catch (System.Exception ex) {
				result = null;
				if ((errorHandler != null)) {
					errorHandler(ex.Message);
				}
			}
			return result;
		}
		
		/// <summary>
		/// The range of an address without a sheet (as adxRangeUtils.GetLocalAddress gives it) on
		/// the given sheet; an R1C1 address is converted to A1 first.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range GetRangeByAddress(global::Microsoft.Office.Interop.Excel._Application xlApp, global::Microsoft.Office.Interop.Excel._Worksheet sheet, string address, System.Action<string> errorHandler) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			try {
				// Any style other than A1 is treated as R1C1 and translated, because
				// sheet.get_Range only accepts A1 addresses.
				if ((xlApp.ReferenceStyle != global::Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1)) {
					address = ObroVik.AddIns.XL.adxExcelUtils.Application.ConvertFormulaLocal(address, global::Microsoft.Office.Interop.Excel.XlReferenceStyle.xlR1C1, global::Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1);
				}
				// With Missing.Value as the second argument, the whole address string names the
				// range. Errors leave result null and report only the message.
				result = sheet.get_Range(address, Missing.Value);
			}
			catch (System.Exception ex) {
				if ((errorHandler != null)) {
					errorHandler(ex.Message);
				}
			}
			return result;
		}
		
		/// <summary>
		/// The callback receives the sheet's total row and column counts, then the used range's row
		/// and column counts; these are counts, not last indices, so a used range starting at row 3
		/// with 10 rows reports 10. Nothing is reported when UsedRange is null.
		/// </summary>
		internal static void GetSheetMetrics(global::Microsoft.Office.Interop.Excel._Worksheet sheet, System.Action<int, int, int, int> metrics) {
			global::Microsoft.Office.Interop.Excel.Range sheetRows = sheet.Rows;
			global::Microsoft.Office.Interop.Excel.Range sheetColumns = sheet.Columns;
			global::Microsoft.Office.Interop.Excel.Range usedRange = sheet.UsedRange;
			if ((usedRange != null)) {
				ExcelHelper.GetMetric(usedRange, (row, col, rowCount, colCount) => {
					metrics(sheetRows.Count, sheetColumns.Count, rowCount, colCount);
				});
				System.Runtime.InteropServices.Marshal.ReleaseComObject(usedRange);
			}
			System.Runtime.InteropServices.Marshal.ReleaseComObject(sheetRows);
			System.Runtime.InteropServices.Marshal.ReleaseComObject(sheetColumns);
		}
		
		/// <summary>
		/// Returns 0 for a null range; a contiguous range has 1 area.
		/// </summary>
		internal static int GetAreasCount(global::Microsoft.Office.Interop.Excel.Range range) {
			int result = 0;
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.Areas areas = range.Areas;
				if ((areas != null)) {
					result = areas.Count;
					System.Runtime.InteropServices.Marshal.ReleaseComObject(areas);
				}
			}
			return result;
		}
		
		/// <summary>
		/// Callers always get a 1-based two-dimensional array. For more than one cell Range.Value
		/// already is one; for a single cell it is a scalar, so it is wrapped into a 1x1 array with
		/// lower bounds 1, letting callers read values[1,1] either way. A null range gives null.
		/// </summary>
		internal static object[,] GetValues(global::Microsoft.Office.Interop.Excel.Range range) {
			object[,] values = null;
			if ((range != null)) {
				int count = 1;
				global::Microsoft.Office.Interop.Excel.Range cells = range.Cells;
				if ((cells != null)) {
					count = cells.Count;
					System.Runtime.InteropServices.Marshal.ReleaseComObject(cells);
				}
				if ((count > 1)) {
					values = ((object[,])(range.Value));
				}
				else {
					values = ((object[,])(System.Array.CreateInstance(typeof(object), new int[] {
									1,
									1}, new int[] {
									1,
									1})));
					values.SetValue(range.Value, 1, 1);
				}
			}
			return values;
		}
		
		/// <summary>
		/// If ClearContents throws, the range is blanked instead by assigning an all-null array
		/// sized rowCount x colCount from GetMetric. A null range makes ClearContents throw, and
		/// GetMetric then does nothing, so the call is a no-op.
		/// </summary>
		internal static void ClearContent(global::Microsoft.Office.Interop.Excel.Range range) {
			bool clear = false;
			try {
				range.ClearContents();
				clear = true;
			}
			catch (System.Exception) {
			}
			if ((clear == false)) {
				ExcelHelper.GetMetric(range, (row, col, rowCount, colCount) => {
					object[,] values = ((object[,])(System.Array.CreateInstance(typeof(object), new int[] {
									rowCount,
									colCount}, new int[] {
									1,
									1})));
					range.Value = values;
				});
			}
		}
		
		/// <summary>
		/// Assignment errors are swallowed; the array's shape should match destRange, as Excel
		/// fills or truncates otherwise.
		/// </summary>
		internal static void SetValues(global::Microsoft.Office.Interop.Excel.Range destRange, object[,] values) {
			try {
				destRange.Value = values;
			}
			catch (System.Exception) {
			}
		}
		
		/// <summary>
		/// NumberFormatLocal takes the format code in the user's locale notation; errors are
		/// swallowed and leave the format unchanged.
		/// </summary>
		internal static void SetNumberFormat(global::Microsoft.Office.Interop.Excel.Range range, string format) {
			try {
				range.NumberFormatLocal = format;
			}
			catch (System.Exception) {
			}
		}
		
		/// <summary>
		/// For constants only numbers, text and logical values are selected, so error constants are
		/// left out; other cell types use Excel's default value filter. SpecialCells throws when
		/// nothing matches, which is caught, so getSpecial is called only when there is at least
		/// one matching cell.
		/// </summary>
		internal static void GetSpecialCells(global::Microsoft.Office.Interop.Excel.Range range, global::Microsoft.Office.Interop.Excel.XlCellType cellType, System.Action<global::Microsoft.Office.Interop.Excel.Range> getSpecial) {
			global::Microsoft.Office.Interop.Excel.Range special = null;
			try {
				if ((cellType == global::Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeConstants)) {
					special = range.SpecialCells(cellType, (global::Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlNumbers 
									| (global::Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlTextValues 
									| global::Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlLogical)));
				}
				else {
					special = range.SpecialCells(cellType, Missing.Value);
				}
				if ((special != null)) {
					getSpecial(special);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(special);
				}
			}
			catch (System.Exception) {
			}
		}
		
		/// <summary>
		/// Skips the first headerRows rows and passes the rest: a 10-row range with 2 header rows
		/// is resized to 8 rows and shifted down 2, covering rows 3 to 10 of the original. Nothing
		/// is passed when the range has no more rows than headerRows.
		/// </summary>
		internal static void GetBodyRange(global::Microsoft.Office.Interop.Excel.Range range, int headerRows, System.Action<global::Microsoft.Office.Interop.Excel.Range> getData) {
			global::Microsoft.Office.Interop.Excel.Range rows = range.Rows;
			if ((rows != null)) {
				if ((rows.Count > headerRows)) {
					global::Microsoft.Office.Interop.Excel.Range dr0 = range.Resize[(rows.Count - headerRows)];
					if ((dr0 != null)) {
						global::Microsoft.Office.Interop.Excel.Range dr1 = dr0.Offset[headerRows];
						if ((dr1 != null)) {
							getData(dr1);
							System.Runtime.InteropServices.Marshal.ReleaseComObject(dr1);
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(dr0);
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
			}
		}
		
		/// <summary>
		/// Integer codes for Excel's cell error values; wrapping one in ErrorWrapper, as
		/// CreateCVErr does, yields that error when written to a cell.
		/// </summary>
		internal enum ExcelError : int {
			
			ErrDiv0 = -2146826281,
			
			ErrNA = -2146826246,
			
			ErrName = -2146826259,
			
			ErrNull = -2146826288,
			
			ErrNum = -2146826252,
			
			ErrRef = -2146826265,
			
			ErrValue = -2146826273,
		}
		
		/// <summary>
		/// Selects which ListObject property GetListObjectRange reads; the numeric values are only
		/// used as switch keys here.
		/// </summary>
		internal enum ListObjectRange : int {
			
			Entire = 0,
			
			Header = 1,
			
			Body = 2,
			
			InsertRow = 3,
			
			Totals = 4,
		}
		
		/// <summary>
		/// range.ListObject is the table containing the range's first cell; when the range is
		/// outside any table getObject is not called.
		/// </summary>
		internal static void GetListObject(global::Microsoft.Office.Interop.Excel.Range range, System.Action<global::Microsoft.Office.Interop.Excel.ListObject> getObject) {
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.ListObject lObj = range.ListObject;
				if ((lObj != null)) {
					getObject(lObj);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(lObj);
				}
			}
		}
		
		/// <summary>
		/// The default code equals ExcelError.ErrValue, so with no argument the wrapper stands for
		/// #VALUE!.
		/// </summary>
		internal static System.Runtime.InteropServices.ErrorWrapper CreateCVErr(int cvErr = -2146826273) {
			return new System.Runtime.InteropServices.ErrorWrapper(cvErr);
		}
		
		/// <summary>
		/// Body, InsertRow and Totals can be null in Excel (an empty table, no insert row shown,
		/// totals row off); the null check then skips getRange. An unlisted kind leaves range null
		/// with the same effect.
		/// </summary>
		internal static void GetListObjectRange(global::Microsoft.Office.Interop.Excel.ListObject lObj, ListObjectRange kind, System.Action<global::Microsoft.Office.Interop.Excel.Range> getRange) {
			if ((lObj != null)) {
				global::Microsoft.Office.Interop.Excel.Range range = null;
				switch (kind) {
					case ListObjectRange.Entire:
						range = lObj.Range;
						break;
					case ListObjectRange.Header:
						range = lObj.HeaderRowRange;
						break;
					case ListObjectRange.Body:
						range = lObj.DataBodyRange;
						break;
					case ListObjectRange.InsertRow:
						range = lObj.InsertRowRange;
						break;
					case ListObjectRange.Totals:
						range = lObj.TotalsRowRange;
						break;
				}
				if ((range != null)) {
					getRange(range);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
				}
			}
		}
		
		/// <summary>
		/// With one index, Cells counts left to right then top to bottom inside the range, so
		/// rowIndex is the row number only for a single-column range.
		/// </summary>
		internal static void GetCell(global::Microsoft.Office.Interop.Excel.Range range, int rowIndex, System.Action<global::Microsoft.Office.Interop.Excel.Range> getCell) {
			global::Microsoft.Office.Interop.Excel.Range cell = (range.Cells[rowIndex, Missing.Value] as global::Microsoft.Office.Interop.Excel.Range);
			if ((cell != null)) {
				getCell(cell);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
			}
		}
		
		/// <summary>
		/// Reads the window handle by property name and returns IntPtr.Zero when there is no
		/// application, no active window or the read fails.
		/// </summary>
		internal static System.IntPtr GetActiveWindowHandle(global::Microsoft.Office.Interop.Excel._Application xlApp) {
			System.IntPtr handle = System.IntPtr.Zero;
			if ((xlApp != null)) {
				global::Microsoft.Office.Interop.Excel.Window window = xlApp.ActiveWindow;
				if ((window != null)) {
					try {
						handle = new System.IntPtr(((long)(XLCommonExtensions.GetProperty(window, "Hwnd"))));
					}
					catch (System.Exception) {
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
				}
			}
			return handle;
		}
		
		/// <summary>
		/// Returns true whenever the sheet has an AutoFilter, even if its range is null and the
		/// callback is skipped. The third callback argument is the sheet's FilterMode, true while a
		/// filter is hiding rows.
		/// </summary>
		internal static bool GetAutoFilter(global::Microsoft.Office.Interop.Excel.Range selection, System.Action<global::Microsoft.Office.Interop.Excel.AutoFilter, global::Microsoft.Office.Interop.Excel.Range, bool> getAutoFilter) {
			bool result = false;
			global::Microsoft.Office.Interop.Excel.Worksheet sheet = selection.Worksheet;
			if ((sheet != null)) {
				global::Microsoft.Office.Interop.Excel.AutoFilter autoFilter = sheet.AutoFilter;
				if ((autoFilter != null)) {
					result = true;
					global::Microsoft.Office.Interop.Excel.Range range = autoFilter.Range;
					if ((range != null)) {
						getAutoFilter(autoFilter, range, sheet.FilterMode);
						System.Runtime.InteropServices.Marshal.ReleaseComObject(range);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(autoFilter);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
			}
			return result;
		}
		
		/// <summary>
		/// Unhides every sheet row the range touches, not just its cells; errors such as on a
		/// protected sheet are swallowed.
		/// </summary>
		internal static void UnhideRows(global::Microsoft.Office.Interop.Excel.Range range) {
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.Range rows = range.EntireRow;
				if ((rows != null)) {
					try {
						rows.Hidden = false;
					}
					catch (System.Exception) {
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
				}
			}
		}
		
		/// <summary>
		/// Column counterpart of UnhideRows, acting on the entire columns of the range.
		/// </summary>
		internal static void UnhideColumns(global::Microsoft.Office.Interop.Excel.Range range) {
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.Range columns = range.EntireColumn;
				if ((columns != null)) {
					try {
						columns.Hidden = false;
					}
					catch (System.Exception) {
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
				}
			}
		}
		
		/// <summary>
		/// Area indices passed to getArea are 1-based; returning false stops the walk.
		/// </summary>
		internal static void EnumAreas(global::Microsoft.Office.Interop.Excel.Range range, System.Func<global::Microsoft.Office.Interop.Excel.Range, int, bool> getArea) {
			global::Microsoft.Office.Interop.Excel.Areas areas = range.Areas;
			if ((areas != null)) {
				EnumAreas(areas, getArea);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(areas);
			}
		}
		
		/// <summary>
		/// Each area is released right after its callback, so getArea must not keep it; a null area
		/// is skipped without calling getArea.
		/// </summary>
		internal static void EnumAreas(global::Microsoft.Office.Interop.Excel.Areas areas, System.Func<global::Microsoft.Office.Interop.Excel.Range, int, bool> getArea) {
			for (int i = 1; (i <= areas.Count); i = (i + 1)) {
				global::Microsoft.Office.Interop.Excel.Range area = areas[i];
				if ((area != null)) {
					bool f = getArea(area, i);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(area);
					if ((f == false)) {
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Workbooks are handed over without being released here, so the callback owns each one it
		/// receives.
		/// </summary>
		internal static void EnumWorkbooks(global::Microsoft.Office.Interop.Excel._Application xlApp, System.Action<global::Microsoft.Office.Interop.Excel._Workbook> callback) {
			global::Microsoft.Office.Interop.Excel.Workbooks books = xlApp.Workbooks;
			if ((books != null)) {
				if ((books.Count > 0)) {
					for (int i = 1; (i <= books.Count); i = (i + 1)) {
						if ((callback != null)) {
							callback(books[i]);
						}
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(books);
			}
		}
		
		/// <summary>
		/// Each _Worksheet is passed on unreleased and owned by the callback; items of Worksheets
		/// that do not cast to _Worksheet are released and skipped.
		/// </summary>
		internal static void EnumWorksheets(global::Microsoft.Office.Interop.Excel._Workbook wb, System.Action<global::Microsoft.Office.Interop.Excel._Worksheet> callback) {
			global::Microsoft.Office.Interop.Excel.Sheets sheets = wb.Worksheets;
			if ((sheets != null)) {
				if ((sheets.Count > 0)) {
					for (int i = 1; (i <= sheets.Count); i = (i + 1)) {
						if ((callback != null)) {
							object sheetObject = sheets[i];
							if ((sheetObject != null)) {
								global::Microsoft.Office.Interop.Excel._Worksheet sheet = (sheetObject as global::Microsoft.Office.Interop.Excel._Worksheet);
								if ((sheet != null)) {
									callback(sheet);
								}
								else {
									System.Runtime.InteropServices.Marshal.ReleaseComObject(sheetObject);
								}
							}
						}
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(sheets);
			}
		}
		
		/// <summary>
		/// Unlike EnumAreas, returning true from getObject stops the walk. Each table is released
		/// after its callback.
		/// </summary>
		internal static void EnumListObjects(global::Microsoft.Office.Interop.Excel._Worksheet sheet, System.Func<global::Microsoft.Office.Interop.Excel.ListObject, bool> getObject) {
			global::Microsoft.Office.Interop.Excel.ListObjects objects = sheet.ListObjects;
			if ((objects != null)) {
				if ((objects.Count > 0)) {
					for (int i = 1; (i <= objects.Count); i = (i + 1)) {
						global::Microsoft.Office.Interop.Excel.ListObject obj = objects[i];
						bool f = getObject(obj);
						System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
						if (f) {
							break;
						}
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(objects);
			}
		}
		
		/// <summary>
		/// Filters are indexed by column within the AutoFilter range, starting at 1; a sheet
		/// without AutoFilter yields no calls.
		/// </summary>
		internal static void EnumFilters(global::Microsoft.Office.Interop.Excel._Worksheet sheet, System.Action<global::Microsoft.Office.Interop.Excel.Filter, int> getFilter) {
			if ((sheet != null)) {
				global::Microsoft.Office.Interop.Excel.AutoFilter autoFilter = sheet.AutoFilter;
				if ((autoFilter != null)) {
					global::Microsoft.Office.Interop.Excel.Filters filters = autoFilter.Filters;
					if ((filters != null)) {
						if ((filters.Count > 0)) {
							for (int i = 1; (i <= filters.Count); i = (i + 1)) {
								global::Microsoft.Office.Interop.Excel.Filter filter = filters[i];
								if ((filter != null)) {
									getFilter(filter, i);
									System.Runtime.InteropServices.Marshal.ReleaseComObject(filter);
								}
							}
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(filters);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(autoFilter);
				}
			}
		}
		
		/// <summary>
		/// Only the workbook's first window is checked.
		/// </summary>
		internal static bool IsWorkbookVisible(global::Microsoft.Office.Interop.Excel._Workbook book) {
			bool result = false;
			global::Microsoft.Office.Interop.Excel.Window window = book.Windows[1];
			if ((window != null)) {
				result = window.Visible;
				System.Runtime.InteropServices.Marshal.ReleaseComObject(window);
			}
			return result;
		}
		
		/// <summary>
		/// Hidden and very hidden sheets both count as not visible, and so does a null sheet.
		/// </summary>
		internal static bool IsWorksheetVisible(global::Microsoft.Office.Interop.Excel._Worksheet sheet) {
			return ((sheet != null) 
						&& (sheet.Visible == global::Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetVisible));
		}
		
		/// <summary>
		/// Treats each range as half-open row and column spans and requires overlap on both axes.
		/// Example: range1 at row 1 with 3 rows spans rows 1 to 3; range2 starting at row 4 fails 4
		/// &lt; 1 + 3, so they do not intersect even if their columns overlap.
		/// </summary>
		internal static bool IsIntersected(global::Microsoft.Office.Interop.Excel.Range range1, global::Microsoft.Office.Interop.Excel.Range range2) {
			bool result = false;
			ExcelHelper.GetMetric(range1, (row1, col1, rowCount1, colCount1) => {
				ExcelHelper.GetMetric(range2, (row2, col2, rowCount2, colCount2) => {
					result = (((row2 < (row1 + rowCount1)) 
								&& ((row1 < (row2 + rowCount2)) 
								&& ((col2 < (col1 + colCount1)) 
								&& (col1 < (col2 + colCount2))))));
				});
			});
			return result;
		}
		
		/// <summary>
		/// Same row test as IsIntersected without the column test, so ranges side by side on shared
		/// rows count as intersecting.
		/// </summary>
		internal static bool IsRowsIntersected(global::Microsoft.Office.Interop.Excel.Range range1, global::Microsoft.Office.Interop.Excel.Range range2) {
			bool result = false;
			ExcelHelper.GetMetric(range1, (row1, col1, rowCount1, colCount1) => {
				ExcelHelper.GetMetric(range2, (row2, col2, rowCount2, colCount2) => {
					result = (((row2 < (row1 + rowCount1)) 
								&& (row1 < (row2 + rowCount2))));
				});
			});
			return result;
		}
		
		/// <summary>
		/// Returns the block of count columns directly right of the range with the same rows: for
		/// B2:C5 and count 3 it is D2:F5. The caller owns the result.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range GetResizeRight(global::Microsoft.Office.Interop.Excel.Range range, int count) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			global::Microsoft.Office.Interop.Excel.Range columns = range.Columns;
			if ((columns != null)) {
				global::Microsoft.Office.Interop.Excel.Range resized = range.Resize[Type.Missing, count];
				result = resized.Offset[Type.Missing, columns.Count];
				System.Runtime.InteropServices.Marshal.ReleaseComObject(resized);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
			}
			return result;
		}
		
		/// <summary>
		/// Returns count rows with the range's columns, starting start rows below the range's top.
		/// A start of 0 or less, or beyond the row count, means right below the range: for A5:C9 (5
		/// rows), count 2 gives A10:C11, while start 2 gives A7:C8.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range GetResizeBottom(global::Microsoft.Office.Interop.Excel.Range range, int count, int start = -1) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			global::Microsoft.Office.Interop.Excel.Range rows = range.Rows;
			if ((rows != null)) {
				if (((start <= 0) 
							|| (start > rows.Count))) {
					start = rows.Count;
				}
				global::Microsoft.Office.Interop.Excel.Range resized = range.Resize[count, Type.Missing];
				result = resized.Offset[start, Type.Missing];
				System.Runtime.InteropServices.Marshal.ReleaseComObject(resized);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
			}
			return result;
		}
		
		/// <summary>
		/// Drops the first count rows and passes the remaining ones; nothing happens unless the
		/// range has more rows than count. The result is released only when getResize returns
		/// false, so returning true keeps it.
		/// </summary>
		internal static void GetResizeBottom(global::Microsoft.Office.Interop.Excel.Range range, int count, System.Func<global::Microsoft.Office.Interop.Excel.Range, bool> getResize) {
			global::Microsoft.Office.Interop.Excel.Range rows = range.Rows;
			if (((rows != null) 
						&& (rows.Count > count))) {
				global::Microsoft.Office.Interop.Excel.Range resized = range.Resize[(rows.Count - count), Type.Missing];
				global::Microsoft.Office.Interop.Excel.Range offset = resized.Offset[count, Type.Missing];
				if ((offset != null)) {
					if ((getResize(offset) == false)) {
						System.Runtime.InteropServices.Marshal.ReleaseComObject(offset);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(resized);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
			}
		}
		
		/// <summary>
		/// row and column are 1-based positions inside the range where the new block starts, and
		/// the block is rowsCount x columnsColunt. A value of 0 or less leaves that axis unshifted;
		/// values at or beyond the range's size are clamped to its last row or column. For a 10-row
		/// range, row 3 gives offset 2 and row 15 gives offset 9.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range GetResize(global::Microsoft.Office.Interop.Excel.Range range, int row, int column, int rowsCount, int columnsColunt) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			// Type.Missing passed to Offset means no shift along that axis, so it serves as the
			// no-offset marker compared by reference below.
			System.Object offsetRow = (row <= 0 ? Type.Missing : row);
			if ((offsetRow != Type.Missing)) {
				global::Microsoft.Office.Interop.Excel.Range rows = range.Rows;
				if ((rows != null)) {
					offsetRow = (row >= rows.Count ? (rows.Count - 1) : (row - 1));
					System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
				}
			}
			System.Object offsetColumn = (column <= 0 ? Type.Missing : column);
			if ((offsetColumn != Type.Missing)) {
				global::Microsoft.Office.Interop.Excel.Range columns = range.Columns;
				if ((columns != null)) {
					offsetColumn = (column >= columns.Count ? (columns.Count - 1) : (column - 1));
					System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
				}
			}
			global::Microsoft.Office.Interop.Excel.Range totalRange = range.Resize[rowsCount, columnsColunt];
			result = totalRange.Offset[offsetRow, offsetColumn];
			System.Runtime.InteropServices.Marshal.ReleaseComObject(totalRange);
			return result;
		}
		
		/// <summary>
		/// Extends the selection upward by count rows while keeping its bottom; it does nothing
		/// when the selection starts at or above row count, since there would not be count rows
		/// above it. The new range is released only when getRange returns true.
		/// </summary>
		internal static void GrowTop(global::Microsoft.Office.Interop.Excel.Range selection, int count, System.Func<global::Microsoft.Office.Interop.Excel.Range, bool> getRange) {
			global::Microsoft.Office.Interop.Excel.Range rows = selection.Rows;
			if ((selection.Row > count)) {
				global::Microsoft.Office.Interop.Excel.Range offset = selection.Offset[-count, Missing.Value];
				global::Microsoft.Office.Interop.Excel.Range resize = offset.Resize[(rows.Count + count), Missing.Value];
				if (getRange(resize)) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(resize);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(offset);
			}
			System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
		}
		
		/// <summary>
		/// Drops the top count rows of the selection and keeps its bottom; nothing happens unless
		/// it has more than count rows. As in GrowTop, the result is released only when getRange
		/// returns true.
		/// </summary>
		internal static void ReduceTop(global::Microsoft.Office.Interop.Excel.Range selection, int count, System.Func<global::Microsoft.Office.Interop.Excel.Range, bool> getRange) {
			global::Microsoft.Office.Interop.Excel.Range rows = selection.Rows;
			if ((rows.Count > count)) {
				global::Microsoft.Office.Interop.Excel.Range offset = selection.Offset[count, Missing.Value];
				global::Microsoft.Office.Interop.Excel.Range resize = offset.Resize[(rows.Count - count), Missing.Value];
				if (getRange(resize)) {
					System.Runtime.InteropServices.Marshal.ReleaseComObject(resize);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(offset);
			}
			System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
		}
		
		/// <summary>
		/// Inserts count whole sheet columns right after the range, then recomputes the block
		/// beside the range, which now covers the new empty columns. On failure the exception goes
		/// to getError and null is returned.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range InsertColumnsAfter(global::Microsoft.Office.Interop.Excel.Range range, int count, System.Action<System.Exception> getError = null) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			global::Microsoft.Office.Interop.Excel.Range destination = GetResizeRight(range, count);
			if ((destination != null)) {
				global::Microsoft.Office.Interop.Excel.Range columns = destination.EntireColumn;
				if ((columns != null)) {
					try {
						columns.Insert(global::Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftToRight, Missing.Value);
						result = GetResizeRight(range, count);
					}
					catch (System.Exception ex) {
						if ((getError != null)) {
							getError(ex);
						}
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(destination);
			}
			return result;
		}
		
		/// <summary>
		/// Inserts count whole sheet rows at the position GetResizeBottom picks for start, then
		/// recomputes that block so it covers the new empty rows. On failure the exception goes to
		/// getError and null is returned.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range InsertRowsAfter(global::Microsoft.Office.Interop.Excel.Range range, int count, int start = -1, System.Action<System.Exception> getError = null) {
			global::Microsoft.Office.Interop.Excel.Range result = null;
			global::Microsoft.Office.Interop.Excel.Range destination = GetResizeBottom(range, count, start);
			if ((destination != null)) {
				global::Microsoft.Office.Interop.Excel.Range rows = destination.EntireRow;
				if ((rows != null)) {
					try {
						rows.Insert(global::Microsoft.Office.Interop.Excel.XlInsertShiftDirection.xlShiftDown, Missing.Value);
						result = GetResizeBottom(range, count, start);
					}
					catch (System.Exception ex) {
						if ((getError != null)) {
							getError(ex);
						}
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(destination);
			}
			return result;
		}
		
		/// <summary>
		/// The returned workbook is not released here; the caller owns it.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel._Workbook GetWorkbook(global::Microsoft.Office.Interop.Excel.Range range) {
			global::Microsoft.Office.Interop.Excel._Workbook result = null;
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.Worksheet sheet = range.Worksheet;
				if ((sheet != null)) {
					result = (sheet.Parent as global::Microsoft.Office.Interop.Excel._Workbook);
					System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
				}
			}
			return result;
		}
		
		/// <summary>
		/// The new workbook is returned unreleased for the caller to own.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel._Workbook GetNewWorkbook(global::Microsoft.Office.Interop.Excel._Application xlApp) {
			global::Microsoft.Office.Interop.Excel._Workbook result = null;
			global::Microsoft.Office.Interop.Excel.Workbooks books = xlApp.Workbooks;
			if ((books != null)) {
				result = books.Add(Missing.Value);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(books);
			}
			return result;
		}
		
		/// <summary>
		/// The callback gets the range's 1-based sheet row and column of its top-left cell, then
		/// its row and column counts. A null range means no call.
		/// </summary>
		internal static void GetMetric(global::Microsoft.Office.Interop.Excel.Range range, System.Action<int, int, int, int> callback) {
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.Range columns = range.Columns;
				global::Microsoft.Office.Interop.Excel.Range rows = range.Rows;
				callback(range.Row, range.Column, rows.Count, columns.Count);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(rows);
				System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
			}
		}
		
		/// <summary>
		/// Offsets are added to the start cell to get the end cell: row 2, col 3 with offsets 4 and
		/// 1 gives C2:D6. The caller owns the returned range.
		/// </summary>
		internal static global::Microsoft.Office.Interop.Excel.Range GetRange(global::Microsoft.Office.Interop.Excel._Worksheet sheet, int row, int col, int lastRowOffset, int lastColumnOffset) {
			global::Microsoft.Office.Interop.Excel.Range begin = (sheet.Cells[row, col] as global::Microsoft.Office.Interop.Excel.Range);
			global::Microsoft.Office.Interop.Excel.Range end = (sheet.Cells[(row + lastRowOffset), (col + lastColumnOffset)] as global::Microsoft.Office.Interop.Excel.Range);
			global::Microsoft.Office.Interop.Excel.Range range = sheet.Range[begin, end];
			System.Runtime.InteropServices.Marshal.ReleaseComObject(begin);
			System.Runtime.InteropServices.Marshal.ReleaseComObject(end);
			return range;
		}
		
		/// <summary>
		/// Compares columns of range1 and range2 pairwise by position. For each enabled colID that
		/// range2 also has, the two columns are united and RowDifferences picks the cells in each
		/// row that differ from the value in column2's column. RowDifferences throws when there are
		/// no differences, so callback runs only for columns that actually differ.
		/// </summary>
		internal static void GetDifferences(global::Microsoft.Office.Interop.Excel._Application xlApp, global::Microsoft.Office.Interop.Excel.Range range1, global::Microsoft.Office.Interop.Excel.Range range2, System.Func<int, bool> enabled, System.Action<global::Microsoft.Office.Interop.Excel.Range, int> callback) {
			global::Microsoft.Office.Interop.Excel.Range columns2 = range2.Columns;
			if ((columns2 != null)) {
				// EnumColumns stops when the lambda returns true; returning false here keeps the
				// comparison going over every column of range1.
				ExcelHelper.EnumColumns(range1, (column1, colID) => {
					bool enable = ((enabled != null) 
								? enabled(colID) 
								: true);
					if ((colID <= columns2.Count)) {
						if (enable) {
							global::Microsoft.Office.Interop.Excel.Range column2 = (columns2[colID, Type.Missing] as global::Microsoft.Office.Interop.Excel.Range);
							if ((column2 != null)) {
								global::Microsoft.Office.Interop.Excel.Range riUnion = xlApp.Union(column2, column1, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
								if ((riUnion != null)) {
									object target = column2.Cells[1, Type.Missing];
									global::Microsoft.Office.Interop.Excel.Range riDifference = null;
									try {
										riDifference = riUnion.RowDifferences(target);
									}
									catch {
										riDifference = null;
									}
									if ((riDifference != null)) {
										callback(riDifference, colID);
										System.Runtime.InteropServices.Marshal.ReleaseComObject(riDifference);
									}
									System.Runtime.InteropServices.Marshal.ReleaseComObject(target);
									System.Runtime.InteropServices.Marshal.ReleaseComObject(riUnion);
								}
								System.Runtime.InteropServices.Marshal.ReleaseComObject(column2);
							}
						}
					}
					return false;
				});
				System.Runtime.InteropServices.Marshal.ReleaseComObject(columns2);
			}
		}
		
		/// <summary>
		/// Both workbook and sheet are released after the callback, so the callback must not keep
		/// them.
		/// </summary>
		internal static void GetWorkbook(global::Microsoft.Office.Interop.Excel.Range range, System.Action<global::Microsoft.Office.Interop.Excel._Workbook, global::Microsoft.Office.Interop.Excel._Worksheet> callback) {
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel.Worksheet sheet = range.Worksheet;
				if ((sheet != null)) {
					global::Microsoft.Office.Interop.Excel._Workbook workbook = (sheet.Parent as global::Microsoft.Office.Interop.Excel._Workbook);
					if ((workbook != null)) {
						if ((callback != null)) {
							callback(workbook, sheet);
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
				}
			}
		}
		
		/// <summary>
		/// ActiveSheet may not be a worksheet; the cast then yields null and the callback is
		/// skipped.
		/// </summary>
		internal static void GetActiveSheet(global::Microsoft.Office.Interop.Excel._Workbook wb, System.Action<global::Microsoft.Office.Interop.Excel._Worksheet> callback) {
			if ((wb != null)) {
				global::Microsoft.Office.Interop.Excel._Worksheet sheet = (wb.ActiveSheet as global::Microsoft.Office.Interop.Excel._Worksheet);
				if ((sheet != null)) {
					if ((callback != null)) {
						callback(sheet);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
				}
			}
		}
		
		/// <summary>
		/// The workbook is released after callBack returns; nothing is called when no workbook is
		/// active.
		/// </summary>
		internal static void GetActiveWorkbook(global::Microsoft.Office.Interop.Excel._Application xlApp, System.Action<global::Microsoft.Office.Interop.Excel._Workbook> callBack) {
			if ((xlApp != null)) {
				global::Microsoft.Office.Interop.Excel._Workbook workbook = (xlApp.ActiveWorkbook as global::Microsoft.Office.Interop.Excel._Workbook);
				if ((workbook != null)) {
					if ((callBack != null)) {
						callBack(workbook);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(workbook);
				}
			}
		}
		
		/// <summary>
		/// The sheet is activated first because Excel can only select cells on the active sheet; a
		/// failing Select is swallowed and leaves the sheet active.
		/// </summary>
		internal static void ActivateRange(global::Microsoft.Office.Interop.Excel.Range range) {
			if ((range != null)) {
				global::Microsoft.Office.Interop.Excel._Worksheet sheet = range.Worksheet;
				if ((sheet != null)) {
					sheet.Activate();
					try {
						range.Select();
					}
					catch (System.Exception) {
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(sheet);
				}
			}
		}
		
		/// <summary>
		/// Column indices are 1-based; returning true from action stops the walk. Each column is
		/// released after its call.
		/// </summary>
		internal static void EnumColumns(global::Microsoft.Office.Interop.Excel.Range range, System.Func<global::Microsoft.Office.Interop.Excel.Range, int, bool> action) {
			global::Microsoft.Office.Interop.Excel.Range columns = range.Columns;
			if ((columns != null)) {
				for (int i = 1; (i <= columns.Count); i = (i + 1)) {
					global::Microsoft.Office.Interop.Excel.Range column = (columns[i, Type.Missing] as global::Microsoft.Office.Interop.Excel.Range);
					if ((column != null)) {
						bool f = action(column, i);
						System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
						if (f) {
							break;
						}
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
			}
		}
		
		/// <summary>
		/// Calls action only when colID is within the range's column count.
		/// </summary>
		internal static void GetColumn(global::Microsoft.Office.Interop.Excel.Range range, int colID, System.Action<global::Microsoft.Office.Interop.Excel.Range> action) {
			global::Microsoft.Office.Interop.Excel.Range columns = range.Columns;
			if ((columns != null)) {
				if ((colID <= columns.Count)) {
					global::Microsoft.Office.Interop.Excel.Range column = (columns[colID, Type.Missing] as global::Microsoft.Office.Interop.Excel.Range);
					if ((column != null)) {
						action(column);
						System.Runtime.InteropServices.Marshal.ReleaseComObject(column);
					}
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(columns);
			}
		}
		
		/// <summary>
		/// Reads the cell at rowIndex in the column's first column, by default its top cell;
		/// returns an empty string when the cell holds no value.
		/// </summary>
		internal static string GetColumnName(global::Microsoft.Office.Interop.Excel.Range column, int rowIndex = 1) {
			string name = string.Empty;
			global::Microsoft.Office.Interop.Excel.Range header = (column.Cells[rowIndex, 1] as global::Microsoft.Office.Interop.Excel.Range);
			if ((header != null)) {
				object value = header.Value;
				if ((value != null)) {
					name = value.ToString();
				}
				System.Runtime.InteropServices.Marshal.ReleaseComObject(header);
			}
			return name;
		}
		
		/// <summary>
		/// Cells are indexed linearly, row by row, starting at 1; returning true from action stops
		/// the walk.
		/// </summary>
		internal static void EnumCells(global::Microsoft.Office.Interop.Excel.Range range, System.Func<int, object, bool> action) {
			if ((action != null)) {
				global::Microsoft.Office.Interop.Excel.Range cells = range.Cells;
				if ((cells != null)) {
					for (int i = 1; (i <= cells.Count); i = (i + 1)) {
						global::Microsoft.Office.Interop.Excel.Range cell = (cells[i, Type.Missing] as global::Microsoft.Office.Interop.Excel.Range);
						if (action(i, cell.Value)) {
							break;
						}
						System.Runtime.InteropServices.Marshal.ReleaseComObject(cell);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(cells);
				}
			}
		}
		
		/// <summary>
		/// Converts a 1-based column number to letters in bijective base 26. For 28: mod 1 gives B
		/// and num becomes 1, then mod 0 gives A and num becomes 0, so the result is AB; 26 gives Z
		/// directly.
		/// </summary>
		internal static string GetColumnLetter(int colNumber) {
			int num = colNumber;
			int mod;
			string colLetter = string.Empty;
			do {
				mod = ((num - 1) 
							% 26);
				colLetter = ((char)((mod + 65)) + colLetter);
				num = ((num - mod) / 26);
			}
			while ((num > 0));
			return colLetter;
		}
		
		/// <summary>
		/// The range's local address in the application's reference style; with external, the
		/// workbook and sheet are named too, so the address can be resolved from any sheet.
		/// </summary>
		internal static string GetAddressLocal(global::Microsoft.Office.Interop.Excel._Application xlApp, global::Microsoft.Office.Interop.Excel.Range range, bool external) {
			// Both absolute flags give dollar-sign references such as $A$1.
			return range.get_AddressLocal(true, true, xlApp.ReferenceStyle, external, Missing.Value);
		}
		
		/// <summary>
		/// True when no cell of the range holds a value.
		/// </summary>
		internal static bool IsEmptyRange(global::Microsoft.Office.Interop.Excel.Range range) {
			// A cell holding an empty string counts as empty, while a string of spaces has length
			// and counts as a value.
			foreach (object value in ExcelHelper.GetValues(range)) {
				if (value != null && value.ToString().Length > 0) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Color.Empty removes the fill pattern altogether; any other color sets a solid fill,
		/// converted by ColorTranslator.ToOle into the OLE color integer Excel expects.
		/// </summary>
		internal static void FillBackground(global::Microsoft.Office.Interop.Excel.Range range, System.Drawing.Color color) {
			global::Microsoft.Office.Interop.Excel.Interior interior = range.Interior;
			if ((color == System.Drawing.Color.Empty)) {
				interior.Pattern = global::Microsoft.Office.Interop.Excel.XlPattern.xlPatternNone;
			}
			else {
				interior.Pattern = global::Microsoft.Office.Interop.Excel.XlPattern.xlPatternSolid;
				interior.Color = System.Drawing.ColorTranslator.ToOle(color);
			}
			System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
		}
	}
}
