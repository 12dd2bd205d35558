/*
 * Connects the merge-tables wizard to the Excel add-in host. The constructor sets display
 * parameters and resource cultures, registers with EnableButtonsManager, stores itself as the
 * static instance and subscribes to the host module's lifecycle events. The host module then calls
 * GetRibbonTab, which builds the group and passes it to GetRibbonGroup to add the button, and
 * ribbonCreated lets only one of GetRibbonGroup or GetRibbonBox create that button. A click runs
 * runWizard, which checks launch conditions, the Excel version, the window handle and the
 * thread-info check before showWizard runs MtwWizard. On finalize the options are written back to
 * the registry.
 */
using System;
using System.Runtime.InteropServices;

using ObroVik.MSO;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLMergeTables.Localization;


namespace ObroVik.AddIns.XLMergeTables
{
	#region Add-in manager

	[ComVisible(false)]
	internal class AddinManager : IModule
	{
		/// <summary>
		/// Set by the constructor and returned by Getinstance; it is null until an AddinManager has
		/// been constructed, and a later construction replaces it.
		/// </summary>
		private static AddinManager instance;

		/// <summary>
		/// Host module taken from mainModule.Instance; its HostApplication, container and lifecycle
		/// events are what this class works through.
		/// </summary>
		internal ADXAddinModule Module;

		/// <summary>
		/// Replaced with a new MtwWizard on every successful showWizard call.
		/// </summary>
		private MtwWizard wizard;

		#region Binding components
		private ADXRibbonButton ribbonButton;
		private ADXRibbonGroup ribbonGroup;
		private ADXRibbonTab ribbonTab;
		/// <summary>
		/// Becomes true once GetRibbonGroup or GetRibbonBox has built the button; both test it, so
		/// a later call to either one does not create a second button.
		/// </summary>
		private bool ribbonCreated;
		private ADXExcelAppEvents events;
		#endregion

		private static Logger logger;
		/// <summary>
		/// Re-evaluated on every read from the product name; Options reads and writes every setting
		/// under this key.
		/// </summary>
		public static string OptionsKey
		{
			get
			{
				return adxRegSettings.GetOptionsRegistryKey(ObroVik.AddIns.XLMergeTables.Localization.strings.ProductName, string.Empty);
			}
		}
		/// <summary>
		/// Fixed to false, so the single-product branches are taken in runWizard, the logger and
		/// the initialize and finalize handlers.
		/// </summary>
		internal static bool IsCollection
		{
			get
			{
				return false; 
			}
		}
		internal static bool IsBusinessVersion
		{
			get
			{
				return false;
			}
		}
        internal static bool IsAutoBackupEnabled
        {
            get
            {
                return false;
            }
        }

