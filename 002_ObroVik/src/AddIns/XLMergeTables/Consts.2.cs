/*
 * Holds the add-in's product names, registry locations, licensing fields, trial limits and
 * user-facing message texts. A few properties are computed on every access: the uninstall code is
 * read from the current user's registry, the version comes from this assembly's metadata, and the
 * help file paths are built under the assembly's directory. Many messages contain {0}-style
 * placeholders meant for string.Format. Some messages use \n line breaks, while others use
 * HTML-like markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObroVik.AddIns.Common;
using Microsoft.Win32;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>
	/// Product constants
	/// </summary>
	internal static class Consts
	{
		
		#region Product constants
		/// <summary>
		/// A bare file name that ProductHelpFilePath joins to ProductDirectory.
		/// </summary>
		private const string productHelpFileName = "help.chm";
		public const bool ProductCollection_State = false;
		public const string ProductCollection_StateSuffixName = "";
		public const string ProductCollection_Name = "";
		public const string CollectionName = "";
		public const string CollectionNameFull = "";
		/// <summary>
		/// Reads the ProductCode value under HKCU\Software\ProtKey. If that value is missing, or
		/// opening the key throws, the result is an empty string.
		/// </summary>
		public static string ProductUninstallCode
		{
			get
			{
				string ret = "";
				RegistryKey rkTmp = null;
				try
				{
					// CreateSubKey opens the key if it exists and creates it otherwise, so reading
					// this property can leave an empty key in the registry.
					rkTmp = Registry.CurrentUser.CreateSubKey(@"Software\" + Consts.ProtKey);
				}
				catch
				{
					// Any exception from opening the key is swallowed here, and the property then
					// returns "".
					rkTmp = null;
				}
				if (rkTmp != null)
				{
					// The "" default makes a missing value yield an empty string instead of a null
					// reference.
					ret = rkTmp.GetValue("ProductCode", "").ToString();
				}
				return ret;
			}
		}
		/// <summary>
		/// Ignores the collection-name constants and always returns ProductNameLong.
		/// </summary>
		public static string ProductNameWithCollectionName
		{
			get {
			    return Consts.ProductNameLong;
			}
		}
		/// <summary>
		/// The version is taken from the assembly that contains Consts and is re-read on every
		/// access.
		/// </summary>
		public static System.Version ProductVersion
		{
			get {
				return typeof(Consts).Assembly.GetName().Version;
			}
		}

		/// <summary>
		/// Unlike the other file names, this one is a mutable static field, so any code can replace
		/// it through the setter. It holds only a relative name.
		/// </summary>
		private static string _ProductLicense = "license.rtf";
		public static string ProductLicense
		{
			get
			{
				return _ProductLicense;
			}
			set
			{
				_ProductLicense = value;
			}
		}

		/// <summary>
		/// Recomputed on each access by adxUtils.GetAssemblyDirectory for this assembly. Both help
		/// file paths depend on it.
		/// </summary>
		public static string ProductDirectory
		{
			get
			{
				return adxUtils.GetAssemblyDirectory(typeof(Consts).Assembly);
			}
		}
		public static string ProductHelpFilePath
		{
			get
			{
				return System.IO.Path.Combine(Consts.ProductDirectory, productHelpFileName);
			}
		}
		/// <summary>
		/// The second help file name, combined with ProductDirectory in the same way as
		/// productHelpFileName.
		/// </summary>
		private static string productCollectionHelpFileName = "help_cl.chm";
		public static string ProductCollectionHelpFilePath
		{
			get
			{
				return System.IO.Path.Combine(Consts.ProductDirectory, productCollectionHelpFileName);
			}
		}
		/// <summary>
		/// Built on each access by adxOfficeUtils from the short product name and the assembly
		/// version string. The initial string.Empty is always overwritten.
		/// </summary>
		public static string msgNotSupportedVersion
		{
			get
			{
				string msg = string.Empty;
				msg = adxOfficeUtils.GetNotSupportedVersionMessage(Consts.ProductNameShort, 
					Consts.ProductVersion.ToString());
				return msg;
			}
		}
		#endregion
		
		#region License constants
		/// <summary>
		/// Names the current-user hive as the registry root. ProtKey is the path relative to it.
		/// </summary>
		public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser;
		public const string ProtKey = @"Add-in Express\Merge Tables Wizard for Excel";
		/// <summary>
		/// Maps a bool to a one-letter suffix: false gives "T" and true gives "R".
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool,string>{{false, "T"}, {true, "R"}};
		public const string ProductKeyPrefix = "EMTW3";
		public const string ProductBuyPage = "http://www.vendor.example/purchase/index.php?r1=purchase&r2=mtw&r3=about";
		public const string ProductHomePage = "http://www.vendor.example/excel-lookup-tables/index.php?r1=visitsite&r2=mtw&r3=about";
		public const string ProductHostName = " for Microsoft Excel";
		public const string ProductHostNameShort = " for Excel";
		public const string ProductNameAblebitsPrefix = "Vendor.example";
		public const string ProductNameShort = "Merge Tables Wizard";
		/// <summary>
		/// Const concatenation is done at compile time, so ProductName is "Merge Tables Wizard for
		/// Microsoft Excel". ProductNameLong adds the prefix and a space in front of it.
		/// </summary>
		public const string ProductName = ProductNameShort + ProductHostName;
		public const string ProductNameLong = ProductNameAblebitsPrefix + " " + ProductName;
		public const string ProductSupportPage = "http://www.vendor.example/support/";
		public const string ProductDir = "Merge Tables Wizard for Excel";
		/// <summary>
		/// ProductDirFull is the same string as ProtKey. ProtKeyFullPath writes "SOFTWARE" in upper
		/// case, but Windows registry paths ignore case, so it names the same key that
		/// ProductUninstallCode opens under HKCU.
		/// </summary>
		public const string ProductDirFull = ProtKey;
		public const string ProtKeyFullPath = @"SOFTWARE\" + ProtKey;
		public const string ProtLicenseNameValue = "RegistrationName";
		/// <summary>
		/// OptionsKey expands to Software\&lt;ProtKey&gt;\Options. FormsSubKey starts with a
		/// backslash, so OptionsKey + FormsSubKey gives Software\&lt;ProtKey&gt;\Options\Forms.
		/// </summary>
		public const string OptionsKey = "Software\\" + ProtKey + "\\Options";
		public const string FormsSubKey = @"\Forms";		

		/// <summary>
		/// These registration values are process-wide static properties. They stay null until
		/// something assigns them.
		/// </summary>
		public static string RegName { get; set; }
		
		public static string RegCode  { get; set; }
		public static string ActCode  { get; set; }
		#endregion
		#region Support-related constants
		public const string SupportMailAddress = "support@vendor.example";
		public const string SupportProductNameInternal = "mergetables.net";
		/// <summary>
		/// {0} takes the add-in identifier and {1} takes the version. The values are inserted into
		/// the URI as given.
		/// </summary>
		public const string SupportWebsiteRequestURI = "http://www.vendor.example/support/index.php?addin={0}&version={1}";
		/// <summary>
		/// {0} takes the mail address, {1} the subject and {2} the body of a mailto URI.
		/// </summary>
		public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
		#endregion

		#region Bug Report-related constants
		public const string BugReportSupportMail = "bug-report@vendor.example";
		/// <summary>
		/// This registry value name is paired with BugReportActivated_Default (false) on the next
		/// line.
		/// </summary>
		public const string BugReportActivated_RegValue = "BugReport.Activated";
		public const bool BugReportActivated_Default = false;
		#endregion		

		#region Warning/Error messages
		/// <summary>
		/// A mutable static field, unlike the const messages around it.
		/// </summary>
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Excel and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@vendor.example";
		
		
		/// <summary>
		/// There are two variants of this message because the unprotect command is in a different
		/// menu in the older Excel menu layout than in the ribbon layout of the next constant.
		/// </summary>
		public const string msgErrorProtectedSheet_Excel2000 = "You can not use the Merge Tables Wizard on a protected sheet!\n\n" +
			"To unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\n" +
			"You may be prompted for a password.";
		public const string msgErrorProtectedSheet_Excel2007 = "You can not use the Merge Tables Wizard on a protected sheet!\n\n" +
			"To unprotect the sheet go to\n" +
			"Review tab -> Changes group -> Unprotect Sheet button.\n" +
	        	"You may be prompted for a password.";
		public const string msgErrorWrongSelection = "Merge Tables Wizard cannot process this selection!\n" +
			"Select a single cell within a data range and try again.";
		
		public const string msgWarningRangeContainsNOData = "The Merge Tables Wizard cannot process the selected range.\n" +
			"Make sure the selection contains any data and try again.";
		public const string msgWarningRangeContainsPivotTable = "The Merge Tables Wizard can not process the Pivot Table.\n" +
			"Please select any other table.";
		/// <summary>
		/// {0} is the workbook name. This text uses &lt;br&gt; and an anchor tag instead of \n, so
		/// it needs a display that renders that markup.
		/// </summary>
		public const string msgWarningCantProcessSharedWorkbook = "Merge Tables Wizard can't process \"{0}\" workbook.<br>" +
			"Please stop sharing the workbook and try again.<br>You can <a href=\"http://www.vendor.example/support/faq.php#unshareworkbook\">visit our support page for the instructions.</a>";
		/// <summary>
		/// {0} is the workbook name.
		/// </summary>
		public const string msgWarningMultipleSheetsSelected = "Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.";
		#endregion
		
		
		#region Trial constants
		/// <summary>
		/// Trial thresholds, all counted in days. The full trial is 15 days.
		/// </summary>
		public const int TRIAL_MIN_DAYS_LEFT = 1; 
		public const int TRIAL_WARNING_DAYS_LEFT = 5; 
		public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
		public const int TRIAL_MAX_DAYS = 15;

		/// <summary>
		/// {0} is the number of trial days left.
		/// </summary>
		public const string msgTrialInfo = "Fully functional trial version: {0} days left";
		public const string msgTrialExpired = "Your trial period has expired.";
		#endregion
		
		/// <summary>
		/// The registration name used when no registration name is set.
		/// </summary>
		public const string UNREGISTERED_USER_NAME = "UNREGISTERED";
		public const string DEBUG_WINDOW_CAPTION = "";
		public const string msgStatusBarActionInProgress = "Processing...";

		#region UI-related constants
		/// <summary>
		/// {0} is the column count, e.g. "TOTAL - 3 Columns".
		/// </summary>
		public const string msgTotalKeyColumnsInfoLineFormat = "TOTAL - {0} Columns";
		#endregion
		
		#region RangeSelectionHelper-related constants
		/// <summary>
		/// Prompt texts for selecting the two tables, followed by the validation failures that each
		/// table can hit.
		/// </summary>
		public const string msgPromptDialogSelectFirstRange = "Select the Master Table.\nIt should contain one block of contiguous cells and at least two rows.";
		public const string msgPromptDialogSelectSecondRange = "Select the Lookup Table.\nIt should contain one block of contiguous cells.\nIt must not overlap the Master Table.";
		public const string msgWarningRangeIsNotValid = "The Master Table is not valid!\nIt must contain one block of contiguous cells and at least two data rows.";
		public const string msgWarningSecondRangeIsNotValid = "The Lookup Table is not valid!\nIt must contain one block of contiguous cells.";
		public const string msgWarningSecondRangeIsFiltered = "For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered.\nPlease reset your filter and try again.";
		public const string msgWarningRangesIntersected = "Master and Lookup tables must not overlap!";
		public const string msgWarningFirstRangeHasOutline = "You cannot use the Merge Tables Wizard when the \"Master Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";
		public const string msgWarningSecondRangeHasOutline = "You cannot use the Merge Tables Wizard when the \"Lookup Table\" has an outline or subtotals.\nPlease clear the outline or remove the subtotals and run the wizard again.";
		public const string msgWarningFirstRangeContainsMergedCells = "You cannot use the Merge Tables Wizard when the \"Master Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.";
		public const string msgWarningSecondRangeContainsMergedCells = "You cannot use the Merge Tables Wizard when the \"Lookup Table\" contains merged cells.\nPlease unmerge cells and run the wizard again.";
		public const string msgWarningSecondRangeDataMayBeShifted = "Some cells in the Lookup Table may be shifted after merging.\nPlease move the Lookup Table to another worksheet or workbook and run the add-in again.";
		public const string msgWariningNonEmptyCellsAfterMasterTable = "The Merge Tables Wizard has found non-empty cell(s) on the Master Table worksheet, but outside of your master table.\nSome cells may be shifted after merging.\n\nWould you like to continue?";
		public const string msgWarningDataBelowTableFound = "Merge Tables Wizard has found data below your Master table. To prevent data corruption, no new rows will be added to your main table.\nWould you like to continue?";
		/// <summary>
		/// {0} is the workbook name. The message lists the conversion steps on separate lines.
		/// </summary>
		public const string msgWarningCantProcessWorkbookInOldFormat = "Merge Tables Wizard can't process \"{0}\" workbook that is created in an earlier version of Excel(97-2003).\n\n" +
			"To process this workbook, please:\n" +
			"- Close the wizard;\n" +
			"- Use File->Info->Convert in Excel menu to convert the workbook;\n" +
			"- Run the wizard again.";

		
		#endregion
		
		#region StepWindows-related constants
		public const string msgWarningRange1NoColumnsSelected = "Please select at least one column for comparison.";
		public const string msgWarningRange1FillColumnName = "You must select a column to match from the Lookup Table.";
		public const string msgWarningRange2NoColumnsSelected = "You must select at least one column from the Lookup Table.";
		public const string msgWarningRange2FillColumnName = "You must select a column name from the Master Table for each \"Update values in\" action.";
		public const string msgNoMatchedRowsFound = "No matching rows were found.";
		/// <summary>
		/// {0} is the number of matching rows and {1} is the total, e.g. "3 of 10 matching rows
		/// were found."
		/// </summary>
		public const string msgMatchedRowsFound = "{0} of {1} matching rows were found.";
		public const string msgMatchedRowsFound_ColumnsUpdated = "{0} columns were updated.";
		public const string msgMatchedRowsFound_ColumnsInserted = "{0} columns were inserted.";
		public const string msgNewRowsAdded = "{0} new rows were added.";
		
		/// <summary>
		/// Header text and per-row marker texts for the status column.
		/// </summary>
		public const string StatusColumnHeaderTitle = "MTW Status";
		public const string StatusColumnMarker_NonMatchingRow = "Non-matching";
		public const string StatusColumnMarker_MatchingRow = "Matching";
		public const string StatusColumnMarker_MatchingUpdatedRow = "Matching and updated";
		public const string StatusColumnMarker_NewRow = "New row";
		
		public const string NoneColumnName = "- None -";
		
		/// <summary>
		/// Display names for the actions a column can take in the step windows.
		/// </summary>
		public const string ActionName_None = "None";
		public const string ActionName_AddToTheEnd = "Add to the end";
		public const string ActionName_UpdateValues = "Update values in";
		public const string ActionName_MatchWith = "Match with";
		
		#endregion
		
		#region MergeEngine-related constants
		public const string msgErrorCannotInsertColumns = "Merge Tables Wizard has found some extra data at the end of Sheet \"{0}\" that impede the correct work of the add-in.\n\nPlease press Ctrl + End to locate such data and delete the cell(s).";
		/// <summary>
		/// Reports that the combined text of the matching columns in one or more cells exceeds 254
		/// characters.
		/// </summary>
		public const string msgWarningTooManyKeyColumns =  "The total number of characters in one or more cells of the matching columns\n"+
			"exceeds the maximum limit of 254.";
		#endregion
		#region PromptSheetInfo related constants
		public const string msgWarningSelectValidRange = "Please select the valid range.";
		public const string msgWarningInputBoxFailed = "Application.InputBox has returned value of unexpected type.";
		#endregion

		#region  Trim Spaces related constants
		public const string urlTrimSpacesAddIn = "http://www.vendor.example/excel-trim-spaces/";
		#endregion

		#region  Project data related constants
		/// <summary>
		/// {0} carries the reason the backup copy failed. The lines end with \n\r rather than \r\n.
		/// </summary>
		public const string msgErrorCopyWorksheet = "Sorry, it is not possible to create a backup copy of the current worksheet.\n\r" +
			"( {0} )\n\r" +
			"Do you want to continue anyway?";
		#endregion
		/// <summary>
		/// Maximum counts of key columns for each Excel version. In both versions, the limit with
		/// ignore-spaces is half the plain limit: 80 and 40, then 400 and 200.
		/// </summary>
		public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2003 = 80;
		public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2003 = 40;
		public const int DRE_MAX_KEYCOLUMNS_COUNT_XL2007 = 400;
		public const int DRE_MAX_KEYCOLUMNS_IGNORE_SPACES_COUNT_XL2007 = 200;
		public const string msgTooManykeyColumnsCaption = "Too many columns selected for comparison";
		/// <summary>
		/// {0} is the number of columns selected, {1} the number allowed and {2} the number to
		/// uncheck. For example, with 90 selected and 80 allowed, the text asks the user to uncheck
		/// at least 10. The text uses &lt;b&gt;, &lt;font color=clHighlight&gt; and &lt;br&gt;
		/// markup.
		/// </summary>
		public const string msgTooManykeyColumnsWarning = @"You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Merge Tables Wizard can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.";
		/// <summary>
		/// {0} is the sheet name and {1} is the menu path, taken from one of the three
		/// version-specific constants that follow.
		/// </summary>
		public const string msgWorksheetOptionTransitionExpEval = "The Merge Tables Wizard can not process data on the sheet \"{0}\" where option \"Transition formula evaluation\" is selected.\n\nClick \"Yes\" if you want the add-in to clear this option automatically.\nOr, click \"No\", close the add-in's window, go to \"{1}\"\nand clear \"Transition Formula Evaluation\" check box.";
		public const string msgWorksheetOptionTransitionExpEval_MenuPath_2003 = "Tools->Options->Transition";
		public const string msgWorksheetOptionTransitionExpEval_MenuPath_2007 = "Excel Options->Advanced->Lotus compatibility Settings";
		public const string msgWorksheetOptionTransitionExpEval_MenuPath_2010 = "File->Options->Advanced->Lotus compatibility Settings";

		/// <summary>
		/// A tab character that separates key column values.
		/// </summary>
		public const string KEYCOLUMN_SEPARATOR = "\t";
		#region Form constants
		// Form constants
		public const string CloseButtonText = "&Close";
		public const string StopButtonText = "Stop";
		public const string RunButtonText = "Run";

		/// <summary>
		/// {0} and {1} are joined with a colon and a space. The final-step title fills only {0}.
		/// </summary>
		public const string msgStepWindowTitle = "{0}: {1}";
		// the title of the last form
		public const string msgFinalStepWindowTitle = "{0}: Final step";
		#endregion
	}
}
