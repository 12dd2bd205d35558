// Stand-in helper for how Excel's object model hands cell values over COM: numbers as double,
// errors as Int32 codes, empty cells as null, and typed-in text parsed as Excel parses input.
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel {

	internal static class XlValues {
		internal static bool IsMissing(object o) {
			return o == null || o is Missing || o is DBNull;
		}

		internal static int ErrorCode(XLError e) {
			switch (e) {
				case XLError.NullValue: return -2146826288;
				case XLError.DivisionByZero: return -2146826281;
				case XLError.IncompatibleValue: return -2146826273;
				case XLError.CellReference: return -2146826265;
				case XLError.NameNotRecognized: return -2146826259;
				case XLError.NumberInvalid: return -2146826252;
				default: return -2146826246;
			}
		}

		internal static XLError ErrorFromCode(int code) {
			switch (code) {
				case -2146826288: return XLError.NullValue;
				case -2146826281: return XLError.DivisionByZero;
				case -2146826273: return XLError.IncompatibleValue;
				case -2146826265: return XLError.CellReference;
				case -2146826259: return XLError.NameNotRecognized;
				case -2146826252: return XLError.NumberInvalid;
				default: return XLError.NoValueAvailable;
			}
		}

		/// <summary>The value as Range.Value (value2 false) or Range.Value2 (value2 true) gives it.</summary>
		internal static object ToCom(XLCellValue v, bool value2) {
			switch (v.Type) {
				case XLDataType.Blank: return null;
				case XLDataType.Boolean: return v.GetBoolean();
				case XLDataType.Number: return v.GetNumber();
				case XLDataType.Text: return v.GetText();
				case XLDataType.Error: return ErrorCode(v.GetError());
				case XLDataType.DateTime: return value2 ? (object)v.GetDateTime().ToOADate() : v.GetDateTime();
				case XLDataType.TimeSpan: return v.GetTimeSpan().TotalDays;
			}
			return null;
		}

		/// <summary>A value given through COM as a cell value. Strings are taken as typed input:
		/// a leading apostrophe keeps text, "=" starts a formula, numbers and TRUE/FALSE are converted.
		/// Returns null for a formula (formula receives its text).</summary>
		internal static XLCellValue? FromCom(object o, out string formula) {
			formula = null;
			if (IsMissing(o))
				return Blank.Value;
			if (o is ErrorWrapper)
				return ErrorFromCode(((ErrorWrapper)o).ErrorCode);
			if (o is bool)
				return (bool)o;
			if (o is DateTime)
				return (DateTime)o;
			if (o is string)
				return ParseInput((string)o, out formula);
			if (o is double || o is float || o is int || o is long || o is short || o is byte || o is decimal || o is uint || o is ushort || o is ulong || o is sbyte)
				return Convert.ToDouble(o, CultureInfo.InvariantCulture);
			if (o is Enum)
				return Convert.ToDouble(o, CultureInfo.InvariantCulture);
			return o.ToString();
		}

		static XLCellValue? ParseInput(string s, out string formula) {
			formula = null;
			if (s.Length == 0)
				return Blank.Value;
			if (s[0] == '\'')
				return s.Substring(1);
			if (s[0] == '=' && s.Length > 1) {
				formula = s;
				return null;
			}
			string t = s.Trim(' ');
			if (string.Equals(t, "TRUE", StringComparison.OrdinalIgnoreCase))
				return true;
			if (string.Equals(t, "FALSE", StringComparison.OrdinalIgnoreCase))
				return false;
			double d;
			if (t.Length > 0 && double.TryParse(t, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out d))
				return d;
			return s;
		}

		/// <summary>Writes a COM value into a cell as typed input.</summary>
		internal static void Write(IXLCell cell, object o) {
			string formula;
			XLCellValue? v = FromCom(o, out formula);
			if (formula != null)
				cell.FormulaA1 = formula;
			else
				Put(cell, v.Value);
		}

		/// <summary>Puts a cell value into a cell as it is (ClosedXML would take a text's leading
		/// apostrophe for Excel's text mark and drop it).</summary>
		internal static void Put(IXLCell cell, XLCellValue v) {
			if (v.IsText && v.GetText().StartsWith("'"))
				cell.Value = "'" + v.GetText();
			else
				cell.Value = v;
		}

		internal static string ErrorText(XLError e) {
			switch (e) {
				case XLError.NullValue: return "#NULL!";
				case XLError.DivisionByZero: return "#DIV/0!";
				case XLError.IncompatibleValue: return "#VALUE!";
				case XLError.CellReference: return "#REF!";
				case XLError.NameNotRecognized: return "#NAME?";
				case XLError.NumberInvalid: return "#NUM!";
				default: return "#N/A";
			}
		}

		/// <summary>Number text in Excel's General form, invariant ("1.5", "12").</summary>
		internal static string General(double d) {
			return d.ToString("G15", CultureInfo.InvariantCulture);
		}

		/// <summary>The value as text the way LEN and Range.Formula see a constant.</summary>
		internal static string AsText(XLCellValue v) {
			switch (v.Type) {
				case XLDataType.Blank: return string.Empty;
				case XLDataType.Boolean: return v.GetBoolean() ? "TRUE" : "FALSE";
				case XLDataType.Number: return General(v.GetNumber());
				case XLDataType.DateTime: return General(v.GetDateTime().ToOADate());
				case XLDataType.TimeSpan: return General(v.GetTimeSpan().TotalDays);
				case XLDataType.Error: return ErrorText(v.GetError());
				default: return v.GetText();
			}
		}

		/// <summary>Excel's built-in number formats by id, as NumberFormat reports them (en-US).</summary>
		static readonly System.Collections.Generic.Dictionary<int, string> BuiltInFormats = new System.Collections.Generic.Dictionary<int, string> {
			{ 1, "0" }, { 2, "0.00" }, { 3, "#,##0" }, { 4, "#,##0.00" }, { 9, "0%" }, { 10, "0.00%" }, { 11, "0.00E+00" },
			{ 12, "# ?/?" }, { 13, "# ??/??" }, { 14, "m/d/yyyy" }, { 15, "d-mmm-yy" }, { 16, "d-mmm" }, { 17, "mmm-yy" },
			{ 18, "h:mm AM/PM" }, { 19, "h:mm:ss AM/PM" }, { 20, "h:mm" }, { 21, "h:mm:ss" }, { 22, "m/d/yyyy h:mm" },
			{ 37, "#,##0 ;(#,##0)" }, { 38, "#,##0 ;[Red](#,##0)" }, { 39, "#,##0.00;(#,##0.00)" }, { 40, "#,##0.00;[Red](#,##0.00)" },
			{ 45, "mm:ss" }, { 46, "[h]:mm:ss" }, { 47, "mmss.0" }, { 48, "##0.0E+0" }, { 49, "@" },
		};

		internal static string NumberFormatCode(IXLNumberFormat nf) {
			if (!string.IsNullOrEmpty(nf.Format))
				return nf.Format;
			string code;
			return BuiltInFormats.TryGetValue(nf.NumberFormatId, out code) ? code : "General";
		}

		internal static void SetNumberFormatCode(IXLNumberFormat nf, string code) {
			if (string.IsNullOrEmpty(code) || string.Equals(code, "General", StringComparison.OrdinalIgnoreCase))
				nf.NumberFormatId = 0;
			else
				nf.Format = code;
		}
	}
}
