/*
 * Lets the user pick which main-table columns are updated from lookup-table columns. Initialize,
 * deferred from the constructor and repeated whenever the tab gets a parent, fills the tree with
 * one node per ActionProcess.Instance.MergeSettings.UpdatingItems entry, keeping the
 * MergeSettingsItem in node.Tag, and fills the combo with lookup fields that are not already used
 * for matching. Each edit (checkbox cell, clicking a master or action cell, a combo choice, the
 * two buttons, the header checkbox) calls SetLookup on the item, rewrites the node through
 * UpdateNode and ends in UpdateState. UpdateState posts a deferred recount that drives the
 * buttons, the header checkbox and the label. isPopup records whether the combo dropdown is open
 * so the wizard can hold navigation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ObroVik.AddIns.Common;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using Timer = System.Windows.Forms.Timer;

namespace ObroVik.AddIns.XLMergeTables
{
    public partial class UpdateColumnsTab : CustomTab
    {
        /// <summary>
        /// Wizard that supplies AsyncDispatcher for every deferred callback here and the Next
        /// button that gets focus when the tab is shown.
        /// </summary>
        private MtwWizard owner;

        /// <summary>
        /// Set true by the combo's Popup and false by CloseUp; read by IsPopupActive and the
        /// mouse-wheel handler.
        /// </summary>
        private bool isPopup;
        /// <summary>
        /// Checkbox painted into the checkbox column header; UpdateState sets it checked and
        /// enabled only while at least one item has a lookup column.
        /// </summary>
        private PaintCheckBox cbUncheckUpdateColumns;

        /// <summary>
        /// While true, the mouse-down and cell-value handlers return at once; a focused-node change
        /// resets it to false.
        /// </summary>
        private bool isComboboxChanging;
        private ImageCollection htmlImages;

        /// <summary>
        /// InitializeComponent must run first because UpdateDPI rescales widths and heights the
        /// designer has set; ID 4 is also handed to the step painter.
        /// </summary>
        public UpdateColumnsTab(MtwWizard wizard)
        {
            owner = wizard;
            InitializeComponent();
            ID = 4;
            stepsPainter.LineStep = ID;
            UpdateDPI();
            SuspendLayout();

            // init trUpdateColumns
            trUpdateColumns.Nodes.Clear();
            this.labelUpdateCount.Text = string.Empty;
            // init cbUncheckUpdateColumns
            cbUncheckUpdateColumns = new PaintCheckBox(trUpdateColumns);
            cbUncheckUpdateColumns.ControlUpdated += (sender, e) => trUpdateColumns.InvalidateColumnHeader(trColumnCheckBox);
            cbUncheckUpdateColumns.CheckedChanged += (checkState) =>
            {
                // Only unchecking acts, clearing every lookup; a checked header state comes from
                // UpdateState.
                if (!checkState)
                    UncheckAll(trUpdateColumns, this.trColumnCheckBox);
            };
            cbUncheckUpdateColumns.Visible = true;
            // init htmlImages
            htmlImages = new ImageCollection();
            htmlImages.AddImage(DPIImages.Match, "match");
            htmlImages.AddImage(DPIImages.Update, "update");
            htmlImages.AddImage(DPIImages.Append, "append");

            // init internal
            trUpdateColumns.Visible = false;
            applyLanguage();
            
           
            this.ResumeLayout();

            // Initialize is posted to the wizard's dispatcher instead of being called here, so the
            // tree is filled after construction returns.
            owner.AsyncDispatcher.PostCallback("UpdateColumnsTab.Initialize", param => Initialize(), null, 100);
        }

        /// <summary>
        /// Replaces the designer captions and button texts with localized strings and clears the
        /// step text.
        /// </summary>
        private void applyLanguage()
        {
            trColumnMaster.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.trColumnMasterCaption1;
            trColumnLookup.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.trColumnLookupCaption1;
            trColumnAction.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.trColumnMasterAction;
            headerToolTip.CaptionText = ObroVik.AddIns.XLMergeTables.Localization.ui.txtSelectColumnsToUpdate;
            headerToolTip.StepText = string.Empty;

            btnAutoSelect.Text = ObroVik.AddIns.XLMergeTables.Localization.ui.btnAutoSelect;
            btnUnselectAll.Text = ObroVik.AddIns.XLMergeTables.Localization.ui.btnUnselectAll;

        }

        #region override
        
        /// <summary>
        /// ParentChanged is subscribed only after the first fill, so every later attach to a parent
        /// rebuilds the tree through OnParentChanged.
        /// </summary>
        internal override void Initialize()
        {
            InitControls();
            this.ParentChanged += OnParentChanged;
        }

        #region helpers

        /// <summary>
        /// Layout is suspended only around the tree rebuild; UpdateState then posts its own
        /// deferred recount.
        /// </summary>
        private void InitControls()
        {
            SuspendLayout();
            InitTreeList();
            ResumeLayout();
            UpdateState();
        }
        
        #endregion

        #region Core

        /// <summary>
        /// Rebuilds all nodes and the combo items inside BeginUpdate/BeginUnboundLoad, so the tree
        /// redraws once at EndUpdate.
        /// </summary>
        private void InitTreeList()
        {
            var mergeSettings = ActionProcess.Instance.MergeSettings;
            var treeList = this.trUpdateColumns;

            treeList.BeginUpdate();
            treeList.BeginUnboundLoad();
            treeList.Nodes.Clear();
            var updateItems = mergeSettings.UpdatingItems;
            // Sorts the UpdatingItems collection itself by master ID; a null Master counts as ID
            // 0. Example: IDs 5, null, 2 come out as null, 2, 5.
            updateItems.Sort((item1, item2) => (item1.Master == null ? 0 : item1.Master.ID) - (item2.Master == null ? 0 : item2.Master.ID));
            updateItems.ForEach(item =>
            {
                // PreLookup is recomputed from the master column name on every rebuild; Auto
                // Select uses it later. Items without a Master still get a node.
                if (item != null && item.Master != null)
                    item.PreLookup = mergeSettings.GetLookupfield(item.Master.Name);

                // The node starts with an empty value and UpdateNode fills its cells; Tag is how
                // every handler finds the item again.
                TreeListNode node = treeList.Nodes.Add(string.Empty);
                this.UpdateNode(node, item, false);
                node.Tag = item;
            });

            // The first entry is the localized None text; after it come lookup fields that are not
            // hidden and are not the Lookup of any matching item, so a column used for matching
            // cannot also be picked for update.
            this.trLookupColumnCombo.Items.Clear();
            this.trLookupColumnCombo.Items.Add(ObroVik.AddIns.XLMergeTables.Localization.ui.NoneColumnValue);
            var matchItems = mergeSettings.MatchingItems;
            mergeSettings.LookupFields.ForEach(f =>
            {
                if (!f.Hidden && matchItems.FirstOrDefault(item => item.Lookup == f) == null)
                {
                    this.trLookupColumnCombo.Items.Add(f);
                }
            });

            // Unbound load ends before the resize and before the tree becomes visible; EndUpdate
            // comes last so the final layout is drawn once.
            treeList.EndUnboundLoad();
            ResizeTree(treeList);
            treeList.Visible = true;
            treeList.EndUpdate();
        }

        /// <summary>
        /// The item argument is not read; every call, including the null from CheckItems, just
        /// leads to UpdateState.
        /// </summary>
        private void ItemChanged(MergeSettingsItem item)
        {
            var mergeSettings = ActionProcess.Instance.MergeSettings;

            UpdateState();
        }

        /// <summary>
        /// Refreshes PreLookup for items already in the tree without rebuilding nodes, reading each
        /// item from node.Tag.
        /// </summary>
        private void UpdatePreLookupFields()
        {
            MergeSettings mergeSettings = ActionProcess.Instance.MergeSettings;
            foreach (TreeListNode node in trUpdateColumns.Nodes)
            {
                MergeSettingsItem item = node.Tag as MergeSettingsItem;
                if (item != null && item.Master != null)
                    item.PreLookup = mergeSettings.GetLookupfield(item.Master.Name);
            }
        }
        #endregion

        #region dpi

        /// <summary>
        /// Runs only above 96 DPI. Combo buttons and dropdown item height are scaled from the row
        /// height, and only FixedWidth columns are scaled, since those do not stretch with the
        /// tree.
        /// </summary>
        private void UpdateDPI()
        {
            if (DPIUtils.DPI > 96f)
            {
                DPIUtils.RelocateDPIButtons(DPIUtils.GetSizeFromDpiInt(this.trUpdateColumns.RowHeight), this.trLookupColumnCombo.Buttons, this.trLookupColumnCombo.GetType().FullName);
                this.trLookupColumnCombo.DropDownItemHeight = DPIUtils.GetSizeFromDpiInt(this.trUpdateColumns.RowHeight);
                foreach (TreeListColumn column in this.trUpdateColumns.Columns)
                {
                    if (column.OptionsColumn.FixedWidth)
                        column.Width = DPIUtils.GetSizeFromDpiInt(column.Width);
                }
            }
        }
        #endregion
        #endregion override

        #region interface
        /// <summary>
        /// Procedure determines whether lookup combobox is opened at the moment or not. If it is, we don't move to the prev or next tab, because we should close this combobox at first, and then navigate to the tab we need 
        /// </summary>
        /// <returns>True if lookup combobox is opened at the moment; false is it is closed.</returns>
        internal override bool IsPopupActive()
        {
            return isPopup;
        }

        /// <summary>
        /// The wizard step is skipped when there are no updating items.
        /// </summary>
        public override bool Skip()
        {
            MergeSettings mergeSettings = ActionProcess.Instance.MergeSettings;
            return mergeSettings.UpdatingItems.Count == 0;
        }

        #endregion

        #region common

        /// <summary>
        /// Resizes through the shared helper with its fixed bottom offset; called after each fill
        /// and on every Resize of the tab.
        /// </summary>
        private void ResizeTree(TreeList treeList)
        {
            adxUtils.ResizeTree(treeList, adxUtils.TreeListBottomOffset64);
        }

        /// <summary>
        /// Overload that reads the item from node.Tag.
        /// </summary>
        private void UpdateNode(TreeListNode node, bool showList)
        {
            UpdateNode(node, node.Tag as MergeSettingsItem, showList);
        }

        /// <summary>
        /// If showList is set and the item still has no lookup, the cells are left unchanged and
        /// the lookup list is opened later through the dispatcher. Otherwise the check cell shows
        /// whether a lookup exists and both text cells get fresh view objects. A null item changes
        /// nothing.
        /// </summary>
        private void UpdateNode(TreeListNode node, MergeSettingsItem item, bool showList)
        {
            if (item != null)
            {
                if (item.Lookup == null && showList)
                {
                    this.owner.AsyncDispatcher.PostCallback("ShowLookupList", param => ShowLookupList(), null, 20);
                    return;
                }
                node.SetValue(trColumnCheckBox, item.Lookup != null);
                node.SetValue(trColumnMaster, new MasterFieldView(item));
                node.SetValue(trColumnLookup, new LookupFieldView(item));
            }
        }

        /// <summary>
        /// Re-syncs the check cell with the item after the combo closes; a null focused node or a
        /// Tag that is not a MergeSettingsItem is ignored.
        /// </summary>
        private void UpdateCheckBox(TreeListColumn cbColumn, TreeListNode node)
        {
            if (node != null)
            {
                MergeSettingsItem item = node.Tag as MergeSettingsItem;
                if (item != null)
                {
                    node.SetValue(cbColumn, item.Lookup != null);
                }
            }
        }

        /// <summary>
        /// Posted through the dispatcher, so rapid edits are counted after the current event.
        /// updateCount counts items with a lookup and autoselectCount counts items where Matching()
        /// is true. Example: 5 nodes, 2 with lookups, 3 matching gives the header checked, both
        /// buttons enabled and the label formatted with 2 and 5. With no nodes everything is
        /// disabled.
        /// </summary>
        private void UpdateState()
        {
            owner.AsyncDispatcher.PostCallback("UpdateInfo", param =>
            {
                int updateCount = 0;
                int autoselectCount = 0;
                TreeListNodes nodes = trUpdateColumns.Nodes;
                foreach (TreeListNode node in nodes)
                {
                    MergeSettingsItem item = node.Tag as MergeSettingsItem;
                    if (item != null)
                    {
                        updateCount += item.Lookup == null ? 0 : 1;
                        autoselectCount += item.Matching() ? 1 : 0;
                    }
                }
                cbUncheckUpdateColumns.Checked = updateCount > 0;
                cbUncheckUpdateColumns.Enabled = updateCount > 0;
                btnAutoSelect.Enabled = autoselectCount > 0;
                btnUnselectAll.Enabled = updateCount > 0;
                labelUpdateCount.Text = string.Format(ObroVik.AddIns.XLMergeTables.Localization.ui.labelUpdateCount, updateCount, nodes.Count);
            }, null, 50);
        }

        /// <summary>
        /// The parameters are not read; this always clears all lookups through CheckItems(false).
        /// </summary>
        private void UncheckAll(TreeList treeList, TreeListColumn column)
        {
            CheckItems(false);
        }

        /// <summary>
        /// With autoselect, each item that has a PreLookup gets that column by name, and items
        /// without one keep their current lookup. Without autoselect, every lookup is cleared. The
        /// finally block closes the unbound load even if SetLookup throws.
        /// </summary>
        private void CheckItems(bool autoselect)
        {
            trUpdateColumns.BeginUnboundLoad();
            try
            {
                foreach (TreeListNode node in trUpdateColumns.Nodes)
                {
                    var item = node.Tag as MergeSettingsItem;
                    if (item != null)
                    {
                        if (autoselect)
                        {
                            if (item.PreLookup != null)
                                item.SetLookup(item.PreLookup.Name);
                        }
                        else
                        {
                            item.SetLookup(null);
                        }
                        UpdateNode(node, item, false);
                    }
                }
                ItemChanged(null);
            }
            finally
            {
                trUpdateColumns.EndUnboundLoad();
            }
        }

        #endregion

        #region combobox

        /// <summary>
        /// Focuses the lookup column of the focused node, opens its editor and drops the list down
        /// when the editor is a ComboBoxEdit; it relies on the node being acted on being the
        /// focused one.
        /// </summary>
        private void ShowLookupList()
        {
            var treelist = this.trColumnLookup.TreeList;
            treelist.FocusedColumn = this.trColumnLookup;
            treelist.ShowEditor();
            ComboBoxEdit comboBox = treelist.ActiveEditor as ComboBoxEdit;
            if (comboBox != null)
                comboBox.ShowPopup();
        }

        #endregion

        #region Set async focus

        /// <summary>
        /// Focus is set through the dispatcher, with the control passed as the callback parameter,
        /// so it happens after the current event handler has finished.
        /// </summary>
        private void SetAsyncFocus(Control control)
        {
            owner.AsyncDispatcher.PostCallback("SetAsyncFocus", param =>
            {
                (param as Control).Focus();
            }, control, 20);
        }

        #endregion

        #region Check checkboxes

        private void SetCheckItems()
        {
        }

        #endregion

        /// <summary>
        /// Maps the item's action to its DPI image; any other action gives null.
        /// </summary>
        private Image GetActionImage(MergeSettingsItem item)
        {
            switch (item.Action)
            {
                case MergeSettingsItemAction.Match:
                    return DPIImages.Match;
                case MergeSettingsItemAction.Update:
                    return DPIImages.Update;
                case MergeSettingsItemAction.Append:
                    return DPIImages.Append;
                default:
                    return null;
            }
        }

        #region tab events

        /// <summary>
        /// On each attach, the tree is rebuilt from the current settings and the wizard's Next
        /// button gets focus asynchronously.
        /// </summary>
        private void OnParentChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                InitControls();
                SetAsyncFocus(owner.btnNext);
            }
            else
                SetCheckItems();
        }

        #endregion

        /// <summary>
        /// Clicking a master or action cell toggles the row as if its checkbox had been clicked:
        /// the stored check value is inverted and passed as showList, so checking a row that ends
        /// without a lookup opens the lookup list. The tree list takes focus after every click.
        /// </summary>
        private void OnTrUpdateColumnsMouseDown(object sender, MouseEventArgs e)
        {
            if (isComboboxChanging)
                return;

            TreeListHitInfo hitInfo = trUpdateColumns.CalcHitInfo(e.Location);
            if (hitInfo != null)
            {
                if ((hitInfo.Column == trColumnMaster || hitInfo.Column == trColumnAction) && hitInfo.Node != null)
                {
                    MergeSettingsItem item = hitInfo.Node.Tag as MergeSettingsItem;
                    if (item != null)
                    {
                        bool isChecked = !(bool)hitInfo.Node.GetValue(trColumnCheckBox);
                        CheckNode(item, isChecked);
                        UpdateNode(hitInfo.Node, item, isChecked);
                        ItemChanged(item);
                    }
                }
            }
            trUpdateColumns.Focus();
        }

        /// <summary>
        /// When both tables have headers, checking pairs the item with the lookup column named like
        /// the master column. Without headers, checking leaves the lookup untouched, so callers see
        /// a null Lookup and open the list. Unchecking clears the lookup in both cases.
        /// </summary>
        private void CheckNode(MergeSettingsItem item, bool isChecked)
        {
            if (Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader)
            {
                item.SetLookup(isChecked ? item.Master.Name : null);
            }
            else
            {
                if (!isChecked)
                    item.SetLookup(null);
            }
        }

        /// <summary>
        /// Runs while a cell edit is committed; only the checkbox and lookup columns are handled,
        /// and both end by rewriting the node and recounting.
        /// </summary>
        private void OnTrUpdateColumnsCellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Node == null || isComboboxChanging)
                return;

            MergeSettingsItem item = e.Node.Tag as MergeSettingsItem;

            if (item != null)
            {
                bool showedLookupList = false;
                if (e.Column == trColumnCheckBox)
                {
                    bool isChecked = (bool)e.Value;
                    CheckNode(item, isChecked);

                    // The list is opened only when the row was checked but no lookup could be set;
                    // otherwise focus goes back to the tree asynchronously.
                    showedLookupList = isChecked && item.Lookup == null;
                    if (!showedLookupList)
                        SetAsyncFocus(trUpdateColumns);
                }
                if (e.Column == trColumnLookup)
                {
                    // Choosing the None entry, which is a string and not a MergeDataColumn, clears
                    // the lookup and stores null as the cell value.
                    var mergeDataColumn = e.Value as MergeDataColumn;
                    item.SetLookup(mergeDataColumn == null ? null : mergeDataColumn.Name);
                    e.Value = mergeDataColumn;
                }

                UpdateNode(e.Node, item, showedLookupList);
                ItemChanged(item);
            }
        }

        /// <summary>
        /// A None choice is shown as the localized select-column prompt. The checkbox is re-synced
        /// because choosing from the list does not go through the checkbox cell.
        /// </summary>
        private void OnLookupColumnComboCloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
        {
            isPopup = false;
            if (e.Value != null && e.Value.ToString() == ObroVik.AddIns.XLMergeTables.Localization.ui.NoneColumnValue)
                e.Value = ObroVik.AddIns.XLMergeTables.Localization.ui.SelectColumn;

            UpdateCheckBox(trColumnCheckBox, trUpdateColumns.FocusedNode);
            SetAsyncFocus(trUpdateColumns);
        }

        private void OnLookupColumnComboPopup(object sender, EventArgs e)
        {
            isPopup = true;
        }

        #region Custom draw

        /// <summary>
        /// Nodes whose Tag is a MatchSettingsItem get grey text and, unless focused, a grey
        /// background; their checkbox cell is drawn as a disabled checkbox.
        /// </summary>
        private void OnTrUpdateColumnsCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            MatchSettingsItem focusedItem = e.Node.Tag as MatchSettingsItem;
            if (focusedItem != null)
            {
                if (e.Node != trUpdateColumns.FocusedNode)
                {
                    e.Appearance.BackColor = Color.FromArgb(243, 243, 243);
                }
                e.Appearance.ForeColor = Color.FromArgb(109, 109, 109);
            }
            if (e.Column == trColumnAction)
            {
                var item1 = e.Node.Tag as MergeSettingsItem;
                if (item1 != null)
                {
                    // code 1 means a lookup is set; code 2 means none is set but Matching() is
                    // true; code 0 falls back to default drawing.
                    int code = item1.Lookup == null ? 0 : 1;
                    if (code <= 0)
                        code = item1.Matching() ? 2 : code;
                    if (code > 0)
                    {
                        Image im = DPIImages.Update;
                        if (im != null)
                        {
                            e.Appearance.DrawBackground(e.Cache, e.Bounds);
                            Rectangle bounds = e.Bounds;
                            // Centers the image in the cell; for example, a 50-pixel-wide cell and
                            // a 16-pixel image give a left inset of 17.
                            Rectangle rect = new Rectangle(bounds.Left + (bounds.Width - im.Width) / 2, bounds.Top + (bounds.Height - im.Height) / 2, im.Width, im.Height);
                            ImageAttributes atts = new ImageAttributes();
                            if (code >= 2)
                            {
                                ColorMatrix cMatrix = null;
                                if (code == 2)
                                {
                                    cMatrix = new ColorMatrix();
                                    // Matrix33 scales alpha, so a row that is only a match
                                    // candidate shows the update icon at 30% opacity.
                                    cMatrix.Matrix33 = 0.3f;
                                }
                                else
                                {
                                    cMatrix = new ColorMatrix();
                                    cMatrix.Matrix00 = cMatrix.Matrix01 = cMatrix.Matrix02 = 0.33f;
                                    cMatrix.Matrix10 = cMatrix.Matrix11 = cMatrix.Matrix12 = 0.33f;
                                    cMatrix.Matrix20 = cMatrix.Matrix21 = cMatrix.Matrix22 = 0.33f;
                                }
                                atts.SetColorMatrix(cMatrix);
                            }
                            e.Graphics.DrawImage(im, rect, 0, 0, im.Width, im.Height, GraphicsUnit.Pixel, atts);
                            atts.Dispose();
                            e.Handled = true;
                            return;
                        }
                    }

                }
            }
            else if (e.Column == trColumnCheckBox)
            {
                if (focusedItem != null)
                {
                    e.Appearance.DrawBackground(e.Cache, e.Bounds);
                    PaintCheckBox cb = new PaintCheckBox(null);
                    // The checkbox is shown only when the item has a lookup, and then it is drawn
                    // checked.
                    cb.Visible = cb.Checked = focusedItem.Lookup != null;
                    cb.Enabled = false;

                    var cbrect = cb.Bounds;
                    Size size = cbrect.Size;
                    // Centered in the cell, with one extra pixel to the right.
                    cb.Bounds = new Rectangle(e.Bounds.Left + (e.Bounds.Width - size.Width) / 2 + 1, e.Bounds.Top + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);

                    cb.Paint(e.Graphics);
                    e.Handled = true;
                }
            }
        }
        #endregion
        #region workaround.Mousewheel
        /// <summary>
        /// While the dropdown is closed, the wheel event is marked handled so scrolling over the
        /// combo does not change the selected lookup column.
        /// </summary>
        private void OnLookupColumnComboMouseWheel(object sender, MouseEventArgs e)
        {
            if (!isPopup && e is HandledMouseEventArgs)
                (e as HandledMouseEventArgs).Handled = true;
        }
#endregion
        #region Apply node Style

        /// <summary>
        /// Rows whose item is Checked get a light blue background unless they are focused, so the
        /// focused row keeps its selection look.
        /// </summary>
        private void OnTrUpdateColumnsNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            MergeSettingsItem item = e.Node.Tag as MergeSettingsItem;
            if (item != null)
            {
                if (e.Node != trUpdateColumns.FocusedNode)
                {
                    if (item.Checked)
                    {
                        e.Appearance.BackColor = Color.FromArgb(223, 235, 244);
                    }
                }
            }
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Pairs every item that has a PreLookup with that column.
        /// </summary>
        private void OnAutoSelectClick(object sender, EventArgs e)
        {
            CheckItems(true);
        }

        /// <summary>
        /// Clears every lookup, the same as unchecking the header checkbox.
        /// </summary>
        private void OnUnselectAllClick(object sender, EventArgs e)
        {
            CheckItems(false);
        }

        #endregion

        #region Custom draw column

        /// <summary>
        /// The checkbox header gets a bottom line and the header checkbox. Its Bounds are set again
        /// on each paint so it follows the column's current position, shifted by the shared offset.
        /// The master header is drawn by default and then framed; other headers are drawn by
        /// default.
        /// </summary>
        private void OnTrUpdateColumnsCustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            AppearanceObject appearance = e.Appearance;
            if (e.Column == trColumnCheckBox)
            {
                Rectangle rect = e.Bounds;
                Pen p = new Pen(Color.FromArgb(173, 173, 173));
                e.Graphics.DrawLine(p, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
                p.Dispose();

                var cbrect = cbUncheckUpdateColumns.Bounds;
                Size size = cbrect.Size;
                int offset = HeaderCheckBoxUtils.MergeTablesOffset;
                cbUncheckUpdateColumns.Bounds = new Rectangle(e.Bounds.Left + (e.Bounds.Width - size.Width) / 2 + offset, e.Bounds.Top + (e.Bounds.Height - size.Height) / 2, size.Width, size.Height);
                cbUncheckUpdateColumns.Paint(e.Graphics);
                e.Handled = true;
            }
            else if (e.Column == trColumnMaster)
            {
                e.DefaultDraw();
                var rect = e.Bounds;
                var newRect = Rectangle.FromLTRB(rect.Left + 1, rect.Top - 1, rect.Right - 1, rect.Bottom - 1);
                Pen p = new Pen(Color.FromArgb(173, 173, 173));
                e.Graphics.DrawRectangle(p, newRect);
                p.Dispose();
                e.Handled = true;
            }
           
        }


        /// <summary>
        /// When the tree has a border, paints a white line one pixel above its bottom edge across
        /// the inner width.
        /// </summary>
        private void OnTrUpdateColumns_Paint(object sender, PaintEventArgs e)
        {
            if (trUpdateColumns.BorderStyle != DevExpress.XtraEditors.Controls.BorderStyles.NoBorder)
            {
                Pen p = new Pen(Color.White);
                e.Graphics.DrawLine(p, 1, trUpdateColumns.Height - 2, trUpdateColumns.Width - 2, trUpdateColumns.Height - 2);
                p.Dispose();
            }
        }
        #endregion

        #region resize
        /// <summary>
        /// Keeps the tree sized to the tab.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            ResizeTree(trUpdateColumns);
        }
        #endregion

        #region unused

        private void OnTrUpdateColumnsShowingEditor(object sender, CancelEventArgs e)
        {
        }

        private void OnTrUpdateColumnsFilterNode(object sender, FilterNodeEventArgs e)
        {
        }
        #endregion

        /// <summary>
        /// Any change of focused node clears isComboboxChanging, so the mouse and cell handlers act
        /// again.
        /// </summary>
        private void OnTrUpdateColumnsFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            isComboboxChanging = false;
        }
    }
}