		/// <summary>
		/// Created on the first read, using the product name and the executing assembly's version;
		/// later reads return the same instance.
		/// </summary>
		public static ObroVik.AddIns.Common.Logger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = new ObroVik.AddIns.Common.Logger(ObroVik.AddIns.XLMergeTables.Localization.strings.ProductName,
						System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true);
				}
				return logger;
			}
		}

		/// <summary>
		/// DisplayModeParameters and the three resource cultures are set first, so later lookups in
		/// strings, messages and ui use the add-in culture. AddinModule calls this after its
		/// InitializeComponent, so GetEvents already returns the created event component.
		/// </summary>
		internal AddinManager(IMainModule mainModule)
		{
			DisplayModeParameters.Instance = new DisplayModeParameters(adxRegSettings.GetOptionsRegistryKey(ObroVik.AddIns.XLMergeTables.Localization.strings.ProductName, string.Empty));

			strings.Culture = adxAddinUtils.AddinCulture;
			messages.Culture = adxAddinUtils.AddinCulture;
			ui.Culture = adxAddinUtils.AddinCulture;

			// Registering this instance is what routes calls to the explicit IModule.EnableButtons
			// implementation below.
			EnableButtonsManager.InitializeManager(mainModule);
			EnableButtonsManager.Add(this);

			instance = this;
			this.events = mainModule.GetEvents();
			this.Module = mainModule.Instance;

			this.Module.AddinInitialize += new ADXEvents_EventHandler(onModule_AddinInitialize);
			this.Module.AddinFinalize += new ADXEvents_EventHandler(onModule_AddinFinilize);
            this.Module.AddinStartupComplete += new ADXEvents_EventHandler(onModule_AddinStartupComplete);

			// Multicast handlers run in subscription order, so onModule_AddinFinilize runs before
			// this settings-saving handler.
			this.Module.AddinFinalize += new ADXEvents_EventHandler(onModule_AddinFinalize);
		}

		/// <summary>
		/// Persists the current Options values to the registry, then disposes the shared forms.
		/// </summary>
		private void onModule_AddinFinalize(object sender, EventArgs e)
		{
			Options.Instance.Save();
			AdxHelper.FormsManager.DisposeStatic();
		}

		internal static void ShowMarketingNoticeIfNeeded()
		{
			ObroVik.AddIns.Common.Marketing.MarketingUtils.ShowMarketingNoticeIfNeeded(Consts.GetThreadInfoProperties());
		}

		internal static AddinManager Getinstance()
		{
			return instance;
		}

		#region IModule implementation
		/// <summary>
		/// Explicit interface implementation, reachable only through an IModule reference; it
		/// forwards to enableRibbon.
		/// </summary>
		void IModule.EnableButtons(bool enable)
		{
			enableRibbon(enable);
		}
		#endregion

		#region Add-in method implementations
		/// <summary>
		/// Enabling also makes the tab, group and button visible; disabling only clears the
		/// button's Enabled flag and leaves visibility unchanged. The null checks cover calls that
		/// arrive before the ribbon is built.
		/// </summary>
		private void enableRibbon(bool enabled)
		{
			if (enabled)
			{
				if (this.ribbonTab != null)
				{
					this.ribbonTab.Visible = true;
				}
				if (this.ribbonGroup != null)
				{
					this.ribbonGroup.Visible = true;
				}
				if (this.ribbonButton != null)
				{
					this.ribbonButton.Visible = true;
				}
			}
			if (this.ribbonButton != null)
			{
				this.ribbonButton.Enabled = enabled;
			}
		}

		/// <summary>
		/// The about form is created from the thread-info properties; the finally block clears
		/// FirstStart even if showing the form throws, so it is not attempted again once the
		/// options are saved.
		/// </summary>
		private void doFirstStart()
		{
			try
			{
				using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
				{
					if (threadInfo != null)
					{
						threadInfo.ShowAboutForm(false);
					}
				}
			}
			finally
			{
				Options.Instance.FirstStart = false;
			}
		}

		/// <summary>
		/// ActionProcess receives the Excel application before the launch checks run; any result
		/// other than Ok returns without creating a wizard.
		/// </summary>
		private void showWizard(IntPtr activeWindow)
		{
			ActionProcess.Instance.ExcelApp = Module.HostApplication as Microsoft.Office.Interop.Excel._Application;

			if (LaunchConditions.Check(AddinImages.merge_tables_all_16_64, strings.ProductNameShort, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.MacroOrNotMaster, LaunchConditions.lcKind.MasterPresetOrBlank, LaunchConditions.lcKind.WorkbookContainsEvents, LaunchConditions.lcKind.CheckProtection, LaunchConditions.lcKind.EditGroupCheck,  LaunchConditions.lcKind.Selection }) != LaunchConditions.CheckResult.Ok)
			{
				return;
			}

			wizard = new MtwWizard(this);
			// The ActionProcess singleton is disposed in the finally block, so it is released even
			// when the wizard throws.
			try
			{
				wizard.Execute(activeWindow);
			}
			finally
			{
				ActionProcess.Instance.Dispose();
			}
		}

		/// <summary>
		/// Each gate returns early: the general start check, the unknown-version check and finally
		/// the thread-info check, which must return true for the wizard to open.
		/// </summary>
		private void runWizard()
		{
			if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.merge_tables_all_16_64, strings.ProductNameShort))
			{
				return;
			}

			// Clears the backup owner operation before a new run starts.
			AutoBackup.ClearBackupOwnerOperation();

			IntPtr activeWindowHandle;
			// For an unknown Excel version, the warning is formatted with the product name and the
			// assembly version, and the wizard is not started.
			if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
			{
				string version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
				Messages.ShowWarning(AddinImages.merge_tables_all_16_64,
						string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, strings.ProductName, version),
					strings.ProductNameShort);
				return;
			}

			activeWindowHandle = adxExcelUtils.GetActiveWindowHandle(Module.HostApplication as Microsoft.Office.Interop.Excel._Application);
			// When Excel yields no handle (IntPtr.Zero), the Win32 active window is used as the
			// owner instead.
			if (activeWindowHandle == IntPtr.Zero)
			{
				activeWindowHandle = ObroVik.NativeMethods.WinAPI.GetActiveWindow();
			}

			// With IsCollection false, the statistics instance is requested for
			// Addin.SingleProduct with an empty second argument.
			AdxThreadInfoCheck checker = new AdxThreadInfoCheck(IsCollection);
			if (checker.Execute(Consts.GetThreadInfoProperties(),
				global::AddIns.Templates.Statistic.Statistic.GetInstance(IsCollection
						? global::AddIns.Templates.Statistic.Addin.Collection
						: global::AddIns.Templates.Statistic.Addin.SingleProduct, string.Empty)))
			{
				showWizard(activeWindowHandle);
			}
		}

		/// <summary>
		/// Runs only when the add-in was started by the user (adxSmUser); a skip result from the
		/// check suppresses both the about form and the help page.
		/// </summary>
		private void ShowHelpAbout()
		{
			if (this.Module.StartMode == ADXStartMode.adxSmUser)
			{
				using (AdxThreadInfo threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
				{
					bool skip;
					new AdxThreadInfoCheck(false).Execute(threadInfo, out skip);
                    if (!skip)
                    {
                        threadInfo.ShowAboutForm(true);
						adxHtmlHelp.ShowHelpWithHostVersion(strings.ProductHelpLink, adxExcelUtils.Application.HelpUrlOfficeVersion);
                    }
				}
			}
		}

        /// <summary>
        /// adxExcelUtils must be initialized before excelCulture is read; the thread culture then
        /// follows Excel's culture for formatting on this thread.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!AddinManager.IsCollection)
            {
                adxExcelUtils.Initialize(Module.HostApplication as Microsoft.Office.Interop.Excel._Application, Module);
                System.Threading.Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
            }
        }

        private void onModule_AddinFinilize(object sender, EventArgs e)
        {
            if (!AddinManager.IsCollection)
            {
                AdxHelper.FormsManager.DisposeStatic();
            }
        }

        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Excel._Application excelApp = Module.HostApplication as Microsoft.Office.Interop.Excel._Application;
            if (excelApp != null && excelApp.UserControl)
            {
                if (AddinManager.IsCollection)
                {
                }
            }
        }

		#endregion
		#region Binding events
		/// <summary>
		/// The click arguments are ignored; every click goes through the full runWizard checks.
		/// </summary>
		private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
		{
			runWizard();
		}

		#endregion

		#region Binding implementation

		/// <summary>
		/// The tab caption is shortened when DPIUtils reports short tab names for the host window;
		/// the group is given the Id that GetRibbonGroup matches on.
		/// </summary>
		public void GetRibbonTab(ADXRibbonTab tab)
		{
			this.ribbonTab = tab;
            if (DPIUtils.IsShortRibbonTabNames(this.Module.NativeWindowHandle))
            {
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            }
     

			this.ribbonGroup = new ADXRibbonGroup(tab.Container);
			tab.Controls.Add(ribbonGroup);
			ribbonGroup.Visible = true;
			ribbonGroup.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonGroupCaption;
			ribbonGroup.Shared = true;
            ribbonGroup.Id = "TabIxnenex_GroupMerge";
            ribbonGroup.Glyph = AddinImages.merge_group;
			ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			ribbonGroup.Ribbons = (ADXRibbons)524288;
			GetRibbonGroup(ribbonGroup);
		}

		/// <summary>
		/// Acts only on the first build and only for a group whose Id is "TabIxnenex_GroupMerge"; a
		/// null group or any other group is ignored.
		/// </summary>
		public void GetRibbonGroup(ADXRibbonGroup group)
		{
			if (!ribbonCreated)
			{
                if (group != null && group.Id == "TabIxnenex_GroupMerge")
				{
					// The button is owned by the module's container, so it is disposed when
					// AddinModule disposes its components.
					this.ribbonButton = new ADXRibbonButton(Module.GetContainer());
                    group.Controls.Add(this.ribbonButton);
					this.ribbonButton.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonCaption;
					this.ribbonButton.Visible = true;
					this.ribbonButton.Id = "TabIxnenex_GroupMerge_MergeTwoTables";
					this.ribbonButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
					this.ribbonButton.ScreenTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonScreenTip;
					this.ribbonButton.SuperTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonSuperTip;
					this.ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.ribbonButton.KeyTip = "MTW";
					this.ribbonButton.Glyph = AddinImages.merge_tables_all_16_64;
					this.ribbonButton.Ribbons = (ADXRibbons)524288;
					this.ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
					this.ribbonCreated = true;

				}
			}
		}

		/// <summary>
		/// Same construction as GetRibbonGroup, but for a box with the Id
		/// "TabIxnenexData_GroupMerge_Box1" and a different button Id. Because AddinModule's
		/// constructor reaches GetRibbonGroup first, this path only builds the button if that one
		/// did not.
		/// </summary>
		public void GetRibbonBox(ADXRibbonBox box)
		{
			if (!ribbonCreated)
			{
                if (box != null && box.Id == "TabIxnenexData_GroupMerge_Box1")
				{
					this.ribbonButton = new ADXRibbonButton(Module.GetContainer());
					box.Controls.Add(this.ribbonButton);
					this.ribbonButton.Caption = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonCaption;
					this.ribbonButton.Visible = true;
					this.ribbonButton.Id = "TabIxnenexData_GroupMerge_MergeTables";
					this.ribbonButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
					this.ribbonButton.ScreenTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonScreenTip;
					this.ribbonButton.SuperTip = ObroVik.AddIns.XLMergeTables.Localization.ui.ribbonButtonSuperTip;
					this.ribbonButton.KeyTip = "MTW";
					this.ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.ribbonButton.Glyph = AddinImages.merge_tables_all_16_64;
					this.ribbonButton.Ribbons = (ADXRibbons)524288;
					this.ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(onRibbonButton_Click);
					this.ribbonCreated = true;

				}
			}
		}

		#endregion

		#region None generated events
		public void Undo(string operationId)
		{}

		#endregion
	}

	#endregion
}
