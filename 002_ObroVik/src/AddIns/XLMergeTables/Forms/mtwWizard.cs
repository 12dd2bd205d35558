/*
 * Runs a modal, step-by-step dialog inside Excel that collects a master table range, a lookup
 * table range, matching columns, columns to act on and result options, then runs ActionProcess on
 * them. Execute is the entry point: it checks Excel's state and the license, builds the form,
 * shows it modally, and afterwards brings the master sheet forward and reports the final message.
 * The form creates one panel per tab page on first use and validates each forward move in the
 * page-changing handler. Back, Next and Finish go through delegate fields that are wired only
 * while the license allows. Setup that needs a live window handle is deferred by posting private
 * window messages to the form itself after it is shown. The nested ThemeColorHelper fills a
 * DevExpress color picker with colors derived from the active workbook's theme.
 */
namespace ObroVik.AddIns.XLMergeTables.Forms {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using Microsoft.Win32;
    using Microsoft.Office.Interop.Excel;
    using System.Diagnostics;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraTab;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using ObroVik.MSO;
    using ObroVik.AddIns.Common;
    using System.Threading;
    using ObroVik.AddIns.Templates;
    using ObroVik.AddIns.Common.Windows;
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.XLMergeTables.Actions;
    using System.Linq;
    using global::AddIns.Templates.Properties;
    using DevExpress.Skins;
    using DevExpress.LookAndFeel;
    using Application = System.Windows.Forms.Application;
    using Font = System.Drawing.Font;
    using Point = System.Drawing.Point;
    using Rectangle = System.Drawing.Rectangle;
    using CheckboxTreeList = DevExpress.XtraTreeList.TreeList;

    /// <summary>
    /// Keeps a static activeForm slot, so at most one wizard is shown at a time: Execute returns
    /// false while it is set and clears it after ShowDialog returns.
    /// </summary>
    internal class mtwWizard : XtraForm {
        /// <summary>
        /// Commands carried in the WParam of WM_USERCOMMAND; mtwWizard_Shown posts them and WndProc
        /// dispatches them on the UI thread.
        /// </summary>
        private enum AsyncCommand {
            acInitUserObjects = 101,
            acInitCommandBar = 102,
        }

        /// <summary>
        /// Pairs an Excel range with an address string as two independent auto-properties.
        /// </summary>
        internal struct RangeRec {            
            public Range Range {
                get;
                set;
            }
            public string RangeAddress {
                get;
                set;
            }
        }

