/*
 * Declares a callback type that takes an object and a text-refresh-only flag.
 */
using AblebitsSP;
using Excel = Microsoft.Office.Interop.Excel;

namespace XLMergeTables.Actions
{
    public delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);

}
