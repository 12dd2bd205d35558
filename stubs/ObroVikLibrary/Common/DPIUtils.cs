// Stand-in for the maker's library DPI helpers (ObroVik.AddIns.Common.DPIUtils): reads the
// screen DPI and scales sizes and controls designed at 96 DPI.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
    public static class DPIUtils
    {
        private static int dpi;

        /// <summary>The screen DPI, read once.</summary>
        public static int DPI
        {
            get
            {
                if (dpi == 0)
                {
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                        dpi = (int)Math.Round(g.DpiX);
                }
                return dpi;
            }
        }

        /// <summary>Scales a size designed at 96 DPI, e.g. 16 gives 24 at 144 DPI.</summary>
        public static int GetSizeFromDpiInt(int size)
        {
            return DPI == 96 ? size : (int)Math.Round(size * DPI / 96f);
        }

        /// <summary>Makes the editor buttons as wide as the (scaled) row height.</summary>
        public static void RelocateDPIButtons(int height, DevExpress.XtraEditors.Controls.EditorButtonCollection buttons, string editorTypeName)
        {
            foreach (DevExpress.XtraEditors.Controls.EditorButton button in buttons)
                button.Width = height;
        }

        /// <summary>Scales the locations and sizes of the container's child controls from 96 DPI,
        /// for containers that do not scale themselves. At 96 DPI nothing changes.</summary>
        public static void RelocateDPIManually(Control container, bool scaleFonts, bool recursive)
        {
            if (DPI == 96)
                return;
            foreach (Control control in container.Controls)
            {
                control.SetBounds(GetSizeFromDpiInt(control.Left), GetSizeFromDpiInt(control.Top),
                    GetSizeFromDpiInt(control.Width), GetSizeFromDpiInt(control.Height));
                if (scaleFonts)
                    control.Font = new Font(control.Font.FontFamily, control.Font.Size * DPI / 96f, control.Font.Style);
                if (recursive)
                    RelocateDPIManually(control, scaleFonts, recursive);
            }
        }

        /// <summary>True when Excel's window is too narrow for the full ribbon tab names.</summary>
        public static bool IsShortRibbonTabNames(IntPtr excelWindow)
        {
            Control window = Control.FromHandle(excelWindow);
            return window != null && window.Width < GetSizeFromDpiInt(800);
        }
    }
}
