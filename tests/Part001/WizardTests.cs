/*
 * Steps the merge wizard's six pages in an Excel that has the add-in loaded, and checks the
 * tables, settings, options and messages each page leaves behind. Each test builds a workbook and
 * wraps it in the private Wizard class. That class loads the add-in, records message boxes and
 * library dialogs and answers them as the test chooses, and selects the starting cell. The dialog
 * is then opened either directly with Open, or through the manager's showWizard with a timer in
 * ShowWizard. Clicks and keys are fired on the controls, and a Pump follows so posted work runs
 * before the asserts. Every test disposes its Wizard in a using block, which resets the options
 * and unhooks the handlers for the next test.
 */
extern alias part001;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Xunit;
using static MergeTables.Tests.Ui;
using Excel = Microsoft.Office.Interop.Excel;
using P1 = part001::ObroVik.AddIns.XLMergeTables;
using L1 = part001::ObroVik.AddIns.XLMergeTables.Localization;
using TL = ObroVik.AddIns.Templates.Localization;

namespace MergeTables.Tests.Part001
{
    /// <summary>The wizard's steps, tried from behind the licence check: the wizard is created as
    /// AddinManager.showWizard creates it, and its Initialize is run, without the modal loop.</summary>
    public class WizardTests
    {
        [Fact]
        public void ShowWizardRunsTheLaunchChecksThenOpensTheDialogOnStep1()
        {
            // The main table is the block around B3 on Main; the test expects it to be detected as
            // $A$1:$C$4. Lookup holds the second table.
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                // Mistake: two sheets grouped; the launch checks refuse before any wizard exists.
                ((Excel.Worksheet)w.App.ActiveWorkbook.Worksheets["Lookup"]).Select(false);
                // Select(false) adds Lookup to the selection without leaving Main, so two sheets
                // are grouped; with a null look, ShowWizard only cancels a dialog if one opens.
                w.ShowWizard(null);
                Assert.Equal(new[] { TL.messages.GroupedSheets }, w.Texts);
                // Instance is still null, so the grouped-sheet check refused before a wizard was
                // built.
                Assert.Null(P1.MtwWizard.Instance);

                // Selecting one sheet alone ungroups them, so the second launch passes the checks.
                w.Select("Main", "B3");
                string address = null, caption = null;
                // The look runs once step 1 has an address. Values are copied out to locals
                // because ShowWizard cancels the dialog right after the look returns.
                w.ShowWizard(wizard =>
                {
                    address = wizard.GetSelectFirstRangeTab().ebSelection.RangeAddress;
                    caption = wizard.Text;
                });
                Assert.Equal("$A$1:$C$4", address);
                // CaptionStep with 1 and 6 is the end of the caption: step 1 of 6.
                Assert.EndsWith(string.Format(L1.ui.CaptionStep, 1, 6), caption);
                // The wizard was cancelled: showWizard let go of the tables.
                Assert.Null(P1.ActionProcess.Instance.MasterTable);
            }
        }

        [Fact]
        public void Step1PicksTheMainTable()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                w.Open();
                P1.SelectFirstRangeTab tab = w.Form.GetSelectFirstRangeTab();
                P1.ActionProcess process = P1.ActionProcess.Instance;
                // Auto-detected from the selected cell.
                Assert.Equal("$A$1:$C$4", tab.ebSelection.RangeAddress);

                // Unticking writes straight into the shared Options instance; no Next is needed
                // for it.
                Get<CheckEdit>(tab, "cbCreateBackup").Checked = false;
                Assert.False(P1.Options.Instance.CreateBackup);

                // The address box.
                tab.ebSelection.Text = "A1:B4";
                // The master table is read only after the pump, so any work the address box posts
                // has run by then.
                Pump(500);
                Assert.Equal("$A$1:$B$4", process.MasterTable.AddressLocal);

                // Mistake: two areas typed in; refused with the product's message, the table stays.
                tab.ebSelection.Text = "A1:B4,A6:B7";
                Pump(500);
                // The two-area text is refused with exactly one message.
                Assert.Equal(new[] { TL.messages.RangeSeveralAreas }, w.Texts);
                Assert.True(tab.ebSelection.ErrorFrame);
                // The refused text leaves the previous table A1:B4 in place.
                Assert.Equal("$A$1:$B$4", process.MasterTable.AddressLocal);

                // The range picker (Excel's InputBox).
                string prompt = null;
                // The InputBoxHandler takes the place of Excel's InputBox. It keeps the prompt and
                // answers A1:C4, as if the user had dragged over that block.
                w.App.InputBoxHandler = (text, title, initial) => { prompt = text; return "A1:C4"; };
                // The picker is the one Button inside the address box.
                tab.ebSelection.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal(L1.messages.msgSelectMasterTable, prompt);
                Assert.Equal("$A$1:$C$4", tab.ebSelection.RangeAddress);
                Assert.False(tab.ebSelection.ErrorFrame);

