// Stand-in for Excel's ListObjects/ListObject (tables, with ListRows and ListColumns) and
// AutoFilter/Filters/Filter, backed by ClosedXML's tables and autofilter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel {

	public class ListObjects : IEnumerable {
		readonly WorksheetClass sheet;

		internal ListObjects(WorksheetClass sheet) {
			this.sheet = sheet;
		}

		List<ListObject> All() {
			return sheet.X.Tables.Select(t => sheet.ListObjectAt(t.RangeAddress.FirstAddress.RowNumber, t.RangeAddress.FirstAddress.ColumnNumber)).ToList();
		}

		public int Count { get { return sheet.X.Tables.Count(); } }

		public ListObject this[object Index] {
			get {
				var name = Index as string;
				// A missing name throws InvalidOperationException here, and an index outside the
				// list throws ArgumentOutOfRangeException; Excel raises a COM error for both.
				return name != null ? All().First(l => l.Name == name) : All()[Convert.ToInt32(Index) - 1];
			}
		}

		public IEnumerator GetEnumerator() {
			return All().GetEnumerator();
		}
	}

	/// <summary>Stand-in for Excel's ListObject: a table on a sheet.</summary>
	public class ListObject {
		internal readonly WorksheetClass Sheet;
		internal readonly IXLTable X;

		internal ListObject(WorksheetClass sheet, IXLTable table) {
			Sheet = sheet;
			X = table;
		}

		public string Name { get { return X.Name; } }
		public Range Range { get { return Sheet.RangeOf(X); } }

		public bool ShowHeaders {
			get { return X.ShowHeaderRow; }
			set { X.ShowHeaderRow = value; Sheet.Book.Changed(); }
		}

		/// <summary>
		/// Read-only here; in Excel, setting it shows or hides the totals row.
		/// </summary>
		public bool ShowTotals { get { return X.ShowTotalsRow; } }

		public Range HeaderRowRange { get { return X.ShowHeaderRow ? Sheet.RangeOf(X.HeadersRow()) : null; } }

		public Range DataBodyRange {
			get { return X.DataRange != null && X.DataRange.RowCount() > 0 ? Sheet.RangeOf(X.DataRange) : null; }
		}

		public Range InsertRowRange { get { return null; } }

		public Range TotalsRowRange { get { return X.ShowTotalsRow ? Sheet.RangeOf(X.TotalsRow()) : null; } }

		public ListRows ListRows { get { return new ListRows(this); } }
		public ListColumns ListColumns { get { return new ListColumns(this); } }

		/// <summary>Makes the table cover Range (same header row).</summary>
		public void Resize(Range Range) {
			Rect a = Range.First;
			X.Resize(Sheet.X.Range(a.R1, a.C1, a.R2, a.C2));
			Sheet.Book.Changed();
		}
	}

	public class ListRows {
		readonly ListObject owner;

		internal ListRows(ListObject owner) {
			this.owner = owner;
		}

		public int Count { get { return owner.DataBodyRange == null ? 0 : owner.DataBodyRange.First.Rows; } }

		/// <summary>Adds a row at the end of the table's body, moving the cells below the table
		/// (in its columns) down.</summary>
		public ListRow Add(object Position = null) {
			// Position is ignored, so the row always goes at the end; Excel inserts it at that
			// 1-based position when one is given.
			Rect body = owner.Sheet.RectOf(owner.X.DataRange);
			int row = body.R2 + 1;
			owner.X.DataRange.InsertRowsBelow(1);
			owner.Sheet.ShiftRows(row, 1, body.C1, body.C2);
			owner.Sheet.Book.Changed();
			return new ListRow(new Range(owner.Sheet, row, body.C1, row, body.C2));
		}
	}

	public class ListRow {
		internal ListRow(Range range) {
			Range = range;
		}

		public Range Range { get; private set; }
	}

	public class ListColumns {
		readonly ListObject owner;

		internal ListColumns(ListObject owner) {
			this.owner = owner;
		}

		public int Count { get { return owner.X.Fields.Count(); } }
	}

	/// <summary>Stand-in for Excel's AutoFilter of a worksheet.</summary>
	public class AutoFilter {
		readonly WorksheetClass sheet;

		internal AutoFilter(WorksheetClass sheet) {
			this.sheet = sheet;
		}

		public Range Range { get { return sheet.RangeOf(sheet.X.AutoFilter.Range); } }
		public Filters Filters { get { return new Filters(sheet.X.AutoFilter); } }
	}

	/// <summary>One Filter per column of the AutoFilter range, 1-based.</summary>
	public class Filters {
		readonly IXLAutoFilter filter;

		internal Filters(IXLAutoFilter filter) {
			this.filter = filter;
		}

		public int Count { get { return filter.Range.ColumnCount(); } }

		public Filter this[int Index] { get { return new Filter(filter, Index); } }
	}

	/// <summary>Stand-in for Excel's Filter: a column's criteria as Excel states them ("=a", "&gt;5",
	/// an array of "=a" values for a value list).</summary>
	public class Filter {
		readonly List<object> conditions;
		readonly bool regular;

		internal Filter(IXLAutoFilter filter, int field) {
			IXLFilterColumn column = filter.Column(field);
			// ClosedXML keeps a column's conditions as its (internal) filter entries
			conditions = ((IEnumerable)column).Cast<object>().ToList();
			regular = column.FilterType == XLFilterType.Regular;
			DropEmptyColumns(filter);
		}

		/// <summary>ClosedXML keeps an entry for a column that was only read or cleared, and can't save
		/// a workbook with such an entry (Excel has no criteria for it): those entries are dropped.</summary>
		static void DropEmptyColumns(IXLAutoFilter filter) {
			var columns = (IDictionary)filter.GetType().GetField("_columns", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(filter);
			foreach (object key in columns.Keys.Cast<object>().ToList())
				if (!((IEnumerable)columns[key]).Cast<object>().Any())
					columns.Remove(key);
		}

		static object Read(object condition, string property) {
			return condition.GetType().GetProperty(property).GetValue(condition, null);
		}

		string Criterion(object condition) {
			if (regular)
				return "=" + Convert.ToString(Read(condition, "Value"), CultureInfo.InvariantCulture);
			string op;
			switch (Read(condition, "Operator").ToString()) {
				case "NotEqual": op = "<>"; break;
				case "GreaterThan": op = ">"; break;
				case "LessThan": op = "<"; break;
				case "EqualOrGreaterThan": op = ">="; break;
				case "EqualOrLessThan": op = "<="; break;
				default: op = "="; break;
			}
			return op + XlValues.AsText((XLCellValue)Read(condition, "CustomValue"));
		}

		public bool On { get { return conditions.Count > 0; } }

		public XlAutoFilterOperator Operator {
			get {
				if (regular)
					return conditions.Count > 1 ? XlAutoFilterOperator.xlFilterValues : 0;
				if (conditions.Count > 1 && Read(conditions[1], "Connector").ToString() == "Or")
					return XlAutoFilterOperator.xlOr;
				return conditions.Count > 1 ? XlAutoFilterOperator.xlAnd : 0;
			}
		}

		public object Criteria1 {
			get {
				if (conditions.Count == 0)
					throw new System.Runtime.InteropServices.COMException("Application-defined or object-defined error", unchecked((int)0x800A03EC));
				if (regular && conditions.Count > 1)
					return conditions.Select(c => Criterion(c)).ToArray();
				return Criterion(conditions[0]);
			}
		}

		public object Criteria2 {
			get {
				if (regular || conditions.Count < 2)
					throw new System.Runtime.InteropServices.COMException("Application-defined or object-defined error", unchecked((int)0x800A03EC));
				return Criterion(conditions[1]);
			}
		}

		/// <summary>Sets the criteria of a field (clears it without criteria) and filters the rows again.</summary>
		internal static void Apply(IXLAutoFilter filter, int field, object criteria1, XlAutoFilterOperator op, object criteria2) {
			IXLFilterColumn column = filter.Column(field);
			column.Clear();
			if (!XlValues.IsMissing(criteria1)) {
				var list = criteria1 as Array;
				if (list != null || op == XlAutoFilterOperator.xlFilterValues) {
					foreach (object item in (IEnumerable)(list ?? new[] { criteria1 }))
						column.AddFilter(ValueOf(Split(Convert.ToString(item)).Item2));
				}
				else {
					var first = Split(Convert.ToString(criteria1));
					if (first.Item1 == "=" && XlValues.IsMissing(criteria2))
						column.AddFilter(ValueOf(first.Item2));
					else {
						IXLFilterConnector connector = Add(column, first);
						if (!XlValues.IsMissing(criteria2)) {
							IXLCustomFilteredColumn next = op == XlAutoFilterOperator.xlOr ? connector.Or : connector.And;
							Add(next, Split(Convert.ToString(criteria2)));
						}
					}
				}
			}
			filter.Reapply();
			DropEmptyColumns(filter);
		}

		static Tuple<string, string> Split(string criterion) {
			foreach (string op in new[] { "<>", ">=", "<=", "=", ">", "<" })
				if (criterion.StartsWith(op))
					return Tuple.Create(op, criterion.Substring(op.Length));
			return Tuple.Create("=", criterion);
		}

		static XLCellValue ValueOf(string text) {
			double d;
			if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return d;
			return text;
		}

		static IXLFilterConnector Add(IXLFilterColumn column, Tuple<string, string> c) {
			XLCellValue v = ValueOf(c.Item2);
			switch (c.Item1) {
				case "<>": return column.NotEqualTo(v);
				case ">": return column.GreaterThan(v);
				case "<": return column.LessThan(v);
				case ">=": return column.EqualOrGreaterThan(v);
				case "<=": return column.EqualOrLessThan(v);
				default: return column.EqualTo(v);
			}
		}

		static void Add(IXLCustomFilteredColumn column, Tuple<string, string> c) {
			XLCellValue v = ValueOf(c.Item2);
			switch (c.Item1) {
				case "<>": column.NotEqualTo(v); break;
				case ">": column.GreaterThan(v); break;
				case "<": column.LessThan(v); break;
				case ">=": column.EqualOrGreaterThan(v); break;
				case "<=": column.EqualOrLessThan(v); break;
				default: column.EqualTo(v); break;
			}
		}
	}
}
