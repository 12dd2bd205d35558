/*
 * Shows one wizard step listing every item of the shared MergeSettings.AddItems as a tree row,
 * where ticking a row gives the item a Master and unticking clears it. The constructor only builds
 * controls and posts Initialize for later, and Initialize then hooks ParentChanged so the tree is
 * rebuilt from the settings each time the tab gets a parent. Each node's Tag holds its
 * MergeSettingsItem, which every event handler reads back. Row clicks, the header checkbox and the
 * Select All and Unselect All buttons all change items and then call UpdateNode and UpdateInfo, so
 * rows and the counter follow the items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Nodes;

namespace ObroVik.AddIns.XLMergeTables
{
    public partial class AddColumnsTab : CustomTab
    {
        #region Initialization
		/// <summary>
		/// Wizard hosting this tab: its AsyncDispatcher runs every deferred callback here, and its
		/// btnNext receives focus when the tab is shown.
		/// </summary>
		private MtwWizard owner;
        /// <summary>
        /// Checkbox painted by hand inside the checkbox column header; toggling it selects or
        /// clears every row through CheckItems.
        /// </summary>
        private PaintCheckBox cbUncheckAddColumns;
        
		public AddColumnsTab(MtwWizard wizard)
        {
            owner = wizard;
            InitializeComponent();
           
            // The same value is given to the steps painter so its line marks this step.
            ID = 5;
            stepsPainter.LineStep = ID;
           
            SuspendLayout();
            // Removes the two placeholder rows the designer appends.
            trAddColumns.Nodes.Clear();
            trLookupColumnCombo.DropDownItemHeight = trAddColumns.RowHeight;

            cbUncheckAddColumns = new PaintCheckBox(trAddColumns);
            // The header checkbox is drawn in OnTrAddColumnsCustomDrawColumnHeader, so the header
            // must be invalidated whenever the checkbox changes.
            cbUncheckAddColumns.ControlUpdated += (sender, e) => 
                trAddColumns.InvalidateColumnHeader(trColumnCheckBox);
            cbUncheckAddColumns.CheckedChanged += checkState => CheckItems(checkState);
            cbUncheckAddColumns.Visible = true;
			
            // Kept hidden until InitTreeList has filled and sized it.
            trAddColumns.Visible = false;
            UpdateDPI();
            applyLanguage();
            
            ResumeLayout();

            // Initialize runs about 100 ms later on the dispatcher, after construction has
            // finished.
            owner.AsyncDispatcher.PostCallback("UpdateColumnsTab.Initialize", param => Initialize(), null, 100);
        }

        private void applyLanguage()
        {
			trColumnMaster.Caption = ui.trColumnMasterCaption1;
            trColumnLookup.Caption = ui.trColumnLookupCaption1;
            trColumnAction.Caption = ui.trColumnMasterAction;
			
            headerToolTip.CaptionText = ui.txtSelectColumnsToAdd;
            headerToolTip.StepText = string.Empty;

            btnAutoSelect.Text = ui.btnSelectAll;
            btnUnselectAll.Text = ui.btnUnselectAll;
        }
        
        internal override void Initialize()
        {
            this.InitControls();
            this.ParentChanged += this.OnParentChanged;
        }
        
        /// <summary>
        /// The step is skipped when there are no items to add.
        /// </summary>
        public override bool Skip()
        {
            MergeSettings mergeSettings = ActionProcess.Instance.MergeSettings;
            return mergeSettings.AddItems.Count <= 0;
        }

        private void InitControls()
        {
            SuspendLayout();
            this.InitTreeList();
            ResumeLayout();
            
            this.UpdateInfo();
        }

        /// <summary>
        /// Rebuilds all rows from the settings, so it can run on every reparenting without leaving
        /// duplicate rows.
        /// </summary>
        internal void InitTreeList()
        {
            var mergeSettings = ActionProcess.Instance.MergeSettings;
            trAddColumns.BeginUpdate();
            trAddColumns.BeginUnboundLoad();
            trAddColumns.Nodes.Clear();
			
            MergeSettingsItems mergeFields = mergeSettings.AddItems;
            // Sorts the shared list in place by Lookup ID, with a null Lookup treated as ID 0. For
            // example, IDs 3, null and 1 end up ordered null, 1, 3.
            mergeFields.Sort((item1, item2) => 
                (item1.Lookup != null ? item1.Lookup.ID : 0) - (item2.Lookup != null ? item2.Lookup.ID : 0));
            
			mergeFields.ForEach(item => {
				TreeListNode node = trAddColumns.Nodes.Add(string.Empty);
				this.UpdateNode(node, item);
				node.Tag = item;
			});
			
			trAddColumns.EndUnboundLoad();
            
			this.ResizeTree(trAddColumns);
            trAddColumns.Visible = true;
			
			trAddColumns.EndUpdate();
        }

        private void SetAsyncFocus(Control control)
        {
            // Focus is set 20 ms later, presumably after the current event has finished; the
            // control travels as the callback parameter.
            owner.AsyncDispatcher.PostCallback("SetAsyncFocus", param => { (param as Control).Focus(); }, control, 20);
        }

        private void ResizeTree(DevExpress.XtraTreeList.TreeList treeList)
        {
            adxUtils.ResizeTree(treeList, adxUtils.TreeListBottomOffset64);
        }

        private void UpdateDPI()
        {
            // At 96 DPI or lower nothing changes. Above it, only fixed-width columns are rescaled
            // (here the 23-pixel checkbox column and the 50-pixel action column), since the others
            // can be resized.
            if (DPIUtils.DPI <= 96) return;
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in trAddColumns.Columns)
                if (col.OptionsColumn.FixedWidth)
                    col.Width = DPIUtils.GetSizeFromDpiInt(col.Width);
        }
        
        private void UpdateInfo()
        {
            // Runs 50 ms later. Selected means an item whose Master is set: with 3 of 5 rows
            // selected, the label gets 3 and 5, and the header checkbox shows checked because the
            // count is above zero.
            owner.AsyncDispatcher.PostCallback("UpdateInfo", param =>
            {
                var count = 0;
                var nodes = trAddColumns.Nodes;
                foreach (TreeListNode node in nodes)
                {
                    if (node.Tag is MergeSettingsItem item)
                        count += item.Master == null ? 0 : 1;
                }

                cbUncheckAddColumns.SetCheckState(count > 0);
                labelAddCount.Text = string.Format(ui.labelAddCount, count, nodes.Count);
            }, null, 50);
        }

        /// <summary>
        /// The checkbox cell mirrors whether Master is set; the two view objects wrap the item
        /// itself. A null item leaves the node unchanged.
        /// </summary>
        private void UpdateNode(TreeListNode node, MergeSettingsItem item)
        {
            if (item != null)
            {
                node.SetValue(trColumnCheckBox, item.Master != null);
                node.SetValue(trColumnMaster, new MasterFieldView(item));
                node.SetValue(trColumnLookup, new LookupFieldView(item));
            }
        }
        
        /// <summary>
        /// Unlike UpdateNode, this sets the checkbox from whether Lookup is set, not Master.
        /// </summary>
        private void UpdateCheckBox(DevExpress.XtraTreeList.Columns.TreeListColumn cbColumn, TreeListNode node)
        {
            if (node != null)
            {
                var item = node.Tag as MergeSettingsItem;
                if (item != null) 
                    node.SetValue(cbColumn, item.Lookup != null);
            }
        }
        
        /// <summary>
        /// Checking makes the item's Lookup its Master; unchecking clears Master.
        /// </summary>
        private void CheckNode(MergeSettingsItem item, bool isChecked)
        {
            item.SetMaster(isChecked ? item.Lookup : null);
        }

        /// <summary>
        /// Select All uses each item's PreLookup rather than Lookup. The try/finally makes sure
        /// EndUnboundLoad still runs if SetMaster throws.
        /// </summary>
        private void CheckItems(bool selectAll)
        {
            trAddColumns.BeginUnboundLoad();
            try
            {
                foreach (TreeListNode node in trAddColumns.Nodes)
                {
                    var item = node.Tag as MergeSettingsItem;
                    if (item == null) continue;

                    item.SetMaster(selectAll ? item.PreLookup : null);
                    UpdateNode(node, item);
                }

                this.UpdateInfo();
            }
            finally
            {
                trAddColumns.EndUnboundLoad();
            }
        }

        /// <summary>
        /// The main-table column is read-only by design; it is opened for editing only while a
        /// selected row is being renamed, and locked again when the editor closes.
        /// </summary>
        private void ShowEditor(bool show)
        {
            if (show)
            {
                var node = trAddColumns.FocusedNode;
                if (node != null )
                {
                    var item = node.Tag as MergeSettingsItem;
                    if ((item != null) && (item.Master != null))
                    {
                        trColumnMaster.OptionsColumn.AllowEdit = true;
                        trColumnMaster.OptionsColumn.AllowFocus = true;
                        trAddColumns.FocusedColumn = trColumnMaster;
                        // The editor opens 50 ms later, after the focus change has been processed.
                        owner.AsyncDispatcher.PostCallback("", (param) => trAddColumns.ShowEditor(), null, 50);
                    }
                }
            }
            else
            {
                trColumnMaster.OptionsColumn.AllowEdit = false;
                trColumnMaster.OptionsColumn.AllowFocus = false;
            }
        }

        #endregion Initialization
        
        #region Events

        /// <summary>
        /// Each time the tab is placed in the wizard, rows and counter are rebuilt from the current
        /// settings.
        /// </summary>
        private void OnParentChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                this.InitControls();
                this.SetAsyncFocus(owner.btnNext);
            }
        }

        /// <summary>
        /// A click in any column other than the checkbox column toggles the row; the checkbox
        /// column's own editor handles its clicks in OnTrAddColumnsCellValueChanging. A click with
        /// no node under it changes nothing, but the tree still takes focus.
        /// </summary>
        private void OnTrAddColumnsMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            var hit = trAddColumns.CalcHitInfo(e.Location);
            if ((hit != null) && (hit.Column != trColumnCheckBox) && (hit.Node != null))
            {
                var item = hit.Node.Tag as MergeSettingsItem;
                if (item != null) 
                {
                    // The cell holds a bool, always written by UpdateNode.
                    bool isChecked = !(bool)hit.Node.GetValue(trColumnCheckBox);
                    CheckNode(item, isChecked);
                    UpdateNode(hit.Node, item);
                    this.UpdateInfo();
                }
            }
            
            trAddColumns.Focus();
        }

        /// <summary>
        /// Handles both checkbox edits and renames of the main-table name.
        /// </summary>
        private void OnTrAddColumnsCellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if (e.Node == null) return;

            var item = e.Node.Tag as MergeSettingsItem;
            if (item != null)
            {
                if (e.Column == trColumnCheckBox) 
                {
                    bool value = (bool)e.Value;
                    CheckNode(item, value);
                    UpdateNode(e.Node, item);
                    this.UpdateInfo();
                    this.SetAsyncFocus(trAddColumns);
                }
                else if ((e.Column == trColumnMaster) && (e.Value != null)) 
                {
                    // Master is set here, because ShowEditor opens the editor only for rows whose
                    // Master is set.
                    item.Master.EditName = ((object)e.Value).ToString();
                }
            }
        }

        private void OnTrAddColumnsKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void OnTrAddColumnsDoubleClick(object sender, EventArgs e)
        {
            ShowEditor(true);
        }

        private void OnTrAddColumnsHiddenEditor(object sender, EventArgs e)
        {
            ShowEditor(false);
        }
        
        /// <summary>
        /// The Append icon is centred in the cell: in a 50×23 cell a 16×16 image starts 17 pixels
        /// right and 3 pixels down. Unselected rows get the icon at 30% opacity.
        /// </summary>
        private void OnTrAddColumnsCustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            if (e.Column == trColumnAction)
            {
                var item = e.Node.Tag as MergeSettingsItem;
                if (item != null)
                {
                    var image = DPIImages.Append;
                    if (image != null)
                    {
                        e.Appearance.DrawBackground(e.Cache, e.Bounds);
                        
                        var rect = e.Bounds;
                        var imageRect = new Rectangle(rect.Left + (rect.Width - image.Width) / 2, 
                            rect.Top + (rect.Height - image.Height) / 2, image.Width, image.Height);
                        
                        var attribs = new System.Drawing.Imaging.ImageAttributes();
                        if (item.Master == null) 
                        {
                            System.Drawing.Imaging.ColorMatrix matrix = null;
                            matrix = new System.Drawing.Imaging.ColorMatrix();
                            // Matrix33 scales the alpha channel of an otherwise identity matrix.
                            matrix.Matrix33 = 0.3f;
                            attribs.SetColorMatrix(matrix);
                        }
                        
                        e.Graphics.DrawImage(image, imageRect, 0, 0, image.Width, image.Height,
                            GraphicsUnit.Pixel, attribs);
                        attribs.Dispose();
                        
                        e.Handled = true;
                    }
                }
            }
        }
        
        /// <summary>
        /// Tints rows whose item is Checked, except the focused row, which keeps its focus
        /// appearance.
        /// </summary>
        private void OnTrAddColumnsNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            var item = e.Node.Tag as MergeSettingsItem;
            if (item != null && e.Node != trAddColumns.FocusedNode && item.Checked)
                e.Appearance.BackColor = Color.FromArgb(223, 235, 244);
        }

        private void OnBtnSelectAllClick(object sender, EventArgs e)
        {
            CheckItems(true);
        }
        
        private void OnBtnUnselectAllClick(object sender, EventArgs e)
        {
            CheckItems(false);
        }
        
        private void OnTrAddColumnsCustomDrawColumnHeader(object sender, 
            DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs e)
        {
			if (e.Column == trColumnCheckBox) 
            {
                // Draws the header's bottom border itself, because setting Handled skips the
                // default drawing.
                var bounds = e.Bounds;
                using (var pen = new Pen(Color.FromArgb(173, 173, 173)))
                    e.Graphics.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);

                var size = cbUncheckAddColumns.Bounds.Size;
                int offset = HeaderCheckBoxUtils.MergeTablesOffset;
                // Centres the checkbox in the header and then shifts it sideways by
                // MergeTablesOffset.
                cbUncheckAddColumns.Bounds = new Rectangle(
                    e.Bounds.Left + (e.Bounds.Width - size.Width) / 2 + offset, 
                    e.Bounds.Top + (e.Bounds.Height - size.Height) / 2, 
                    size.Width, size.Height);
                cbUncheckAddColumns.Paint(e.Graphics);
                e.Handled = true;
            }
			else if (e.Column == trColumnMaster) 
            {
                // Default header first, then a grey frame inset by one pixel on the left, right
                // and bottom, and raised one pixel at the top.
                e.DefaultDraw();
                
                var rect = e.Bounds;
                var offsetRect = Rectangle.FromLTRB(rect.Left + 1, rect.Top - 1, rect.Right - 1, rect.Bottom - 1);
                using (var pen = new Pen(Color.FromArgb(173, 173, 173)))
                    e.Graphics.DrawRectangle(pen, offsetRect);
				
                e.Handled = true;
            }
        }

        private void OnTrAddColumnsPaint(object sender, PaintEventArgs e)
        {
            // bottom line
            if (trAddColumns.BorderStyle != DevExpress.XtraEditors.Controls.BorderStyles.NoBorder)
            {
                // Draws a white line two pixels above the bottom edge while the tree has a border.
                var pen = new Pen(Color.White);
                e.Graphics.DrawLine(pen, 1, trAddColumns.Height - 2, trAddColumns.Width - 2, trAddColumns.Height - 2);
                pen.Dispose();
            }
        }
        
        private void OnResize(object sender, EventArgs e)
        {
            // Keeps the tree's bottom aligned with the tab when it is resized.
            ResizeTree(trAddColumns);
        }

        #endregion Events
    }
}