        /// <summary>
        /// The numeric values are positions in the theme-color array built by InitializeColors.
        /// Dark1 is 0, so Enum.GetValues, which sorts by value, lists it first even though it is
        /// declared last. GetThemeColor adds one before asking Excel for the color.
        /// </summary>
        public enum ThemeColorSchemeIndex {
            Light1 = 1,
            Dark2 = 2,
            Light2 = 3,
            Accent1 = 4,
            Accent2 = 5,
            Accent3 = 6,
            Accent4 = 7,
            Accent5 = 8,
            Accent6 = 9,
            Dark1 = 0,
        }
        /// <summary>
        /// Builds a palette of 6 rows by 10 columns: row 0 holds the ten base theme colors and rows
        /// 1 to 5 hold lighter or darker variants. ApplyThemeColors copies the result into a
        /// ColorPickEdit.
        /// </summary>
        public static class ThemeColorHelper {
            /// <summary>
            /// Column order within every palette row. Each entry selects a base color by its
            /// numeric enum value, so column 0 uses Light1, column 1 uses Dark1 and columns 4 to 9
            /// use the accents.
            /// </summary>
            private static readonly ReadOnlyCollection<ThemeColorSchemeIndex> PaletteRowColorIndexes =
                Array.AsReadOnly(new ThemeColorSchemeIndex[] {
                    ThemeColorSchemeIndex.Light1,
                    ThemeColorSchemeIndex.Dark1,
                    ThemeColorSchemeIndex.Light2,
                    ThemeColorSchemeIndex.Dark2,
                    ThemeColorSchemeIndex.Accent1,
                    ThemeColorSchemeIndex.Accent2,
                    ThemeColorSchemeIndex.Accent3,
                    ThemeColorSchemeIndex.Accent4,
                    ThemeColorSchemeIndex.Accent5,
                    ThemeColorSchemeIndex.Accent6
                });
            /// <summary>
            /// Number of palette rows. Row 0 is the base color, rows 1 to 5 are the variants
            /// computed in GetThemeColorForPalette, and that method rejects any other row index.
            /// </summary>
            public const int ColorPaletteRowsCount = 6;
            /// <summary>
            /// Holds 60 cells (6 rows times the 10 enum values), stored row by row: the color for
            /// row j and column i sits at j * 10 + i, so row 2, column 4 (Accent1) is at index 24.
            /// The array is static and is overwritten on each InitializeColors call.
            /// </summary>
            public static readonly Color[] Colors = new Color[ColorPaletteRowsCount * Enum.GetValues(typeof(ThemeColorSchemeIndex)).Length];
            /// <summary>
            /// Ten colors for the single standard-colors row of the picker; ApplyThemeColors copies
            /// them by column index.
            /// </summary>
            private static readonly ReadOnlyCollection<Color> DefaultStandardColors =
                Array.AsReadOnly(new Color[] {
                    Color.DarkRed,
                    Color.Red, Color.Orange, Color.Yellow,
                    Color.LightGreen, Color.Green, Color.LightBlue,
                    Color.Blue, Color.DarkBlue, Color.Purple
                });
            /// <summary>
            /// Fallback palette of 60 colors in the same row-by-row, ten-per-row layout as Colors.
            /// It is copied over Colors whenever the theme cannot be read.
            /// </summary>
            private static Color[] DefaultPaletteColors = new Color[] {
                Color.White,
                Color.Black,
                Color.FromArgb(0xE7,0xE6,0xE6),
                Color.FromArgb(0x44,0x54,0x6A),
                Color.FromArgb(0x5B,0x9B,0xD5),
                Color.FromArgb(0xED,0x7D,0x31),
                Color.FromArgb(0xA5,0xA5,0xA5),
                Color.FromArgb(0xFF,0xC0,0x00),
                Color.FromArgb(0x44,0x72,0xC4),
                Color.FromArgb(0x70,0xAD,0x47),
                Color.FromArgb(0xF2,0xF2,0xF2),
                Color.Gray,
                Color.FromArgb(0xD0,0xCE,0xCE),
                Color.FromArgb(0xD6,0xDC,0xE4),
                Color.FromArgb(0xDD,0xEB,0xF7),
                Color.FromArgb(0xFC,0xE4,0xD6),
                Color.FromArgb(0xED,0xED,0xED),
                Color.FromArgb(0xFF,0xF2,0xCC),
                Color.FromArgb(0xD9,0xE1,0xF2),
                Color.FromArgb(0xE2,0xEF,0xDA),
                Color.FromArgb(0xD9,0xD9,0xD9),
                Color.FromArgb(0x59,0x59,0x59),
                Color.FromArgb(0xAE,0xAA,0xAA),
                Color.FromArgb(0xAC,0xB9,0xCA),
                Color.FromArgb(0xBD,0xD7,0xEE),
                Color.FromArgb(0xF8,0xCB,0xAD),
                Color.FromArgb(0xDB,0xDB,0xDB),
                Color.FromArgb(0xFF,0xE6,0x99),
                Color.FromArgb(0xB4,0xC6,0xE7),
                Color.FromArgb(0xC6,0xE0,0xB4),
                Color.FromArgb(0xBF,0xBF,0xBF),
                Color.FromArgb(0x40,0x40,0x40),
                Color.FromArgb(0x75,0x71,0x71),
                Color.FromArgb(0x84,0x97,0xB0),
                Color.FromArgb(0x9B,0xC2,0xE6),
                Color.FromArgb(0xF4,0xB0,0x84),
                Color.FromArgb(0xC9,0xC9,0xC9),
                Color.FromArgb(0xFF,0xD9,0x66),
                Color.FromArgb(0x8E,0xA9,0xDB),
                Color.FromArgb(0xA9,0xD0,0x8E),
                Color.FromArgb(0xA6,0xA6,0xA6),
                Color.FromArgb(0x26,0x26,0x26),
                Color.FromArgb(0x3A,0x38,0x38),
                Color.FromArgb(0x33,0x3F,0x4F),
                Color.FromArgb(0x2F,0x75,0xB5),
                Color.FromArgb(0xC6,0x59,0x11),
                Color.FromArgb(0x7B,0x7B,0x7B),
                Color.FromArgb(0xBF,0x8F,0x00),
                Color.FromArgb(0x30,0x54,0x96),
                Color.FromArgb(0x54,0x82,0x35),
                Color.Gray,
                Color.FromArgb(0x0D,0x0D,0x0D),
                Color.FromArgb(0x16,0x16,0x16),
                Color.FromArgb(0x22,0x2B,0x35),
                Color.FromArgb(0x1F,0x4E,0x78),
                Color.FromArgb(0x83,0x3C,0x0C),
                Color.FromArgb(0x52,0x52,0x52),
                Color.FromArgb(0x80,0x60,0x00),
                Color.FromArgb(0x20,0x37,0x64),
                Color.FromArgb(0x37,0x56,0x23)
                };
            /// <summary>
            /// Reads the active workbook's theme through late-bound COM calls and fills Colors.
            /// With no active workbook, an Excel version below 12, or any exception during the
            /// reads, Colors gets the fallback table instead.
            /// </summary>
            private static void InitializeColors() {
                object theme = null;
                object themeColorScheme = null;
                var workbook = adxExcelUtils.Application.ActiveWorkbook;
                var success = false;
                // appVersion is compared as a float against the version-12 enum value, so earlier
                // versions go straight to the fallback.
                if (workbook != null && adxExcelUtils.Application.appVersion >= (float)xlVersion.xlVersion12) {
                    try {
                        // Alerts are turned off only around the Theme read and are restored in the
                        // inner finally, so a failing read still leaves DisplayAlerts as the user
                        // had it.
                        bool displayAlerts = adxExcelUtils.Application.DisplayAlerts;
                        adxExcelUtils.Application.DisplayAlerts = false;
                        try {
                            // InvokeMember reaches Theme and ThemeColorScheme by name at run time
                            // instead of through typed interop members.
                            theme = workbook.GetType().InvokeMember("Theme", BindingFlags.GetProperty, null, workbook, null);
                        } finally {
                            adxExcelUtils.Application.DisplayAlerts = displayAlerts;
                        }
                        themeColorScheme = theme.GetType().InvokeMember("ThemeColorScheme", BindingFlags.GetProperty, null, theme, null);
                        // The enum values run from 0 to 9 without gaps and GetValues returns them
                        // in value order. So themecolors[i] holds the color whose enum value is i,
                        // which the lookup through PaletteRowColorIndexes below relies on.
                        var themeColorSchemeIndexes = (ThemeColorSchemeIndex[])Enum.GetValues(typeof(ThemeColorSchemeIndex));
                        var themecolors = new Color[themeColorSchemeIndexes.Length];
                        for (int i = 0; i < themeColorSchemeIndexes.Length; i++) {
                            themecolors[i] = GetThemeColor(themeColorScheme, themeColorSchemeIndexes[i]);
                        }
                        // Fills Colors row by row: for row j, each of the ten columns takes its
                        // base theme color and passes it with j to GetThemeColorForPalette;
                        // current ends at 60.
                        int current = 0;
                        for (int j = 0; j < ColorPaletteRowsCount; j++) {
                            for (int i = 0; i < PaletteRowColorIndexes.Count; i++) {
                                Colors[current] = GetThemeColorForPalette(themecolors[(int)PaletteRowColorIndexes[i]], j);
                                current++;
                            }
                        }
                        success = true;
                    } catch {
                        success = false;
                    } finally {
                        // The workbook, theme and theme-color-scheme references are released in
                        // every outcome of the try block.
                        adxUtils.ReleaseComObject(workbook);
                        adxUtils.ReleaseComObject(theme);
                        adxUtils.ReleaseComObject(themeColorScheme);
                    }
                }
                // Also reached when the workbook or version check skipped the try block entirely.
                if (!success) {
                    DefaultPaletteColors.CopyTo(Colors, 0);
                }
            }
            /// <summary>
            /// Refreshes Colors from the current workbook on every call. It then copies them into
            /// the picker's theme matrix row by row and fills the first standard-colors row.
            /// </summary>
            public static void ApplyThemeColors(ColorPickEdit colorPicker) {
                InitializeColors();
                ColorPickEditControl.Matrix<Color> themecolors = colorPicker.Properties.ThemeColors;
                int current = 0;
                // Colors is read sequentially, so the picker's ThemeColors matrix may hold at most
                // the 60 cells in Colors. Its rows line up with the palette rows only when it is
                // 10 columns wide.
                for (int row = 0; row < themecolors.RowCount; row++) {
                    for (int column = 0; column < themecolors.ColumnCount; column++) {
                        themecolors[row, column] = Colors[current];
                        current++;
                    }
                }
                ColorPickEditControl.Matrix<Color> standardColors = colorPicker.Properties.StandardColors;
                // Copies one color per standard column from the ten-entry list, so that matrix may
                // have at most ten columns.
                for (int i = 0; i < standardColors.ColumnCount; i++) {
                    standardColors[0, i] = DefaultStandardColors[i];
                }
            }
            /// <summary>
            /// Asks Excel's ThemeColorScheme for one color. The enum value plus one is passed to
            /// its Colors method, the RGB property is read, and ColorTranslator.FromOle turns the
            /// OLE color integer into a .NET Color. For example, Accent1 (4) is requested as 5.
            /// </summary>
            private static Color GetThemeColor(object themeColorScheme, ThemeColorSchemeIndex themeColorIndex) {
                var index = ((int)(themeColorIndex)) + 1;
                var rgbuObject = themeColorScheme.GetType().InvokeMember("Colors", BindingFlags.InvokeMethod, null, themeColorScheme, new object[] { index });
                int lcolor = (int)(rgbuObject.GetType().InvokeMember("RGB", BindingFlags.GetProperty, null, rgbuObject, null));
                var netColor = ColorTranslator.FromOle(lcolor);
                return netColor;
            }
            /// <summary>
            /// Derives one palette cell from a base theme color and throws for rows outside 0 to 5;
            /// row 0 returns the base unchanged. For other rows, a color with HSL brightness up to
            /// and including 0.7 takes the first branch and a brighter color the second. Exact
            /// black (brightness 0) and exact white (brightness 1) get fixed grays.
            /// </summary>
            private static Color GetThemeColorForPalette(Color themecolor, int paletteRowIndex) {
                if (paletteRowIndex < 0 || paletteRowIndex > ColorPaletteRowsCount - 1) {
                    throw new ArgumentOutOfRangeException("paletteRowIndex");
                }
                if (paletteRowIndex == 0)
                    return themecolor;
                // result starts as the base color, so a row with no matching case would return it
                // unchanged; the switch covers rows 1 to 5.
                var result = themecolor;
                switch (paletteRowIndex) {
                    // Row 1 example: pure black gives RGB 128,128,128 and pure white gives
                    // 242,242,242. Any other color at or below 0.7 brightness goes through
                    // ControlPaint.Light with 1.6, and any brighter one through ControlPaint.Dark
                    // with -0.36.
                    case 1:
                        if (themecolor.GetBrightness() <= 0.7f) {
                            if (themecolor.GetBrightness() == 0f) {
                                result = Color.FromArgb(128, 128, 128);
                            }
                            else {
                                result = ControlPaint.Light(themecolor, 1.6f);
                            }
                        }
                        else {
                            if (themecolor.GetBrightness() == 1f) {
                                result = Color.FromArgb(242, 242, 242);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, -0.36f);
                            }
                        }
                        break;
                    // Row 2 uses fixed grays of 89 for black and 217 for white. Otherwise it uses
                    // ControlPaint.Light with 1.2 or ControlPaint.Dark with -0.13.
                    case 2:
                        if (themecolor.GetBrightness() <= 0.7f) {
                            if (themecolor.GetBrightness() == 0f) {
                                result = Color.FromArgb(89, 89, 89);
                            }
                            else {
                                result = ControlPaint.Light(themecolor, 1.2f);
                            }
                        }
                        else {
                            if (themecolor.GetBrightness() == 1f) {
                                result = Color.FromArgb(217, 217, 217);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, -0.13f);
                            }
                        }
                        break;
                    // Row 3 uses 64 gray for black and 191 for white. Otherwise it uses
                    // ControlPaint.Light with 0.8 or ControlPaint.Dark with 0.25.
                    case 3:
                        if (themecolor.GetBrightness() <= 0.7f) {
                            if (themecolor.GetBrightness() == 0f) {
                                result = Color.FromArgb(64, 64, 64);
                            }
                            else {
                                result = ControlPaint.Light(themecolor, 0.8f);
                            }
                        }
                        else {
                            if (themecolor.GetBrightness() == 1f) {
                                result = Color.FromArgb(191, 191, 191);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, 0.25f);
                            }
                        }
                        break;
                    // Row 4 uses 38 gray for black and 166 for white. Both the dark branch
                    // (-0.1342) and the light branch (0.63) call ControlPaint.Dark here.
                    case 4:
                        if (themecolor.GetBrightness() <= 0.7f) {
                            if (themecolor.GetBrightness() == 0f) {
                                result = Color.FromArgb(38, 38, 38);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, -0.1342f);
                            }
                        }
                        else {
                            if (themecolor.GetBrightness() == 1f) {
                                result = Color.FromArgb(166, 166, 166);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, 0.63f);
                            }
                        }
                        break;
                    // Row 5 uses 13 gray for black and 128 for white. Otherwise it calls
                    // ControlPaint.Dark with 0.25 for dark colors or 0.86 for light ones.
                    case 5:
                        if (themecolor.GetBrightness() <= 0.7f) {
                            if (themecolor.GetBrightness() == 0f) {
                                result = Color.FromArgb(13, 13, 13);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, 0.25f);
                            }
                        }
                        else {
                            if (themecolor.GetBrightness() == 1f) {
                                result = Color.FromArgb(128, 128, 128);
                            }
                            else {
                                result = ControlPaint.Dark(themecolor, 0.86f);
                            }
                        }
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Windows sends WM_ACTIVATEAPP when activation moves between applications; WParam is
        /// nonzero when this window's application gains activation.
        /// </summary>
        private const int WM_ACTIVATEAPP = 0x1C;
        /// <summary>
        /// Private message number, above the WM_USER base of 0x400, that the form posts to itself
        /// to run deferred setup. The WParam carries an AsyncCommand value.
        /// </summary>
        private const int WM_USERCOMMAND = 0x4F0;

        /// <summary>
        /// Pixel offset passed to the Metro navigation-panel styling. ShowTrialOrSpecialOffer also
        /// compares trial days against this same value of 10.
        /// </summary>
        internal const int topLineOffset = 10;

        /// <summary>
        /// Positions at which the constructor inserts the two tooltip images into
        /// imlTreelistHeaderImages and names their keys.
        /// </summary>
        internal const int WorkbookImageIndex = 0;
        internal const int WorksheetImageIndex = 1;
        /// <summary>
        /// At most 12 key-column lines are built by FillSingleRangeInfoCaptions; when there are
        /// more columns, the last two lines are replaced by a marker and a total.
        /// </summary>
        private const int MAX_SHOWED_KEY_COLUMNS_COUNT = 0xC;

        /// <summary>
        /// The step panels are created lazily by the Get*Panel methods, so each field stays null
        /// until its page is first needed. ApplyDefaultSkinStyle checks each one for null before
        /// using it.
        /// </summary>
        private tsWelcome welcomeMainPanel;
        private tsSelectFirstRange firstRangePanel;
        private tsSelectSecondRange secondRangePanel;
        private tsKeyColumns keyColumnsPanel;
        private tsDisplayColumns displayColumnsPanel;
        private tsFinish finishPanel;
        private tsResultOptions resultOptionsPanel;
        /// <summary>
        /// Command bar panel, created only when the deferred acInitCommandBar message arrives.
        /// RefreshButtons and UpdateInfoPanelsState skip it while it is null.
        /// </summary>
        private pnlCommandBar bar1;

        /// <summary>
        /// License snapshot taken at construction and replaced by
        /// UpdateInfoPanelsState(AdxThreadInfo). The deferred initialization, the welcome panel and
        /// the command bar read it.
        /// </summary>
        private ThreadInfo storeThreadInfo;

        /// <summary>
        /// Master range after a run, shared as a static between Processdata, which sets it, and
        /// Execute, which selects its sheet after the dialog closes and then releases it. Dispose
        /// also releases it if it is still set.
        /// </summary>
        private static Range _baseRange;

        private System.ComponentModel.IContainer components;
        private XtraTabPage tsWelcome;
        private XtraTabPage tsSelectFirstRange;
        private PanelControl pnlCommand;
        private SimpleButton btnStop;
        private SimpleButton btnCancel;
        private SimpleButton btnNext;
        private SimpleButton btnBack;
        private SimpleButton btnFinish;
        private XtraTabPage tsSelectSecondRange;
        private XtraTabPage tsKeyColumns;
        private XtraTabPage tsDisplayColumns;
        private XtraTabPage tsResultOptions;
        private XtraTabPage tsFinish;
        private LabelControl AddinNameLabel;
        private PanelControl StepNamesPanel;
        private LabelControl FinishStepLabel;
        private LabelControl ResultOptionsStepLabel;
        private LabelControl DisplayColumnsStepLabel;
        private LabelControl KeyColumnsStepLabel;
        private LabelControl SelectSecondRangeStepLabel;
        private LabelControl SelectFirstRangeStepLabel;
        private LabelControl WelcomeStepLabel;
        private PanelControl CurrentStepIndicatorImagePanel;
        private PictureBox CurrentStepIndicatorImage;
        private PanelControl pnlMainLeft;
        private DevExpress.Utils.ImageCollection imlTreelistHeaderImages;
        internal XtraTabControl pcMain;
        private System.Windows.Forms.Panel pnlNavigation;

        /// <summary>
        /// True until the constructor finishes. pcMain_SelectedPageChanged checks it so that
        /// selecting the first-range page during construction does not call the panel's
        /// OnSelectedChange; InitializeUserObjetcs calls it later.
        /// </summary>
        private bool isCreating = true;
        /// <summary>
        /// Window handle captured on the UI thread in mtwWizard_Shown, so the posting threads never
        /// read the Handle property themselves.
        /// </summary>
        private IntPtr thisHandle = IntPtr.Zero;

        /// <summary>
        /// Builds the form for the given license state. It creates the controls, adds the tooltip
        /// images, sets ownership on Excel 15 and later, and applies the skin. It then maps each
        /// tab page to its step label, creates the options and the ActionProcess with column-name
        /// hooks, and selects the starting page.
        /// </summary>
        internal mtwWizard(AdxThreadInfo threadInfo) {
            this.storeThreadInfo = new ThreadInfo(threadInfo);
            // Done before InitializeComponent, ahead of any control creation; Execute registers
            // the same assembly too.
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            this.InitializeComponent();
            imlTreelistHeaderImages.InsertImage(TooltipRes.Tooltip_Info_11x11, "Tooltip_Info_11x11", typeof(TooltipRes), WorkbookImageIndex);
            imlTreelistHeaderImages.Images.SetKeyName(WorkbookImageIndex, "Tooltip_Info_11x11");
            imlTreelistHeaderImages.InsertImage(TooltipRes.Tooltip_Info_11x11_blue_theme, "Tooltip_Info_11x11_blue_theme", typeof(TooltipRes), WorksheetImageIndex);
            imlTreelistHeaderImages.Images.SetKeyName(WorksheetImageIndex, "Tooltip_Info_11x11_blue_theme");
            // On Excel 15 and later the wizard is made topmost and re-owned through
            // ChangeFormOwner. WndProc then toggles TopMost as the application gains or loses
            // activation, and FormClosed resets the owner.
            if ((int)adxExcelUtils.Application.appVersion >= 15) {
                this.TopMost = true;
                adxExcelUtils.ChangeFormOwner(this);
            } else {
                this.TopMost = false;
            }
            this.ApplyDefaultSkinStyle();
            // UserLookAndFeel.Default is shared across the process, so Dispose removes this
            // subscription; otherwise the global object would keep calling ApplyDefaultSkinStyle
            // on a disposed form.
            UserLookAndFeel.Default.StyleChanged += DefaultLookAndFeel_StyleChanged;
            // Maps every tab page to its label in the left step list; Wizard_RefreshCaption moves
            // the step indicator to the mapped label's vertical position.
            this.arrTabPageLabels = new Dictionary<XtraTabPage, Control> {
                { this.tsWelcome, this.WelcomeStepLabel },
                { this.tsSelectFirstRange, this.SelectFirstRangeStepLabel },
                { this.tsSelectSecondRange, this.SelectSecondRangeStepLabel},
                { this.tsKeyColumns, this.KeyColumnsStepLabel },
                { this.tsDisplayColumns, this.DisplayColumnsStepLabel },
                { this.tsResultOptions, this.ResultOptionsStepLabel },
                { this.tsFinish, this.FinishStepLabel },
            };
            // Captured after InitializeComponent set the caption, so it is the base text for every
            // step title built by GetFormattedWindowTitle.
            this.WizardWindowTitle = this.Text;
            this.Options = new AppOptions();
            this.ActionProcess = new ActionProcess(this.Options);
            this.sameNameColumns = new SameNameColumns();
            // Column-name changes in either source are forwarded to the key-columns and
            // display-columns panels. Those handlers create the panels if they do not exist yet.
            this.ActionProcess.FirstSource.AfterFillColumnNames += new AfterFillColumnNamesDelegate(this.SourceCTR_AfterFillColumnNames);
            this.ActionProcess.SecondSource.AfterFillColumnNames += new AfterFillColumnNamesDelegate(this.SecondSourceCTR_AfterFillColumnNames);
            // A registered and activated license, or an unactivated one with trial days left,
            // starts on the master-table page. Every other state starts on the welcome page.
            if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion) {
                this.GetFirstRangePanel();
                this.pcMain.SelectedTabPage = this.tsSelectFirstRange;
            } else if (!threadInfo.ActivatedVersion && threadInfo.TrialDays > 0) {
                this.GetFirstRangePanel();
                this.pcMain.SelectedTabPage = this.tsSelectFirstRange;
            } else {
                this.GetWelcomePanel();
                this.pcMain.SelectedTabPage = this.tsWelcome;
            }
            // Pending messages are pumped before the completion handler is attached and isCreating
            // is cleared.
            Application.DoEvents();
            // AfterFinish sets DialogResult, which ends ShowDialog in Execute.
            this.ActionProcess.AfterFinish += this.ActionProcess_AfterFinish;
            isCreating = false;
        }
        /// <summary>
        /// Static because the trial panel is created in Execute. It restores, through activeForm,
        /// the navigation bar and left panel that Execute hid, and does nothing once activeForm has
        /// been cleared.
        /// </summary>
        static void trialMessage_OnMessagePanelClosed(object sender, EventArgs e) {
            if (activeForm != null) {
                activeForm.pnlNavigation.Visible = true;
                activeForm.pnlMainLeft.Visible = true;
            }
        }

        #region Internal Properties
        /// <summary>
        /// The wizard currently shown by Execute, or null when none is open.
        /// </summary>
        internal static mtwWizard ActiveWizard {
            get {
                return activeForm;
            }
        }
        #endregion Internal Properties

        #region Private fields
        /// <summary>
        /// Set by Execute just before ShowDialog and cleared in its finally block. While it is
        /// non-null, a second Execute call returns false.
        /// </summary>
        private static mtwWizard activeForm;
        private readonly Dictionary<XtraTabPage, Control> arrTabPageLabels;
        #endregion Private fields

        #region Internal fields
        /// <summary>
        /// Its FirstSource and SecondSource hold the master and lookup ranges that the pages fill
        /// in; Processdata calls Run on it.
        /// </summary>
        internal readonly ActionProcess ActionProcess;
        /// <summary>
        /// User options; Processdata saves them before the run, including the user's choice in the
        /// backup prompt.
        /// </summary>
        public readonly AppOptions Options;
        internal readonly SameNameColumns sameNameColumns;
        #endregion Internal fields

        #region Private Methods
        /// <summary>
        /// Runs from WndProc when the acInitUserObjects message arrives, after the form is visible.
        /// It hides the tab headers and wires the buttons for the license state. It then tells the
        /// first-range panel it is selected when the license allows, refreshes buttons and caption,
        /// and records the active sheet as the master source sheet (null if that sheet is not a
        /// worksheet).
        /// </summary>
        private void InitializeUserObjetcs(ThreadInfo threadInfo) {
            this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            UpdateInfoPanelsState(threadInfo);
            // The two conditions differ on ActivatedVersion, so OnSelectedChange runs at most once
            // here. A copy that is neither activated nor has trial days left skips it.
            if (threadInfo.RegisteredVersion && threadInfo.ActivatedVersion) {
                this.GetFirstRangePanel().OnSelectedChange();
            }
            if (!threadInfo.ActivatedVersion && threadInfo.TrialDays > 0) {
                this.GetFirstRangePanel().OnSelectedChange();
            }
            this.RefreshButtons();
            this.Wizard_RefreshCaption(this.pcMain.SelectedTabPage);
            this.ActionProcess.FirstSource.RangeSheet = adxExcelUtils.Application.ActiveSheet as Worksheet;
        }

        /// <summary>
        /// Runs only on explicit disposal with a designer container. It detaches from the global
        /// style event, releases the static base range, then disposes the designer components.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                UserLookAndFeel.Default.StyleChanged -= DefaultLookAndFeel_StyleChanged;
                if (_baseRange != null)
                    Marshal.ReleaseComObject(_baseRange);
                _baseRange = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Picks the form background from a resource named after the current skin: for a skin named
        /// S the resource is S_wizard_big_bg. A missing resource yields null and leaves no
        /// background. It then restyles each panel created so far and, for the Metro skin, whitens
        /// the pages and lays out the navigation bar again.
        /// </summary>
        private void ApplyDefaultSkinStyle() {
            String skinName = UserLookAndFeel.Default.SkinName;
            String bgResourceName = String.Format("{0}_{1}", skinName, "wizard_big_bg");
            var bgImage = (Bitmap)Resources.ResourceManager.GetObject(bgResourceName, Resources.Culture);
            this.BackgroundImage = bgImage;
            if (this.welcomeMainPanel != null) {
                this.welcomeMainPanel.ApplyDefaultSkinStyle();
            }
            if (this.firstRangePanel != null) {
                this.firstRangePanel.ApplyDefaultSkinStyle();
            }
            if (this.secondRangePanel != null) {
                this.secondRangePanel.ApplyDefaultSkinStyle();
            }
            if (this.keyColumnsPanel != null) {
                this.keyColumnsPanel.ApplyDefaultSkinStyle();
            }
            if (this.displayColumnsPanel != null) {
                this.displayColumnsPanel.ApplyDefaultSkinStyle();
            }
            if (this.resultOptionsPanel != null) {
                this.resultOptionsPanel.ApplyDefaultSkinStyle();
            }
            if (this.finishPanel != null) {
                this.finishPanel.ApplyDefaultSkinStyle();
            }
            // Nothing here resets the page background colors, so the white set for Metro stays in
            // place after a later switch to another skin.
            if (UserLookAndFeel.Default.SkinName == ObroVik.AddIns.Common.XL.adxSkinXL.MetroSkin.SkinName) {
                foreach (XtraTabPage page in this.pcMain.TabPages) {
                    page.BackColor = Color.White;
                }
                this.ApplyMetroSkinStyle();
            }
        }

        /// <summary>
        /// Lets the shared Metro styling draw the navigation panel, using topLineOffset and a width
        /// 20 pixels narrower than pcMain. It then widens pcMain to the navigation panel's width
        /// and sets that panel's right padding to 1.
        /// </summary>
        private void ApplyMetroSkinStyle() {
            adxSkinXL.MetroSkin.ApplyWizardNavigationPanelApperance(this, topLineOffset, pcMain.Width - 20);
            pcMain.Width = pnlNavigation.Width;
            pnlNavigation.Padding = new Padding(
                pnlNavigation.Padding.Left,
                pnlNavigation.Padding.Top,
                1,
                pnlNavigation.Padding.Bottom
                );
        }

        /// <summary>
        /// Defers setup until the form is on screen. Two short-lived threads wait 150 ms and 200 ms
        /// and post WM_USERCOMMAND back to this window, so InitializeUserObjetcs and GetCommandBar
        /// run on the UI thread, normally in that order.
        /// </summary>
        private void mtwWizard_Shown(object sender, EventArgs e) {
            thisHandle = this.Handle;
            // The threads only call PostMessage, which queues the message and returns; all control
            // work happens when WndProc handles it.
            new Thread(() => {
                Thread.Sleep(150);
                WinAPI.PostMessage(thisHandle, WM_USERCOMMAND, (IntPtr)(int)AsyncCommand.acInitUserObjects, IntPtr.Zero);
            }).Start();
            new Thread(() => {
                Thread.Sleep(200);
                WinAPI.PostMessage(thisHandle, WM_USERCOMMAND, (IntPtr)(int)AsyncCommand.acInitCommandBar, IntPtr.Zero);
            }).Start();
        }

        /// <summary>
        /// Builds a new resource manager for this form type on each call and returns the named
        /// object, or null when no such resource exists.
        /// </summary>
        internal Object GetResource(String resourceName) {
            var res = new System.ComponentModel.ComponentResourceManager(this.GetType());
            return res.GetObject(resourceName);
        }

        /// <summary>
        /// Reapplies the skin-dependent background and panel styles whenever the global look and
        /// feel changes.
        /// </summary>
        private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e) {
            ApplyDefaultSkinStyle();
        }

        #endregion Private Methods

        #region Internal Methods
        internal bool KeyColumnsChanged {
            get; set;
        }

        #region IMessageFilter
        /// <summary>
        /// Handles the app-activation message and the private command message, then passes every
        /// message on to the base form.
        /// </summary>
        protected override void WndProc(ref Message msg) {
            switch (msg.Msg) {
                case WM_ACTIVATEAPP: {
                        // On Excel 15 and later, while the form is visible, it becomes topmost and
                        // is shown again when the application gains activation. It drops topmost
                        // when the application loses activation, so it does not stay above other
                        // programs.
                        if ((int)adxExcelUtils.Application.appVersion >= 15) {
                            bool value = (int)msg.WParam != 0;
                            if (base.Visible) {
                                if (value) {
                                    base.TopMost = true;
                                    base.Show();
                                } else {
                                    base.TopMost = false;
                                }
                            }
                        }
                    }
                    break;
                // Deferred commands posted from mtwWizard_Shown. WParam selects which setup step
                // runs, and any other value is ignored.
                case WM_USERCOMMAND: {
                        if (msg.WParam == (IntPtr)(int)AsyncCommand.acInitUserObjects) {
                            InitializeUserObjetcs(storeThreadInfo);
                        } else if (msg.WParam == (IntPtr)(int)AsyncCommand.acInitCommandBar) {
                            GetCommandBar();
                        }
                    }
                    break;
            }
            base.WndProc(ref msg);
        }
        #endregion IMessageFilter

        /// <summary>
        /// Called from outside with a fresh license object: stores a ThreadInfo snapshot of it,
        /// then refreshes panels and buttons from that snapshot.
        /// </summary>
        internal void UpdateInfoPanelsState(AdxThreadInfo info) {
            this.storeThreadInfo = new ThreadInfo(info);
            UpdateInfoPanelsState(this.storeThreadInfo);
        }

        /// <summary>
        /// Rewires Back, Next and Finish for the license. Handlers are detached first and
        /// reattached only for a registered and activated copy or one with at least one trial day;
        /// otherwise those three buttons are hidden and stay without handlers. The welcome panel
        /// and command bar are updated if they exist.
        /// </summary>
        private void UpdateInfoPanelsState(ThreadInfo info) {
            DisconnectButtonHandlers();
            if (this.welcomeMainPanel != null) {
                this.welcomeMainPanel.UpdateState(info);
            }
            if (info.RegisteredVersion && info.ActivatedVersion) {
                ConnectButtonHandlers();
            } else if (info.TrialDays >= 1) {
                ConnectButtonHandlers();
            } else {
                // Repeats the disconnect from the top of the method; RemoveAll leaves the fields
                // unchanged when no matching handler remains.
                DisconnectButtonHandlers();
                this.btnNext.Visible = false;
                this.btnBack.Visible = false;
                this.btnFinish.Visible = false;
            }
            if (this.bar1 != null) {
                this.bar1.UpdateState(info);
            }
        }

        /// <summary>
        /// Creates the welcome panel on first use with the stored license snapshot and adds it to
        /// its tab page; later calls return the same instance. The other Get*Panel methods follow
        /// the same pattern.
        /// </summary>
        private tsWelcome GetWelcomePanel() {
            if (this.welcomeMainPanel == null) {
                this.welcomeMainPanel = new tsWelcome(this, this.storeThreadInfo);
                this.tsWelcome.Controls.Add(this.welcomeMainPanel);
            }
            return this.welcomeMainPanel;
        }

        private void ShowWelcomePanel() {
            GetWelcomePanel();
            this.pcMain.SelectedTabPage = this.tsWelcome;
        }

        /// <summary>
        /// When the first- and second-range panels are first created, their edit control's button
        /// is also hooked to RangeInputbox_ButtonClick, so each panel gets that hook once.
        /// </summary>
        internal tsSelectFirstRange GetFirstRangePanel() {
            if (this.firstRangePanel == null) {
                this.firstRangePanel = new tsSelectFirstRange(this);
                this.firstRangePanel.EditRangeControl.ButtonClick += RangeInputbox_ButtonClick;
                this.tsSelectFirstRange.Controls.Add(this.firstRangePanel);
            }
            return this.firstRangePanel;
        }

        internal tsSelectSecondRange GetSecondRangePanel() {
            if (this.secondRangePanel == null) {
                this.secondRangePanel = new tsSelectSecondRange(this);
                this.secondRangePanel.EditRangeControl.ButtonClick += RangeInputbox_ButtonClick;
                this.tsSelectSecondRange.Controls.Add(this.secondRangePanel);
            }
            return this.secondRangePanel;
        }

        internal tsKeyColumns GetKeyColumnsPanel() {
            if (this.keyColumnsPanel == null) {
                this.keyColumnsPanel = new tsKeyColumns(this);
                this.tsKeyColumns.Controls.Add(this.keyColumnsPanel);
            }
            return this.keyColumnsPanel;
        }

        internal tsDisplayColumns GetDisplayColumnsPanel() {
            if (this.displayColumnsPanel == null) {
                this.displayColumnsPanel = new tsDisplayColumns(this);
                this.tsDisplayColumns.Controls.Add(this.displayColumnsPanel);
            }
            return this.displayColumnsPanel;
        }

        internal tsFinish GetFinishPanel() {
            if (this.finishPanel == null) {
                this.finishPanel = new tsFinish(this);
                this.tsFinish.Controls.Add(this.finishPanel);
            }
            return this.finishPanel;
        }

        internal tsResultOptions GetResultOptionsPanel() {
            if (this.resultOptionsPanel == null) {
                this.resultOptionsPanel = new tsResultOptions(this);
                this.tsResultOptions.Controls.Add(this.resultOptionsPanel);
            }
            return this.resultOptionsPanel;
        }

        /// <summary>
        /// Created on the acInitCommandBar message with the license snapshot and added to
        /// pnlCommand.
        /// </summary>
        internal pnlCommandBar GetCommandBar() {
            if (this.bar1 == null) {
                this.bar1 = new pnlCommandBar(this, storeThreadInfo);
                this.pnlCommand.Controls.Add(this.bar1);
            }
            return this.bar1;
        }
        #endregion Internal methods

        /// <summary>
        /// Private delegate slots behind the designer-wired Click handlers. The Click handlers
        /// invoke a slot only when it is non-null, so clearing the slots makes the buttons do
        /// nothing without touching the controls' own events.
        /// </summary>
        private EventHandler btnNextClickHandler;
        private EventHandler btnBackClickHandler;
        private EventHandler btnFinishClickHandler;

        /// <summary>
        /// Delegate.RemoveAll removes every entry with the same target and method, so the slots are
        /// cleared even if a handler was added more than once.
        /// </summary>
        private void DisconnectButtonHandlers() {
            btnNextClickHandler = (EventHandler)Delegate.RemoveAll(btnNextClickHandler, new EventHandler(this.internalNextClick));
            btnBackClickHandler = (EventHandler)Delegate.RemoveAll(btnBackClickHandler, new EventHandler(this.internalBackClick));
            btnFinishClickHandler = (EventHandler)Delegate.RemoveAll(btnFinishClickHandler, new EventHandler(this.internalFinishClick));
        }

        /// <summary>
        /// Disconnects first, so each slot ends up with exactly one handler however often this
        /// runs.
        /// </summary>
        private void ConnectButtonHandlers() {
            DisconnectButtonHandlers();
            btnNextClickHandler += this.internalNextClick;
            btnBackClickHandler += this.internalBackClick;
            btnFinishClickHandler += this.internalFinishClick;
        }

        /// <summary>
        /// Runs the merge when Finish is clicked. It rechecks the license, settles whether to back
        /// up the master sheet, saves the options, switches to the finish page and starts
        /// ActionProcess.
        /// </summary>
        private void Processdata() {
            // A fresh license check: a copy that is not both registered and activated, and has
            // fewer than one trial day, returns without doing anything.
            using (var thr = new AdxThreadInfo()) {
                if (!thr.RegisteredVersion || !thr.ActivatedVersion) {
                    if (thr.TrialDays < 1) {
                        return;
                    }
                }
            }
            try {
                bool copySheet = Options.WorkseetBackupCopy;
                // The backup prompt appears only when backups are off and AlwaysAskAboutBackup is
                // set. Cancel saves the options and stops, Yes makes a backup for this run, and
                // ticking the never-show-again box turns future prompts off.
                if (!copySheet && Options.AlwaysAskAboutBackup) {
                    bool NeverShowAgain = false;
                    var res = adxExcelWarnings.ShowBackupWarning(this, "Merge Tables Wizard", ref NeverShowAgain);
                    if (res == DialogResult.Cancel) {
                        this.Options.Save();
                        return;
                    } else {
                        Options.AlwaysAskAboutBackup = !NeverShowAgain;
                        copySheet = (res == DialogResult.Yes);
                    }
                }
                // Options are saved on every path that reaches the run, so the prompt settings
                // persist even if the run fails.
                this.Options.Save();
                if (copySheet) {
                    Worksheet backup_ws = null;
                    // The backup copies the worksheet of the master source's base range; the
                    // returned copy is not used further and is released.
                    var worksheet = ActionProcess.FirstSource.BaseRange.Worksheet;
                    backup_ws = BackupWorksheet(worksheet);
                    adxUtils.ReleaseComObject(worksheet);
                    adxUtils.ReleaseComObject(backup_ws);
                }
                // Switching pages raises SelectedPageChanging, whose result-options check can
                // cancel the move. The page is read back so the run starts only when the finish
                // page really became current.
                this.pcMain.SelectedTabPage = this.tsFinish;
                if (this.pcMain.SelectedTabPage != this.tsFinish) {
                    return;
                }
                // After Run, a non-null master base range is kept in _baseRange so that Execute
                // can bring its sheet forward.
                this.ActionProcess.Run();
                if (this.ActionProcess.FirstSource.BaseRange != null) {
                    _baseRange = this.ActionProcess.FirstSource.BaseRange;
                }
            } catch (EAdxExcelAddinAbortException) {
            } catch (EAdxExcelAddinWarning ex) {
                // Reached for warnings raised anywhere above. The abort exception from a declined
                // backup is swallowed silently by the clause before this one.
                MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.DialogResult = DialogResult.Cancel;
            } catch (Exception) {
                // Any other failure marks the dialog as cancelled and rethrows to the caller.
                this.DialogResult = DialogResult.Cancel;
                throw;
            }
        }

        /// <summary>
        /// Copies the sheet with After set to the sheet itself, so Excel places the copy
        /// immediately after it and Next returns the copy. If copying fails, the user chooses: OK
        /// continues without a backup by returning null, and anything else throws the abort
        /// exception that Processdata swallows.
        /// </summary>
        private Worksheet BackupWorksheet(_Worksheet worksheet) {
            try {
                worksheet.Copy(Type.Missing, worksheet);
                var copiedSheet = (Worksheet)worksheet.Next;
                return copiedSheet;
            } catch (Exception ex) {
                DialogResult dlgResult = MessageBox.Show(String.Format("Sorry, it is not possible to create a backup copy of the current worksheet.\n\r( {0} )\n\rDo you want to continue anyway?", ex.Message), "Merge Tables Wizard", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dlgResult != DialogResult.OK) {
                    throw new EAdxExcelAddinAbortException();
                }
                return null;
            }
        }

        /// <summary>
        /// Treats each page's TabIndex as its position in pcMain.TabPages and moves to the nearest
        /// later page whose PageVisible is set; if there is none, the page stays. For example, from
        /// index 3 with index 4 hidden, Next would land on index 5.
        /// </summary>
        private void GotoNextPage() {
            XtraTabPage nextPage = null;
            for (int i = pcMain.SelectedTabPage.TabIndex + 1; i < pcMain.TabPages.Count; i++) {
                if (pcMain.TabPages[i].PageVisible) {
                    nextPage = pcMain.TabPages[i];
                    break;
                }
            }
            if (nextPage != null && nextPage.TabIndex > pcMain.SelectedTabPage.TabIndex) {
                pcMain.SelectedTabPage = nextPage;
            }
        }

        /// <summary>
        /// Mirror of GotoNextPage: scans down toward index 0 for the nearest visible page.
        /// </summary>
        private void GotoPrevPage() {
            XtraTabPage prevPage = null;
            for (int i = pcMain.SelectedTabPage.TabIndex - 1; i >= 0; i--) {
                if (pcMain.TabPages[i].PageVisible) {
                    prevPage = pcMain.TabPages[i];
                    break;
                }
            }
            if ((prevPage != null) && prevPage.TabIndex < pcMain.SelectedTabPage.TabIndex) {
                pcMain.SelectedTabPage = prevPage;
            }
        }

        /// <summary>
        /// Resets the bar so Back, Next and Cancel are visible and enabled, then adjusts it for the
        /// current page. Back is disabled on the welcome page, Finish replaces Next on the
        /// result-options page, and only Stop remains on the finish page.
        /// </summary>
        private void RefreshButtons() {
            this.btnBack.Visible = true;
            this.btnBack.Enabled = true;

            this.btnNext.Visible = true;
            this.btnNext.Enabled = true;

            this.btnFinish.Visible = false;
            this.btnCancel.Visible = true;
            if (this.bar1 != null) {
                this.bar1.Visible = true;
            }
            this.btnStop.Visible = false;
            if (this.pcMain.SelectedTabPage == this.tsWelcome) {
                this.btnBack.Enabled = false;
                this.ActiveControl = this.btnNext;
            } else if (this.pcMain.SelectedTabPage == this.tsResultOptions) {
                this.btnNext.Enabled = false;
                this.btnNext.Visible = false;
                this.btnFinish.Enabled = true;
                this.btnFinish.Visible = true;
            } else if (this.pcMain.SelectedTabPage == this.tsFinish) {
                this.btnBack.Visible = false;
                this.btnNext.Visible = false;
                this.btnFinish.Visible = false;
                this.btnCancel.Visible = false;
                if (this.bar1 != null) {
                    this.bar1.Visible = false;
                }
                this.btnStop.Text = "Stop";
                this.btnStop.DialogResult = DialogResult.None;
                this.CancelButton = this.btnStop;
                this.btnStop.Visible = true;
            }
        }

        /// <summary>
        /// Calls the license object's Method2 with the product name, the help file path and the
        /// host name. It then rereads the license into a new snapshot and refreshes panels and
        /// buttons from it.
        /// </summary>
        internal void ActivateProduct() {
            using (var thr = new AdxThreadInfo()) {
                thr.AppObject.Method2("Merge Tables Wizard for Microsoft Excel", Consts.ProductHelpFilePath, "Excel");
                UpdateInfoPanelsState(new ThreadInfo(thr));
            }
            this.RefreshButtons();
        }

        /// <summary>
        /// Grows a range to the data around it. A non-null range is first checked: a workbook
        /// marked as final or a protected sheet raises a warning. The range is then expanded and
        /// trimmed to used data, keeping the input when that gives null. Inside a list object the
        /// result becomes the data body if the list has rows, else its top-left cell.
        /// </summary>
        internal Range AutoExpandRange(Range ARange) {
            Range ARes = null;
            if (ARange != null) {
                if (adxRangeUtils.IsFinal(ARange)) {
                    throw new EAdxExcelAddinWarning("Sorry, it's not possible to use the add-in on a workbook marked as final.\n\nTo unmark the book, go to\nFile -> Info -> Protect Workbook -> Mark as Final.");
                }
                CheckWorksheetIsProtected(ARange);
            }
            ARes = adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange, false));
            if (ARes == null)
                ARes = ARange;
            if (adxRangeUtils.HasListObject(ARes)) {
                object list = adxRangeUtils.GetListObject(ARes);
                if (adxListObjectUtils.GetListRowsCount(list) > 0) {
                    ARes = adxListObjectUtils.Get_DataBodyRange(list);
                } else {
                    ARes = (ARes.Cells[1, 1] as Range);
                }
            }
            return ARes;
        }

        /// <summary>
        /// Gets the range's worksheet and releases that COM reference after the check, even when
        /// the check throws.
        /// </summary>
        internal static void CheckWorksheetIsProtected(Range range) {
            Worksheet ws = range.Worksheet;
            try {
                CheckWorksheetIsProtected(ws);
            } finally {
                adxUtils.ReleaseComObject(ws);
            }
        }

        /// <summary>
        /// Throws a warning only when the sheet's contents are protected. The message names the
        /// ribbon path on Excel 12 and later and the menu path on older versions.
        /// </summary>
        internal static void CheckWorksheetIsProtected(Worksheet ws) {
            if (ws.ProtectContents) {
                throw new EAdxExcelAddinWarning((adxExcelUtils.Application.appVersion >= (float)xlVersion.xlVersion12) ? 
                    "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet." :
                    "You can not use the Merge Tables Wizard on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
            }
        }


        /// <summary>
        /// Entry point: validates Excel's state, creates the wizard for the license state and shows
        /// it modally. On success it brings the master sheet forward and shows the final message.
        /// Returns true only when the dialog closed with OK; warnings are shown and return false,
        /// and the form is disposed on every path.
        /// </summary>
        public static bool Execute(ADXAddinModule addinModule) {
            SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            mtwWizard theForm = null;
            try {
                bool success = false;
                // Only one wizard at a time: a call made while activeForm is set returns false.
                if (activeForm != null) {
                    return false;
                }
                // Proceeds only when Excel's main window (class XLMAIN) is in the foreground,
                // unless a debugger is attached.
                if (!Debugger.IsAttached && !string.Equals(WinAPI.GetClassName(WinAPI.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase)) {
                    return false;
                }
                if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, "Merge Tables Wizard", Consts.msgNotSupportedVersion)) {
                    return false;
                }
                // The checks run in order and the first failure ends the call. A non-worksheet
                // active sheet returns false quietly. Protection, a final workbook, grouped
                // sheets, a shared workbook or an unusable selection raise warnings, which the
                // catch below shows.
                if (!adxWorksheetUtils.IsWorksheet(adxExcelUtils.Application.ActiveSheet)) {
                    return false;
                }
                if (adxWorksheetUtils.IsProtected(adxExcelUtils.Application.ActiveSheet as Worksheet)) {
                    throw new EAdxExcelAddinWarning("Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet.");
                }
                if (adxWorksheetUtils.IsFinal(adxExcelUtils.Application.ActiveSheet as Worksheet)) {
                    throw new EAdxExcelAddinWarning("Sorry, it's not possible to use the add-in on a workbook marked as final.\n\nTo unmark the book, go to\nFile -> Info -> Protect Workbook -> Mark as Final.");
                }
                if (adxExcelUtils.Application.ActiveWindow != null && adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1) {
                    throw new EAdxExcelAddinWarning("Multiple sheets are selected in workbook \"" + adxExcelUtils.Application.ActiveWorkbook.Name + "\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.");
                }
                ActionProcess.CheckSharedWorkbook(adxExcelUtils.Application.ActiveWorkbook);
                CheckInputData();
                using (AdxThreadInfo thr = new AdxThreadInfo()) {
                    // Activated copies get the form directly, and unactivated copies with trial
                    // days left also get the trial message panel. Any other copy must accept the
                    // trial form first; otherwise Execute returns false.
                    if (thr.ActivatedVersion) {
                        theForm = new mtwWizard(thr);
                    } else if (!thr.ActivatedVersion && thr.TrialDays > 0) {
                        theForm = new mtwWizard(thr);
                        RegistryKey key = null;
                        try {
                            key = Registry.CurrentUser.CreateSubKey(@"Software\Add-in Express\Merge Tables Wizard for Excel");
                        } catch {
                            key = null;
                        }
                        // Trial run counter, read with a default of 1 and written back incremented
                        // as a DWORD. So the first run passes 1 to the panel and leaves 2 stored.
                        Int32 runCount = Convert.ToInt32(key.GetValue("CounterMTW", 1));
                        var message = new trialMessagePanel(runCount, thr.TrialDays, false, "https://www.vendor.example/go.php?to=mtw15ev02&label=");

                        // If the trial panel is visible, it fills the whole form and hides the
                        // navigation bar and step list until its closed event restores them.
                        if (message.Visible) {
                            theForm.pnlNavigation.Visible = false;
                            theForm.pnlMainLeft.Visible = false;
                            theForm.Controls.Add(message);
                            message.Dock = DockStyle.Fill;
                            message.BringToFront();
                            message.OnMessagePanelClosed += new EventHandler(trialMessage_OnMessagePanelClosed);
                        }
                        runCount++;
                        key.SetValue("CounterMTW", runCount, RegistryValueKind.DWord);
                    } else {
                        if (thr.ShowTrialForm() == DialogResult.OK) {
                            theForm = new mtwWizard(thr);
                        } else {
                            activeForm = null;
                            return false;
                        }
                    }
                }
                // Set before ShowDialog so the trial panel's static closed handler can reach this
                // form.
                activeForm = theForm;
                try {
                    // ShowDialog returns OK only when ActionProcess_AfterFinish reports success.
                    success = activeForm.ShowDialog() == DialogResult.OK;
                    if (success) {
                        // Selects the master sheet and activates its workbook so the result is in
                        // view. The static range is then released and cleared whether or not the
                        // selection worked.
                        if (_baseRange != null) {
                            try {
                                Worksheet ws = null;
                                Workbook wb = null;
                                if (_baseRange.Parent is Worksheet) {
                                    try {
                                        ws = _baseRange.Parent as Worksheet;
                                        ws.Select(Missing.Value);
                                        wb = ws.Parent as Workbook;
                                        wb.Activate();
                                    } finally {
                                        if (ws != null)
                                            Marshal.ReleaseComObject(ws);
                                        if (wb != null)
                                            Marshal.ReleaseComObject(wb);
                                    }
                                }
                            } finally {
                                if (_baseRange != null)
                                    Marshal.ReleaseComObject(_baseRange);
                                _baseRange = null;
                            }
                        }
                        // ActionProcess gives the final message as HTML; it is converted to plain
                        // text for a standard message box.
                        MessageBox.Show(MessageBoxHtml.GetTextFromHTML(activeForm.ActionProcess.GetFinalMessage()), "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return success;
                } finally {
                    // Runs after the dialog ends on every path. It clears the single-instance slot
                    // and returns Excel's find options, screen updating, interactivity and cursor
                    // to normal.
                    activeForm = null;
                    adxWorksheetUtils.ResetFindOptions(adxExcelUtils.Application.ActiveSheet as Worksheet);
                    adxExcelUtils.Application.ScreenUpdating = true;
                    if (!adxExcelUtils.Application.Interactive) {
                        adxExcelUtils.Application.Interactive = true;
                    }
                    adxExcelUtils.Application.Cursor = XlMousePointer.xlDefault;
                }
            } catch (EAdxExcelAddinAbortException) {
                // A declined backup or another abort returns false with no message.
                return false;
            } catch (EAdxExcelAddinWarning ex) {
                MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            } finally {
                // The form is disposed on every exit; on early returns before it was created,
                // theForm is still null and nothing is disposed.
                if (theForm != null) {
                    theForm.Dispose();
                    theForm = null;
                }
            }
        }

        /// <summary>
        /// Decides whether a trial start may proceed, returning false only when a shown trial form
        /// is not confirmed. With a registry key and trial days left: 3 days or fewer shows the
        /// special offer; 6 to 10 days shows it on every sixth call, counted in StartsCount; 4 or 5
        /// days shows the trial form. Above 10 days the trial form appears at most once per day,
        /// tracked in StartedDate.
        /// </summary>
        private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, RegistryKey key) {
            if (key != null && thr.TrialDays > 0) {
                if (thr.TrialDays <= topLineOffset) {
                    if (thr.TrialDays <= 3) {
                        specialOffer.Execute();
                    } else if (thr.TrialDays > 5) {
                        // Counter example: stored values 0 to 4 are incremented; at 5 the offer is
                        // shown and 0 is stored, so one call in six shows it.
                        Int32 startsCount = Convert.ToInt32(key.GetValue("StartsCount", 0));
                        if (startsCount >= 5) {
                            specialOffer.Execute();
                            startsCount = 0;
                        } else {
                            startsCount++;
                        }
                        key.SetValue("StartsCount", startsCount, RegistryValueKind.DWord);
                    } else {
                        if (thr.ShowTrialForm() == DialogResult.OK) {
                            return true;
                        } else {
                            return false;
                        }
                    }
                } else if (key.GetValue("StartedDate") == null || Convert.ToDateTime(key.GetValue("StartedDate", DateTime.Today), CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today) {
                    if (thr.ShowTrialForm() == DialogResult.OK) {
                        key.SetValue("StartedDate", DateTime.Today.ToString(CultureInfo.InvariantCulture.DateTimeFormat), RegistryValueKind.String);
                        return true;
                    } else {
                        return false;
                    }
                } else {
                    return true;
                }
            } else {
                // Without a registry key, or with no trial days left, the trial form alone
                // decides.
                if (thr.ShowTrialForm() == DialogResult.OK) {
                    return true;
                } else {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fails with a warning unless the active sheet is an unprotected worksheet and the current
        /// selection is a range with a current region. COM references are released and the cursor
        /// is set to the northwest arrow on every path.
        /// </summary>
        private static void CheckInputData() {
            Range Sel = null;
            Range CurReg = null;
            Worksheet ws = null;
            try {
                ws = (Worksheet)adxExcelUtils.Application.ActiveSheet;
                CheckWorksheetIsProtected(ws);
                try {
                    Sel = (Range)adxExcelUtils.Application.Selection;
                    CurReg = Sel.CurrentRegion;
                } catch {
                    throw new EAdxExcelAddinWarning("Merge Tables Wizard cannot process this selection!\nSelect a single cell within a data range and try again.");
                }
            } finally {
                adxUtils.ReleaseComObject(ws);
                adxUtils.ReleaseComObject(Sel);
                adxUtils.ReleaseComObject(CurReg);
                adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
            }
        }

        /// <summary>
        /// Computes where Excel's input box should appear, just below Ctrl. Screen pixels measured
        /// from Excel's XLDESK window are divided by DPI/72 to give points. At 96 DPI the factor is
        /// 4/3, so a control 400 pixels right of the desk's left edge gives a Left of 300.
        /// </summary>
        internal void CalcPosition(Control Ctrl, ref WinAPI.RECT R) {
            R.Left = 0;
            R.Right = 0;
            PointF vFactor = new PointF(1.0f, 1.0f);
            IntPtr hHandle = IntPtr.Zero;
            // If the XLDESK child is not found, R keeps Left and Right at 0 and Top as passed in,
            // so the offsets are measured from the screen origin.
            hHandle = WinAPI.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (hHandle != IntPtr.Zero) {
                WinAPI.GetWindowRect(hHandle, out R);
            }
            Graphics gr = Ctrl.CreateGraphics();
            try {
                vFactor.X = gr.DpiX / 72;
                vFactor.Y = gr.DpiY / 72;
            } finally {
                gr.Dispose();
            }
            WinAPI.RECT COrds;
            COrds = new WinAPI.RECT();
            WinAPI.GetWindowRect(Ctrl.Handle, out COrds);
            R.Left = Convert.ToInt32(Math.Truncate((COrds.Left - R.Left) / vFactor.X));
            // Top runs from the desk's top edge to 5 pixels below the control's bottom and is
            // scaled by the same factor.
            R.Top = Convert.ToInt32(Math.Truncate((COrds.Bottom - R.Top + 5) / vFactor.Y));
        }

        /// <summary>
        /// Shows Excel's range-picking input box under AUnderControl while the wizard is hidden,
        /// and writes the picked address back through ARangeAddress. Returns false when the user
        /// cancels; throws when the input box returns anything other than a range or false.
        /// </summary>
        internal bool ShowRangeSelectDialog( ref String ARangeAddress, Control AUnderControl, String AMessageText,
                                            bool AExternalAddress, bool ASelectCurrentRegion) {
            Object res;
            bool retVal = true;
            XlReferenceStyle refStyle = adxExcelUtils.Application.ReferenceStyle;
            var selectedRange = adxExcelUtils.Application.Selection as Range;
            CheckWorksheetIsProtected(selectedRange);
            // For the master table, an empty address is prefilled with the auto-expanded current
            // selection, so the user starts from a suggested table.
            if (ASelectCurrentRegion) {
                if (String.IsNullOrEmpty(ARangeAddress)) {
                    ARangeAddress = this.AutoExpandRange(selectedRange).get_AddressLocal(true, true, refStyle, false);
                }
            }
            adxExcelUtils.Application.Cursor = XlMousePointer.xlDefault;
            WinAPI.RECT T;
            T = new WinAPI.RECT();
            this.CalcPosition(AUnderControl, ref T);
            // The focused window is saved so focus can be restored after the input box closes.
            var activeWnd = WinAPI.GetFocus();
            System.Timers.Timer hideFormTimer = null;
            try {
                // A 50 ms timer, marshalled to this form's thread through SynchronizingObject,
                // polls the active window and hides the wizard once its class matches. InputBox
                // blocks until the user answers.
                hideFormTimer = new System.Timers.Timer(50);
                hideFormTimer.Elapsed += hideFormTimer_Elapsed;
                hideFormTimer.SynchronizingObject = this;
                hideFormTimer.Start();
                // Type 8 asks InputBox for a cell reference, so it returns a Range, or false on
                // cancel.
                res = adxExcelUtils.Application.InputBox(AMessageText, "Merge Tables Wizard for Microsoft Excel", ARangeAddress, T.Left, T.Top, Type.Missing, Type.Missing, 8);
            } finally {
                if (hideFormTimer != null) {
                    hideFormTimer.Dispose();
                }
                // On every path, even if InputBox threw, this re-shows the wizard, restores focus
                // and disables Excel's main window again.
                this.Visible = true;
                WinAPI.SetFocus(activeWnd);
                WinAPI.EnableWindow(adxExcelUtils.Application.MainWindowHandle, false);
                adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
            }
            if (res is Range) {
                Range ARange = res as Range;
                if (ARange != null) {
                    try {
                        // A range reporting zero rows and zero columns clears the address.
                        // Otherwise the absolute local address is taken, using the caller's choice
                        // about external references.
                        if (ARange.Rows.Count == 0 && ARange.Columns.Count == 0) {
                            ARangeAddress = "";
                        } else {
                            ARangeAddress = ARange.get_AddressLocal(true, true, refStyle, AExternalAddress, Type.Missing);
                        }
                    } finally {
                        adxUtils.ReleaseComObject(ARange);
                    }
                }
            } else {
                if ((res is bool) && (bool)res == false) {
                    retVal = false;
                } else {
                    throw new EAdxExcelAddinException("Application.InputBox has returned value of unexpected type.");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Polls until the active window's class name is bosa_sdm_XL9, then stops its own timer and
        /// hides the wizard, so the hide happens once per input box.
        /// </summary>
        private void hideFormTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            if (string.Equals(WinAPI.GetClassName(WinAPI.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase)) {
                (sender as System.Timers.Timer).Stop();
                this.Visible = false;
            }
        }

        #region Private Buttons handlers

        /// <summary>
        /// The real Next action, reached through btnNextClickHandler only while the license allows
        /// navigation.
        /// </summary>
        private void internalNextClick(object sender, EventArgs e) {
            this.GotoNextPage();
        }

        /// <summary>
        /// Designer-wired Click handler: forwards to whatever the slot holds and does nothing when
        /// it is empty; Back and Finish work the same way.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e) {
            if (this.btnNextClickHandler!= null)
                this.btnNextClickHandler(sender, e);
        }

        private void internalBackClick(object sender, EventArgs e) {
            this.GotoPrevPage();
        }

        private void btnBack_Click(object sender, EventArgs e) {
            if (this.btnBackClickHandler != null)
                this.btnBackClickHandler(sender, e);
        }

        /// <summary>
        /// Stop interrupts the running search only on the finish page. After a failed run,
        /// AfterFinish gives the button a Cancel result, so a click closes the dialog.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e) {
            if (this.pcMain.SelectedTabPage == this.tsFinish) {
                this.ActionProcess.InterruptSearch();
            }
        }

        /// <summary>
        /// Finish reaches Processdata through the license-gated slot.
        /// </summary>
        private void internalFinishClick(object sender, EventArgs e) {
            Processdata();
        }

        private void btnFinish_Click(object sender, EventArgs e) {
            if (this.btnFinishClickHandler != null)
                this.btnFinishClickHandler(sender, e);
        }
        #endregion Private Buttons handlers

        #region Internal help methods

        internal void ShowHelp() {
            adxHtmlHelp.ShowHelp("http://www.vendor.example/excel-lookup-tables/howto-merge-data.php?r1=view-help&r2=xl-merge-tables-excel");
        }

        /// <summary>
        /// Base title, taken from the form caption in the constructor.
        /// </summary>
        public string WizardWindowTitle {
            get; set;
        }

        /// <summary>
        /// Moves the step indicator next to the page's label, keeping its X position, then sets the
        /// window title. A page without a mapped label leaves the indicator where it is.
        /// </summary>
        private void Wizard_RefreshCaption(XtraTabPage ASelectedPage) {
            Control lbl;
            this.arrTabPageLabels.TryGetValue(ASelectedPage, out lbl);
            LabelControl tempTl = lbl as LabelControl;

            if (tempTl != null) {
                this.StepNamesPanel.SuspendLayout();
                this.CurrentStepIndicatorImage.Location = new Point(this.CurrentStepIndicatorImage.Location.X, tempTl.Location.Y);
                this.StepNamesPanel.ResumeLayout(false);
            }

            this.Text = this.GetFormattedWindowTitle(ASelectedPage);
        }

        /// <summary>
        /// Builds the title from the page's position. The welcome and finish pages show the plain
        /// base title, pages between welcome and result options add the page text, and result
        /// options adds "Final step". For example, with the designer caption, tsKeyColumns gives
        /// "Merge Two Tables: Step 3 of 5".
        /// </summary>
        private string GetFormattedWindowTitle(XtraTabPage tabPage) {
            string retValue = null;
            if (tabPage == this.tsWelcome) {
                retValue = string.Format("{0}", this.WizardWindowTitle);
            } else if (tabPage.TabIndex > this.tsWelcome.TabIndex && tabPage.TabIndex < this.tsResultOptions.TabIndex) {
                retValue = string.Format("{0}: {1}", this.WizardWindowTitle, tabPage.Text);
            } else if (tabPage == this.tsResultOptions) {
                retValue = string.Format("{0}: Final step", this.WizardWindowTitle);
            } else {
                retValue = string.Format("{0}", this.WizardWindowTitle);
            }
            return retValue;
        }

        internal string FillSingleRangeInfoCaptions(xlRange ARangeSource) {
            String resultTxt = "";
            List<xlColumnListItem> columnlist = new List<xlColumnListItem>(ARangeSource.RangeColumns.KeyColumns);
            List<String> keyColumnsList = new List<String>();
            int i;
            for (i = 0; i < columnlist.Count; i++) {
                if (i > MAX_SHOWED_KEY_COLUMNS_COUNT - 1) {
                    break;
                }
                keyColumnsList.Add(String.Format(" {0}. {1}", i + 1, columnlist[i].ColumnName));
            }
            if (columnlist.Count > MAX_SHOWED_KEY_COLUMNS_COUNT) {
                keyColumnsList[keyColumnsList.Count - 2] = "     ·····";
                keyColumnsList[keyColumnsList.Count - 1] = String.Format("TOTAL - {0} Columns", ARangeSource.RangeColumns.KeyColumns.Count);
            }
            StringBuilder sb = new StringBuilder();
            foreach (var column_name in keyColumnsList) {
                sb.AppendLine( column_name );
            }
            resultTxt = sb.ToString();
            return resultTxt;
        }
        #endregion

        #region Tab control evens navigation
        /// <summary>
        /// After a page becomes current, updates the caption and step indicator, creates the page's
        /// panel if needed and tells it that it was selected, then refreshes the buttons. The
        /// first-range panel is skipped while the form is being constructed.
        /// </summary>
        private void pcMain_SelectedPageChanged(object sender, TabPageChangedEventArgs e) {
            this.Wizard_RefreshCaption(e.Page);
            if (e.Page == this.tsWelcome) {
                GetWelcomePanel();
            } else if (e.Page == this.tsSelectFirstRange) {
                if (!isCreating)
                    this.GetFirstRangePanel().OnSelectedChange();
            } else if (e.Page == this.tsSelectSecondRange) {
                // Focus moves to the first tab stop on the page before the panel reacts; on the
                // result-options page it moves after the panel has updated.
                e.Page.SelectNextControl(null, true, true, false, true);
                this.GetSecondRangePanel().OnSelectedChange();
            } else if (e.Page == this.tsKeyColumns) {
                this.GetKeyColumnsPanel().OnSelectedChange();
            } else if (e.Page == this.tsDisplayColumns) {
                this.GetDisplayColumnsPanel().OnSelectedChange();
            } else if (e.Page == this.tsResultOptions) {
                this.GetResultOptionsPanel().OnSelectedChange();
                e.Page.SelectNextControl(null, true, true, false, true);
            } else if (e.Page == this.tsFinish) {
                this.GetFinishPanel().OnSelectedChange();
            }

            this.RefreshButtons();
        }

        /// <summary>
        /// Validates the page being left, but only when moving forward and never when leaving the
        /// welcome page; going back is always allowed. Any failure cancels the move, and add-in
        /// warnings are shown with focus on the control for the failed page.
        /// </summary>
        private void pcMain_SelectedPageChanging(object sender, TabPageChangingEventArgs e) {
            bool movingForward = e.Page.TabIndex > e.PrevPage.TabIndex;
            if (!movingForward) {
                return;
            }
            Control controlToFocus = null;
            try {
                if (e.PrevPage != this.tsWelcome) {
                    // Leaving the master-table page activates its sheet and takes the edit box
                    // text as the new address if it differs, marking the range as changed. It then
                    // validates the range and, if it changed, stores it as the base range and
                    // selects it in Excel.
                    if (e.PrevPage == this.tsSelectFirstRange) {
                        if (this.ActionProcess.FirstSource.RangeSheet != null) {
                            adxWorksheetUtils.Activate(ActionProcess.FirstSource.RangeSheet);
                        }
                        ButtonEdit editControl = this.GetFirstRangePanel().EditRangeControl;
                        if (!StrUtils.Equals(this.ActionProcess.FirstSource.RangeAddress, editControl.Text)) {
                            this.ActionProcess.FirstSource.RangeAddress = editControl.Text;
                            this.ActionProcess.FirstSource.RangeChanged = true;
                        }
                        controlToFocus = editControl;
                        Range AFirstRange = null;
                        try {
                            AFirstRange = adxRangeUtils.RangeByAddressLocal(ActionProcess.FirstSource.RangeAddress);
                            ActionProcess.ValidateSourceRange(AFirstRange);
                            if (this.ActionProcess.FirstSource.RangeChanged) {
                                this.ActionProcess.FirstSource.SetBaseRange(AFirstRange);
                                if (this.ActionProcess.FirstSource.BaseRange != null) {
                                    Worksheet wks = this.ActionProcess.FirstSource.BaseRange.Worksheet;
                                    if (wks != null) {
                                        wks.Select(Missing.Value);
                                        Marshal.ReleaseComObject(wks);
                                    }
                                    this.ActionProcess.FirstSource.BaseRange.Select();
                                }
                            }
                        } finally {
                            AFirstRange = null;
                            adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
                        }
                    } else if (e.PrevPage == this.tsSelectSecondRange) {
                        // The lookup, key-column and display-column panels validate themselves in
                        // OnSelectedChanging and throw to block the move.
                        this.GetSecondRangePanel().OnSelectedChanging();
                        controlToFocus = this.GetSecondRangePanel();
                    } else if (e.PrevPage == this.tsKeyColumns) {
                        CheckboxTreeList tmpTreeList = this.GetKeyColumnsPanel().KeyColumns;
                        controlToFocus = tmpTreeList;
                        this.GetKeyColumnsPanel().OnSelectedChanging();
                    } else if (e.PrevPage == this.tsDisplayColumns) {
                        TreeList tmpTreeList = this.GetDisplayColumnsPanel().DisplayColumns;
                        controlToFocus = tmpTreeList;
                        this.GetDisplayColumnsPanel().OnSelectedChanging();
                    } else if (e.PrevPage == this.tsResultOptions) {
                        // Leaving result options: if the master workbook is in Excel 97-2003
                        // compatibility mode, CanReferToRangeInFormula must accept the master and
                        // lookup data ranges; otherwise a warning asks the user to convert the
                        // workbook.
                        var ws = this.ActionProcess.FirstSource.DataRange.Worksheet;
                        var workBook = ws.Parent as Workbook;
                        if (adxWorkbookUtils.Excel8CompatibilityMode(workBook)) {
                            if (!adxRangeUtils.CanReferToRangeInFormula(this.ActionProcess.FirstSource.DataRange, ActionProcess.SecondSource.DataRange)) {
                                throw new EAdxExcelAddinWarning("Merge Tables Wizard can't process \"" + workBook.Name + "\" workbook that is created in an earlier version of Excel(97-2003).\n\nTo process this workbook, please:\n- Close the wizard;\n- Use File->Info->Convert in Excel menu to convert the workbook;\n- Run the wizard again.");
                            }
                        }
                        adxUtils.ReleaseComObject(workBook);
                        adxUtils.ReleaseComObject(ws);
                    }
                }
            } catch (EAdxExcelAddinException ex) {
                // Focuses the control for the failed page. An edit box gets its text selected, and
                // a tree list without a focused node gets its first node selected and focused.
                if (controlToFocus != null) {
                    this.ActiveControl = controlToFocus;
                    if (controlToFocus is ButtonEdit) {
                        ButtonEdit ctrlButtonEdit = controlToFocus as ButtonEdit;
                        ctrlButtonEdit.SelectAll();
                    } else if (controlToFocus is TreeList) {
                        TreeList ctrlTreeList = controlToFocus as TreeList;
                        if (ctrlTreeList.FocusedNode == null) {
                            ctrlTreeList.Nodes.FirstNode.Selected = true;
                            ctrlTreeList.FocusedNode = ctrlTreeList.Nodes.FirstNode;
                        }
                    }
                }
                e.Cancel = true;
                if (ex is EAdxExcelAddinWarning) {
                    MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else if (ex is EAdxExcelUtilsException && ((EAdxExcelUtilsException)ex).ErrorCode == 3) {
                    // Utility error code 3 is reported as an invalid range; other add-in errors
                    // propagate after the move is cancelled.
                    MessageBoxHtml.Show("Please select the valid range.", "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else {
                    throw;
                }
            } catch (Exception) {
                // Exceptions that are not add-in exceptions also cancel the move before
                // propagating.
                e.Cancel = true;
                throw;
            }
        }

        private void pcMain_Selected(object sender, TabPageEventArgs e) {
        }

        /// <summary>
        /// Handles the button on either range edit box. It picks the prompt and current-region
        /// behaviour for the master or lookup table and opens the input box. It then expands the
        /// picked range, selects it in Excel and writes its address back. Calling both getters
        /// creates the lookup panel if it does not exist yet.
        /// </summary>
        private void RangeInputbox_ButtonClick(object sender, ButtonPressedEventArgs e) {
            ButtonEdit editControl = sender as ButtonEdit;
            String SelectRangeAddress = String.Empty;
            String SelectRangeMessage = String.Empty;
            bool ExternalAddress = false;
            bool SelectCurrentRegion = true;

            SelectRangeAddress = editControl.Text;
            ButtonEdit firstRangeTemp = this.GetFirstRangePanel().EditRangeControl;
            ButtonEdit secondRangeTemp = this.GetSecondRangePanel().EditRangeControl;
            if (editControl == firstRangeTemp) {
                SelectRangeMessage = "Select the Master Table.\nIt should contain one block of contiguous cells and at least two rows.";
                ExternalAddress = false;
                SelectCurrentRegion = true;
            } else if (editControl == secondRangeTemp) {
                SelectRangeMessage = "Select the Lookup Table.\nIt should contain one block of contiguous cells.\nIt must not overlap the Master Table.";
                ExternalAddress = false;
                // The lookup table is not prefilled from the current region, unlike the master
                // table.
                SelectCurrentRegion = false;
            }
            Range r = null;
            try {
                if (this.ShowRangeSelectDialog(ref SelectRangeAddress, editControl, SelectRangeMessage, ExternalAddress, SelectCurrentRegion)) {
                    if (editControl == firstRangeTemp || editControl == secondRangeTemp) {
                        r = adxRangeUtils.RangeByAddressLocal(SelectRangeAddress);
                        r = this.AutoExpandRange(r);
                        adxRangeUtils.RangeSelect(r);
                        editControl.Text = r.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, ExternalAddress);
                    } else {
                        editControl.Text = SelectRangeAddress;
                    }
                    editControl.SelectAll();
                }
            } catch (EAdxExcelAddinException ex) {
                // Reported the same way as in pcMain_SelectedPageChanging: warnings are shown,
                // utility error code 3 is shown as an invalid range, and other errors are
                // rethrown. The picked range is released on every path.
                if (ex is EAdxExcelAddinWarning) {
                    MessageBoxHtml.Show(ex.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else if (ex is EAdxExcelUtilsException && ((EAdxExcelUtilsException)ex).ErrorCode == 3) {
                    MessageBoxHtml.Show("Please select the valid range.", "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                } else {
                    throw;
                }
            } finally {
                adxUtils.ReleaseComObject(r);
                r = null;
            }
        }

        /// <summary>
        /// Draws a dotted focus frame around the focused row, but only while the tree list has
        /// focus. The default cell is painted first, then 1-pixel, 50% hatch lines in the cell's
        /// back and fore colors. Every cell gets top and bottom lines; the first visible column
        /// gets a left line only when checkboxes are off, and the last column gets a right line.
        /// </summary>
        internal static void DrawRowFocusRecatngle(TreeList treeList, CustomDrawNodeCellEventArgs e) {
            if (treeList.FocusedNode != e.Node || !treeList.Focused) {
                return;
            }
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            treeList.Painter.DefaultPaintHelper.DrawNodeCell(e);
            using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50,
                                e.Appearance.BackColor,
                                e.Appearance.ForeColor)) {
                if (e.Column.VisibleIndex == 0 && !treeList.OptionsView.ShowCheckBoxes) {
                    g.FillRectangle(brush, new Rectangle(r.X, r.Y, 1, r.Height));
                }
                if (e.Column.VisibleIndex == treeList.Columns.Count - 1) {
                    g.FillRectangle(brush, new Rectangle(r.Right - 1, r.Y, 1, r.Height));
                }
                // The extra pixel of width makes the lines of adjacent cells join.
                g.FillRectangle(brush, new Rectangle(r.X, r.Y, r.Width + 1, 1));
                g.FillRectangle(brush, new Rectangle(r.X, r.Bottom - 1, r.Width + 1, 1));
            }
        }

        /// <summary>
        /// Focuses the column, opens its in-place editor, and drops down the list when that editor
        /// is a combo box.
        /// </summary>
        internal void ShowColumnComboboxPopup(TreeListColumn treeListColumn) {
            var treeList = treeListColumn.TreeList;
            treeList.FocusedColumn = treeListColumn;
            treeList.ShowEditor();
            var localTextEdit = treeList.ActiveEditor as ComboBoxEdit;
            if (localTextEdit != null) {
                localTextEdit.ShowPopup();
            }
        }
        #endregion

        #region AfterFinish
        /// <summary>
        /// Runs when ActionProcess finishes. Setting DialogResult on the modal form ends
        /// ShowDialog: OK on success and Cancel on failure, when Stop is also turned into a Close
        /// button holding the Cancel result.
        /// </summary>
        private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success) {
            // Pending messages are processed before the dialog result is set.
            Application.DoEvents();
            this.Cursor = Cursors.Default;
            if (Success) {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            } else {
                this.btnStop.Text = "&Close";
                this.btnStop.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.CancelButton = btnStop;
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
        #endregion AfterFinish

        #region SourceCTR_AfterFillColumnNames
        /// <summary>
        /// Master table columns changed: the key columns are refilled, and so are the display
        /// columns, whose master columns were the old ones. When only text changed, the
        /// display-columns list is repainted instead.
        /// </summary>
        private void SourceCTR_AfterFillColumnNames(Object Obj, bool AOnlyRefreshText) {
            this.GetKeyColumnsPanel().AfterFillColumnNames(AOnlyRefreshText);
            if (AOnlyRefreshText) {
                this.GetDisplayColumnsPanel().DisplayColumns.Refresh();
            } else {
                this.GetDisplayColumnsPanel().AfterFillColumnNames(false);
            }
        }
        #endregion SourceCTR_AfterFillColumnNames

        #region SecondSourceCTR_AfterFillColumnNames
        /// <summary>
        /// Lookup-table columns changed. A text-only change just repaints the key-column list;
        /// otherwise the display columns are refilled first, then FillSecondRange runs on the
        /// key-columns panel.
        /// </summary>
        private void SecondSourceCTR_AfterFillColumnNames(Object Obj, bool AOnlyRefreshText) {
            if (AOnlyRefreshText) {
                this.GetKeyColumnsPanel().KeyColumns.Refresh();
            } else {
                this.GetDisplayColumnsPanel().AfterFillColumnNames(AOnlyRefreshText);
                this.GetKeyColumnsPanel().FillSecondRange();
            }
        }
        #endregion SecondSourceCTR_AfterFillColumnNames
        /// <summary>
        /// When a combo box drops down with nothing selected, its first item is preselected.
        /// </summary>
        private void RepositoryItemComboBox_Popup(object sender, EventArgs e) {
            ComboBoxEdit comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit.SelectedIndex == -1) {
                comboBoxEdit.SelectedIndex = 0;
            }
        }

        private void mtwWizard_KeyDown(object sender, KeyEventArgs e) {
        }

        private void mtwWizard_FormClosing(object sender, FormClosingEventArgs e) {
        }

        /// <summary>
        /// Reverses the owner change made through ChangeFormOwner in the constructor.
        /// </summary>
        private void mtwWizard_FormClosed(object sender, FormClosedEventArgs e) {
            adxExcelUtils.ResetFormOwner(this);
        }

        private void mtwWizard_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// Custom-draws an item only when its state equals exactly Selected, using the tree list's
        /// focused-cell colors and a 2-pixel inset; Handled suppresses the default drawing. Any
        /// other state, including Selected combined with other flags, keeps the default drawing.
        /// </summary>
        internal static void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList) {
            if (e.State != DrawItemState.Selected) {
                return;
            }
            e.Cache.FillRectangle(new SolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);
            Rectangle r = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), r, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

        private void pnlNavigation_Paint(object sender, PaintEventArgs e) {
        }

        /// <summary>
        /// Designer-built layout. The seven pages are added in step order, and SelectedTabPage is
        /// set before the page events are hooked, so that assignment runs no wizard handler. Next
        /// and Finish share one position, as do Stop and Cancel, and RefreshButtons decides which
        /// of each pair is visible. Back and Next start disabled and Finish and Stop hidden; Next
        /// is the AcceptButton and Cancel the initial CancelButton.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mtwWizard));
            this.pcMain = new XtraTabControl();
            this.tsResultOptions = new XtraTabPage();
            this.tsWelcome = new XtraTabPage();
            this.tsSelectFirstRange = new XtraTabPage();
            this.tsSelectSecondRange = new XtraTabPage();
            this.tsKeyColumns = new XtraTabPage();
            this.tsDisplayColumns = new XtraTabPage();
            this.tsFinish = new XtraTabPage();
            this.pnlCommand = new PanelControl();
            this.imlTreelistHeaderImages = new DevExpress.Utils.ImageCollection(this.components);
            this.StepNamesPanel = new PanelControl();
            this.FinishStepLabel = new LabelControl();
            this.ResultOptionsStepLabel = new LabelControl();
            this.DisplayColumnsStepLabel = new LabelControl();
            this.KeyColumnsStepLabel = new LabelControl();
            this.SelectSecondRangeStepLabel = new LabelControl();
            this.SelectFirstRangeStepLabel = new LabelControl();
            this.WelcomeStepLabel = new LabelControl();
            this.CurrentStepIndicatorImagePanel = new PanelControl();
            this.CurrentStepIndicatorImage = new PictureBox();
            this.pnlMainLeft = new PanelControl();
            this.AddinNameLabel = new LabelControl();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.btnBack = new SimpleButton();
            this.btnStop = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.btnNext = new SimpleButton();
            this.btnFinish = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).BeginInit();
            this.pcMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlTreelistHeaderImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).BeginInit();
            this.StepNamesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).BeginInit();
            this.CurrentStepIndicatorImagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).BeginInit();
            this.pnlMainLeft.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            this.SuspendLayout();
            // 
            // pcMain
            // 
            this.pcMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pcMain.BorderStyle = BorderStyles.NoBorder;
            this.pcMain.BorderStylePage = BorderStyles.NoBorder;
            this.pcMain.HeaderOrientation = TabOrientation.Vertical;
            this.pcMain.Location = new Point(160, 9);
            this.pcMain.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.pcMain.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pcMain.MultiLine = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Name = "pcMain";
            this.pcMain.SelectedTabPage = this.tsResultOptions;
            this.pcMain.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.pcMain.Size = new Size(427, 367);
            this.pcMain.TabIndex = 0;
            this.pcMain.TabPages.AddRange(new XtraTabPage[] {
                this.tsWelcome,
                this.tsSelectFirstRange,
                this.tsSelectSecondRange,
                this.tsKeyColumns,
                this.tsDisplayColumns,
                this.tsResultOptions,
                this.tsFinish});
            this.pcMain.SelectedPageChanged += new TabPageChangedEventHandler(this.pcMain_SelectedPageChanged);
            this.pcMain.SelectedPageChanging += new TabPageChangingEventHandler(this.pcMain_SelectedPageChanging);
            // 
            // tsResultOptions
            // 
            this.tsResultOptions.Name = "tsResultOptions";
            this.tsResultOptions.Size = new Size(427, 367);
            this.tsResultOptions.Text = "Step 5 of 5";
            // 
            // tsWelcome
            // 
            this.tsWelcome.Name = "tsWelcome";
            this.tsWelcome.Size = new Size(427, 367);
            this.tsWelcome.Text = "Welcome";
            // 
            // tsSelectFirstRange
            // 
            this.tsSelectFirstRange.Name = "tsSelectFirstRange";
            this.tsSelectFirstRange.Size = new Size(427, 367);
            this.tsSelectFirstRange.Text = "Step 1 of 5";
            // 
            // tsSelectSecondRange
            // 
            this.tsSelectSecondRange.Name = "tsSelectSecondRange";
            this.tsSelectSecondRange.Size = new Size(427, 367);
            this.tsSelectSecondRange.Text = "Step 2 of 5";
            // 
            // tsKeyColumns
            // 
            this.tsKeyColumns.Name = "tsKeyColumns";
            this.tsKeyColumns.Size = new Size(427, 367);
            this.tsKeyColumns.Text = "Step 3 of 5";
            // 
            // tsDisplayColumns
            // 
            this.tsDisplayColumns.Name = "tsDisplayColumns";
            this.tsDisplayColumns.Size = new Size(427, 367);
            this.tsDisplayColumns.Text = "Step 4 of 5";
            // 
            // tsFinish
            // 
            this.tsFinish.Name = "tsFinish";
            this.tsFinish.Size = new Size(427, 367);
            this.tsFinish.Text = "Finish";
            // 
            // pnlCommand
            // 
            this.pnlCommand.Appearance.BackColor = Color.Transparent;
            this.pnlCommand.Appearance.Options.UseBackColor = true;
            this.pnlCommand.BorderStyle = BorderStyles.NoBorder;
            this.pnlCommand.Dock = DockStyle.Bottom;
            this.pnlCommand.Location = new Point(0, 377);
            this.pnlCommand.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.pnlCommand.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlCommand.Margin = new Padding(0);
            this.pnlCommand.Name = "pnlCommand";
            this.pnlCommand.Size = new Size(160, 45);
            this.pnlCommand.TabIndex = 1;
            // 
            // imlTreelistHeaderImages
            // 
            this.imlTreelistHeaderImages.ImageSize = new Size(11, 11);
            this.imlTreelistHeaderImages.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlTreelistHeaderImages.ImageStream")));
            // 
            // StepNamesPanel
            // 
            this.StepNamesPanel.Appearance.BackColor = Color.Transparent;
            this.StepNamesPanel.Appearance.Options.UseBackColor = true;
            this.StepNamesPanel.BorderStyle = BorderStyles.NoBorder;
            this.StepNamesPanel.Controls.Add(this.FinishStepLabel);
            this.StepNamesPanel.Controls.Add(this.ResultOptionsStepLabel);
            this.StepNamesPanel.Controls.Add(this.DisplayColumnsStepLabel);
            this.StepNamesPanel.Controls.Add(this.KeyColumnsStepLabel);
            this.StepNamesPanel.Controls.Add(this.SelectSecondRangeStepLabel);
            this.StepNamesPanel.Controls.Add(this.SelectFirstRangeStepLabel);
            this.StepNamesPanel.Controls.Add(this.WelcomeStepLabel);
            this.StepNamesPanel.Controls.Add(this.CurrentStepIndicatorImagePanel);
            this.StepNamesPanel.Location = new Point(15, 65);
            this.StepNamesPanel.LookAndFeel.Style = LookAndFeelStyle.Flat;
            this.StepNamesPanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.StepNamesPanel.Name = "StepNamesPanel";
            this.StepNamesPanel.Size = new Size(143, 216);
            this.StepNamesPanel.TabIndex = 16;
            // 
            // FinishStepLabel
            // 
            this.FinishStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.FinishStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.FinishStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.FinishStepLabel.Dock = DockStyle.Top;
            this.FinishStepLabel.Location = new Point(12, 180);
            this.FinishStepLabel.Name = "FinishStepLabel";
            this.FinishStepLabel.Size = new Size(131, 30);
            this.FinishStepLabel.TabIndex = 13;
            this.FinishStepLabel.Text = "Processing";
            // 
            // ResultOptionsStepLabel
            // 
            this.ResultOptionsStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.ResultOptionsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ResultOptionsStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.ResultOptionsStepLabel.Dock = DockStyle.Top;
            this.ResultOptionsStepLabel.Location = new Point(12, 150);
            this.ResultOptionsStepLabel.Name = "ResultOptionsStepLabel";
            this.ResultOptionsStepLabel.Size = new Size(131, 30);
            this.ResultOptionsStepLabel.TabIndex = 12;
            this.ResultOptionsStepLabel.Text = "Additional options";
            // 
            // DisplayColumnsStepLabel
            // 
            this.DisplayColumnsStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.DisplayColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.DisplayColumnsStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.DisplayColumnsStepLabel.Dock = DockStyle.Top;
            this.DisplayColumnsStepLabel.Location = new Point(12, 120);
            this.DisplayColumnsStepLabel.Name = "DisplayColumnsStepLabel";
            this.DisplayColumnsStepLabel.Size = new Size(131, 30);
            this.DisplayColumnsStepLabel.TabIndex = 11;
            this.DisplayColumnsStepLabel.Text = "Choose action";
            // 
            // KeyColumnsStepLabel
            // 
            this.KeyColumnsStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.KeyColumnsStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.KeyColumnsStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.KeyColumnsStepLabel.Dock = DockStyle.Top;
            this.KeyColumnsStepLabel.Location = new Point(12, 90);
            this.KeyColumnsStepLabel.Name = "KeyColumnsStepLabel";
            this.KeyColumnsStepLabel.Size = new Size(131, 30);
            this.KeyColumnsStepLabel.TabIndex = 10;
            this.KeyColumnsStepLabel.Text = "Select matching columns ";
            // 
            // SelectSecondRangeStepLabel
            // 
            this.SelectSecondRangeStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.SelectSecondRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectSecondRangeStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.SelectSecondRangeStepLabel.Dock = DockStyle.Top;
            this.SelectSecondRangeStepLabel.Location = new Point(12, 60);
            this.SelectSecondRangeStepLabel.Name = "SelectSecondRangeStepLabel";
            this.SelectSecondRangeStepLabel.Size = new Size(131, 30);
            this.SelectSecondRangeStepLabel.TabIndex = 9;
            this.SelectSecondRangeStepLabel.Text = "Select Lookup table";
            // 
            // SelectFirstRangeStepLabel
            // 
            this.SelectFirstRangeStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.SelectFirstRangeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectFirstRangeStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.SelectFirstRangeStepLabel.Dock = DockStyle.Top;
            this.SelectFirstRangeStepLabel.Location = new Point(12, 30);
            this.SelectFirstRangeStepLabel.Name = "SelectFirstRangeStepLabel";
            this.SelectFirstRangeStepLabel.Size = new Size(131, 30);
            this.SelectFirstRangeStepLabel.TabIndex = 8;
            this.SelectFirstRangeStepLabel.Text = "Select Master table";
            // 
            // WelcomeStepLabel
            // 
            this.WelcomeStepLabel.Appearance.ForeColor = Color.FromArgb(234, 239, 243);
            this.WelcomeStepLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.WelcomeStepLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.WelcomeStepLabel.Dock = DockStyle.Top;
            this.WelcomeStepLabel.Location = new Point(12, 0);
            this.WelcomeStepLabel.Name = "WelcomeStepLabel";
            this.WelcomeStepLabel.Size = new Size(131, 30);
            this.WelcomeStepLabel.TabIndex = 7;
            this.WelcomeStepLabel.Text = "Welcome";
            // 
            // CurrentStepIndicatorImagePanel
            // 
            this.CurrentStepIndicatorImagePanel.Appearance.BackColor = Color.Transparent;
            this.CurrentStepIndicatorImagePanel.Appearance.Options.UseBackColor = true;
            this.CurrentStepIndicatorImagePanel.BorderStyle = BorderStyles.NoBorder;
            this.CurrentStepIndicatorImagePanel.Controls.Add(this.CurrentStepIndicatorImage);
            this.CurrentStepIndicatorImagePanel.Dock = DockStyle.Left;
            this.CurrentStepIndicatorImagePanel.Location = new Point(0, 0);
            this.CurrentStepIndicatorImagePanel.Name = "CurrentStepIndicatorImagePanel";
            this.CurrentStepIndicatorImagePanel.Size = new Size(12, 216);
            this.CurrentStepIndicatorImagePanel.TabIndex = 0;
            // 
            // CurrentStepIndicatorImage
            // 
            this.CurrentStepIndicatorImage.Anchor = AnchorStyles.Right;
            this.CurrentStepIndicatorImage.Image = ((System.Drawing.Image)(resources.GetObject("CurrentStepIndicatorImage.Image")));
            this.CurrentStepIndicatorImage.Location = new Point(0, 0);
            this.CurrentStepIndicatorImage.Margin = new Padding(0);
            this.CurrentStepIndicatorImage.Name = "CurrentStepIndicatorImage";
            this.CurrentStepIndicatorImage.Size = new Size(10, 30);
            this.CurrentStepIndicatorImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.CurrentStepIndicatorImage.TabIndex = 6;
            this.CurrentStepIndicatorImage.TabStop = false;
            // 
            // pnlMainLeft
            // 
            this.pnlMainLeft.Appearance.BackColor = Color.Transparent;
            this.pnlMainLeft.Appearance.Options.UseBackColor = true;
            this.pnlMainLeft.BorderStyle = BorderStyles.NoBorder;
            this.pnlMainLeft.Controls.Add(this.pnlCommand);
            this.pnlMainLeft.Controls.Add(this.AddinNameLabel);
            this.pnlMainLeft.Controls.Add(this.StepNamesPanel);
            this.pnlMainLeft.Dock = DockStyle.Left;
            this.pnlMainLeft.Location = new Point(0, 0);
            this.pnlMainLeft.LookAndFeel.UseDefaultLookAndFeel = false;
            this.pnlMainLeft.Name = "pnlMainLeft";
            this.pnlMainLeft.Size = new Size(160, 422);
            this.pnlMainLeft.TabIndex = 18;
            // 
            // AddinNameLabel
            // 
            this.AddinNameLabel.Appearance.Font = new Font("Tahoma", 9F);
            this.AddinNameLabel.Appearance.ForeColor = Color.White;
            this.AddinNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.AddinNameLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.AddinNameLabel.Location = new Point(15, 19);
            this.AddinNameLabel.Name = "AddinNameLabel";
            this.AddinNameLabel.Size = new Size(139, 40);
            this.AddinNameLabel.TabIndex = 3;
            this.AddinNameLabel.Text = "Merge Tables Wizard\r\nfor Microsoft Excel";
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.BackColor = Color.Transparent;
            this.pnlNavigation.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlNavigation.Controls.Add(this.btnBack);
            this.pnlNavigation.Controls.Add(this.btnStop);
            this.pnlNavigation.Controls.Add(this.btnCancel);
            this.pnlNavigation.Controls.Add(this.btnNext);
            this.pnlNavigation.Controls.Add(this.btnFinish);
            this.pnlNavigation.Dock = DockStyle.Bottom;
            this.pnlNavigation.Location = new Point(160, 377);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Padding = new Padding(0, 0, 6, 0);
            this.pnlNavigation.Size = new Size(434, 45);
            this.pnlNavigation.TabIndex = 19;
            this.pnlNavigation.Paint += new PaintEventHandler(this.pnlNavigation_Paint);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBack.Enabled = false;
            this.btnBack.Location = new Point(187, 10);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(75, 25);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnStop.Location = new Point(350, 10);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(75, 25);
            this.btnStop.TabIndex = 3;
            this.btnStop.Text = "Stop";
            this.btnStop.Visible = false;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(350, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnNext.Enabled = false;
            this.btnNext.Location = new Point(263, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 25);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnFinish.Location = new Point(263, 10);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new Size(75, 25);
            this.btnFinish.TabIndex = 4;
            this.btnFinish.Text = "Finish";
            this.btnFinish.Visible = false;
            this.btnFinish.Click += new EventHandler(this.btnFinish_Click);
            // 
            // mtwWizard
            // 
            this.AcceptButton = this.btnNext;
            this.Appearance.BackColor = Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackgroundImageLayoutStore = ImageLayout.Stretch;
            this.BackgroundImageStore = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImageStore")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(594, 422);
            this.Controls.Add(this.pnlNavigation);
            this.Controls.Add(this.pcMain);
            this.Controls.Add(this.pnlMainLeft);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(494, 375);
            this.Name = "mtwWizard";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Merge Two Tables";
            this.FormClosing += new FormClosingEventHandler(this.mtwWizard_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.mtwWizard_FormClosed);
            this.Load += new EventHandler(this.mtwWizard_Load);
            this.Shown += new EventHandler(this.mtwWizard_Shown);
            this.KeyDown += new KeyEventHandler(this.mtwWizard_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pcMain)).EndInit();
            this.pcMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCommand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlTreelistHeaderImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StepNamesPanel)).EndInit();
            this.StepNamesPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImagePanel)).EndInit();
            this.CurrentStepIndicatorImagePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CurrentStepIndicatorImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMainLeft)).EndInit();
            this.pnlMainLeft.ResumeLayout(false);
            this.pnlNavigation.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
