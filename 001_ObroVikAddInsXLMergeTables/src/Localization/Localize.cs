/*
 * Builds UI text for the add-in: a short product title that joins the shared template product name
 * and this add-in's menu label with a dash, and access to the ui resource manager.
 */
using System.Resources;

namespace ObroVik.AddIns.XLMergeTables.Localization
{
    #region strings: UI terms localiazation
    internal class strings
    {
        #region Properties
        internal static string ProductNameShort
        {
            get
            {
                return Templates.Localization.strings.ProductNameShort + " - " + ui.Xlmt_menu;
            }
        }
        #endregion Properties
    }
    #endregion strings

    #region Resource manager addition
    partial class ui
    {
        internal static System.Resources.ResourceManager Manager
        {
            get
            {
                // Hands back the partial class's resourceMan field as it is; nothing here creates
                // it.
                return resourceMan;
            }
        }
    }
    #endregion
}
