extern alias part001;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ExcelHost;
using ObroVik.AddIns.Common;
using ObroVik.MSO;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using P1 = part001::ObroVik.AddIns.XLMergeTables;
using L1 = part001::ObroVik.AddIns.XLMergeTables.Localization;
using TL = ObroVik.AddIns.Templates.Localization;

namespace MergeTables.Tests.Part001
{
    /// <summary>The wizard's steps, tried from behind the licence check: the wizard is created as
    /// AddinManager.showWizard creates it, and its Initialize is run, without the modal loop.</summary>
    public class WizardTests
    {
        [Fact]
        public void ShowWizardRunsTheLaunchChecksThenOpensTheDialogOnStep1()
        {
            using (var w = new Wizard(TestWorkbook.MainAndLookup(), "Main", "B3"))
            {
                // Mistake: two sheets grouped; the launch checks refuse before any wizard exists.
                ((Excel.Worksheet)w.App.ActiveWorkbook.Worksheets["Lookup"]).Select(false);
                w.ShowWizard(null);
                Assert.Equal(new[] { TL.messages.GroupedSheets }, w.Texts);
                Assert.Null(P1.MtwWizard.Instance);

                w.Select("Main", "B3");
                string address = null, caption = null;
                w.ShowWizard(wizard =>
                {
                    address = wizard.GetSelectFirstRangeTab().ebSelection.RangeAddress;
                    caption = wizard.Text;
                });
                Assert.Equal("$A$1:$C$4", address);
                Assert.EndsWith(string.Format(L1.ui.CaptionStep, 1, 6), caption);
                // The wizard was cancelled: showWizard let go of the tables.
                Assert.Null(P1.ActionProcess.Instance.MasterTable);
            }
        }

        #region Helpers
        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        private static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>A left click on the cell of the node in the column, where the tree draws it.</summary>
        private static void ClickCell(TreeList tree, TreeListNode node, TreeListColumn column)
        {
            for (int y = 0; y < tree.Height; y += 2)
                for (int x = 0; x < tree.Width; x += 4)
                {
                    TreeListHitInfo hit = tree.CalcHitInfo(new Point(x, y));
                    if (hit.Node == node && hit.Column == column && hit.HitInfoType == HitInfoType.Cell)
                    {
                        typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                            .Invoke(tree, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
                        Pump(200);
                        return;
                    }
                }
            throw new InvalidOperationException("cell not shown");
        }

        /// <summary>Excel with the add-in and a workbook; messages and library dialogs are answered
        /// by the test.</summary>
        private sealed class Wizard : IDisposable
        {
            internal readonly Excel.ApplicationClass App = new Excel.ApplicationClass();
            internal readonly List<MessageInfo> Shown = new List<MessageInfo>();
            internal readonly List<Form> Dialogs = new List<Form>();
            internal Func<MessageInfo, DialogResult> Answer = info => DialogResult.OK;
            internal P1.MtwWizard Form;
            private readonly ADXAddinModule module;

            internal Wizard(string path, string sheet, string selection)
            {
                AdxHelper.FormsManager.DialogHandler = form => { Dialogs.Add(form); return DialogResult.Cancel; };
                Messages.Handler = info => { Shown.Add(info); return Answer(info); };
                P1.Options options = P1.Options.Instance;
                options.CreateBackup = options.MasterTableHasHeader = options.LookupTableHasHeader = true;
                options.AddNewRowsToTheEnd = options.AddStatusColumn = options.SetColorOfUpdatedCells = true;
                options.AddDuplicateRows = options.AddDuplicateRowsToTheEnd = false;
                options.UpdateOnlyEmptyCells = options.UpdateIfLookupContainsData = options.CaseSensitiveMatch = false;
                options.AllUpdatingColumnsWarning = true;
                options.UpdatedValuesColor = Color.SkyBlue;
                module = Host.Load(typeof(P1.AddinModule), App, path);
                Select(sheet, selection);
                Dialogs.Clear();
            }

            internal string[] Texts { get { return Shown.Select(info => info.Text).ToArray(); } }

            internal void Select(string sheet, string address)
            {
                Excel.Worksheet ws = (Excel.Worksheet)App.ActiveWorkbook.Worksheets[sheet];
                ws.Select();
                ws.Range[address].Select();
            }

            /// <summary>AddinManager.showWizard, as the licence check would call it; look runs on the
            /// dialog once it shows step 1, then the dialog is cancelled.</summary>
            internal void ShowWizard(Action<P1.MtwWizard> look)
            {
                Timer timer = new Timer { Interval = 50 };
                Stopwatch watch = Stopwatch.StartNew();
                timer.Tick += (sender, e) =>
                {
                    P1.MtwWizard wizard = P1.MtwWizard.Instance;
                    if (wizard == null || !wizard.Visible)
                        return;
                    if (wizard.GetSelectFirstRangeTab().ebSelection.RangeAddress == "" && watch.ElapsedMilliseconds < 10000)
                        return;
                    timer.Stop();
                    look(wizard);
                    wizard.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                try
                {
                    Call(P1.AddinManager.Getinstance(), "showWizard", IntPtr.Zero);
                }
                finally
                {
                    timer.Dispose();
                }
            }

            /// <summary>The wizard as showWizard creates it, with what its Initialize posts run.</summary>
            internal void Open()
            {
                P1.ActionProcess.Instance.ExcelApp = App;
                Form = new P1.MtwWizard(P1.AddinManager.Getinstance());
                Form.Show();
                Call(Form, "Initialize");
                Pump(600);
            }

            internal int Step { get { return Form.ActiveTab.ID; } }

            internal void Next()
            {
                Form.btnNext.PerformClick();
                Pump(400);
            }

            public void Dispose()
            {
                try
                {
                    if (Form != null && !Form.IsDisposed)
                        Form.Dispose();
                    P1.ActionProcess.Instance.Dispose();
                    Host.Close(module, App);
                }
                finally
                {
                    AdxHelper.FormsManager.DialogHandler = null;
                    Messages.Handler = null;
                }
            }
        }
        #endregion
    }
}
