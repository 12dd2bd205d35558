// Stand-in for the maker's library button-state handler (ObroVik.AddIns.Common.ExcelButtonEnabledStateHandler):
// keeps an add-in's command bar and ribbon buttons enabled while Excel has a workbook open.
using System.Collections.Generic;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common
{
    public class ExcelButtonEnabledStateHandler
    {
        private readonly ADXCommandBarButton[] buttons;
        private readonly IADXRibbonComponent[] ribbonControls;

        public ExcelButtonEnabledStateHandler(ADXExcelAppEvents events, ADXCommandBarButton[] buttons, IADXRibbonComponent[] ribbonControls)
        {
            this.buttons = buttons ?? new ADXCommandBarButton[0];
            this.ribbonControls = ribbonControls ?? new IADXRibbonComponent[0];
            if (events != null)
            {
                events.WorkbookActivate += (sender, hostObj) => EnableButtons(true);
                events.WorkbookDeactivate += (sender, hostObj) => EnableButtons(OtherWorkbookOpen());
            }
        }

        public void EnableButtons(bool enable)
        {
            foreach (ADXCommandBarButton button in buttons)
                if (button != null)
                    button.Enabled = enable;
            foreach (IADXRibbonComponent control in ribbonControls)
                if (control != null)
                    control.Enabled = enable;
        }

        // A workbook is left either for another one (its activation follows) or because it closes.
        private static bool OtherWorkbookOpen()
        {
            ADXAddinModule module = ADXAddinModule.CurrentInstance;
            Excel._Application app = module != null ? module.HostApplication as Excel._Application : null;
            return app != null && app.Workbooks.Count > 1;
        }
    }
}
