// Stand-in for Microsoft.Office.Interop.Excel._Worksheet / Worksheet / WorksheetClass, Sheets and the
// worksheet's sort state: a ClosedXML worksheet with Excel's selection, activation, copying and the
// live ranges that follow inserted and deleted rows and columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel {

	public interface _Worksheet {
		Application Application { get; }
		object Parent { get; }
		string Name { get; set; }
		int Index { get; }
		object Next { get; }
		XlSheetVisibility Visible { get; set; }
		XlSheetType Type { get; }
		Range Cells { get; }
		Range Rows { get; }
		Range Columns { get; }
		RangeAccessor Range { get; }
		Range get_Range(object Cell1, object Cell2 = null);
		Range UsedRange { get; }
		bool ProtectContents { get; }
		XlEnableSelection EnableSelection { get; set; }
		bool TransitionExpEval { get; set; }
		AutoFilter AutoFilter { get; }
		bool AutoFilterMode { get; }
		bool FilterMode { get; }
		ListObjects ListObjects { get; }
		Sort Sort { get; }
		void Activate();
		void Select(object Replace = null);
		void Delete();
		void Copy(object Before = null, object After = null);
	}

	public interface Worksheet : _Worksheet {
	}

	public class WorksheetClass : Worksheet {
		internal readonly WorkbookClass Book;
		internal readonly IXLWorksheet X;
		readonly List<WeakReference> live = new List<WeakReference>();
		readonly Dictionary<IXLTable, ListObject> listObjects = new Dictionary<IXLTable, ListObject>();
		Range selection;
		XlEnableSelection enableSelection = XlEnableSelection.xlNoRestrictions;
		bool transitionExpEval;

		internal WorksheetClass(WorkbookClass book, IXLWorksheet x) {
			Book = book;
			X = x;
		}

		#region Live ranges
		internal void Track(Range range) {
			if (live.Count > 0 && live.Count % 512 == 0)
				live.RemoveAll(w => !w.IsAlive);
			live.Add(new WeakReference(range));
		}

		IEnumerable<Range> LiveRanges() {
			return live.Select(w => w.Target as Range).Where(r => r != null).ToList();
		}

		/// <summary>Moves live ranges after n rows were inserted at row "at" (n &lt; 0: -n rows deleted
		/// from "at") in columns c1..c2, as Excel moves its references.</summary>
		internal void ShiftRows(int at, int n, int c1, int c2) {
			foreach (Range range in LiveRanges())
				for (int i = range.AreaList.Count - 1; i >= 0; i--) {
					Rect a = range.AreaList[i];
					if (a.WholeColumns || a.C1 < c1 || a.C2 > c2)
						continue;
					int r1 = a.R1, r2 = a.R2;
					if (!Shift(ref r1, ref r2, at, n, Rect.MaxRows))
						range.AreaList.RemoveAt(i);
					else { a.R1 = r1; a.R2 = r2; }
				}
		}

		internal void ShiftColumns(int at, int n, int r1, int r2) {
			foreach (Range range in LiveRanges())
				for (int i = range.AreaList.Count - 1; i >= 0; i--) {
					Rect a = range.AreaList[i];
					if (a.WholeRows || a.R1 < r1 || a.R2 > r2)
						continue;
					int c1 = a.C1, c2 = a.C2;
					if (!Shift(ref c1, ref c2, at, n, Rect.MaxColumns))
						range.AreaList.RemoveAt(i);
					else { a.C1 = c1; a.C2 = c2; }
				}
		}

		/// <summary>Returns false when the whole span was deleted.</summary>
		static bool Shift(ref int from, ref int to, int at, int n, int max) {
			if (n > 0) {
				if (from >= at) { from += n; to += n; }
				else if (to >= at) to += n;
				from = Math.Min(from, max);
				to = Math.Min(to, max);
				return true;
			}
			int count = -n, end = at + count - 1;
			if (from > end) { from -= count; to -= count; }
			else if (to >= at) {
				int keep = (to - from + 1) - (Math.Min(to, end) - Math.Max(from, at) + 1);
				if (keep <= 0)
					return false;
				from = Math.Min(from, at);
				to = from + keep - 1;
			}
			return true;
		}
		#endregion

		#region Helpers for ranges
		internal Rect RectOf(IXLRangeBase r) {
			var ad = r.RangeAddress;
			return new Rect(ad.FirstAddress.RowNumber, ad.FirstAddress.ColumnNumber, ad.LastAddress.RowNumber, ad.LastAddress.ColumnNumber);
		}

		internal Range RangeOf(IXLRangeBase r) {
			return new Range(this, new[] { RectOf(r) });
		}

		/// <summary>Groups single cells {row, column} into blocks: runs along each row, joined down
		/// while consecutive rows have the same runs. Throws as Excel does when there are none.</summary>
		internal Range RangeOfCells(List<int[]> cells) {
			if (cells.Count == 0)
				throw new COMException("No cells were found.", unchecked((int)0x800A03EC));
			var blocks = new List<Rect>();
			List<Rect> open = new List<Rect>();
			string openKey = null;
			int openRow = -2;
			foreach (var row in cells.GroupBy(c => c[0]).OrderBy(g => g.Key)) {
				var cols = row.Select(c => c[1]).Distinct().OrderBy(c => c).ToList();
				var runs = new List<int[]>();
				foreach (int c in cols) {
					if (runs.Count > 0 && runs[runs.Count - 1][1] == c - 1)
						runs[runs.Count - 1][1] = c;
					else
						runs.Add(new[] { c, c });
				}
				string key = string.Join(";", runs.Select(r => r[0] + "-" + r[1]));
				if (row.Key == openRow + 1 && key == openKey) {
					foreach (Rect b in open)
						b.R2 = row.Key;
				}
				else {
					blocks.AddRange(open);
					open = runs.Select(r => new Rect(row.Key, r[0], row.Key, r[1])).ToList();
					openKey = key;
				}
				openRow = row.Key;
			}
			blocks.AddRange(open);
			return new Range(this, blocks.OrderBy(b => b.R1).ThenBy(b => b.C1));
		}

		internal ListObject ListObjectAt(int row, int column) {
			foreach (IXLTable table in X.Tables)
				if (RectOf(table).Contains(row, column)) {
					ListObject lo;
					if (!listObjects.TryGetValue(table, out lo))
						listObjects[table] = lo = new ListObject(this, table);
					return lo;
				}
			return null;
		}

		/// <summary>The range last selected on this sheet; the file's selection or A1 at first.</summary>
		internal Range Selection {
			get {
				if (selection == null) {
					var areas = X.SelectedRanges.Select(r => RectOf(r)).ToList();
					selection = areas.Count > 0 ? new Range(this, areas) : new Range(this, 1, 1, 1, 1);
				}
				return selection;
			}
		}

		internal void SetSelection(Range range) {
			selection = new Range(this, range.AreaList);
			X.SelectedRanges.RemoveAll();
			foreach (Rect a in selection.AreaList)
				X.SelectedRanges.Add(X.Range(a.R1, a.C1, a.R2, a.C2));
			Book.App.OnSelectionChange(this, selection);
		}
		#endregion

		public Application Application { get { return Book.App; } }
		public object Parent { get { return Book; } }

		public string Name {
			get { return X.Name; }
			set { X.Name = value; Book.Changed(); }
		}

		public int Index { get { return Book.SheetList.IndexOf(this) + 1; } }

		public object Next {
			get {
				int i = Book.SheetList.IndexOf(this);
				return i + 1 < Book.SheetList.Count ? Book.SheetList[i + 1] : null;
			}
		}

		public XlSheetVisibility Visible {
			get {
				switch (X.Visibility) {
					case XLWorksheetVisibility.Hidden: return XlSheetVisibility.xlSheetHidden;
					case XLWorksheetVisibility.VeryHidden: return XlSheetVisibility.xlSheetVeryHidden;
					default: return XlSheetVisibility.xlSheetVisible;
				}
			}
			set {
				X.Visibility = value == XlSheetVisibility.xlSheetVisible ? XLWorksheetVisibility.Visible
					: value == XlSheetVisibility.xlSheetHidden ? XLWorksheetVisibility.Hidden : XLWorksheetVisibility.VeryHidden;
				Book.Changed();
			}
		}

		public XlSheetType Type { get { return XlSheetType.xlWorksheet; } }

		public Range Cells { get { return new Range(this, 1, 1, Rect.MaxRows, Rect.MaxColumns); } }
		public Range Rows { get { return new Range(this, 1, 1, Rect.MaxRows, Rect.MaxColumns, RangeKind.Rows); } }
		public Range Columns { get { return new Range(this, 1, 1, Rect.MaxRows, Rect.MaxColumns, RangeKind.Columns); } }

		public RangeAccessor Range { get { return new RangeAccessor(get_Range); } }

		/// <summary>Range["A1:B5"], Range["A1", "C3"], Range[cell1, cell2]: an A1 address of this sheet
		/// (areas separated by commas) or ranges; two arguments give the block spanning both.</summary>
		public Range get_Range(object Cell1, object Cell2 = null) {
			List<Rect> first = AreasOf(Cell1);
			if (XlValues.IsMissing(Cell2))
				return new Range(this, first);
			Rect a = first[0], b = AreasOf(Cell2)[0];
			return new Range(this, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
		}

		List<Rect> AreasOf(object cell) {
			var range = cell as Microsoft.Office.Interop.Excel.Range;
			if (range != null)
				return range.AreaList;
			ParsedReference parsed = XlAddress.Parse(Convert.ToString(cell), XlReferenceStyle.xlA1);
			if (parsed == null || (parsed.Sheet != null && !string.Equals(parsed.Sheet, Name, StringComparison.OrdinalIgnoreCase)))
				throw new COMException("Method 'Range' of object '_Worksheet' failed", unchecked((int)0x800A03EC));
			return parsed.Areas;
		}

		/// <summary>From the first to the last used or formatted cell; A1 on an empty sheet.</summary>
		public Range UsedRange {
			get {
				IXLRange used = X.RangeUsed(XLCellsUsedOptions.All);
				return used == null ? new Range(this, 1, 1, 1, 1) : RangeOf(used);
			}
		}

		public bool ProtectContents { get { return X.IsProtected; } }

		public XlEnableSelection EnableSelection {
			get { return enableSelection; }
			set { enableSelection = value; }
		}

		public bool TransitionExpEval {
			get { return transitionExpEval; }
			set { transitionExpEval = value; }
		}

		public AutoFilter AutoFilter {
			get { return X.AutoFilter.IsEnabled ? new AutoFilter(this) : null; }
		}

		public bool AutoFilterMode { get { return X.AutoFilter.IsEnabled; } }

		/// <summary>True while a criterion of the sheet's AutoFilter is in force.</summary>
		public bool FilterMode {
			get {
				var filter = AutoFilter;
				return filter != null && Enumerable.Range(1, filter.Filters.Count).Any(i => filter.Filters[i].On);
			}
		}

		public ListObjects ListObjects { get { return new ListObjects(this); } }

		public Sort Sort { get { return new Sort(this); } }

		public void Activate() {
			Book.App.ActivateSheet(this);
		}

		/// <summary>Select() or Select(true) selects this sheet alone; Select(false) adds it to the
		/// selected (grouped) sheets.</summary>
		public void Select(object Replace = null) {
			if (XlValues.IsMissing(Replace) || Convert.ToBoolean(Replace)) {
				Activate();
				foreach (WorksheetClass s in Book.SheetList)
					s.X.TabSelected = s == this;
			}
			else
				X.TabSelected = true;
		}

		public void Delete() {
			Book.DeleteSheet(this);
		}

		/// <summary>Copies the sheet before or after a sheet (of this or another workbook), or into a
		/// new workbook when neither is given; the copy becomes the active sheet.</summary>
		public void Copy(object Before = null, object After = null) {
			Book.App.CopySheet(this, Before as WorksheetClass, After as WorksheetClass);
		}

		static readonly Regex MaxLength = new Regex(
			@"^MAX\(IFERROR\(LEN\((?<ref>[^()]+)\),0\)\)$|^MAX\(IF\(ISERROR\(LEN\((?<ref>[^()]+)\)\),0,LEN\(\k<ref>\)\)\)$",
			RegexOptions.IgnoreCase);

		/// <summary>Evaluates a formula or reference as Excel does. A reference gives its Range. The
		/// array form MAX(IFERROR(LEN(ref),0)) (or its IF(ISERROR()) twin), which ClosedXML can't
		/// evaluate as an array, is computed here: the longest text among the cells, errors as 0.</summary>
		public object Evaluate(object Name) {
			string text = Convert.ToString(Name).Trim();
			if (text.StartsWith("="))
				text = text.Substring(1);
			ParsedReference reference = XlAddress.Parse(text, Book.App.ReferenceStyle);
			if (reference != null)
				return Book.App.RangeOf(reference, this);
			Match m = MaxLength.Match(text.Replace(" ", string.Empty));
			if (m.Success) {
				ParsedReference target = XlAddress.Parse(m.Groups["ref"].Value, Book.App.ReferenceStyle);
				if (target != null) {
					Range range = Book.App.RangeOf(target, this);
					double max = 0;
					foreach (Rect a in range.AreaList)
						foreach (IXLCell cell in range.Sheet.X.Range(a.R1, a.C1, a.R2, a.C2).CellsUsed(XLCellsUsedOptions.Contents)) {
							XLCellValue v = cell.Value;
							if (!v.IsError)
								max = Math.Max(max, XlValues.AsText(v).Length);
						}
					return max;
				}
			}
			return XlValues.ToCom(X.Evaluate(Book.PrepareFormula(text)), false);
		}
	}

	/// <summary>Stand-in for Excel's Sheets collection (a workbook's worksheets, or a window's selected
	/// sheets), 1-based, indexed by number or name.</summary>
	public class Sheets : IEnumerable {
		readonly Func<List<WorksheetClass>> list;

		internal Sheets(Func<List<WorksheetClass>> list) {
			this.list = list;
		}

		public int Count { get { return list().Count; } }

		public object this[object Index] {
			get {
				var sheets = list();
				var name = Index as string;
				if (name != null) {
					var sheet = sheets.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
					if (sheet == null)
						throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
					return sheet;
				}
				int i = Convert.ToInt32(Index);
				if (i < 1 || i > sheets.Count)
					throw new COMException("Subscript out of range", unchecked((int)0x8002000B));
				return sheets[i - 1];
			}
		}


		public IEnumerator GetEnumerator() {
			return list().ToList().GetEnumerator();
		}
	}

	/// <summary>Stand-in for Excel's Sort object of a worksheet: its remembered sort fields.</summary>
	public class Sort {
		readonly WorksheetClass sheet;

		internal Sort(WorksheetClass sheet) {
			this.sheet = sheet;
		}

		public SortFields SortFields { get { return new SortFields(sheet); } }
	}

	public class SortFields {
		readonly WorksheetClass sheet;

		internal SortFields(WorksheetClass sheet) {
			this.sheet = sheet;
		}

		public void Clear() {
			sheet.X.SortColumns.Clear();
			sheet.X.SortRows.Clear();
		}
	}
}
