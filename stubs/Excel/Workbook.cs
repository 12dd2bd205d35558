// Stand-in for Microsoft.Office.Interop.Excel._Workbook / Workbook / WorkbookClass, Workbooks and
// Window/Windows: an .xlsx workbook loaded and saved with ClosedXML, shown in one window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;

namespace Microsoft.Office.Interop.Excel {

	public interface _Workbook {
		Application Application { get; }
		string Name { get; }
		string FullName { get; }
		string Path { get; }
		Sheets Worksheets { get; }
		object ActiveSheet { get; }
		Windows Windows { get; }
		bool Saved { get; set; }
		bool MultiUserEditing { get; }
		bool HasVBProject { get; }
		bool ProtectStructure { get; }
		bool Final { get; set; }
		void Activate();
		void Save();
		void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
	}

	public interface Workbook : _Workbook {
	}

	public class WorkbookClass : Workbook {
		internal readonly ApplicationClass App;
		internal readonly XLWorkbook X;
		internal readonly List<WorksheetClass> SheetList;
		internal WorksheetClass ActiveSheetObject;
		internal readonly Window Window;
		string path;
		readonly string newName;
		readonly bool shared;
		readonly bool macros;

		internal WorkbookClass(ApplicationClass app, XLWorkbook x, string path, string newName) {
			App = app;
			X = x;
			this.path = path;
			this.newName = newName;
			SheetList = x.Worksheets.OrderBy(s => s.Position).Select(s => new WorksheetClass(this, s)).ToList();
			ActiveSheetObject = SheetList.FirstOrDefault(s => s.X.TabActive)
				?? SheetList.FirstOrDefault(s => s.X.Visibility == XLWorksheetVisibility.Visible) ?? SheetList[0];
			ActiveSheetObject.X.TabActive = true;
			ActiveSheetObject.X.TabSelected = true;
			Window = new Window(this);
			Saved = true;
			if (path != null) {
				// a shared workbook keeps its revision log in the package
				using (var doc = SpreadsheetDocument.Open(path, false)) {
					shared = doc.WorkbookPart.WorkbookRevisionHeaderPart != null;
					macros = doc.WorkbookPart.VbaProjectPart != null;
				}
			}
		}

		internal void Changed() {
			Saved = false;
		}

		static readonly System.Text.RegularExpressions.Regex BookReference = new System.Text.RegularExpressions.Regex(
			@"'\[(?<book>[^\]]+)\](?<sheet>(?:[^']|'')+)'!|\[(?<book>[^\]]+)\](?<sheet>[A-Za-z0-9_.]+)!");
		readonly Dictionary<string, IXLWorksheet> mirrors = new Dictionary<string, IXLWorksheet>();

		/// <summary>Excel lets a formula name a workbook: "[Book1.xlsx]Sheet1!A1". A reference to this
		/// workbook loses the book part; a reference to another open workbook is pointed at a hidden
		/// copy of that sheet's values, taken now (ClosedXML evaluates within one workbook only).
		/// String literals are left alone.</summary>
		internal string PrepareFormula(string formula) {
			string[] parts = formula.Split('"');
			for (int i = 0; i < parts.Length; i += 2)
				parts[i] = BookReference.Replace(parts[i], m => {
					string bookName = m.Groups["book"].Value, sheetName = m.Groups["sheet"].Value.Replace("''", "'");
					if (string.Equals(bookName, Name, StringComparison.OrdinalIgnoreCase))
						return XlAddress.ExternalPrefix(null, sheetName);
					var other = App.Workbooks.List.FirstOrDefault(b => string.Equals(b.Name, bookName, StringComparison.OrdinalIgnoreCase));
					if (other == null)
						return m.Value;
					return XlAddress.ExternalPrefix(null, Mirror(other, ((WorksheetClass)other.Worksheets[sheetName]).X).Name);
				});
			return string.Join("\"", parts);
		}

