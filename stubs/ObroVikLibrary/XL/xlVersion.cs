// Stand-in for the maker's library Excel file-format versions (ObroVik.AddIns.Common.XL.xlVersion):
// Excel's major version numbers, compared with adxExcelUtils.Application.appVersion.
namespace ObroVik.AddIns.Common.XL
{
    public enum xlVersion
    {
        /// <summary>Excel 2007, the first version with the ribbon and .xlsx files.</summary>
        xlVersion12 = 12
    }
}
