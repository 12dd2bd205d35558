extern alias part001;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelHost;
using Microsoft.Win32;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using P1 = part001::ObroVik.AddIns.XLMergeTables;

namespace MergeTables.Tests.Part001
{
    /// <summary>The wizard's Finish: ActionProcess.Run with the choices the steps make.</summary>
    public class MergeTests : IDisposable
    {
        const string Backup = "Merge Backup";
        /// <summary>
        /// ToOle gives the colour as Excel's Interior.Color reports it. It is held as a double
        /// because Fills converts every cell's colour to double, and Assert.Equal on double[]
        /// compares element by element.
        /// </summary>
        static readonly double SkyBlue = ColorTranslator.ToOle(Color.SkyBlue);
        /// <summary>
        /// The fill read back from cells that the merge does not colour, such as the header,
        /// unmatched and new rows.
        /// </summary>
        static readonly double NoFill = 16777215;

        /// <summary>
        /// Texts of every message box shown during a merge, collected by Messages.Handler in Merge;
        /// each test asserts the whole list.
        /// </summary>
        readonly List<string> messages = new List<string>();
        Excel.Application app;

        public MergeTests()
        {
            // xUnit builds a new instance for each test, so every test starts from the first-start
            // defaults.
            ResetOptions();
        }

        /// <summary>Excel saves the options on closing: no test leaves its choices behind.</summary>
        public void Dispose()
        {
            ResetOptions();
        }

        [Fact]
        public void FinishWritesTheMergeIntoTheSheetAndReportsIt()
        {
            Merge(TestWorkbook.MainAndLookup(), "ID", new[] { "Price" }, new[] { "Stock" }, () => { }, () =>
            {
                AssertRows("Main",
                    new object[] { "ID", "Name", "Price", "Stock", "MTW Status" },
                    new object[] { 1.0, "Apple", 1.2, 10.0, "Updated Row" },
                    new object[] { 2.0, "Pear", 3.5, null, "Row is not present in Lookup Table" },
                    new object[] { 3.0, "Plum", 2.5, 7.0, "Updated Row" },
                    new object[] { 4.0, null, 9.9, 1.0, "New Row. Row is not present in Lookup Table" });
                // Column C is Price. Only the cells the lookup overwrote (Apple in row 2, Plum in
                // row 4) take the updated-values colour; the header, the unmatched row and the new
                // row keep no fill.
                Assert.Equal(new[] { NoFill, SkyBlue, NoFill, SkyBlue, NoFill }, Fills("Main", "C1:C5"));
                // The backup holds the main table as it was before the run: no Stock or status
                // column and no new row.
                AssertRows(Backup,
                    new object[] { "ID", "Name", "Price" },
                    new object[] { 1.0, "Apple", null },
                    new object[] { 2.0, "Pear", 3.5 },
                    new object[] { 3.0, "Plum", null });
                // Lines in order: matched rows out of the main table's rows, updated columns,
                // added columns (Stock and the status column make 2), new rows.
                Assert.Equal(new[] { "2 rows of 3 matched.\n1 column updated.\n2 columns added.\n1 new row added." }, messages);
            });
        }

        [Fact]
        public void OptionsChosenInOneRunAreLoadedInTheNext()
        {
            P1.Options options = P1.Options.Instance;
            var excel = new Excel.ApplicationClass();
            // Cancels the licence form that the first workbook activation shows.
            AdxHelper.FormsManager.DialogHandler = form => DialogResult.Cancel;
            try
            {
                ADXAddinModule module = Host.Load(typeof(P1.AddinModule), excel, TestWorkbook.MainAndLookup());
                options.CaseSensitiveMatch = true;
                options.AddDuplicateRows = true;
                options.AddStatusColumn = false;
                options.UpdatedValuesColor = Color.Gold;
                // Closing Excel is what saves the options to the registry.
                Host.Close(module, excel);
            }
            finally
            {
                AdxHelper.FormsManager.DialogHandler = null;
            }

            // The next start loads the options anew.
            options.CaseSensitiveMatch = false;
            options.AddDuplicateRows = false;
            options.AddStatusColumn = true;
            options.UpdatedValuesColor = Color.SkyBlue;
            // Every value above was set back to its first-start value, so each assert below passes
            // only if Load read what Close saved.
            options.Load();
            Assert.True(options.CaseSensitiveMatch);
            Assert.True(options.AddDuplicateRows);
            Assert.False(options.AddStatusColumn);
            // Compared as ARGB because a colour read back is not a named Color, and Color equality
            // also compares the name.
            Assert.Equal(Color.Gold.ToArgb(), options.UpdatedValuesColor.ToArgb());
        }

