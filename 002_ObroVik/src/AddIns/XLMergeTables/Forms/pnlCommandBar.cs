/*
 * Footer toolbar of the merge wizard with About, Help, Support and Activation buttons, plus an
 * Options button that stays hidden. The buttons hand their work to the owning wizard or to a
 * thread-info object. The Activation button is shown until the add-in is both registered and
 * activated.
 */
namespace ObroVik.AddIns.XLMergeTables.Forms {
    public class pnlCommandBar : DevExpress.XtraEditors.XtraUserControl {
        private mtwWizard owner;
        private System.ComponentModel.IContainer components;
        public DevExpress.XtraBars.BarManager addinBarManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem btnAbout;
        private DevExpress.XtraBars.BarButtonItem btnHelp;
        private DevExpress.XtraBars.BarButtonItem btnSupport;
        private DevExpress.XtraBars.BarButtonItem btnOptions;
        private DevExpress.XtraBars.BarButtonItem btnReg;
        private DevExpress.XtraBars.StandaloneBarDockControl footerBarDockControl;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        /// <summary>
        /// The wizard is passed as object and cast to mtwWizard; any other type throws an invalid
        /// cast exception.
        /// </summary>
        internal pnlCommandBar(object wizard, ThreadInfo info) {
            owner = (mtwWizard)wizard;
            InitializeComponent();

            UpdateState(info);
            ApplyDefaultSkinStyle();
        }

        internal void UpdateState(ThreadInfo info) {
            // Activation stays visible unless both flags are set, so a registered but not yet
            // activated copy still shows it.
            if ((info.RegisteredVersion && info.ActivatedVersion)) {
                this.btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
            else
                this.btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

        }

        internal void ApplyDefaultSkinStyle() {
            // Applies the wizard bar appearance only when the default look-and-feel uses the skin
            // named here; other skins keep the designer look.
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL") Common.XL.adxSkinXL.MetroSkin.ApplyWizardBarManagerApperance(this.addinBarManager);
        }        

        private void ApplyMetroSkinStyle() {
            Common.XL.adxSkinXL.MetroSkin.ApplyWizardBarManagerApperance(this.addinBarManager);
        }

        private void btnAbout_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // After the About form closes, registration state is read again so this bar and the
            // wizard's info panels are brought up to date.
            using(AdxThreadInfo info = new AdxThreadInfo()) {
                info.ShowAboutForm(false, owner.pcMain.SelectedTabPage);
                this.UpdateState(new ThreadInfo(info));
                owner.UpdateInfoPanelsState(info);
            }
        }

        private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            owner.ShowHelp(); 
        }

        private void btnSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Starts the target returned by GenerateSupportMail through the shell, so the system's
            // default handler opens it.
            using(AdxThreadInfo info = new AdxThreadInfo())
                System.Diagnostics.Process.Start(info.GenerateSupportMail());
        }

        private void btnReg_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
           owner.ActivateProduct();  
        }
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pnlCommandBar));
            this.addinBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnAbout = new DevExpress.XtraBars.BarButtonItem();
            this.btnHelp = new DevExpress.XtraBars.BarButtonItem();
            this.btnSupport = new DevExpress.XtraBars.BarButtonItem();
            this.btnOptions = new DevExpress.XtraBars.BarButtonItem();
            this.btnReg = new DevExpress.XtraBars.BarButtonItem();
            this.footerBarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).BeginInit();
            this.SuspendLayout();
            // 
            // addinBarManager
            // 
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.addinBarManager.DockControls.Add(this.footerBarDockControl);
            this.addinBarManager.DockControls.Add(this.barDockControlBottom);
            this.addinBarManager.DockControls.Add(this.barDockControlLeft);
            this.addinBarManager.DockControls.Add(this.barDockControlRight);
            this.addinBarManager.Form = this;
            this.addinBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnHelp,
            this.btnAbout,
            this.btnSupport,
            this.btnOptions,
            this.barButtonItem5,
            this.btnReg});
            this.addinBarManager.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(348, 348);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
             new DevExpress.XtraBars.LinkPersistInfo(this.btnAbout),
             new DevExpress.XtraBars.LinkPersistInfo(this.btnHelp),
             new DevExpress.XtraBars.LinkPersistInfo(this.btnSupport),
             new DevExpress.XtraBars.LinkPersistInfo(this.btnOptions),
             new DevExpress.XtraBars.LinkPersistInfo(this.btnReg)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar1.Text = "Tools";
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = ((System.Drawing.Image)(resources.GetObject("btnAbout.Glyph")));
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = ((System.Drawing.Image)(resources.GetObject("btnHelp.Glyph")));
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSupport
            // 
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = ((System.Drawing.Image)(resources.GetObject("btnSupport.Glyph")));
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSupport_ItemClick);
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = ((System.Drawing.Image)(resources.GetObject("btnOptions.Glyph")));
            this.btnOptions.Hint = "Change the add-in\'s settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // btnReg
            // 
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = ((System.Drawing.Image)(resources.GetObject("btnReg.Glyph")));
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.btnReg.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReg_ItemClick);
            // 
            // footerBarDockControl
            // 
            this.footerBarDockControl.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.CausesValidation = false;
            this.footerBarDockControl.Location = new System.Drawing.Point(25, 14);
            this.footerBarDockControl.MinimumSize = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new System.Drawing.Size(133, 26);
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 54);
            this.barDockControlBottom.Size = new System.Drawing.Size(176, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 54);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(176, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 54);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // pnlCommandBar
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.footerBarDockControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Name = "pnlCommandBar";
            this.Size = new System.Drawing.Size(176, 54);
            ((System.ComponentModel.ISupportInitialize)(this.addinBarManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion


    }
}
