// Stand-in for the maker's library string resources (ObroVik.AddIns.Templates.Localization):
// the texts the add-ins read, plain English values.
namespace ObroVik.AddIns.Templates.Localization
{
    public static class ui
    {
        public static string RibbonTabSingleName { get { return "Ixnenex Data"; } }
        public static string RibbonTabSingleNameShort { get { return "Ixnenex"; } }
        public static string DoNotShowThisMessageAgain { get { return "Do not show this message again"; } }
        public static string buttonSelectRangeTooltip { get { return "Select range"; } }
        public static string btnOK { get { return "OK"; } }
        public static string btnCancel { get { return "Cancel"; } }
        public static string btnYes { get { return "Yes"; } }
        public static string btnNo { get { return "No"; } }
        public static string btnClose { get { return "Close"; } }
        public static string btnAbout { get { return "About"; } }
        public static string btnHelp { get { return "Help"; } }
        public static string btnSupport { get { return "Support"; } }
        public static string btnOptions { get { return "Options"; } }
        public static string btnActivate { get { return "Activate"; } }
        public static string btnNotice { get { return "Notice"; } }
        public static string btnBuy { get { return "Buy now"; } }
        public static string btnContinue { get { return "Continue"; } }
        public static string TrialDaysLeftFormat { get { return "This is a trial copy: {0} days left."; } }
        public static string AboutCaption { get { return "About {0}"; } }
        public static string TrialCaption { get { return "{0} - trial"; } }
        public static string VersionFormat { get { return "Version {0}"; } }
        public static string LicenseNotRegistered { get { return "This copy is not registered and not activated."; } }
        public static string TrialExpired { get { return "Your trial period has expired: 0 days left. Please buy a licence to go on using the product."; } }
        public static string ActivationCodeLabel { get { return "Activation code:"; } }
        public static string ProgressCaption { get { return "Processing..."; } }
    }

    public static class messages
    {
        public static string NotSupportVersionFormat { get { return "{0} {1} does not support this version of Microsoft Excel."; } }
        public static string HasNoData { get { return "The selected range contains no data."; } }
        public static string ErrorCopyWorksheetFormat1 { get { return "The backup copy of the worksheet could not be created. Do you want to go on without a backup copy?"; } }
        public static string ActivationCodeRefused { get { return "The activation code is not valid. The product cannot be activated."; } }
        public static string NoWorkbook { get { return "Please open a workbook first."; } }
        public static string CellEditMode { get { return "Please finish editing the cell first."; } }
        public static string NotWorksheet { get { return "Please activate a worksheet."; } }
        public static string WorkbookHasMacros { get { return "The workbook contains macros that may react to the changes. Do you want to go on?"; } }
        public static string SheetProtected { get { return "The worksheet is protected. Please unprotect it first."; } }
        public static string GroupedSheets { get { return "Several worksheets are selected. Please select one worksheet."; } }
        public static string NoSelection { get { return "Please select a range of cells."; } }
        public static string RangeSingleCell { get { return "Please select more than one cell."; } }
        public static string RangeSeveralAreas { get { return "Please select a single rectangular range."; } }
        public static string RangeNoHeader { get { return "The first row of the range is empty: the range has no header row."; } }
        public static string RangeNotValid { get { return "Please select a valid range."; } }
        public static string NoNotice { get { return "There is no notice to show."; } }
    }
}