        [Fact]
        public void KeysMatchIgnoringCaseUnlessTheMatchIsCaseSensitive()
        {
            // A factory, because each Merge needs a fresh file.
            Func<string> book = () => TestWorkbook.Create(
                ("Main", new object[,] { { "Code", "Qty" }, { "ab", 1 }, { " Cd ", 2 } }),
                ("Lookup", new object[,] { { "Code", "Qty" }, { "AB", 5 }, { "cd", 6 } }));
            // Without new rows and the status column, Main keeps its two columns, and AssertRows
            // checks the full width.
            Action noNewRowsOrStatus = () =>
            {
                P1.Options.Instance.AddNewRowsToTheEnd = false;
                P1.Options.Instance.AddStatusColumn = false;
            };

            Merge(book(), "Code", new[] { "Qty" }, new string[0], noNewRowsOrStatus, () =>
            {
                // " Cd " matched "cd": the match ignored the spaces around the key as well as the
                // case.
                AssertRows("Main", new object[] { "Code", "Qty" }, new object[] { "ab", 5.0 }, new object[] { " Cd ", 6.0 });
                Assert.Equal("2 rows of 2 matched.\n1 column updated.", messages.Single());
            });

            // Nothing matches, so nothing changes and the backup sheet is removed again.
            Merge(book(), "Code", new[] { "Qty" }, new string[0], () =>
            {
                noNewRowsOrStatus();
                P1.Options.Instance.CaseSensitiveMatch = true;
            }, () =>
            {
                AssertRows("Main", new object[] { "Code", "Qty" }, new object[] { "ab", 1.0 }, new object[] { " Cd ", 2.0 });
                Assert.DoesNotContain(Backup, SheetNames());
                // With nothing updated, the message stops after the match count.
                Assert.Equal("0 rows of 2 matched.", messages.Single());
            });
        }

        [Fact]
        public void DuplicateMatchesGoNextToTheirRowOrToTheEnd()
        {
            Func<string> book = () => TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name" }, { 1, "A" }, { 2, "B" }, { 3, "C" } }),
                ("Lookup", new object[,] { { "ID", "Qty" }, { 1, 10 }, { 2, 20 }, { 1, 11 }, { 2, 21 } }));
            // ID 3 has no lookup row. Each ID with a second lookup row gets a "Duplicate Row"
            // holding only the key and the Qty.
            object[] header = { "ID", "Name", "Qty", "MTW Status" };
            object[] a = { 1.0, "A", 10.0, "Row is present in Lookup Table" }, a2 = { 1.0, null, 11.0, "Duplicate Row" };
            object[] b = { 2.0, "B", 20.0, "Row is present in Lookup Table" }, b2 = { 2.0, null, 21.0, "Duplicate Row" };
            object[] c = { 3.0, "C", null, "Row is not present in Lookup Table" };

            Merge(book(), "ID", new string[0], new[] { "Qty" }, () => P1.Options.Instance.AddDuplicateRows = true, () =>
            {
                AssertRows("Main", header, a, a2, b, b2, c);
                // The two duplicate rows are counted as new rows.
                Assert.EndsWith("2 new rows added.", messages.Single());
            });

            Merge(book(), "ID", new string[0], new[] { "Qty" }, () =>
            {
                P1.Options.Instance.AddDuplicateRows = true;
                P1.Options.Instance.AddDuplicateRowsToTheEnd = true;
            }, () => AssertRows("Main", header, a, b, c, a2, b2));
        }

