// Stand-in for the add-in framework's (ObroVik.MSO) ADXExcelAppEvents: a component that passes on the Excel
// application's events. ADXAddinModule.Startup connects it to the Excel stand-in's Application.
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.MSO
{
	public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
	public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);

	public class ADXExcelAppEvents : Component
	{
		private Excel.Application app;

		public ADXExcelAppEvents(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		/// <summary>
		/// Only three application events are passed on here; the framework's component passes on
		/// many more.
		/// </summary>
		public event ADXHostActiveObject_EventHandler WorkbookActivate;
		public event ADXHostActiveObject_EventHandler WorkbookDeactivate;
		public event ADXHostWindow_EventHandler WindowActivate;

		internal void Connect(Excel.Application application)
		{
			Disconnect();
			app = application;
			if (app == null)
				return;
			app.WorkbookActivate += onWorkbookActivate;
			app.WorkbookDeactivate += onWorkbookDeactivate;
			app.WindowActivate += onWindowActivate;
		}

		internal void Disconnect()
		{
			if (app == null)
				return;
			app.WorkbookActivate -= onWorkbookActivate;
			app.WorkbookDeactivate -= onWorkbookDeactivate;
			app.WindowActivate -= onWindowActivate;
			app = null;
		}

		private void onWorkbookActivate(Excel.Workbook wb)
		{
			if (WorkbookActivate != null)
				WorkbookActivate(this, wb);
		}

		private void onWorkbookDeactivate(Excel.Workbook wb)
		{
			if (WorkbookDeactivate != null)
				WorkbookDeactivate(this, wb);
		}

		private void onWindowActivate(Excel.Workbook wb, Excel.Window window)
		{
			if (WindowActivate != null)
				WindowActivate(this, wb, window);
		}
	}
}
