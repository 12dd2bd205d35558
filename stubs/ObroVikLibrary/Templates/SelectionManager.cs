// Stand-in for the maker's library selection follower (ObroVik.AddIns.XLMergeTables.Interop.SelectionManager):
// while enabled, each change of Excel's sheet selection is handed, as an address, to the wizard
// page shown in the form (CustomTab.SetRangeAddress).
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLMergeTables.Interop
{
    public class SelectionManager
    {
        private readonly Form form;
        private Excel.Application app;
        private bool enabled;

        public SelectionManager(Form form)
        {
            this.form = form;
        }

        /// <summary>Following the selection on or off.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value == enabled)
                    return;
                enabled = value;
                if (value)
                {
                    ObroVik.MSO.ADXAddinModule module = ObroVik.MSO.ADXAddinModule.CurrentInstance;
                    app = module != null ? module.HostApplication as Excel.Application : null;
                    if (app != null)
                        app.SheetSelectionChange += OnSheetSelectionChange;
                }
                else if (app != null)
                {
                    app.SheetSelectionChange -= OnSheetSelectionChange;
                    app = null;
                }
            }
        }

        /// <summary>True while a selection is being handed to the page.</summary>
        public bool Active { get; private set; }

        private void OnSheetSelectionChange(object sheet, Excel.Range target)
        {
            if (Active || !form.Visible)
                return;
            CustomTab tab = FindTab(form);
            if (tab == null)
                return;
            Active = true;
            try
            {
                tab.SetRangeAddress(ObroVik.AddIns.Controllers.RangeWrapper.GetRangeAddress(target));
            }
            finally
            {
                Active = false;
            }
        }

        private static CustomTab FindTab(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                CustomTab tab = control as CustomTab ?? FindTab(control);
                if (tab != null)
                    return tab;
            }
            return null;
        }
    }
}
