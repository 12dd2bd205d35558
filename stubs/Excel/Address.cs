// Stand-in helper for Excel's cell addresses (A1 and R1C1 notation): parses and formats the
// references that ranges, Application.InputBox and ConvertFormula deal with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel {

	/// <summary>A rectangular block of cells, 1-based and inclusive. Ranges hold these and the sheet
	/// moves them when rows or columns are inserted or deleted, as Excel does.</summary>
	internal sealed class Rect {
		/// <summary>
		/// The grid size is fixed here at 1,048,576 rows by 16,384 columns (A to XFD). Excel uses
		/// this size only for workbooks in the newer file formats; a workbook in compatibility mode
		/// has 65,536 rows and 256 columns, so whole-row and whole-column tests and range checks
		/// would differ there.
		/// </summary>
		internal const int MaxRows = 1048576;
		internal const int MaxColumns = 16384;

		internal int R1, C1, R2, C2;

		internal Rect(int r1, int c1, int r2, int c2) {
			R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
			C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
			if (R1 < 1 || C1 < 1 || R2 > MaxRows || C2 > MaxColumns)
				throw new System.Runtime.InteropServices.COMException("Application-defined or object-defined error", unchecked((int)0x800A03EC));
		}

		internal int Rows { get { return R2 - R1 + 1; } }
		internal int Columns { get { return C2 - C1 + 1; } }
		internal bool WholeRows { get { return C1 == 1 && C2 == MaxColumns; } }
		internal bool WholeColumns { get { return R1 == 1 && R2 == MaxRows; } }
		internal Rect Copy() { return new Rect(R1, C1, R2, C2); }

		internal Rect Intersect(Rect o) {
			int r1 = Math.Max(R1, o.R1), c1 = Math.Max(C1, o.C1), r2 = Math.Min(R2, o.R2), c2 = Math.Min(C2, o.C2);
			return (r1 <= r2 && c1 <= c2) ? new Rect(r1, c1, r2, c2) : null;
		}

		internal bool Contains(int r, int c) { return r >= R1 && r <= R2 && c >= C1 && c <= C2; }
	}

	/// <summary>A parsed reference: optional book and sheet names, then its blocks.</summary>
	internal sealed class ParsedReference {
		internal string Book;
		internal string Sheet;
		internal List<Rect> Areas = new List<Rect>();
	}

	internal static class XlAddress {
		static readonly Regex A1Cell = new Regex(@"^(\$?)([A-Za-z]{1,3})(\$?)(\d{1,7})$");
		static readonly Regex A1Col = new Regex(@"^(\$?)([A-Za-z]{1,3})$");
		static readonly Regex A1Row = new Regex(@"^(\$?)(\d{1,7})$");
		static readonly Regex R1C1Part = new Regex(@"^(?:[Rr](\[-?\d+\]|\d+)?)?(?:[Cc](\[-?\d+\]|\d+)?)?$");

		internal static string ColumnName(int column) {
			string s = string.Empty;
			while (column > 0) {
				int m = (column - 1) % 26;
				s = (char)('A' + m) + s;
				column = (column - m - 1) / 26;
			}
			return s;
		}

		internal static int ColumnNumber(string letters) {
			int n = 0;
			foreach (char ch in letters.ToUpperInvariant())
				n = n * 26 + (ch - 'A' + 1);
			return n;
		}

		/// <summary>Splits "Book/Sheet!refs" into its parts, honouring quoted names.</summary>
		static string SplitSheet(string text, out string book, out string sheet) {
			book = null; sheet = null;
			int bang = text.LastIndexOf('!');
			if (bang < 0)
				return text;
			string prefix = text.Substring(0, bang);
			if (prefix.Length >= 2 && prefix[0] == '\'' && prefix[prefix.Length - 1] == '\'')
				prefix = prefix.Substring(1, prefix.Length - 2).Replace("''", "'");
			if (prefix.StartsWith("[")) {
				int close = prefix.IndexOf(']');
				book = prefix.Substring(1, close - 1);
				prefix = prefix.Substring(close + 1);
			}
			sheet = prefix;
			return text.Substring(bang + 1);
		}

		/// <summary>Parses an A1 or R1C1 reference such as "$A$1:$B$5", "A:C", "3:4", "Sheet1!A1,C3",
		/// "'[Book 1.xlsx]My sheet'!R1C1:R2C2" or "R[1]C[-1]" (relative to A1). Returns null
		/// when the text is no reference.</summary>
		internal static ParsedReference Parse(string text, XlReferenceStyle style) {
			if (text == null)
				return null;
			text = text.Trim();
			if (text.StartsWith("="))
				text = text.Substring(1).Trim();
			if (text.Length == 0)
				return null;
			var result = new ParsedReference();
			string refs = SplitSheet(text, out result.Book, out result.Sheet);
			foreach (string part in refs.Split(',')) {
				Rect rect = style == XlReferenceStyle.xlR1C1 ? ParseR1C1Area(part.Trim()) : ParseA1Area(part.Trim());
				if (rect == null)
					return null;
				result.Areas.Add(rect);
			}
			return result;
		}

		static Rect ParseA1Area(string s) {
			string[] ends = s.Split(':');
			if (ends.Length == 1) {
				Match m = A1Cell.Match(ends[0]);
				if (!m.Success)
					return null;
				int r = int.Parse(m.Groups[4].Value), c = ColumnNumber(m.Groups[2].Value);
				return Valid(r, c) ? new Rect(r, c, r, c) : null;
			}
			if (ends.Length != 2)
				return null;
			Match a = A1Cell.Match(ends[0]), b = A1Cell.Match(ends[1]);
			if (a.Success && b.Success) {
				int r1 = int.Parse(a.Groups[4].Value), c1 = ColumnNumber(a.Groups[2].Value);
				int r2 = int.Parse(b.Groups[4].Value), c2 = ColumnNumber(b.Groups[2].Value);
				return Valid(r1, c1) && Valid(r2, c2) ? new Rect(r1, c1, r2, c2) : null;
			}
			a = A1Col.Match(ends[0]); b = A1Col.Match(ends[1]);
			if (a.Success && b.Success) {
				int c1 = ColumnNumber(a.Groups[2].Value), c2 = ColumnNumber(b.Groups[2].Value);
				return Valid(1, c1) && Valid(1, c2) ? new Rect(1, c1, Rect.MaxRows, c2) : null;
			}
			a = A1Row.Match(ends[0]); b = A1Row.Match(ends[1]);
			if (a.Success && b.Success) {
				int r1 = int.Parse(a.Groups[2].Value), r2 = int.Parse(b.Groups[2].Value);
				return Valid(r1, 1) && Valid(r2, 1) ? new Rect(r1, 1, r2, Rect.MaxColumns) : null;
			}
			return null;
		}

		static Rect ParseR1C1Area(string s) {
			string[] ends = s.Split(':');
			if (ends.Length > 2)
				return null;
			int[] a = ParseR1C1Part(ends[0]);
			if (a == null)
				return null;
			int[] b = ends.Length == 2 ? ParseR1C1Part(ends[1]) : a;
			if (b == null)
				return null;
			// a part without a row (or column) number means whole columns (or rows)
			int r1 = a[0] == 0 ? 1 : a[0], r2 = b[0] == 0 ? Rect.MaxRows : b[0];
			int c1 = a[1] == 0 ? 1 : a[1], c2 = b[1] == 0 ? Rect.MaxColumns : b[1];
			return Valid(r1, c1) && Valid(r2, c2) ? new Rect(r1, c1, r2, c2) : null;
		}

		/// <summary>Returns {row, column}; 0 stands for "all" (a part like "R2" or "C3"); relative
		/// parts count from A1.</summary>
		static int[] ParseR1C1Part(string s) {
			if (s.Length == 0)
				return null;
			Match m = R1C1Part.Match(s);
			if (!m.Success)
				return null;
			bool hasR = s[0] == 'R' || s[0] == 'r';
			bool hasC = s.IndexOf('C') >= 0 || s.IndexOf('c') >= 0;
			int row = hasR ? PartValue(m.Groups[1].Value) : 0;
			int col = hasC ? PartValue(m.Groups[2].Value) : 0;
			return new[] { row, col };
		}

		static int PartValue(string v) {
			if (v.Length == 0)
				return 1;
			if (v[0] == '[')
				return 1 + int.Parse(v.Substring(1, v.Length - 2), CultureInfo.InvariantCulture);
			return int.Parse(v, CultureInfo.InvariantCulture);
		}

		static bool Valid(int r, int c) {
			return r >= 1 && r <= Rect.MaxRows && c >= 1 && c <= Rect.MaxColumns;
		}

		internal static string FormatA1(Rect a, bool rowAbs, bool colAbs) {
			string rd = rowAbs ? "$" : string.Empty, cd = colAbs ? "$" : string.Empty;
			if (a.WholeRows)
				return rd + a.R1 + ":" + rd + a.R2;
			if (a.WholeColumns)
				return cd + ColumnName(a.C1) + ":" + cd + ColumnName(a.C2);
			string first = cd + ColumnName(a.C1) + rd + a.R1;
			if (a.R1 == a.R2 && a.C1 == a.C2)
				return first;
			return first + ":" + cd + ColumnName(a.C2) + rd + a.R2;
		}

		internal static string FormatR1C1(Rect a, bool rowAbs, bool colAbs, int baseRow, int baseCol) {
			Func<int, string> row = r => "R" + (rowAbs ? r.ToString(CultureInfo.InvariantCulture) : Relative(r - baseRow));
			Func<int, string> col = c => "C" + (colAbs ? c.ToString(CultureInfo.InvariantCulture) : Relative(c - baseCol));
			if (a.WholeRows)
				return a.R1 == a.R2 ? row(a.R1) : row(a.R1) + ":" + row(a.R2);
			if (a.WholeColumns)
				return a.C1 == a.C2 ? col(a.C1) : col(a.C1) + ":" + col(a.C2);
			string first = row(a.R1) + col(a.C1);
			if (a.R1 == a.R2 && a.C1 == a.C2)
				return first;
			return first + ":" + row(a.R2) + col(a.C2);
		}

		static string Relative(int d) {
			return d == 0 ? string.Empty : "[" + d.ToString(CultureInfo.InvariantCulture) + "]";
		}

		/// <summary>Book and sheet prefix as Excel writes it, quoted when the names need it.</summary>
		internal static string ExternalPrefix(string book, string sheet) {
			string name = (book != null ? "[" + book + "]" : string.Empty) + sheet;
			bool quote = false;
			foreach (char ch in name)
				if (!(char.IsLetterOrDigit(ch) || ch == '_' || ch == '.' || ch == '[' || ch == ']'))
					quote = true;
			if (sheet.Length > 0 && char.IsDigit(sheet[0]))
				quote = true;
			return quote ? "'" + name.Replace("'", "''") + "'!" : name + "!";
		}

		internal static string Join(IEnumerable<string> parts) {
			var sb = new StringBuilder();
			foreach (string p in parts) {
				if (sb.Length > 0)
					sb.Append(',');
				sb.Append(p);
			}
			return sb.ToString();
		}
	}
}
