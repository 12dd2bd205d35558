/*
 * Shifts node layout in a DevExpress TreeList by supplying a custom view info from CreateViewInfo.
 * When state images are set up but a node has none (index -1), it pulls the state image slot left
 * by one image width, and does the same to the data of level-1 nodes. Every node's data also gets
 * a DPI-scaled extra offset.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomDXTreeListViewInfo : TreeListViewInfo
    {
        public CustomDXTreeListViewInfo(TreeList treeList) : base(treeList)
        {
        }

        protected override Point GetDataBoundsLocation(DevExpress.XtraTreeList.Nodes.TreeListNode node, int top)
        {
            Point p = base.GetDataBoundsLocation(node, top);
            // A non-empty StateImageSize means the tree reserves a state image column; an index of
            // -1 means this node has no image to fill it.
            if (Size.Empty != this.RC.StateImageSize && -1 == node.StateImageIndex)
            {
                // Only level-1 nodes reclaim the empty slot for their data; nodes at other levels
                // keep the gap.
                if (node.Level == 1)
                    p.X -= this.RC.StateImageSize.Width;
            }
            // Applied to every node, whether or not the shift above happened.
            p.X += DPIUtils.GetSizeFromDpiInt(8);
            return p;
        }

        protected override void CalcStateImage(RowInfo ri)
        {
            base.CalcStateImage(ri);
            // Unlike the data bounds, the state image location moves at any node level.
            if (Size.Empty != this.RC.StateImageSize && -1 == ri.Node.StateImageIndex)
                ri.StateImageLocation.X -= this.RC.StateImageSize.Width;
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomDXTreeList : TreeList
    {
        public CustomDXTreeList() : base()
        {
        }

        /// <summary>
        /// Replacing the view info here is what makes the tree use the custom layout rules above.
        /// </summary>
        protected override TreeListViewInfo CreateViewInfo()
        {
            return new CustomDXTreeListViewInfo(this);
        }
    }
}
