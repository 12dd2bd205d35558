/*
 * Declares AfterFillColumnNamesDelegate, a void callback taking an object and a bool named
 * AOnlyRefreshText.
 */
namespace ObroVik.AddIns.XLMergeTables.Actions
{
    using System.Diagnostics.CodeAnalysis;
    using ObroVik.AddIns.XLMergeTables.Forms;

    #region AdxSArray
    internal delegate void AfterFillColumnNamesDelegate(object Obj, bool AOnlyRefreshText);
    #endregion
}
