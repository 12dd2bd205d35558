// Stand-in for the event arguments, hit information, options and appearances of
// DevExpress.XtraTreeList.TreeList.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, RowFocus }

    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell }

    public enum HitInfoType { None, Column, Row, Cell, Button, StateImage }

    public class FocusedNodeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// oldNode is dropped here; the DevExpress class exposes it as OldNode.
        /// </summary>
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
        {
            Node = node;
        }
        public TreeListNode Node { get; private set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    /// <summary>A cell value that changes (Changing: handlers may replace Value before it is stored).</summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value)
        {
            Node = node;
            Column = column;
            Value = value;
        }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : EventArgs
    {
        internal GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
        {
            Node = node;
            Column = column;
            Appearance = appearance;
        }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    /// <summary>Base of the custom-draw arguments: set Handled to skip the default painting.</summary>
    public abstract class CustomDrawEventArgs : EventArgs
    {
        private readonly Action<CustomDrawEventArgs> defaultDraw;

        protected CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, Action<CustomDrawEventArgs> defaultDraw)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            this.defaultDraw = defaultDraw;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }

        /// <summary>Paints the element the default way now.</summary>
        public void DefaultDraw()
        {
            defaultDraw(this);
        }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
            TreeListNode node, TreeListColumn column, Action<CustomDrawEventArgs> defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
            Node = node;
            Column = column;
            CellValue = node.GetValue(column);
            CellText = CellValue == null ? string.Empty : CellValue.ToString();
        }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        internal object CellValue { get; private set; }
        internal string CellText { get; private set; }
        /// <summary>How the cell's editor is painted (a CheckEditViewInfo for check-box cells).</summary>
        public BaseEditViewInfo EditViewInfo { get; internal set; }
        internal RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        internal CustomDrawColumnHeaderEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance,
            TreeListColumn column, Action<CustomDrawEventArgs> defaultDraw)
            : base(cache, bounds, appearance, defaultDraw)
        {
            Column = column;
            Caption = column == null ? string.Empty : column.Caption;
        }
        public TreeListColumn Column { get; private set; }
        internal string Caption { get; private set; }
        /// <summary>The header's ColumnInfo, with its inner parts (the sort arrow).</summary>
        public ObjectInfoArgs ObjectArgs { get; internal set; }
    }

    public delegate void CustomDrawColumnHeaderEventHandler(object sender, CustomDrawColumnHeaderEventArgs e);

    /// <summary>Raised while rows are sorted: Result (preset by the default comparison) orders the two
    /// nodes, negative puts the node of NodeValue1 first.</summary>
    public class CompareNodeValuesEventArgs : EventArgs
    {
        internal CompareNodeValuesEventArgs(TreeListColumn column, object value1, object value2, int result)
        {
            Column = column;
            NodeValue1 = value1;
            NodeValue2 = value2;
            Result = result;
        }
        public TreeListColumn Column { get; private set; }
        public object NodeValue1 { get; private set; }
        public object NodeValue2 { get; private set; }
        public int Result { get; set; }
    }

    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);

    /// <summary>Asks which editor a cell uses (for painting and editing); handlers may set RepositoryItem.</summary>
    public class GetCustomNodeCellEditEventArgs : EventArgs
    {
        internal GetCustomNodeCellEditEventArgs(TreeListNode node, TreeListColumn column, RepositoryItem item)
        {
            Node = node;
            Column = column;
            RepositoryItem = item;
        }
        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);

    /// <summary>Raised for each node by TreeList.FilterNodes; a handler sets Node.Visible and Handled.</summary>
    public class FilterNodeEventArgs : EventArgs
    {
        internal FilterNodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void FilterNodeEventHandler(object sender, FilterNodeEventArgs e);

    /// <summary>What lies under a point of the tree list.</summary>
    public class TreeListHitInfo
    {
        internal TreeListHitInfo() { }
        public HitInfoType HitInfoType { get; internal set; }
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
    }

    public class TreeListOptionsBehavior
    {
        private readonly TreeList owner;
        private bool enableFiltering;

        internal TreeListOptionsBehavior(TreeList owner)
        {
            this.owner = owner;
            Editable = true;
            ImmediateEditor = true;
            AutoSelectAllInEditor = true;
        }

        /// <summary>Turning it on filters the nodes (FilterNode); turning it off shows every node again.</summary>
        public bool EnableFiltering
        {
            get { return enableFiltering; }
            set
            {
                enableFiltering = value;
                owner.OnFilteringChanged();
            }
        }
        public bool Editable { get; set; }
        /// <summary>A click on a cell opens its editor at once (otherwise only a click on the focused cell).</summary>
        public bool ImmediateEditor { get; set; }
        public bool PopulateServiceColumns { get; set; }
        public bool AutoSelectAllInEditor { get; set; }
    }

    public class TreeListOptionsView
    {
        internal TreeListOptionsView()
        {
            ShowColumns = true;
            ShowIndicator = true;
            ShowVertLines = true;
            ShowHorzLines = true;
            ShowButtons = true;
            ShowRoot = true;
        }
        public bool ShowColumns { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowButtons { get; set; }
        public bool ShowRoot { get; set; }
        public bool ShowIndentAsRowStyle { get; set; }
        public bool ShowCheckBoxes { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
    }

    public class TreeListOptionsSelection
    {
        internal TreeListOptionsSelection() { EnableAppearanceFocusedCell = true; }
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class TreeListOptionsMenu
    {
        /// <summary>
        /// Both default to false here and the stub shows no menus; in DevExpress these options
        /// default to true.
        /// </summary>
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
    }

    public class TreeListOptionsNavigation
    {
        public bool MoveOnEdit { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        internal TreeListAppearanceCollection()
        {
            HeaderPanel = new AppearanceObject();
            Row = new AppearanceObject();
            FocusedRow = new AppearanceObject();
            FocusedCell = new AppearanceObject();
            SelectedRow = new AppearanceObject();
            HideSelectionRow = new AppearanceObject();
        }
        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject Row { get; private set; }
        /// <summary>The focused row while the tree has focus.</summary>
        public AppearanceObject FocusedRow { get; private set; }
        /// <summary>The focused cell while the tree has focus (OptionsSelection.EnableAppearanceFocusedCell).</summary>
        public AppearanceObject FocusedCell { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        /// <summary>The focused row while the tree does not have focus.</summary>
        public AppearanceObject HideSelectionRow { get; private set; }
    }
}
