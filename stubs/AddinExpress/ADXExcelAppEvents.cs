// Stand-in for the add-in framework's (ObroVik.MSO) ADXExcelAppEvents: a component that passes on the Excel
// application's events. ADXAddinModule.Startup connects it to the Excel stand-in's Application.
using System;
using System.ComponentModel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.MSO
{
	public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
	public delegate void ADXHostWindow_EventHandler(object sender, object hostObj, object window);
	public delegate void ADXExcelSheet_EventHandler(object sender, object sheet, object range);
	public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

	public class ADXHostBeforeActionEventArgs : EventArgs
	{
		public ADXHostBeforeActionEventArgs(object hostObject)
		{
			HostObject = hostObject;
		}

		public object HostObject { get; private set; }
		public bool Cancel { get; set; }
	}

	public class ADXExcelAppEvents : Component
	{
		private Excel.Application app;

		public ADXExcelAppEvents(IContainer container)
		{
			if (container != null)
				container.Add(this);
		}

		public event ADXHostActiveObject_EventHandler WorkbookActivate;
		public event ADXHostActiveObject_EventHandler WorkbookDeactivate;
		public event ADXHostActiveObject_EventHandler NewWorkbook;
		public event ADXHostActiveObject_EventHandler WorkbookOpen;
		public event ADXHostActiveObject_EventHandler SheetActivate;
		public event ADXExcelSheet_EventHandler SheetSelectionChange;
		public event ADXHostWindow_EventHandler WindowActivate;
		public event ADXHostWindow_EventHandler WindowDeactivate;
		public event ADXHostBeforeAction_EventHandler WorkbookBeforeClose;

		internal void Connect(Excel.Application application)
		{
			Disconnect();
			app = application;
			if (app == null)
				return;
			app.WorkbookActivate += onWorkbookActivate;
			app.WorkbookDeactivate += onWorkbookDeactivate;
			app.NewWorkbook += onNewWorkbook;
			app.WorkbookOpen += onWorkbookOpen;
			app.SheetActivate += onSheetActivate;
			app.SheetSelectionChange += onSheetSelectionChange;
			app.WindowActivate += onWindowActivate;
			app.WindowDeactivate += onWindowDeactivate;
			app.WorkbookBeforeClose += onWorkbookBeforeClose;
		}

		internal void Disconnect()
		{
			if (app == null)
				return;
			app.WorkbookActivate -= onWorkbookActivate;
			app.WorkbookDeactivate -= onWorkbookDeactivate;
			app.NewWorkbook -= onNewWorkbook;
			app.WorkbookOpen -= onWorkbookOpen;
			app.SheetActivate -= onSheetActivate;
			app.SheetSelectionChange -= onSheetSelectionChange;
			app.WindowActivate -= onWindowActivate;
			app.WindowDeactivate -= onWindowDeactivate;
			app.WorkbookBeforeClose -= onWorkbookBeforeClose;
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

		private void onNewWorkbook(Excel.Workbook wb)
		{
			if (NewWorkbook != null)
				NewWorkbook(this, wb);
		}

		private void onWorkbookOpen(Excel.Workbook wb)
		{
			if (WorkbookOpen != null)
				WorkbookOpen(this, wb);
		}

		private void onSheetActivate(object sheet)
		{
			if (SheetActivate != null)
				SheetActivate(this, sheet);
		}

		private void onSheetSelectionChange(object sheet, Excel.Range target)
		{
			if (SheetSelectionChange != null)
				SheetSelectionChange(this, sheet, target);
		}

		private void onWindowActivate(Excel.Workbook wb, Excel.Window window)
		{
			if (WindowActivate != null)
				WindowActivate(this, wb, window);
		}

		private void onWindowDeactivate(Excel.Workbook wb, Excel.Window window)
		{
			if (WindowDeactivate != null)
				WindowDeactivate(this, wb, window);
		}

		private void onWorkbookBeforeClose(Excel.Workbook wb, ref bool cancel)
		{
			if (WorkbookBeforeClose == null)
				return;
			ADXHostBeforeActionEventArgs e = new ADXHostBeforeActionEventArgs(wb);
			e.Cancel = cancel;
			WorkbookBeforeClose(this, e);
			cancel = e.Cancel;
		}
	}
}
