// Stand-in for the maker's library DPI image set (ObroVik.AddIns.Common.DPIImages): images sized
// for the screen DPI. The icons are blank placeholders; the check box strip is drawn (CheckBoxStrip),
// because the header check box paints itself from its cells.
using System.Drawing;
using ObroVik.AddIns.Common.CommonGraphics;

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
            get { return checkbox ?? (checkbox = CheckBoxStrip.Draw(DPIUtils.DPI >= 192 ? 26 : DPIUtils.DPI >= 144 ? 20 : DPIUtils.DPI >= 120 ? 17 : 13)); }
        }

        private static Image Blank(int size)
        {
            int side = DPIUtils.GetSizeFromDpiInt(size);
            return new Bitmap(side, side);
        }
    }
}
