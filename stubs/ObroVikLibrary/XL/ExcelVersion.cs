// Stand-in for the maker's library Excel versions (ObroVik.AddIns.Common.XL.ExcelVersion and
// ObroVik.AddIns.XL.ExcelVersion): Excel's major version numbers, which
// adxExcelUtils.Application.appVersion is compared with.
namespace ObroVik.AddIns.Common.XL
{
    public class ExcelVersion
    {
        public const float Unknown = 0;
        public const float ex2000 = 9;
        public const float ex2002 = 10;
        public const float ex2003 = 11;
        public const float ex2007 = 12;
        public const float EXCEL_2003 = ex2003;
        public const float EXCEL_2007 = ex2007;
        public const float EXCEL_2013 = 15;
    }
}

namespace ObroVik.AddIns.XL
{
    /// <summary>The same versions under the library's other namespace.</summary>
    public class ExcelVersion : ObroVik.AddIns.Common.XL.ExcelVersion
    {
    }
}
