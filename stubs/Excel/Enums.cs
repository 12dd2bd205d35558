// Stand-in for the enumerations of Microsoft.Office.Interop.Excel that the add-in and its library use
// (values as documented for Excel's object model).
namespace Microsoft.Office.Interop.Excel {

	public enum XlCellType {
		xlCellTypeConstants = 2,
		xlCellTypeVisible = 12,
		xlCellTypeFormulas = -4123,
	}

	public enum XlSpecialCellsValue {
		xlNumbers = 1,
		xlTextValues = 2,
		xlLogical = 4,
		xlErrors = 16,
	}

	public enum XlCalculation {
		xlCalculationAutomatic = -4105,
		xlCalculationManual = -4135,
	}

	public enum XlCutCopyMode {
		/// <summary>
		/// Excel also has xlCut (2), which is not defined here.
		/// </summary>
		xlCopy = 1,
	}

	public enum XlReferenceStyle {
		xlA1 = 1,
		xlR1C1 = -4150,
	}

	public enum XlEnableSelection {
		xlNoRestrictions = 0,
	}

	public enum XlSheetVisibility {
		xlSheetVisible = -1,
		xlSheetHidden = 0,
		xlSheetVeryHidden = 2,
	}

	public enum XlSheetType {
		xlWorksheet = -4167,
	}

	public enum XlPattern {
		xlPatternNone = -4142,
		xlPatternSolid = 1,
	}

	public enum XlHAlign {
		xlHAlignCenter = -4108,
	}

	public enum XlInsertShiftDirection {
		xlShiftDown = -4121,
		xlShiftToRight = -4161,
	}

	public enum XlDeleteShiftDirection {
		xlShiftToLeft = -4159,
	}

	public enum XlPasteType {
		xlPasteFormats = -4122,
		xlPasteValues = -4163,
		xlPasteValuesAndNumberFormats = 12,
	}

	public enum XlPasteSpecialOperation {
		xlPasteSpecialOperationNone = -4142,
	}

	public enum XlAutoFilterOperator {
		xlAnd = 1,
		xlOr = 2,
		xlFilterValues = 7,
		xlFilterCellColor = 8,
	}

	public enum XlSortOrder {
		xlAscending = 1,
		xlDescending = 2,
	}

	public enum XlYesNoGuess {
		xlNo = 2,
	}

	public enum XlSortOrientation {
		xlSortColumns = 1,
	}

	public enum XlSortMethod {
		xlPinYin = 1,
	}

	public enum XlSortDataOption {
		xlSortNormal = 0,
	}

	public enum XlColorIndex {
		xlColorIndexNone = -4142,
	}

	public enum XlMousePointer {
		xlDefault = -4143,
		xlNorthwestArrow = 1,
		xlWait = 2,
	}

	public enum XlAutoFillType {
		xlFillSeries = 2,
	}

	public enum XlWindowState {
		xlMinimized = -4140,
		xlNormal = -4143,
	}
}
