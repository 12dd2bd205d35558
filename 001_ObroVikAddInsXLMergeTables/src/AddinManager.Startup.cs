/*
 * Builds the add-in manager from the main module and controls its ribbon state. The constructor
 * sets one culture on every resource class and registers with EnableButtonsManager. It takes the
 * module and its events, subscribes the lifecycle handlers and registers the skin assembly.
 * EnableButtons toggles the ribbon, and DoFirstStart shows the About form and then clears the
 * first-start option.
 */
using System.ComponentModel;
using System.Windows.Forms;
using ObroVik.MSO;
namespace ObroVik.AddIns.XLMergeTables
{
  partial class AddinManager
  {
    internal ObroVik.MSO.ADXAddinModule module;
    private ObroVik.MSO.ADXExcelAppEvents events;

    #region ObroVik MSO Designer generated code

    internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule) : base()
    {
      // All three localization classes get the add-in culture before any UI reads their strings.
      ObroVik.AddIns.XLMergeTables.Localization.strings.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
      ObroVik.AddIns.XLMergeTables.Localization.messages.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;
      ObroVik.AddIns.XLMergeTables.Localization.ui.Culture = ObroVik.AddIns.Common.adxAddinUtils.AddinCulture;

      ObroVik.AddIns.Common.XL.EnableButtonsManager.InitializeManager(mainModule);
      // Registration lets EnableButtonsManager call EnableButtons, which turns the ribbon on or
      // off.
      ObroVik.AddIns.Common.XL.EnableButtonsManager.Add(this);
      this.events = mainModule.GetEvents();
      //
      // ObroVik MSO ADXAddinModule
      //
      this.module = mainModule.Instance;
      this.module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinInitialize);
      this.module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinFinalize);
      this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.OnAddinStartupComplete);
      // Overrides the field's default of true, so RunWizard passes false to its thread-info check.
      this.isCollection = false;

      this.module.HandleShortcuts = true;
      //
      // Init Skin
      //
      DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.ABSkin2015).Assembly);
    }

    void ObroVik.AddIns.Common.XL.IEnableButtons.EnableButtons(bool enable)
    {
      this.EnableRibbon(enable);
    }

    /// <summary>
    /// Enabling makes the tab, group and button visible and enables the button; disabling only
    /// disables the button and leaves visibility as it was. Null members are skipped.
    /// </summary>
    private void EnableRibbon(bool enabled)
    {
      if (enabled)
      {
        if (ribbonTab != null)
        {
            ribbonTab.Visible = true;
        }
        if (ribbonGroup != null)
        {
            ribbonGroup.Visible = true;
        }
        if (ribbonButton != null)
        {
            ribbonButton.Visible = true;
        }
      }

      if (ribbonButton != null)
      {
          ribbonButton.Enabled = enabled;
      }
    }

    private void DoFirstStart()
    {
      try
      {
        using (ObroVik.AddIns.Common.AdxThreadInfo info = new ObroVik.AddIns.Common.AdxThreadInfo(Consts.GetThreadInfoProperties()))
        {
          if (info != null)
            info.ShowAboutForm(false);
        }
      }
      finally
      {
        // The flag is cleared even if showing the About form throws.
        Options.Instance.FirstStart = false;
      }
    }

    #endregion

    internal void ShowInvitation(ObroVik.AddIns.Common.AdxThreadInfo info)
    {
    }

  }
}
