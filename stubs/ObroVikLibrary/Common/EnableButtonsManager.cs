// Stand-in for the maker's library button-state manager (ObroVik.AddIns.Common.EnableButtonsManager,
// IModule, IMainModule): enables the add-in's buttons while Excel has a workbook open and
// disables them when the last one goes.
using System.Collections.Generic;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common
{
    /// <summary>A part of an add-in whose buttons follow Excel's state.</summary>
    public interface IModule
    {
        void EnableButtons(bool enable);
    }

    /// <summary>The add-in module that hosts the parts.</summary>
    public interface IMainModule
    {
        ADXExcelAppEvents GetEvents();

        ADXAddinModule Instance { get; }
    }

    public static class EnableButtonsManager
    {
        private static readonly List<IModule> modules = new List<IModule>();
        private static ADXExcelAppEvents events;

        /// <summary>Follows the Excel events of the main module.</summary>
        public static void InitializeManager(IMainModule mainModule)
        {
            if (events != null)
            {
                events.WorkbookActivate -= onWorkbookActivate;
                events.WorkbookDeactivate -= onWorkbookDeactivate;
            }
            modules.Clear();
            events = mainModule.GetEvents();
            if (events != null)
            {
                events.WorkbookActivate += onWorkbookActivate;
                events.WorkbookDeactivate += onWorkbookDeactivate;
            }
        }

        public static void Add(IModule module)
        {
            if (!modules.Contains(module))
                modules.Add(module);
        }

        private static void onWorkbookActivate(object sender, object hostObj)
        {
            EnableAll(true);
        }

        // A workbook is left either for another one (its activation follows) or because it
        // closes: the buttons stay enabled only while another workbook is open.
        private static void onWorkbookDeactivate(object sender, object hostObj)
        {
            Microsoft.Office.Interop.Excel._Application app = ADXAddinModule.CurrentInstance != null
                ? ADXAddinModule.CurrentInstance.HostApplication as Microsoft.Office.Interop.Excel._Application
                : null;
            EnableAll(app != null && app.Workbooks.Count > 1);
        }

        private static void EnableAll(bool enable)
        {
            foreach (IModule module in modules.ToArray())
                module.EnableButtons(enable);
        }
    }
}
