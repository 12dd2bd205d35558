extern alias part002;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelHost;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using P2 = part002::ObroVik.AddIns.XLMergeTables;

namespace MergeTables.Tests.Part002
{
    public class StartTests
    {
        [Fact]
        public void ExcelLoadsTheAddinAndEachOfItsCommandsEndsInTheLicenceRefusal()
        {
            var refusals = new List<string>();
            var warnings = new List<string>();
            // Each licence dialog's status text is recorded, then the dialog is cancelled.
            AdxHelper.FormsManager.DialogHandler = form => { refusals.Add(((LicenseForm)form).StatusLabel.Text); return DialogResult.Cancel; };
            Messages.Handler = message => { warnings.Add(message.Text); return DialogResult.OK; };
            var app = new Excel.ApplicationClass();
            // Excel's main window in front: with no window manager, that is the window under the pointer.
            var excelWindow = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(0, 0, 400, 300) };
            try
            {
                excelWindow.Show();
                app.MainWindowHandle = excelWindow.Handle;
                // The pointer sits at the window's centre, (200, 150) of 400×300.
                Cursor.Position = new Point(200, 150);
                ADXAddinModule module = Host.Load(typeof(P2.AddinModule), app, TestWorkbook.MainAndLookup());
                ADXRibbonButton ribbonButton = Host.FindRibbonButton(module, "Merge Two Tables");
                ADXCommandBarButton menuButton = Host.FindCommandBarButton(module, "83FC2694-2B07-4E87-BEF8-3D35B4B69B99");
                ADXCommandBarButton barButton = Host.FindCommandBarButton(module, "D47CE29E-BA63-4E21-9565-75E1062F7D35");
                // The add-in defines exactly one keyboard shortcut.
                ADXKeyboardShortcut shortcut = module.Components<ADXKeyboardShortcut>().Single();
                Assert.Equal("Ctrl+Shift+M", shortcut.ShortcutText);

                // Grouped sheets are refused with the product's message, before the licence check.
                ((Excel.Worksheet)app.ActiveWorkbook.Worksheets["Lookup"]).Select(false);
                ribbonButton.PerformClick();
                Assert.Contains("Multiple sheets are selected", Assert.Single(warnings));
                // The grouped-sheets refusal comes before any licence dialog.
                Assert.Empty(refusals);

                ((Excel.Worksheet)app.ActiveWorkbook.Worksheets["Main"]).Select();
                ribbonButton.PerformClick();
                menuButton.PerformClick();
                barButton.PerformClick();
                shortcut.PerformAction();
                // Each of the four commands, the ribbon, menu and bar buttons and the shortcut,
                // hits the licence check once.
                Assert.Equal(4, refusals.Count);
                Assert.All(refusals, text => Assert.Contains("not registered", text));
                // This is still only the grouped-sheets warning.
                Assert.Single(warnings);
                // No wizard is left open after a refusal.
                Assert.Null(P2.Forms.mtwWizard.ActiveWizard);
                Host.Close(module, app);
            }
            finally
            {
                excelWindow.Dispose();
                // These handlers are static and are reset even when an assertion fails.
                AdxHelper.FormsManager.DialogHandler = null;
                Messages.Handler = null;
            }
        }
    }
}
