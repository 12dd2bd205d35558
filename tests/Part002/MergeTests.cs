extern alias part002;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExcelHost;
using Microsoft.Win32;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using P2 = part002::ObroVik.AddIns.XLMergeTables;

namespace MergeTables.Tests.Part002
{
    /// <summary>The wizard's Finish: ActionProcess.Run with the choices the steps hand it.</summary>
    public class MergeTests : IDisposable
    {
        /// <summary>
        /// The wizard's options are stored under this HKCU key. The tests delete it so that each
        /// run starts from the defaults and leaves nothing behind.
        /// </summary>
        const string OptionsKey = @"Software\Add-in Express\Merge Tables Wizard for Excel\Options";
        /// <summary>
        /// This is the fill that updated cells get when UpdatedValuesColor keeps its default, as
        /// the assertions expect. ToOle gives the number that Interior.Color reads back as a
        /// double.
        /// </summary>
        static readonly double SkyBlue = ColorTranslator.ToOle(Color.SkyBlue);
        /// <summary>
        /// This is the Interior.Color the assertions expect of a cell that has no fill.
        /// </summary>
        static readonly double NoFill = 16777215;

        Excel.Application app;
        ADXAddinModule module;
        P2.Forms.mtwWizard wizard;

        [Fact]
        public void FinishWritesTheMergeIntoTheSheetAndReportsIt()
        {
            // The key " 3" has a stray space: keys are compared trimmed.
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 }, { " 3", "Plum", null } }),
                ("Lookup", new object[,] { { "ID", "Price", "Stock" }, { 1, 1.2, 10 }, { 3, 2.5, 7 }, { 4, 9.9, 1 } }));
            // ID is the key. Price is copied from Lookup into Main's own Price column, and Stock
            // is appended as a new column.
            P2.Actions.ActionProcess process = Merge(path, new[] { "ID" }, new[] { "Price" }, new[] { "Stock" },
                options => options.ChangeUpdatedValuesColor = true, prepare: workbook => workbook.Application.ClipboardWindowVisible = true);

            AssertRows("Main",
                new object[] { "ID", "Name", "Price", "Stock", "MTW Status" },
                new object[] { 1.0, "Apple", 1.2, 10.0, "Matching and updated" },
                new object[] { 2.0, "Pear", 3.5, null, "Non-matching" },
                new object[] { " 3", "Plum", 2.5, 7.0, "Matching and updated" },
                new object[] { 4.0, null, 9.9, 1.0, "New row" });
            // Only the two updated Price cells are coloured. The header and the cell of the new
            // row keep no fill.
            Assert.Equal(new[] { NoFill, SkyBlue, NoFill, SkyBlue, NoFill }, Fills("Main", "C1:C5"));
            // Lookup comes out as it went in, with no helper column left beside it.
            AssertRows("Lookup",
                new object[] { "ID", "Price", "Stock" },
                new object[] { 1.0, 1.2, 10.0 },
                new object[] { 3.0, 2.5, 7.0 },
                new object[] { 4.0, 9.9, 1.0 });
            // Both tables have three data rows, so this count does not tell them apart.
            Assert.Equal("3", wizard.Controls.Find("lblRowsCount", true).Single().Text);
            Assert.Equal(process.ProgressIndicator.Maximum, process.ProgressIndicator.Position);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            // prepare set this true before the run, so the run must restore it rather than reset
            // it.
            Assert.True(app.ClipboardWindowVisible);
            Assert.True(app.ScreenUpdating);
            Assert.Equal(Excel.XlCalculation.xlCalculationAutomatic, app.Calculation);
            // From 3 master rows, ID 1 and " 3" match (2). Price is updated, Stock is inserted,
            // and lookup ID 4 becomes the one new row.
            Assert.Equal("2 of 3 matching rows were found.\n1 columns were updated.\n1 columns were inserted.\n1 new rows were added.",
                process.GetFinalMessage());
        }

        [Fact]
        public void OptionsSavedByOneWizardAreLoadedByTheNext()
        {
            // With no key present, everything read below can only come from Save.
            Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
            var options = new P2.AppOptions();
            options.WorkseetBackupCopy = false;
            options.AlwaysAskAboutBackup = false;
            options.ChangeUpdatedValuesColor = true;
            options.UpdatedValuesColor = Color.Gold;
            options.UpdateWithNonEmptyValues = true;
            options.UpdateOnlyEmptyMasterTableValues = true;
            options.InsertUpdateStatusColumn = false;
            options.ClearColorOfNonUpdatedCells = true;
            options.AddNewRowsToTheEnd = false;
            options.ProcessFilteredRowsOnly = true;
            options.Save();
            // A value lost from the registry: its default is kept.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(OptionsKey, true))
                key.DeleteValue("AddNewRowsToTheEnd");

            var next = new P2.AppOptions();
            Assert.False(next.WorkseetBackupCopy);
            Assert.False(next.AlwaysAskAboutBackup);
            Assert.True(next.ChangeUpdatedValuesColor);
            // Compared as ARGB because a colour read back is not the named Color.Gold, and Color
            // equality also compares names.
            Assert.Equal(Color.Gold.ToArgb(), next.UpdatedValuesColor.ToArgb());
            Assert.True(next.UpdateWithNonEmptyValues);
            Assert.True(next.UpdateOnlyEmptyMasterTableValues);
            Assert.False(next.InsertUpdateStatusColumn);
            Assert.True(next.ClearColorOfNonUpdatedCells);
            // It was saved as false, but its registry value was removed, so the default true is
            // read.
            Assert.True(next.AddNewRowsToTheEnd);
            // It was set true before Save yet reads back false, so this value does not carry over
            // to the next wizard.
            Assert.False(next.ProcessFilteredRowsOnly);
        }

        [Fact]
        public void TheBackupIsACopyOfTheMasterSheetPlacedBehindIt()
        {
            // Finish makes the copy after the licence check, which refuses; so it is called as
            // Finish calls it.
            app = new Excel.ApplicationClass();
            module = Host.Load(typeof(P2.AddinModule), app, TestWorkbook.MainAndLookup());
            // The thread info only has to exist while the wizard is constructed.
            using (var licence = new AdxThreadInfo())
                wizard = new P2.Forms.mtwWizard(licence);
            // BackupWorksheet is private, so it is reached by reflection with Main as the sheet to
            // copy.
            var backup = (Excel.Worksheet)typeof(P2.Forms.mtwWizard).GetMethod("BackupWorksheet", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(wizard, new object[] { Sheet("Main") });

            // The copy is inserted directly after Main, ahead of Lookup.
            Assert.Equal(new[] { "Main", backup.Name, "Lookup" }, app.ActiveWorkbook.Worksheets.Cast<Excel.Worksheet>().Select(s => s.Name));
            AssertRows(backup.Name,
                new object[] { "ID", "Name", "Price" },
                new object[] { 1.0, "Apple", null },
                new object[] { 2.0, "Pear", 3.5 },
                new object[] { 3.0, "Plum", null });
        }

        [Fact]
        public void StopEndsTheRunAfterTheBlockInHand()
        {
            // 1,500 rows are merged in blocks of 1,000; Stop is clicked when the first block is done.
            var main = new object[1501, 2];
            main[0, 0] = "ID";
            main[0, 1] = "Price";
            for (int i = 1; i <= 1500; i++)
                main[i, 0] = i;
            string path = TestWorkbook.Create(("Main", main),
                ("Lookup", new object[,] { { "ID", "Price" }, { 7, 1.5 }, { 1400, 2.5 }, { 2000, 3.5 } }));
            Control stop = null;
            // ProcessRows fires as a block finishes. Only the first click can stop the run, so
            // repeat calls do no harm to the checks.
            Merge(path, new[] { "ID" }, new[] { "Price" }, new string[0], whileRunning: () =>
            {
                stop = wizard.Controls.Find("btnStop", true).Single();
                ((DevExpress.XtraEditors.SimpleButton)stop).PerformClick();
            });

            // ID 7 is in row 8, within the first block, so it was matched and updated.
            Assert.Equal("Matching and updated", Value("Main", "C8"));
            Assert.Equal(1.5, Value("Main", "B8"));
            // Row 1001 holds ID 1000, the last row of the first block, and it still got its
            // status.
            Assert.Equal("Non-matching", Value("Main", "C1001"));
            Assert.Null(Value("Main", "C1002"));
            // ID 1400 has a lookup match, but its row lies in the block that never ran.
            Assert.Null(Value("Main", "B1401"));
            // Lookup ID 2000 is not added, because new rows are never appended after a stop.
            Assert.Null(Value("Main", "A1502"));
            Assert.Null(Value("Main", "D2"));
            // Any helper column the run put beside the lookup table has been removed again.
            Assert.Null(Value("Lookup", "C2"));
            // After a stop, the Stop button becomes the wizard's Close button.
            Assert.Equal("&Close", stop.Text);
            Assert.Equal(DialogResult.Cancel, wizard.DialogResult);
            Assert.True(app.DisplayAlerts);
        }

        [Fact]
        public void KeysOfSeveralColumnsArePairedInTheirOrderAndMatchWhole()
        {
            // The lookup table has its key columns the other way round; "LEE" differs in case only.
            // "AnnL" + "ee" has the letters of "Ann" + "Lee" but is another key.
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "First", "Last", "Phone" }, { "Ann", "Lee", null }, { "Anne", "Lee", null }, { "Bob", "Ray", null } }),
                ("Lookup", new object[,] { { "Last", "First", "Phone" }, { "LEE", "Ann", 111 }, { "Ray", "Bob", 333 }, { "ee", "AnnL", 555 } }));
            // Keys are given by name, so each First pairs with First and each Last with Last,
            // whatever the column order.
            P2.Actions.ActionProcess process = Merge(path, new[] { "First", "Last" }, new[] { "Phone" }, new string[0]);

            AssertRows("Main",
                new object[] { "First", "Last", "Phone", "MTW Status" },
                new object[] { "Ann", "Lee", 111.0, "Matching and updated" },
                new object[] { "Anne", "Lee", null, "Non-matching" },
                new object[] { "Bob", "Ray", 333.0, "Matching and updated" },
                new object[] { "AnnL", "ee", 555.0, "New row" });
            // There is no "columns were inserted" line when no column is added.
            Assert.Equal("2 of 3 matching rows were found.\n1 columns were updated.\n1 new rows were added.", process.GetFinalMessage());
        }

        [Fact]
        public void UpdatesOnlyEmptyCellsOrOnlyWithLookupData()
        {
            // This is a factory, so each run opens its own fresh file.
            Func<string> book = () => TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Price" }, { 1, 5.0 }, { 2, null }, { 3, 7.0 } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 1, 1.5 }, { 2, 2.5 }, { 3, null } }));

            // An earlier run's colour on a cell this run leaves alone is cleared.
            Merge(book(), new[] { "ID" }, new[] { "Price" }, new string[0], options =>
            {
                options.UpdateOnlyEmptyMasterTableValues = true;
                options.ClearColorOfNonUpdatedCells = true;
                options.ChangeUpdatedValuesColor = true;
            }, prepare: workbook => ((Excel.Worksheet)workbook.Worksheets["Main"]).Range["B2"].Interior.Color = ColorTranslator.ToOle(Color.Gold));
            AssertRows("Main",
                new object[] { "ID", "Price", "MTW Status" },
                new object[] { 1.0, 5.0, "Matching" },
                new object[] { 2.0, 2.5, "Matching and updated" },
                new object[] { 3.0, 7.0, "Matching" });
            // B2 had been Gold and was left alone, so its colour is cleared. Only B3, the one cell
            // filled in, is coloured.
            Assert.Equal(new[] { NoFill, SkyBlue, NoFill }, Fills("Main", "B2:B4"));

            // Here ID 1's 5.0 is overwritten by 1.5. ID 3 keeps 7.0 because its lookup value is
            // empty.
            Merge(book(), new[] { "ID" }, new[] { "Price" }, new string[0], options => options.UpdateWithNonEmptyValues = true);
            AssertRows("Main",
                new object[] { "ID", "Price", "MTW Status" },
                new object[] { 1.0, 1.5, "Matching and updated" },
                new object[] { 2.0, 2.5, "Matching and updated" },
                new object[] { 3.0, 7.0, "Matching" });
        }

        [Fact]
        public void LookupRowsWithoutAMatchAreAddedUnlessBlankAndBlankKeysNeverMatch()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "A", null }, { null, "B", null }, { 3, "C", null } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 1, 1.5 }, { null, 2.5 }, { null, null }, { 3, 3.5 }, { 5, 5.5 } }));
            P2.Actions.ActionProcess process = Merge(path, new[] { "ID" }, new[] { "Price" }, new string[0]);

            // The master row with no ID is never matched, even though Lookup has rows with no ID.
            AssertRows("Main",
                new object[] { "ID", "Name", "Price", "MTW Status" },
                new object[] { 1.0, "A", 1.5, "Matching and updated" },
                new object[] { null, "B", null, "Non-matching" },
                new object[] { 3.0, "C", 3.5, "Matching and updated" },
                new object[] { null, null, 2.5, "New row" },
                new object[] { 5.0, null, 5.5, "New row" });
            Assert.Equal("2 of 3 matching rows were found.\n1 columns were updated.\n2 new rows were added.", process.GetFinalMessage());
        }

        [Fact]
        public void WhenNothingMatchesTheAddedAndStatusColumnsAreRemovedAgain()
        {
            P2.Actions.ActionProcess process = Merge(TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name" }, { 1, "A" }, { 2, "B" } }),
                ("Lookup", new object[,] { { "ID", "Stock" }, { 5, 50 }, { 6, 60 } })),
                new[] { "ID" }, new string[0], new[] { "Stock" }, options => options.AddNewRowsToTheEnd = false);

            // Neither Stock nor a status column remains, and with AddNewRowsToTheEnd off, IDs 5
            // and 6 are not added.
            AssertRows("Main", new object[] { "ID", "Name" }, new object[] { 1.0, "A" }, new object[] { 2.0, "B" });
            // The workbook is left marked as unchanged.
            Assert.True(app.ActiveWorkbook.Saved);
            Assert.Equal("No matching rows were found.", process.GetFinalMessage());
        }

        [Fact]
        public void AFilteredMasterTableMergesItsVisibleRows()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Region", "Price" }, { 1, "North", null }, { 2, "South", null }, { 3, "North", null } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 1, 1.5 }, { 2, 2.5 }, { 3, 3.5 } }));
            // The first step finds the table filtered; the options step then adds no rows.
            P2.Actions.ActionProcess process = Merge(path, new[] { "ID" }, new[] { "Price" }, new string[0], options =>
            {
                options.ProcessFilteredRowsOnly = true;
                options.AddNewRowsToTheEnd = false;
            }, prepare: workbook => ((Excel.Worksheet)workbook.Worksheets["Main"]).Range["A1"].AutoFilter(2, "=North"));

            // Hidden ID 2 gets no Price although Lookup has one, yet it is still marked
            // Non-matching.
            AssertRows("Main",
                new object[] { "ID", "Region", "Price", "MTW Status" },
                new object[] { 1.0, "North", 1.5, "Matching and updated" },
                new object[] { 2.0, "South", null, "Non-matching" },
                new object[] { 3.0, "North", 3.5, "Matching and updated" });
            // Row 3 (ID 2) is still hidden by the filter after the run.
            Assert.True((bool)Sheet("Main").Rows[3].Hidden);
            // Only the two visible rows are counted as master rows.
            Assert.Equal("2 of 2 matching rows were found.\n1 columns were updated.", process.GetFinalMessage());
        }

        [Fact]
        public void DataBelowTheMasterTableIsKeptWhenTheUserAgreesToAddNoRows()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Price" }, { 1, 2.0 }, { 2, 3.0 }, { null, null }, { "note", null } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 2, 4.0 }, { 5, 6.0 } }));
            // The project asks through WinForms' MessageBox; Mono's box (its MessageBoxForm) is
            // answered OK while it waits.
            var boxes = new List<string>();
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the message box's
            // modal loop.
            var closer = new Timer { Interval = 50 };
            closer.Tick += (sender, e) =>
            {
                // The list is copied first, because closing a box changes OpenForms during the
                // loop.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    // msgbox_text is a private field, so the shown text is read by reflection.
                    boxes.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = DialogResult.OK;
                }
            };
            closer.Start();
            try
            {
                // The master table ends at row 3. Row 4 is empty and row 5 holds "note", which is
                // the data found below it.
                Merge(path, new[] { "ID" }, new[] { "Price" }, new string[0], mainAddress: "A1:B3");
            }
            finally
            {
                // Disposing stops the timer, so it cannot answer dialogs in later tests.
                closer.Dispose();
            }

            // The question is asked only once. Answering OK keeps the data below and adds no rows,
            // so lookup ID 5 is missing.
            Assert.StartsWith("Merge Tables Wizard has found data below your Master table.", boxes.Single());
            AssertRows("Main",
                new object[] { "ID", "Price", "MTW Status" },
                new object[] { 1.0, 2.0, "Non-matching" },
                new object[] { 2.0, 4.0, "Matching and updated" },
                new object[] { null, null, null },
                new object[] { "note", null, null });
        }

        [Fact]
        public void ATableTheMergeCannotWorkOnIsRefusedBeforeAnyChange()
        {
            // This is MainAndLookup's Main sheet, which must survive both refusals untouched.
            object[][] unchanged =
            {
                new object[] { "ID", "Name", "Price" },
                new object[] { 1.0, "Apple", null },
                new object[] { 2.0, "Pear", 3.5 },
                new object[] { 3.0, "Plum", null },
            };

            // Merging C3 with the empty C4 keeps the table's values.
            var merged = Assert.Throws<EAdxExcelAddinWarning>(() => Merge(MainAndLookup(book => book.Worksheet("Main").Range("C3:C4").Merge()),
                new[] { "ID" }, new[] { "Price" }, new string[0]));
            Assert.Contains("\"Master Table\" contains merged cells", merged.Message);
            AssertRows("Main", unchanged);

            // The rows are grouped on the lookup sheet, while the check is still made on Main.
            var outline = Assert.Throws<EAdxExcelAddinWarning>(() => Merge(MainAndLookup(book => book.Worksheet("Lookup").Rows(2, 3).Group()),
                new[] { "ID" }, new[] { "Price" }, new string[0]));
            Assert.Contains("\"Lookup Table\" has an outline or subtotals", outline.Message);
            AssertRows("Main", unchanged);
        }

        [Fact]
        public void AKeyLongerThanExcelCanLookUpStopsTheMerge()
        {
            // A key of exactly 254 characters is already refused.
            string longName = new string('x', 254);
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "Name", "Price" }, { "a", null }, { longName, null } }),
                ("Lookup", new object[,] { { "Name", "Price" }, { "a", 1.0 }, { "b", 2.0 } }));

            var tooLong = Assert.Throws<EAdxExcelAddinWarning>(() => Merge(path, new[] { "Name" }, new[] { "Price" }, new string[0]));
            Assert.Contains("exceeds the maximum limit of 254", tooLong.Message);
            // Even the matching key "a" updated nothing on either sheet, so the refusal came
            // before any write.
            AssertRows("Lookup", new object[] { "Name", "Price" }, new object[] { "a", 1.0 }, new object[] { "b", 2.0 });
            Assert.Null(Value("Main", "B2"));
            // Alerts are switched back on after the refused run.
            Assert.True(app.DisplayAlerts);
        }

        [Fact]
        public void AnExcelTableGrowsOverTheAddedColumnsAndRows()
        {
            Merge(MainAndLookup(book => book.Worksheet("Main").Range("A1:C4").CreateTable("Fruit")), new[] { "ID" }, new[] { "Price" }, new[] { "Stock" });

            AssertRows("Main",
                new object[] { "ID", "Name", "Price", "Stock", "MTW Status" },
                new object[] { 1.0, "Apple", 1.2, 10.0, "Matching and updated" },
                new object[] { 2.0, "Pear", 3.5, null, "Non-matching" },
                new object[] { 3.0, "Plum", 2.5, 7.0, "Matching and updated" },
                new object[] { 4.0, null, 9.9, 1.0, "New row" });
            // The table now spans the Stock and status columns and the new row, growing from A1:C4
            // to A1:E5.
            Assert.Equal("$A$1:$E$5", Sheet("Main").ListObjects[1].Range.Address);
        }

        public void Dispose()
        {
            CloseExcel();
            // This removes any options that a test's run saved.
            Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
        }

        void CloseExcel()
        {
            // The wizard goes before the add-in module that hosts it is closed.
            if (wizard != null)
                wizard.Dispose();
            wizard = null;
            if (module != null)
                Host.Close(module, app);
            module = null;
            // These handlers are static. They are cleared so that a later test does not answer
            // with this test's replies.
            AdxHelper.FormsManager.DialogHandler = null;
            Messages.Handler = null;
        }

        /// <summary>Excel starts with the workbook. Behind the licence check the wizard's steps pick
        /// the main table (sheet "Main", all of it unless an address is given) and the lookup table
        /// (sheet "Lookup") as the first and second steps validate and set them, the key column
        /// pairs, the columns to update and to add, and the options; Finish shows the last page and
        /// runs the merge. Excel stays open for the checks: the next run or Dispose closes it.</summary>
        P2.Actions.ActionProcess Merge(string path, string[] keys, string[] update, string[] add,
            Action<P2.AppOptions> options = null, string mainAddress = null, Action<Excel.Workbook> prepare = null, Action whileRunning = null)
        {
            // Closes Excel left over from an earlier Merge in the same test.
            CloseExcel();
            Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
            // Every dialog shown through the forms manager is cancelled, including the licence
            // form.
            AdxHelper.FormsManager.DialogHandler = form => DialogResult.Cancel;
            Messages.Handler = info => DialogResult.OK;
            app = new Excel.ApplicationClass();
            module = Host.Load(typeof(P2.AddinModule), app, path);
            if (prepare != null)
                prepare(app.ActiveWorkbook);
            using (var licence = new AdxThreadInfo())
                wizard = new P2.Forms.mtwWizard(licence);
            P2.Actions.ActionProcess process = wizard.ActionProcess;

            Excel.Worksheet mainSheet = Sheet("Main");
            // Without an address, Main's whole used range is the master table.
            Excel.Range main = mainAddress != null ? mainSheet.Range[mainAddress] : mainSheet.UsedRange;
            process.ValidateSourceRange(main);
            process.FirstSource.SetBaseRange(main);
            Excel.Worksheet lookupSheet = Sheet("Lookup");
            // The lookup table is picked on its own sheet, which is then the active one.
            lookupSheet.Activate();
            Excel.Range lookup = lookupSheet.UsedRange;
            process.ValidateSecondRange(lookup);
            process.SecondSource.SetBaseRange(lookup);
            process.ValidateRangeIntersected(process.SecondSource.BaseRange, process.FirstSource.BaseRange, "Master and Lookup tables must not overlap!");

            // Keys are added to both tables in the same order. A key pair is the first key column
            // with the first key column, and so on.
            foreach (string key in keys)
            {
                process.FirstSource.RangeColumns.KeyColumns.Add(process.FirstSource.RangeColumns[key]);
                process.SecondSource.RangeColumns.KeyColumns.Add(process.SecondSource.RangeColumns[key]);
            }
            foreach (string name in update)
                process.FirstSource.UpdatedColumns.Add(new P2.Actions.xlUpdatedColumnsItem(process.FirstSource.RangeColumns[name], process.SecondSource.RangeColumns[name]));
            foreach (string name in add)
                process.FirstSource.InsertedRange2Columns.Add(process.SecondSource.RangeColumns[name]);
            if (options != null)
                options(wizard.Options);

            if (whileRunning != null)
                process.ProcessRows += sender => whileRunning();
            // Finish runs from the last page, so that page is selected before Run.
            wizard.pcMain.SelectedTabPage = wizard.pcMain.TabPages.Single(page => page.Name == "tsFinish");
            process.Run();
            return process;
        }

        /// <summary>TestWorkbook.MainAndLookup, changed before Excel opens it.</summary>
        static string MainAndLookup(Action<ClosedXML.Excel.XLWorkbook> change)
        {
            string path = TestWorkbook.MainAndLookup();
            using (var book = new ClosedXML.Excel.XLWorkbook(path))
            {
                change(book);
                // The file is saved before Excel opens it, so Excel sees the change.
                book.Save();
            }
            return path;
        }

        Excel.Worksheet Sheet(string name)
        {
            return (Excel.Worksheet)app.ActiveWorkbook.Worksheets[name];
        }

        object Value(string sheet, string address)
        {
            return Sheet(sheet).Range[address].Value2;
        }

        double[] Fills(string sheet, string address)
        {
            return Sheet(sheet).Range[address].Cells.Cast<Excel.Range>().Select(c => Convert.ToDouble(c.Interior.Color)).ToArray();
        }

        /// <summary>The sheet holds these rows from A1, and nothing right of or below them (the
        /// helper columns are gone).</summary>
        void AssertRows(string sheet, params object[][] rows)
        {
            // Eight more columns and one more row must be empty. This catches helper columns or
            // rows left behind.
            const int more = 8;
            int width = rows[0].Length;
            // Value2 of a multi-cell range is a 1-based array, and numbers come back as doubles.
            object[,] values = (object[,])Sheet(sheet).Range["A1"].Resize[rows.Length + 1, width + more].Value2;
            var actual = Enumerable.Range(1, rows.Length + 1).Select(r => Enumerable.Range(1, width + more).Select(c => values[r, c]).ToArray()).ToArray();
            // Each expected row is padded with nulls, and an empty row is added below.
            var expected = rows.Select(r => r.Concat(new object[more]).ToArray()).Concat(new[] { new object[width + more] }).ToArray();
            Assert.Equal(expected, actual);
        }
    }
}
