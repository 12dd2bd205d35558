/*
 * Enum mapping Excel release names to their major version numbers, with zero for unknown.
 */
namespace ObroVik.Addins.Common.XL
{
public enum ExcelVersion
{
    EXCEL_2003 = 11,
    EXCEL_2007 = 12,
    EXCEL_2010 = 14,
    EXCEL_2000 = 9,
    EXCEL_2002 = 10,
    UNKNOWN = 0,
}

}
