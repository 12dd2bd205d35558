// Stand-in for the maker's library drawing helpers (ObroVik.AddIns.Common.CommonGraphics): draws
// the check box image strip that DPIImages.exCheckbox hands to the header check boxes.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ObroVik.AddIns.Common.CommonGraphics
{
    public static class CheckBoxStrip
    {
        /// <summary>Four cells of the given side, one pixel apart, starting at 1,1: up, focused and
        /// pressed frames, then the check mark.</summary>
        public static Image Draw(int side)
        {
            Bitmap strip = new Bitmap(1 + 4 * (side + 1), side + 2);
            using (Graphics g = Graphics.FromImage(strip))
            {
                Color[] fills = { Color.White, Color.FromArgb(229, 241, 251), Color.FromArgb(204, 228, 247) };
                Color[] borders = { Color.FromArgb(118, 118, 118), Color.FromArgb(0, 120, 215), Color.FromArgb(0, 84, 153) };
                for (int i = 0; i < 3; i++)
                {
                    Rectangle cell = new Rectangle(1 + i * (side + 1), 1, side - 1, side - 1);
                    using (Brush brush = new SolidBrush(fills[i]))
                        g.FillRectangle(brush, cell);
                    using (Pen pen = new Pen(borders[i]))
                        g.DrawRectangle(pen, cell);
                }
                int x = 1 + 3 * (side + 1);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                using (Pen pen = new Pen(Color.FromArgb(33, 33, 33), side / 7f))
                    g.DrawLines(pen, new[] {
                        new PointF(x + side * 0.22f, 1 + side * 0.5f),
                        new PointF(x + side * 0.42f, 1 + side * 0.7f),
                        new PointF(x + side * 0.78f, 1 + side * 0.28f) });
            }
            return strip;
        }
    }
}
