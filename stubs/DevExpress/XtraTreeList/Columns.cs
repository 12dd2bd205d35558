// Stand-in for DevExpress.XtraTreeList.Columns (TreeListColumn and its collection) and
// DevExpress.XtraTreeList.Data.UnboundColumnType: a column has a caption, a width, a place among
// the visible columns, an optional cell editor (ColumnEdit) and options that say whether its cells
// take focus and can be edited.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Data;

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, String, Boolean }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn()
        {
            AllowEdit = true;
            AllowFocus = true;
            AllowMove = true;
            AllowSize = true;
            AllowSort = true;
        }

        public bool AllowEdit { get; set; }
        public bool AllowFocus { get; set; }
        public bool AllowMove { get; set; }
        public bool AllowSize { get; set; }
        public bool AllowSort { get; set; }
        /// <summary>The column keeps its Width when the other columns are stretched to fill the tree.</summary>
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class TreeListOptionsColumnFilter
    {
        public TreeListOptionsColumnFilter()
        {
            AllowAutoFilter = true;
            AllowFilter = true;
        }

        public bool AllowAutoFilter { get; set; }
        public bool AllowFilter { get; set; }
    }

    public class TreeListColumn
    {
        private string caption = string.Empty;
        private int visibleIndex = -1;
        private int width = 75;
        private SortOrder sortOrder;
        internal TreeList treeList;

        public TreeListColumn()
        {
            FieldName = string.Empty;
            MinWidth = 20;
            ImageIndex = -1;
            AllowIncrementalSearch = true;
            OptionsColumn = new TreeListOptionsColumn();
            OptionsFilter = new TreeListOptionsColumnFilter();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
        }

        /// <summary>The tree list the column belongs to, or null.</summary>
        public TreeList TreeList { get { return treeList; } }

        public string Name { get; set; }
        public string FieldName { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(); } }
        public int MinWidth { get; set; }
        public int ImageIndex { get; set; }
        public StringAlignment ImageAlignment { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; private set; }
        public TreeListOptionsColumnFilter OptionsFilter { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }

        public int Width { get { return width; } set { width = value; Changed(); } }

        /// <summary>Ascending or Descending orders the shown rows of each level by this column's values
        /// (the tree's CompareNodeValues may decide the order).</summary>
        public SortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (treeList != null)
                    treeList.OnNodesChanged();
            }
        }

        /// <summary>Order among the shown columns; -1 hides the column.</summary>
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value < 0 ? -1 : value; Changed(); } }

        /// <summary>Showing a hidden column puts it after the shown ones.</summary>
        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible)
                    return;
                VisibleIndex = value ? (treeList == null ? 0 : treeList.Columns.VisibleCount) : -1;
            }
        }

        private void Changed()
        {
            if (treeList != null)
                treeList.OnLayoutChanged();
        }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        private readonly List<TreeListColumn> columns = new List<TreeListColumn>();
        private readonly TreeList treeList;

        internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }

        public int Count { get { return columns.Count; } }
        public TreeListColumn this[int index] { get { return columns[index]; } }

        internal int VisibleCount { get { return columns.FindAll(c => c.Visible).Count; } }

        internal int IndexOf(TreeListColumn column) { return columns.IndexOf(column); }

        private void Add(TreeListColumn column)
        {
            column.treeList = treeList;
            columns.Add(column);
            treeList.OnLayoutChanged();
        }

        public void AddRange(TreeListColumn[] items)
        {
            foreach (TreeListColumn column in items)
                Add(column);
        }

        public IEnumerator<TreeListColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return columns.GetEnumerator(); }
    }
}
