// Stand-in for Microsoft.Office.Interop.Excel._Application / Application / ApplicationClass and their
// events, WorksheetFunction and AutoCorrect: the Excel application holding the open workbooks, the
// active workbook/sheet/selection, Excel's clipboard and its settings, raising Excel's events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel {

	public delegate void AppEvents_WorkbookActivateEventHandler(Workbook Wb);
	public delegate void AppEvents_WorkbookDeactivateEventHandler(Workbook Wb);
	public delegate void AppEvents_SheetActivateEventHandler(object Sh);
	public delegate void AppEvents_SheetSelectionChangeEventHandler(object Sh, Range Target);
	public delegate void AppEvents_WindowActivateEventHandler(Workbook Wb, Window Wn);

	public interface _Application {
		Application Application { get; }
		string Version { get; }
		int Hwnd { get; }
		bool Ready { get; }
		Microsoft.Office.Core.LanguageSettings LanguageSettings { get; }
		Workbooks Workbooks { get; }
		Workbook ActiveWorkbook { get; }
		object ActiveSheet { get; }
		Window ActiveWindow { get; }
		object Selection { get; }
		bool ScreenUpdating { get; set; }
		bool EnableEvents { get; set; }
		bool DisplayAlerts { get; set; }
		bool Interactive { get; set; }
		bool UserControl { get; set; }
		bool ClipboardWindowVisible { get; set; }
		XlCalculation Calculation { get; set; }
		XlMousePointer Cursor { get; set; }
		object StatusBar { get; set; }
		XlCutCopyMode CutCopyMode { get; set; }
		XlReferenceStyle ReferenceStyle { get; set; }
		WorksheetFunction WorksheetFunction { get; }
		Microsoft.Office.Core.CommandBars CommandBars { get; }
		object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null);
		object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null, object HelpFile = null, object HelpContextID = null, object Type = null);
		Range Intersect(Range Arg1, Range Arg2);
		Range Union(Range Arg1, Range Arg2, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null, object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null,
			object Arg11 = null, object Arg12 = null, object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null, object Arg19 = null, object Arg20 = null,
			object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null, object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null);
	}

	public interface Application : _Application {
		event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
		event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
		event AppEvents_SheetActivateEventHandler SheetActivate;
		event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
		event AppEvents_WindowActivateEventHandler WindowActivate;
	}

	public class ApplicationClass : Application {
		readonly Workbooks workbooks;
		WorkbookClass activeBook;
		Range cutCopyRange;
		Microsoft.Office.Core.CommandBars commandBars;

		public ApplicationClass() {
			workbooks = new Workbooks(this);
			ScreenUpdating = true;
			EnableEvents = true;
			DisplayAlerts = true;
			Interactive = true;
			UserControl = true;
			Calculation = XlCalculation.xlCalculationAutomatic;
			Cursor = XlMousePointer.xlDefault;
			StatusBar = false;
			ReferenceStyle = XlReferenceStyle.xlA1;
			AutoCorrect = new AutoCorrect();
			WorksheetFunction = new WorksheetFunction();
		}

		/// <summary>Stand-in only: the window that plays Excel's main window (backs Hwnd).</summary>
		public IntPtr MainWindowHandle { get; set; }

		/// <summary>Stand-in only: asks for InputBox's text (prompt, title, default text); returns the
		/// typed text, or null for Cancel.</summary>
		public Func<string, string, string, string> InputBoxHandler { get; set; }

		#region Events
		public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
		public event AppEvents_WorkbookDeactivateEventHandler WorkbookDeactivate;
		public event AppEvents_SheetActivateEventHandler SheetActivate;
		public event AppEvents_SheetSelectionChangeEventHandler SheetSelectionChange;
		public event AppEvents_WindowActivateEventHandler WindowActivate;

		internal void OnSelectionChange(WorksheetClass sheet, Range target) {
			if (EnableEvents && SheetSelectionChange != null) SheetSelectionChange(sheet, target);
		}

		/// <summary>Makes a workbook the active one: the old workbook deactivates, then the new
		/// workbook and window activate.</summary>
		internal void ActivateWorkbook(WorkbookClass book) {
			if (activeBook == book)
				return;
			WorkbookClass old = activeBook;
			if (old != null && EnableEvents && WorkbookDeactivate != null)
				WorkbookDeactivate(old);
			activeBook = book;
			if (EnableEvents) {
				if (WorkbookActivate != null) WorkbookActivate(book);
				if (WindowActivate != null) WindowActivate(book, book.Window);
			}
		}

		/// <summary>Activates a sheet (and its workbook). A sheet outside the selected group ungroups
		/// the sheets; one inside the group keeps it.</summary>
		internal void ActivateSheet(WorksheetClass sheet) {
			WorkbookClass book = sheet.Book;
			ActivateWorkbook(book);
			WorksheetClass old = book.ActiveSheetObject;
			if (old == sheet)
				return;
			bool grouped = sheet.X.TabSelected;
			foreach (WorksheetClass s in book.SheetList) {
				s.X.TabActive = s == sheet;
				if (!grouped)
					s.X.TabSelected = s == sheet;
			}
			book.ActiveSheetObject = sheet;
			if (EnableEvents && SheetActivate != null)
				SheetActivate(sheet);
		}

		internal void CheckActiveSheet(WorksheetClass sheet, string message) {
			if (activeBook != sheet.Book || activeBook.ActiveSheetObject != sheet)
				throw new COMException(message, unchecked((int)0x800A03EC));
		}

		/// <summary>Closes a workbook; the next open workbook becomes active.</summary>
		internal void CloseWorkbook(WorkbookClass book, bool saveChanges, string filename) {
			if (saveChanges) {
				if (filename != null) book.SaveAs(filename); else book.Save();
			}
			if (cutCopyRange != null && cutCopyRange.Sheet.Book == book)
				cutCopyRange = null;
			workbooks.List.Remove(book);
			if (activeBook == book) {
				if (EnableEvents && WorkbookDeactivate != null)
					WorkbookDeactivate(book);
				activeBook = null;
				if (workbooks.List.Count > 0)
					ActivateWorkbook(workbooks.List[workbooks.List.Count - 1]);
			}
			book.X.Dispose();
		}

		/// <summary>Worksheet.Copy: into the workbook of Before/After, or into a new workbook.</summary>
		internal void CopySheet(WorksheetClass sheet, WorksheetClass before, WorksheetClass after) {
			WorksheetClass anchor = before ?? after;
			WorkbookClass target;
			IXLWorksheet copy;
			if (anchor == null) {
				var x = new XLWorkbook();
				sheet.X.CopyTo(x, sheet.Name);
				target = workbooks.Adopt(x);
				copy = x.Worksheet(1);
			}
			else {
				target = anchor.Book;
				string name = sheet.Name;
				for (int n = 2; target.SheetList.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); n++)
					name = sheet.Name + " (" + n + ")";
				int position = anchor.X.Position + (before != null ? 0 : 1);
				copy = target == sheet.Book ? sheet.X.CopyTo(name, position) : sheet.X.CopyTo(target.X, name, position);
				target.Changed();
			}
			ActivateSheet(target.Wrap(copy));
		}
		#endregion

		internal Range CutCopyRange {
			get { return cutCopyRange; }
			set { cutCopyRange = value; }
		}

		/// <summary>A parsed reference in its workbook and sheet (the given sheet's when none is named).</summary>
		internal Range RangeOf(ParsedReference reference, WorksheetClass sheet) {
			WorkbookClass book = sheet != null ? sheet.Book : activeBook;
			if (reference.Book != null)
				book = (WorkbookClass)workbooks[reference.Book];
			if (reference.Sheet != null)
				sheet = (WorksheetClass)book.Worksheets[reference.Sheet];
			else if (sheet == null || sheet.Book != book)
				sheet = book.ActiveSheetObject;
			return new Range(sheet, reference.Areas);
		}

		public Application Application { get { return this; } }
		/// <summary>
		/// Always "16.0" here, whatever is running; Excel reports its own version number.
		/// </summary>
		public string Version { get { return "16.0"; } }
		public int Hwnd { get { return unchecked((int)MainWindowHandle.ToInt64()); } }

		/// <summary>The stand-in has no cell edit mode, so Excel is always ready.</summary>
		public bool Ready { get { return true; } }

		public Microsoft.Office.Core.LanguageSettings LanguageSettings { get { return new Microsoft.Office.Core.LanguageSettings(); } }
		public Workbooks Workbooks { get { return workbooks; } }
		public Workbook ActiveWorkbook { get { return activeBook; } }
		public object ActiveSheet { get { return activeBook != null ? activeBook.ActiveSheetObject : null; } }
		public Window ActiveWindow { get { return activeBook != null ? activeBook.Window : null; } }
		public object Selection { get { return activeBook != null ? activeBook.ActiveSheetObject.Selection : null; } }

		public bool ScreenUpdating { get; set; }
		public bool EnableEvents { get; set; }
		public bool DisplayAlerts { get; set; }
		public bool Interactive { get; set; }
		public bool UserControl { get; set; }
		public bool ClipboardWindowVisible { get; set; }
		public XlCalculation Calculation { get; set; }
		public XlMousePointer Cursor { get; set; }
		public object StatusBar { get; set; }
		public XlReferenceStyle ReferenceStyle { get; set; }
		public WorksheetFunction WorksheetFunction { get; private set; }
		public AutoCorrect AutoCorrect { get; private set; }

		/// <summary>xlCopy while a range waits on Excel's clipboard; setting it (to 0/False) ends copy mode.</summary>
		public XlCutCopyMode CutCopyMode {
			// Never returns xlCut here, whereas Excel returns xlCut while a cut range is waiting.
			get { return cutCopyRange != null ? XlCutCopyMode.xlCopy : 0; }
			set { if (value == 0) cutCopyRange = null; }
		}

		public Microsoft.Office.Core.CommandBars CommandBars {
			get { return commandBars ?? (commandBars = new Microsoft.Office.Core.CommandBars()); }
		}

		/// <summary>Converts a reference (with or without book and sheet) between A1 and R1C1, as an
		/// absolute reference.</summary>
		public object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null) {
			// Only a bare reference parses here, not a whole formula, and the output is always
			// absolute; Excel converts every reference in a formula and keeps each one's relative
			// or absolute form unless ToAbsolute says otherwise.
			string text = Convert.ToString(Formula);
			ParsedReference parsed = XlAddress.Parse(text, FromReferenceStyle);
			if (parsed == null)
				throw new COMException("Method 'ConvertFormula' of object '_Application' failed", unchecked((int)0x800A03EC));
			XlReferenceStyle to = XlValues.IsMissing(ToReferenceStyle) ? FromReferenceStyle : (XlReferenceStyle)Convert.ToInt32(ToReferenceStyle);
			string refs = XlAddress.Join(parsed.Areas.Select(a => to == XlReferenceStyle.xlR1C1
				? XlAddress.FormatR1C1(a, true, true, 1, 1) : XlAddress.FormatA1(a, true, true)));
			string prefix = parsed.Sheet != null ? XlAddress.ExternalPrefix(parsed.Book, parsed.Sheet) : string.Empty;
			return (text.TrimStart().StartsWith("=") ? "=" : string.Empty) + prefix + refs;
		}

		/// <summary>Asks for a value through InputBoxHandler. Type 8 gives a Range for the typed
		/// reference (asking again when it is none), 1 a number, 4 a logical, otherwise the text;
		/// Cancel gives False.</summary>
		public object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null, object HelpFile = null, object HelpContextID = null, object Type = null) {
			// Left, Top, HelpFile and HelpContextID are ignored here; Excel uses them to place the
			// box and to offer help.
			int type = XlValues.IsMissing(Type) ? 2 : Convert.ToInt32(Type);
			string title = XlValues.IsMissing(Title) ? "Input" : Convert.ToString(Title);
			string text = DefaultText(Default);
			while (true) {
				// Without a handler this returns False at once, as if cancelled; Excel shows its
				// dialog.
				string typed = InputBoxHandler != null ? InputBoxHandler(Prompt, title, text) : null;
				if (typed == null)
					return false;
				text = typed;
				if ((type & 8) != 0) {
					ParsedReference parsed = XlAddress.Parse(typed, ReferenceStyle);
					if (parsed != null && activeBook != null) {
						try {
							return RangeOf(parsed, activeBook.ActiveSheetObject);
						}
						catch (COMException) {
						}
					}
					continue;
				}
				if ((type & 1) != 0) {
					double d;
					if (double.TryParse(typed, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
						return d;
					continue;
				}
				if ((type & 4) != 0) {
					bool b;
					if (bool.TryParse(typed, out b))
						return b;
					continue;
				}
				return typed;
			}
		}

		string DefaultText(object value) {
			var range = value as Range;
			if (range == null)
				return XlValues.IsMissing(value) ? string.Empty : Convert.ToString(value);
			bool other = activeBook == null || activeBook.ActiveSheetObject != range.Sheet;
			return (other ? XlAddress.ExternalPrefix(null, range.Sheet.Name) : string.Empty) + range.get_Address(true, true, ReferenceStyle);
		}

		static IEnumerable<Range> Ranges(Range a, Range b, object[] more) {
			yield return a;
			yield return b;
			foreach (object o in more)
				if (!XlValues.IsMissing(o))
					yield return (Range)o;
		}

		static void SameSheet(List<Range> ranges, string method) {
			if (ranges.Any(r => r.Sheet != ranges[0].Sheet))
				throw new COMException("Method '" + method + "' of object '_Application' failed", unchecked((int)0x800A03EC));
		}

		/// <summary>The cells common to both ranges, or null; the ranges must be on one sheet.</summary>
		public Range Intersect(Range Arg1, Range Arg2) {
			// Only two ranges are taken here; Excel's Intersect takes up to thirty.
			SameSheet(new List<Range> { Arg1, Arg2 }, "Intersect");
			List<Rect> areas = Arg1.AreaList.SelectMany(a => Arg2.AreaList.Select(b => a.Intersect(b))).Where(x => x != null).ToList();
			return areas.Count == 0 ? null : new Range(Arg1.Sheet, areas);
		}

		/// <summary>All the blocks of the ranges, which must be on one sheet.</summary>
		public Range Union(Range Arg1, Range Arg2, object Arg3 = null, object Arg4 = null, object Arg5 = null, object Arg6 = null, object Arg7 = null, object Arg8 = null, object Arg9 = null, object Arg10 = null,
			object Arg11 = null, object Arg12 = null, object Arg13 = null, object Arg14 = null, object Arg15 = null, object Arg16 = null, object Arg17 = null, object Arg18 = null, object Arg19 = null, object Arg20 = null,
			object Arg21 = null, object Arg22 = null, object Arg23 = null, object Arg24 = null, object Arg25 = null, object Arg26 = null, object Arg27 = null, object Arg28 = null, object Arg29 = null, object Arg30 = null) {
			var ranges = Ranges(Arg1, Arg2, new[] { Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15, Arg16, Arg17, Arg18, Arg19, Arg20,
				Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 }).ToList();
			SameSheet(ranges, "Union");
			return new Range(ranges[0].Sheet, ranges.SelectMany(r => r.AreaList));
		}
	}

	/// <summary>Stand-in for Excel's WorksheetFunction (the functions the add-in calls).</summary>
	public class WorksheetFunction {
		/// <summary>COUNT: how many numbers the ranges (or values) hold.</summary>
		public double Count(object Arg1) {
			// Only one argument here, where Excel's COUNT takes up to thirty.
			var range = Arg1 as Range;
			if (range == null)
				return Arg1 is double || Arg1 is int ? 1 : 0;
			double n = 0;
			foreach (Rect a in range.AreaList)
				foreach (IXLCell cell in range.Sheet.X.Range(a.R1, a.C1, a.R2, a.C2).CellsUsed(XLCellsUsedOptions.Contents)) {
					XLCellValue v = cell.Value;
					if (v.IsNumber || v.IsDateTime || v.IsTimeSpan)
						n++;
				}
			return n;
		}
	}

	/// <summary>Stand-in for Excel's AutoCorrect options the add-in switches.</summary>
	public class AutoCorrect {
		internal AutoCorrect() {
			AutoExpandListRange = true;
		}

		public bool AutoExpandListRange { get; set; }
	}
}