		IXLWorksheet Mirror(WorkbookClass other, IXLWorksheet source) {
			string key = other.Name + "|" + source.Name;
			IXLWorksheet mirror;
			if (!mirrors.TryGetValue(key, out mirror)) {
				mirror = X.AddWorksheet("_xl_ext_" + (mirrors.Count + 1));
				mirror.Visibility = XLWorksheetVisibility.VeryHidden;
				mirrors[key] = mirror;
			}
			mirror.Clear();
			foreach (IXLCell cell in source.CellsUsed(XLCellsUsedOptions.Contents))
				mirror.Cell(cell.Address.RowNumber, cell.Address.ColumnNumber).Value = cell.Value;
			return mirror;
		}

		internal WorksheetClass Wrap(IXLWorksheet x) {
			var sheet = SheetList.FirstOrDefault(s => s.X == x);
			if (sheet == null) {
				sheet = new WorksheetClass(this, x);
				SheetList.Add(sheet);
			}
			SheetList.Sort((a, b) => a.X.Position.CompareTo(b.X.Position));
			return sheet;
		}

		/// <summary>Removes a sheet; the last visible sheet can't be deleted, as in Excel.</summary>
		internal void DeleteSheet(WorksheetClass sheet) {
			if (SheetList.Count(s => s.Visible == XlSheetVisibility.xlSheetVisible) <= 1 && sheet.Visible == XlSheetVisibility.xlSheetVisible)
				throw new System.Runtime.InteropServices.COMException("A workbook must contain at least one visible worksheet.", unchecked((int)0x800A03EC));
			bool wasActive = ActiveSheetObject == sheet;
			int index = SheetList.IndexOf(sheet);
			if (App.CutCopyRange != null && App.CutCopyRange.Sheet == sheet)
				App.CutCopyRange = null;
			sheet.X.Delete();
			SheetList.Remove(sheet);
			Changed();
			if (wasActive) {
				var next = SheetList.Skip(Math.Max(0, index - 1)).Concat(SheetList).First(s => s.Visible == XlSheetVisibility.xlSheetVisible);
				ActiveSheetObject = null;
				App.ActivateSheet(next);
			}
		}

		public Application Application { get { return App; } }
		public string Name { get { return path != null ? System.IO.Path.GetFileName(path) : newName; } }
		public string FullName { get { return path ?? newName; } }
		public string Path { get { return path != null ? System.IO.Path.GetDirectoryName(path) : string.Empty; } }
		public Sheets Worksheets { get { return new Sheets(() => SheetList); } }
		public object ActiveSheet { get { return ActiveSheetObject; } }
		/// <summary>
		/// Always one window here; Excel can show one workbook in several windows.
		/// </summary>
		public Windows Windows { get { return new Windows(Window); } }
		public bool Saved { get; set; }
		public bool MultiUserEditing { get { return shared; } }
		public bool HasVBProject { get { return macros; } }
		public bool ProtectStructure { get { return X.LockStructure; } }

		/// <summary>"Mark as Final" is the custom document property _MarkAsFinal.</summary>
		public bool Final {
			get {
				var property = X.CustomProperties.FirstOrDefault(p => p.Name == "_MarkAsFinal");
				return property != null && Convert.ToBoolean(property.Value);
			}
			set {
				if (X.CustomProperties.Any(p => p.Name == "_MarkAsFinal"))
					X.CustomProperties.Delete("_MarkAsFinal");
				if (value)
					X.CustomProperties.Add("_MarkAsFinal", true);
				Changed();
			}
		}

		public Microsoft.Office.Core.OfficeTheme Theme { get { return new Microsoft.Office.Core.OfficeTheme(X.Theme); } }

		public void Activate() {
			App.ActivateWorkbook(this);
		}

		/// <summary>Saves to the workbook's file; a new workbook goes to the current folder under its name.</summary>
		public void Save() {
			SaveAs(path ?? System.IO.Path.Combine(Environment.CurrentDirectory, newName + ".xlsx"));
		}

