extern alias part002;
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
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Xunit;
using static MergeTables.Tests.Ui;
using Excel = Microsoft.Office.Interop.Excel;
using P2 = part002::ObroVik.AddIns.XLMergeTables;
using W = part002::ObroVik.AddIns.XLMergeTables.Forms;

namespace MergeTables.Tests.Part002
{
    /// <summary>The wizard's steps, tried from behind the licence check: the wizard is created as
    /// mtwWizard.Execute creates it (with the refused licence it opens on the welcome page and its
    /// Next does nothing), the pages are changed as that Next does once the licence lets it
    /// (GotoNextPage), and the merge is started at ActionProcess.Run, where its Finish goes on
    /// after checking the licence again.</summary>
    public class WizardTests
    {
        [Fact]
        public void WelcomePageShowsTheRefusedLicenceWithItsLinks()
        {
            using (var s = new Session(Tables()))
            {
                s.Open();
                W.tsWelcome welcome = Get<W.tsWelcome>(s.Form, "welcomeMainPanel");
                Assert.Equal("tsWelcome", s.Page);
                Assert.Equal("Merge Two Tables", s.Form.Text);
                Assert.Equal("Your trial period has expired.", Get<LabelControl>(welcome, "WelcomeTrialInfoLabel").Text);
                Assert.False(Get<Control>(welcome, "WelcomeClickNextButtonLabel").Visible);
                Assert.False(Get<Control>(welcome, "pnlRegistrationInfo").Visible);
                Assert.False(Get<Control>(s.Form, "btnFinish").Visible);
                // The links: the home page and the support request, which names the version as a trial's.
                Assert.Equal(P2.Consts.ProductHomePage, Get<LinkLabel>(welcome, "lblHomePage").Links[0].LinkData);
                Assert.Equal(string.Format(P2.Consts.SupportWebsiteRequestURI, "mergetables.net", P2.Consts.ProductVersion + "T"),
                    Get<LinkLabel>(welcome, "lblSupportPage").Links[0].LinkData);

                // Mistake: Next clicked all the same; its handler is off, the page stays.
                Get<SimpleButton>(s.Form, "btnNext").PerformClick();
                Assert.Equal("tsWelcome", s.Page);

                // Activate: the activation dialog refuses the code typed in; Next still leads nowhere.
                s.Code = "MTW-1234-5678";
                Get<SimpleButton>(welcome, "WelcomeEnterCodeButton").PerformClick();
                Assert.Contains("not registered", ((LicenseForm)s.Dialogs.Single()).StatusLabel.Text);
                Assert.Equal(MessageBoxIcon.Error, s.Shown.Single().Icon);
                Get<SimpleButton>(s.Form, "btnNext").PerformClick();
                Assert.Equal("tsWelcome", s.Page);
            }
        }

        [Fact]
        public void MasterTableStepTakesTheRegionOrThePickedRangeAndRefusesAOneRowTable()
        {
            using (var s = new Session(Tables()))
            {
                s.Open();
                s.Next();
                W.tsSelectFirstRange step = s.Form.GetFirstRangePanel();
                ButtonEdit edit = step.EditRangeControl;
                Assert.Equal("Merge Two Tables: Step 1 of 5", s.Form.Text);
                Assert.Equal("$A$1:$C$5", edit.Text);
                Assert.False(Get<Control>(step, "ProcessFilteredOnlyPanel").Visible);

                CheckEdit backup = Get<CheckEdit>(step, "cbCreateBackupWorksheet");
                Assert.True(backup.Checked);
                backup.Checked = false;
                Assert.False(s.Form.Options.WorkseetBackupCopy);

                // The picker asks Excel for a range; a block is taken as picked.
                string prompt = null, offered = null;
                s.App.InputBoxHandler = (text, title, value) => { prompt = text; offered = value; return "A1:C1"; };
                ClickButton(edit);
                Assert.StartsWith("Select the Master Table.", prompt);
                Assert.Equal("$A$1:$C$5", offered);
                Assert.Equal("$A$1:$C$1", edit.Text);

                // Mistake: the header row alone is refused, the step stays.
                s.Next();
                Assert.Equal("tsSelectFirstRange", s.Page);
                Assert.StartsWith("The Master Table is not valid!", s.Shown.Single().Text);

                // A cell picked inside the table gives the whole table.
                s.App.InputBoxHandler = (text, title, value) => "B4";
                ClickButton(edit);
                Assert.Equal("$A$1:$C$5", edit.Text);
                s.Next();
                Assert.Equal("tsSelectSecondRange", s.Page);
                Assert.Equal("$A$2:$C$5", s.Form.ActionProcess.FirstSource.DataRange.get_Address());
            }
        }

