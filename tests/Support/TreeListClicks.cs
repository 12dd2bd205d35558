using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace MergeTables.Tests
{
    /// <summary>The user's clicks on a tree list shown on screen.</summary>
    internal static class TreeListClicks
    {
        /// <summary>A left click on the cell of the node in the column, where the tree draws it.</summary>
        internal static void Click(TreeList tree, TreeListNode node, TreeListColumn column)
        {
            // The tree is probed every 2 px down and 4 px across, and the first point on the cell
            // is clicked. A cell smaller than that step can be missed.
            for (int y = 0; y < tree.Height; y += 2)
                for (int x = 0; x < tree.Width; x += 4)
                {
                    TreeListHitInfo hit = tree.CalcHitInfo(new Point(x, y));
                    if (hit.Node == node && hit.Column == column && hit.HitInfoType == HitInfoType.Cell)
                    {
                        // The protected OnMouseDown is raised by reflection, so the tree handles a
                        // left click without the pointer moving.
                        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                        // Messages are pumped so that the work the click starts runs before the
                        // caller goes on.
                        Pump(150);
                        return;
                    }
                }
            // No probed point landed on the cell.
            throw new InvalidOperationException("The cell is not shown.");
        }

        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                // DoEvents handles the queued messages, and the short sleep keeps the wait from
                // spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }
    }
}
