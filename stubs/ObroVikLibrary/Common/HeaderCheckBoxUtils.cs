// Stand-in for the maker's library header check box helper
// (ObroVik.AddIns.Common.HeaderCheckBoxUtils): the horizontal offset of the check box drawn in a
// tree list column header.
namespace ObroVik.AddIns.Common
{
    public static class HeaderCheckBoxUtils
    {
        /// <summary>The offset used by the merge tables' trees: one pixel at 96 DPI, scaled.</summary>
        public static int MergeTablesOffset
        {
            get { return DPIUtils.GetSizeFromDpiInt(1); }
        }
    }
}
