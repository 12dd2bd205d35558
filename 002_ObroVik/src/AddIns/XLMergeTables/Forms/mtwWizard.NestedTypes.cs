/*
 * These are nested helper types of the mtwWizard form. ThemeColorHelper builds a palette of six
 * rows of ten colours and writes it into a DevExpress ColorPickEdit, together with ten fixed
 * standard colours. The palette comes from the active workbook's theme when one can be read, and
 * from a built-in table otherwise. ApplyThemeColors calls InitializeColors, which uses
 * GetThemeColor once per scheme colour and GetThemeColorForPalette once per palette cell, leaving
 * the result in the shared static Colors array that ApplyThemeColors then reads. The remaining
 * types are small value records and SameNameColumns, a case-insensitive map from master column
 * names to items of a lookup column list that UpdateNames rebuilds.
 */
namespace ObroVik.AddIns.XLMergeTables.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Common.XL;
    using ObroVik.AddIns.XLMergeTables.Actions;
    using ObroVik.AddIns.XLMergeTables.Main;
    using ObroVik.AddIns.XLMergeTables.Properties;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.Utils;

    using XL = Microsoft.Office.Interop.Excel;

    internal partial class mtwWizard : XtraForm
    {
        /// <summary>
        /// All members are static, and Colors is the one mutable buffer: each ApplyThemeColors call
        /// refills it and then reads it back into the picker.
        /// </summary>
        public static class ThemeColorHelper
        {
            /// <summary>
            /// Row 0 holds the base scheme colours and rows 1 to 5 hold the variants from
            /// GetThemeColorForPalette, whose range check matches this count.
            /// </summary>
            public const int ColorPaletteRowsCount = 6;

            /// <summary>
            /// Row-major buffer of six rows times the ten enum values, so 60 entries; palette row
            /// r, column c sits at index r * 10 + c, so row 2, column 4 is index 24.
            /// </summary>
            public static readonly Color[] Colors =
                new Color[ColorPaletteRowsCount * Enum.GetValues(typeof(ThemeColorSchemeIndex)).Length];

            /// <summary>
            /// Ten fixed colours written into the first row of the picker's standard-colour matrix,
            /// one per column.
            /// </summary>
            private static readonly ReadOnlyCollection<Color> DefaultStandardColors = Array.AsReadOnly(new[]
            {
                Color.DarkRed,
                Color.Red,
                Color.Orange,
                Color.Yellow,
                Color.LightGreen,
                Color.Green,
                Color.LightBlue,
                Color.Blue,
                Color.DarkBlue,
                Color.Purple,
            });

            /// <summary>
            /// Fallback when no theme is read: six rows of ten colours in the same row-major layout
            /// as Colors, copied over it whole.
            /// </summary>
            private static Color[] DefaultPaletteColors = new[]
            {
                Color.White, Color.Black, Color.FromArgb(231, 230, 230), Color.FromArgb(68, 84, 106), Color.FromArgb(91, 155, 213), Color.FromArgb(237, 125, 49), Color.FromArgb(165, 165, 165), Color.FromArgb(255, 192, 0), Color.FromArgb(68, 114, 196), Color.FromArgb(112, 173, 71),
                
                Color.FromArgb(242, 242, 242), Color.Gray, Color.FromArgb(208, 206, 206), Color.FromArgb(214, 220, 228), Color.FromArgb(221, 235, 247), Color.FromArgb(252, 228, 214), Color.FromArgb(237, 237, 237), Color.FromArgb(255, 242, 204), Color.FromArgb(217, 225, 242), Color.FromArgb(226, 239, 218),
                
                Color.FromArgb(217, 217, 217), Color.FromArgb(89, 89, 89), Color.FromArgb(174, 170, 170), Color.FromArgb(172, 185, 202), Color.FromArgb(189, 215, 238), Color.FromArgb(248, 203, 173), Color.FromArgb(219, 219, 219), Color.FromArgb(255, 230, 153), Color.FromArgb(180, 198, 231), Color.FromArgb(198, 224, 180),
                
                Color.FromArgb(191, 191, 191), Color.FromArgb(64, 64, 64), Color.FromArgb(117, 113, 113), Color.FromArgb(132, 151, 176), Color.FromArgb(155, 194, 230), Color.FromArgb(244, 176, 132), Color.FromArgb(201, 201, 201), Color.FromArgb(255, 217, 102), Color.FromArgb(142, 169, 219), Color.FromArgb(169, 208, 142),
                
                Color.FromArgb(166, 166, 166), Color.FromArgb(38, 38, 38), Color.FromArgb(58, 56, 56), Color.FromArgb(51, 63, 79), Color.FromArgb(47, 117, 181), Color.FromArgb(198, 89, 17), Color.FromArgb(123, 123, 123), Color.FromArgb(191, 143, 0), Color.FromArgb(48, 84, 150), Color.FromArgb(84, 130, 53),
                
                Color.Gray, Color.FromArgb(13, 13, 13), Color.FromArgb(22, 22, 22), Color.FromArgb(34, 43, 53), Color.FromArgb(31, 78, 120), Color.FromArgb(131, 60, 12), Color.FromArgb(82, 82, 82), Color.FromArgb(128, 96, 0), Color.FromArgb(32, 55, 100), Color.FromArgb(55, 86, 35),
            };

            /// <summary>
            /// Column order of every palette row. Light1 comes before Dark1 and Light2 before
            /// Dark2, unlike the enum order, so column 0 shows the Light1 entry.
            /// </summary>
            private static readonly ReadOnlyCollection<ThemeColorSchemeIndex> PaletteRowColorIndexes = Array.AsReadOnly(new[]
            {
                ThemeColorSchemeIndex.Light1,
                ThemeColorSchemeIndex.Dark1,
                ThemeColorSchemeIndex.Light2,
                ThemeColorSchemeIndex.Dark2,
                ThemeColorSchemeIndex.Accent1,
                ThemeColorSchemeIndex.Accent2,
                ThemeColorSchemeIndex.Accent3,
                ThemeColorSchemeIndex.Accent4,
                ThemeColorSchemeIndex.Accent5,
                ThemeColorSchemeIndex.Accent6,
            });

            /// <summary>
            /// Fills Colors from the active workbook's theme, or from DefaultPaletteColors when
            /// there is no active workbook or appVersion is below 12.
            /// </summary>
            private static void InitializeColors()
            {
                object themeObject = null;
                object themeColorScheme = null;
                XL.Workbook workbook = adxExcelUtils.Application.ActiveWorkbook;
                if (workbook != null && (int) adxExcelUtils.Application.appVersion >= 12)
                {
                    try
                    {
                        // Theme and ThemeColorScheme are read through late-bound reflection
                        // property gets on the COM objects, not through typed interop members.
                        themeObject = workbook.GetType().InvokeMember("Theme", BindingFlags.GetProperty, null, workbook, null);
                        themeColorScheme = themeObject.GetType().InvokeMember("ThemeColorScheme", BindingFlags.GetProperty, null, themeObject, null);

                        // Each of the ten scheme colours is fetched once and stored at its enum
                        // value's index, so the loops below reuse it for all six rows instead of
                        // asking Excel 60 times.
                        ThemeColorSchemeIndex[] themeColors = (ThemeColorSchemeIndex[]) Enum.GetValues(typeof (ThemeColorSchemeIndex));
                        Color[] themeColorScheme2 = new Color[themeColors.Length];
                        for (int i = 0; i < themeColors.Length; i++)
                        {
                            themeColorScheme2[i] = GetThemeColor(themeColorScheme, themeColors[i]);
                        }

                        int colorIndex = 0;
                        for (int paletteRowIndex = 0; paletteRowIndex < ColorPaletteRowsCount; paletteRowIndex++)
                        {
                            for (int rowColorIndex = 0; rowColorIndex < PaletteRowColorIndexes.Count; rowColorIndex++)
                            {

                                // The column's scheme entry is picked by its enum value;
                                // colorIndex advances row by row, giving the r * 10 + c layout of
                                // Colors.
                                Colors[colorIndex] = GetThemeColorForPalette(themeColorScheme2[(int) PaletteRowColorIndexes[rowColorIndex]], paletteRowIndex);
                                colorIndex++;
                            }
                        }
                    }
                    finally
                    {
                        // These releases run whether or not a reflection call threw; no exception
                        // is caught here, so one reaches the caller of ApplyThemeColors after
                        // cleanup.
                        adxUtils.ReleaseComObject(workbook);
                        adxUtils.ReleaseComObject(themeObject);
                        adxUtils.ReleaseComObject(themeColorScheme);
                    }
                }
                else
                {
                    //copy the default palette 
                    DefaultPaletteColors.CopyTo(Colors, 0);
                }
            }

            /// <summary>
            /// Refreshes Colors, then copies it row by row into the picker's theme matrix; the
            /// matrix must have no more than the 60 cells Colors holds, or indexing Colors fails.
            /// </summary>
            public static void ApplyThemeColors(ColorPickEdit colorPicker)
            {
                InitializeColors();

                ColorPickEditControl.Matrix<Color> matrix = colorPicker.Properties.ThemeColors;
                int colorIndex = 0;
                for (int paletteRowIndex = 0; paletteRowIndex < matrix.RowCount; paletteRowIndex++)
                {
                    for (int rowColorIndex = 0; rowColorIndex < matrix.ColumnCount; rowColorIndex++)
                    {
                        matrix[paletteRowIndex, rowColorIndex] = Colors[colorIndex];
                        colorIndex++;
                    }
                }

                // Only row 0 of the standard matrix is set, one DefaultStandardColors entry per
                // column, so its column count must not exceed ten.
                ColorPickEditControl.Matrix<Color> standartMatrix = colorPicker.Properties.StandardColors;
                for (int colorIndex2 = 0; colorIndex2 < standartMatrix.ColumnCount; colorIndex2++)
                {
                    standartMatrix[0, colorIndex2] = DefaultStandardColors[colorIndex2];
                }
            }

            /// <summary>
            /// Reads one scheme colour through late-bound calls: the enum value plus one is passed
            /// to the Colors method (Accent1, value 4, becomes 5), and the integer from the RGB
            /// property is converted with ColorTranslator.FromOle.
            /// </summary>
            private static Color GetThemeColor(object themeColorScheme, ThemeColorSchemeIndex themeColorIndex)
            {
                int index = ((int) themeColorIndex) + 1;
                object themecolor = themeColorScheme.GetType().InvokeMember("Colors", BindingFlags.InvokeMethod, null, themeColorScheme, new object[] {index});
                int rgb = (int) themecolor.GetType().InvokeMember("RGB", BindingFlags.GetProperty, null, themecolor, null);
                Color color = ColorTranslator.FromOle(rgb);
                return color;
            }

            /// <summary>
            /// Derives one palette cell from a scheme colour, and row 0 returns it unchanged. In
            /// rows 1 to 5, a colour whose GetBrightness is at most 0.7 is lightened in rows 1 to 3
            /// with shrinking ControlPaint.Light percentages and darkened in rows 4 and 5. A
            /// brighter colour goes through ControlPaint.Dark in every row. Pure black (brightness
            /// 0) and pure white (brightness 1) skip ControlPaint and get fixed greys.
            /// </summary>
            private static Color GetThemeColorForPalette(Color themecolor, int paletteRowIndex)
            {
                // Rows outside 0 to 5 throw, matching ColorPaletteRowsCount of six.
                if (paletteRowIndex < 0 || paletteRowIndex > 5)
                    throw new ArgumentOutOfRangeException("paletteRowIndex");

                if (paletteRowIndex == 0)
                    return themecolor;

                Color reloadcolor = themecolor;
                float bright = themecolor.GetBrightness();

                switch (paletteRowIndex)
                {
                    // Example: (68, 114, 196) has brightness (196 + 68) / 2 / 255 ≈ 0.52, which is
                    // at most 0.7, so it goes to ControlPaint.Light with 1.6; a white scheme
                    // colour has brightness 1 and gets (242, 242, 242).
                    case 1:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0f)
                            {
                                reloadcolor = Color.FromArgb(128, 128, 128);
                            }
                            else reloadcolor = ControlPaint.Light(themecolor, 1.6f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1f)
                            {
                                reloadcolor = Color.FromArgb(242, 242, 242);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, -0.36f);
                        }
                        break;
                    case 2:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0f)
                            {
                                reloadcolor = Color.FromArgb(89, 89, 89);
                            }
                            else reloadcolor = ControlPaint.Light(themecolor, 1.2f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1f)
                            {
                                reloadcolor = Color.FromArgb(217, 217, 217);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, -0.13f);
                        }
                        break;
                    case 3:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0f)
                            {
                                reloadcolor = Color.FromArgb(64, 64, 64);
                            }
                            else reloadcolor = ControlPaint.Light(themecolor, 0.8f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1f)
                            {
                                reloadcolor = Color.FromArgb(191, 191, 191);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, 0.25f);
                        }
                        break;
                    // From row 4 on, both branches call ControlPaint.Dark, so dark base colours
                    // get darker as well.
                    case 4:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0f)
                            {
                                reloadcolor = Color.FromArgb(38, 38, 38);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, -0.1342f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1f)
                            {
                                reloadcolor = Color.FromArgb(166, 166, 166);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, 0.63f);
                        }
                        break;
                    case 5:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0f)
                            {
                                reloadcolor = Color.FromArgb(13, 13, 13);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, 0.25f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1f)
                            {
                                reloadcolor = Color.FromArgb(128, 128, 128);
                            }
                            else reloadcolor = ControlPaint.Dark(themecolor, 0.86f);
                        }
                        break;
                }
                // The cases cover 1 to 5 and row 0 has already returned, so some branch has always
                // set reloadcolor by this point.
                return reloadcolor;
            }
        }

        /// <summary>
        /// Value bundle of four column tallies; as a struct it is copied on assignment, so changing
        /// a copy leaves the original unchanged.
        /// </summary>
        private struct ColumnsCountInfo
        {
            public int TotalColumns;
            public int UpdatedColumns;
            public int AddedColumns;
            public int MatchingColumns;
        }

        /// <summary>
        /// Order matters: InitializeColors sizes Colors from this enum's length, and GetThemeColor
        /// passes each value plus one to the theme's Colors method, so reordering or adding members
        /// changes which theme colour each entry reads.
        /// </summary>
        public enum ThemeColorSchemeIndex
        {
            Dark1,
            Light1,
            Dark2,
            Light2,
            Accent1,
            Accent2,
            Accent3,
            Accent4,
            Accent5,
            Accent6
        }

        /// <summary>
        /// Pairs an Excel Range with an address string; the two are set separately, and nothing
        /// here keeps them in step.
        /// </summary>
        private struct RangeRec
        {
            public XL.Range Range { get; set; }
            public string RangeAddress { get; set; }
        }

        /// <summary>
        /// Holds the master column names that also resolve in a lookup column list, each mapped to
        /// that lookup list's item.
        /// </summary>
        private class SameNameColumns
        {
            public readonly Dictionary<string, xlColumnListItem> Columns;

            public bool IsEmpty
            {
                get { return Columns.Count == 0; }
            }

            public SameNameColumns()
            {
                // OrdinalIgnoreCase makes NameExists and UpdateNames treat names that differ only
                // by case, such as ID and id, as one key.
                Columns = new Dictionary<string, xlColumnListItem>(StringComparer.OrdinalIgnoreCase);
            }

            public bool NameExists(string columnName)
            {
                return Columns.ContainsKey(columnName);
            }

            /// <summary>
            /// This rebuilds the set from scratch on each call. Master names that differ only by
            /// case map to one key, and the first of them is kept.
            /// </summary>
            public void UpdateNames(xlColumnList masterColumns, xlColumnList lookupColumNames)
            {
                // Clearing first drops entries from an earlier call whose names no longer match.
                Columns.Clear();

                string columnName;
                xlColumnListItem columnListItem;
                foreach (xlColumnListItem masterColumn in masterColumns)
                {
                    columnName = masterColumn.ColumnName;

                    // The key is the master spelling but the value is the lookup list's item; a
                    // null result from the lookup skips that master column.
                    columnListItem = lookupColumNames[columnName];
                    if (columnListItem != null && !Columns.ContainsKey(columnName))
                        Columns.Add(columnName, columnListItem);
                }
            }
        }

    }
}
