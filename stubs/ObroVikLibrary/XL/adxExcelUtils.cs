// Stand-in for the maker's library Excel helpers (ObroVik.AddIns.Common.XL.adxExcelUtils and
// ObroVik.AddIns.XL.adxExcelUtils): the Excel application the add-in runs in, its window, and
// the backup copy of a worksheet.
using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
    public class adxExcelUtils
    {
        private static adxExcelApplication application;
        private static Excel._Worksheet lastCopy;

        /// <summary>Binds the helpers to the Excel application that loaded the add-in.</summary>
        public static void Initialize(Excel._Application app, ADXAddinModule module = null)
        {
            application = app != null ? new adxExcelApplication(app) : null;
        }

        /// <summary>The Excel application of the add-in module that is running.</summary>
        public static adxExcelApplication Application
        {
            get
            {
                ADXAddinModule module = ADXAddinModule.CurrentInstance;
                Excel._Application host = module != null ? module.HostApplication as Excel._Application : null;
                if (host != null && (application == null || application.excelApp != host))
                    application = new adxExcelApplication(host);
                return application;
            }
        }

        /// <summary>The handle of Excel's active window, or of its main window when no workbook
        /// window is active.</summary>
        public static IntPtr GetActiveWindowHandle(Excel._Application app)
        {
            if (app == null)
                return IntPtr.Zero;
            Excel.Window window = app.ActiveWindow;
            if (window != null && window.Hwnd != 0)
                return new IntPtr(window.Hwnd);
            return new IntPtr(app.Hwnd);
        }

        /// <summary>Makes Excel's main window the owner of the form, so it stays above Excel.</summary>
        public static void ChangeFormOwner(Form form)
        {
            Excel._Application app = Application != null ? Application.excelApp : null;
            if (app == null)
                return;
            Form owner = Control.FromHandle(new IntPtr(app.Hwnd)) as Form;
            if (owner != null && owner != form && form.Owner != owner)
                form.Owner = owner;
        }

        /// <summary>Takes the form away from Excel's main window again.</summary>
        public static void ResetFormOwner(Form form)
        {
            form.Owner = null;
        }

        /// <summary>Calls a method by name, late-bound as over COM (left-out optional arguments
        /// take their defaults), e.g. a worksheet's "Evaluate".</summary>
        public static object InvokeMethod(object target, string methodName, object[] args)
        {
            return target.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.OptionalParamBinding, null, target, args);
        }

        /// <summary>Copies the worksheet behind itself; when its workbook's structure is protected
        /// and allowNewWorkbook is set, into a new workbook instead. backupCreated then gets the
        /// workbook that holds the copy and whether that workbook is new, and its answer is the
        /// result; false when no copy could be made.</summary>
        public static bool BackupWorksheet(Excel._Worksheet sheet, bool allowNewWorkbook, Func<object, bool, bool> backupCreated)
        {
            Excel._Workbook book = sheet.Parent as Excel._Workbook;
            Excel._Application app = sheet.Application as Excel._Application;
            bool newWorkbook = book == null || book.ProtectStructure;
            if (newWorkbook && !allowNewWorkbook)
                return false;
            lastCopy = null;
            try
            {
                if (newWorkbook)
                {
                    sheet.Copy();
                    book = app.ActiveWorkbook;
                    lastCopy = book.Worksheets[1] as Excel._Worksheet;
                }
                else
                {
                    sheet.Copy(Type.Missing, sheet);
                    lastCopy = book.Worksheets[sheet.Index + 1] as Excel._Worksheet;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return lastCopy != null && backupCreated(book, newWorkbook);
        }

        /// <summary>The copy that BackupWorksheet made in the given workbook.</summary>
        public static Excel._Worksheet GetCopyWorksheet(object workbook, bool newWorkbook)
        {
            Excel._Workbook book = workbook as Excel._Workbook;
            if (lastCopy == null || book == null)
                return null;
            Excel._Workbook parent = lastCopy.Parent as Excel._Workbook;
            return parent != null && parent.Name == book.Name ? lastCopy : null;
        }
    }

    /// <summary>The Excel application with the values the add-ins read from it.</summary>
    public class adxExcelApplication
    {
        internal adxExcelApplication(Excel._Application app)
        {
            excelApp = app;
        }

        /// <summary>The application itself.</summary>
        public readonly Excel._Application excelApp;

        /// <summary>Excel's major version, e.g. 16 for "16.0"; ExcelVersion.Unknown when it cannot be read.</summary>
        public float appVersion
        {
            get
            {
                float version;
                string text = excelApp.Version;
                return text != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out version)
                    ? (float)Math.Floor(version)
                    : ExcelVersion.Unknown;
            }
        }

        /// <summary>The culture of Excel's user interface.</summary>
        public CultureInfo excelCulture
        {
            get
            {
                int lcid = excelApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI);
                return new CultureInfo(lcid);
            }
        }

        /// <summary>The Excel version as the help pages name it, e.g. "2016"; empty when unknown.</summary>
        public string HelpUrlOfficeVersion
        {
            get
            {
                switch ((int)appVersion)
                {
                    case 9: return "2000";
                    case 10: return "2002";
                    case 11: return "2003";
                    case 12: return "2007";
                    case 14: return "2010";
                    case 15: return "2013";
                    case 16: return "2016";
                    default: return string.Empty;
                }
            }
        }

        public object Selection
        {
            get { return excelApp.Selection; }
        }

        public Excel.Workbooks Workbooks
        {
            get { return excelApp.Workbooks; }
        }

        public Excel.Workbook ActiveWorkbook
        {
            get { return excelApp.ActiveWorkbook; }
        }

        public object ActiveSheet
        {
            get { return excelApp.ActiveSheet; }
        }

        public Excel.Window ActiveWindow
        {
            get { return excelApp.ActiveWindow; }
        }

        /// <summary>The handle of Excel's main window.</summary>
        public IntPtr MainWindowHandle
        {
            get { return new IntPtr(excelApp.Hwnd); }
        }

        public Excel.XlReferenceStyle ReferenceStyle
        {
            get { return excelApp.ReferenceStyle; }
            set { excelApp.ReferenceStyle = value; }
        }

        public bool ScreenUpdating
        {
            get { return excelApp.ScreenUpdating; }
            set { excelApp.ScreenUpdating = value; }
        }

        public bool EnableEvents
        {
            get { return excelApp.EnableEvents; }
            set { excelApp.EnableEvents = value; }
        }

        public bool DisplayAlerts
        {
            get { return excelApp.DisplayAlerts; }
            set { excelApp.DisplayAlerts = value; }
        }

        public bool Interactive
        {
            get { return excelApp.Interactive; }
            set { excelApp.Interactive = value; }
        }

        public bool ClipboardWindowVisible
        {
            get { return excelApp.ClipboardWindowVisible; }
            set { excelApp.ClipboardWindowVisible = value; }
        }

        public Excel.XlCalculation Calculation
        {
            get { return excelApp.Calculation; }
            set { excelApp.Calculation = value; }
        }

        public Excel.XlMousePointer Cursor
        {
            get { return excelApp.Cursor; }
            set { excelApp.Cursor = value; }
        }

        /// <summary>Text in Excel's status bar; false gives the bar back to Excel.</summary>
        public object StatusBar
        {
            get { return excelApp.StatusBar; }
            set { excelApp.StatusBar = value; }
        }

        /// <summary>Whether copied cells are marked; false ends the copy mode.</summary>
        public bool CutCopyMode
        {
            get { return excelApp.CutCopyMode != 0; }
            set
            {
                if (!value)
                    excelApp.CutCopyMode = 0;
            }
        }

        public Excel.WorksheetFunction WorksheetFunction
        {
            get { return excelApp.WorksheetFunction; }
        }

        /// <summary>The cells both ranges hold; null when they do not overlap.</summary>
        public Excel.Range Intersect(Excel.Range range1, Excel.Range range2)
        {
            return excelApp.Intersect(range1, range2);
        }

        /// <summary>Excel's input box; with type 8 the user picks a range.</summary>
        public object InputBox(string prompt, object title, object defaultValue, object left, object top, object helpFile, object helpContextId, object type)
        {
            return excelApp.InputBox(prompt, title, defaultValue, left, top, helpFile, helpContextId, type);
        }

        /// <summary>Converts a formula, or a bare reference such as "R1C1:R5C3", between the A1
        /// and R1C1 styles.</summary>
        public string ConvertFormulaLocal(string formula, Excel.XlReferenceStyle fromStyle, Excel.XlReferenceStyle toStyle)
        {
            bool bare = !formula.StartsWith("=");
            string result = Convert.ToString(excelApp.ConvertFormula(bare ? "=" + formula : formula, fromStyle, toStyle));
            return bare && result.StartsWith("=") ? result.Substring(1) : result;
        }
    }
}

namespace ObroVik.AddIns.XL
{
    /// <summary>The same helpers under the library's other namespace.</summary>
    public class adxExcelUtils : ObroVik.AddIns.Common.XL.adxExcelUtils
    {
    }
}
