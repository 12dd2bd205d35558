// Stand-in for the enumerations of Microsoft.Office.Interop.Excel that the add-in and its library use
// (values as documented for Excel's object model).
namespace Microsoft.Office.Interop.Excel {

	public enum XlCellType {
		xlCellTypeConstants = 2,
		xlCellTypeBlanks = 4,
		xlCellTypeLastCell = 11,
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
		xlCalculationSemiautomatic = 2,
	}

	public enum XlCutCopyMode {
		xlCopy = 1,
		xlCut = 2,
	}

	public enum XlReferenceStyle {
		xlA1 = 1,
		xlR1C1 = -4150,
	}

	public enum XlEnableSelection {
		xlNoRestrictions = 0,
		xlUnlockedCells = 1,
		xlNoSelection = -4142,
	}

	public enum XlSheetVisibility {
		xlSheetVisible = -1,
		xlSheetHidden = 0,
		xlSheetVeryHidden = 2,
	}

	public enum XlSheetType {
		xlWorksheet = -4167,
		xlChart = -4109,
	}

	public enum XlPattern {
		xlPatternAutomatic = -4105,
		xlPatternNone = -4142,
		xlPatternSolid = 1,
	}

	public enum XlHAlign {
		xlHAlignCenter = -4108,
		xlHAlignCenterAcrossSelection = 7,
		xlHAlignDistributed = -4117,
		xlHAlignFill = 5,
		xlHAlignGeneral = 1,
		xlHAlignJustify = -4130,
		xlHAlignLeft = -4131,
		xlHAlignRight = -4152,
	}

	public enum XlInsertShiftDirection {
		xlShiftDown = -4121,
		xlShiftToRight = -4161,
	}

	public enum XlDeleteShiftDirection {
		xlShiftToLeft = -4159,
		xlShiftUp = -4162,
	}

	public enum XlPasteType {
		xlPasteAll = -4104,
		xlPasteFormats = -4122,
		xlPasteFormulas = -4123,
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
		xlGuess = 0,
		xlYes = 1,
		xlNo = 2,
	}

	public enum XlSortOrientation {
		xlSortColumns = 1,
		xlSortRows = 2,
	}

	public enum XlSortMethod {
		xlPinYin = 1,
		xlStroke = 2,
	}

	public enum XlSortDataOption {
		xlSortNormal = 0,
		xlSortTextAsNumbers = 1,
	}

	public enum XlColorIndex {
		xlColorIndexAutomatic = -4105,
		xlColorIndexNone = -4142,
	}

	public enum XlMousePointer {
		xlDefault = -4143,
		xlIBeam = 3,
		xlNorthwestArrow = 1,
		xlWait = 2,
	}

	public enum XlAutoFillType {
		xlFillDefault = 0,
		xlFillCopy = 1,
		xlFillSeries = 2,
	}

	public enum XlApplicationInternational {
		xlCountryCode = 1,
		xlCountrySetting = 2,
		xlDecimalSeparator = 3,
		xlThousandsSeparator = 4,
		xlListSeparator = 5,
		xlUpperCaseRowLetter = 6,
		xlUpperCaseColumnLetter = 7,
		xlLeftBracket = 10,
		xlRightBracket = 11,
	}

	public enum XlWindowState {
		xlMaximized = -4137,
		xlMinimized = -4140,
		xlNormal = -4143,
	}
}
