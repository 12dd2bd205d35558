// Stand-in for the maker's library about / trial / activation form: shows the product, its
// version and its licence state (not registered, not activated, no trial days left) and takes an
// activation code, which is always refused with the product's message.
using System;
using System.Drawing;
using System.Windows.Forms;
using TL = ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common
{
    public class LicenseForm : Form
    {
        private readonly AdxThreadInfo info;

        public LicenseForm(AdxThreadInfo info, bool trial)
        {
            this.info = info;
            string product = info.Properties.ProductName;
            Text = string.Format(trial ? TL.ui.TrialCaption : TL.ui.AboutCaption, product);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 210);

            Label title = new Label();
            title.Font = new Font(Font.FontFamily, 11f, FontStyle.Bold);
            title.Text = product;
            title.SetBounds(12, 12, 396, 24);

            Label version = new Label();
            version.Text = string.Format(TL.ui.VersionFormat, info.Properties.ProductVersion);
            version.SetBounds(12, 40, 396, 20);

            StatusLabel = new Label();
            StatusLabel.Text = trial ? TL.ui.LicenseNotRegistered + " " + TL.ui.TrialExpired : TL.ui.LicenseNotRegistered;
            StatusLabel.SetBounds(12, 66, 396, 48);

            Label codeLabel = new Label();
            codeLabel.Text = TL.ui.ActivationCodeLabel;
            codeLabel.SetBounds(12, 124, 110, 20);

            CodeBox = new TextBox();
            CodeBox.SetBounds(124, 121, 190, 22);

            ActivateButton = new Button();
            ActivateButton.Text = TL.ui.btnActivate;
            ActivateButton.SetBounds(322, 120, 86, 24);
            ActivateButton.Click += (sender, e) => ActivateCode();

            Button close = new Button();
            close.Text = TL.ui.btnClose;
            close.DialogResult = DialogResult.Cancel;
            close.SetBounds(322, 172, 86, 24);
            CancelButton = close;

            Controls.AddRange(new Control[] { title, version, StatusLabel, codeLabel, CodeBox, ActivateButton, close });
        }

        public Label StatusLabel { get; private set; }
        public TextBox CodeBox { get; private set; }
        public Button ActivateButton { get; private set; }

        /// <summary>What the Activate button does: checks the code typed in, which is refused
        /// with the product's message. Returns whether the product was activated.</summary>
        public bool ActivateCode()
        {
            bool activated = info.Activate(CodeBox.Text.Trim());
            if (!activated)
                Messages.ShowError(TL.messages.ActivationCodeRefused, info.Properties.ProductName);
            return activated;
        }
    }
}
