// Stand-in for Microsoft.Office.Interop.Excel.Range (with Areas and Interior): one or more blocks of
// cells on a worksheet, read and written through ClosedXML. Like Excel's, a Range stays attached to its
// cells when rows or columns are inserted or deleted, and Rows/Columns/Cells views count and index
// the way Excel's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel {

	internal enum RangeKind { Cells, Rows, Columns }

	/// <summary>Gives indexed properties such as Range.Offset[r, c] and Worksheet.Range["A1"].</summary>
	public sealed class RangeAccessor {
		readonly Func<object, object, Range> get;

		internal RangeAccessor(Func<object, object, Range> get) {
			this.get = get;
		}

		public Range this[object Arg1] {
			get { return get(Arg1, null); }
		}

		public Range this[object Arg1, object Arg2] {
			get { return get(Arg1, Arg2); }
		}
	}

	public class Range : IEnumerable {
		internal readonly WorksheetClass Sheet;
		internal readonly List<Rect> AreaList;
		internal readonly RangeKind Kind;

		internal Range(WorksheetClass sheet, IEnumerable<Rect> areas, RangeKind kind = RangeKind.Cells) {
			Sheet = sheet;
			AreaList = areas.Select(a => a.Copy()).ToList();
			Kind = kind;
			sheet.Track(this);
		}

		internal Range(WorksheetClass sheet, int r1, int c1, int r2, int c2, RangeKind kind = RangeKind.Cells)
			: this(sheet, new[] { new Rect(r1, c1, r2, c2) }, kind) {
		}

		internal Rect First {
			get {
				if (AreaList.Count == 0)
					throw new COMException("Object required: the cells of this range have been deleted.");
				return AreaList[0];
			}
		}

		IXLWorksheet X { get { return Sheet.X; } }

		IXLRange XRange(Rect a) { return X.Range(a.R1, a.C1, a.R2, a.C2); }

		internal static int ToInt(object o) {
			return Convert.ToInt32(o, System.Globalization.CultureInfo.InvariantCulture);
		}

		#region Navigation
		public Worksheet Worksheet { get { return Sheet; } }
		public object Parent { get { return Sheet; } }
		public int Row { get { return First.R1; } }
		public int Column { get { return First.C1; } }

		public int Count {
			get {
				switch (Kind) {
					case RangeKind.Rows: return First.Rows;
					case RangeKind.Columns: return First.Columns;
					default: return checked((int)AreaList.Sum(a => (long)a.Rows * a.Columns));
				}
			}
		}

		public Range Cells { get { return new Range(Sheet, AreaList, RangeKind.Cells); } }
		public Range Rows { get { return new Range(Sheet, AreaList, RangeKind.Rows); } }
		public Range Columns { get { return new Range(Sheet, AreaList, RangeKind.Columns); } }

		public Range EntireRow {
			get { return new Range(Sheet, AreaList.Select(a => new Rect(a.R1, 1, a.R2, Rect.MaxColumns)), RangeKind.Rows); }
		}

		public Range EntireColumn {
			get { return new Range(Sheet, AreaList.Select(a => new Rect(1, a.C1, Rect.MaxRows, a.C2)), RangeKind.Columns); }
		}

		public Areas Areas { get { return new Areas(this); } }

		/// <summary>Cells[row, column] is relative to the top-left cell; with one index, Cells counts
		/// left to right then down, Rows gives the n-th row and Columns the n-th column.</summary>
		public Range this[object RowIndex] {
			get { return this[RowIndex, null]; }
		}

		public Range this[object RowIndex, object ColumnIndex] {
			get {
				Rect a = First;
				if (!XlValues.IsMissing(ColumnIndex)) {
					int r = a.R1 + ToInt(RowIndex) - 1, c = a.C1 + ToInt(ColumnIndex) - 1;
					return new Range(Sheet, r, c, r, c);
				}
				int i = ToInt(RowIndex);
				switch (Kind) {
					case RangeKind.Rows:
						return new Range(Sheet, a.R1 + i - 1, a.C1, a.R1 + i - 1, a.C2, RangeKind.Rows);
					case RangeKind.Columns:
						return new Range(Sheet, a.R1, a.C1 + i - 1, a.R2, a.C1 + i - 1, RangeKind.Columns);
					default:
						int row = a.R1 + (i - 1) / a.Columns, col = a.C1 + (i - 1) % a.Columns;
						return new Range(Sheet, row, col, row, col);
				}
			}
		}

		public RangeAccessor Offset { get { return new RangeAccessor(get_Offset); } }
		public RangeAccessor Resize { get { return new RangeAccessor(get_Resize); } }

		public Range get_Offset(object RowOffset = null, object ColumnOffset = null) {
			int dr = XlValues.IsMissing(RowOffset) ? 0 : ToInt(RowOffset);
			int dc = XlValues.IsMissing(ColumnOffset) ? 0 : ToInt(ColumnOffset);
			return new Range(Sheet, AreaList.Select(a => new Rect(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc)));
		}

		public Range get_Resize(object RowSize = null, object ColumnSize = null) {
			Rect a = First;
			int rows = XlValues.IsMissing(RowSize) ? a.Rows : ToInt(RowSize);
			int cols = XlValues.IsMissing(ColumnSize) ? a.Columns : ToInt(ColumnSize);
			if (rows < 1 || cols < 1)
				throw new COMException("Application-defined or object-defined error", unchecked((int)0x800A03EC));
			return new Range(Sheet, a.R1, a.C1, a.R1 + rows - 1, a.C1 + cols - 1);
		}

		public Range MergeArea {
			get {
				Rect a = First;
				foreach (IXLRange m in X.MergedRanges) {
					var ad = m.RangeAddress;
					if (new Rect(ad.FirstAddress.RowNumber, ad.FirstAddress.ColumnNumber, ad.LastAddress.RowNumber, ad.LastAddress.ColumnNumber).Contains(a.R1, a.C1))
						return Sheet.RangeOf(m);
				}
				return new Range(Sheet, a.R1, a.C1, a.R1, a.C1);
			}
		}

		/// <summary>True when every cell is part of a merged block, false when none is, DBNull when mixed.</summary>
		public object MergeCells {
			get {
				long merged = 0, total = 0;
				var blocks = X.MergedRanges.Select(m => Sheet.RectOf(m)).ToList();
				foreach (Rect a in AreaList) {
					total += (long)a.Rows * a.Columns;
					foreach (Rect m in blocks) {
						Rect i = a.Intersect(m);
						if (i != null)
							merged += (long)i.Rows * i.Columns;
					}
				}
				if (merged == 0)
					return false;
				return merged >= total ? (object)true : DBNull.Value;
			}
			set {
				bool merge = Convert.ToBoolean(value);
				foreach (Rect a in AreaList) {
					if (merge)
						XRange(a).Merge();
					else
						XRange(a).Unmerge();
				}
				Sheet.Book.Changed();
			}
		}

		public ListObject ListObject {
			get { return Sheet.ListObjectAt(First.R1, First.C1); }
		}

		/// <summary>Excel's guess whether the first row of the range is a header: a text row over a
		/// body whose types or formatting differ from it.</summary>
		public int ListHeaderRows {
			get {
				Rect a = First;
				if (a.Rows < 2)
					return 0;
				bool anyText = false, differs = false;
				for (int c = a.C1; c <= a.C2; c++) {
					IXLCell head = X.Cell(a.R1, c);
					if (head.HasFormula || head.IsEmpty()) {
						if (head.HasFormula)
							return 0;
						continue;
					}
					if (head.Value.Type != XLDataType.Text)
						return 0;
					anyText = true;
					IXLCell below = X.Cell(a.R1 + 1, c);
					if (!below.IsEmpty() && below.Value.Type != XLDataType.Text)
						differs = true;
					if (head.Style.Font.Bold != below.Style.Font.Bold || head.Style.Fill.PatternType != below.Style.Fill.PatternType
						|| !head.Style.Fill.BackgroundColor.Equals(below.Style.Fill.BackgroundColor))
						differs = true;
				}
				return anyText && differs ? 1 : 0;
			}
		}

		/// <summary>The block of non-empty cells around the range, bounded by empty rows and columns.</summary>
		public Range CurrentRegion {
			get {
				Rect a = First;
				int r1 = a.R1, c1 = a.C1, r2 = a.R2, c2 = a.C2;
				bool grown = true;
				while (grown) {
					grown = false;
					int er1 = Math.Max(1, r1 - 1), er2 = Math.Min(Rect.MaxRows, r2 + 1), ec1 = Math.Max(1, c1 - 1), ec2 = Math.Min(Rect.MaxColumns, c2 + 1);
					if (r1 > 1 && AnyUsed(r1 - 1, ec1, r1 - 1, ec2)) { r1--; grown = true; }
					if (r2 < Rect.MaxRows && AnyUsed(r2 + 1, ec1, r2 + 1, ec2)) { r2++; grown = true; }
					if (c1 > 1 && AnyUsed(er1, c1 - 1, er2, c1 - 1)) { c1--; grown = true; }
					if (c2 < Rect.MaxColumns && AnyUsed(er1, c2 + 1, er2, c2 + 1)) { c2++; grown = true; }
				}
				return new Range(Sheet, r1, c1, r2, c2);
			}
		}

		bool AnyUsed(int r1, int c1, int r2, int c2) {
			return X.Range(r1, c1, r2, c2).CellsUsed(XLCellsUsedOptions.Contents).Any();
		}
		#endregion

		#region Values
		public object Value {
			get { return GetValues(false); }
			set { SetValues(value, false); }
		}

		public object Value2 {
			get { return GetValues(true); }
			set { SetValues(value, false); }
		}

		/// <summary>
		/// The RangeValueDataType argument is ignored in this stub, so every call returns the plain
		/// values; Excel returns other representations, such as an XML spreadsheet string, when
		/// xlRangeValueXMLSpreadsheet is passed.
		/// </summary>
		public object get_Value(object RangeValueDataType = null) {
			return GetValues(false);
		}

		/// <summary>
		/// The RangeValueDataType argument is ignored in this stub; Excel, given
		/// xlRangeValueXMLSpreadsheet, reads the value as XML spreadsheet text and applies its
		/// formatting.
		/// </summary>
		public void set_Value(object RangeValueDataType, object value) {
			SetValues(value, false);
		}

		object GetValues(bool value2) {
			return Read(a => {
				if (a.Rows == 1 && a.Columns == 1)
					return XlValues.ToCom(X.Cell(a.R1, a.C1).Value, value2);
				object[,] values = NewArray(a);
				foreach (IXLCell cell in XRange(a).CellsUsed(XLCellsUsedOptions.Contents))
					values[cell.Address.RowNumber - a.R1 + 1, cell.Address.ColumnNumber - a.C1 + 1] = XlValues.ToCom(cell.Value, value2);
				return values;
			});
		}

		static object[,] NewArray(Rect a) {
			return (object[,])Array.CreateInstance(typeof(object), new[] { a.Rows, a.Columns }, new[] { 1, 1 });
		}

		/// <summary>Reads the first area as Excel does for a multi-area range.</summary>
		object Read(Func<Rect, object> read) {
			return read(First);
		}

		/// <summary>A scalar goes to every cell; an array is laid from each area's top-left cell, and
		/// cells past its end get #N/A. Strings are taken as typed input.</summary>
		void SetValues(object value, bool r1c1) {
			var text = value as string;
			if (text != null && text.Length > 1 && text[0] == '=')
				value = Sheet.Book.PrepareFormula(text);
			foreach (Rect a in AreaList) {
				var array = value as Array;
				for (int r = a.R1; r <= a.R2; r++) {
					for (int c = a.C1; c <= a.C2; c++) {
						object v = value;
						if (array != null) {
							int i = r - a.R1, j = c - a.C1;
							if (array.Rank == 2)
								v = i < array.GetLength(0) && j < array.GetLength(1) ? array.GetValue(array.GetLowerBound(0) + i, array.GetLowerBound(1) + j) : new ErrorWrapper(-2146826246);
							else
								v = j < array.GetLength(0) ? array.GetValue(array.GetLowerBound(0) + j) : new ErrorWrapper(-2146826246);
						}
						IXLCell cell = X.Cell(r, c);
						var formula = v as string;
						if (formula != null && formula.Length > 1 && formula[0] == '=') {
							if (array != null)
								formula = Sheet.Book.PrepareFormula(formula);
							if (r1c1) cell.FormulaR1C1 = formula; else cell.FormulaA1 = formula;
						}
						else
							XlValues.Write(cell, v);
					}
				}
			}
			Sheet.Book.Changed();
		}

		/// <summary>
		/// This stub gives each cell's formatted string as stored; Excel gives the text as shown on
		/// screen, such as #### when the column is too narrow for a number.
		/// </summary>
		public object Text {
			get {
				Rect a = First;
				if (a.Rows == 1 && a.Columns == 1)
					return X.Cell(a.R1, a.C1).GetFormattedString();
				string first = null;
				foreach (IXLCell cell in XRange(a).Cells()) {
					string t = cell.GetFormattedString();
					if (first == null)
						first = t;
					else if (first != t)
						return DBNull.Value;
				}
				return first;
			}
		}

		/// <summary>
		/// This stub only sets FormulaR1C1; Excel can also read it back from the range.
		/// </summary>
		public object FormulaR1C1 {
			set { SetValues(value, true); }
		}

		public object NumberFormat {
			get { return Uniform(s => XlValues.NumberFormatCode(s.NumberFormat)); }
			set { Styles(s => XlValues.SetNumberFormatCode(s.NumberFormat, Convert.ToString(value))); }
		}

		/// <summary>
		/// In this stub NumberFormatLocal is the same code as NumberFormat; Excel gives and takes
		/// the code in the user's language, with local names and separators.
		/// </summary>
		public object NumberFormatLocal {
			get { return NumberFormat; }
			set { NumberFormat = value; }
		}
		#endregion

		#region Formatting
		/// <summary>The styles that formatting reads: a whole column's or row's own style, else each cell's.</summary>
		internal IEnumerable<IXLStyle> StyleSources() {
			foreach (Rect a in AreaList) {
				if (a.WholeColumns) {
					for (int c = a.C1; c <= a.C2; c++)
						yield return X.Column(c).Style;
				}
				else if (a.WholeRows) {
					for (int r = a.R1; r <= a.R2; r++)
						yield return X.Row(r).Style;
				}
				else {
					foreach (IXLCell cell in XRange(a).Cells())
						yield return cell.Style;
				}
			}
		}

		/// <summary>The common value of a format, or DBNull when the cells differ (as COM gives Null).</summary>
		internal object Uniform(Func<IXLStyle, object> read) {
			object result = null;
			bool first = true;
			foreach (IXLStyle s in StyleSources()) {
				object v = read(s);
				if (first) {
					result = v;
					first = false;
				}
				else if (!Equals(result, v))
					return DBNull.Value;
			}
			return result;
		}

		internal void Styles(Action<IXLStyle> apply) {
			foreach (Rect a in AreaList) {
				if (a.WholeColumns) {
					for (int c = a.C1; c <= a.C2; c++)
						apply(X.Column(c).Style);
				}
				else if (a.WholeRows) {
					for (int r = a.R1; r <= a.R2; r++)
						apply(X.Row(r).Style);
				}
				else
					apply(XRange(a).Style);
			}
			Sheet.Book.Changed();
		}

		public Interior Interior { get { return new Interior(this); } }

		/// <summary>Centres the cells (xlHAlignCenter); any other value gives the general alignment.</summary>
		public object HorizontalAlignment {
			// Excel applies xlHAlignLeft, xlHAlignRight, xlHAlignJustify and the other values as
			// given; this stub maps all of them to the general alignment.
			set {
				bool center = ToInt(value) == (int)XlHAlign.xlHAlignCenter;
				Styles(s => s.Alignment.Horizontal = center ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.General);
			}
		}

		IEnumerable<int> ColumnNumbers() {
			return AreaList.SelectMany(a => Enumerable.Range(a.C1, a.Columns)).Distinct();
		}

		IEnumerable<int> RowNumbers() {
			return AreaList.SelectMany(a => Enumerable.Range(a.R1, a.Rows)).Distinct();
		}

		public object ColumnWidth {
			get {
				var widths = ColumnNumbers().Select(c => X.Column(c).Width).Distinct().ToList();
				return widths.Count == 1 ? (object)widths[0] : DBNull.Value;
			}
			set {
				double w = Convert.ToDouble(value);
				foreach (int c in ColumnNumbers())
					X.Column(c).Width = w;
				Sheet.Book.Changed();
			}
		}

		/// <summary>Rows for whole-row ranges and Rows views; columns otherwise.</summary>
		bool ActsOnRows {
			get { return Kind == RangeKind.Rows || AreaList.All(a => a.WholeRows); }
		}

		public object Hidden {
			get {
				var states = ActsOnRows ? RowNumbers().Select(r => X.Row(r).IsHidden).Distinct().ToList()
					: ColumnNumbers().Select(c => X.Column(c).IsHidden).Distinct().ToList();
				return states.Count == 1 ? (object)states[0] : DBNull.Value;
			}
			set {
				bool hide = Convert.ToBoolean(value);
				if (ActsOnRows) {
					foreach (int r in RowNumbers())
						if (hide) X.Row(r).Hide(); else X.Row(r).Unhide();
				}
				else {
					foreach (int c in ColumnNumbers())
						if (hide) X.Column(c).Hide(); else X.Column(c).Unhide();
				}
				Sheet.Book.Changed();
			}
		}

		/// <summary>Row outline level of the rows (1 = not grouped), DBNull when they differ.</summary>
		public object OutlineLevel {
			// This stub only reads OutlineLevel; Excel can also set it to regroup the rows or
			// columns.
			get {
				var levels = ActsOnRows || !AreaList.All(a => a.WholeColumns)
					? RowNumbers().Select(r => X.Row(r).OutlineLevel + 1).Distinct().ToList()
					: ColumnNumbers().Select(c => X.Column(c).OutlineLevel + 1).Distinct().ToList();
				return levels.Count == 1 ? (object)levels[0] : DBNull.Value;
			}
		}

		/// <summary>Fits the widths of the columns (or heights of Rows views) to the cells of the range.</summary>
		public object AutoFit() {
			foreach (Rect a in AreaList) {
				if (Kind == RangeKind.Rows || a.WholeRows) {
					for (int r = a.R1; r <= a.R2; r++)
						X.Row(r).AdjustToContents();
				}
				else {
					for (int c = a.C1; c <= a.C2; c++) {
						if (a.WholeColumns)
							X.Column(c).AdjustToContents();
						else
							X.Column(c).AdjustToContents(a.R1, a.R2);
					}
				}
			}
			Sheet.Book.Changed();
			return true;
		}
		#endregion

		#region Editing
		/// <summary>Inserts blank cells the size of the range, shifting the others down or right; whole
		/// rows and columns insert rows and columns.</summary>
		public object Insert(object Shift = null, object CopyOrigin = null) {
			Rect a = First.Copy();
			if (a.WholeRows) {
				X.Row(a.R1).InsertRowsAbove(a.Rows);
				Sheet.ShiftRows(a.R1, a.Rows, 1, Rect.MaxColumns);
			}
			else if (a.WholeColumns) {
				X.Column(a.C1).InsertColumnsBefore(a.Columns);
				Sheet.ShiftColumns(a.C1, a.Columns, 1, Rect.MaxRows);
			}
			else {
				bool down = XlValues.IsMissing(Shift) ? a.Columns >= a.Rows : ToInt(Shift) == (int)XlInsertShiftDirection.xlShiftDown;
				if (down) {
					XRange(a).InsertRowsAbove(a.Rows);
					Sheet.ShiftRows(a.R1, a.Rows, a.C1, a.C2);
				}
				else {
					XRange(a).InsertColumnsBefore(a.Columns);
					Sheet.ShiftColumns(a.C1, a.Columns, a.R1, a.R2);
				}
			}
			Sheet.Book.Changed();
			return true;
		}

		/// <summary>Deletes the cells, shifting the others up or left; whole rows and columns are removed.</summary>
		public object Delete(object Shift = null) {
			foreach (Rect a in AreaList.Select(r => r.Copy()).OrderByDescending(r => r.R1).ThenByDescending(r => r.C1).ToList()) {
				if (a.WholeRows) {
					X.Rows(a.R1, a.R2).Delete();
					Sheet.ShiftRows(a.R1, -a.Rows, 1, Rect.MaxColumns);
				}
				else if (a.WholeColumns) {
					X.Columns(a.C1, a.C2).Delete();
					Sheet.ShiftColumns(a.C1, -a.Columns, 1, Rect.MaxRows);
				}
				else {
					bool up = XlValues.IsMissing(Shift) ? a.Columns >= a.Rows : ToInt(Shift) != (int)XlDeleteShiftDirection.xlShiftToLeft;
					if (up) {
						XRange(a).Delete(XLShiftDeletedCells.ShiftCellsUp);
						Sheet.ShiftRows(a.R1, -a.Rows, a.C1, a.C2);
					}
					else {
						XRange(a).Delete(XLShiftDeletedCells.ShiftCellsLeft);
						Sheet.ShiftColumns(a.C1, -a.Columns, a.R1, a.R2);
					}
				}
			}
			Sheet.Book.Changed();
			return true;
		}

		public object Clear() {
			foreach (Rect a in AreaList) {
				if (a.WholeColumns)
					X.Columns(a.C1, a.C2).Clear();
				else if (a.WholeRows)
					X.Rows(a.R1, a.R2).Clear();
				else
					XRange(a).Clear();
			}
			Sheet.Book.Changed();
			return true;
		}

		public object ClearContents() {
			foreach (Rect a in AreaList)
				XRange(a).Clear(XLClearOptions.Contents);
			Sheet.Book.Changed();
			return true;
		}

		/// <summary>Puts the range on Excel's clipboard for PasteSpecial (no caller gives a Destination).</summary>
		public object Copy(object Destination = null) {
			Sheet.Book.App.CutCopyRange = this;
			return true;
		}

		/// <summary>
		/// Operation, SkipBlanks and Transpose are ignored in this stub, and paste types other than
		/// values, values with number formats, and formats write nothing; Excel applies the
		/// arithmetic operation, skips blank sources, transposes, and handles xlPasteAll and the
		/// other types.
		/// </summary>
		public object PasteSpecial(XlPasteType Paste, XlPasteSpecialOperation Operation = XlPasteSpecialOperation.xlPasteSpecialOperationNone, object SkipBlanks = null, object Transpose = null) {
			Range source = Sheet.Book.App.CutCopyRange;
			if (source == null)
				throw new COMException("PasteSpecial method of Range class failed", unchecked((int)0x800A03EC));
			Range.Paste(source, this, Paste);
			return true;
		}

		/// <summary>Pastes the source onto each destination area: a single cell receives the whole
		/// source, a multiple of the source's size is tiled with it.</summary>
		static void Paste(Range source, Range destination, XlPasteType type) {
			// Several areas copy as one block when they share their columns (stacked top to bottom)
			// or their rows (side by side); other multiple selections can't be copied.
			List<Rect> areas = source.AreaList;
			bool stacked = areas.All(a => a.C1 == areas[0].C1 && a.C2 == areas[0].C2);
			if (!stacked && !areas.All(a => a.R1 == areas[0].R1 && a.R2 == areas[0].R2))
				throw new COMException("This action won't work on multiple selections.", unchecked((int)0x800A03EC));
			List<int> rowList = (stacked ? areas.OrderBy(a => a.R1) : areas.Take(1)).SelectMany(a => Enumerable.Range(a.R1, a.Rows)).ToList();
			List<int> columnList = (stacked ? areas.Take(1) : areas.OrderBy(a => a.C1)).SelectMany(a => Enumerable.Range(a.C1, a.Columns)).ToList();
			var s = new Rect(1, 1, rowList.Count, columnList.Count);
			IXLWorksheet sx = source.Sheet.X, dx = destination.Sheet.X;
			var values = new XLCellValue[s.Rows, s.Columns];
			var formulas = new string[s.Rows, s.Columns];
			var styles = new IXLStyle[s.Rows, s.Columns];
			for (int r = 0; r < s.Rows; r++)
				for (int c = 0; c < s.Columns; c++) {
					IXLCell cell = sx.Cell(rowList[r], columnList[c]);
					values[r, c] = cell.Value;
					formulas[r, c] = cell.HasFormula ? cell.FormulaR1C1 : null;
					styles[r, c] = cell.Style;
				}
			foreach (Rect d in destination.AreaList) {
				int rows = d.Rows % s.Rows == 0 ? d.Rows : s.Rows;
				int cols = d.Columns % s.Columns == 0 ? d.Columns : s.Columns;
				for (int r = 0; r < rows; r++)
					for (int c = 0; c < cols; c++) {
						IXLCell cell = dx.Cell(d.R1 + r, d.C1 + c);
						int sr = r % s.Rows, sc = c % s.Columns;
						switch (type) {
							case XlPasteType.xlPasteValues:
								XlValues.Put(cell, values[sr, sc]);
								break;
							case XlPasteType.xlPasteValuesAndNumberFormats:
								XlValues.Put(cell, values[sr, sc]);
								XlValues.SetNumberFormatCode(cell.Style.NumberFormat, XlValues.NumberFormatCode(styles[sr, sc].NumberFormat));
								break;
							case XlPasteType.xlPasteFormats:
								cell.Style = styles[sr, sc];
								break;
						}
					}
			}
			destination.Sheet.Book.Changed();
		}

		/// <summary>Fills Destination (which starts with this range) down or across from this range:
		/// a series continues numbers (step 1 from one number, else the first step) and text ending in
		/// a number; a copy repeats the cells. Formulas are copied relative.</summary>
		public object AutoFill(Range Destination, XlAutoFillType Type) {
			Rect s = First, d = Destination.First;
			bool down = d.Rows > s.Rows;
			int n = down ? s.Rows : s.Columns, total = down ? d.Rows : d.Columns, lines = down ? s.Columns : s.Rows;
			for (int line = 0; line < lines; line++) {
				Func<int, IXLCell> at = k => down ? X.Cell(d.R1 + k, s.C1 + line) : X.Cell(s.R1 + line, d.C1 + k);
				IXLCell first = at(0);
				// Only xlFillSeries continues numbers here; xlFillDefault and the other types copy
				// the cells in this stub, whereas Excel's default fill continues a series from two
				// or more numbers and handles dates, weekdays and months.
				bool series = Type == XlAutoFillType.xlFillSeries;
				double step = 1;
				if (n > 1 && at(0).Value.IsNumber && at(1).Value.IsNumber)
					step = at(1).Value.GetNumber() - at(0).Value.GetNumber();
				for (int k = n; k < total; k++) {
					IXLCell src = at(k % n), last = at(n - 1), cell = at(k);
					if (src.HasFormula)
						cell.FormulaR1C1 = src.FormulaR1C1;
					else if (series && last.Value.IsNumber)
						cell.Value = last.Value.GetNumber() + step * (k - n + 1);
					else if (series && src.Value.IsText && TrailingNumber(src.Value.GetText()) != null) {
						string text = src.Value.GetText(), digits = TrailingNumber(text);
						cell.Value = text.Substring(0, text.Length - digits.Length) + (long.Parse(digits) + (k / n));
					}
					else
						cell.Value = src.Value;
					cell.Style = src.Style;
				}
			}
			Sheet.Book.Changed();
			return true;
		}

		static string TrailingNumber(string text) {
			int i = text.Length;
			while (i > 0 && char.IsDigit(text[i - 1]))
				i--;
			return i < text.Length ? text.Substring(i) : null;
		}

		/// <summary>Sorts the rows of the range top to bottom by up to three key columns (stable), moving
		/// whole rows of the range with their formats. Excel's order: numbers, text (case-insensitive
		/// unless MatchCase), logicals, errors, with blanks last either way. Texts compare as the
		/// lookup functions compare them (MATCH, VLOOKUP), except that the sort skips hyphens and
		/// apostrophes, as Excel's word sort does.</summary>
		public object Sort(object Key1 = null, XlSortOrder Order1 = XlSortOrder.xlAscending, object Key2 = null, object Type = null,
			XlSortOrder Order2 = XlSortOrder.xlAscending, object Key3 = null, XlSortOrder Order3 = XlSortOrder.xlAscending,
			XlYesNoGuess Header = XlYesNoGuess.xlNo, object OrderCustom = null, object MatchCase = null,
			XlSortOrientation Orientation = XlSortOrientation.xlSortColumns, XlSortMethod SortMethod = XlSortMethod.xlPinYin,
			XlSortDataOption DataOption1 = XlSortDataOption.xlSortNormal, XlSortDataOption DataOption2 = XlSortDataOption.xlSortNormal,
			XlSortDataOption DataOption3 = XlSortDataOption.xlSortNormal) {
			// Orientation, Type, OrderCustom, SortMethod and the DataOption arguments are ignored
			// in this stub, which always sorts rows top to bottom; Excel sorts columns left to
			// right for xlSortRows and can apply a custom order or sort numbers stored as text as
			// numbers.
			Rect a = First;
			// xlGuess is treated here as though a header row were present; Excel instead guesses
			// whether the first row is a header.
			int top = a.R1 + (Header == XlYesNoGuess.xlNo ? 0 : 1);
			if (a.R2 - top < 1)
				return true;
			bool matchCase = !XlValues.IsMissing(MatchCase) && Convert.ToBoolean(MatchCase);
			var keys = new[] { Tuple.Create(Key1, Order1), Tuple.Create(Key2, Order2), Tuple.Create(Key3, Order3) }
				.Where(k => !XlValues.IsMissing(k.Item1)).Select(k => Tuple.Create(KeyColumn(k.Item1), k.Item2 == XlSortOrder.xlDescending)).ToList();
			var order = Enumerable.Range(top, a.R2 - top + 1).OrderBy(r => r, Comparer<int>.Create((r1, r2) => {
				foreach (var key in keys) {
					int c = SortCompare(X.Cell(r1, key.Item1).Value, X.Cell(r2, key.Item1).Value, key.Item2, matchCase);
					if (c != 0)
						return c;
				}
				return 0;
			})).ToList();
			int columns = a.Columns;
			var values = new XLCellValue[order.Count, columns];
			var formulas = new string[order.Count, columns];
			var styles = new IXLStyle[order.Count, columns];
			for (int i = 0; i < order.Count; i++)
				for (int c = 0; c < columns; c++) {
					IXLCell cell = X.Cell(order[i], a.C1 + c);
					values[i, c] = cell.Value;
					formulas[i, c] = cell.HasFormula ? cell.FormulaR1C1 : null;
					styles[i, c] = cell.Style;
				}
			for (int i = 0; i < order.Count; i++)
				for (int c = 0; c < columns; c++) {
					IXLCell cell = X.Cell(top + i, a.C1 + c);
					if (formulas[i, c] != null) cell.FormulaR1C1 = formulas[i, c]; else XlValues.Put(cell, values[i, c]);
					cell.Style = styles[i, c];
				}
			Sheet.Book.Changed();
			return true;
		}

		static int SortCompare(XLCellValue x, XLCellValue y, bool descending, bool matchCase) {
			if (x.IsBlank || y.IsBlank)
				return x.IsBlank == y.IsBlank ? 0 : x.IsBlank ? 1 : -1;
			int c = SortGroup(x).CompareTo(SortGroup(y));
			if (c == 0) {
				if (x.IsText) {
					StringComparison comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
					string tx = x.GetText(), ty = y.GetText();
					c = string.Compare(WordSortText(tx), WordSortText(ty), comparison);
					if (c == 0)
						c = tx.Length.CompareTo(ty.Length);
				}
				else if (x.IsBoolean)
					c = x.GetBoolean().CompareTo(y.GetBoolean());
				else if (!x.IsError)
					c = x.GetUnifiedNumber().CompareTo(y.GetUnifiedNumber());
			}
			return descending ? -c : c;
		}

		static int SortGroup(XLCellValue v) {
			return v.IsText ? 1 : v.IsBoolean ? 2 : v.IsError ? 3 : 0;
		}

		static string WordSortText(string text) {
			return text.Replace("-", string.Empty).Replace("'", string.Empty);
		}

		int KeyColumn(object key) {
			var range = key as Range;
			if (range == null)
				range = Sheet.get_Range(key);
			return range.Column;
		}

		/// <summary>Filters the list by field (1-based within the filter range) with Excel criteria such
		/// as "=x", "&lt;&gt;x", "&gt;5" or an array of "=x" values; with no criteria the field shows all.
		/// Without a field, switches the sheet's AutoFilter on or off for this range.</summary>
		public object AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd, object Criteria2 = null, object VisibleDropDown = null) {
			IXLAutoFilter filter = X.AutoFilter;
			if (XlValues.IsMissing(Field)) {
				if (filter.IsEnabled)
					X.SetAutoFilter(false);
				else
					XRange(CurrentRegion.First).SetAutoFilter();
				Sheet.Book.Changed();
				return true;
			}
			if (!filter.IsEnabled)
				filter = XRange(CurrentRegion.First).SetAutoFilter();
			Filter.Apply(filter, ToInt(Field), Criteria1, Operator, Criteria2);
			Sheet.Book.Changed();
			return true;
		}
		#endregion

		#region Selection
		public object Select() {
			Sheet.Book.App.CheckActiveSheet(Sheet, "Select method of Range class failed");
			Sheet.SetSelection(this);
			return true;
		}
		#endregion

		#region Queries
		/// <summary>The cells of a given kind, as blocks; throws as Excel does when there are none. For
		/// a single cell Excel searches the sheet's used range, and so does this.</summary>
		public Range SpecialCells(XlCellType Type, object Value = null) {
			if (Type == XlCellType.xlCellTypeVisible)
				return VisibleCells();
			int flags = XlValues.IsMissing(Value) ? 23 : ToInt(Value);
			List<Rect> scope = Count == 1 ? Sheet.UsedRange.AreaList : AreaList;
			// Only xlCellTypeVisible and xlCellTypeFormulas have their own handling here; every
			// other type, such as xlCellTypeBlanks, xlCellTypeLastCell or xlCellTypeComments, is
			// treated as constants in this stub, whereas Excel returns blanks, the last cell,
			// commented cells and so on.
			bool formulas = Type == XlCellType.xlCellTypeFormulas;
			var cells = new List<int[]>();
			foreach (Rect a in scope)
				foreach (IXLCell cell in XRange(a).CellsUsed(XLCellsUsedOptions.Contents)) {
					if (cell.HasFormula != formulas)
						continue;
					if ((flags & TypeFlag(cell.Value)) != 0)
						cells.Add(new[] { cell.Address.RowNumber, cell.Address.ColumnNumber });
				}
			return Sheet.RangeOfCells(cells);
		}

		static int TypeFlag(XLCellValue v) {
			switch (v.Type) {
				case XLDataType.Text: return (int)XlSpecialCellsValue.xlTextValues;
				case XLDataType.Boolean: return (int)XlSpecialCellsValue.xlLogical;
				case XLDataType.Error: return (int)XlSpecialCellsValue.xlErrors;
				case XLDataType.Blank: return 0;
				default: return (int)XlSpecialCellsValue.xlNumbers;
			}
		}

		/// <summary>Blocks of cells whose rows and columns are not hidden. Rows past the last used or
		/// hidden row are taken as visible.</summary>
		Range VisibleCells() {
			var blocks = new List<Rect>();
			IXLRow lastRow = X.LastRowUsed(XLCellsUsedOptions.All);
			int lastKnown = Math.Max(lastRow == null ? 0 : lastRow.RowNumber(), X.RowsUsed(XLCellsUsedOptions.All, r => r.IsHidden).Select(r => r.RowNumber()).DefaultIfEmpty(0).Max());
			foreach (Rect a in AreaList) {
				var columnRuns = Runs(a.C1, a.C2, c => !X.Column(c).IsHidden, a.WholeRows ? a.C1 : int.MaxValue);
				var rowRuns = Runs(a.R1, a.R2, r => !X.Row(r).IsHidden, lastKnown);
				foreach (int[] rr in rowRuns)
					foreach (int[] cc in columnRuns)
						blocks.Add(new Rect(rr[0], cc[0], rr[1], cc[1]));
			}
			if (blocks.Count == 0)
				throw new COMException("No cells were found.", unchecked((int)0x800A03EC));
			return new Range(Sheet, blocks);
		}

		/// <summary>Runs of consecutive numbers from..to that pass the test; past "known" all pass.</summary>
		static List<int[]> Runs(int from, int to, Func<int, bool> test, int known) {
			var runs = new List<int[]>();
			int start = -1;
			for (int i = from; i <= to; i++) {
				if (i > known) {
					if (start < 0) start = i;
					runs.Add(new[] { start, to });
					return runs;
				}
				if (test(i)) {
					if (start < 0) start = i;
				}
				else if (start >= 0) {
					runs.Add(new[] { start, i - 1 });
					start = -1;
				}
			}
			if (start >= 0)
				runs.Add(new[] { start, to });
			return runs;
		}

		/// <summary>In each row, the cells whose value differs from that row's cell in the column of Comparison.</summary>
		public Range RowDifferences(object Comparison) {
			int column = ((Range)Comparison).Column;
			var cells = new List<int[]>();
			foreach (Rect a in AreaList)
				for (int r = a.R1; r <= a.R2; r++) {
					XLCellValue basis = X.Cell(r, column).Value;
					for (int c = a.C1; c <= a.C2; c++)
						if (!X.Cell(r, c).Value.Equals(basis))
							cells.Add(new[] { r, c });
				}
			return Sheet.RangeOfCells(cells);
		}

		public string Address { get { return get_Address(); } }

		/// <summary>
		/// This stub gives the same text as get_Address; Excel's AddressLocal writes R1C1
		/// references with the row and column letters of the user's language.
		/// </summary>
		public string get_AddressLocal(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null) {
			return get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
		}

		public string get_Address(object RowAbsolute = null, object ColumnAbsolute = null, XlReferenceStyle ReferenceStyle = XlReferenceStyle.xlA1, object External = null, object RelativeTo = null) {
			bool rowAbs = XlValues.IsMissing(RowAbsolute) || Convert.ToBoolean(RowAbsolute);
			bool colAbs = XlValues.IsMissing(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute);
			bool external = !XlValues.IsMissing(External) && Convert.ToBoolean(External);
			var basis = RelativeTo as Range;
			int baseRow = basis != null ? basis.Row : 1, baseCol = basis != null ? basis.Column : 1;
			string text = XlAddress.Join(AreaList.Select(a => ReferenceStyle == XlReferenceStyle.xlR1C1
				? XlAddress.FormatR1C1(a, rowAbs, colAbs, baseRow, baseCol)
				: XlAddress.FormatA1(a, rowAbs, colAbs)));
			return external ? XlAddress.ExternalPrefix(Sheet.Book.Name, Sheet.Name) + text : text;
		}
		#endregion

		public IEnumerator GetEnumerator() {
			foreach (Rect a in AreaList.ToList()) {
				switch (Kind) {
					case RangeKind.Rows:
						for (int r = a.R1; r <= a.R2; r++)
							yield return new Range(Sheet, r, a.C1, r, a.C2, RangeKind.Rows);
						break;
					case RangeKind.Columns:
						for (int c = a.C1; c <= a.C2; c++)
							yield return new Range(Sheet, a.R1, c, a.R2, c, RangeKind.Columns);
						break;
					default:
						for (int r = a.R1; r <= a.R2; r++)
							for (int c = a.C1; c <= a.C2; c++)
								yield return new Range(Sheet, r, c, r, c);
						break;
				}
			}
		}
	}

	/// <summary>Stand-in for Excel's Areas collection: the blocks of a range, 1-based.</summary>
	public class Areas : IEnumerable {
		readonly Range owner;

		internal Areas(Range owner) {
			this.owner = owner;
		}

		public int Count { get { return owner.AreaList.Count; } }

		public Range this[int Index] {
			get { return new Range(owner.Sheet, new[] { owner.AreaList[Index - 1] }); }
		}


		public IEnumerator GetEnumerator() {
			for (int i = 1; i <= Count; i++)
				yield return this[i];
		}
	}

	/// <summary>Stand-in for Excel's Interior: the fill of a range's cells.</summary>
	public class Interior {
		readonly Range owner;

		internal Interior(Range owner) {
			this.owner = owner;
		}

		XLColor Resolve(XLColor color) {
			if (color.ColorType == XLColorType.Theme)
				return owner.Sheet.Book.X.Theme.ResolveThemeColor(color.ThemeColor);
			return color;
		}

		/// <summary>The fill colour as an OLE (BGR) number; 16777215 (white) with no fill.</summary>
		public object Color {
			get {
				return owner.Uniform(s => s.Fill.PatternType == XLFillPatternValues.None ? 16777215.0
					: (double)System.Drawing.ColorTranslator.ToOle(Resolve(s.Fill.BackgroundColor).Color));
			}
			set {
				var color = XLColor.FromColor(System.Drawing.ColorTranslator.FromOle(Range.ToInt(value)));
				owner.Styles(s => { s.Fill.PatternType = XLFillPatternValues.Solid; s.Fill.BackgroundColor = color; });
			}
		}

		/// <summary>Index into Excel's 56-colour palette, or xlColorIndexNone.</summary>
		public object ColorIndex {
			get {
				return owner.Uniform(s => {
					if (s.Fill.PatternType == XLFillPatternValues.None)
						return (object)(int)XlColorIndex.xlColorIndexNone;
					XLColor c = s.Fill.BackgroundColor;
					// This stub gives DBNull for any fill colour that is not a palette index;
					// Excel gives the index of the nearest palette colour.
					return c.ColorType == XLColorType.Indexed ? (object)(c.Indexed - 7) : DBNull.Value;
				});
			}
			set {
				int index = Range.ToInt(value);
				if (index == (int)XlColorIndex.xlColorIndexNone)
					owner.Styles(s => s.Fill.PatternType = XLFillPatternValues.None);
				else
					owner.Styles(s => { s.Fill.PatternType = XLFillPatternValues.Solid; s.Fill.BackgroundColor = XLColor.FromIndex(index + 7); });
			}
		}

		public object Pattern {
			set {
				// Every pattern other than none becomes a solid fill in this stub; Excel applies
				// the given pattern, such as gray shades or stripes.
				bool none = Range.ToInt(value) == (int)XlPattern.xlPatternNone;
				owner.Styles(s => s.Fill.PatternType = none ? XLFillPatternValues.None : XLFillPatternValues.Solid);
			}
		}
	}
}
