// Stand-in for the maker's library general helpers (ObroVik.AddIns.Common.adxUtils, also reached
// as ObroVik.AddIns.adxUtils).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraTreeList;

namespace ObroVik.AddIns.Common
{
    public class adxUtils
    {
        /// <summary>The usual space, in pixels at 96 DPI, kept below a wizard page's tree list.</summary>
        public const int TreeListBottomOffset64 = 64;

        /// <summary>Stretches the tree list down to its parent's bottom, leaving bottomOffset
        /// pixels (at 96 DPI, scaled to the screen) free below it.</summary>
        public static void ResizeTree(TreeList tree, int bottomOffset)
        {
            Control parent = tree.Parent;
            if (parent == null)
                return;
            int height = parent.ClientSize.Height - tree.Top - DPIUtils.GetSizeFromDpiInt(bottomOffset);
            if (height > 0)
                tree.Height = height;
        }

        /// <summary>Releases a COM object; anything else (null, or a managed object) is left alone.</summary>
        public static void ReleaseComObject(object obj)
        {
            if (obj != null && Marshal.IsComObject(obj))
                Marshal.ReleaseComObject(obj);
        }

        /// <summary>The folder the assembly was loaded from.</summary>
        public static string GetAssemblyDirectory(Assembly assembly)
        {
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }
    }
}

namespace ObroVik.AddIns
{
    /// <summary>The same helpers, reached from every namespace under ObroVik.AddIns.</summary>
    public class adxUtils : ObroVik.AddIns.Common.adxUtils
    {
    }
}
