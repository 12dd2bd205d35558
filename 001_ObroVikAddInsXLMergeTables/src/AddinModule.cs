/*
 * COM-registered Add-in Express module that hosts the merge-tables add-in in Excel. The
 * constructor builds the event and ribbon-tab components, replaces the tab caption with the
 * localized name, creates AddinManager with itself as IMainModule and then builds the ribbon
 * through it. After startup completes, a flag is set so that the first workbook activation runs
 * the thread-info check in form mode, once.
 */
using System;
using System.Reflection;

using System.ComponentModel;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using System.Runtime.InteropServices;
using ObroVik.AddIns.XL;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLMergeTables
{
	/// <summary>
	///   Add-in Express Add-in Module
	/// </summary>
	[
	Guid("D39F2186-8F07-451F-A32A-25EC8912F1D7"),
	ProgId("XLMergeTables.AddinModule")
	]
	public class AddinModule : ADXAddinModule, IMainModule
	{
		private AddinManager manager;

		/// <summary>
		/// Set when startup completes and cleared at the first WorkbookActivate, so the check
		/// dialog is shown at most once per load.
		/// </summary>
		private bool isBuyNowShouldBeShown;

		private System.ComponentModel.IContainer components;
		private ADXExcelAppEvents excelEvents;
		private ADXRibbonTab ribbonTab;

		public AddinModule() : base()
		{
			Application.EnableVisualStyles();
			// Required by Add-in Express - do not remove.
			// ObroVik.MSO.ADXAddinModule will create components, if any.
			InitializeComponent();

			// InitializeComponent must run first: the tab must exist here, and AddinManager's
			// constructor reads GetEvents. This line replaces the literal caption set there.
			this.ribbonTab.Caption = Templates.Localization.ui.RibbonTabSingleName;		
			manager = new AddinManager(this);
			CreateRibbon();

		}

		private void CreateRibbon()
		{
			if (manager != null)
			{
				manager.GetRibbonTab(ribbonTab);
			}
		}

		/// <summary>
		/// Creates the container on demand; AddinManager places its ribbon button in it, so the
		/// button is disposed together with the module.
		/// </summary>
		public override System.ComponentModel.IContainer GetContainer()
		{
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		#region COM Registration
		// These routines perform the additional COM registration needed by Add-in Express

		[ComRegisterFunction]
		public static void AddinRegister(Type t)
		{
			ADXAddinModule.ADXRegister(t);
		}
		[ComUnregisterFunction]
		public static void AddinUnregister(Type t)
		{
			ADXAddinModule.ADXUnregister(t);
		}

		#endregion

		public override void UninstallControls()
		{
			base.UninstallControls ();
		}

		public static AddinModule CurrentInstance
		{
			get
			{
				return ObroVik.MSO.ADXAddinModule.CurrentInstance as AddinModule;
			}
		}

		public Microsoft.Office.Interop.Excel._Application ExcelApp
		{
			get
			{
				return this.HostApplication as Microsoft.Office.Interop.Excel._Application;
			}
		}

		public ADXExcelAppEvents GetEvents()
		{
			return excelEvents;
		}

		public ADXAddinModule Instance
		{
			get
			{
				return this;
			}
		}

        private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (ExcelApp.UserControl)
            {
            }
            isBuyNowShouldBeShown = true;
        }

		/// <summary>
		/// The flag is cleared before Execute runs, so a failure inside the check does not repeat
		/// it on the next activation.
		/// </summary>
		private void excelEvents_WorkbookActivate(object sender, object hostObj)
		{
			if (isBuyNowShouldBeShown)
			{
				isBuyNowShouldBeShown = false;
				new ObroVik.AddIns.Common.AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.Form, DisplayModeParameters.Instance, true);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.excelEvents = new ADXExcelAppEvents(this.components);
			this.ribbonTab = new ADXRibbonTab(this.components);
			this.excelEvents.WorkbookActivate += new ADXHostActiveObject_EventHandler(this.excelEvents_WorkbookActivate);
			this.ribbonTab.Caption = "Ixnenex Data";
			this.ribbonTab.Id = "TabIxnenex";
			this.ribbonTab.KeyTip = "GS";
			this.ribbonTab.Ribbons = (ADXRibbons)524288;
			this.ribbonTab.Shared = true;
			this.AddinName = "Ixnenex Merge Tables Wizard for Microsoft Excel";
			this.Namespace = "http://schemas.add-in-express.com/excel/customui";
			this.SupportedApps = ADXOfficeHostApp.ohaExcel;
			this.AddinStartupComplete += new ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
		}
	}
}