        [Fact]
        public void LookupTableStepListsTheOtherSheetsAndRefusesTwoBlocks()
        {
            string path = TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 }, { 3, "Plum", 4 } }),
                ("Lookup", new object[,] { { "ID", "Price", "Stock" }, { 1, 1.2, 10 }, { 3, 2.5, 7 }, { 4, 9.9, 1 } }),
                ("Notes", new object[,] { { "Note" }, { "a" }, { "b" } }));
            using (var s = new Session(path))
            {
                s.Open();
                s.Next();
                s.Next();
                W.tsSelectSecondRange step = s.Form.GetSecondRangePanel();
                TreeList tree = Get<TreeList>(step, "trSecondRange");
                TreeListNode book = tree.Nodes.Cast<TreeListNode>().Single();
                Assert.Equal(s.App.ActiveWorkbook.Name, book.GetValue(0));
                Assert.Equal(new[] { "Main", "Lookup", "Notes" }, book.Nodes.Cast<TreeListNode>().Select(n => n.GetValue(0)));
                // The master's sheet is left out; the next sheet is chosen and its table filled in.
                Assert.False(book.Nodes[0].Visible);
                Assert.Same(book.Nodes[1], tree.FocusedNode);
                Assert.Equal("$A$1:$C$4", step.EditRangeControl.Text);

                // Another sheet clicked: its table; then back to the lookup's sheet.
                TreeListClicks.Click(tree, book.Nodes[2], tree.Columns[0]);
                Assert.Equal("Notes", ((Excel.Worksheet)s.App.ActiveSheet).Name);
                Assert.Equal("$A$1:$A$3", step.EditRangeControl.Text);
                TreeListClicks.Click(tree, book.Nodes[1], tree.Columns[0]);
                Assert.Equal("$A$1:$C$4", step.EditRangeControl.Text);

                // Mistake: two blocks typed in.
                step.EditRangeControl.Text = "A1:C2,A4:C4";
                s.Next();
                Assert.Equal("tsSelectSecondRange", s.Page);
                Assert.StartsWith("The Lookup Table is not valid!", s.Shown.Single().Text);

                step.EditRangeControl.Text = "$A$1:$C$4";
                s.Next();
                Assert.Equal("tsKeyColumns", s.Page);
                Excel.Range lookup = s.Form.ActionProcess.SecondSource.DataRange;
                Assert.Equal("Lookup!$A$2:$C$4", lookup.Worksheet.Name + "!" + lookup.get_Address());
            }
        }

        [Fact]
        public void LookupTableOverlappingTheMasterOnItsSheetIsRefused()
        {
            string path = TestWorkbook.Create(("Main", new object[,] { { "ID", "Name", null, "ID", "Stock" }, { 1, "Apple", null, 1, 10 }, { 2, "Pear", null, 3, 7 } }));
            using (var s = new Session(path))
            {
                s.Select("A2");
                s.Open();
                s.Next();
                s.Next();
                W.tsSelectSecondRange step = s.Form.GetSecondRangePanel();
                // The only sheet stays listed, and nothing is filled in for the master's own sheet.
                Assert.True(Get<TreeList>(step, "trSecondRange").Nodes[0].Nodes[0].Visible);
                Assert.Equal("", step.EditRangeControl.Text);
                step.EditRangeControl.Text = "B1:E3";
                s.Next();
                Assert.Equal("tsSelectSecondRange", s.Page);
                Assert.Equal("Master and Lookup tables must not overlap!", s.Shown.Single().Text);
                step.EditRangeControl.Text = "D1:E3";
                s.Next();
                Assert.Equal("tsKeyColumns", s.Page);
            }
        }

        [Fact]
        public void FilteredLookupTableIsRefused()
        {
            using (var s = new Session(Filtered("Lookup")))
            {
                s.Open();
                s.Next();
                s.Next();
                s.Next();
                Assert.Equal("tsSelectSecondRange", s.Page);
                Assert.StartsWith("For correct work of the Merge Tables Wizard, your Lookup Table should be unfiltered.", s.Shown.Single().Text);
            }
        }

        [Fact]
        public void KeyColumnsStepPairsTheKeysAndRefusesNone()
        {
            using (var s = new Session(Tables()))
            {
                s.OpenAt("tsKeyColumns");
                W.tsKeyColumns step = s.Form.GetKeyColumnsPanel();
                TreeList keys = step.KeyColumns;
                Assert.Equal(new[] { "-ID|1|", "-Name|Apple|", "-Price||" }, KeyRows(keys));
                Assert.True(Get<CheckEdit>(step, "cbFirstRangeHasHeader").Checked);
                Assert.True(Get<CheckEdit>(step, "cbSecondRangeHasHeader").Checked);

                // Auto Detect ticks the columns of the same name in both tables.
                Get<SimpleButton>(step, "btnAutoDetectKeyColumns").PerformClick();
                Assert.Equal(new[] { "+ID|1|ID", "-Name|Apple|", "+Price||Price" }, KeyRows(keys));
                Assert.Equal("2", Get<LabelControl>(step, "lblRange1SelectedColumnsCount").Text);

                // Mistake: everything unselected; leaving the step is refused.
                SimpleButton unselect = Get<SimpleButton>(step, "btnUnselectAllKeyColumns");
                unselect.PerformClick();
                Assert.False(unselect.Enabled);
                s.Next();
                Assert.Equal("tsKeyColumns", s.Page);
                Assert.Equal("Please select at least one column for comparison.", s.Shown.Single().Text);

                // Ticking ID pairs it with the lookup's ID.
                TreeListClicks.Click(keys, keys.Nodes[0], keys.Columns[0]);
                Assert.Equal(new[] { "+ID|1|ID", "-Name|Apple|", "-Price||" }, KeyRows(keys));
                s.Next();
                Assert.Equal("tsDisplayColumns", s.Page);
                P2.Actions.ActionProcess process = s.Form.ActionProcess;
                Assert.Equal(new[] { "ID" }, process.FirstSource.RangeColumns.KeyColumns.Select(c => c.ColumnName));
                Assert.Equal(new[] { "ID" }, process.SecondSource.RangeColumns.KeyColumns.Select(c => c.ColumnName));
            }
        }

        [Fact]
        public void KeyColumnsWithoutHeadersArePairedByHand()
        {
            using (var s = new Session(Tables()))
            {
                s.OpenAt("tsKeyColumns");
                W.tsKeyColumns step = s.Form.GetKeyColumnsPanel();
                TreeList keys = step.KeyColumns;
                SimpleButton autoDetect = Get<SimpleButton>(step, "btnAutoDetectKeyColumns");

                // Without the lookup's headers there are no same names: Auto Detect is off and the
                // lookup's columns are known by their letters.
                Get<CheckEdit>(step, "cbSecondRangeHasHeader").Checked = false;
                Assert.False(autoDetect.Enabled);
                Assert.Equal(new[] { "Column A", "Column B", "Column C" }, s.Form.ActionProcess.SecondSource.RangeColumns.Select(c => c.ColumnName));

                // Ticking a key opens the lookup's columns to pick its partner from.
                TreeListClicks.Click(keys, keys.Nodes[0], keys.Columns[0]);
                ComboBoxEdit combo = Assert.IsType<ComboBoxEdit>(keys.ActiveEditor);
                Assert.Equal(new[] { "- None -", "Column A", "Column B", "Column C" }, combo.Properties.Items.Cast<object>().Select(i => i.ToString()));
                Pick(combo, "Column A");
                Assert.Equal(new[] { "+ID|1|Column A", "-Name|Apple|", "-Price||" }, KeyRows(keys));
                Assert.Equal("1", Get<LabelControl>(step, "lblRange1SelectedColumnsCount").Text);

                // "- None -" unticks the row.
                TreeListClicks.Click(keys, keys.Nodes[0], keys.Columns[3]);
                Pick(Assert.IsType<ComboBoxEdit>(keys.ActiveEditor), "- None -");
                Assert.Equal(new[] { "-ID|1|", "-Name|Apple|", "-Price||" }, KeyRows(keys));

                // The headers back: the same names return and so does Auto Detect.
                Get<CheckEdit>(step, "cbSecondRangeHasHeader").Checked = true;
                Assert.True(autoDetect.Enabled);
            }
        }

        [Fact]
        public void KeyColumnsFollowANewLookupTable()
        {
            using (var s = new Session(Tables()))
            {
                s.OpenAt("tsKeyColumns");
                s.Back();
                s.Form.GetSecondRangePanel().EditRangeControl.Text = "$B$1:$C$5";
                s.Next();
                // The new lookup holds Price and Stock: Auto Detect pairs Price with its Price only.
                W.tsKeyColumns step = s.Form.GetKeyColumnsPanel();
                Get<SimpleButton>(step, "btnAutoDetectKeyColumns").PerformClick();
                Assert.Equal(new[] { "-ID|1|", "-Name|Apple|", "+Price||Price" }, KeyRows(step.KeyColumns));
                s.Next();
                P2.Actions.xlRange lookup = s.Form.ActionProcess.SecondSource;
                Assert.Same(lookup.RangeColumns[0], lookup.RangeColumns.KeyColumns.Single());
            }
        }

        [Fact]
        public void ColumnActionsStepSetsNoneAddUpdateAndMatch()
        {
            using (var s = new Session(Tables()))
            {
                s.OpenAt("tsDisplayColumns", "ID");
                W.tsDisplayColumns step = s.Form.GetDisplayColumnsPanel();
                TreeList actions = step.DisplayColumns;
                // The key's partner is matched; the others are derived: same name updates, the rest is added.
                Assert.Equal(new[] { "False|ID|Match with|ID", "True|Price|Update values in|Price", "True|Stock|Add to the end|" }, ActionRows(actions));
                Assert.Equal(new[] { "1", "1" }, Counters(step));

                ComboBoxEdit filter = Get<ComboBoxEdit>(step, "cmbShowRowsByType");
                filter.SelectedIndex = 1;
                Assert.Equal(new[] { "Stock" }, Shown(actions));
                filter.SelectedIndex = 3;
                Assert.Equal(new[] { "ID" }, Shown(actions));
                filter.SelectedIndex = 0;

                Get<SimpleButton>(step, "btnClearAllRange2").PerformClick();
                Assert.Equal(new[] { "False|ID|Match with|ID", "False|Price||", "False|Stock||" }, ActionRows(actions));
                Assert.Equal(new[] { "0", "0" }, Counters(step));
                Get<SimpleButton>(step, "btnSelectAllRange2").PerformClick();
                Assert.Equal(new[] { "1", "1" }, Counters(step));

                // Mistake: Stock to "Update values in", and the master column list closed unpicked.
                TreeListNode stock = actions.Nodes.Cast<TreeListNode>().Single(n => n.GetValue(1).ToString() == "Stock");
                TreeListClicks.Click(actions, stock, actions.Columns[2]);
                Pick(Assert.IsType<ComboBoxEdit>(actions.ActiveEditor), "Update values in");
                ComboBoxEdit master = Assert.IsType<ComboBoxEdit>(actions.ActiveEditor);
                Assert.Equal(new[] { "- None -", "Name", "Price" }, master.Properties.Items.Cast<object>().Select(i => i.ToString()));
                Cancel(master);
                s.Next();
                Assert.Equal("tsDisplayColumns", s.Page);
                Assert.StartsWith("You must select a column name from the Master Table", s.Shown.Single().Text);
                Assert.Same(stock, actions.FocusedNode);

                TreeListClicks.Click(actions, stock, actions.Columns[2]);
                Pick(Assert.IsType<ComboBoxEdit>(actions.ActiveEditor), "Add to the end");
                TreeListNode price = actions.Nodes.Cast<TreeListNode>().Single(n => n.GetValue(1).ToString() == "Price");
                TreeListClicks.Click(actions, price, actions.Columns[2]);
                Pick(Assert.IsType<ComboBoxEdit>(actions.ActiveEditor), "None");
                Assert.Equal(new[] { "False|ID|Match with|ID", "False|Price||", "True|Stock|Add to the end|" }, ActionRows(actions));
                Assert.Equal(new[] { "0", "1" }, Counters(step));
                s.Next();
                Assert.Equal("tsResultOptions", s.Page);
                Assert.Empty(s.Form.ActionProcess.FirstSource.UpdatedColumns);
                Assert.Equal(new[] { "Stock" }, s.Form.ActionProcess.FirstSource.InsertedRange2Columns.Select(c => c.ColumnName));
            }
        }

        [Fact]
        public void ColumnActionsFollowTheKeysAndTheMasterTableWhenTheyChange()
        {
            using (var s = new Session(Tables()))
            {
                s.OpenAt("tsDisplayColumns", "ID");
                TreeList actions = s.Form.GetDisplayColumnsPanel().DisplayColumns;
                // Price made a key: matched, and gone from the master columns to update.
                s.Back();
                s.Keys("ID", "Price");
                s.Next();
                Assert.Equal(new[] { "False|ID|Match with|ID", "False|Price|Match with|Price", "True|Stock|Add to the end|" }, ActionRows(actions));
                s.Back();
                s.Keys("ID");
                s.Next();
                Assert.Equal(new[] { "False|ID|Match with|ID", "True|Price|Update values in|Price", "True|Stock|Add to the end|" }, ActionRows(actions));

                // The master table narrowed to ID and Name: there is no master Price to update.
                s.Back();
                s.Back();
                s.Back();
                s.Form.GetFirstRangePanel().EditRangeControl.Text = "$A$1:$B$5";
                s.Next();
                s.Next();
                s.Keys("ID");
                s.Next();
                Assert.Equal(new[] { "False|ID|Match with|ID", "True|Price|Add to the end|", "True|Stock|Add to the end|" }, ActionRows(actions));
                s.Next();
                Assert.Empty(s.Form.ActionProcess.FirstSource.UpdatedColumns);
            }
        }

        [Fact]
        public void ResultOptionsReachTheOptionsAndTheMerge()
        {
            using (var s = new Session(Tables()))
            {
                s.OpenAt("tsDisplayColumns", "ID");
                Excel.Worksheet main = (Excel.Worksheet)s.App.ActiveWorkbook.Worksheets["Main"];
                main.Range["C3"].Interior.Color = ColorTranslator.ToOle(Color.Yellow);
                TreeList actions = s.Form.GetDisplayColumnsPanel().DisplayColumns;
                TreeListNode price = actions.Nodes.Cast<TreeListNode>().Single(n => n.GetValue(1).ToString() == "Price");

                // Mistake: Price left out, nothing updates: the update and colour options are off.
                TreeListClicks.Click(actions, price, actions.Columns[0]);
                s.Next();
                W.tsResultOptions step = s.Form.GetResultOptionsPanel();
                string[] updateBoxes = { "cbUpdateOnlyEmptyMasterTableValues", "cbUpdateWithNonEmptyValues", "cbClearColorOfNonUpdatedCells", "cbChangeUpdatedValuesColor" };
                Assert.All(updateBoxes, box => Assert.False(Get<CheckEdit>(step, box).Enabled));
                s.Back();
                TreeListClicks.Click(actions, price, actions.Columns[0]);
                s.Next();
                Assert.All(updateBoxes, box => Assert.True(Get<CheckEdit>(step, box).Enabled));

                // Each box from its default to the other state; the colour picked.
                foreach (string box in updateBoxes.Concat(new[] { "cbAddNewRows", "cbInsertUpdateStatusColumn" }))
                    Get<CheckEdit>(step, box).Checked = !Get<CheckEdit>(step, box).Checked;
                Get<ColorPickEdit>(step, "edUpdatedValuesColor").Color = Color.Orange;
                P2.AppOptions options = s.Form.Options;
                Assert.Equal(new[] { true, true, true, true, false, false }, new[] { options.UpdateOnlyEmptyMasterTableValues, options.UpdateWithNonEmptyValues,
                    options.ClearColorOfNonUpdatedCells, options.ChangeUpdatedValuesColor, options.AddNewRowsToTheEnd, options.InsertUpdateStatusColumn });
                Assert.Equal(Color.Orange.ToArgb(), options.UpdatedValuesColor.ToArgb());

                s.Next();
                Assert.Equal("tsFinish", s.Page);
                s.Form.ActionProcess.Run();
                Assert.Equal(DialogResult.OK, s.Form.DialogResult);
                // Only the empty Price is updated, and coloured; the colour of the rest of the column is
                // cleared; Stock is added; no status column, no new row for ID 4.
                Assert.Equal(new object[] { "ID", "Name", "Price", "Stock", null }, Row(main, 1));
                Assert.Equal(new object[] { 1d, "Apple", 1.2, 10d, null }, Row(main, 2));
                Assert.Equal(new object[] { 2d, "Pear", 3.5, null, null }, Row(main, 3));
                Assert.Equal(new object[] { 3d, "Plum", 4d, 7d, null }, Row(main, 4));
                Assert.Equal(new object[] { 5d, "Kiwi", 2d, 3d, null }, Row(main, 5));
                Assert.Equal(new object[] { null, null, null, null, null }, Row(main, 6));
                Assert.Equal(ColorTranslator.ToOle(Color.Orange), Convert.ToInt32(main.Range["C2"].Interior.Color));
                Assert.Equal(Excel.XlColorIndex.xlColorIndexNone, (Excel.XlColorIndex)Convert.ToInt32(main.Range["C3"].Interior.ColorIndex));
            }
        }

        [Fact]
        public void FilteredMasterTableProcessesVisibleRowsOnlyAndAddsNoRows()
        {
            using (var s = new Session(Filtered("Main")))
            {
                s.Open();
                s.Next();
                W.tsSelectFirstRange first = s.Form.GetFirstRangePanel();
                Assert.True(Get<Control>(first, "ProcessFilteredOnlyPanel").Visible);
                Assert.False(Get<Control>(first, "AutoSelectTableTipPanel").Visible);
                Assert.True(s.Form.Options.ProcessFilteredRowsOnly);
                s.Next();
                s.Next();
                s.Keys("ID");
                s.Next();
                s.Next();
                // New rows can't go below a filtered table: the box is off, the saved option kept.
                CheckEdit addRows = Get<CheckEdit>(s.Form.GetResultOptionsPanel(), "cbAddNewRows");
                Assert.False(addRows.Enabled);
                Assert.False(addRows.Checked);
                Assert.True(s.Form.Options.AddNewRowsToTheEnd);
                s.Next();
                s.Form.ActionProcess.Run();
                // IDs 1 and 3 are shown: Apple's Price is updated, the hidden Kiwi's is not; no row is added.
                Excel.Worksheet main = (Excel.Worksheet)s.App.ActiveWorkbook.Worksheets["Main"];
                Assert.Equal(1.2, Row(main, 2)[2]);
                Assert.Equal(2d, Row(main, 5)[2]);
                Assert.Null(Row(main, 6)[0]);
            }
        }

        [Fact]
        public void CommandBarShowsAboutAndHelpAndRefusesActivation()
        {
            using (var s = new Session(Tables()))
            {
                s.Open();
                W.pnlCommandBar bar = Get<W.pnlCommandBar>(s.Form, "bar1");
                Assert.NotNull(bar);
                Assert.Equal(BarItemVisibility.Always, Get<BarButtonItem>(bar, "btnReg").Visibility);

                Get<BarButtonItem>(bar, "btnAbout").PerformClick();
                LicenseForm about = (LicenseForm)s.Dialogs.Single();
                Assert.Contains("not registered", about.StatusLabel.Text);

                string help = null;
                adxHtmlHelp.Handler = page => help = page;
                try
                {
                    Get<BarButtonItem>(bar, "btnHelp").PerformClick();
                }
                finally
                {
                    adxHtmlHelp.Handler = null;
                }
                Assert.Equal(P2.Consts.ProductHelpLink, help);

                // Mistake: a code typed in for activation; it is refused and the licence stays as it was.
                s.Code = "MTW-0000";
                Get<BarButtonItem>(bar, "btnReg").PerformClick();
                Assert.Equal(2, s.Dialogs.Count);
                Assert.Equal(MessageBoxIcon.Error, s.Shown.Single().Icon);
                Assert.Equal(BarItemVisibility.Always, Get<BarButtonItem>(bar, "btnReg").Visibility);
            }
        }

        #region Helpers
        /// <summary>The main table (ID, Name, Price) and the lookup table (ID, Price, Stock): IDs 1, 3
        /// and 5 match, 2 is only in the main table, 4 only in the lookup.</summary>
        private static string Tables()
        {
            return TestWorkbook.Create(
                ("Main", new object[,] { { "ID", "Name", "Price" }, { 1, "Apple", null }, { 2, "Pear", 3.5 }, { 3, "Plum", 4 }, { 5, "Kiwi", 2 } }),
                ("Lookup", new object[,] { { "ID", "Price", "Stock" }, { 1, 1.2, 10 }, { 3, null, 7 }, { 5, 6.6, 3 }, { 4, 9.9, 1 } }));
        }

        /// <summary>The tables with the sheet's table filtered to some of its IDs.</summary>
        private static string Filtered(string sheet)
        {
            string path = Tables();
            using (var book = new ClosedXML.Excel.XLWorkbook(path))
            {
                book.Worksheet(sheet).Range("A1:C5").SetAutoFilter().Column(1).AddFilter(1).AddFilter(3);
                book.Save();
            }
            return path;
        }

        /// <summary>A click on the edit's "..." button.</summary>
        private static void ClickButton(ButtonEdit edit)
        {
            edit.Controls.OfType<Button>().Single().PerformClick();
            Pump(100);
        }

        /// <summary>The row of the open list highlighted and clicked.</summary>
        private static void Pick(ComboBoxEdit combo, string item)
        {
            ComboBox list = combo.Controls.OfType<ComboBox>().Single();
            list.SelectedIndex = list.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(item);
            combo.ClosePopup();
            Pump(100);
        }

        /// <summary>The open list closed without a pick (Esc).</summary>
        private static void Cancel(ComboBoxEdit combo)
        {
            Pump(150);
            combo.Controls.OfType<ComboBox>().Single().DroppedDown = false;
            Pump(100);
        }

        private static string[] KeyRows(TreeList keys)
        {
            return keys.Nodes.Cast<TreeListNode>().Select(n => ((bool)n.GetValue(0) ? "+" : "-") + n.GetValue(1) + "|" + n.GetValue(2) + "|" + n.GetValue(3)).ToArray();
        }

        private static string[] ActionRows(TreeList actions)
        {
            return actions.Nodes.Cast<TreeListNode>().Select(n => string.Join("|", Enumerable.Range(0, 4).Select(i => Convert.ToString(n.GetValue(i))))).ToArray();
        }

        private static string[] Shown(TreeList actions)
        {
            return actions.Nodes.Cast<TreeListNode>().Where(n => n.Visible).Select(n => n.GetValue(1).ToString()).ToArray();
        }

        /// <summary>The Update and Add counters.</summary>
        private static string[] Counters(W.tsDisplayColumns step)
        {
            return new[] { Get<LabelControl>(step, "lblRange2UpdatedColumnsCount").Text, Get<LabelControl>(step, "lblRange2AddedColumnsCount").Text };
        }

        private static object[] Row(Excel.Worksheet sheet, int row)
        {
            return Enumerable.Range(1, 5).Select(c => ((Excel.Range)sheet.Cells[row, c]).Value2).ToArray();
        }

        /// <summary>Excel with the add-in, a workbook (the main table's B3 selected) and its main window;
        /// messages and the library's dialogs are answered by the test.</summary>
        private sealed class Session : IDisposable
        {
            internal readonly Excel.ApplicationClass App = new Excel.ApplicationClass();
            internal readonly List<MessageInfo> Shown = new List<MessageInfo>();
            internal readonly List<Form> Dialogs = new List<Form>();
            /// <summary>The activation code the user types into the licence dialog (none: closes it).</summary>
            internal string Code;
            internal W.mtwWizard Form;
            private readonly ADXAddinModule module;
            private readonly Form excelWindow = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 400, 300) };

            internal Session(string path)
            {
                AdxHelper.FormsManager.DialogHandler = form =>
                {
                    Dialogs.Add(form);
                    LicenseForm licence = form as LicenseForm;
                    if (licence != null && Code != null)
                    {
                        licence.CodeBox.Text = Code;
                        licence.ActivateCode();
                    }
                    return DialogResult.Cancel;
                };
                Messages.Handler = info => { Shown.Add(info); return DialogResult.OK; };
                // A new Excel session: no lookup table kept from an earlier run.
                P2.AppOptions.TemporaryOptions.SecondRangeSave = null;
                excelWindow.Show();
                App.MainWindowHandle = excelWindow.Handle;
                module = Host.Load(typeof(P2.AddinModule), App, path);
                Select("B3");
            }

            /// <summary>Selects a cell of the main table's sheet.</summary>
            internal void Select(string cell)
            {
                Excel.Worksheet sheet = (Excel.Worksheet)App.ActiveWorkbook.Worksheets["Main"];
                sheet.Select();
                sheet.Range[cell].Select();
            }

            internal string Page { get { return Form.pcMain.SelectedTabPage.Name; } }

            /// <summary>The wizard as Execute creates it, on the product's default options, shown;
            /// what it posts itself once shown has run.</summary>
            internal void Open()
            {
                Form = new W.mtwWizard(new AdxThreadInfo());
                P2.AppOptions options = Form.Options;
                options.WorkseetBackupCopy = options.AddNewRowsToTheEnd = options.InsertUpdateStatusColumn = true;
                options.ChangeUpdatedValuesColor = options.ClearColorOfNonUpdatedCells = false;
                options.UpdateOnlyEmptyMasterTableValues = options.UpdateWithNonEmptyValues = false;
                options.UpdatedValuesColor = Color.SkyBlue;
                Form.Show();
                Pump(600);
            }

            /// <summary>Opened and taken to the page with the tables as they are found, the given keys
            /// ticked.</summary>
            internal void OpenAt(string page, params string[] keys)
            {
                Open();
                while (Page != "tsKeyColumns")
                    Next();
                if (page != "tsKeyColumns")
                {
                    Keys(keys);
                    while (Page != page)
                        Next();
                }
            }

            /// <summary>The key columns ticked, by clicks on their check boxes.</summary>
            internal void Keys(params string[] names)
            {
                TreeList tree = Form.GetKeyColumnsPanel().KeyColumns;
                foreach (TreeListNode node in tree.Nodes)
                    if (names.Contains(node.GetValue(1).ToString()) != (bool)node.GetValue(0))
                        TreeListClicks.Click(tree, node, tree.Columns[0]);
            }

            /// <summary>What Next does once the licence lets it.</summary>
            internal void Next()
            {
                Call(Form, "GotoNextPage");
                Pump(150);
            }

            internal void Back()
            {
                Call(Form, "GotoPrevPage");
                Pump(150);
            }

            public void Dispose()
            {
                try
                {
                    if (Form != null)
                        Form.Dispose();
                    Host.Close(module, App);
                }
                finally
                {
                    excelWindow.Dispose();
                    P2.AppOptions.TemporaryOptions.SecondRangeSave = null;
                    AdxHelper.FormsManager.DialogHandler = null;
                    Messages.Handler = null;
                }
            }
        }
        #endregion
    }
}
