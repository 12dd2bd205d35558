// Stand-in for the maker's library DPI image set (ObroVik.AddIns.Common.DPIImages): images sized
// for the screen DPI. The icons are blank placeholders; the check box strip is drawn, because the
// header check box paints itself from its cells.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ObroVik.AddIns.Common
{
    public static class DPIImages
    {
        private static Image grip, append, match, update, selectRange, book, sheet, checkbox;

        public static Image Grip { get { return grip ?? (grip = Blank(12)); } }
        public static Image Append { get { return append ?? (append = Blank(16)); } }
        public static Image Match { get { return match ?? (match = Blank(16)); } }
        public static Image Update { get { return update ?? (update = Blank(16)); } }
        public static Image SelectRange { get { return selectRange ?? (selectRange = Blank(16)); } }
        public static Image workbook { get { return book ?? (book = Blank(16)); } }
        public static Image worksheet { get { return sheet ?? (sheet = Blank(16)); } }

        /// <summary>A strip of four cells one pixel apart, starting at 1,1: up, focused, pressed
        /// frames, then the check mark. The cell side is 13, 17, 20 or 26 pixels by DPI.</summary>
        public static Image exCheckbox
        {
            get { return checkbox ?? (checkbox = DrawCheckbox()); }
        }

        private static Image DrawCheckbox()
        {
            int side = DPIUtils.DPI >= 192 ? 26 : DPIUtils.DPI >= 144 ? 20 : DPIUtils.DPI >= 120 ? 17 : 13;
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

        private static Image Blank(int size)
        {
            int side = DPIUtils.GetSizeFromDpiInt(size);
            return new Bitmap(side, side);
        }
    }
}
