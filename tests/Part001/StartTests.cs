extern alias part001;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ExcelHost;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using P1 = part001::ObroVik.AddIns.XLMergeTables;

namespace MergeTables.Tests.Part001
{
    public class StartTests
    {
        [Fact]
        public void ExcelLoadsTheAddinAndItsButtonEndsInTheLicenceRefusal()
        {
            var refusals = new List<string>();
            // Records the status text of each licence form and cancels it.
            AdxHelper.FormsManager.DialogHandler = form => { refusals.Add(((ObroVik.AddIns.Common.LicenseForm)form).StatusLabel.Text); return DialogResult.Cancel; };
            var app = new Excel.ApplicationClass();
            try
            {
                ADXAddinModule module = Host.Load(typeof(P1.AddinModule), app, TestWorkbook.MainAndLookup());
                // The first workbook activation runs the buy-now check, which refuses.
                Assert.Single(refusals);

                ADXRibbonTab tab = module.Components<ADXRibbonTab>().Single();
                Assert.Equal("Ixnenex Data", tab.Caption);
                ADXRibbonButton button = Host.FindRibbonButton(module, "TabIxnenex_GroupMerge_MergeTwoTables");
                Assert.True(button.Visible && button.Enabled);

                // The click goes through the licence check again, which refuses, so no wizard is
                // created.
                button.PerformClick();
                Assert.Equal(2, refusals.Count);
                Assert.Contains("not registered", refusals[1]);
                Assert.Null(P1.MtwWizard.Instance);
                Host.Close(module, app);
            }
            finally
            {
                AdxHelper.FormsManager.DialogHandler = null;
            }
        }
    }
}
