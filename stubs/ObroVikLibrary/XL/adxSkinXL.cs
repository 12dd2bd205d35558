// Stand-in for the maker's library skins (ObroVik.AddIns.Common.XL.adxSkinXL and adxSkinUtils):
// picks the wizards' skin after the Office look, and gives the wizard pages, tree lists and bars
// the plain white Metro look.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common.XL
{
    public static class adxSkinXL
    {
        public static class MetroSkin
        {
            /// <summary>The skin of the wizards in Excel 2013 and later.</summary>
            public const string SkinName = "MetroXL";

            public static void ApplyWizardPageAppearance(Control page, int lineTop, int lineWidth)
            {
                page.BackColor = Color.White;
            }

            public static void ApplyWizardNavigationPanelApperance(Control panel, int lineTop, int lineWidth)
            {
                panel.BackColor = Color.White;
            }

            public static void ApplyTreelistAppearance(TreeList tree)
            {
                tree.BackColor = Color.White;
            }

            public static void ApplyWizardBarManagerApperance(BarManager manager)
            {
                foreach (BarDockControl dock in manager.DockControls)
                    dock.BackColor = Color.White;
            }
        }
    }

    public static class adxSkinUtils
    {
        /// <summary>Excel 2013 and later: the Metro skin; older Excel: the Office 2007 skin of the
        /// colour scheme, e.g. "Office 2007 Blue".</summary>
        public static void SetSkinStyle(OfficeColorScheme scheme)
        {
            adxExcelApplication excel = adxExcelUtils.Application;
            UserLookAndFeel.Default.SkinName = excel != null && excel.appVersion >= ExcelVersion.EXCEL_2013
                ? adxSkinXL.MetroSkin.SkinName
                : "Office 2007 " + scheme;
        }
    }
}
