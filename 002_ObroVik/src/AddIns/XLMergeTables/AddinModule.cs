/*
 * Runs an Excel add-in that offers one Merge Two Tables wizard from a ribbon button, a legacy menu
 * item, a legacy toolbar button and a Ctrl+Shift+M shortcut, and every route ends in RunWizard.
 * The constructor registers the skin, builds the designer components, then overrides command bar
 * names and tags. AddinInitialize sets the ribbon ids and prepares the shared Excel helpers.
 * AddinStartupComplete removes an old menu button under Excel 2003 and shows or enables the
 * shortcut. Later workbook and window activations hand an open wizard to the active window, and
 * high-DPI screens get larger ribbon images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using ObroVik.MSO;
using Microsoft.Office;
using Microsoft.Office.Core;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLMergeTables {
  [ProgId("XLMergeTables.NET.AddinModule")]	
  [Guid("F6EA651F-4B96-4E7D-988E-FDF108776107")]
  public class AddinModule : ADXAddinModule {
    public AddinModule(): 
        base() {
      // The skin assembly is registered before InitializeComponent because that method sets the
      // default skin name "Ixnenex_Blue1", which must already be known to the skin manager.
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
      InitializeComponent();

      // This runs after InitializeComponent, so the names and tags set here replace the designer
      // values. For example, the toolbar name "IxneNex.com" becomes "IxneNex".
      InitCommandBar();
      // The handler gets the Excel event source and all three wizard buttons so it can switch
      // their enabled state, and AddinFinalize uses it to enable them all again.
      buttonEnabledStateHandler = new ExcelButtonEnabledStateHandler(adxExcelEvents,
        new ADXCommandBarButton[] { MtwMenuWizardButton, MtwBarWizardButton }, new IADXRibbonComponent[] { MtwRibbonWizardButton });
    }

    /// <summary>
    /// Overrides designer values: the menu button's tag "G=20/OG=20" and the popup tag
    /// "IXNENEX.ADDINS.TOOLBAR" are replaced by the values below.
    /// </summary>
    private void InitCommandBar() {
      // Sets unique names for the command bars
      this.cmdIxnenexBar.CommandBarName = "IxneNex";
      this.MtwBarWizardButton.ControlTag = "D47CE29E-BA63-4E21-9565-75E1062F7D35";

      this.cmdIxnenexPopupMenu.Caption = "IxneNex";
      this.cmdIxnenexPopupMenu.ControlTag = "IXNENEX.SINGLE.ADDINS.TOOLBAR";

      this.MtwMenuWizardButton.ControlTag = "83FC2694-2B07-4E87-BEF8-3D35B4B69B99";
    }

    public enum ExcelVersion1 {
      EXCEL_2000 = 9,
      EXCEL_2002 = 10,
      EXCEL_2003 = 11,
      EXCEL_2007 = 12,
      EXCEL_2010 = 14,
      EXCEL_2013 = 15,
      UNKNOWN = 0
    }

    /// <summary>
    /// Runs from AddinInitialize and replaces the designer tab and group ids and captions with the
    /// RibbonUI values. Because InsertAfterId is null, only InsertBeforeId positions the group,
    /// placing Merge before the group whose id is GroupDedupe.IdQ.
    /// </summary>
    private void InitRibbon() {
      //Custom UI
      this.adxIxnenexRibbonTab.Id = RibbonUI.TabIxnenex.Id;
      this.adxIxnenexRibbonTab.Caption = RibbonUI.TabIxnenex.Caption;
      this.MtwRibbonGroup.Id = RibbonUI.GroupMerge.Id;
      this.MtwRibbonGroup.Caption = RibbonUI.GroupMerge.Caption;
      this.MtwRibbonGroup.Shared = true;
      this.MtwRibbonGroup.InsertAfterId = null;
      this.MtwRibbonGroup.InsertBeforeId = RibbonUI.GroupDedupe.IdQ;
      this.MtwRibbonWizardButton.Id = "TabIxnenex.GroupMerge.MergeTwoTables";
      this.MtwRibbonWizardButton.InsertAfterId = null;
      this.MtwRibbonWizardButton.InsertBeforeId = null;
    }

    /// <summary>
    /// Designer-built layout, with every component created in the components container. The menu
    /// button, toolbar button and keyboard shortcut all share MtwBarWizardButton_Click, while the
    /// ribbon button has its own handler, and both handlers call RunWizard.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddinModule));
      this.adxExcelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components);
      this.imageListCommandbarButtons16x16 = new System.Windows.Forms.ImageList(this.components);
      this.imageListRibbonButtons32x32 = new System.Windows.Forms.ImageList(this.components);
      this.adxIxnenexRibbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
      this.MtwRibbonGroup = new ObroVik.MSO.ADXRibbonGroup(this.components);
      this.MtwRibbonWizardButton = new ObroVik.MSO.ADXRibbonButton(this.components);
      this.imgGroup16x16 = new System.Windows.Forms.ImageList(this.components);
      this.imgGroup24x24 = new System.Windows.Forms.ImageList(this.components);
      this.cmdIxnenexMenu = new ObroVik.MSO.ADXCommandBar(this.components);
      this.cmdIxnenexPopupMenu = new ObroVik.MSO.ADXCommandBarPopup(this.components);
      this.MtwMenuWizardButton = new ObroVik.MSO.ADXCommandBarButton(this.components);
      this.cmdIxnenexBar = new ObroVik.MSO.ADXCommandBar(this.components);
      this.MtwBarWizardButton = new ObroVik.MSO.ADXCommandBarButton(this.components);
      this.shcRunMergeTablesWizard = new ObroVik.MSO.ADXKeyboardShortcut(this.components);
      this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
      this.imageListRibbonButtons48x48 = new System.Windows.Forms.ImageList(this.components);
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
      this.imageListRibbonButtons32x32.Images.SetKeyName(0, "01.Merge-Tables-Wizard.ico");
      this.imageListRibbonButtons32x32.Images.SetKeyName(1, "MTW-32.ico");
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
      this.MtwRibbonGroup.Image = 0;
      this.MtwRibbonGroup.ImageList = this.imgGroup16x16;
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
      this.MtwRibbonWizardButton.Size = ObroVik.MSO.ADXRibbonXControlSize.RibbonControlSizeLarge;
      this.MtwRibbonWizardButton.SuperTip = "Merge two tables based on key columns";
      this.MtwRibbonWizardButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.MtwRibbonWizardButton_OnClick);
      // 
      // imgGroup16x16
      // 
      this.imgGroup16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgGroup16x16.ImageStream")));
      this.imgGroup16x16.TransparentColor = System.Drawing.Color.Transparent;
      this.imgGroup16x16.Images.SetKeyName(0, "Merge 16x16.png");
      // 
      // imgGroup24x24
      // 
      this.imgGroup24x24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgGroup24x24.ImageStream")));
      this.imgGroup24x24.TransparentColor = System.Drawing.Color.Transparent;
      this.imgGroup24x24.Images.SetKeyName(0, "Merge 24x24.png");
      // 
      // cmdIxnenexMenu
      // 
      this.cmdIxnenexMenu.CommandBarName = "Worksheet Menu Bar";
      this.cmdIxnenexMenu.CommandBarTag = "b6596ecc-af32-42e4-9e33-36b365612041";
      this.cmdIxnenexMenu.Controls.Add(this.cmdIxnenexPopupMenu);
      this.cmdIxnenexMenu.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
      this.cmdIxnenexMenu.UpdateCounter = 47;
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
      this.cmdIxnenexBar.UpdateCounter = 42;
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
      // imageListRibbonButtons48x48
      // 
      this.imageListRibbonButtons48x48.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListRibbonButtons48x48.ImageStream")));
      this.imageListRibbonButtons48x48.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListRibbonButtons48x48.Images.SetKeyName(0, "Merge Tables Wizard 48x48.png");
      // 
      // AddinModule
      // 
      this.AddinName = "IxneNex.com Merge Tables Wizard for Microsoft Excel";
      this.HandleShortcuts = true;
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
      this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      this.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinFinalize);
      this.OnRibbonBeforeLoad += new ObroVik.MSO.ADXRibbonBeforeLoad_EventHandler(this.AddinModule_OnRibbonBeforeLoad);
      this.OfficeColorSchemeChanged += new OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
    }

    /// <summary>
    /// Creates the container on first use, so callers never get null even before
    /// InitializeComponent has run.
    /// </summary>
    public override System.ComponentModel.IContainer GetContainer() {
      if (this.components == null)
        this.components = new System.ComponentModel.Container();
      return this.components;
    }

    /// <summary>
    /// COM registration hooks run when the assembly is registered or unregistered, and they only
    /// pass the type to the base module.
    /// </summary>
    [ComRegisterFunction()]
    public static void AddinRegister(Type t) {
      ADXAddinModule.ADXRegister(t);
    }

    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t) {
      ADXAddinModule.ADXUnregister(t);
    }

    public override void UninstallControls() {
      base.UninstallControls();
    }

    /// <summary>
    /// Hides the base property, and the "as" cast yields null when the current module is not an
    /// AddinModule.
    /// </summary>
    public static new AddinModule CurrentInstance {
      get {
        return ADXAddinModule.CurrentInstance as AddinModule;
      }
    }

    /// <summary>
    /// Built in the constructor after InitializeComponent, because it needs the button fields to
    /// exist.
    /// </summary>
    private ExcelButtonEnabledStateHandler buttonEnabledStateHandler;
    private ADXExcelAppEvents adxExcelEvents;
    private System.Windows.Forms.ImageList imageListCommandbarButtons16x16;
    private System.Windows.Forms.ImageList imageListRibbonButtons32x32;
    private ADXRibbonTab adxIxnenexRibbonTab;
    private ADXRibbonGroup MtwRibbonGroup;
    private ADXRibbonButton MtwRibbonWizardButton;
    private ADXCommandBar cmdIxnenexMenu;
    private ADXCommandBarPopup cmdIxnenexPopupMenu;
    private ADXCommandBar cmdIxnenexBar;
    private ADXCommandBarButton MtwBarWizardButton;
    private ADXKeyboardShortcut shcRunMergeTablesWizard;
    private ADXCommandBarButton MtwMenuWizardButton;
    private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
    /// <summary>
    /// The 48x48 and 24x24 lists are only swapped onto the ribbon controls in OnRibbonBeforeLoad on
    /// high-DPI screens.
    /// </summary>
    private ImageList imageListRibbonButtons48x48;
    private ImageList imgGroup24x24;
    private ImageList imgGroup16x16;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Null when the host is not an Excel _Application, which is why the event handlers check it
    /// before use.
    /// </summary>
    public Microsoft.Office.Interop.Excel._Application ExcelApp {
      get {
        return HostApplication as Microsoft.Office.Interop.Excel._Application;
      }
    }    

    private void RunWizard() {
      // UserControl is false when Excel was started by automation, so the wizard is refused with a
      // message instead of opening.
      if (!ExcelApp.UserControl) {
        XtraMessageBox.Show(
          "Sorry, the add-in cannot be run because Excel was started from a different program.",
          "Merge Tables Wizard for Microsoft Excel",
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Exclamation);
        return;
      }
      mtwWizard.Execute(this);
    }

    /// <summary>
    /// adxExcelUtils is initialized with ExcelApp before its Application values are read, here for
    /// the culture and later for the version in AddinStartupComplete.
    /// </summary>
    private void AddinModule_AddinInitialize(object sender, EventArgs e) {
      InitRibbon();
      Common.XL._ExcelCollectionPro.FalseForm.InitThread();
      adxExcelUtils.Initialize(ExcelApp);
      adxSkinUtils.SetSkinStyle(OfficeColorScheme);
      Thread.CurrentThread.CurrentCulture = adxExcelUtils.Application.excelCulture;
    }

    private void AddinModule_AddinFinalize(object sender, EventArgs e) {
      buttonEnabledStateHandler.EnableButtons(true);
    }

    private void AddinModule_AddinStartupComplete(object sender, EventArgs e) {
      if (ExcelApp == null)
        return;
      // Under Excel 2003 the add-in menu is in use, so an older button with the same caption is
      // removed first.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.EXCEL_2003) {
        RemoveUnusedButtons();
      }
      ShowHelpAbout();
      adxRegistry swRegistry = new adxRegistry(CurrentInstance.RegistryKey);
      swRegistry.chFirstStart = true;
      // HandleShortcuts is read only after this call, so any change the call makes decides the
      // branch below.
      adxAddinUtils.SwitchShortCutsStatus(this);
      if (this.HandleShortcuts) {
        MtwMenuWizardButton.ShortcutText = this.shcRunMergeTablesWizard.ShortcutText; // "Ctrl+Shift+M"
        // For example, the tooltip "Merge Two Tables" becomes "Merge Two Tables (Ctrl+Shift+M)",
        // and the ribbon ScreenTip is changed the same way.
        MtwBarWizardButton.TooltipText = string.Format("{0} ({1})", MtwBarWizardButton.TooltipText, this.shcRunMergeTablesWizard.ShortcutText);
        MtwRibbonWizardButton.ScreenTip = string.Format("{0} ({1})", MtwRibbonWizardButton.ScreenTip, this.shcRunMergeTablesWizard.ShortcutText);
        // From Excel 2007 on, the shortcut component itself is enabled and the menu text is
        // cleared. Below 2007 the menu keeps the shortcut text and the component stays disabled as
        // set in the designer.
        if ((adxExcelUtils.Application.appVersion >= Common.XL.ExcelVersion.EXCEL_2007)) {
          MtwMenuWizardButton.ShortcutText = string.Empty;
          shcRunMergeTablesWizard.Enabled = true;
        }
      }
      else {
        MtwMenuWizardButton.ShortcutText = string.Empty;
        shcRunMergeTablesWizard.Enabled = false;
      }
    } 

    private void ShowHelpAbout() {
    }

    /// <summary>
    /// Any error, such as a missing popup throwing on the Controls lookup, is swallowed, and the
    /// menu is left as it is.
    /// </summary>
    private void RemoveUnusedButtons() {
      Microsoft.Office.Core.CommandBar cmdBarData = null;
      Microsoft.Office.Core.CommandBarPopup cmdBarDataPopup = null;
      Microsoft.Office.Core.CommandBarControl mtwButton = null;
      try {
        cmdBarData = ExcelApp.CommandBars["Worksheet Menu Bar"];
        if (cmdBarData != null) {
          // Looks up the built-in popup with control id 30007 on the worksheet menu bar, without
          // searching recursively.
          cmdBarDataPopup = cmdBarData.FindControl(Type.Missing, 30007, Type.Missing, Type.Missing, false) as Microsoft.Office.Core.CommandBarPopup;
          mtwButton = cmdBarDataPopup.Controls["Merge Tables Wizard"];
          if (mtwButton != null) {
            // Only the control carrying this exact tag is deleted, so another control with the
            // same caption stays.
            if (mtwButton.Tag == "{59C5F781-212D-4FCA-9068-6AE9E9920CA4}") {
              mtwButton.Delete(false);
            }
          }
        }
      }
      catch { }
      finally {
        // Releases the COM references in the reverse order they were taken, including when an
        // exception ended the try block.
        adxUtils.ReleaseComObject(mtwButton);
        adxUtils.ReleaseComObject(cmdBarDataPopup);
        adxUtils.ReleaseComObject(cmdBarData);
      }
    }

    #region Ribbon Xml handlers

    private void MtwRibbonWizardButton_OnClick(object sender, ObroVik.MSO.IRibbonControl control, bool pressed) {
      RunWizard();
    }
    #endregion

    #region CommandBar handlers

    private void MtwBarWizardButton_Click(object sender) {
      RunWizard();
    }
    #endregion

    private void AddinModule_AfterUninstallControls(object sender, MSO.ADXOfficeHostApp hostApp, object hostAppObj) {

    }

    //First to be removed commandbar must be folled by one that contain parent controls
    //LIFO order
    private static void RemoveIxnenexCommandbars(ADXCommandBar IxnenexCommandbar, ADXCommandBar IxnenexMenuCommandbar, ADXCommandBarPopup IxnenexPopupMenu) {
      System.Windows.Forms.MessageBox.Show("!!! RemoveIxnenexCommandbars ->  Remove Ixnenex.com Commandbar");
      CommandBar cmdIxnenexBar = null;
      try {
        // The toolbar is deleted only when it has no controls left. Each step has its own try, so
        // a failure here still lets the popup step run.
        cmdIxnenexBar = adxExcelUtils.Application.excelApp.CommandBars[IxnenexCommandbar.CommandBarName];
        if (cmdIxnenexBar != null && cmdIxnenexBar.Controls.Count == 0) {
          cmdIxnenexBar.Delete();
        }
      }
      catch (Exception) { }
      finally {
        adxUtils.ReleaseComObject(cmdIxnenexBar);
        cmdIxnenexBar = null;
      }
      CommandBar cmdIxnenexMenu = null;
      CommandBarPopup cmdIxnenexBarPopup = null;
      try {
        cmdIxnenexMenu = adxExcelUtils.Application.excelApp.CommandBars[IxnenexMenuCommandbar.CommandBarName];
        // Finds the popup by its ControlTag and deletes it only if it is empty, so parent controls
        // go last as the comment above requires.
        cmdIxnenexBarPopup = cmdIxnenexMenu.FindControl(Type.Missing, Type.Missing, IxnenexPopupMenu.ControlTag, false, false) as CommandBarPopup;
        if (cmdIxnenexBarPopup != null && cmdIxnenexBarPopup.Controls.Count == 0) {
          cmdIxnenexBarPopup.Delete(false);
        }
      }
      catch (Exception) { }
      finally {
        adxUtils.ReleaseComObject(cmdIxnenexBarPopup);
        cmdIxnenexBarPopup = null;
        adxUtils.ReleaseComObject(cmdIxnenexMenu);
        cmdIxnenexMenu = null;
      }
    }

    /// <summary>
    /// Re-applies the skin when the Office color scheme changes, the same call used at
    /// initialization.
    /// </summary>
    private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme) {
      adxSkinUtils.SetSkinStyle(theme);
    }
    
    /// <summary>
    /// Workbook and window activation both skip automation sessions and both lead to the same
    /// reparenting step.
    /// </summary>
    private void adxExcelEvents_WorkbookActivate(object sender, object hostObj) {
      if (ExcelApp == null) return;
      if (!ExcelApp.UserControl)
        return;
      ActivateAddinForm_XL2013();
    }

    private void adxExcelEvents_WindowActivate(object sender, object hostObj, object window) {
      if (ExcelApp == null) return;
      if (!ExcelApp.UserControl)
        return;
      ActivateAddinForm_XL2013();
    }
    
    /// <summary>
    /// Acts only while a wizard is active on Excel 2013 or later. It hands the visible mtwWizard
    /// form to ChangeFormOwner so the form follows the window just activated.
    /// </summary>
    private void ActivateAddinForm_XL2013() {
      if (mtwWizard.ActiveWizard == null) return;

      if (Common.XL.adxExcelUtils.Application.appVersion < Common.XL.ExcelVersion.EXCEL_2013)
        return;

      var wizard = Common.adxAddinUtils.FindOpenAddinForm((curOpenForm) => {
        return (curOpenForm is mtwWizard) && curOpenForm.Visible;
      });
      if (wizard != null) {
        Common.XL.adxExcelUtils.ChangeFormOwner(wizard);
      }
    }

    private void AddinModule_OnRibbonBeforeLoad(object sender, ObroVik.MSO.ADXRibbonBeforeLoadEventArgs e) {
      // 144 DPI is 150% of the standard 96. At that setting or above, the button gets 48x48 images
      // and the group 24x24, and below it the designer's 32x32 and 16x16 lists stay.
      if (Common.Windows.WinAPI.GetSystemDpi >= 144) {
        MtwRibbonWizardButton.ImageList = this.imageListRibbonButtons48x48;
        MtwRibbonGroup.ImageList = this.imgGroup24x24;
      }
    }
  }
}
