/*
 * Handles the add-in's commands. The Ctrl+Shift+M shortcut, the ribbon button and both command bar
 * buttons all lead to RunWizard. RunWizard sets the message icons, stops with a warning when the
 * Excel version reports not installed, and runs a thread-info check. If the check passes,
 * ShowWizard hands the Excel application to the ActionProcess singleton and checks the launch
 * conditions. It then creates a new MtwWizard, subscribes to its selection events and runs it
 * against an owner window. The wizard field is shared with SelectRange, which pushes selected
 * addresses into the running wizard. GetRibbonTab builds the group and then calls GetRibbonGroup,
 * which adds the button at most once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObroVik.MSO;

using System.Reflection;
using System.Resources;
using Microsoft.Office.Interop.Excel;
using DevExpress.XtraEditors;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.Marketing;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLMergeTables {
/// <summary>
///   Excel Add-in class.
///   Represents the Excel Add-in. The instance of this class is created separately in each of the live Excel instances.
/// </summary>
internal partial class AddinManager : ObroVik.AddIns.Common.IModule, ObroVik.AddIns.Common.XL.IEnableButtons {
  #region ctor
  /// <summary>
  /// Replaced by every ShowWizard call that passes the launch conditions; SelectRange reads it, so
  /// it must be set before a selection event arrives.
  /// </summary>
  private MtwWizard wizard;
  /// <summary>
  /// Guards GetRibbonGroup so the ribbon button is added at most once, even if ribbon callbacks run
  /// again.
  /// </summary>
  private bool ribbonCreated = false;

    private string xlStartAddress = String.Empty;
    /// <summary>
    /// Passed to AdxThreadInfoCheck in RunWizard; the constructor sets it to false, so only this
    /// default of true is overridden there.
    /// </summary>
    private bool isCollection = true;

  #endregion ctor

  #region Excel event handlers
  /// <summary>
  /// Add-in Express Add-in Module finalizing event handler.
  /// </summary>
  /// <param name="sender">Event sources.</param>
  /// <param name="e">Event arguments.</param>
  private void OnAddinFinalize(object sender, System.EventArgs e)
  {
  }

  #endregion Excel event handlers

  public static void ShowMarketingNoticeIfNeeded()
  {
    MarketingUtils.ShowMarketingNoticeIfNeeded(Consts.GetThreadInfoProperties());
  }

  private void OnAddinStartupComplete(object sender, System.EventArgs e)
  {
    _Application excelApp = this.module.HostApplication as _Application;
    bool IsUserControl = excelApp != null ? excelApp.UserControl : false;


  }

    /// <summary>
    /// Runs the wizard only for Ctrl+Shift+M and then sets Handled; any other key combination is
    /// left untouched, including Ctrl+M without Shift.
    /// </summary>
    private void OnKeyDown(object sender, ADXKeyDownEventArgs e)
    {
      if (e.Ctrl && e.Shift && e.VirtualKey == (WinAPI.VirtualKeys.VK_M))
      {
          this.RunWizard();
          e.Handled = true;
      }
    }

    #region event handling

    /// <summary>
    /// Shared by the main command bar button and the popup button, so both start the same wizard
    /// flow.
    /// </summary>
    private void commandBarButton_Click(object sender)
    {
        this.RunWizard();
    }
    #endregion event handling

    /// <summary>
    /// Subscribed to SelectionManager.ShowSelection in ShowWizard; forwards the address to the
    /// wizard's active tab and does nothing when no tab is active.
    /// </summary>
    internal void SelectRange(string address, bool cancel)
    {
        if (wizard.ActiveTab != null)
        {
            wizard.ActiveTab.SetRangeAddress(address);
        }
    }

   
    private void RunWizard()
    {
     

        // Icons are set first so that the warning below, and any later message, shows the product
        // icon.
        ObroVik.AddIns.Common.Messages.MessageIcon = AddinImages.merge_tables_all_16_64;
      ObroVik.AddIns.Common.Messages.ProductIcon = AddinImages.merge_tables_all_16_64;

      // When no supported Excel version is detected, shows a warning built from the product name
      // and this assembly's version, then returns before any thread-info check.
      if (adxExcelUtils.Application.appVersion == ExcelVersion.xlNotInstalled)
      {
          System.Reflection.Assembly execAssembly = System.Reflection.Assembly.GetExecutingAssembly();
          string ver = execAssembly.GetName().Version.ToString();
          ObroVik.AddIns.Common.Messages.ShowWarning(string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, XLMergeTables.Localization.strings.ProductName, ver), XLMergeTables.Localization.strings.ProductNameShort);
          return;
      }

      AdxThreadInfoCheck check = new AdxThreadInfoCheck(this.isCollection);

      // The wizard opens only when the check returns true; a false result ends the command
      // silently here.
      if (check.Execute(Consts.GetThreadInfoProperties()))
      {
        this.ShowWizard();
      }
    }

    /// <summary>
    /// Acts only when the module started in first-start mode; the About form and help page appear
    /// only if the user did not cancel the thread-info check.
    /// </summary>
    private void ShowHelpAbout()
    {
        if (this.module.StartMode == ADXStartMode.smFirstStart)
        {
            // The using block keeps info alive through both the About form and the help call, then
            // disposes it.
            using (AdxThreadInfo info = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                AdxThreadInfoCheck check = new AdxThreadInfoCheck(false);
                bool canceled;
                check.Execute(info, out canceled);
                if (!canceled)
                {
                    info.ShowAboutForm(true);
                    adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, adxExcelUtils.Application.HelpUrlOfficeVersion);
                }
            }
        }
    }

    private void ShowWizard()
    {
        // The singleton gets the Excel application before the launch checks; the finally block
        // below disposes it only on the path that reaches the wizard run.
        ActionProcess.Instance.ExcelApp = module.HostApplication as Microsoft.Office.Interop.Excel._Application;
                

        // All three conditions must together yield Success; any other result returns before a
        // wizard is created or a window is looked up.
        if (LaunchConditions.Check(Localization.strings.ProductNameShort, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.HasValidTable, LaunchConditions.lcKind.HasHeader, LaunchConditions.lcKind.SingleInstance }) != LaunchConditions.CheckResult.Success)
        {
            return;
        }

        // A new wizard is created for each run, so the handlers below attach to this instance
        // only.
        this.wizard = new MtwWizard(this);

        // Handlers are attached before Execute, so range dialog and selection requests raised
        // during the run reach this manager.
        this.wizard.SelectionManager.ShowRangeDialog += new System.Action(this.ShowInputBox);
        this.wizard.SelectionManager.ShowSelection += new System.Action<string, bool>(this.SelectRange);

        // Owner window for the wizard: Excel's active window handle, or the process's active
        // window when that lookup returns zero.
        IntPtr activeWindow = ExcelHelper.GetActiveWindowHandle(module.HostApplication as Microsoft.Office.Interop.Excel._Application);
        if (activeWindow == IntPtr.Zero)
        {
            activeWindow = WinAPI.GetActiveWindow();
        }

        try
        {
            // A true result from CheckIsProtected skips the wizard entirely, and the finally block
            // still runs.
            if (!ActionProcess.Instance.CheckIsProtected())
            {
                this.wizard.Execute(activeWindow);
            }
        }
        finally
        {
            // Runs even if the wizard throws, so ActionProcess is disposed after every attempted
            // run.
            ActionProcess.Instance.Dispose();
        }
    }

    ///////////
    /////////// Ribbon Designer
    ///////////

    public void GetRibbonTab(ADXRibbonTab tab)
    {
        this.ribbonTab = tab;
          // The group is created in the tab's own container and added to the tab before it is
          // configured.
          this.ribbonGroup = new ADXRibbonGroup(tab.Container);

      //
      // RibbonTab
      //
      tab.Controls.Add(this.ribbonGroup);

      //
      // Ribbon Group - RibbonGroup
      //
      this.ribbonGroup.Visible = true;
      this.ribbonGroup.Caption = Localization.ui.ribbonGroupCaption;
      this.ribbonGroup.Shared = true;
      // This Id must match the check in GetRibbonGroup; if the two differ, the group is built
      // without a button.
      this.ribbonGroup.Id = "TabIxnenex.GroupMerge";
      this.ribbonGroup.Glyph = AddinImages.merge_group;
      this.ribbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.ribbonGroup.Ribbons = ADXRibbons.msrExcelWorkbook;
      
      // The button is added to the new group straight away instead of waiting for a separate group
      // callback.
      this.GetRibbonGroup(this.ribbonGroup);
    }

    public void GetRibbonGroup(ADXRibbonGroup group)
    {
        if (!ribbonCreated)
        {
            // Groups that are null or carry another Id are ignored and leave ribbonCreated false,
            // so a later matching call can still add the button.
            if (null != group && group.Id == "TabIxnenex.GroupMerge")
            {
                this.ribbonButton = new ObroVik.MSO.ADXRibbonButton(this.module.GetContainer());
                //
                // Group 1 Items
                //
                group.Controls.Add(this.ribbonButton);

                //
                // Ribbon Button - MergeTablesButton
                //
                this.ribbonButton.Caption = Localization.ui.ribbonButtonCaption;
                this.ribbonButton.Visible = true;
                this.ribbonButton.Id = "TabIxnenex.GroupMerge.MergeTwoTables";
                this.ribbonButton.Size = ObroVik.MSO.ADXRibbonXControlSize.Large;
                this.ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
                this.ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
                this.ribbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                this.ribbonButton.Glyph = AddinImages.merge_tables_all_16_64;
                this.ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                // A ribbon click goes through RunWizard, the same path as the shortcut and the
                // command bar buttons.
                this.ribbonButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(this.ribbonButton_OnClick);

                // Set only after the button is fully built and wired, so a skipped call above
                // never blocks a later one.
                ribbonCreated = true;
            }
        }
    }

    #region Ribbon Events

    private void ribbonButton_OnClick(object sender, ObroVik.MSO.IRibbonControl control, bool pressed)
    {
        this.RunWizard();
    }
    #endregion Ribbon Events

    ///////////
    /////////// CommandBar Designer legacy
    ///////////

    public void GetCommandBar(ObroVik.MSO.ADXCommandBar bar)
    {
      // Legacy command bar button, created in the module's container like the ribbon button.
      this.commandBarButton = new ObroVik.MSO.ADXCommandBarButton(this.module.GetContainer());
      bar.Controls.Add(this.commandBarButton);

      this.commandBarButton.Caption = Localization.ui.commandBarButtonCaption;
      // Each command bar button gets its own fixed tag; the popup button uses a different one.
      this.commandBarButton.ControlTag = "bc587073-3eb6-4ec1-bc5d-cf4432707c6e";
      this.commandBarButton.ImageList = this.ImageList16;
      // Index 0 refers to the only image that ImageList16 adds.
      this.commandBarButton.Image = 0;
      this.commandBarButton.TooltipText = Localization.ui.commandBarButtonTooltipText;
      this.commandBarButton.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.commandBarButton.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;

      this.commandBarButton.Click += new ObroVik.MSO.ADXClick_EventHandler(this.commandBarButton_Click);
    }

    public void GetCommandBarQuickTools(ObroVik.MSO.ADXCommandBar bar)
    {
    }

    public void GetCommandBarPopup(ObroVik.MSO.ADXCommandBarPopup popup)
    {
      this.commandBarPopupButton = new ObroVik.MSO.ADXCommandBarButton(this.module.GetContainer());
      popup.Controls.Add(this.commandBarPopupButton);

      this.commandBarPopupButton.Caption = Localization.ui.commandBarPopupButtonCaption;
      this.commandBarPopupButton.ControlTag = "D2140EA7-52FA-406F-A766-FE877CE01533";
      this.commandBarPopupButton.ImageList = this.ImageList16;
      this.commandBarPopupButton.Image = 0;
      this.commandBarPopupButton.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.commandBarPopupButton.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonAutomatic;

      // Reuses the main button's click handler, so the popup entry behaves the same.
      this.commandBarPopupButton.Click += new ObroVik.MSO.ADXClick_EventHandler(this.commandBarButton_Click);
    }
    #region Private fields used by the ribbon designer

      /// <summary>
      /// Exposes the Excel application events that the constructor takes from the main module.
      /// </summary>
      internal ObroVik.MSO.ADXExcelAppEvents Events
      {
          get { return this.events; }
      }

    private ObroVik.MSO.ADXRibbonButton ribbonButton;
        private ObroVik.MSO.ADXRibbonGroup ribbonGroup;
        private ObroVik.MSO.ADXRibbonTab ribbonTab;

    private ObroVik.MSO.ADXCommandBarButton commandBarButton;
    private ObroVik.MSO.ADXCommandBarButton commandBarPopupButton;
    private ImageList imageList16;

    
    /// <summary>
    /// Built lazily on first access as a 16x16, 8-bit list holding one image at index 0; later
    /// calls return the same instance.
    /// </summary>
    internal ImageList ImageList16
      {
          get
          {
              if (this.imageList16 == null)
              {
                  this.imageList16 = new System.Windows.Forms.ImageList(this.module.GetContainer());
                  this.imageList16.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
                  this.imageList16.ImageSize = new System.Drawing.Size(16, 16);
                  this.imageList16.TransparentColor = Color.Transparent;
                  this.imageList16.Images.Add(AddinImages.merge_tables_all_16_64);
              }
              return this.imageList16;
          }
      }
      #endregion
  }
}