                // A selection made in the sheet while the step is shown.
                w.Select("Main", "A1:B3");
                // A sheet selection reaches the box with no Next and no pump in between.
                Assert.Equal("$A$1:$B$3", tab.ebSelection.RangeAddress);

                w.Next();
                Assert.Equal(2, w.Step);
                // Next commits the address shown in the box as the master table.
                Assert.Equal("$A$1:$B$3", process.MasterTable.AddressLocal);
            }
        }

        [Fact]
        public void Step1RefusesAnEmptyRangeSeveralAreasAndAHeaderOnlyRangeAndStays()
        {
            // Create takes pairs of sheet name and values. Main is A1:B3 with data; Header holds
            // only a header row.
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name" }, { 1, "Apple" }, { 2, "Pear" } }),
                ("Header", new object[,] { { "ID", "Name" } }));
            // The header-only range is an Excel table with no data rows.
            using (var book = new ClosedXML.Excel.XLWorkbook(path))
            {
                // The workbook is saved as an Excel table with a header and no data rows before
                // Excel opens the file.
                book.Worksheet("Header").Range("A1:B1").CreateTable();
                book.Save();
            }
            // E10 is far from the data, which gives the first refusal (no data).
            using (var w = new Wizard(path, "Main", "E10"))
            {
                // Each tuple holds the sheet, the selection and the one message Next must show.
                var refusals = new[]
                {
                    Tuple.Create("Main", "E10", TL.messages.HasNoData),
                    Tuple.Create("Main", "A1:B3,D1:D2", L1.messages.msgMoreAreasSelected),
                    Tuple.Create("Header", "A1", L1.messages.msgRangeContainsOnlyHeader)
                };
                // Each case opens a fresh dialog on its own selection and disposes it at the end,
                // so cases do not share a page.
                foreach (var refusal in refusals)
                {
                    w.Select(refusal.Item1, refusal.Item2);
                    w.Open();
                    // (Selecting the table in the sheet, the wizard may already have been told no.)
                    w.Shown.Clear();
                    w.Next();
                    Assert.Equal(new[] { refusal.Item3 }, w.Texts);
                    // A refusal keeps the wizard on step 1.
                    Assert.Equal(1, w.Step);
                    w.Form.Dispose();
                }
            }
        }

        [Fact]
        public void Step2PicksTheLookupTable()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                w.Open();
                w.Next();
                P1.SelectSecondRangeTab tab = w.Form.GetSelectSecondRangeTab();
                TreeList tree = Get<TreeList>(tab, "trSecondRange");
                P1.ActionProcess process = P1.ActionProcess.Instance;
                // The workbook with its two sheets; the sheet other than the main table's is chosen.
                TreeListNode book = tree.Nodes.Cast<TreeListNode>().Single();
                Assert.Equal(new[] { "Main", "Lookup" }, book.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(0)));
                // The focused sheet is the one the main table is not on.
                Assert.Equal("Lookup", tree.FocusedNode.GetValue(0));
                Assert.Equal("Lookup", process.LookupTable.SheetInfo.WorkSheetName);
                Assert.Equal("$A$1:$C$4", tab.ebSelection.RangeAddress);

                // Mistake: the main table's sheet, where the table found is the main table itself.
                // The table of the sheet left behind is released with its columns' data.
                P1.MergeDataColumn column = process.LookupTable.Columns[0];
                // Loading the column's data first lets the release be seen, when Values turns null
                // after switching sheets.
                column.InitData();
                // Clicking the Main sheet node makes Main the lookup sheet.
                TreeListClicks.Click(tree, book.Nodes[0], tree.Columns[0]);
                Assert.Equal("Main", process.LookupTable.SheetInfo.WorkSheetName);
                Assert.Null(column.Values);
                w.Next();
                // On Main the table found is the main table itself, so Next refuses with the
                // intersect message and stays on step 2.
                Assert.Equal(new[] { L1.messages.msgMasterIntersectsWithLookup }, w.Texts);
                Assert.Equal(2, w.Step);

                // Back to Lookup so the rest of the step works on a valid table.
                TreeListClicks.Click(tree, book.Nodes[1], tree.Columns[0]);
                Assert.Equal("Lookup", process.LookupTable.SheetInfo.WorkSheetName);
                // The address box, then the range picker.
                tab.ebSelection.Text = "A1:B4";
                Pump(500);
                Assert.Equal("$A$1:$B$4", process.LookupTable.AddressLocal);
                string prompt = null;
                // The handler is set again so this step's prompt can be told apart from step 1's.
                w.App.InputBoxHandler = (text, title, initial) => { prompt = text; return "A1:C4"; };
                tab.ebSelection.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal(L1.messages.msgSelectLookupTable, prompt);
                Assert.Equal("$A$1:$C$4", tab.ebSelection.RangeAddress);

                w.Next();
                Assert.Equal(3, w.Step);
                Assert.Equal("$A$1:$C$4", process.LookupTable.AddressLocal);
            }
        }

        [Fact]
        public void Step3PairsTheKeyColumns()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                w.Open();
                w.Next();
                w.Next();
                P1.KeyColumnsTab tab = w.Form.GetKeyColumnsTab();
                TreeList tree = Get<TreeList>(tab, "trKeyColumns");
                TreeListColumn master = Get<TreeListColumn>(tab, "trColumnMaster");
                // One row for each column of the main table, none paired.
                Assert.Equal(new[] { "ID", "Name", "Price" }, tree.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(master).ToString()));
                // An empty string means no matching item has a lookup column yet.
                Assert.Equal("", Pairs(P1.ActionProcess.Instance.MergeSettings.MatchingItems));

                // Mistake: Next with no pair.
                w.Next();
                Assert.Equal(new[] { L1.messages.msgNoMatchFieldsSelected }, w.Texts);
                Assert.Equal(3, w.Step);

                // Auto select pairs columns with the same header. The main table has ID, Name and
                // Price, and the lookup table has ID, Price and Stock, so it gives ID=ID and
                // Price=Price.
                Click(Get<SimpleButton>(tab, "btnAutoSelect"));
                Assert.Equal("ID=ID,Price=Price", Pairs(P1.ActionProcess.Instance.MergeSettings.MatchingItems));
                Click(Get<SimpleButton>(tab, "btnUnselectAll"));
                Assert.Equal("", Pairs(P1.ActionProcess.Instance.MergeSettings.MatchingItems));

                // A tick pairs a column with the lookup column of its name; the list pairs any two.
                TreeListClicks.Click(tree, tree.Nodes[0], Get<TreeListColumn>(tab, "trColumnCheckBox"));
                // Name has no lookup column of its name, so it is paired by choosing Stock from
                // the list.
                PickFromList(tree, tree.Nodes[1], Get<TreeListColumn>(tab, "trColumnLookup"), "Stock");
                Assert.Equal("ID=ID,Name=Stock", Pairs(P1.ActionProcess.Instance.MergeSettings.MatchingItems));
                // The label is filled with 2 paired out of 3 main columns.
                Assert.Equal(string.Format(L1.ui.labelMatchCount, 2, 3), Get<LabelControl>(tab, "labelMatchCount").Text);

                Get<CheckEdit>(tab, "cbCaseSensitive").Checked = true;
                Assert.True(P1.Options.Instance.CaseSensitiveMatch);
                // Without a header row, the main table's columns go by their letters.
                Get<CheckEdit>(tab, "cbMasterHasHeader").Checked = false;
                // With no header row, the first row is data, so column A is named by its letter.
                Assert.Equal("Column A", tree.Nodes[0].GetValue(master).ToString());
                Get<CheckEdit>(tab, "cbMasterHasHeader").Checked = true;
                // Ticking the header again brings the names back.
                Assert.Equal("ID", tree.Nodes[0].GetValue(master).ToString());

                w.Next();
                Assert.Equal(4, w.Step);
            }
        }

        [Fact]
        public void Step4PicksTheColumnsToUpdate()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                // Key is ID, so steps 1 to 3 are done and the wizard is on step 4.
                w.OpenOnStep4();
                P1.UpdateColumnsTab tab = w.Form.GetUpdateColumnsTab();
                TreeList tree = Get<TreeList>(tab, "trUpdateColumns");
                TreeListColumn check = Get<TreeListColumn>(tab, "trColumnCheckBox");
                P1.MergeSettings settings = P1.ActionProcess.Instance.MergeSettings;
                // The main table's columns other than the key, none updated yet.
                Assert.Equal(new[] { "Name", "Price" }, tree.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(Get<TreeListColumn>(tab, "trColumnMaster")).ToString()));
                // Name and Price are listed because ID is a key, and no update pair exists yet.
                Assert.Equal("", Pairs(settings.UpdatingItems));

                // Mistake: ticking Name, which the lookup table lacks; nothing is paired, the list
                // of lookup columns opens instead, and closing it clears the tick.
                TreeListClicks.Click(tree, tree.Nodes[0], check);
                // The lookup table has no Name column, so the tick opens the list of lookup
                // columns instead of pairing.
                ComboBoxEdit list = Assert.IsType<ComboBoxEdit>(tree.ActiveEditor);
                // Closing the list with no choice must leave nothing paired and clear the tick.
                list.ClosePopup();
                Pump(200);
                Assert.Equal("", Pairs(settings.UpdatingItems));
                Assert.Equal(false, tree.Nodes[0].GetValue(check));

                Click(Get<SimpleButton>(tab, "btnAutoSelect"));
                // Only Price has a lookup column of the same name, so auto select pairs just
                // Price=Price, and the label reads 1 of 2.
                Assert.Equal("Price=Price", Pairs(settings.UpdatingItems));
                Assert.Equal(string.Format(L1.ui.labelUpdateCount, 1, 2), Get<LabelControl>(tab, "labelUpdateCount").Text);
                Click(Get<SimpleButton>(tab, "btnUnselectAll"));
                Assert.Equal("", Pairs(settings.UpdatingItems));
                // Price's row has a same-named lookup column, so one tick is enough to pair it.
                TreeListClicks.Click(tree, tree.Nodes[1], check);
                Assert.Equal("Price=Price", Pairs(settings.UpdatingItems));

                w.Next();
                Assert.Equal(5, w.Step);
            }
        }

        [Fact]
        public void Step5PicksAndRenamesTheColumnsToAdd()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                w.OpenOnStep4();
                w.Next();
                Assert.Equal(5, w.Step);
                P1.AddColumnsTab tab = w.Form.GetAddColumnsTab();
                TreeList tree = Get<TreeList>(tab, "trAddColumns");
                TreeListColumn master = Get<TreeListColumn>(tab, "trColumnMaster");
                P1.MergeSettingsItems items = P1.ActionProcess.Instance.MergeSettings.AddItems;
                // The lookup columns that are neither keys nor updates: Price and Stock, none added.
                Assert.Equal(new[] { "Price", "Stock" }, tree.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(Get<TreeListColumn>(tab, "trColumnLookup")).ToString()));
                // With ID as key and Price as update, only Price and Stock remain, and nothing is
                // added yet.
                Assert.Equal("", Added(items));

                // Mistake: renaming a column that is not added; no editor opens.
                DoubleClickCell(tree, tree.Nodes[1], master);
                // The double click opens no editor, since Stock is not added.
                Assert.Null(tree.ActiveEditor);

                // A single click on the master cell of Stock's row adds Stock.
                TreeListClicks.Click(tree, tree.Nodes[1], master);
                Assert.Equal("Stock", Added(items));
                DoubleClickCell(tree, tree.Nodes[1], master);
                // Once the column is added, the same double click opens a text editor for its
                // name.
                TextEdit editor = Assert.IsAssignableFrom<TextEdit>(tree.ActiveEditor);
                editor.EditValue = "In stock";
                // Enter commits the edit and closes the editor.
                Press(editor, Keys.Enter);
                Assert.Null(tree.ActiveEditor);
                // items[1] is Stock's item, matching row 1 of the tree; the new name is held in
                // EditName.
                Assert.Equal("In stock", items[1].Master.EditName);
                Assert.Equal("In stock", tree.Nodes[1].GetValue(master).ToString());
                // The label reads 1 added out of 2 candidates.
                Assert.Equal(string.Format(L1.ui.labelAddCount, 1, 2), Get<LabelControl>(tab, "labelAddCount").Text);

                Click(Get<SimpleButton>(tab, "btnAutoSelect"));
                Assert.Equal("Price,Stock", Added(items));
                Click(Get<SimpleButton>(tab, "btnUnselectAll"));
                Assert.Equal("", Added(items));
                TreeListClicks.Click(tree, tree.Nodes[1], Get<TreeListColumn>(tab, "trColumnCheckBox"));
                Assert.Equal("Stock", Added(items));

                w.Next();
                Assert.Equal(6, w.Step);
            }
        }

        [Fact]
        public void Step6SetsTheOptionsAndWarnsAboutDataOutsideTheTable()
        {
            // A total row under the main table, past an empty row.
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 }, { 3, "Plum", null }, { null, null, null }, { "Total", null, 3.5 } }),
                ("Lookup", new object[,] { { "ID", "Price", "Stock" }, { 1, 1.2, 10 }, { 3, 2.5, 7 }, { 4, 9.9, 1 } }));
            using (var w = new Wizard(path, "Main", "B3"))
            {
                w.OpenOnStep4();
                // Price is updated, so the update options on step 6 are enabled.
                Click(Get<SimpleButton>(w.Form.GetUpdateColumnsTab(), "btnAutoSelect"));
                w.Next();
                // Stock is still free, so step 5 is shown and a second Next is needed to reach
                // step 6.
                w.Next();
                Assert.Equal(6, w.Step);
                P1.OptionsTab tab = w.Form.GetOptionsTab();
                P1.Options options = P1.Options.Instance;
                Func<string, CheckEdit> box = name => Get<CheckEdit>(tab, name);
                // Loaded from the options; where duplicates go waits for "add duplicates"; the
                // update options are open since a column is updated.
                Assert.True(box("chAddNewRows").Checked && box("chAddStatus").Checked && box("chSetBackColor").Checked);
                // The place for duplicates is disabled until duplicates are added.
                Assert.False(box("chAddDuplicateRows").Checked || box("chAddDuplicateRowsToEnd").Enabled);
                Assert.True(box("chUpdateOnlyEmpty").Enabled && box("chUpdateIfContainsData").Enabled);

                box("chAddDuplicateRows").Checked = true;
                Assert.True(options.AddDuplicateRows && box("chAddDuplicateRowsToEnd").Enabled && box("chAddDuplicateRowsToNext").Enabled);
                // The two place boxes act as a pair: ticking one unticks the other and sets
                // AddDuplicateRowsToTheEnd to match.
                box("chAddDuplicateRowsToEnd").Checked = true;
                Assert.True(options.AddDuplicateRowsToTheEnd && !box("chAddDuplicateRowsToNext").Checked);
                box("chAddDuplicateRowsToNext").Checked = true;
                Assert.False(options.AddDuplicateRowsToTheEnd || box("chAddDuplicateRowsToEnd").Checked);
                box("chAddStatus").Checked = false;
                box("chUpdateOnlyEmpty").Checked = true;
                box("chUpdateIfContainsData").Checked = true;
                Get<ObroVik.AddIns.CustomEditors.AdxExcelColorPicker>(tab, "edUpdatedValuesColor").Color = Color.Orange;
                Assert.False(options.AddStatusColumn);
                Assert.True(options.UpdateOnlyEmptyCells && options.UpdateIfLookupContainsData);
                Assert.Equal(Color.Orange, options.UpdatedValuesColor);
                box("chSetBackColor").Checked = false;
                // Unticking the back colour also disables the colour picker.
                Assert.False(options.SetColorOfUpdatedCells || Get<Control>(tab, "edUpdatedValuesColor").Enabled);

                // Mistake: rows added under the table would overwrite the total row; the warning,
                // and Cancel keeps the step.
                w.Answer = info => DialogResult.Cancel;
                // Rows added below the table would overwrite the total row, so Next warns.
                // Answering Cancel keeps step 6 and the dialog stays visible.
                w.Next();
                // The warning text is formatted with the product's short name.
                Assert.Equal(new[] { string.Format(L1.messages.msgWarningOutsideData, L1.strings.ProductNameShort) }, w.Texts);
                Assert.Equal(6, w.Step);
                Assert.True(w.Form.Visible);
                w.Answer = info => DialogResult.OK;
                w.Next();
                // Answering OK ends the wizard with DialogResult OK.
                Assert.Equal(DialogResult.OK, w.Form.DialogResult);
            }
        }

        [Fact]
        public void ToolbarShowsAboutHelpSupportAndActivateWhichRefuses()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                w.Open();
                // The command bar sits in the bottom panel, and GetToolbar must return that same
                // bar.
                ObroVik.AddIns.Templates.pnlCommandBar bar = w.Form.bottomPanel.Controls.OfType<ObroVik.AddIns.Templates.pnlCommandBar>().Single();
                Assert.Same(bar, w.Form.GetToolbar());
                // Activate is shown, as the copy is not activated; Options and Notice are not.
                Assert.Equal(new[] { BarItemVisibility.Always, BarItemVisibility.Always, BarItemVisibility.Always, BarItemVisibility.Always, BarItemVisibility.Never, BarItemVisibility.Never },
                    new[] { bar.btnAbout, bar.btnHelp, bar.btnSupport, bar.btnReg, bar.btnOptions, bar.btnShowNotice }.Select(b => b.Visibility).ToArray());

                bar.btnAbout.PerformClick();
                // About opens the licence form through the DialogHandler set by Wizard, which
                // records the form and cancels it.
                Assert.Equal(TL.ui.LicenseNotRegistered, ((LicenseForm)w.Dialogs.Single()).StatusLabel.Text);
                string page = null;
                // Help links are caught here instead of being opened. The handler is reset in
                // finally so a failing click does not leak it into later tests.
                adxHtmlHelp.Handler = link => page = link;
                try
                {
                    bar.btnHelp.PerformClick();
                }
                finally
                {
                    adxHtmlHelp.Handler = null;
                }
                Assert.Equal(L1.strings.ProductHelpLink, page);
                // Help opens no dialog, so the About form is still the only one.
                Assert.Single(w.Dialogs);

                // Activate: the licence form, where a code typed in is refused.
                AdxHelper.FormsManager.DialogHandler = form =>
                {
                    // The handler does what a user would: it types a code, presses activate and
                    // then cancels.
                    LicenseForm licence = (LicenseForm)form;
                    licence.CodeBox.Text = "1234-5678";
                    w.Dialogs.Add(licence);
                    licence.ActivateCode();
                    return DialogResult.Cancel;
                };
                bar.btnReg.PerformClick();
                // The list now holds the About form and the Activate form.
                Assert.Equal(2, w.Dialogs.Count);
                Assert.Equal(new[] { TL.messages.ActivationCodeRefused }, w.Texts);
                // The refused code leaves Activate shown.
                Assert.Equal(BarItemVisibility.Always, bar.btnReg.Visibility);
            }
        }

        [Fact]
        public void AllLookupColumnsAsKeysWarnsThenGoesToTheOptions()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 1, 1.2 }, { 2, 2.5 } }));
            using (var w = new Wizard(path, "Main", "B3"))
            {
                w.Open();
                w.Next();
                w.Next();
                // Auto select pairs ID and Price, which are all of the lookup columns.
                Click(Get<SimpleButton>(w.Form.GetKeyColumnsTab(), "btnAutoSelect"));
                // Cancel on the warning keeps step 3.
                w.Answer = info => DialogResult.Cancel;
                w.Next();
                Assert.Equal(new[] { L1.messages.msgAllUpdatingColumnsAreSelected }, w.Texts);
                Assert.Equal(3, w.Step);

                // OK with "do not show again" ticked: step 6, and the warning is off.
                w.Answer = info => { info.Checked = true; return DialogResult.OK; };
                w.Next();
                // No lookup column is left to update or add, so steps 4 and 5 are skipped.
                Assert.Equal(6, w.Step);
                Assert.False(P1.Options.Instance.AllUpdatingColumnsWarning);
                // Back returns to step 3, skipping the same pages.
                w.Back();
                Assert.Equal(3, w.Step);
            }
        }

        [Fact]
        public void Step4IsSkippedWhenEveryMainColumnIsAKey()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name" }, { 1, "Apple" }, { 2, "Pear" } }),
                ("Lookup", new object[,] { { "ID", "Name", "Stock" }, { 1, "Apple", 10 }, { 2, "Pear", 7 } }));
            using (var w = new Wizard(path, "Main", "B3"))
            {
                w.Open();
                w.Next();
                w.Next();
                // Both main columns have lookup columns of the same name, so every main column
                // becomes a key.
                Click(Get<SimpleButton>(w.Form.GetKeyColumnsTab(), "btnAutoSelect"));
                w.Next();
                // Nothing is left to update, so Next goes from 3 to 5.
                Assert.Equal(5, w.Step);
                w.Back();
                Assert.Equal(3, w.Step);
            }
        }

        [Fact]
        public void Step5IsSkippedWhenEveryLookupColumnIsUsed()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 } }),
                ("Lookup", new object[,] { { "ID", "Price" }, { 1, 1.2 }, { 2, 2.5 } }));
            using (var w = new Wizard(path, "Main", "B3"))
            {
                w.OpenOnStep4();
                // Price is updated, so with ID as key every lookup column is used.
                Click(Get<SimpleButton>(w.Form.GetUpdateColumnsTab(), "btnAutoSelect"));
                w.Next();
                Assert.Equal(6, w.Step);
                w.Back();
                // Back from 6 lands on 4, skipping 5 in both directions.
                Assert.Equal(4, w.Step);
            }
        }

        [Fact]
        public void CaseSensitiveKeysMatchOnlyTheSameCase()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "Name", "Price" }, { "Apple", null }, { "Pear", null } }),
                ("Lookup", new object[,] { { "Name", "Price" }, { "APPLE", 1.2 }, { "Pear", 2.5 } }));
            using (var w = new Wizard(path, "Main", "A2"))
            {
                w.Open();
                w.Next();
                w.Next();
                P1.KeyColumnsTab keys = w.Form.GetKeyColumnsTab();
                Get<CheckEdit>(keys, "cbCaseSensitive").Checked = true;
                TreeList tree = Get<TreeList>(keys, "trKeyColumns");
                // Name is the key, compared with case taken into account.
                TreeListClicks.Click(tree, tree.Nodes[0], Get<TreeListColumn>(keys, "trColumnCheckBox"));
                w.Next();
                Click(Get<SimpleButton>(w.Form.GetUpdateColumnsTab(), "btnAutoSelect"));
                w.Next();
                // All lookup columns are used, so step 5 is skipped: the first Next goes from 4 to
                // 6 and the second finishes.
                w.Next();
                Assert.Equal(DialogResult.OK, w.Form.DialogResult);
                // What MtwWizard.Execute runs once the dialog closed with OK.
                P1.ActionProcess.Instance.Run();
                // APPLE differs from Apple in case and finds no match, so B2 stays empty; Pear
                // matches and gets 2.5.
                Assert.Null(TestWorkbook.Value(w.App, "Main", "B2"));
                Assert.Equal(2.5, TestWorkbook.Value(w.App, "Main", "B3"));
            }
        }

        [Fact]
        public void FinishInShowWizardMergesAndExcelGoesOnToTheNextMerge()
        {
            // An exception that reaches Excel's message loop ends Excel.
            var unhandled = new List<Exception>();
            // Exceptions that reach the message loop are collected instead of ending the test run.
            System.Threading.ThreadExceptionEventHandler record = (sender, e) => unhandled.Add(e.Exception);
            Application.ThreadException += record;
            try
            {
                using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
                {
                    w.ShowWizard(wizard =>
                    {
                        // Form is pointed at the live dialog so the Next helper drives it.
                        w.Form = wizard;
                        // Next goes to 2, then to 3; ID is ticked as key; Next goes to 4; Price is
                        // auto-updated; then 5, then 6, and the last Next finishes.
                        w.Next();
                        w.Next();
                        P1.KeyColumnsTab keys = wizard.GetKeyColumnsTab();
                        TreeList tree = Get<TreeList>(keys, "trKeyColumns");
                        TreeListClicks.Click(tree, tree.Nodes[0], Get<TreeListColumn>(keys, "trColumnCheckBox"));
                        w.Next();
                        Click(Get<SimpleButton>(wizard.GetUpdateColumnsTab(), "btnAutoSelect"));
                        w.Next();
                        w.Next();
                        w.Next();
                    });
                    // The dialog is gone, so Dispose must not touch it.
                    w.Form = null;
                    // The merge is written; what Execute posts on completion reports it and lets the
                    // wizard's dispatcher go, and Excel goes on.
                    Assert.Equal(1.2, TestWorkbook.Value(w.App, "Main", "C2"));
                    // The pump gives the completion report time to be shown.
                    Pump(1000);
                    Assert.Equal(new[] { "2 rows of 3 matched.\n1 column updated.\n1 column added.\n1 new row added." }, w.Texts);
                    // Nothing went unhandled while the merge finished.
                    Assert.Empty(unhandled);

                    int step = 0;
                    w.ShowWizard(wizard => step = wizard.ActiveTab.ID);
                    // A second launch opens on step 1, so the first run left nothing behind that
                    // would block it.
                    Assert.Equal(1, step);
                }
            }
            finally
            {
                // The handler is removed even when an assert fails.
                Application.ThreadException -= record;
            }
        }

        #region Helpers

        private static void Click(SimpleButton button)
        {
            // Asserting Enabled makes a disabled button fail the test instead of passing
            // unnoticed.
            Assert.True(button.Enabled);
            button.PerformClick();
            Pump(200);
        }

        /// <summary>Opens the list of the cell as a click does and picks the entry shown as text.</summary>
        private static void PickFromList(TreeList tree, TreeListNode node, TreeListColumn column, string text)
        {
            TreeListClicks.Click(tree, node, column);
            // When the first click only focuses the cell, a second click opens its editor.
            if (tree.ActiveEditor == null)
                TreeListClicks.Click(tree, node, column);
            ComboBoxEdit list = (ComboBoxEdit)tree.ActiveEditor;
            // The entry is chosen by its shown text.
            list.SelectedIndex = list.Properties.Items.Cast<object>().Select(item => item.ToString()).ToList().IndexOf(text);
            // Closing the popup commits the chosen entry to the cell.
            list.ClosePopup();
            Pump(200);
        }

        private static void DoubleClickCell(TreeList tree, TreeListNode node, TreeListColumn column)
        {
            TreeListClicks.Click(tree, node, column);
            TreeListClicks.Click(tree, node, column);
            // The double click is raised through reflection because OnDoubleClick is protected;
            // the two clicks before it focus the cell first.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { EventArgs.Empty });
            Pump(200);
        }

        private static void Press(Control control, Keys key)
        {
            // OnKeyDown is protected, so the key is raised through reflection.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
            Pump(200);
        }

        /// <summary>The lookup columns chosen to be added.</summary>
        private static string Added(IEnumerable<P1.MergeSettingsItem> items)
        {
            // Items with a master are the added ones. For example, adding only Stock gives
            // "Stock".
            return string.Join(",", items.Where(i => i.Master != null).Select(i => i.Lookup.Name));
        }

        private static string Pairs(IEnumerable<P1.MergeSettingsItem> items)
        {
            // Gives "master=lookup" for each paired item, in order. For example, auto select on
            // step 3 gives "ID=ID,Price=Price".
            return string.Join(",", items.Where(i => i.Lookup != null).Select(i => i.Master.Name + "=" + i.Lookup.Name));
        }

        /// <summary>Excel with the add-in and a workbook; messages and library dialogs are answered
        /// by the test.</summary>
        private sealed class Wizard : IDisposable
        {
            /// <summary>
            /// Each Wizard has its own Excel application.
            /// </summary>
            internal readonly Excel.ApplicationClass App = new Excel.ApplicationClass();
            internal readonly List<MessageInfo> Shown = new List<MessageInfo>();
            internal readonly List<Form> Dialogs = new List<Form>();
            /// <summary>
            /// The default answer is OK; tests replace it to cancel or to tick the box.
            /// </summary>
            internal Func<MessageInfo, DialogResult> Answer = info => DialogResult.OK;
            /// <summary>
            /// The dialog under test. Open sets it, or a test sets it inside ShowWizard's look.
            /// </summary>
            internal P1.MtwWizard Form;
            private readonly ADXAddinModule module;

            internal Wizard(string path, string sheet, string selection)
            {
                // Every library dialog is recorded and cancelled unless a test sets its own
                // handler.
                AdxHelper.FormsManager.DialogHandler = form => { Dialogs.Add(form); return DialogResult.Cancel; };
                Messages.Handler = info => { Shown.Add(info); return Answer(info); };
                // Options are reset before the add-in loads, so its steps start from these values.
                ResetOptions();
                module = Host.Load(typeof(P1.AddinModule), App, path);
                Select(sheet, selection);
                // Dialogs raised while loading and selecting are not counted by the tests.
                Dialogs.Clear();
            }

            /// <summary>The options the steps show, as they are when nothing was saved.</summary>
            private static void ResetOptions()
            {
                P1.Options options = P1.Options.Instance;
                options.CreateBackup = options.MasterTableHasHeader = options.LookupTableHasHeader = true;
                options.AddNewRowsToTheEnd = options.AddStatusColumn = options.SetColorOfUpdatedCells = true;
                options.AddDuplicateRows = options.AddDuplicateRowsToTheEnd = false;
                options.UpdateOnlyEmptyCells = options.UpdateIfLookupContainsData = options.CaseSensitiveMatch = false;
                // The all-keys warning starts on, so the test that turns it off sees the change.
                options.AllUpdatingColumnsWarning = true;
                options.UpdatedValuesColor = Color.SkyBlue;
            }

            internal string[] Texts { get { return Shown.Select(info => info.Text).ToArray(); } }

            internal void Select(string sheet, string address)
            {
                Excel.Worksheet ws = (Excel.Worksheet)App.ActiveWorkbook.Worksheets[sheet];
                ws.Select();
                // The sheet is selected first because Excel selects a range only on the active
                // sheet.
                ws.Range[address].Select();
            }

            /// <summary>AddinManager.showWizard, as the licence check would call it; look runs on the
            /// dialog once it shows step 1, then the dialog is cancelled unless look closed it.</summary>
            internal void ShowWizard(Action<P1.MtwWizard> look)
            {
                // A Windows Forms timer ticks on the UI thread, so its ticks arrive through
                // showWizard's modal loop.
                Timer timer = new Timer { Interval = 50 };
                Stopwatch watch = Stopwatch.StartNew();
                timer.Tick += (sender, e) =>
                {
                    P1.MtwWizard wizard = P1.MtwWizard.Instance;
                    if (wizard == null || !wizard.Visible)
                        return;
                    // The tick waits until step 1 has an address, but gives up waiting after 10
                    // seconds.
                    if (wizard.GetSelectFirstRangeTab().ebSelection.RangeAddress == "" && watch.ElapsedMilliseconds < 10000)
                        return;
                    // The timer is stopped before the look runs, so the look's own pumping does
                    // not re-enter the tick.
                    timer.Stop();
                    if (look != null)
                        look(wizard);
                    // The dialog is cancelled only if the look did not already close it.
                    if (wizard.DialogResult == DialogResult.None)
                        wizard.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                try
                {
                    // showWizard is called by name, as the licence check would call it.
                    Call(P1.AddinManager.Getinstance(), "showWizard", IntPtr.Zero);
                }
                finally
                {
                    // The timer is disposed even if showWizard throws.
                    timer.Dispose();
                }
            }

            /// <summary>The wizard as showWizard creates it, with what its Initialize posts run.</summary>
            internal void Open()
            {
                // A dialog from an earlier Open is disposed first.
                if (Form != null)
                    Form.Dispose();
                // The process gets this Excel before the wizard is built, as showWizard would set
                // it.
                P1.ActionProcess.Instance.ExcelApp = App;
                Form = new P1.MtwWizard(P1.AddinManager.Getinstance());
                Form.Show();
                // Initialize runs only after Show; the pump then lets what it posts run.
                Call(Form, "Initialize");
                Pump(600);
            }

            internal void Back()
            {
                Get<SimpleButton>(Form, "btnBack").PerformClick();
                Pump(400);
            }

            /// <summary>Steps 1 to 3 with the main table's first column as the key.</summary>
            internal void OpenOnStep4()
            {
                Open();
                Next();
                Next();
                P1.KeyColumnsTab keys = Form.GetKeyColumnsTab();
                TreeList tree = Get<TreeList>(keys, "trKeyColumns");
                TreeListClicks.Click(tree, tree.Nodes[0], Get<TreeListColumn>(keys, "trColumnCheckBox"));
                // The Next after ticking ID moves from step 3 to step 4.
                Next();
            }

            /// <summary>
            /// Step is the ID of the page shown, from 1 to 6.
            /// </summary>
            internal int Step { get { return Form.ActiveTab.ID; } }

            internal void Next()
            {
                Form.btnNext.PerformClick();
                Pump(400);
            }

            public void Dispose()
            {
                try
                {
                    // The dialog is closed before the process is disposed, then the options are
                    // reset before the add-in closes and saves them.
                    if (Form != null && !Form.IsDisposed)
                        Form.Dispose();
                    P1.ActionProcess.Instance.Dispose();
                    // The add-in saves the options when it ends: leave them as they were.
                    ResetOptions();
                    Host.Close(module, App);
                }
                finally
                {
                    // The handlers are cleared even if closing fails, so the next test starts
                    // without them.
                    AdxHelper.FormsManager.DialogHandler = null;
                    Messages.Handler = null;
                }
            }
        }
        #endregion
    }
}
