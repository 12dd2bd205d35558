// Stand-in for DevExpress.XtraTreeList.ViewInfo: the layout of a TreeList (the column headers with
// their sort arrows and, per shown row, the expand button, the node images and where the data
// starts). Subclasses may override GetDataBoundsLocation and CalcStateImage to move those parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>Sizes the layout depends on.</summary>
    public class ResourceInfo
    {
        private readonly TreeList treeList;

        internal ResourceInfo(TreeList treeList) { this.treeList = treeList; }

        /// <summary>Size of the state images, or Size.Empty when the tree has none.</summary>
        public Size StateImageSize { get { return ImagesSize(treeList.StateImageList); } }

        /// <summary>Size of the node images (SelectImageList), or Size.Empty when the tree has none.</summary>
        internal Size SelectImageSize { get { return ImagesSize(treeList.SelectImageList); } }

        private static Size ImagesSize(object list)
        {
            ImageList images = list as ImageList;
            return images != null && images.Images.Count > 0 ? images.ImageSize : Size.Empty;
        }
    }

    /// <summary>Layout of one shown row.</summary>
    public class RowInfo
    {
        internal RowInfo(TreeListNode node, Rectangle bounds)
        {
            Node = node;
            Bounds = bounds;
        }

        public TreeListNode Node { get; private set; }
        internal Rectangle Bounds { get; private set; }
        /// <summary>Top-left corner of the state image.</summary>
        public Point StateImageLocation;
        /// <summary>Top-left corner of the node image (SelectImageList).</summary>
        internal Point SelectImageLocation;
        internal Rectangle ButtonBounds { get; set; }
        /// <summary>Where the text of the first (tree) column starts, to the row's right edge.</summary>
        internal Rectangle DataBounds { get; set; }
    }

    /// <summary>A column header: its bounds and inner parts (a sort arrow when the column is sorted).</summary>
    public class ColumnInfo : ObjectInfoArgs
    {
        internal ColumnInfo(TreeListColumn column, Rectangle bounds)
        {
            Column = column;
            Bounds = bounds;
            InnerElements = new List<DrawElementInfo>();
            if (column.SortOrder != SortOrder.None)
            {
                SortedShapeObjectInfoArgs arrow = new SortedShapeObjectInfoArgs();
                arrow.Bounds = new Rectangle(bounds.Right - 14, bounds.Top + (bounds.Height - 8) / 2, 9, 8);
                InnerElements.Add(new DrawElementInfo(arrow));
            }
        }

        internal TreeListColumn Column { get; private set; }
        public List<DrawElementInfo> InnerElements { get; private set; }
    }

    /// <summary>The headers of the shown columns, left to right.</summary>
    public class ColumnInfoCollection : IEnumerable<ColumnInfo>
    {
        private readonly List<ColumnInfo> items = new List<ColumnInfo>();

        internal int Count { get { return items.Count; } }
        internal ColumnInfo this[int index] { get { return items[index]; } }

        /// <summary>The header of column, or null when it is not shown.</summary>
        public ColumnInfo this[TreeListColumn column] { get { return items.Find(c => c.Column == column); } }

        internal void Add(ColumnInfo info) { items.Add(info); }
        internal void Clear() { items.Clear(); }
        internal ColumnInfo Find(Predicate<ColumnInfo> match) { return items.Find(match); }

        public IEnumerator<ColumnInfo> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    public class TreeListViewInfo
    {
        internal const int IndicatorWidth = 12;
        internal const int LevelWidth = 18;

        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
            RC = new ResourceInfo(treeList);
            ColumnsInfo = new ColumnInfoCollection();
            RowsInfo = new List<RowInfo>();
        }

        internal TreeList TreeList { get; private set; }
        public ResourceInfo RC { get; private set; }
        public ColumnInfoCollection ColumnsInfo { get; private set; }

        internal Rectangle ColumnPanelBounds { get; private set; }
        internal Rectangle RowsBounds { get; private set; }
        internal int RowHeight { get; private set; }
        internal List<RowInfo> RowsInfo { get; private set; }

        /// <summary>Left edge of the first shown column (where the tree lines start).</summary>
        internal int TreeLeft { get { return ColumnsInfo.Count > 0 ? ColumnsInfo[0].Bounds.Left : RowsBounds.Left; } }

        internal void Calc()
        {
            Rectangle client = TreeList.ClientRectangle;
            if (TreeList.BorderStyle != BorderStyles.NoBorder)
                client.Inflate(-1, -1);
            if (TreeList.ScrollBarShown)
                client.Width -= SystemInformation.VerticalScrollBarWidth;
            int header = TreeList.OptionsView.ShowColumns ? TreeList.ColumnPanelHeight : 0;
            ColumnPanelBounds = new Rectangle(client.X, client.Y, client.Width, header);
            RowsBounds = new Rectangle(client.X, client.Y + header, client.Width, Math.Max(0, client.Height - header));
            RowHeight = TreeList.EffectiveRowHeight;
            CalcColumns();
            CalcRows();
        }

        private void CalcColumns()
        {
            ColumnsInfo.Clear();
            List<TreeListColumn> shown = TreeList.GetShownColumns();
            int left = RowsBounds.Left + (TreeList.OptionsView.ShowIndicator ? IndicatorWidth : 0);
            int available = RowsBounds.Right - left;
            int fixedWidth = 0, flexWidth = 0;
            foreach (TreeListColumn c in shown)
            {
                if (c.OptionsColumn.FixedWidth)
                    fixedWidth += c.Width;
                else
                    flexWidth += c.Width;
            }
            int remaining = available - fixedWidth;
            int x = left;
            for (int i = 0; i < shown.Count; i++)
            {
                TreeListColumn c = shown[i];
                int w = c.Width;
                if (!c.OptionsColumn.FixedWidth && flexWidth > 0)
                {
                    w = Math.Max(c.MinWidth, (int)((long)c.Width * remaining / flexWidth));
                    if (IsLastFlexible(shown, i))
                        w = Math.Max(c.MinWidth, RowsBounds.Right - x - RemainingFixed(shown, i));
                }
                ColumnsInfo.Add(new ColumnInfo(c, new Rectangle(x, ColumnPanelBounds.Top, w, ColumnPanelBounds.Height)));
                x += w;
            }
        }

        private static bool IsLastFlexible(List<TreeListColumn> shown, int index)
        {
            for (int i = index + 1; i < shown.Count; i++)
                if (!shown[i].OptionsColumn.FixedWidth)
                    return false;
            return true;
        }

        private static int RemainingFixed(List<TreeListColumn> shown, int index)
        {
            int sum = 0;
            for (int i = index + 1; i < shown.Count; i++)
                sum += shown[i].Width;
            return sum;
        }

        private void CalcRows()
        {
            RowsInfo.Clear();
            List<TreeListNode> rows = TreeList.ShownNodes;
            int y = RowsBounds.Top;
            for (int i = TreeList.TopVisibleNodeIndex; i < rows.Count && y < RowsBounds.Bottom; i++)
            {
                RowInfo ri = new RowInfo(rows[i], new Rectangle(RowsBounds.Left, y, RowsBounds.Width, RowHeight));
                CalcRowInfo(ri);
                RowsInfo.Add(ri);
                y += RowHeight;
            }
        }

        /// <summary>Left edge of a node's images: the tree's left plus one level width per level.</summary>
        internal int IndentLeft(TreeListNode node)
        {
            int levels = node.Level + (TreeList.OptionsView.ShowRoot ? 1 : 0);
            return TreeLeft + levels * LevelWidth;
        }

        private void CalcRowInfo(RowInfo ri)
        {
            TreeListNode node = ri.Node;
            if (TreeList.OptionsView.ShowButtons && node.HasChildren && (TreeList.OptionsView.ShowRoot || node.Level > 0))
                ri.ButtonBounds = new Rectangle(IndentLeft(node) - LevelWidth, ri.Bounds.Top, LevelWidth, ri.Bounds.Height);
            Size select = RC.SelectImageSize;
            if (!select.IsEmpty)
                ri.SelectImageLocation = new Point(IndentLeft(node), ri.Bounds.Top + (ri.Bounds.Height - select.Height) / 2);
            CalcStateImage(ri);
            Point p = GetDataBoundsLocation(node, ri.Bounds.Top);
            ri.DataBounds = Rectangle.FromLTRB(p.X, p.Y, ri.Bounds.Right, p.Y + ri.Bounds.Height);
        }

        /// <summary>Start of the data (text) of node: after its indent and its images.</summary>
        protected virtual Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            return new Point(IndentLeft(node) + RC.SelectImageSize.Width + RC.StateImageSize.Width, top);
        }

        /// <summary>Places the state image of the row after the node image, centred vertically.</summary>
        protected virtual void CalcStateImage(RowInfo ri)
        {
            Size size = RC.StateImageSize;
            if (size.IsEmpty)
                ri.StateImageLocation = Point.Empty;
            else
                ri.StateImageLocation = new Point(IndentLeft(ri.Node) + RC.SelectImageSize.Width, ri.Bounds.Top + (ri.Bounds.Height - size.Height) / 2);
        }
    }
}