		public void SaveAs(object Filename) {
			string target = System.IO.Path.GetFullPath(Convert.ToString(Filename));
			foreach (IXLWorksheet mirror in mirrors.Values)
				mirror.Delete();
			mirrors.Clear();
			X.SaveAs(target);
			path = target;
			Saved = true;
		}

		public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null) {
			// A missing SaveChanges is passed on as false, so nothing is saved; Excel asks the
			// user when it is left out and the workbook has changes.
			App.CloseWorkbook(this, !XlValues.IsMissing(SaveChanges) && Convert.ToBoolean(SaveChanges), XlValues.IsMissing(Filename) ? null : Convert.ToString(Filename));
		}
	}

	/// <summary>Stand-in for Excel's Workbooks: the open workbooks, 1-based, by number or name.</summary>
	public class Workbooks : IEnumerable {
		readonly ApplicationClass app;
		internal readonly List<WorkbookClass> List = new List<WorkbookClass>();
		int created;

		internal Workbooks(ApplicationClass app) {
			this.app = app;
		}

		public int Count { get { return List.Count; } }

		public Workbook this[object Index] {
			get {
				var name = Index as string;
				if (name != null) {
					var book = List.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase)
						|| string.Equals(System.IO.Path.GetFileNameWithoutExtension(b.Name), name, StringComparison.OrdinalIgnoreCase));
					if (book == null)
						throw new System.Runtime.InteropServices.COMException("Subscript out of range", unchecked((int)0x8002000B));
					return book;
				}
				int i = Convert.ToInt32(Index);
				if (i < 1 || i > List.Count)
					throw new System.Runtime.InteropServices.COMException("Subscript out of range", unchecked((int)0x8002000B));
				return List[i - 1];
			}
		}

		/// <summary>Opens an .xlsx file (or returns it when already open) and activates it.</summary>
		public Workbook Open(string Filename) {
			string full = System.IO.Path.GetFullPath(Filename);
			var book = List.FirstOrDefault(b => string.Equals(b.FullName, full, StringComparison.OrdinalIgnoreCase));
			if (book == null) {
				// Only files ClosedXML can load open here, such as .xlsx and .xlsm; Excel also
				// opens .xls and .csv.
				book = new WorkbookClass(app, new XLWorkbook(full), full, null);
				List.Add(book);
			}
			app.ActivateWorkbook(book);
			return book;
		}

		/// <summary>A new workbook with one empty sheet, named Book1, Book2, ...</summary>
		public Workbook Add(object Template = null) {
			var x = new XLWorkbook();
			x.AddWorksheet("Sheet1");
			return Adopt(x);
		}

		internal WorkbookClass Adopt(XLWorkbook x) {
			var book = new WorkbookClass(app, x, null, "Book" + (++created));
			List.Add(book);
			app.ActivateWorkbook(book);
			return book;
		}

		public IEnumerator GetEnumerator() {
			return List.ToList().GetEnumerator();
		}
	}

	/// <summary>Stand-in for Excel's Window: the one window showing a workbook.</summary>
	public class Window {
		readonly WorkbookClass book;

		internal Window(WorkbookClass book) {
			this.book = book;
			Visible = true;
			WindowState = XlWindowState.xlNormal;
		}

		public bool Visible { get; set; }
		public XlWindowState WindowState { get; set; }
		public int Hwnd { get { return book.App.Hwnd; } }

		/// <summary>The selected (grouped) sheets, the active one always among them.</summary>
		public Sheets SelectedSheets {
			get { return new Sheets(() => book.SheetList.Where(s => s.X.TabSelected || s == book.ActiveSheetObject).ToList()); }
		}

		public object Activate() {
			book.Activate();
			return true;
		}
	}

	public class Windows : IEnumerable {
		readonly List<Window> list;

		internal Windows(params Window[] windows) {
			list = windows.ToList();
		}

		public int Count { get { return list.Count; } }

		public Window this[object Index] { get { return list[Convert.ToInt32(Index) - 1]; } }

		public IEnumerator GetEnumerator() {
			return list.GetEnumerator();
		}
	}
}
