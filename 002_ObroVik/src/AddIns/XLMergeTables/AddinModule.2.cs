/*
 * Excel add-in module that offers one command, the merge tables wizard, through a ribbon button, a
 * menu popup item, a toolbar button and a keyboard shortcut. Each of these entry points ends in
 * RunWizard. The constructor builds the designer components and then hands the two command bar
 * buttons and the ribbon button to a handler driven by the Excel event component. Add-in
 * initialization prepares shared utilities, ribbon ids, the skin and the thread culture. Startup
 * completion sets button state, the shortcut and first-start help. Uninstall removes the module's
 * own command bars when they are empty, and activation events re-own an open wizard form.
 */
using System;
using System.ComponentModel;
//
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
//
using System.Drawing;
using System.Windows.Forms;
//
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Forms;

namespace ObroVik.AddIns.XLMergeTables
{
	#region ADX Add-in Module
	/// <summary>
	///   Add-in Express Add-in Module
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("F6EA651F-4B96-4E7D-988E-FDF108776107")]
	[System.Runtime.InteropServices.ProgId("XLMergeTables.NET.AddinModule")]
	public class AddinModule : ADXAddinModule
	{
		#region Component Designer generated code

		/// <summary>
		/// Built in the constructor after InitializeComponent, because the event component and the
		/// buttons it receives are null before then.
		/// </summary>
		private ObroVik.AddIns.Common.XL.ExcelButtonEnabledStateHandler buttonEnabledStateHandler;
		private ObroVik.MSO.ADXExcelAppEvents adxExcelEvents;
		private System.Windows.Forms.ImageList imageListCommandbarButtons16x16;
		private System.Windows.Forms.ImageList imageListRibbonButtons32x32;
		private ObroVik.MSO.ADXRibbonTab adxIxnenexRibbonTab;
		private ObroVik.MSO.ADXRibbonGroup MtwRibbonGroup;
		private ObroVik.MSO.ADXRibbonButton MtwRibbonWizardButton;
		private ObroVik.MSO.ADXCommandBar cmdIxnenexMenu;
		private ObroVik.MSO.ADXCommandBarPopup cmdIxnenexPopupMenu;
		private ObroVik.MSO.ADXCommandBar cmdIxnenexBar;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
		private ObroVik.MSO.ADXCommandBarButton MtwBarWizardButton;
        private ObroVik.MSO.ADXKeyboardShortcut shcRunMergeTablesWizard;
		private ObroVik.MSO.ADXCommandBarButton MtwMenuWizardButton;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the thread culture captured in AddinInitialize just before the thread is switched
        /// to Excel's culture.
        /// </summary>
        private System.Globalization.CultureInfo oldThreadCulture;

        public AddinModule()
        {
            // The skin assembly is registered before InitializeComponent creates
            // defaultLookAndFeel, which selects a skin by name.
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);

			InitializeComponent();

			buttonEnabledStateHandler = new ExcelButtonEnabledStateHandler(adxExcelEvents, new ADXCommandBarButton[] {this.MtwMenuWizardButton, this.MtwBarWizardButton}, new IADXRibbonComponent[] {this.MtwRibbonWizardButton});
        }

		/// <summary>
		/// Replaces the designer's tab and group ids and captions with the RibbonUI values. It
		/// places the group before the dedupe group and clears the button's positioning. Called
		/// from AddinInitialize.
		/// </summary>
		private void InitRibbon()
		{
			adxIxnenexRibbonTab.Id = RibbonUI.TabIxnenex.Id;
			adxIxnenexRibbonTab.Caption = RibbonUI.TabIxnenex.Caption;

			MtwRibbonGroup.Id = RibbonUI.GroupMerge.Id;
			MtwRibbonGroup.Caption = RibbonUI.GroupMerge.Caption;
			MtwRibbonGroup.Shared = true;
			MtwRibbonGroup.InsertAfterId = null;
			MtwRibbonGroup.InsertBeforeId = RibbonUI.GroupDedupe.IdQ;

			MtwRibbonWizardButton.Id = "TabIxnenex.GroupMerge.MergeTwoTables";
			MtwRibbonWizardButton.InsertAfterId = null;
			MtwRibbonWizardButton.InsertBeforeId = null;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
			this.adxExcelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components);
			this.imageListCommandbarButtons16x16 = new System.Windows.Forms.ImageList(this.components);
			this.imageListRibbonButtons32x32 = new System.Windows.Forms.ImageList(this.components);
			this.adxIxnenexRibbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
			this.MtwRibbonGroup = new ObroVik.MSO.ADXRibbonGroup(this.components);
			this.MtwRibbonWizardButton = new ObroVik.MSO.ADXRibbonButton(this.components);
			this.cmdIxnenexMenu = new ObroVik.MSO.ADXCommandBar(this.components);
			this.cmdIxnenexPopupMenu = new ObroVik.MSO.ADXCommandBarPopup(this.components);
			this.MtwMenuWizardButton = new ObroVik.MSO.ADXCommandBarButton(this.components);
			this.cmdIxnenexBar = new ObroVik.MSO.ADXCommandBar(this.components);
			this.MtwBarWizardButton = new ObroVik.MSO.ADXCommandBarButton(this.components);
            this.shcRunMergeTablesWizard = new ObroVik.MSO.ADXKeyboardShortcut(this.components);
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            // 
            // adxExcelEvents
            // 
            this.adxExcelEvents.WorkbookActivate += new ObroVik.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookActivate);
            this.adxExcelEvents.WindowActivate += new ObroVik.MSO.ADXHostWindow_EventHandler(this.adxExcelEvents_WindowActivate);
            // 
            // imageListCommandbarButtons16x16
            // 
            this.imageListCommandbarButtons16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListCommandbarButtons16x16.ImageStream")));
            this.imageListCommandbarButtons16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListCommandbarButtons16x16.Images.SetKeyName(0, "MTW-16.bmp");
            // 
            // imageListRibbonButtons32x32
            // 
            this.imageListRibbonButtons32x32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonButtons32x32.ImageStream")));
            this.imageListRibbonButtons32x32.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListRibbonButtons32x32.Images.SetKeyName(0, "MTW-32.ico");
            // 
            // adxIxnenexRibbonTab
            // 
            this.adxIxnenexRibbonTab.Caption = "Ixnenex Data";
            this.adxIxnenexRibbonTab.Controls.Add(this.MtwRibbonGroup);
            this.adxIxnenexRibbonTab.Id = "TabIxnenex";
            this.adxIxnenexRibbonTab.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.adxIxnenexRibbonTab.Shared = true;
            // 
            // MtwRibbonGroup
            // 
            this.MtwRibbonGroup.Caption = "Merge";
            this.MtwRibbonGroup.Controls.Add(this.MtwRibbonWizardButton);
            this.MtwRibbonGroup.Id = "TabIxnenex.GroupMerge";
            this.MtwRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.MtwRibbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.MtwRibbonGroup.Shared = true;
            // 
            // MtwRibbonWizardButton
            // 
            this.MtwRibbonWizardButton.Caption = "Merge Two Tables";
            this.MtwRibbonWizardButton.Id = "TabIxnenex.GroupMerge.MergeTwoTables";
            this.MtwRibbonWizardButton.Image = 0;
            this.MtwRibbonWizardButton.ImageList = this.imageListRibbonButtons32x32;
            this.MtwRibbonWizardButton.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.MtwRibbonWizardButton.Ribbons = ObroVik.MSO.ADXRibbons.msrExcelWorkbook;
            this.MtwRibbonWizardButton.ScreenTip = "Merge Tables Wizard";
            this.MtwRibbonWizardButton.Size = ObroVik.MSO.ADXRibbonXControlSize.RXCS_Large;
            this.MtwRibbonWizardButton.SuperTip = "Merge two tables based on key columns";
            this.MtwRibbonWizardButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.MtwRibbonWizardButton_OnClick);
            // 
            // cmdIxnenexMenu
            // 
            this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
            this.cmdIxnenexMenu.CommandBarTag = "b6596ecc-af32-42e4-9e33-36b365612041";
            this.cmdIxnenexMenu.Controls.Add(this.cmdIxnenexPopupMenu);
            this.cmdIxnenexMenu.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdIxnenexMenu.UpdateCounter = 46;
            // 
            // cmdIxnenexPopupMenu
            // 
            this.cmdIxnenexPopupMenu.AfterID = 30010;
            this.cmdIxnenexPopupMenu.Caption = "IxneNex.com";
            this.cmdIxnenexPopupMenu.Controls.Add(this.MtwMenuWizardButton);
            this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
            this.cmdIxnenexPopupMenu.UpdateCounter = 7;
            // 
            // MtwMenuWizardButton
            // 
            this.MtwMenuWizardButton.Caption = "Merge Two Tables";
            this.MtwMenuWizardButton.ControlTag = "G=20/OG=20";
            this.MtwMenuWizardButton.Image = 0;
            this.MtwMenuWizardButton.ImageList = this.imageListCommandbarButtons16x16;
            this.MtwMenuWizardButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MtwMenuWizardButton.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.MtwMenuWizardButton.UpdateCounter = 15;
            this.MtwMenuWizardButton.Click += new ObroVik.MSO.ADXClick_EventHandler(this.MtwBarWizardButton_Click);
            // 
            // cmdIxnenexBar
            // 
            this.cmdIxnenexBar.CommandBarName = "IxneNex.com";
            this.cmdIxnenexBar.CommandBarTag = "2711fd66-0206-467c-8455-d90049687e55";
            this.cmdIxnenexBar.Controls.Add(this.MtwBarWizardButton);
            this.cmdIxnenexBar.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.cmdIxnenexBar.UpdateCounter = 41;
            // 
            // MtwBarWizardButton
            // 
            this.MtwBarWizardButton.BeginGroup = true;
            this.MtwBarWizardButton.Caption = "Merge Two Tables";
            this.MtwBarWizardButton.ControlTag = "bc587073-3eb6-4ec1-bc5d-cf4432707c6e";
            this.MtwBarWizardButton.Image = 0;
            this.MtwBarWizardButton.ImageList = this.imageListCommandbarButtons16x16;
            this.MtwBarWizardButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.MtwBarWizardButton.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;
            this.MtwBarWizardButton.TooltipText = "Merge Two Tables";
            this.MtwBarWizardButton.UpdateCounter = 93;
            this.MtwBarWizardButton.Click += new ObroVik.MSO.ADXClick_EventHandler(this.MtwBarWizardButton_Click);
            // 
            // shcRunMergeTablesWizard
            // 
            this.shcRunMergeTablesWizard.Enabled = false;
            this.shcRunMergeTablesWizard.ShortcutText = "Ctrl+Shift+M";
            this.shcRunMergeTablesWizard.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.shcRunMergeTablesWizard.Action += new ObroVik.MSO.ADXAction_EventHandler(this.MtwBarWizardButton_Click);
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
            // 
            // AddinModule
            // 
            this.AddinName = "Merge Tables Wizard for Microsoft Excel";
            this.HandleShortcuts = true;
            this.LoadBehavior = ObroVik.MSO.ADXLoadBehavior.lbLoadOnce;
            this.Namespace = "http://schemas.add-in-express.com/excel/customui";
            this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
            this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
            this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
            this.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
            this.AfterUninstallControls += new ObroVik.MSO.ADXUninstallControls_EventHandler(this.AddinModule_AfterUninstallControls);
            this.OnRibbonBeforeLoad += new ObroVik.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
            this.OfficeColorSchemeChanged += new ObroVik.MSO.OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);

		}

		/// <summary>
		/// Creates the container lazily if it is still null, so callers never receive null.
		/// </summary>
		public override System.ComponentModel.IContainer GetContainer()
		{
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		/// <summary>
		/// COM registration hook; it only delegates to the base registration.
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
		public static void AddinRegister(System.Type t)
		{
			ADXRegister(t);
		}

		/// <summary>
		/// COM unregistration hook; it only delegates to the base routine.
		/// </summary>
		[System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
		public static void AddinUnregister(System.Type t)
		{
			ADXUnregister(t);
		}
        
		#endregion

		public override void UninstallControls()
		{
			base.UninstallControls();
            
		}
        
		/// <summary>
		/// Yields null when the current module instance is not an AddinModule.
		/// </summary>
		public static AddinModule CurrentInstance
		{
			get
			{ 
				return ADXAddinModule.CurrentInstance as AddinModule; 
			}
		}

        public Excel._Application ExcelApp
		{
			get
			{
				return this.HostApplication as Excel._Application;
			}
		}

        /// <summary>
        /// The single target of the ribbon click, both command bar clicks and the shortcut action.
        /// </summary>
        private void RunWizard()
        {
            mtwWizard.Execute(this);
        }

        /// <summary>
        /// adxExcelUtils must be initialized first, because the culture switch below reads
        /// adxExcelUtils.Application.
        /// </summary>
        private void AddinModule_AddinInitialize(object sender, System.EventArgs e)
        {
            adxExcelUtils.Initialize(this.ExcelApp);
            this.InitRibbon();
            adxSkinUtils.SetSkinStyle(this.OfficeColorScheme);
			oldThreadCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
        }

        /// <summary>
        /// On unload, all buttons handled by buttonEnabledStateHandler are set back to enabled.
        /// </summary>
        private void AddinModule_AddinFinalize(object sender, System.EventArgs e)
        {
            buttonEnabledStateHandler.EnableButtons(true);
        }
        /// <summary>
        /// Stops early when Excel is not under user control, so none of the UI setup below runs for
        /// an automated session.
        /// </summary>
        private void AddinModule_AddinStartupComplete(object sender, System.EventArgs e)
        {
            if (!this.ExcelApp.UserControl)
                return;

            // Buttons start enabled only when at least one workbook is open; for example, a Count
            // of 0 gives false.
            buttonEnabledStateHandler.EnableButtons(this.ExcelApp.Workbooks.Count >= 1);

            RemoveUnusedButtons();

            ShowHelpAbout();

			adxAddinUtils.SwitchShortCutsStatus(this);

            // For example, "Merge Two Tables" becomes "Merge Two Tables (Ctrl+Shift+M)". Below
            // version 12 the menu item shows the shortcut text and the shortcut component stays
            // disabled. From 12 on, the menu text is cleared and the shortcut component is
            // enabled.
            if (this.HandleShortcuts)
            {

                MtwMenuWizardButton.ShortcutText = shcRunMergeTablesWizard.ShortcutText;
                MtwBarWizardButton.TooltipText = string.Format("{0} ({1})", MtwBarWizardButton.TooltipText, shcRunMergeTablesWizard.ShortcutText);
                MtwRibbonWizardButton.ScreenTip = string.Format("{0} ({1})", MtwRibbonWizardButton.ScreenTip, shcRunMergeTablesWizard.ShortcutText);

                //for Excel from 2007 and higher we leave ShortcutText empty but use Ctrl+Shift+M keyboard shortcut.
                if ((int)adxExcelUtils.Application.appVersion >= 12)
                {
                    MtwMenuWizardButton.ShortcutText = string.Empty;
                    shcRunMergeTablesWizard.Enabled = true;
                }
            }
            else
            {
                MtwMenuWizardButton.ShortcutText = string.Empty;
                shcRunMergeTablesWizard.Enabled = false;
            }
        }

        /// <summary>
        /// Help opens only when StartMode reports the first start.
        /// </summary>
        private void ShowHelpAbout()
        {
            if (StartMode == ADXStartMode.smFirstStart)
            {
                adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath, "/first-start.html");
            }           
        }

		/// <summary>
		/// Looks for the popup with id 30007 on the worksheet menu bar. It deletes the control
		/// captioned "Merge Tables Wizard" only when its tag matches. Any exception, including one
		/// from a missing popup, is swallowed, and all three COM references are released in
		/// finally.
		/// </summary>
		private void RemoveUnusedButtons()
		{
			Office.CommandBar commandBar = null;
			Office.CommandBarPopup commandBarPopup = null;
			Office.CommandBarControl commandBarControl = null;

			try
			{
				commandBar = ExcelApp.CommandBars["Worksheet Menu Bar"];
				if (commandBar != null)
				{
					commandBarPopup = commandBar.FindControl(Type.Missing, 30007, Type.Missing, Type.Missing, false) as Office.CommandBarPopup;
					commandBarControl = commandBarPopup.Controls["Merge Tables Wizard"];
					if (commandBarControl != null
						&& commandBarControl.Tag == "{59C5F781-212D-4FCA-9068-6AE9E9920CA4}")
					{
						commandBarControl.Delete(false);
					}
				}
			}
			catch {	}
			finally
			{
				adxUtils.ReleaseComObject(commandBarControl);
				adxUtils.ReleaseComObject(commandBarPopup);
				adxUtils.ReleaseComObject(commandBar);
			}
		}

        private void MtwRibbonWizardButton_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            RunWizard();
        }

        private void MtwBarWizardButton_Click(object sender)
        {
           RunWizard();    
        }

        /// <summary>
        /// Runs after the module's controls are uninstalled and passes the designer's bar, menu and
        /// popup so their names and tag can be looked up.
        /// </summary>
        private void AddinModule_AfterUninstallControls(object sender, ADXOfficeHostApp hostApp, object hostAppObj)
        {
            // RemoveIxnenexCommandbars reads adxExcelUtils.Application, so it is initialized here
            // first.
            adxExcelUtils.Initialize(this.ExcelApp);
            RemoveIxnenexCommandbars(this.cmdIxnenexBar, this.cmdIxnenexMenu, this.cmdIxnenexPopupMenu);
        }

        /// <summary>
        /// Acts only below version 12. The toolbar and the popup are each deleted only when they
        /// hold no controls, so one that still has controls is left in place. Each has its own try
        /// block, so a failure on the toolbar does not stop the popup check.
        /// </summary>
        private static void RemoveIxnenexCommandbars(ADXCommandBar IxnenexCommandbar, ADXCommandBar IxnenexMenuCommandbar, ADXCommandBarPopup IxnenexPopupMenu)
        {
			if ((int)adxExcelUtils.Application.appVersion >= 12)
                return;

            Office.CommandBar cb = null;
            try
            {
                cb = (Office.CommandBar)adxExcelUtils.Application.excelApp.CommandBars[IxnenexCommandbar.CommandBarName];
                if (cb != null)
                {
                    if (cb.Controls.Count == 0)
                    {
                        cb.Delete();
                    }
                }
            }
            catch
            {
            }
            finally
            {
				adxUtils.ReleaseComObject(cb);
                cb = null;
            }
			Office.CommandBar menuCommandBar = null;
			Office.CommandBarPopup commandBarPopup = null;
			try
			{
				menuCommandBar = (Office.CommandBar)adxExcelUtils.Application.excelApp.CommandBars[IxnenexMenuCommandbar.CommandBarName];
                // The popup is found by the designer's ControlTag, not by caption or id.
                commandBarPopup = (Office.CommandBarPopup)menuCommandBar.FindControl(Type.Missing, Type.Missing, IxnenexPopupMenu.ControlTag, false, false);
                if (commandBarPopup != null)
                {
                    if (commandBarPopup.Controls.Count == 0)
                    {
                        commandBarPopup.Delete(false);
                    }
                }
			}
			catch{}
			finally
			{
				adxUtils.ReleaseComObject(commandBarPopup);
				commandBarPopup = null;
				adxUtils.ReleaseComObject(menuCommandBar);
				menuCommandBar = null;
			}
        }

        /// <summary>
        /// Keeps the DevExpress skin in step with Office colour scheme changes after startup.
        /// </summary>
        private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            adxSkinUtils.SetSkinStyle(theme);
        }

        private void adxExcelEvents_WorkbookActivate(object sender, object hostObj)
        {
            ActivateAddinForm_XL2013();
        }

        private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            ActivateAddinForm_XL2013();
        }

        /// <summary>
        /// From version 15 on, looks for a visible mtwWizard form and moves its owner to the newly
        /// active window. It runs on both workbook and window activation.
        /// </summary>
        private void ActivateAddinForm_XL2013()
        {
            if ((int)adxExcelUtils.Application.appVersion < 15)
                return;

            var openForm = adxAddinUtils.FindOpenAddinForm(curOpenForm => curOpenForm is mtwWizard && curOpenForm.Visible);

            if (openForm != null)
            {
                adxExcelUtils.ChangeFormOwner(openForm);
            }
        }

        /// <summary>
        /// The handler is attached in InitializeComponent but has no body.
        /// </summary>
        private void AddinModule_OnRibbonBeforeLoad(object sender, ADXRibbonBeforeLoadEventArgs e)
        {
        }
	}
	#endregion
}
