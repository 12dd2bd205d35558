// Stand-in for DevExpress.XtraTreeList.Nodes: a node holds one value per column (by the column's
// index in TreeList.Columns), a Tag, child nodes, image indexes and its expanded and visible state;
// SetValue re-sorts and repaints the tree.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeList treeList;
        private readonly TreeListNode parent;
        private readonly TreeListNodes nodes;
        private readonly List<object> values = new List<object>();
        private int stateImageIndex = -1;
        private int imageIndex = -1;
        private int selectImageIndex = -1;
        private bool expanded;
        private bool visible = true;

        internal TreeListNode(TreeList treeList, TreeListNode parent, int id)
        {
            this.treeList = treeList;
            this.parent = parent;
            Id = id;
            nodes = new TreeListNodes(treeList, this);
        }

        public int Id { get; private set; }
        public TreeList TreeList { get { return treeList; } }
        public TreeListNode ParentNode { get { return parent; } }
        public TreeListNodes Nodes { get { return nodes; } }
        public object Tag { get; set; }
        public int Level { get { return parent == null ? 0 : parent.Level + 1; } }
        public bool HasChildren { get { return nodes.Count > 0; } }
        public TreeListNode FirstNode { get { return nodes.FirstNode; } }
        public bool Focused { get { return treeList.FocusedNode == this; } }

        private TreeListNodes Owner { get { return parent == null ? treeList.Nodes : parent.Nodes; } }

        /// <summary>The next node of the same parent, or null.</summary>
        public TreeListNode NextNode
        {
            get
            {
                int i = Owner.IndexOf(this);
                return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null;
            }
        }

        /// <summary>The previous node of the same parent, or null.</summary>
        public TreeListNode PrevNode
        {
            get
            {
                int i = Owner.IndexOf(this);
                return i > 0 ? Owner[i - 1] : null;
            }
        }

        /// <summary>Index of the tree's StateImageList image shown before the text; -1 shows none.</summary>
        public int StateImageIndex
        {
            get { return stateImageIndex; }
            set { stateImageIndex = value; treeList.Invalidate(); }
        }

        /// <summary>Index of the tree's SelectImageList image shown while the node is not focused.</summary>
        public int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; treeList.Invalidate(); }
        }

        /// <summary>Index of the tree's SelectImageList image shown while the node is focused.</summary>
        public int SelectImageIndex
        {
            get { return selectImageIndex; }
            set { selectImageIndex = value; treeList.Invalidate(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                treeList.OnNodesChanged();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                treeList.OnNodesChanged();
            }
        }

        /// <summary>True for the focused node; setting it true focuses the node.</summary>
        public bool Selected
        {
            get { return treeList.FocusedNode == this; }
            set
            {
                if (value)
                    treeList.FocusedNode = this;
                else if (treeList.FocusedNode == this)
                    treeList.FocusedNode = null;
            }
        }

        /// <summary>The cell value of a column given as TreeListColumn or column index.</summary>
        public object this[object columnID]
        {
            get { return GetValue(columnID); }
            set { SetValue(columnID, value); }
        }

        /// <summary>Expands this node and every node below it.</summary>
        public void ExpandAll()
        {
            treeList.BeginUpdate();
            Expanded = true;
            foreach (TreeListNode child in nodes)
                child.ExpandAll();
            treeList.EndUpdate();
        }

        public object GetValue(object columnID)
        {
            int index = treeList.GetColumnIndex(columnID);
            return index >= 0 && index < values.Count ? values[index] : null;
        }

        /// <summary>Stores a cell value (the tree re-sorts and repaints).</summary>
        public void SetValue(object columnID, object value)
        {
            int index = treeList.GetColumnIndex(columnID);
            if (index < 0)
                return;
            SetValueCore(index, value);
            treeList.OnCellValueChanged(treeList.Columns[index]);
        }

        internal void SetValueCore(int index, object value)
        {
            while (values.Count <= index)
                values.Add(null);
            values[index] = value;
        }

        /// <summary>True when node is this node or lies below it.</summary>
        internal bool Contains(TreeListNode node)
        {
            for (TreeListNode n = node; n != null; n = n.parent)
                if (n == this)
                    return true;
            return false;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> list = new List<TreeListNode>();
        private readonly TreeList treeList;
        private readonly TreeListNode parent;

        internal TreeListNodes(TreeList treeList, TreeListNode parent)
        {
            this.treeList = treeList;
            this.parent = parent;
        }

        public int Count { get { return list.Count; } }
        public TreeListNode this[int index] { get { return list[index]; } }
        public TreeListNode FirstNode { get { return list.Count > 0 ? list[0] : null; } }

        /// <summary>Adds a child whose cell values are nodeData, in column order.</summary>
        public TreeListNode Add(params object[] nodeData)
        {
            return treeList.CreateNode(nodeData, parent);
        }

        internal void AddNode(TreeListNode node)
        {
            list.Add(node);
        }

        public void Remove(TreeListNode node)
        {
            if (list.Remove(node))
                treeList.OnNodeRemoved(node);
        }

        public void Clear()
        {
            if (list.Count == 0)
                return;
            TreeListNode[] removed = list.ToArray();
            list.Clear();
            foreach (TreeListNode node in removed)
                treeList.OnNodeRemoved(node);
            if (parent == null)
                treeList.ResetNodeIds();
        }

        internal int IndexOf(TreeListNode node) { return list.IndexOf(node); }

        public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }
}
