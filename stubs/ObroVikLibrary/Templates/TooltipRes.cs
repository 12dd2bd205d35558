// Stand-in for the maker's library tooltip pictures (TooltipRes): the info marks and the pictures
// of the wizards' super tooltips. The pictures are not there: each is a blank image of its size.
// It sits in ObroVik.AddIns, the namespace every calling file sees without a using.
using System.Drawing;

namespace ObroVik.AddIns
{
    public static class TooltipRes
    {
        private static Image info11, info11Blue, info16x16, info16x20, info16x23, matchingColumns, addOrUpdateColumns;

        public static Image Tooltip_Info_11x11 { get { return info11 ?? (info11 = new Bitmap(11, 11)); } }
        public static Image Tooltip_Info_11x11_blue_theme { get { return info11Blue ?? (info11Blue = new Bitmap(11, 11)); } }
        public static Image Tooltip_Info_16x16 { get { return info16x16 ?? (info16x16 = new Bitmap(16, 16)); } }
        public static Image Tooltip_Info_16x20 { get { return info16x20 ?? (info16x20 = new Bitmap(16, 20)); } }
        public static Image Tooltip_Info_16x23 { get { return info16x23 ?? (info16x23 = new Bitmap(16, 23)); } }
        public static Image Matching_columns { get { return matchingColumns ?? (matchingColumns = new Bitmap(16, 16)); } }
        public static Image Add_Or_Update_Columns { get { return addOrUpdateColumns ?? (addOrUpdateColumns = new Bitmap(16, 16)); } }
    }
}