        [Fact]
        public void NonMatchingRowsAreInsertedBelowTheTableSkippingBlankOnes()
        {
            // A note under the table is data outside it: the options step warns, and the new rows
            // push the note down instead of overwriting it.
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Price" }, { 1, 2.0 }, { 2, 3.0 }, { null, null }, { "note", null } }),
                ("Lookup", new object[,] { { "ID", "Price", "Remark" }, { 2, 4.0, null }, { 5, 6.0, null }, { null, null, "blank" }, { 7, 8.0, null } }));
            Merge(path, "ID", new[] { "Price" }, new string[0], () =>
            {
                // True here because the note lies below the table. Merge calls Run directly, so no
                // warning is shown.
                Assert.True(P1.ActionProcess.Instance.CheckOutsideData());
                P1.Options.Instance.AddStatusColumn = false;
            }, () =>
            {
                // IDs 5 and 7 are inserted under the table. The lookup row with a blank ID is
                // skipped although its Remark has a value, and the empty row and the note move
                // down by two.
                AssertRows("Main",
                    new object[] { "ID", "Price" },
                    new object[] { 1.0, 2.0 },
                    new object[] { 2.0, 4.0 },
                    new object[] { 5.0, 6.0 },
                    new object[] { 7.0, 8.0 },
                    new object[] { null, null },
                    new object[] { "note", null });
                // "of 2": the main table ends at the empty row, so the note is not one of its
                // rows.
                Assert.Equal("1 row of 2 matched.\n1 column updated.\n2 new rows added.", messages.Single());
            });
        }

        [Fact]
        public void UpdatesOnlyEmptyCellsOrOnlyWithLookupData()
        {
            Func<string> book = () => TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Price" }, { 1, 5.0 }, { 2, null }, { 3, 7.0 } }),
                ("Lookup", new object[,] { { "ID", "Price", "Stock" }, { 1, 1.5, 1 }, { 2, 2.5, 1 }, { 3, null, 1 } }));
            Action plain = () => P1.Options.Instance.AddStatusColumn = false;

            Merge(book(), "ID", new[] { "Price" }, new string[0], () =>
            {
                plain();
                P1.Options.Instance.UpdateOnlyEmptyCells = true;
            }, () =>
            {
                // Only ID 2's empty Price was filled, and only that cell is coloured.
                AssertRows("Main", new object[] { "ID", "Price" }, new object[] { 1.0, 5.0 }, new object[] { 2.0, 2.5 }, new object[] { 3.0, 7.0 });
                Assert.Equal(new[] { NoFill, SkyBlue, NoFill }, Fills("Main", "B2:B4"));
            });

            Merge(book(), "ID", new[] { "Price" }, new string[0], () =>
            {
                plain();
                P1.Options.Instance.UpdateIfLookupContainsData = true;
            }, () => AssertRows("Main", new object[] { "ID", "Price" }, new object[] { 1.0, 1.5 }, new object[] { 2.0, 2.5 }, new object[] { 3.0, 7.0 }));
        }

        [Fact]
        public void AFilteredTableMergesItsVisibleRowsAndKeepsItsFilter()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Region" }, { 1, "North" }, { 2, "South" }, { 3, "North" } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 1, 10 }, { 2, 20 }, { 3, 30 } }));
            Merge(path, "ID", new string[0], new[] { "Price" }, () =>
            {
                P1.Options.Instance.AddNewRowsToTheEnd = false;
                P1.Options.Instance.AddStatusColumn = false;
            }, () =>
            {
                // The South row, hidden by the filter, gets no Price. "2 of 2" counts only the
                // visible rows.
                AssertRows("Main",
                    new object[] { "ID", "Region", "Price" },
                    new object[] { 1.0, "North", 10.0 },
                    new object[] { 2.0, "South", null },
                    new object[] { 3.0, "North", 30.0 });
                Excel.Worksheet main = Sheet("Main");
                Assert.True((bool)main.Rows[3].Hidden);
                Assert.False((bool)main.Rows[4].Hidden);
                // The filter is still on the second column after Price was added to the right.
                Assert.Equal("=North", main.AutoFilter.Filters[2].Criteria1);
                Assert.Equal("2 rows of 2 matched.\n1 column added.", messages.Single());
            }, sheet => sheet.Range["A1"].AutoFilter(2, "=North"));
        }

        [Fact]
        public void ATableOfOverAThousandRowsMergesBehindTheProgressDialog()
        {
            var main = new object[1002, 2];
            main[0, 0] = "ID";
            main[0, 1] = "Price";
            // ID i sits in sheet row i+1, so ID 7 is in B8 and ID 1001 in B1002.
            for (int i = 1; i <= 1001; i++)
                main[i, 0] = i;
            string path = TestWorkbook.Create(("Main", main), ("Lookup", new object[,] { { "ID", "Price" }, { 7, 1.5 }, { 1001, 2.5 } }));
            Merge(path, "ID", new[] { "Price" }, new string[0], () => { }, () =>
            {
                Assert.Equal(1.5, Value("Main", "B8"));
                Assert.Equal(2.5, Value("Main", "B1002"));
                Assert.Null(Value("Main", "B9"));
                Assert.Equal("Updated Row", Value("Main", "C1002"));
                // 1001 data rows, 2 of them matched. The status column is the one added column.
                Assert.Equal("2 rows of 1001 matched.\n1 column updated.\n1 column added.", messages.Single());
            });
        }

        /// <summary>Excel starts with the workbook (the buy-now check refuses), the main table is
        /// picked from the selection on its first sheet, the lookup table from the sheet "Lookup";
        /// then the key, update and add columns are chosen as the wizard's steps choose them, the
        /// options set, and Finish runs the merge.</summary>
        void Merge(string path, string key, string[] update, string[] add, Action options, Action check, Action<Excel.Worksheet> prepare = null)
        {
            // Defaults first, so only what the test's options action changes applies.
            ResetOptions();
            messages.Clear();
            // Answers the licence form shown when the workbook opens.
            AdxHelper.FormsManager.DialogHandler = form => DialogResult.Cancel;
            Messages.Handler = info => { messages.Add(info.Text); return DialogResult.OK; };
            var excel = new Excel.ApplicationClass();
            app = excel;
            ADXAddinModule module = null;
            P1.ActionProcess process = P1.ActionProcess.Instance;
            try
            {
                module = Host.Load(typeof(P1.AddinModule), excel, path);
                if (prepare != null)
                    prepare(Sheet("Main"));
                // Drops the messages shown while loading and preparing, so check sees only the
                // merge's.
                messages.Clear();
                process.ExcelApp = excel;
                process.Initialize();
                P1.SheetInfo lookup = process.Workbooks[0].WorkSheets.First(s => s.WorkSheetName == "Lookup");
                lookup.Activate();
                process.SetLookupTable(lookup);
                P1.MergeSettings settings = process.MergeSettings;
                // First throws if the main table has no column of that name, which fails the test
                // at once.
                settings.MatchingItems.First(i => i.Master.Name == key).SetLookup(key);
                foreach (string name in update)
                    settings.UpdatingItems.First(i => i.Master.Name == name).SetLookup(name);
                foreach (string name in add)
                {
                    // Columns to add are found by their lookup name. SetMaster with the lookup
                    // column adds them under that same name.
                    P1.MergeSettingsItem item = settings.AddItems.First(i => i.Lookup.Name == name);
                    item.SetMaster(item.Lookup);
                }
                options();
                process.Run();
                process.RunCompleted();
                check();
            }
            finally
            {
                // ActionProcess.Instance is shared by every test and every Merge call.
                process.Dispose();
                Messages.Handler = null;
                AdxHelper.FormsManager.DialogHandler = null;
                if (module != null)
                    Host.Close(module, excel);
            }
        }

        /// <summary>No saved options: the defaults of a first start.</summary>
        static void ResetOptions()
        {
            // Passing false makes a missing key no error. Load then finds nothing saved.
            Registry.CurrentUser.DeleteSubKeyTree(P1.Localization.strings.OptionsKey, false);
            P1.Options.Instance.Load();
        }

        Excel.Worksheet Sheet(string name)
        {
            return (Excel.Worksheet)app.ActiveWorkbook.Worksheets[name];
        }

        string[] SheetNames()
        {
            return app.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name).ToArray();
        }

        object Value(string sheet, string address)
        {
            return Sheet(sheet).Range[address].Value2;
        }

        double[] Fills(string sheet, string address)
        {
            return Sheet(sheet).Range[address].Cells.Cast<Excel.Range>().Select(c => Convert.ToDouble(c.Interior.Color)).ToArray();
        }

        void AssertRows(string sheet, params object[][] rows)
        {
            // One extra row and column are read, so anything written past the expected table fails
            // the comparison.
            object[,] values = (object[,])Sheet(sheet).Range["A1"].Resize[rows.Length + 1, rows[0].Length + 1].Value2;
            // Value2 of a multi-cell range is a 1-based object[,].
            var actual = Enumerable.Range(1, rows.Length + 1).Select(r => Enumerable.Range(1, rows[0].Length + 1).Select(c => values[r, c]).ToArray()).ToArray();
            // The expected rows get a null past their last column, plus an all-null row below.
            var expected = rows.Select(r => r.Concat(new object[] { null }).ToArray()).Concat(new[] { new object[rows[0].Length + 1] }).ToArray();
            Assert.Equal(expected, actual);
        }
    }
}
