/*
 * Event handlers for a wizard that merges two Excel tables: a master table and a lookup table. The
 * user picks each table's range through input boxes or a workbook/sheet tree, and the chosen
 * ranges are auto-expanded, selected in Excel and written back as local addresses. Two DevExpress
 * tree lists make up the setup. tblKeyColumns pairs master columns with lookup columns through a
 * combobox, and tblDisplayColumnsRange2 gives each lookup column an action type and, where needed,
 * a target master column. Their rows are rebuilt from ActionProcess.FirstSource and SecondSource
 * when those sources report filled column names. Option checkboxes copy their state into Options,
 * and the ActionProcess start, progress and finish events drive the cursor, the row counter and
 * how the dialog closes. Excel COM objects taken along the way are released in finally blocks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLMergeTables.Actions;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using System.Linq;

using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using System.Diagnostics;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    internal partial class mtwWizard : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Shared by edFirstRange and edSecondRange. It sets a prompt and an empty-row flag for the
        /// field that was clicked, with killEmptyRows true only for the master table, and opens the
        /// range dialog. Only when ShowRangeSelectDialog returns true is the field updated: for the
        /// two table fields the address is parsed, auto-expanded, selected in Excel and rewritten,
        /// and any other sender gets the raw address.
        /// </summary>
        private void RangeInputbox_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraEditors.ButtonEdit buttonEdit = sender as DevExpress.XtraEditors.ButtonEdit;
            string selectedAddress = string.Empty;
            string promptText = string.Empty;
            bool onlyOneArea = false;
            bool killEmptyRows = true;

            // The current text is passed by ref, so the dialog starts from the address already in
            // the field and returns the new one in the same variable.
            selectedAddress = buttonEdit.Text;

            if (buttonEdit == edFirstRange)
            {
                promptText = "Select the Master Table.\nIt should contain one block of contiguous cells and at least two rows.";
                onlyOneArea = false;
                killEmptyRows = true;
            }
            else if (buttonEdit == edSecondRange)
            {
                promptText = "Select the Lookup Table.\nIt should contain one block of contiguous cells.\nIt must not overlap the Master Table.";
                onlyOneArea = false;
                killEmptyRows = false;
            }

            Excel.Range newRangeObject = null;

            try
            {
                if (ShowRangeSelectDialog(ref selectedAddress, buttonEdit, promptText, onlyOneArea, killEmptyRows))
                {
                    if (buttonEdit == edFirstRange || buttonEdit == edSecondRange)
                    {
                        // The address is parsed in the user's local reference format, the same
                        // format get_AddressLocal writes below, so the field text round-trips.
                        newRangeObject = adxRangeUtils.RangeByAddressLocal(selectedAddress);
                        newRangeObject = AutoExpandRange(newRangeObject);
                        adxRangeUtils.RangeSelect(newRangeObject);
                        // The true, true arguments give absolute row and column references in the
                        // application's current A1 or R1C1 style. The fourth argument is Excel's
                        // External flag, which is false for both fields, so the address carries no
                        // workbook or sheet prefix.
                        buttonEdit.Text = newRangeObject.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, onlyOneArea, Type.Missing);
                    }
                    else
                    {
                        buttonEdit.Text = selectedAddress;
                    }
                    buttonEdit.SelectAll();
                }
            }
            catch (EAdxExcelAddinException eAddin)
            {
                // The warning subtype is tested before the utils exception, so a warning always
                // shows its own message. Error code 3 from the utils layer gets the fixed "valid
                // range" text, and every other add-in exception is rethrown to the caller.
                if (eAddin is EAdxExcelAddinWarning)
                {
                    MessageBoxHtml.Show(eAddin.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (eAddin is EAdxExcelUtilsException && (eAddin as EAdxExcelUtilsException).ErrorCode == 3)
                {
                    MessageBoxHtml.Show("Please select the valid range.", "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    throw;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // This runs on success, cancel and exception alike, so the expanded range
                // reference is released whichever path was taken.
                adxUtils.ReleaseComObject(newRangeObject);
                newRangeObject = null;
            }
        }

        /// <summary>
        /// Reacts to a click in the workbook/sheet tree for the lookup table. A level 0 node is a
        /// workbook named by its sheetsTreeColumn value, and that workbook's active sheet becomes
        /// the lookup sheet. A level 1 node is a sheet whose parent node names the workbook. Nodes
        /// at deeper levels leave the sheet unchanged.
        /// </summary>
        private void trSecondRange_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            Excel.Workbooks workbooks = null;
            Excel.Workbook wb = null;
            Excel.Sheets sheets = null;
            Excel.Worksheet ws = null;

            try
            {
                switch (e.Node.Level)
                {
                    case 0:
                        workbooks = adxExcelUtils.Application.Workbooks;
                        wb = workbooks[e.Node.GetValue(sheetsTreeColumn)];
                        ws = wb.ActiveSheet as Excel.Worksheet;
                        wb.Activate();
                        ActionProcess.SecondSource.RangeSheet = ws;
                        break;
                    case 1:
                        workbooks = adxExcelUtils.Application.Workbooks;
                        wb = workbooks[e.Node.ParentNode.GetValue(sheetsTreeColumn)];
                        sheets = wb.Worksheets;
                        ws = sheets[e.Node.GetValue(sheetsTreeColumn)] as Excel.Worksheet;
                        adxWorksheetUtils.Activate(ws);
                        ActionProcess.SecondSource.RangeSheet = ws;
                        break;
                    default:
                        break;
                }

                // The Excel selection is copied into the lookup field unless the field is empty
                // and both sources sit on the same sheet. This keeps the master table's current
                // selection from landing in the lookup field when the tables share a sheet and no
                // lookup address has been entered yet.
                if (!String.IsNullOrEmpty(edSecondRange.Text) || ActionProcess.SecondSource.RangeSheet == null || ActionProcess.FirstSource.RangeSheet == null || !adxWorksheetUtils.SameWorksheet(ActionProcess.SecondSource.RangeSheet, ActionProcess.FirstSource.RangeSheet))
                {
                    object AObj = adxExcelUtils.Application.Selection;
                    // Selection can be a non-range object such as a shape or chart. In that case
                    // the lookup field is cleared rather than left holding a stale address.
                    if (AObj is Excel.Range)
                    {
                        var sel = AObj as Excel.Range;
                        Excel.Range R = null;
                        try
                        {
                            R = AutoExpandRange(sel);
                            adxRangeUtils.RangeSelect(R);
                            edSecondRange.Text = R.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                        }
                        finally
                        {
                            adxUtils.ReleaseComObject(R);
                            R = null;
                            adxUtils.ReleaseComObject(sel);
                            sel = null;
                        }
                    }
                    else
                    {
                        edSecondRange.Text = String.Empty;
                    }
                }
            }
            finally
            {
                // The workbook collection, workbook and sheets collection are released in reverse
                // order of acquisition, whichever switch branch ran.
                adxUtils.ReleaseComObject(sheets);
                sheets = null;
                adxUtils.ReleaseComObject(wb);
                wb = null;
                adxUtils.ReleaseComObject(workbooks);
                workbooks = null;
            }
        }

        /// <summary>
        /// Shared by both header checkboxes. Re-selecting the master DataRange after the flag
        /// changes shows the user which rows now count as data. The same-name column list is
        /// rebuilt only when both tables have headers, because column names can only be matched
        /// when both sides have them. Otherwise the list is emptied, and the key tree and
        /// auto-detect button are refreshed to match.
        /// </summary>
        private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == cbFirstRangeHasHeader)
            {
                ActionProcess.FirstSource.HasHeaderRow = cbFirstRangeHasHeader.Checked;
                adxRangeUtils.RangeSelect(ActionProcess.FirstSource.DataRange);
            }
            else if (sender == cbSecondRangeHasHeader)
            {
                ActionProcess.SecondSource.HasHeaderRow = cbSecondRangeHasHeader.Checked;
            }

            if (ActionProcess.FirstSource.HasHeaderRow && ActionProcess.SecondSource.HasHeaderRow)
            {
                sameNameColumns.UpdateNames(ActionProcess.FirstSource.RangeColumns, ActionProcess.SecondSource.RangeColumns);
            }
            else
            {
                sameNameColumns.Columns.Clear();
            }

            tblKeyColumns.Refresh();
            RefreshAutoDetectButtonState();
        }

        private void btnUnselectAllKeyColumns_Click(object sender, EventArgs e)
        {
            tblKeyColumns_SetAllColumnsChecked(false);
        }

        /// <summary>
        /// Paints the focused row of a focused tree list with a 1-pixel, 50% hatched outline in the
        /// cell's back and fore colours, on top of the default cell painting. Each cell draws its
        /// own top and bottom edge, one pixel wider than the cell so adjacent cells join without
        /// gaps. The left edge is drawn only on the first visible column when no node checkboxes
        /// are shown, and the right edge only on the last column.
        /// </summary>
        static private void DrawRowFocusRecatngle(TreeList treeList, CustomDrawNodeCellEventArgs e)
        {
            if ((treeList.FocusedNode != e.Node) || (!treeList.Focused))
            {
                return;
            }

            Graphics g = e.Graphics;
            Rectangle bounds = e.Bounds;
            // The default painter draws the cell content first because callers set e.Handled
            // afterwards, which suppresses the tree's own drawing of this cell.
            treeList.Painter.DefaultPaintHelper.DrawNodeCell(e);
            using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor))
            {
                if (e.Column.VisibleIndex == 0 && !treeList.OptionsView.ShowCheckBoxes)
                    g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Y, 1, bounds.Height));
                if (e.Column.VisibleIndex == treeList.Columns.Count - 1)
                    g.FillRectangle(brush, new Rectangle(bounds.Right - 1, bounds.Y, 1, bounds.Height));
                g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Y, bounds.Width + 1, 1));
                g.FillRectangle(brush, new Rectangle(bounds.X, bounds.Bottom - 1, bounds.Width + 1, 1));
            }
        }

        /// <summary>
        /// Handled is set only for the focused row. Every other row keeps default painting.
        /// </summary>
        private void tblKeyColumns_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            var treeList = sender as TreeList;
            if ((treeList.FocusedNode == e.Node) && (treeList.Focused))
            {
                DrawRowFocusRecatngle(treeList, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles toggles in both trees. CellValueChanging still holds the old value in the node,
        /// so it is negated to get the new checked state. Checking an action row opens its action
        /// type dropdown. Checking a key row opens the lookup column dropdown, but only when
        /// sameNameColumns has no lookup column with the same name as this master column, so
        /// automatic name matches are left alone.
        /// </summary>
        private void tblDisplayColumnsRange2_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {

            if (e.Node == null)
            {
                return;
            }

            if (e.Column == colActionChecked)
            {
                var isChacked = !(bool)e.Node.GetValue(colActionChecked);
                tblDisplayColumns_SetChecked(e.Node, isChacked, false);

                RefreshRange2CountLabels();
                if (isChacked)
                {
                    ShowColumnComboboxPopup(colActionActionType);
                }
            }
            else if (e.Column == colCheckboxColumnCTR)
            {
                var isChacked = !(bool)e.Node.GetValue(colCheckboxColumnCTR);
                tblKeyColumns_SetChecked(e.Node, isChacked);
                RefreshRange1CountLabels();
                if (isChacked)
                {
                    var checkedColumn = ((xlColumnListItem)e.Node.GetValue(colFirstRangeColumnCTR)).ColumnName;
                    if (!sameNameColumns.NameExists(checkedColumn))
                    {
                        ShowColumnComboboxPopup(colSecondRangeColumnCTR);
                    }
                }
            }
        }

        /// <summary>
        /// Moves focus to the given column of the tree's focused node and opens its editor. The
        /// dropdown is opened only when that editor is a ComboBoxEdit, so columns with other
        /// editors just enter edit mode.
        /// </summary>
        private void ShowColumnComboboxPopup(TreeListColumn treeListColumn)
        {
            TreeList treeList = treeListColumn.TreeList;
            treeList.FocusedColumn = treeListColumn;
            treeList.ShowEditor();
            ComboBoxEdit treeListEditor = treeList.ActiveEditor as ComboBoxEdit;
            if (treeListEditor != null)
            {
                treeListEditor.ShowPopup();
            }
        }

        private void ActionProcess_ProcessRows(ActionProcess Sender)
        {
            lblRowsCount.Text = Sender.FirstSource.ProcessedRowsCount.ToString();
        }


        /// <summary>
        /// DoEvents lets pending messages run before the cursor is reset. On a form shown with
        /// ShowDialog, setting DialogResult closes it. Success closes with OK. On failure the Stop
        /// button is first turned into a Close button bound to Cancel, and the form then closes
        /// with Cancel.
        /// </summary>
        private void ActionProcess_AfterFinish(ActionProcess Sender, bool Success)
        {
            Application.DoEvents();
            Cursor = Cursors.Default;

            if (Success)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                btnStop.Text = "&Close";
                btnStop.DialogResult = DialogResult.Cancel;
                CancelButton = btnStop;
                DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// KeyPreview is turned off so form-level key handling is skipped while rows are processed.
        /// The row counter is shown and reset to 0 before ProcessRows events start updating it.
        /// </summary>
        private void ActionProcess_BeforeStart(ActionProcess Sender)
        {
            Application.DoEvents();
            Cursor = Cursors.WaitCursor;
            KeyPreview = false;
            lblRowsCountLabel.Visible = true;
            lblRowsCount.Visible = true;
            lblRowsCount.Text = 0.ToString();
        }

        /// <summary>
        /// Rebuilds the key-column rows when a full refresh is requested or the tree is empty. Each
        /// new row starts unchecked, holds the master column item, and has an empty string and null
        /// in its other cells. In every case each row's sample cell is then refreshed with the
        /// displayed text of the first data row. The loop assumes the node count equals
        /// RangeColumns.Count.
        /// </summary>
        private void SourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            tblKeyColumns.BeginUnboundLoad();
            try
            {
                if (!AOnlyRefreshText || tblKeyColumns.Nodes.Count <= 0)
                {
                    tblKeyColumns.Nodes.Clear();
                    for (int i = 0; i < ActionProcess.FirstSource.RangeColumns.Count; i++)
                    {
                        tblKeyColumns.AppendNode(new object[] { false, ActionProcess.FirstSource.RangeColumns[i], string.Empty, null }, -1);
                    }
                }

                Excel.Range AQueryRange = null;

                // Nodes are indexed from 0 but Excel Cells from 1, so the two counters run one
                // apart. For example, the third column is node 2 and Cells[1, 3].
                int colIndex = 0;
                int excelIndex = 1;
                while (colIndex < ActionProcess.FirstSource.RangeColumns.Count)
                {
                    var node = tblKeyColumns.Nodes[colIndex];
                    AQueryRange = (Excel.Range)ActionProcess.FirstSource.DataRange.Cells[1, excelIndex];
                    node.SetValue(colFirstRangeRowContentCTR, AQueryRange.Text);

                    // Each cell reference is released inside the loop, so only one cell object is
                    // alive at a time however wide the table is.
                    adxUtils.ReleaseComObject(AQueryRange);
                    colIndex++;
                    excelIndex++;
                }
            }
            finally
            {
                tblKeyColumns.EndUnboundLoad();
            }
            // On a text-only refresh the action tree is repainted as well, so it picks up the new
            // master sample values.
            if (AOnlyRefreshText)
            {
                tblDisplayColumnsRange2.Refresh();
            }
        }

        /// <summary>
        /// A text-only refresh just repaints the key tree. A full refresh rebuilds one unchecked
        /// action row per lookup column, with empty action and master-column cells. It then refills
        /// the lookup column combobox so the key tree offers the new columns.
        /// </summary>
        private void SecondSourceCTR_AfterFillColumnNames(object Obj, bool AOnlyRefreshText)
        {
            if (AOnlyRefreshText)
            {
                tblKeyColumns.Refresh();
            }
            else
            {
                tblDisplayColumnsRange2.BeginUnboundLoad();
                try
                {
                    if (!AOnlyRefreshText || tblDisplayColumnsRange2.Nodes.Count <= 0)
                    {
                        tblDisplayColumnsRange2.Nodes.Clear();
                        for (int i = 0; i < ActionProcess.SecondSource.RangeColumns.Count; i++)
                        {
                            tblDisplayColumnsRange2.AppendNode(new object[] { false, ActionProcess.SecondSource.RangeColumns[i], null, null }, -1);
                        }
                    }
                }
                finally
                {
                    tblDisplayColumnsRange2.EndUnboundLoad();
                }
                tblKeyColumns_FillSecondRangeCombobox();
            }
        }

        /// <summary>
        /// The list always starts with the "- None -" string, followed by one entry per lookup
        /// column. Both CloseUp handlers compare against that exact string to clear a selection, so
        /// it has to match those comparisons.
        /// </summary>
        private void tblKeyColumns_FillSecondRangeCombobox()
        {
            var cbItems = secondRangeColumnsComboBox.Items;
            cbItems.BeginUpdate();
            try
            {
                cbItems.Clear();
                cbItems.Add("- None -");
                foreach (xlColumnListItem columnListItem in ActionProcess.SecondSource.RangeColumns)
                {
                    cbItems.Add(columnListItem);
                }
            }
            finally
            {
                cbItems.EndUpdate();
            }

        }

        /// <summary>
        /// A popup closed in Immediate mode is rejected, so no value is written. Choosing "- None
        /// -" unchecks the key row, and the accepted editor value is set to null rather than the
        /// sentinel string. Choosing a different item checks the row. That comparison uses
        /// references, so re-picking the item already in the cell leaves the checkbox as it is.
        /// </summary>
        private void secondRangeColumnsComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            e.AcceptValue = !e.CloseMode.Equals(PopupCloseMode.Immediate);
            if (e.AcceptValue)
            {
                if (tblKeyColumns.FocusedColumn == colSecondRangeColumnCTR)
                {
                    TreeListNode focusedNode = tblKeyColumns.FocusedNode;
                    object previousValue = focusedNode.GetValue(colSecondRangeColumnCTR);

                    focusedNode.SetValue(tblKeyColumns.FocusedColumn, e.Value);
                    if (e.Value is String && (string)e.Value == "- None -")
                    {
                        e.Value = null;
                        tblKeyColumns_SetChecked(focusedNode, false);
                        RefreshRange1CountLabels();
                    }
                    else if (e.Value != null && e.Value != previousValue)
                    {
                        tblKeyColumns_SetChecked(focusedNode, true);
                        RefreshRange1CountLabels();
                    }
                }
            }
        }

        /// <summary>
        /// Opening a combobox with nothing selected preselects its first item. In the lookup column
        /// list that first item is "- None -".
        /// </summary>
        private void RepositoryItemComboBox_Popup(object sender, EventArgs e)
        {
            var cmb = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if (cmb.SelectedIndex.Equals(-1))
            {
                cmb.SelectedIndex = 0;
            }

        }

        private void mtwWizard_KeyDown(object sender, KeyEventArgs e)
        {
        }
        private void mtwWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Index 0 shows all rows with filtering off. Any other index turns filtering on and calls
        /// FilterNodes, which runs tblDisplayColumnsRange2_FilterNode for each row. A suitable row
        /// is focused afterwards.
        /// </summary>
        private void cmbShowRowsByType_EditValueChanged(object sender, EventArgs e)
        {
            if (cmbShowRowsByType.SelectedIndex == 0)
            {
                tblDisplayColumnsRange2.OptionsBehavior.EnableFiltering = false;
            }
            else
            {
                tblDisplayColumnsRange2.OptionsBehavior.EnableFiltering = true;
                tblDisplayColumnsRange2.FilterNodes();
            }
            tblDisplayColumnsRange2_FocusFirstNode();
        }

        /// <summary>
        /// Picks the row to focus after the filter changes. In the "all rows" mode the target
        /// visible index is the matching-column count, capped at the last visible row. For example,
        /// 3 matches among 10 visible rows gives index 3, and 12 matches gives index 9. Other modes
        /// focus the first visible row, if any.
        /// </summary>
        private void tblDisplayColumnsRange2_FocusFirstNode()
        {
            TreeListNode focusedNode = null;
            if (cmbShowRowsByType.SelectedIndex == 0)
            {
                int count = Math.Min(tblDisplayColumns_GetColumnsCountData().MatchingColumns, tblDisplayColumnsRange2.VisibleNodesCount - 1);
                focusedNode = tblDisplayColumnsRange2.GetNodeByVisibleIndex(count);
            }
            else if (tblDisplayColumnsRange2.VisibleNodesCount > 0)
            {
                focusedNode = tblDisplayColumnsRange2.GetNodeByVisibleIndex(0);
            }
            if (focusedNode != null)
            {
                focusedNode.TreeList.MakeNodeVisible(focusedNode);
                focusedNode.Selected = true;
                focusedNode.TreeList.FocusedNode = focusedNode;
                // The focus handler is called directly with the new node, so the row's editable
                // and button settings are applied even when focus did not actually move.
                tblDisplayColumnsRange2_FocusedNodeChanged(tblDisplayColumnsRange2, new FocusedNodeChangedEventArgs(null, tblDisplayColumnsRange2.FocusedNode));
            }
        }


        /// <summary>
        /// Filter modes by index: 1 keeps only AddToTheEnd rows, 2 keeps only UpdateValuesIn rows,
        /// 3 keeps only MatchWith rows, and any other index keeps every row. For example, in mode 1
        /// a MatchWith row fails the second test and is hidden.
        /// </summary>
        private void tblDisplayColumnsRange2_FilterNode(object sender, FilterNodeEventArgs e)
        {
            var node = e.Node;
            bool visible;
            if (
                (cmbShowRowsByType.SelectedIndex == 3 && (ColumnActionType)e.Node.GetValue(colActionActionType) != ColumnActionType.MatchWith)
                ||
                (cmbShowRowsByType.SelectedIndex == 1 && (ColumnActionType)e.Node.GetValue(colActionActionType) != ColumnActionType.AddToTheEnd)
            )
            { 
                visible = false;
            }
            else if (cmbShowRowsByType.SelectedIndex == 2)
            {
                visible = ((ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn);
            }
            else
            {
                visible = true;
            }

            // set the visibility of the node
            // depends on the filtering criteria
            node.Visible = visible;

            // to avoid further filtering,
            // you should specify that
            // this node is already handled
            e.Handled = true;
        }

        /// <summary>
        /// Shared by the Select All and Clear All buttons of the action tree. The sender decides
        /// whether every row is checked or unchecked.
        /// </summary>
        private void btnSelectAllRange2_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllRange2)
            {
                tblDisplayColumns_SetAllColumnsChecked(true);
            }
            else if (sender == btnClearAllRange2)
            {
                tblDisplayColumns_SetAllColumnsChecked(false);
            }
        }

        private void mtwWizard_Load(object sender, EventArgs e)
        {

        }

        private void tblDisplayColumnsRange2_ShowingEditor(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// MatchWith rows are read-only. The style, drawing, editor and focus handlers below all
        /// test rows through this method.
        /// </summary>
        private bool tblDisplayColumnsRange2_IsNodeEnabled(TreeListNode node)
        {
            return ((ColumnActionType)node.GetValue(colActionActionType) != ColumnActionType.MatchWith);
        }

        /// <summary>
        /// Disabled rows get a different text colour when they hold focus, so they stay readable
        /// against the focused-cell background.
        /// </summary>
        private void tblDisplayColumnsRange2_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node != null && !tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
            {
                if (e.Node.Focused)
                {
                    e.Appearance.ForeColor = disabledSelectedCellTextForeColor;
                }
                else
                {
                    e.Appearance.ForeColor = disabledCellTextForeColor;
                }
            }
        }

        /// <summary>
        /// For a MatchWith row the checkbox view info is marked Disabled before painting, so the
        /// box is drawn greyed. The focus outline path below paints with that same view info.
        /// </summary>
        private void tblDisplayColumnsRange2_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            if (e.Column == colActionChecked && !tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
            {
                CheckEditViewInfo viewInfo = e.EditViewInfo as CheckEditViewInfo;
                if (viewInfo != null)
                {
                    viewInfo.CheckInfo.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
                }
            }

            var treeList = sender as TreeList;
            if ((treeList.FocusedNode == e.Node) && (treeList.Focused))
            {
                DrawRowFocusRecatngle(treeList, e);
                e.Handled = true;
            }
        }
        /// <summary>
        /// The master-column cell gets a working combobox only for rows whose action type is
        /// neither AddToTheEnd nor MatchWith. The action-type cell is disabled only for MatchWith
        /// rows. Both cells of a MatchWith row therefore use DisabledRepositoryItemComboBox.
        /// </summary>
        private void tblDisplayColumnsRange2_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column == colActionMasterColumn)
            {
                if ((ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.AddToTheEnd)
                {
                    e.RepositoryItem = DisabledRepositoryItemComboBox;
                }
                else if ((ColumnActionType)e.Node.GetValue(colActionActionType) == ColumnActionType.MatchWith)
                {
                    e.RepositoryItem = DisabledRepositoryItemComboBox;
                }
                else
                {
                    e.RepositoryItem = firstRangeRepositoryItemComboBox;
                }
            }
            else if (e.Column == colActionActionType)
            {

                if (tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
                {
                    e.RepositoryItem = ActionTypeRepositoryItemComboBox;
                }
                else
                {
                    e.RepositoryItem = DisabledRepositoryItemComboBox;
                }


            }
        }



        /// <summary>
        /// Editable and ShowButtonMode are settings of the whole tree, so they are switched each
        /// time focus moves. A disabled row turns off editing and shows buttons only in the focused
        /// cell, and an enabled row turns both back on.
        /// </summary>
        private void tblDisplayColumnsRange2_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            if (!tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
            {
                e.Node.TreeList.ShowButtonMode = ShowButtonModeEnum.ShowForFocusedCell;
                e.Node.TreeList.OptionsBehavior.Editable = false;
            }
            else
            {
                e.Node.TreeList.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
                e.Node.TreeList.OptionsBehavior.Editable = true;
            }
        }

        /// <summary>
        /// Handles popups closing in both editable columns of the action tree, and Immediate closes
        /// are rejected. A new action type checks the row first. UpdateValuesIn then opens the
        /// master-column dropdown to pick a target, AddToTheEnd clears any target, and None
        /// unchecks the row again. Picking "- None -" as master column clears it and unchecks the
        /// row. Picking a real column checks the row only if it has no action type yet and is
        /// unchecked.
        /// </summary>
        private void ActionTypeRepositoryItemComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            e.AcceptValue = !e.CloseMode.Equals(PopupCloseMode.Immediate);
            if (e.AcceptValue)
            {
                if (tblDisplayColumnsRange2.FocusedColumn == colActionActionType)
                {
                    TreeListNode focusedNode = tblDisplayColumnsRange2.FocusedNode;
                    // The cast assumes this combobox holds only ColumnActionType values.
                    ColumnActionType newValue = (ColumnActionType)e.Value;
                    focusedNode.SetValue(colActionActionType, newValue);

                    tblDisplayColumns_SetChecked(focusedNode, true, true);
                    RefreshRange2CountLabels();
                    if (newValue == ColumnActionType.UpdateValuesIn)
                    {
                        ShowColumnComboboxPopup(colActionMasterColumn);
                    }
                    else if (newValue == ColumnActionType.AddToTheEnd)
                    {
                        focusedNode.SetValue(colActionMasterColumn, null);
                    }
                    else if (newValue == ColumnActionType.None)
                    {
                        e.Value = null;
                        tblDisplayColumns_SetChecked(focusedNode, false, false);
                        RefreshRange2CountLabels();
                    }


                }
                else if (tblDisplayColumnsRange2.FocusedColumn == colActionMasterColumn)
                {
                    TreeListNode focusedNode = tblDisplayColumnsRange2.FocusedNode;
                    focusedNode.SetValue(colActionMasterColumn, e.Value);
                    if (e.Value is String && (string)e.Value == "- None -")
                    {
                        e.Value = null;
                        focusedNode.SetValue(colActionMasterColumn, null);
                        tblDisplayColumns_SetChecked(focusedNode, false, false);
                        RefreshRange2CountLabels();

                    }
                    else if (focusedNode.GetValue(colActionActionType) == null && !(bool)focusedNode.GetValue(colActionChecked))
                    {
                        tblDisplayColumns_SetChecked(focusedNode, true,true);
                        RefreshRange2CountLabels();

                    }

                }
            }
        }

        /// <summary>
        /// Each option checkbox handler from here on copies its state into the matching Options
        /// property on every toggle, so Options follows the dialog as the user changes it.
        /// </summary>
        private void cbUpdateOnlyEmptyMasterTableValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.UpdateOnlyEmptyMasterTableValues = cbUpdateOnlyEmptyMasterTableValues.Checked;
        }

        private void cbUpdateWithNonEmptyValues_CheckedChanged(object sender, EventArgs e)
        {
            Options.UpdateWithNonEmptyValues = cbUpdateWithNonEmptyValues.Checked;
        }

        private void cbClearColorOfNonUpdatedCells_CheckedChanged(object sender, EventArgs e)
        {
            Options.ClearColorOfNonUpdatedCells = cbClearColorOfNonUpdatedCells.Checked;
        }

        private void cbAddNewRows_CheckedChanged(object sender, EventArgs e)
        {
            Options.AddNewRowsToTheEnd = cbAddNewRows.Checked;
        }

        private void cbInsertUpdateStatusColumn_CheckedChanged(object sender, EventArgs e)
        {
            Options.InsertUpdateStatusColumn = cbInsertUpdateStatusColumn.Checked;
        }

        private void cbChangeUpdatedValuesColor_CheckedChanged(object sender, EventArgs e)
        {
            Options.ChangeUpdatedValuesColor = cbChangeUpdatedValuesColor.Checked;
        }

        /// <summary>
        /// Draws an item of a combobox dropdown only when its state is exactly Selected, using the
        /// tree's focused-cell colours so the dropdown highlight matches the tree. The text is
        /// inset 2 pixels on each side. Items whose state has other flags as well are left to
        /// default drawing, because Handled stays false for them.
        /// </summary>
        static private void DrawSelectedComboboxItem(ListBoxDrawItemEventArgs e, TreeList treeList)
        {
            if (e.State != DrawItemState.Selected)
            {
                return;
            }

            e.Cache.FillRectangle(new SolidBrush(treeList.Appearance.FocusedCell.BackColor), e.Bounds);
            Rectangle bounds = new Rectangle(2, e.Bounds.Top, e.Bounds.Width - 4, e.Bounds.Height);
            e.Cache.DrawString(e.Item.ToString(), e.Appearance.Font, e.Cache.GetSolidBrush(treeList.Appearance.FocusedCell.ForeColor), bounds, e.Appearance.GetStringFormat());
            e.Handled = true;
        }

        /// <summary>
        /// Lookup column dropdown items are drawn with tblKeyColumns colours, the tree that hosts
        /// this combobox.
        /// </summary>
        private void secondRangeColumnsComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (e.State != DrawItemState.Selected)
            {
                return;
            }
            DrawSelectedComboboxItem(e, tblKeyColumns);
        }

        /// <summary>
        /// The about form is shown for the currently selected wizard page, and the info panels are
        /// then updated from the same thread info object before it is disposed.
        /// </summary>
        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (AdxThreadInfo AThreadInfo = new AdxThreadInfo())
            {
                AThreadInfo.ShowAboutForm(false, pcMain.SelectedTabPage);
                UpdateInfoPanelsState(AThreadInfo);
            }
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Process.Start hands the string produced by GenerateSupportMail to the shell to open.
        /// </summary>
        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            using (AdxThreadInfo AThreadInfo = new AdxThreadInfo())
                Process.Start(AThreadInfo.GenerateSupportMail());
        }

        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActivateProduct();
        }

        private void pnlNavigation_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
