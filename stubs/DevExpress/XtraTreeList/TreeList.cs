// Stand-in for DevExpress.XtraTreeList.TreeList: an owner-drawn tree grid built on a WinForms
// Control. It holds columns and nodes with cell values, paints the column header and the shown
// rows (raising NodeCellStyle, CustomNodeCellEdit, CustomDrawNodeCell and CustomDrawColumnHeader),
// keeps the focused node and column (FocusedNodeChanged), sorts rows by a sorted column
// (CompareNodeValues), filters them on request (FilterNode), toggles check-box cells on a click and
// opens the cell's editor over a cell (CellValueChanging while editing, the value is stored when the
// editor closes, then HiddenEditor).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Painter;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeListColumnCollection columns;
        private readonly TreeListNodes nodes;
        private readonly List<TreeListNode> shownNodes = new List<TreeListNode>();
        private readonly VScrollBar scrollBar;
        private TreeListViewInfo viewInfo;
        private RepositoryItemTextEdit defaultEditItem;
        private BorderStyles borderStyle;
        private TreeListNode focusedNode;
        private TreeListColumn focusedColumn;
        private bool shownNodesValid;
        private int topIndex;
        private int updateCount;
        private int nextNodeId;

        private BaseEdit activeEditor;
        private TreeListNode editorNode;
        private TreeListColumn editorColumn;
        private object pendingValue;
        private bool hasPendingValue;

        public TreeList()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            columns = new TreeListColumnCollection(this);
            nodes = new TreeListNodes(this, null);
            RepositoryItems = new RepositoryItemCollection();
            Appearance = new TreeListAppearanceCollection();
            OptionsBehavior = new TreeListOptionsBehavior(this);
            Painter = new TreeListPainter();
            OptionsView = new TreeListOptionsView();
            OptionsSelection = new TreeListOptionsSelection();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsNavigation = new TreeListOptionsNavigation();
            RowHeight = -1;
            ColumnPanelRowHeight = -1;
            scrollBar = new VScrollBar();
            scrollBar.Visible = false;
            scrollBar.Dock = DockStyle.Right;
            scrollBar.ValueChanged += (s, e) => { topIndex = scrollBar.Value; Invalidate(); };
            Controls.Add(scrollBar);
            Size = new Size(200, 200);
        }

        #region Events
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawColumnHeaderEventHandler CustomDrawColumnHeader;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler HiddenEditor;
        public event FilterNodeEventHandler FilterNode;
        public event CompareNodeValuesEventHandler CompareNodeValues;
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit;
        #endregion

        #region Properties
        public TreeListColumnCollection Columns { get { return columns; } }
        public TreeListNodes Nodes { get { return nodes; } }
        public RepositoryItemCollection RepositoryItems { get; private set; }
        public TreeListAppearanceCollection Appearance { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        public TreeListOptionsMenu OptionsMenu { get; private set; }
        public TreeListOptionsNavigation OptionsNavigation { get; private set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>Height of a row; -1 means the height of the row font plus a margin.</summary>
        public int RowHeight { get; set; }

        /// <summary>Height of the column header; -1 means the header font height plus a margin.</summary>
        public int ColumnPanelRowHeight { get; set; }

        /// <summary>An ImageList whose images nodes show by StateImageIndex.</summary>
        public object StateImageList { get; set; }

        /// <summary>An ImageList whose images nodes show by ImageIndex (SelectImageIndex while focused).</summary>
        public object SelectImageList { get; set; }

        /// <summary>Paints cells the default way (for custom-draw handlers).</summary>
        public TreeListPainter Painter { get; private set; }

        /// <summary>The number of rows shown (expanded, visible nodes).</summary>
        public int VisibleNodesCount { get { return ShownNodes.Count; } }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        /// <summary>The editor open over a cell, or null.</summary>
        public BaseEdit ActiveEditor { get { return activeEditor; } }

        /// <summary>The current node. Setting it closes the editor, expands its parents, scrolls to it
        /// and raises FocusedNodeChanged.</summary>
        public TreeListNode FocusedNode
        {
            get { return focusedNode; }
            set
            {
                if (focusedNode == value)
                    return;
                CloseEditor();
                TreeListNode old = focusedNode;
                focusedNode = value;
                if (value != null)
                    MakeNodeVisible(value);
                Invalidate();
                if (FocusedNodeChanged != null)
                    FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        public TreeListColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (focusedColumn == value)
                    return;
                CloseEditor();
                focusedColumn = value;
                Invalidate();
            }
        }

        /// <summary>Index (among the shown rows) of the first row on screen.</summary>
        internal int TopVisibleNodeIndex { get { return topIndex; } }

        internal int EffectiveRowHeight
        {
            get { return RowHeight > 0 ? RowHeight : Appearance.Row.GetFont(Font).Height + 6; }
        }

        internal int ColumnPanelHeight
        {
            get { return ColumnPanelRowHeight > 0 ? ColumnPanelRowHeight : Appearance.HeaderPanel.GetFont(Font).Height + 8; }
        }

        internal bool ScrollBarShown { get { return scrollBar.Visible; } }

        /// <summary>The current layout.</summary>
        public TreeListViewInfo ViewInfo
        {
            get
            {
                if (viewInfo == null)
                    viewInfo = CreateViewInfo();
                viewInfo.Calc();
                return viewInfo;
            }
        }

        /// <summary>The rows shown, parents before children, skipping hidden nodes and collapsed branches.</summary>
        internal List<TreeListNode> ShownNodes
        {
            get
            {
                if (!shownNodesValid)
                {
                    shownNodesValid = true;
                    shownNodes.Clear();
                    AddShownNodes(nodes);
                }
                return shownNodes;
            }
        }
        #endregion

        protected virtual TreeListViewInfo CreateViewInfo()
        {
            return new TreeListViewInfo(this);
        }

        #region Nodes
        public void BeginUpdate() { updateCount++; }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            if (updateCount == 0)
                OnNodesChanged();
        }

        public void BeginUnboundLoad() { BeginUpdate(); }

        public void EndUnboundLoad() { EndUpdate(); }

        public void BeginInit() { }

        public void EndInit() { OnNodesChanged(); }

        /// <summary>Adds a node with the cell values nodeData under the node whose Id is parentNodeId
        /// (-1: at the top level).</summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId)
        {
            return CreateNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
        }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            return CreateNode(nodeData, parentNode);
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag)
        {
            TreeListNode node = AppendNode(nodeData, parentNodeId);
            node.Tag = tag;
            return node;
        }

        private TreeListNode FindNodeByID(int id)
        {
            return FindNode(nodes, n => n.Id == id);
        }

        private static TreeListNode FindNode(TreeListNodes list, Predicate<TreeListNode> match)
        {
            foreach (TreeListNode node in list)
            {
                if (match(node))
                    return node;
                TreeListNode found = FindNode(node.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        internal TreeListNode CreateNode(object nodeData, TreeListNode parent)
        {
            TreeListNode node = new TreeListNode(this, parent, nextNodeId++);
            object[] values = nodeData as object[];
            if (values != null)
            {
                for (int i = 0; i < values.Length; i++)
                    node.SetValueCore(i, values[i]);
            }
            else if (nodeData != null)
                node.SetValueCore(0, nodeData);
            (parent == null ? nodes : parent.Nodes).AddNode(node);
            OnNodesChanged();
            return node;
        }

        internal void OnNodeRemoved(TreeListNode node)
        {
            if (focusedNode != null && node.Contains(focusedNode))
                FocusedNode = null;
            OnNodesChanged();
        }

        internal void ResetNodeIds()
        {
            nextNodeId = 0;
        }

        internal void OnNodesChanged()
        {
            shownNodesValid = false;
            if (updateCount == 0)
            {
                UpdateScrollBar();
                Invalidate();
            }
        }

        internal void OnLayoutChanged()
        {
            if (updateCount == 0)
                Invalidate();
        }

        private void AddShownNodes(TreeListNodes list)
        {
            foreach (TreeListNode node in SortNodes(list))
            {
                if (!node.Visible)
                    continue;
                shownNodes.Add(node);
                if (node.Expanded)
                    AddShownNodes(node.Nodes);
            }
        }

        /// <summary>
        /// Only the first column in Columns with a sort order counts here; DevExpress sorts by
        /// every sorted column in SortIndex order.
        /// </summary>
        private TreeListColumn SortedColumn
        {
            get { return columns.FirstOrDefault(c => c.SortOrder != SortOrder.None); }
        }

        /// <summary>The nodes in the order of the sorted column (stable; CompareNodeValues may decide).</summary>
        private IEnumerable<TreeListNode> SortNodes(TreeListNodes list)
        {
            TreeListColumn column = SortedColumn;
            if (column == null)
                return list;
            int sign = column.SortOrder == SortOrder.Descending ? -1 : 1;
            return list.OrderBy(n => n, Comparer<TreeListNode>.Create((a, b) => sign * CompareNodes(column, a, b))).ToList();
        }

        private int CompareNodes(TreeListColumn column, TreeListNode a, TreeListNode b)
        {
            object v1 = a.GetValue(column);
            object v2 = b.GetValue(column);
            int result;
            if (v1 == null || v2 == null)
                result = v1 == null ? (v2 == null ? 0 : -1) : 1;
            else if (v1.GetType() == v2.GetType() && v1 is IComparable)
                result = Comparer.Default.Compare(v1, v2);
            else
                result = string.Compare(v1.ToString(), v2.ToString(), StringComparison.CurrentCulture);
            if (CompareNodeValues != null)
            {
                CompareNodeValuesEventArgs args = new CompareNodeValuesEventArgs(column, v1, v2, result);
                CompareNodeValues(this, args);
                result = args.Result;
            }
            return result;
        }

        /// <summary>Raises FilterNode for every node when filtering is on; a node no handler decides on
        /// is shown.</summary>
        public void FilterNodes()
        {
            if (!OptionsBehavior.EnableFiltering)
                return;
            BeginUpdate();
            try
            {
                ForEachNode(nodes, node =>
                {
                    FilterNodeEventArgs args = new FilterNodeEventArgs(node);
                    if (FilterNode != null)
                        FilterNode(this, args);
                    if (!args.Handled)
                        node.Visible = true;
                });
            }
            finally
            {
                EndUpdate();
            }
        }

        internal void OnFilteringChanged()
        {
            if (OptionsBehavior.EnableFiltering)
                FilterNodes();
            else
                ForEachNode(nodes, node => node.Visible = true);
        }

        private static void ForEachNode(TreeListNodes list, Action<TreeListNode> action)
        {
            foreach (TreeListNode node in list)
            {
                action(node);
                ForEachNode(node.Nodes, action);
            }
        }

        /// <summary>The shown row at index (0 is the top row when scrolled up), or null.</summary>
        public TreeListNode GetNodeByVisibleIndex(int index)
        {
            List<TreeListNode> rows = ShownNodes;
            return index >= 0 && index < rows.Count ? rows[index] : null;
        }

        /// <summary>Expands the parents of node and scrolls so that its row is on screen.</summary>
        public void MakeNodeVisible(TreeListNode node)
        {
            for (TreeListNode p = node.ParentNode; p != null; p = p.ParentNode)
                p.Expanded = true;
            int index = ShownNodes.IndexOf(node);
            if (index < 0)
                return;
            int capacity = RowCapacity;
            if (index < topIndex)
                SetTopIndex(index);
            else if (index >= topIndex + capacity)
                SetTopIndex(index - capacity + 1);
        }
        #endregion

        #region Values
        /// <summary>Index in Columns of a column given as TreeListColumn or as that index.</summary>
        internal int GetColumnIndex(object columnID)
        {
            TreeListColumn column = columnID as TreeListColumn;
            if (column != null)
                return columns.IndexOf(column);
            return columnID is int ? (int)columnID : -1;
        }

        /// <summary>A stored cell value: re-sorts when its column is sorted and repaints.</summary>
        internal void OnCellValueChanged(TreeListColumn column)
        {
            if (column.SortOrder != SortOrder.None)
                OnNodesChanged();
            Invalidate();
        }

        /// <summary>The editor of a cell: the column's ColumnEdit unless CustomNodeCellEdit picks another.</summary>
        private RepositoryItem GetCellEditItem(TreeListNode node, TreeListColumn column)
        {
            RepositoryItem item = column.ColumnEdit;
            if (CustomNodeCellEdit != null)
            {
                GetCustomNodeCellEditEventArgs args = new GetCustomNodeCellEditEventArgs(node, column, item);
                CustomNodeCellEdit(this, args);
                item = args.RepositoryItem;
            }
            return item;
        }

        private bool CanEditCell(TreeListColumn column)
        {
            return OptionsBehavior.Editable && column.OptionsColumn.AllowEdit && !column.OptionsColumn.ReadOnly;
        }

        /// <summary>A click on a check-box cell: CellValueChanging with the new value, then it is stored.</summary>
        private void ToggleCheckCell(TreeListNode node, TreeListColumn column)
        {
            object value = node.GetValue(column);
            bool current = value is bool && (bool)value;
            CellValueChangedEventArgs args = new CellValueChangedEventArgs(node, column, !current);
            if (CellValueChanging != null)
                CellValueChanging(this, args);
            node.SetValue(column, args.Value);
        }
        #endregion

        #region Editor
        /// <summary>Opens the editor of the focused column over the focused node's cell (nothing for
        /// check-box columns, which a click toggles, nor for read-only cells).</summary>
        public void ShowEditor()
        {
            TreeListNode node = focusedNode;
            TreeListColumn column = focusedColumn;
            if (node == null || column == null || column.TreeList != this || !CanEditCell(column))
                return;
            if (activeEditor != null)
            {
                if (editorNode == node && editorColumn == column)
                    return;
                CloseEditor();
            }
            RepositoryItem item = GetCellEditItem(node, column);
            if (item == null)
                item = defaultEditItem ?? (defaultEditItem = new RepositoryItemTextEdit());
            // Check-box cells get no editor here, since a click toggles them directly; DevExpress
            // opens an in-place CheckEdit for them.
            if (item is RepositoryItemCheckEdit || item.ReadOnly)
                return;
            CancelEventArgs showing = new CancelEventArgs();
            if (ShowingEditor != null)
                ShowingEditor(this, showing);
            if (showing.Cancel)
                return;
            MakeNodeVisible(node);
            Rectangle bounds = GetCellBounds(node, column);
            if (bounds.IsEmpty)
                return;

            BaseEdit editor = item.CreateEditor();
            editor.EditValue = node.GetValue(column);
            editor.Font = Appearance.Row.GetFont(Font);
            editor.Bounds = bounds;
            activeEditor = editor;
            editorNode = node;
            editorColumn = column;
            hasPendingValue = false;
            pendingValue = null;
            editor.EditValueChanged += OnEditorValueChanged;
            editor.KeyDown += OnEditorKeyDown;
            editor.Leave += OnEditorLeave;
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
        }

        /// <summary>Stores the edited value in the cell and removes the editor.</summary>
        internal void CloseEditor()
        {
            // Internal in this stub, while DevExpress exposes CloseEditor publicly.
            CloseEditorCore(true);
        }

        /// <summary>Removes the editor without storing the edited value.</summary>
        public void HideEditor()
        {
            CloseEditorCore(false);
        }

        private void CloseEditorCore(bool post)
        {
            BaseEdit editor = activeEditor;
            if (editor == null)
                return;
            TreeListNode node = editorNode;
            TreeListColumn column = editorColumn;
            activeEditor = null;
            editorNode = null;
            editorColumn = null;
            editor.EditValueChanged -= OnEditorValueChanged;
            editor.KeyDown -= OnEditorKeyDown;
            editor.Leave -= OnEditorLeave;
            if (post && hasPendingValue)
                node.SetValue(column, pendingValue);
            hasPendingValue = false;
            bool hadFocus = editor.ContainsFocus;
            Controls.Remove(editor);
            if (hadFocus)
                Focus();
            if (IsHandleCreated)
                BeginInvoke((Action)editor.Dispose);
            else
                editor.Dispose();
            Invalidate();
            if (HiddenEditor != null)
                HiddenEditor(this, EventArgs.Empty);
        }

        private void OnEditorValueChanged(object sender, EventArgs e)
        {
            CellValueChangedEventArgs args = new CellValueChangedEventArgs(editorNode, editorColumn, activeEditor.EditValue);
            if (CellValueChanging != null)
                CellValueChanging(this, args);
            pendingValue = args.Value;
            hasPendingValue = true;
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                CloseEditor();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                HideEditor();
                e.Handled = true;
            }
        }

        /// <summary>Focus gone outside the tree ends the edit (focus on the tree itself: see OnGotFocus).</summary>
        private void OnEditorLeave(object sender, EventArgs e)
        {
            BaseEdit editor = (BaseEdit)sender;
            if (IsHandleCreated)
                BeginInvoke((Action)(() => { if (activeEditor == editor && !ContainsFocus) CloseEditor(); }));
            else
                CloseEditor();
        }
        #endregion

        #region Layout and hit test
        internal List<TreeListColumn> GetShownColumns()
        {
            List<TreeListColumn> shown = new List<TreeListColumn>();
            foreach (TreeListColumn c in columns)
                if (c.Visible)
                    shown.Add(c);
            shown.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex - b.VisibleIndex : columns.IndexOf(a) - columns.IndexOf(b));
            return shown;
        }

        private int RowCapacity
        {
            get
            {
                int height = ClientSize.Height - (borderStyle != BorderStyles.NoBorder ? 2 : 0) - (OptionsView.ShowColumns ? ColumnPanelHeight : 0);
                return Math.Max(1, height / EffectiveRowHeight);
            }
        }

        private void SetTopIndex(int index)
        {
            int max = Math.Max(0, ShownNodes.Count - RowCapacity);
            topIndex = Math.Max(0, Math.Min(index, max));
            UpdateScrollBar();
            Invalidate();
        }

        private void UpdateScrollBar()
        {
            int count = ShownNodes.Count;
            int capacity = RowCapacity;
            scrollBar.Visible = count > capacity;
            topIndex = Math.Max(0, Math.Min(topIndex, Math.Max(0, count - capacity)));
            if (scrollBar.Visible)
            {
                scrollBar.Minimum = 0;
                scrollBar.Maximum = count - 1;
                scrollBar.LargeChange = capacity;
                scrollBar.SmallChange = 1;
                scrollBar.Value = topIndex;
            }
        }

        private Rectangle GetCellBounds(TreeListNode node, TreeListColumn column)
        {
            TreeListViewInfo vi = ViewInfo;
            RowInfo row = vi.RowsInfo.Find(r => r.Node == node);
            ColumnInfo col = vi.ColumnsInfo.Find(c => c.Column == column);
            if (row == null || col == null)
                return Rectangle.Empty;
            Rectangle cell = new Rectangle(col.Bounds.Left, row.Bounds.Top, col.Bounds.Width, row.Bounds.Height);
            if (col == vi.ColumnsInfo[0])
                cell = Rectangle.FromLTRB(Math.Max(cell.Left, row.DataBounds.Left), cell.Top, cell.Right, cell.Bottom);
            return cell;
        }

        /// <summary>The column header, node, cell, expand button or state image at a client point.</summary>
        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeListViewInfo vi = ViewInfo;
            TreeListHitInfo hit = new TreeListHitInfo();
            ColumnInfo col = vi.ColumnsInfo.Find(c => point.X >= c.Bounds.Left && point.X < c.Bounds.Right);
            if (vi.ColumnPanelBounds.Contains(point))
            {
                hit.Column = col == null ? null : col.Column;
                hit.HitInfoType = hit.Column == null ? HitInfoType.None : HitInfoType.Column;
                return hit;
            }
            RowInfo row = vi.RowsBounds.Contains(point) ? vi.RowsInfo.Find(r => r.Bounds.Contains(point)) : null;
            if (row == null)
                return hit;
            hit.Node = row.Node;
            hit.Column = col == null ? null : col.Column;
            Size imageSize = vi.RC.StateImageSize;
            if (row.ButtonBounds.Contains(point))
                hit.HitInfoType = HitInfoType.Button;
            else if (!imageSize.IsEmpty && row.Node.StateImageIndex >= 0 && new Rectangle(row.StateImageLocation, imageSize).Contains(point))
                hit.HitInfoType = HitInfoType.StateImage;
            else
                hit.HitInfoType = hit.Column == null ? HitInfoType.Row : HitInfoType.Cell;
            return hit;
        }

        /// <summary>Repaints the column header.</summary>
        public void InvalidateColumnHeader(TreeListColumn column)
        {
            // The column argument is ignored and the whole header panel is repainted; DevExpress
            // repaints only that column's header.
            Invalidate(ViewInfo.ColumnPanelBounds);
        }
        #endregion

        #region Mouse and keyboard
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            bool wasFocusedCell = hit.Node != null && hit.Node == focusedNode && hit.Column == focusedColumn;
            if (e.Button == MouseButtons.Left && hit.HitInfoType == HitInfoType.Button)
                hit.Node.Expanded = !hit.Node.Expanded;
            else if (hit.Node != null)
            {
                FocusedNode = hit.Node;
                if (hit.Column != null && hit.Column.OptionsColumn.AllowFocus)
                    FocusedColumn = hit.Column;
            }
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || hit.HitInfoType != HitInfoType.Cell || hit.Node != focusedNode
                || hit.Column != focusedColumn || !CanEditCell(hit.Column))
                return;
            if (GetCellEditItem(hit.Node, hit.Column) is RepositoryItemCheckEdit)
                ToggleCheckCell(hit.Node, hit.Column);
            else if (OptionsBehavior.ImmediateEditor || wasFocusedCell)
            {
                ShowEditor();
                ComboBoxEdit combo = activeEditor as ComboBoxEdit;
                if (combo != null && combo.Properties.ImmediatePopup)
                    combo.ShowPopup();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            TreeListHitInfo hit = CalcHitInfo(e.Location);
            if (hit.HitInfoType == HitInfoType.Cell && hit.Node.HasChildren && activeEditor == null)
                hit.Node.Expanded = !hit.Node.Expanded;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            SetTopIndex(topIndex - Math.Sign(e.Delta) * 3);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
            List<TreeListNode> rows = ShownNodes;
            int index = focusedNode == null ? -1 : rows.IndexOf(focusedNode);
            // Only arrows, Space, F2 and Enter are handled here; DevExpress also moves focus on
            // Home, End, PageUp and PageDown.
            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (index > 0)
                        FocusedNode = rows[index - 1];
                    break;
                case Keys.Down:
                    if (index < rows.Count - 1)
                        FocusedNode = rows[index + 1];
                    break;
                case Keys.Right:
                    if (focusedNode != null && focusedNode.HasChildren)
                        focusedNode.Expanded = true;
                    break;
                case Keys.Left:
                    if (focusedNode != null && focusedNode.Expanded)
                        focusedNode.Expanded = false;
                    else if (focusedNode != null && focusedNode.ParentNode != null)
                        FocusedNode = focusedNode.ParentNode;
                    break;
                case Keys.Space:
                    if (focusedNode != null && focusedColumn != null && GetCellEditItem(focusedNode, focusedColumn) is RepositoryItemCheckEdit && CanEditCell(focusedColumn))
                        ToggleCheckCell(focusedNode, focusedColumn);
                    break;
                case Keys.F2:
                case Keys.Enter:
                    ShowEditor();
                    break;
            }
        }

        /// <summary>Focus coming back to the tree ends the edit, unless the editor's list is (about to be)
        /// open.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ComboBoxEdit combo = activeEditor as ComboBoxEdit;
            if (activeEditor != null && (combo == null || !combo.IsPopupOpen))
                CloseEditor();
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBar();
        }
        #endregion

        #region Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            if (updateCount > 0)
                return;
            TreeListViewInfo vi = ViewInfo;
            GraphicsCache cache = new GraphicsCache(e.Graphics);
            e.Graphics.Clear(BackColor);
            if (OptionsView.ShowColumns)
                foreach (ColumnInfo ci in vi.ColumnsInfo)
                    PaintHeader(cache, ci);
            foreach (RowInfo ri in vi.RowsInfo)
                PaintRow(cache, vi, ri);
            if (borderStyle != BorderStyles.NoBorder)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        private void PaintHeader(GraphicsCache cache, ColumnInfo ci)
        {
            AppearanceObject appearance = new AppearanceObject();
            appearance.Font = Font;
            appearance.ForeColor = ForeColor;
            appearance.BackColor = SystemColors.Control;
            appearance.Combine(Appearance.HeaderPanel);
            appearance.Combine(ci.Column.AppearanceHeader);
            CustomDrawColumnHeaderEventArgs args = new CustomDrawColumnHeaderEventArgs(cache, ci.Bounds, appearance, ci.Column, DrawHeaderDefault);
            args.ObjectArgs = ci;
            if (CustomDrawColumnHeader != null)
                CustomDrawColumnHeader(this, args);
            if (!args.Handled)
                DrawHeaderDefault(args);
        }

        private static void DrawHeaderDefault(CustomDrawEventArgs e)
        {
            CustomDrawColumnHeaderEventArgs args = (CustomDrawColumnHeaderEventArgs)e;
            Rectangle r = args.Bounds;
            args.Appearance.DrawBackground(args.Cache, r);
            using (Pen pen = new Pen(SystemColors.ControlDark))
            {
                args.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                args.Graphics.DrawLine(pen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
            }
            Rectangle text = Rectangle.Inflate(r, -3, 0);
            TextRenderer.DrawText(args.Graphics, args.Caption, args.Appearance.Font, text, args.Appearance.ForeColor,
                args.Appearance.TextOptions.GetFlags(HorzAlignment.Near, VertAlignment.Center, false));
            ColumnInfo info = args.ObjectArgs as ColumnInfo;
            if (info == null)
                return;
            foreach (DrawElementInfo inner in info.InnerElements)
            {
                Rectangle b = inner.ElementInfo.Bounds;
                if (!(inner.ElementInfo is SortedShapeObjectInfoArgs) || b.IsEmpty)
                    continue;
                Point[] arrow = args.Column.SortOrder == SortOrder.Descending
                    ? new[] { new Point(b.Left, b.Top), new Point(b.Right, b.Top), new Point(b.Left + b.Width / 2, b.Bottom) }
                    : new[] { new Point(b.Left, b.Bottom), new Point(b.Right, b.Bottom), new Point(b.Left + b.Width / 2, b.Top) };
                args.Graphics.FillPolygon(SystemBrushes.ControlDark, arrow);
            }
        }

        private AppearanceObject GetCellAppearance(TreeListNode node, TreeListColumn column)
        {
            AppearanceObject appearance = new AppearanceObject();
            appearance.Font = Font;
            appearance.ForeColor = ForeColor;
            appearance.BackColor = BackColor;
            appearance.Combine(Appearance.Row);
            appearance.Combine(column.AppearanceCell);
            if (node == focusedNode)
            {
                appearance.ForeColor = SystemColors.ControlText;
                if (ContainsFocus)
                {
                    // The focused-row colors are fixed here; DevExpress takes them from the
                    // current skin.
                    appearance.BackColor = Color.FromArgb(205, 230, 247);
                    appearance.Combine(Appearance.SelectedRow);
                    appearance.Combine(Appearance.FocusedRow);
                    if (OptionsSelection.EnableAppearanceFocusedCell && column == focusedColumn)
                        appearance.Combine(Appearance.FocusedCell);
                }
                else
                {
                    appearance.BackColor = Color.FromArgb(228, 228, 228);
                    appearance.Combine(Appearance.HideSelectionRow);
                }
            }
            if (NodeCellStyle != null)
                NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, column, appearance));
            return appearance;
        }

        private void PaintRow(GraphicsCache cache, TreeListViewInfo vi, RowInfo ri)
        {
            Graphics g = cache.Graphics;
            for (int i = 0; i < vi.ColumnsInfo.Count; i++)
            {
                ColumnInfo ci = vi.ColumnsInfo[i];
                Rectangle cell = new Rectangle(ci.Bounds.Left, ri.Bounds.Top, ci.Bounds.Width, ri.Bounds.Height);
                AppearanceObject appearance = GetCellAppearance(ri.Node, ci.Column);
                if (i == 0)
                {
                    appearance.DrawBackground(cache, cell);
                    PaintTreePart(g, vi, ri);
                    cell = Rectangle.FromLTRB(Math.Min(cell.Right, Math.Max(cell.Left, ri.DataBounds.Left)), cell.Top, cell.Right, cell.Bottom);
                }
                RepositoryItem item = GetCellEditItem(ri.Node, ci.Column);
                if (item != null && item.ReadOnly)
                    appearance.Combine(item.AppearanceReadOnly);
                CustomDrawNodeCellEventArgs args = new CustomDrawNodeCellEventArgs(cache, cell, appearance, ri.Node, ci.Column, DrawCellDefault);
                args.RepositoryItem = item;
                if (item is RepositoryItemCheckEdit)
                    args.EditViewInfo = new CheckEditViewInfo();
                if (CustomDrawNodeCell != null)
                    CustomDrawNodeCell(this, args);
                if (!args.Handled)
                    DrawCellDefault(args);
                if (OptionsView.ShowVertLines)
                    using (Pen pen = new Pen(Color.FromArgb(220, 220, 220)))
                        g.DrawLine(pen, ci.Bounds.Right - 1, ri.Bounds.Top, ci.Bounds.Right - 1, ri.Bounds.Bottom - 1);
            }
            if (OptionsView.ShowHorzLines)
                using (Pen pen = new Pen(Color.FromArgb(220, 220, 220)))
                    g.DrawLine(pen, ri.Bounds.Left, ri.Bounds.Bottom - 1, ri.Bounds.Right, ri.Bounds.Bottom - 1);
            if (OptionsView.ShowIndicator && ri.Node == focusedNode)
                TextRenderer.DrawText(g, "\u25B8", Font, new Rectangle(ri.Bounds.Left, ri.Bounds.Top, TreeListViewInfo.IndicatorWidth, ri.Bounds.Height),
                    ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>Expand button, node image and state image of the first column.</summary>
        private void PaintTreePart(Graphics g, TreeListViewInfo vi, RowInfo ri)
        {
            if (!ri.ButtonBounds.IsEmpty)
            {
                Rectangle box = new Rectangle(ri.ButtonBounds.Left + (ri.ButtonBounds.Width - 9) / 2, ri.ButtonBounds.Top + (ri.ButtonBounds.Height - 9) / 2, 8, 8);
                g.FillRectangle(Brushes.White, box);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(Pens.Black, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
                if (!ri.Node.Expanded)
                    g.DrawLine(Pens.Black, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
            }
            ImageList select = SelectImageList as ImageList;
            int selectIndex = ri.Node == focusedNode ? ri.Node.SelectImageIndex : ri.Node.ImageIndex;
            if (select != null && selectIndex >= 0 && selectIndex < select.Images.Count)
                g.DrawImage(select.Images[selectIndex], new Rectangle(ri.SelectImageLocation, vi.RC.SelectImageSize));
            ImageList images = StateImageList as ImageList;
            int index = ri.Node.StateImageIndex;
            if (images != null && index >= 0 && index < images.Images.Count)
                g.DrawImage(images.Images[index], new Rectangle(ri.StateImageLocation, vi.RC.StateImageSize));
        }

        private void DrawCellDefault(CustomDrawEventArgs e)
        {
            CustomDrawNodeCellEventArgs args = (CustomDrawNodeCellEventArgs)e;
            Rectangle r = args.Bounds;
            if (args.Column != columns[0] || r.Width > 0)
                args.Appearance.DrawBackground(args.Cache, r);
            RepositoryItem edit = args.RepositoryItem;
            if (edit is RepositoryItemCheckEdit)
            {
                bool isChecked = args.CellValue is bool && (bool)args.CellValue;
                CheckEditViewInfo check = args.EditViewInfo as CheckEditViewInfo;
                bool disabled = check != null && check.CheckInfo.State == ObjectState.Disabled;
                Rectangle box = new Rectangle(r.Left + (r.Width - 13) / 2, r.Top + (r.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(args.Graphics, box, (isChecked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat
                    | (disabled ? ButtonState.Inactive : ButtonState.Normal));
                return;
            }
            Rectangle text = Rectangle.Inflate(r, -3, 0);
            RepositoryItemButtonEdit buttons = edit as RepositoryItemButtonEdit;
            if (buttons != null && buttons.Buttons.Count > 0 && ShowsCellButton(args.Node, args.Column))
            {
                Rectangle button = new Rectangle(r.Right - 17, r.Top + 1, 16, r.Height - 2);
                bool enabled = !edit.ReadOnly && buttons.Buttons[0].Enabled;
                ControlPaint.DrawComboButton(args.Graphics, button, ButtonState.Flat | (enabled ? ButtonState.Normal : ButtonState.Inactive));
                text.Width -= 17;
            }
            TextRenderer.DrawText(args.Graphics, args.CellText, args.Appearance.Font, text, args.Appearance.ForeColor,
                args.Appearance.TextOptions.GetFlags(HorzAlignment.Near, VertAlignment.Center, false));
        }

        private bool ShowsCellButton(TreeListNode node, TreeListColumn column)
        {
            switch (ShowButtonMode)
            {
                case ShowButtonModeEnum.ShowAlways:
                    return true;
                case ShowButtonModeEnum.ShowForFocusedRow:
                    return node == focusedNode;
                default:
                    return node == focusedNode && column == focusedColumn;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                CloseEditorCore(false);
            base.Dispose(disposing);
        }
    }
}

namespace DevExpress.XtraTreeList.Painter
{
    /// <summary>Paints the parts of a tree list.</summary>
    public class TreeListPainter
    {
        internal TreeListPainter() { DefaultPaintHelper = new TreeListPaintHelper(); }
        public TreeListPaintHelper DefaultPaintHelper { get; private set; }
    }

    public class TreeListPaintHelper
    {
        internal TreeListPaintHelper() { }

        /// <summary>Paints a cell the default way, as if no handler drew it.</summary>
        public void DrawNodeCell(CustomDrawNodeCellEventArgs e)
        {
            e.DefaultDraw();
        }
    }
}
