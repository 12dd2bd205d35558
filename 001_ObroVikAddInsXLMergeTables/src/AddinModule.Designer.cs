using System;
using System.Reflection; 
using System.Runtime.InteropServices; 
using System.Windows.Forms; 
using ObroVik.MSO;
using ObroVik.XL;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.DebugTab;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLMergeTables.Resources;


namespace ObroVik.AddIns.XLMergeTables {
  [ProgId("XLMergeTables.AddinModule")]
  [Guid("D39F2186-8F07-451F-A32A-25EC8912F1D7")]
  public class AddinModule : ADXAddinModule, IMainModule, INetworkUpdate {
    private System.ComponentModel.IContainer components;
    // event handler component - add an instance to handle events from Microsoft Excel 
    private ObroVik.MSO.ADXExcelAppEvents excelEvents; 
    // ribbon tab component - add an instance and set its properties        
    private ObroVik.MSO.ADXRibbonTab ribbonTab;
    // menu and toolbar components - add instances and set their properties
    private ObroVik.MSO.ADXCommandBar commandBarPopup;
    private ObroVik.MSO.ADXCommandBarPopup popupMenu;
    private ObroVik.MSO.ADXCommandBar commandBar;
      
    private AddinManager manager;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.excelEvents = new ObroVik.MSO.ADXExcelAppEvents(this.components); 
      this.ribbonTab = new ObroVik.MSO.ADXRibbonTab(this.components);
      this.commandBarPopup = new ObroVik.MSO.ADXCommandBar(this.components);
      this.popupMenu = new ObroVik.MSO.ADXCommandBarPopup(this.components);
      this.commandBar = new ObroVik.MSO.ADXCommandBar(this.components);
      // 
      // ribbonTab
      // 
      this.ribbonTab.Caption = "Ixnenex Data";
      this.ribbonTab.Id = "TabIxnenex";
      this.ribbonTab.Ribbons = ADXRibbons.xlRibbon;
      this.ribbonTab.Shared = true;
      // 
      // commandBarPopup
      // 
      this.commandBarPopup.CommandBarName = "Worksheet Menu Bar";
      this.commandBarPopup.CommandBarTag = "05ffe387-3991-496e-84c5-8b973d1a2237";
      this.commandBarPopup.Controls.Add(this.popupMenu);
      this.commandBarPopup.Position = ObroVik.MSO.ADXMsoBarPosition.msoBarPopup;
      this.commandBarPopup.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
      this.commandBarPopup.UpdateCounter = 15;
      // 
      // popupMenu
      // 
      this.popupMenu.Caption = "IxneNex.com";
      this.popupMenu.ControlTag = "IXNENEX.ADDINS.TOOLBAR";
      this.popupMenu.UpdateCounter = 5;
      // 
      // commandBar
      // 
      this.commandBar.CommandBarName = "IxneNex.com";
      this.commandBar.CommandBarTag = "fe330206-daf2-42b4-8429-92d5c46fc148";
      this.commandBar.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
      this.commandBar.UpdateCounter = 11;
      // 
      // AddinModule
      // 
      this.AddinName = "Ixnenex.com Merge Tables Wizard for Microsoft Excel";
      this.Namespace = "http://schemas.add-in-express.com/excel/customui";
      this.SupportedApps = ObroVik.MSO.ADXOfficeHostApp.ohaExcel;
      this.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
      

    }

    public AddinModule() {
            System.Windows.Forms.Application.EnableVisualStyles();


         
            InitializeComponent();
            manager = new AddinManager(this);
          

            CreateRibbon();

            // createCommandBar is called only for Excel 2003-
            if (this.HostMajorVersion < 12)
                CreateCommandBar();
    }
    private void CreateCommandBar() {
      if (manager != null) {
        manager.GetCommandBar(commandBar);
        manager.GetCommandBarPopup(popupMenu);
        
      }

    }

    private void CreateRibbon()
    {
            if (manager != null)
                manager.GetRibbonTab(ribbonTab);
    }   
 
    public override System.ComponentModel.IContainer GetContainer() {
      if (components == null) {
        components = new System.ComponentModel.Container();
      }
      return components;
    }

    [ComRegisterFunction()]
    public static void AddinRegister(Type t) {
      ADXAddinModule.ADXRegister(t);
    }

    [ComUnregisterFunction()]
    public static void AddinUnregister(Type t)  {
      ADXAddinModule.ADXUnregister(t);
    }
    public override void UninstallControls()
    {
        base.UninstallControls();
    }

    #region Add-In Express automatic code
    public static AddinModule CurrentInstance
    {
        get {return ADXAddinModule.CurrentInstance as AddinModule;}
    }
    public Microsoft.Office.Interop.Excel._Application  ExcelApp
    {
        get {return this.HostApplication as Microsoft.Office.Interop.Excel._Application ;}
    }

    public ObroVik.MSO.ADXExcelAppEvents GetEvents()
    {
        return excelEvents;
    }


    public ADXAddinModule Instance
    {
        get {return this;}
    }

    #endregion
    #region INetworkUpdate Implementation... 

    string INetworkUpdate.CheckForMSIUpdates(System.Net.IWebProxy proxy) {
      return this.CheckForMSIUpdates(proxy);
    }
    void INetworkUpdate.LaunchMSIUpdates(System.Net.IWebProxy proxy, string updateUrl) {
      this.LaunchMSIUpdates(updateUrl, proxy);
    }

    string INetworkUpdate.VersionInfoFilePath() {
      return "http://updates.example/autoupdate/xl-merge-tables-excel/version_info.xml" ;
    }
    bool INetworkUpdate.CheckForUpdatesAtStartup {
      get { return Options.Instance.CheckForUpdatesAtStartup; }
      set { Options.Instance.CheckForUpdatesAtStartup= value; }
    }
    bool INetworkUpdate.UpdateWhenOkClicked {
      get { return Options.Instance.UpdateWhenOkClicked; }
    }
    string INetworkUpdate.ProductName {
      get { return Localization.strings.ProductName; }
    }
    bool INetworkUpdate.CheckOnlyRelease {
      get { return Options.Instance.CheckOnlyRelease; }
    }
    void INetworkUpdate.CloseHost() {
    }
    System.Globalization.CultureInfo INetworkUpdate.Culture {
      get { return new System.Globalization.CultureInfo("en-Us"); }
    }
    string INetworkUpdate.CurrentVersion {
        get {
            System.Version version = ObroVik.AddIns.Templates.Updater.getVersion(this.GetType().Assembly);
            return version.ToString();
        }
      }
    string INetworkUpdate.VersionAdditionalInfoFilePath() {
      return string.Empty;
    }

    Downloader_IxneNexProduct INetworkUpdate.ProductCode {
          get { return Downloader_IxneNexProduct.MergeTables; }
    }
    #endregion

    #region Event handlers
    private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
    {
        bool userControl = ExcelApp.UserControl;
    }
    #endregion


    
  }
}
