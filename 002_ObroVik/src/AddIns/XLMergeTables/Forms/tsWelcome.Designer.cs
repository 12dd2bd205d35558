namespace ObroVik.AddIns.XLMergeTables.Forms
{
    partial class tsWelcome
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel WelcomeTitlePanel;
        private DevExpress.XtraEditors.LabelControl WelcomeTitleLabel;
        private System.Windows.Forms.PictureBox WelcomeTitleImage;
        private DevExpress.XtraEditors.PanelControl WelcomeMainPanel;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraEditors.LabelControl WelcomeHomePageCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeVersionCaption;
        private DevExpress.XtraEditors.LabelControl WelcomeSupportPageCaption;
        private System.Windows.Forms.LinkLabel lblSupportPage;
        private System.Windows.Forms.LinkLabel lblHomePage;
        private DevExpress.XtraEditors.PanelControl pnlRegistrationInfo;
        private DevExpress.XtraEditors.LabelControl lblRegInfo4;
        private DevExpress.XtraEditors.LabelControl WelcomeLicenseNoCaption;
        private DevExpress.XtraEditors.LabelControl lblRegInfo2;
        private DevExpress.XtraEditors.LabelControl WelcomeLicensedToCaption;
        private DevExpress.XtraEditors.PanelControl pnlTrialInfo;
        private DevExpress.XtraEditors.LabelControl WelcomeClickNextButtonLabel;
        private DevExpress.XtraEditors.LabelControl WelcomeTrialInfoLabel;
        private DevExpress.XtraEditors.SimpleButton WelcomeEnterCodeButton;
        private DevExpress.XtraEditors.SimpleButton WelcomeBuyNowButton;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            WelcomeTitlePanel = new System.Windows.Forms.Panel();
            WelcomeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            WelcomeTitleImage = new System.Windows.Forms.PictureBox();
            WelcomeMainPanel = new DevExpress.XtraEditors.PanelControl();
            lblVersion = new DevExpress.XtraEditors.LabelControl();
            WelcomeHomePageCaption = new DevExpress.XtraEditors.LabelControl();
            WelcomeVersionCaption = new DevExpress.XtraEditors.LabelControl();
            WelcomeSupportPageCaption = new DevExpress.XtraEditors.LabelControl();
            lblSupportPage = new System.Windows.Forms.LinkLabel();
            lblHomePage = new System.Windows.Forms.LinkLabel();
            pnlRegistrationInfo = new DevExpress.XtraEditors.PanelControl();
            lblRegInfo4 = new DevExpress.XtraEditors.LabelControl();
            WelcomeLicenseNoCaption = new DevExpress.XtraEditors.LabelControl();
            lblRegInfo2 = new DevExpress.XtraEditors.LabelControl();
            WelcomeLicensedToCaption = new DevExpress.XtraEditors.LabelControl();
            pnlTrialInfo = new DevExpress.XtraEditors.PanelControl();
            WelcomeClickNextButtonLabel = new DevExpress.XtraEditors.LabelControl();
            WelcomeTrialInfoLabel = new DevExpress.XtraEditors.LabelControl();
            WelcomeEnterCodeButton = new DevExpress.XtraEditors.SimpleButton();
            WelcomeBuyNowButton = new DevExpress.XtraEditors.SimpleButton();
            WelcomeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(WelcomeTitleImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(WelcomeMainPanel)).BeginInit();
            WelcomeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pnlRegistrationInfo)).BeginInit();
            pnlRegistrationInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pnlTrialInfo)).BeginInit();
            pnlTrialInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // WelcomeTitlePanel
            // 
            WelcomeTitlePanel.Controls.Add(WelcomeTitleLabel);
            WelcomeTitlePanel.Controls.Add(WelcomeTitleImage);
            WelcomeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            WelcomeTitlePanel.Location = new System.Drawing.Point(0, 0);
            WelcomeTitlePanel.Name = "WelcomeTitlePanel";
            WelcomeTitlePanel.Size = new System.Drawing.Size(427, 60);
            WelcomeTitlePanel.TabIndex = 7;
            // 
            // WelcomeTitleLabel
            // 
            WelcomeTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            WelcomeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            WelcomeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            WelcomeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            WelcomeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            WelcomeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            WelcomeTitleLabel.Location = new System.Drawing.Point(0, 0);
            WelcomeTitleLabel.Name = "WelcomeTitleLabel";
            WelcomeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            WelcomeTitleLabel.Size = new System.Drawing.Size(367, 60);
            WelcomeTitleLabel.TabIndex = 1;
            WelcomeTitleLabel.Text = "Merge Tables Wizard for Excel";
            // 
            // WelcomeTitleImage
            // 
            WelcomeTitleImage.BackColor = System.Drawing.Color.Transparent;
            WelcomeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            WelcomeTitleImage.Location = new System.Drawing.Point(367, 0);
            WelcomeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            WelcomeTitleImage.Name = "WelcomeTitleImage";
            WelcomeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            WelcomeTitleImage.Size = new System.Drawing.Size(60, 60);
            WelcomeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            WelcomeTitleImage.TabIndex = 4;
            WelcomeTitleImage.TabStop = false;
            // 
            // WelcomeMainPanel
            // 
            WelcomeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            WelcomeMainPanel.Controls.Add(lblVersion);
            WelcomeMainPanel.Controls.Add(WelcomeHomePageCaption);
            WelcomeMainPanel.Controls.Add(WelcomeVersionCaption);
            WelcomeMainPanel.Controls.Add(WelcomeSupportPageCaption);
            WelcomeMainPanel.Controls.Add(lblSupportPage);
            WelcomeMainPanel.Controls.Add(lblHomePage);
            WelcomeMainPanel.Controls.Add(pnlRegistrationInfo);
            WelcomeMainPanel.Controls.Add(pnlTrialInfo);
            WelcomeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            WelcomeMainPanel.Location = new System.Drawing.Point(0, 60);
            WelcomeMainPanel.Name = "WelcomeMainPanel";
            WelcomeMainPanel.Size = new System.Drawing.Size(427, 307);
            WelcomeMainPanel.TabIndex = 1;
            // 
            // lblVersion
            // 
            lblVersion.Location = new System.Drawing.Point(80, 281);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new System.Drawing.Size(16, 13);
            lblVersion.TabIndex = 8;
            lblVersion.Text = "3.0";
            // 
            // WelcomeHomePageCaption
            // 
            WelcomeHomePageCaption.Location = new System.Drawing.Point(16, 246);
            WelcomeHomePageCaption.Name = "WelcomeHomePageCaption";
            WelcomeHomePageCaption.Size = new System.Drawing.Size(55, 13);
            WelcomeHomePageCaption.TabIndex = 7;
            WelcomeHomePageCaption.Text = "Homepage:";
            // 
            // WelcomeVersionCaption
            // 
            WelcomeVersionCaption.Location = new System.Drawing.Point(16, 281);
            WelcomeVersionCaption.Name = "WelcomeVersionCaption";
            WelcomeVersionCaption.Size = new System.Drawing.Size(39, 13);
            WelcomeVersionCaption.TabIndex = 6;
            WelcomeVersionCaption.Text = "Version:";
            // 
            // WelcomeSupportPageCaption
            // 
            WelcomeSupportPageCaption.Location = new System.Drawing.Point(16, 263);
            WelcomeSupportPageCaption.Name = "WelcomeSupportPageCaption";
            WelcomeSupportPageCaption.Size = new System.Drawing.Size(42, 13);
            WelcomeSupportPageCaption.TabIndex = 5;
            WelcomeSupportPageCaption.Text = "Support:";
            // 
            // lblSupportPage
            // 
            lblSupportPage.AutoSize = true;
            lblSupportPage.BackColor = System.Drawing.Color.Transparent;
            lblSupportPage.Location = new System.Drawing.Point(77, 263);
            lblSupportPage.Name = "lblSupportPage";
            lblSupportPage.Size = new System.Drawing.Size(172, 13);
            lblSupportPage.TabIndex = 3;
            lblSupportPage.TabStop = true;
            lblSupportPage.Text = "http://www.ixnenex.example/support/";
            lblSupportPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lblHomePage_LinkClicked);
            // 
            // lblHomePage
            // 
            lblHomePage.AutoSize = true;
            lblHomePage.BackColor = System.Drawing.Color.Transparent;
            lblHomePage.Location = new System.Drawing.Point(77, 246);
            lblHomePage.Name = "lblHomePage";
            lblHomePage.Size = new System.Drawing.Size(127, 13);
            lblHomePage.TabIndex = 2;
            lblHomePage.TabStop = true;
            lblHomePage.Text = "http://www.ixnenex.example";
            lblHomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lblHomePage_LinkClicked);
            // 
            // pnlRegistrationInfo
            // 
            pnlRegistrationInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlRegistrationInfo.Controls.Add(lblRegInfo4);
            pnlRegistrationInfo.Controls.Add(WelcomeLicenseNoCaption);
            pnlRegistrationInfo.Controls.Add(lblRegInfo2);
            pnlRegistrationInfo.Controls.Add(WelcomeLicensedToCaption);
            pnlRegistrationInfo.Location = new System.Drawing.Point(0, 114);
            pnlRegistrationInfo.Name = "pnlRegistrationInfo";
            pnlRegistrationInfo.Size = new System.Drawing.Size(319, 90);
            pnlRegistrationInfo.TabIndex = 9;
            pnlRegistrationInfo.Visible = false;
            // 
            // lblRegInfo4
            // 
            lblRegInfo4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            lblRegInfo4.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblRegInfo4.Location = new System.Drawing.Point(16, 66);
            lblRegInfo4.Name = "lblRegInfo4";
            lblRegInfo4.Size = new System.Drawing.Size(91, 13);
            lblRegInfo4.TabIndex = 3;
            lblRegInfo4.Text = "0000000000000";
            // 
            // WelcomeLicenseNoCaption
            // 
            WelcomeLicenseNoCaption.Location = new System.Drawing.Point(16, 50);
            WelcomeLicenseNoCaption.Name = "WelcomeLicenseNoCaption";
            WelcomeLicenseNoCaption.Size = new System.Drawing.Size(50, 13);
            WelcomeLicenseNoCaption.TabIndex = 2;
            WelcomeLicenseNoCaption.Text = "License #:";
            // 
            // lblRegInfo2
            // 
            lblRegInfo2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            lblRegInfo2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            lblRegInfo2.Location = new System.Drawing.Point(16, 26);
            lblRegInfo2.Name = "lblRegInfo2";
            lblRegInfo2.Size = new System.Drawing.Size(84, 13);
            lblRegInfo2.TabIndex = 1;
            lblRegInfo2.Text = "UNREGISTERED";
            // 
            // WelcomeLicensedToCaption
            // 
            WelcomeLicensedToCaption.Location = new System.Drawing.Point(16, 10);
            WelcomeLicensedToCaption.Name = "WelcomeLicensedToCaption";
            WelcomeLicensedToCaption.Size = new System.Drawing.Size(127, 13);
            WelcomeLicensedToCaption.TabIndex = 0;
            WelcomeLicensedToCaption.Text = "This product is licensed to:";
            // 
            // pnlTrialInfo
            // 
            pnlTrialInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlTrialInfo.Controls.Add(WelcomeClickNextButtonLabel);
            pnlTrialInfo.Controls.Add(WelcomeTrialInfoLabel);
            pnlTrialInfo.Controls.Add(WelcomeEnterCodeButton);
            pnlTrialInfo.Controls.Add(WelcomeBuyNowButton);
            pnlTrialInfo.Location = new System.Drawing.Point(0, 114);
            pnlTrialInfo.Name = "pnlTrialInfo";
            pnlTrialInfo.Size = new System.Drawing.Size(319, 90);
            pnlTrialInfo.TabIndex = 10;
            pnlTrialInfo.Visible = false;
            // 
            // WelcomeClickNextButtonLabel
            // 
            WelcomeClickNextButtonLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            WelcomeClickNextButtonLabel.Location = new System.Drawing.Point(16, 38);
            WelcomeClickNextButtonLabel.Name = "WelcomeClickNextButtonLabel";
            WelcomeClickNextButtonLabel.Size = new System.Drawing.Size(193, 13);
            WelcomeClickNextButtonLabel.TabIndex = 3;
            WelcomeClickNextButtonLabel.Text = "Click on the \"Next\" button to start";
            // 
            // WelcomeTrialInfoLabel
            // 
            WelcomeTrialInfoLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 10F);
            WelcomeTrialInfoLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            WelcomeTrialInfoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            WelcomeTrialInfoLabel.Location = new System.Drawing.Point(16, 17);
            WelcomeTrialInfoLabel.Name = "WelcomeTrialInfoLabel";
            WelcomeTrialInfoLabel.Size = new System.Drawing.Size(228, 16);
            WelcomeTrialInfoLabel.TabIndex = 2;
            WelcomeTrialInfoLabel.Text = "Fully Functional trial version: X days left";
            // 
            // WelcomeEnterCodeButton
            // 
            WelcomeEnterCodeButton.Location = new System.Drawing.Point(165, 62);
            WelcomeEnterCodeButton.Name = "WelcomeEnterCodeButton";
            WelcomeEnterCodeButton.Size = new System.Drawing.Size(120, 25);
            WelcomeEnterCodeButton.TabIndex = 1;
            WelcomeEnterCodeButton.Text = "Acti&vate the add-in...";
            WelcomeEnterCodeButton.Click += new System.EventHandler(btnEnterCode_Click);
            // 
            // WelcomeBuyNowButton
            // 
            WelcomeBuyNowButton.Location = new System.Drawing.Point(16, 62);
            WelcomeBuyNowButton.Name = "WelcomeBuyNowButton";
            WelcomeBuyNowButton.Size = new System.Drawing.Size(120, 25);
            WelcomeBuyNowButton.TabIndex = 0;
            WelcomeBuyNowButton.Text = "&Buy now";
            WelcomeBuyNowButton.Click += new System.EventHandler(btnBuyNow_Click);
            // 
            // tsWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(WelcomeMainPanel);
            this.Controls.Add(WelcomeTitlePanel);
            this.Name = "tsWelcome";
            this.Size = new System.Drawing.Size(427, 367);
            WelcomeTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(WelcomeTitleImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(WelcomeMainPanel)).EndInit();
            WelcomeMainPanel.ResumeLayout(false);
            WelcomeMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pnlRegistrationInfo)).EndInit();
            pnlRegistrationInfo.ResumeLayout(false);
            pnlRegistrationInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pnlTrialInfo)).EndInit();
            pnlTrialInfo.ResumeLayout(false);
            pnlTrialInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
