/*
 * Holds the merge-tables add-in's product-wide constants: registry paths, trial limits,
 * user-facing message templates, status-column markers and action names. It also has a few
 * computed properties that read the registry, the assembly version or the assembly's folder on
 * every access. Many messages are composite format strings whose {0}, {1}, {2} placeholders
 * callers fill with string.Format. A few of them break lines with <br> and use <b>, <font> or <a>
 * tags instead of \n. adxRegistry is a small wrapper around a per-user "Settings" subkey that
 * persists a first-start flag as a DWORD.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;
using ObroVik.MSO;

namespace ObroVik.AddIns.XLMergeTables
{
    /// <summary>
    /// Static holder for the add-in's names, messages and limits; only the properties below touch
    /// the registry, the file system or the assembly, and each one recomputes its value on every
    /// read.
    /// </summary>
    static class Consts
    {
		/// <summary>
		/// Points at the per-user hive; ProductUninstallCode below names Registry.CurrentUser
		/// directly instead of going through this field.
		/// </summary>
		public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser;

		/// <summary>
		/// Static auto-property: it is null until something assigns it, and that one value is
		/// shared by every caller in the process.
		/// </summary>
		public static string RegName
		{
			get;
			set;
		}

		/// <summary>
		/// Shared static auto-property like RegName, also null until assigned.
		/// </summary>
		public static string RegCode
		{
			get;
			set;
		}

		/// <summary>
		/// Shared static auto-property like RegName, also null until assigned.
		/// </summary>
		public static string ActCode
		{
			get;
			set;
		}

        /// <summary>
        /// Specifies if it is product collection
        /// </summary>
		public const bool ProductCollection_State = false;

        /// <summary>
        /// Specifies Suffix that will be aded to Product in structure of collection
        /// </summary>
        public const string ProductCollection_StateSuffixName = "";
        public const string ProductCollection_Name = "";
		public const string CollectionName = "";
		public const string CollectionNameFull = "";
		/// <summary>
		/// Path relative to the hive root without the leading "Software\\"; ProductUninstallCode
		/// prepends that segment itself.
		/// </summary>
		public const string ProtKey = "Add-in Express\\Merge Tables Wizard for Excel";
        public const string ProductKeyPrefix = "EMTW3";
        public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=mtw&r3=about";
        public const string ProductHomePage = "http://www.vendor.example/excel-lookup-tables/index.php?r1=visitsite&r2=mtw&r3=about";
        public const string LinkBuyPage = "https://www.vendor.example/go.php?to=mtw15ev02&label=";
        /// <summary>
        /// Starts with a space so it can be appended straight to ProductNameShort: "Merge Tables
        /// Wizard" + " for Microsoft Excel" gives ProductName.
        /// </summary>
        public const string ProductHostName = " for Microsoft Excel";
        public const string ProductHostNameShort = " for Excel";
        public const string ProductNameIxnenexPrefix = "IxneNex.com";
        public const string ProductNameShort = "Merge Tables Wizard";
        public const string ProductName = "Merge Tables Wizard for Microsoft Excel";
		/// <summary>
		/// Equals ProductNameIxnenexPrefix + " " + ProductName, spelled out as one literal.
		/// </summary>
		public const string ProductNameLong = "IxneNex.com Merge Tables Wizard for Microsoft Excel";
        public const string ProductSupportPage = "http://www.vendor.example/support/";
        public const string ProductDir = "Merge Tables Wizard for Excel";
        public const string ProductDirFull = "Add-in Express\\Merge Tables Wizard for Excel";
        /// <summary>
        /// Same key as "Software\\" + ProtKey; registry key names are case-insensitive, so the
        /// upper-case "SOFTWARE" reaches the same key.
        /// </summary>
        public const string ProtKeyFullPath = "SOFTWARE\\Add-in Express\\Merge Tables Wizard for Excel";
		/// <summary>
		/// Name of a value stored under the protection key.
		/// </summary>
		public const string ProtLicenseNameValue = "RegistrationName";

        public const string OptionsKey = "Software\\Add-in Express\\Merge Tables Wizard for Excel\\Options";
        /// <summary>
        /// Begins with a backslash so it can be concatenated directly: OptionsKey + FormsSubKey
        /// gives "...\\Options\\Forms".
        /// </summary>
        public const string FormsSubKey = "\\Forms";

        public const string SupportMailAddress = "support@vendor.example";
        public const string SupportProductNameInternal = "mergetables.net";
        public const string ProductHelpLink = "http://www.vendor.example/excel-lookup-tables/howto-merge-data.php?r1=view-help&r2=xl-merge-tables-excel";

        /// <summary>
        /// {0} takes the add-in identifier and {1} the version text; both land in the query string.
        /// </summary>
        public const string SupportWebsiteRequestURI = "http://www.vendor.example/support/index.php?addin={0}&version={1}";
        /// <summary>
        /// mailto template: {0} is the recipient, {1} the subject, {2} the body. Because subject
        /// and body go into a URI query, characters such as &amp; or a line break have to be
        /// percent-encoded before formatting.
        /// </summary>
        public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
        public const string BugReportSupportMail = "bug-report@vendor.example";

        /// <summary>
        /// Registry value name, with the default used when the value is absent given on the next
        /// line.
        /// </summary>
        public const string BugReportActivated_RegValue = "BugReport.Activated";
        public const Boolean BugReportActivated_Default = false;


		/// <summary>
		/// Reads the "ProductCode" value from HKCU\Software\ plus ProtKey and returns "" when the
		/// key cannot be opened or the value is missing.
		/// </summary>
		public static string ProductUninstallCode
		{
			get
			{
				String productCode = "";
				RegistryKey key = null;

				try
				{
				   // CreateSubKey opens the key if it exists and creates it otherwise, so merely
				   // reading this property can create the key; it also opens it with write access.
				   key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + ProtKey);
				}
				catch
				{
				   // Any exception, such as denied access, is swallowed, and the property then
				   // returns the initial "".
				   key = null;
				}
				if (key != null)
				{
				   // The "" default covers a missing value; ToString turns a non-string value such
				   // as a DWORD into its decimal text.
				   productCode = key.GetValue("ProductCode", "").ToString();
				}
				return productCode;
			}
		}

        /// <summary>
        /// Both boolean keys are present, so indexing with true or false never throws
        /// KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string> { { false, "T" }, { true, "R" } };

		/// <summary>
		/// This variant describes the menu path of older Excel versions; the next constant
		/// describes the ribbon path.
		/// </summary>
		public const string msgErrorProtectedSheet_Excel2000 = "You can not use the Merge Tables Wizard on a protected sheet!" +
                                     "\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet." +
                                     "\nYou may be prompted for a password.";

        public const string msgErrorProtectedSheet_Excel2007 ="Sorry, it's not possible to use the add-in on a protected sheet." +
                                     "\n\nTo unprotect the sheet go to" +
                                     "\nReview tab -> Unprotect Sheet.";

        public const string msgErrorWrongSelection = "Merge Tables Wizard cannot process this selection!" +
                                                     "\nSelect a single cell within a data range and try again.";

        public const string msgWarningRangeContainsNOData = "The Merge Tables Wizard cannot process the selected range." +
                                                            "\nMake sure the selection contains any data and try again.";

        public const string msgWarningRangeContainsPivotTable = "The Merge Tables Wizard can not process the Pivot Table." +
                                                                "\nPlease select any other table.";

		/// <summary>
		/// Uses &lt;br&gt; for line breaks and contains an &lt;a&gt; tag, so it only reads
		/// correctly in a control that renders this markup; {0} is the workbook name.
		/// </summary>
		public const string msgWarningCantProcessSharedWorkbook = "Merge Tables Wizard can't process \"{0}\" workbook." +
                                                                    "<br>Please stop sharing the workbook and try again." +
                                                                    "<br>You can <a href=\"http://www.vendor.example/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>";


        public const string msgWarningMultipleSheetsSelected = "Multiple sheets are selected in workbook \"{0}\"." +
                                                               "\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.";

        /// <summary>
        /// Trial thresholds: MIN, WARNING and MAX count days left, while NAGSCREEN counts days
        /// passed. On a 15-day trial, 11 days passed leaves 4 days left, which is already below the
        /// 5-day warning value.
        /// </summary>
        public const int TRIAL_MIN_DAYS_LEFT = 1;
		public const int TRIAL_WARNING_DAYS_LEFT = 5;
		public const int TRIAL_NAGSCREEN_DAYS_PASSED = 11;
		public const int TRIAL_MAX_DAYS = 15;

		/// <summary>
		/// {0} is the number of remaining days, e.g. "Fully functional trial version: 3 days left".
		/// </summary>
		public const string msgTrialInfo = "Fully functional trial version: {0} days left";
		public const string msgTrialExpired = "Your trial period has expired.";
		public const string UNREGISTERED_USER_NAME = "UNREGISTERED";

		public const string DEBUG_WINDOW_CAPTION = "";

        public const string msgStatusBarActionInProgress = "Processing...";
        /// <summary>
        /// {0} is the column count, producing for example "TOTAL - 6 Columns", like the last line
        /// of the finish page's placeholder label.
        /// </summary>
        public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";

        public const string msgPromptDialogSelectFirstRange = "Select the Master Table.\nIt should contain one block of contiguous cells and at least two rows.";
        public const string msgPromptDialogSelectSecondRange = "Select the Lookup Table.\nIt should contain one block of contiguous cells.\nIt must not overlap the Master Table.";

        public const string msgWarningRangeIsNotValid = "The Master Table is not valid!\nIt must contain one block of contiguous cells and at least two data rows.";
        public const string msgWarningSecondRangeIsNotValid = "The Lookup Table is not valid!\nIt must contain one block of contiguous cells.";
        public const string msgWarningSecondRangeIsFiltered = "For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered." +
                                                              "\nPlease reset your filter and try again.";

        public const string msgWarningRangesIntersected = "Master and Lookup tables must not overlap!";

        public const string msgWarningFirstRangeHasOutline = "You cannot use the Merge Tables Wizard when the \"Master Table\" has an outline or subtotals." +
                                                             "\nPlease clear the outline or remove the subtotals and run the wizard again.";

        public const string msgWarningSecondRangeHasOutline = "You cannot use the Merge Tables Wizard when the \"Lookup Table\" has an outline or subtotals."+
                                                             "\nPlease clear the outline or remove the subtotals and run the wizard again.";

        public const string msgWarningFirstRangeContainsMergedCells = "You cannot use the Merge Tables Wizard when the \"Master Table\" contains merged cells." +
                                                                      "\nPlease unmerge cells and run the wizard again.";

        public const string msgWarningSecondRangeContainsMergedCells = "You cannot use the Merge Tables Wizard when the \"Lookup Table\" contains merged cells." +
                                                                       "\nPlease unmerge cells and run the wizard again.";

        public const string msgWarningSecondRangeDataMayBeShifted = "Some cells in the Lookup Table may be shifted after merging." +
                                                                    "\nPlease move the Lookup Table to another worksheet or workbook and run the add-in again.";

        public const string msgWariningNonEmptyCellsAfterMasterTable = "The Merge Tables Wizard has found non-empty cell(s) on the Master Table worksheet, but outside of your master table." +
                                                                       "\nSome cells may be shifted after merging." +
                                                                       "\n\nWould you like to continue?";
			
        public const string msgWarningDataBelowTableFound = "Merge Tables Wizard has found data below your Master table. " +
                                                            "To prevent data corruption, no new rows will be added to your main table.\n" +
                                                            "Would you like to continue?";
			
        public const string msgWarningCantProcessWorkbookInOldFormat = "Merge Tables Wizard can't process \"{0}\" workbook that is created in an earlier version of Excel(97-2003)." +
                                                                       "\n\nTo process this workbook, please:" +
                                                                       "\n- Close the wizard;" +
                                                                       "\n- Use File->Info->Convert in Excel menu to convert the workbook;" +
                                                                       "\n- Run the wizard again.";

        public const string msgWarningRange1NoColumnsSelected = "Please select at least one column for comparison.";
        public const string msgWarningRange1FillColumnName = "You must select a column to match from the Lookup Table.";

        public const string msgWarningRange2NoColumnsSelected = "You must select at least one column from the Lookup Table.";
        public const string msgWarningRange2FillColumnName = "You must select a column name from the Master Table for each \"Update values in\" action.";

        public const string msgNoMatchedRowsFound = "No matching rows were found.";
        /// <summary>
        /// {0} is the matched count and {1} the total, e.g. "3 of 10 matching rows were found.".
        /// </summary>
        public const string msgMatchedRowsFound = "{0} of {1} matching rows were found.";
        public const string msgMatchedRowsFound_ColumnsUpdated = "{0} columns were updated.";
        public const string msgMatchedRowsFound_ColumnsInserted = "{0} columns were inserted.";
        public const string msgNewRowsAdded = "{0} new rows were added.";

        /// <summary>
        /// Header text of the status column; the markers below are the cell values it can hold.
        /// </summary>
        public const string StatusColumnHeaderTitle = "MTW Status";
        public const string StatusColumnMarker_NonMatchingRow = "Non-matching";
        public const string StatusColumnMarker_MatchingRow = "Matching";
        public const string StatusColumnMarker_MatchingUpdatedRow = "Matching and updated";

        public const string StatusColumnMarker_NewRow = "New row";

        /// <summary>
        /// Display names of list items; code that compares selections against these strings must
        /// use the exact same text.
        /// </summary>
        public const string NoneColumnName = "- None -";
        public const string ActionName_None = "None";
        public const string ActionName_AddToTheEnd = "Add to the end";
        public const string ActionName_UpdateValues = "Update values in";
        public const string ActionName_MatchWith = "Match with";

        /// <summary>
        /// {0} is the sheet name.
        /// </summary>
        public const string msgErrorCannotInsertColumns = "Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in." +
                                                          "\n\nPlease press Ctrl + End to locate such data and delete the cell(s).";

        /// <summary>
        /// The 254-character limit appears only inside the message text; no numeric constant here
        /// carries it.
        /// </summary>
        public const string msgWarningTooManyKeyColumns = "The total number of characters in one or more cells of the matching columns" +
                                                          "\nexceeds the maximum limit of 254.";

        public const string msgWarningSelectValidRange = "Please select the valid range.";

        public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";

        public const string urlTrimSpacesAddIn = "http://www.vendor.example/excel-trim-spaces/";
        public const string msgErrorCopyWorksheet = "Sorry, it is not possible to create a backup copy of the current worksheet.\n\r( {0} )\n\rDo you want to continue anyway?";

        #region Duplicates Remover Constants
        /// <summary>
        /// Key-column limits per Excel generation; each ignore-spaces limit is half the plain one
        /// (80 to 40, 400 to 200).
        /// </summary>
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
        public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
        public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;

        public const string msgTooManykeyColumnsCaption = "Too many columns selected for comparison";
        /// <summary>
        /// {0} is the number of selected columns, {1} the allowed maximum and {2} how many to
        /// uncheck. For example, 85 selected against a limit of 80 reads 85, 80 and 5.
        /// </summary>
        public const string msgTooManykeyColumnsWarning = "You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Merge Tables Wizard can process only <b><font color=clHighlight>{1}</font></b>." +
                                                          "<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";

        #endregion

        /// <summary>
        /// {0} is the sheet name and {1} one of the three version-specific menu paths defined just
        /// below.
        /// </summary>
        public const string msgWorksheetOptionTransitionExpEval = "The Merge Tables Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n" +
                                                                  "\nClick \"Yes\" if you want the add-in to clear this option automatically." +
                                                                  "\nOr, click \"No\", close the add-in's window, go to \"{1}\"" +
                                                                  "\nand clear \"Transition Formula Evaluation\" check box.";

        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
        public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";

        public const string KEYCOLUMN_SEPARATOR = "\t";

        /// <summary>
        /// The ampersand marks C as the keyboard access key when the text is assigned to a Windows
        /// Forms button.
        /// </summary>
        public const string CloseButtonText = "&Close";
        public const string StopButtonText = "Stop";
        public const string RunButtonText = "Run";

        /// <summary>
        /// {0} and {1} are joined with ": ", e.g. "Merge Tables Wizard: Final step".
        /// </summary>
        public const string msgStepWindowTitle = "{0}: {1}";
        public const string msgFinalStepWindowTitle = "{0}: Final step";

        /// <summary>
        /// A static field rather than a const, so its text can be reassigned at run time.
        /// </summary>
        internal static string msgAdxThreadError =
"   The add-in cannot load one of its dlls. \n" +
"   Please close Excel and try to reinstall the add-in. \n"+
"\n" +
"   If this does not help, please contact us at: support@vendor.example";

        internal const string msgIsRunAutomation = "Sorry, the add-in cannot be run because Excel was started from a different program.";

        /// <summary>
        /// Joins ProductDirectory with "help.chm", recomputing the directory on every access.
        /// </summary>
        public static string ProductHelpFilePath
        {
            get { return Path.Combine(Consts.ProductDirectory, productHelpFileName); }
        }

        private const string productHelpFileName = "help.chm";
        /// <summary>
        /// Unlike productHelpFileName this is a mutable static field, though nothing in this class
        /// writes to it.
        /// </summary>
        private static string productCollectionHelpFileName = "help_cl.chm";

        public static string ProductCollectionHelpFilePath
        {
            get { return Path.Combine(Consts.ProductDirectory, productCollectionHelpFileName); }
        }

        /// <summary>
        /// Returns ProductNameLong unchanged; none of the collection constants take part.
        /// </summary>
        public static string ProductNameWithCollectionName
        {
            get
            {
                return ProductNameLong;
            }
        }

        /// <summary>
        /// Reads the AssemblyVersion of the assembly that contains Consts through
        /// AssemblyName.Version.
        /// </summary>
        public static System.Version ProductVersion
        {
            get { return typeof(Consts).Assembly.GetName().Version; }
        }

        /// <summary>
        /// Backing field for ProductLicense; it starts as a bare file name and any caller may
        /// replace it through the setter.
        /// </summary>
        private static string _ProductLicense = "license.rtf";

        public static string ProductLicense
        {
            get { return _ProductLicense; }
            set { _ProductLicense = value; }
        }

        /// <summary>
        /// Result of GetAssemblyDirectory for this assembly, re-evaluated on each read, so
        /// ProductHelpFilePath and ProductCollectionHelpFilePath follow it.
        /// </summary>
        public static string ProductDirectory
        {
            get { return Common.adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly); }
        }

        public static string msgNotSupportedVersion
        {
            get 
            { 
                string sMessage = string.Empty;
                sMessage = Common.adxOfficeUtils.GetNotSupportedVersionMessage(Consts.ProductNameShort, ProductVersion.ToString());
                return sMessage; 
            }
        }
    }

    /// <summary>
    /// Wraps a writable "Settings" subkey under a caller-given HKCU path and exposes one boolean
    /// stored there.
    /// </summary>
    public class adxRegistry
	{
		const string chFirsStartKey = "chFirstStart";
		/// <summary>
		/// Assigned only in the constructor, to the "Settings" subkey.
		/// </summary>
		private RegistryKey RegKey = null;

		/// <summary>
		/// Stored as DWORD 0 or 1. When the value is missing, the default Convert.ToInt16(true) is
		/// 1, which Convert.ToBoolean turns into true, so a fresh profile reads as first start.
		/// </summary>
		public bool chFirstStart
		{
			get
			{
				return Convert.ToBoolean(this.RegKey.GetValue(adxRegistry.chFirsStartKey, Convert.ToInt16(true)));
			}
			set
			{
				// Convert.ToInt16 maps true to 1 and false to 0; the DWord kind stores that number
				// as a 32-bit registry value.
				this.RegKey.SetValue(adxRegistry.chFirsStartKey, Convert.ToInt16(value), RegistryValueKind.DWord);
			}
		}

		/// <summary>
		/// For a path "Software\\X" the flag ends up under HKCU\Software\X\Settings, and both
		/// levels are created if absent.
		/// </summary>
		public adxRegistry(string ARegistryPath)
		{
			// Opened writable because the CreateSubKey call below needs write access on this
			// parent key.
			RegistryKey AddinRegKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);

			if (AddinRegKey == null)
			{
				AddinRegKey = Registry.CurrentUser.CreateSubKey(ARegistryPath);
			}
			if (AddinRegKey != null)
			{
				this.RegKey = AddinRegKey.CreateSubKey("Settings");
			}
		}
	}
}
