using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    /// <summary>
    /// The Merge Tables Wizard for Microsoft Excel - welcome page: the licence state, the buy and
    /// activate buttons, the home page and support links and the version.
    /// </summary>
    public partial class tsWelcome : DevExpress.XtraEditors.XtraUserControl
    {
        private mtwWizard owner;

        /// <summary>
        /// Expects the mtwWizard that owns this page and the licence state it was opened with.
        /// </summary>
        internal tsWelcome(Object wizard, ThreadInfo info)
        {
            InitializeComponent();
            if (wizard is mtwWizard)
            {
                owner = (mtwWizard)wizard;
            }

            this.SuspendLayout();

            this.Dock = DockStyle.Fill;
            var icon = owner.GetResource("$this.Icon") as System.Drawing.Icon;
            if (icon != null)
                WelcomeTitleImage.Image = icon.ToBitmap();

            lblVersion.Text = Consts.ProductVersion.ToString();
            lblHomePage.Links[0].LinkData = Consts.ProductHomePage;

            UpdateState(info);
            ApplyDefaultSkinStyle();

            this.ResumeLayout();
        }

        internal void ApplyDefaultSkinStyle()
        {
            // The Metro styling is applied only when the default skin has exactly this name. Other
            // skins keep the designer look.
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
                this.ApplyMetroSkinStyle();
        }

        private void ApplyMetroSkinStyle()
        {
            Common.XL.adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
            this.BackColor = this.WelcomeMainPanel.BackColor;
        }

        /// <summary>
        /// Shows the licence state: the licensee and licence number of a registered and activated
        /// copy, otherwise the trial days left (red from 5 days down) or the expired trial, with
        /// the buy and activate buttons. The wizard hides Next when the trial has expired, so the
        /// "Next" hint goes with it.
        /// </summary>
        internal void UpdateState(ThreadInfo info)
        {
            bool activated = info.RegisteredVersion && info.ActivatedVersion;
            if (activated)
            {
                lblRegInfo2.Text = info.InfRec;
                lblRegInfo4.Text = info.DataPtr;
            }
            else if (info.TrialDays >= 1)
            {
                WelcomeTrialInfoLabel.Text = string.Format("Fully functional trial version: {0} days left", info.TrialDays);
                if (info.TrialDays <= 5)
                    WelcomeTrialInfoLabel.Appearance.ForeColor = Color.Red;
            }
            else
            {
                WelcomeTrialInfoLabel.Text = "Your trial period has expired.";
                WelcomeTrialInfoLabel.Appearance.Font = new Font(WelcomeTrialInfoLabel.Appearance.Font, FontStyle.Bold);
                WelcomeTrialInfoLabel.Appearance.ForeColor = Color.Red;
            }
            WelcomeClickNextButtonLabel.Visible = activated || info.TrialDays >= 1;
            pnlRegistrationInfo.Visible = activated;
            pnlTrialInfo.Visible = !activated;

            // The support request names the add-in and its version with the licence suffix
            // ("T" trial, "R" registered).
            lblSupportPage.Links[0].LinkData = String.Format(Consts.SupportWebsiteRequestURI,
                Uri.EscapeDataString(Consts.SupportProductNameInternal),
                Uri.EscapeDataString(Consts.ProductVersion.ToString() + Consts.RegSuffixes[activated]));
        }

        private void lblHomePage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A link without data does nothing.
            if (e.Link.LinkData != null)
                System.Diagnostics.Process.Start((string)e.Link.LinkData);
        }

        private void btnBuyNow_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Consts.ProductBuyPage);
        }

        private void btnEnterCode_Click(object sender, EventArgs e)
        {
            // The wizard shows the activation dialog, then re-reads the licence state and calls
            // UpdateState with it.
            owner.ActivateProduct();
        }
    }
}
