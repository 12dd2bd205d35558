/*
 * Runs a modal six-step wizard that shows one tab at a time inside tabPanel. Tabs are created on
 * first use and then cached. Next validates the current tab, picks the following one (skipping the
 * update-columns or add-columns steps when they do not apply) and records a PrevTab link that Back
 * follows. Execute centres the form over the Excel window and shows it modally. On OK it runs
 * ActionProcess and posts the completion step to the AsyncDispatcher, which the toolbar setup also
 * uses. A static field exposes the live wizard from construction until its handle is destroyed.
 */
namespace ObroVik.AddIns.XLMergeTables {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ObroVik.AddIns.Templates;
    using DevExpress.XtraBars;
    using DevExpress.Utils;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors;
    using ObroVik.AddIns.Common.Windows;
    using ObroVik.AddIns.Common;
    using ObroVik.AddIns.Common.Marketing;
    using ObroVik.AddIns.XLMergeTables.Localization;
    using ObroVik.AddIns.Common.XL;
    using AdxHelper;
    using Excel = Microsoft.Office.Interop.Excel;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class MtwWizard : FloatingForm {
        private AddinManager owner;
        /// <summary>
        /// The tab currently hosted in tabPanel. Change it only through ActiveTab, so the panel
        /// contents, the selection manager and the buttons stay in step.
        /// </summary>
        private CustomTab activeTab = null;
        /// <summary>
        /// The tab that was active when Next was pressed. After navigation, it becomes the new
        /// tab's PrevTab.
        /// </summary>
        private CustomTab prevTab = null;
        /// <summary>
        /// This field and the tab fields below are filled by their Get methods on first use and
        /// then reused, so a tab keeps its entries when the user goes Back and returns.
        /// </summary>
        private SelectFirstRangeTab selectFirstRangeTab = null;
        private SelectSecondRangeTab selectSecondRangeTab = null;
        private KeyColumnsTab keyColumnsTab = null;
        private UpdateColumnsTab updateColumnsTab = null;
        private AddColumnsTab addColumnsTab = null;
        private OptionsTab optionsTab = null;
        private pnlCommandBar toolbar = null;
        /// <summary>
        /// Set by the constructor and cleared in DestroyHandle. Instance therefore returns the most
        /// recently constructed wizard until its window handle is gone.
        /// </summary>
        private static MtwWizard instance = null;
        /// <summary>
        /// These fields hold the requested toolbar button visibility for as long as no toolbar
        /// exists. The Show...Button setters write both the field and, once it exists, the live
        /// button.
        /// </summary>
        internal BarItemVisibility showHelpButton = BarItemVisibility.Always;
        internal BarItemVisibility showActivateButton = BarItemVisibility.Never;
        internal BarItemVisibility showOptionsButton = BarItemVisibility.Never;
        internal BarItemVisibility showNoticeButton = BarItemVisibility.Never;

        /// <summary>
        /// InitializeComponent must run before ActiveTab is assigned, because the setter adds the
        /// tab to tabPanel and UpdateWizard writes to btnNext and btnBack. The first range tab also
        /// turns the selection manager on.
        /// </summary>
        internal MtwWizard(AddinManager manager) {
            this.owner = manager;
            this.AsyncDispatcher = new AsyncDispatcher();
            this.InitializeComponent();
            this.EnableDock = false;
            this.Flat = false;
            this.ActiveTab = this.GetSelectFirstRangeTab();
            this.btnBack.Text = ui.btnBackText;
            this.btnCancel.Text = ui.btnCancelText;
            instance = this;
        }

        protected override void DestroyHandle() {
            base.DestroyHandle();
            instance = null;
        }

        /// <summary>
        /// Execute calls this just before ShowDialog. Both steps are posted to the dispatcher
        /// rather than run inline: action-process and first-tab initialisation after a delay of
        /// 200, then toolbar creation after a further 150.
        /// </summary>
        private void Initialize() {
            this.AsyncDispatcher.PostCallback("MtwWizard.Initialize", (param) => {
                ActionProcess.Instance.Initialize();
                this.ActiveTab.Initialize();
                this.AsyncDispatcher.PostCallback("InitToolbar", (p) => {
                    this.GetToolbar();
                }, null, 150);
            }, null, 200);
        }

        internal AsyncDispatcher AsyncDispatcher { get; private set; }

        internal CustomTab ActiveTab {
            get {
                return this.activeTab;
            }
            set {
                // Assigning the tab that is already active does nothing, so the control is not
                // removed and re-added.
                if (this.activeTab != value) {
                    if (this.activeTab != null) {
                        this.tabPanel.Controls.Remove(this.activeTab);
                    }
                    this.activeTab = value;
                    if (this.activeTab != null) {
                        this.tabPanel.Controls.Add(this.activeTab);
                    }
                    // Range selection in the workbook is enabled only on the two range-picking
                    // steps. Every other tab disables it.
                    if (this.activeTab == this.selectFirstRangeTab || this.activeTab == this.selectSecondRangeTab) {
                        this.SelectionManager.Enabled = true;
                    } else {
                        this.SelectionManager.Enabled = false;
                    }
                    this.UpdateWizard();
                }
            }
        }

        /// <summary>
        /// Back is hidden only on step 1, and Next shows the finish label only on step 6. For ID 3,
        /// the caption is txtWizardCaption, then " - ", then CaptionStep formatted with 3 and
        /// Consts.WizardStepsCount (6). An ID outside 1–6 leaves Back's visibility unchanged.
        /// </summary>
        internal void UpdateWizard() {
            this.btnNext.Text = ui.btnNextText;
            switch (this.activeTab.ID) {
                case 1:
                    this.btnBack.Visible = false;
                    break;
                case 2:
                    this.btnBack.Visible = true;
                    break;
                case 3:
                    this.btnBack.Visible = true;
                    break;
                case 4:
                    this.btnBack.Visible = true;
                    break;
                case 5:
                    this.btnBack.Visible = true;
                    break;
                case 6:
                    this.btnBack.Visible = true;
                    this.btnNext.Text = ui.btnNextToFinishText;
                    break;
            }
            this.Text = ui.txtWizardCaption + " - " + string.Format(ui.CaptionStep, this.activeTab.ID, Consts.WizardStepsCount);
        }

        /// <summary>
        /// Acts only when the host reports a version of 15 or higher and more than one workbook is
        /// open. It then sets TopMost and, when turning TopMost on, hands the form to
        /// ChangeFormOwner.
        /// </summary>
        private void SetTopMost(bool active) {
            if ((int)adxExcelUtils.Application.appVersion >= 15) {
                var ap = ActionProcess.Instance;
                if (ap.Workbooks.Count > 1) {
                    base.TopMost = active;
                    if (active) {
                        adxExcelUtils.ChangeFormOwner(this);
                    }
                }
            }
        }

        /// <summary>
        /// Called from the workbook and window activation handlers. On host version 15 or higher it
        /// re-owns the form with ChangeFormOwner.
        /// </summary>
        private void SetOwner() {
            if ((int)adxExcelUtils.Application.appVersion >= 15) {
                adxExcelUtils.ChangeFormOwner(this);
            }
        }

        internal static MtwWizard Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// The form is centred on activeWindow's rectangle. For example, a window from x=100 to
        /// x=1100 and a form 604 wide gives Left = 100 + (1000 − 604) / 2 = 298. A ShadowForm lives
        /// only for the duration of the modal session.
        /// </summary>
        internal DialogResult Execute(IntPtr activeWindow) {
            this.Initialize();
            {
                WinAPI.RECT rect;
                WinAPI.GetWindowRect(activeWindow, out rect);
                this.Location = new Point(rect.Left + (rect.Right - rect.Left - this.Width) / 2, rect.Top + (rect.Bottom - rect.Top - this.Height) / 2);
                ShadowForm sf = new ShadowForm();
                sf.Show();
                DialogResult dr = this.ShowDialog(null, true);
                sf.Dispose();
                // On OK, Run executes before this method returns. The posted callback then
                // restores focus to activeWindow, calls RunCompleted and disposes the dispatcher,
                // so this wizard's dispatcher is unusable after a successful run. Execute returns
                // without waiting for that callback.
                if (dr == DialogResult.OK) {
                    ActionProcess.Instance.Run();
                    this.AsyncDispatcher.PostCallback("Execute Complete", (param) => {                        
                        WinAPI.SetForegroundWindow((IntPtr)param);
                        ActionProcess.Instance.RunCompleted();
                        this.AsyncDispatcher.Dispose();
                    }, activeWindow, 100);
                }
                return dr;
            }
        }

        /// <summary>
        /// Makes the bottom and tab panels visible again once the message panel closes.
        /// </summary>
        private void trialMessage_OnMessagePanelClosed(object sender, EventArgs e) {
            this.bottomPanel.Visible = true;
            this.tabPanel.Visible = true;
        }

        #region "GetXXX"
        internal SelectFirstRangeTab GetSelectFirstRangeTab() {
            if (this.selectFirstRangeTab == null) {
                // Each tab receives the wizard as its constructor argument. Dock Fill makes it
                // fill tabPanel when ActiveTab adds it.
                this.selectFirstRangeTab = new SelectFirstRangeTab(this);
                this.selectFirstRangeTab.Dock = DockStyle.Fill;
            }
            return this.selectFirstRangeTab;
        }

        internal SelectSecondRangeTab GetSelectSecondRangeTab() {
            if (this.selectSecondRangeTab == null) {
                this.selectSecondRangeTab = new SelectSecondRangeTab(this);
                this.selectSecondRangeTab.Dock = DockStyle.Fill;
            }
            return this.selectSecondRangeTab;
        }

        internal KeyColumnsTab GetKeyColumnsTab() {
            if (this.keyColumnsTab == null) {
                this.keyColumnsTab = new KeyColumnsTab(this);
                this.keyColumnsTab.Dock = DockStyle.Fill;
            }
            return this.keyColumnsTab;
        }

        internal UpdateColumnsTab GetUpdateColumnsTab() {
            if (this.updateColumnsTab == null) {
                this.updateColumnsTab = new UpdateColumnsTab(this);
                this.updateColumnsTab.Dock = DockStyle.Fill;
            }
            return this.updateColumnsTab;
        }

        internal AddColumnsTab GetAddColumnsTab() {
            if (this.addColumnsTab == null) {
                this.addColumnsTab = new AddColumnsTab(this);
                this.addColumnsTab.Dock = DockStyle.Fill;
            }
            return this.addColumnsTab;
        }

        internal OptionsTab GetOptionsTab() {
            if (this.optionsTab == null) {
                this.optionsTab = new OptionsTab(this);
                this.optionsTab.Dock = DockStyle.Fill;
            }
            return this.optionsTab;
        }

        #endregion

        #region "Toolbar"
        /// <summary>
        /// The toolbar is built once, on the first call, which Initialize posts. Handlers are wired
        /// only at that point, so repeated calls cannot subscribe twice.
        /// </summary>
        internal pnlCommandBar GetToolbar() {
            if (this.toolbar == null) {
                this.toolbar = new pnlCommandBar(this);
                this.toolbar.btnAbout.ItemClick += new ItemClickEventHandler(onAboutClicked);
                this.toolbar.btnHelp.ItemClick += new ItemClickEventHandler(onHelpClicked);
                this.toolbar.btnSupport.ItemClick += new ItemClickEventHandler(onSupportClicked);
                this.toolbar.btnOptions.ItemClick += new ItemClickEventHandler(onOptionsClicked);
                this.toolbar.btnReg.ItemClick += new ItemClickEventHandler(onActivateClicked);
                this.toolbar.btnShowNotice.ItemClick += new ItemClickEventHandler(onShowNoticeClicked);
                this.bottomPanel.Controls.Add(this.toolbar);
                // Centred vertically in bottomPanel, then shifted by the DPI offset. For example,
                // a panel 49 high and a bar 25 high give (49 − 25) / 2 = 12 in integer division,
                // before pnlCommandBar.DpiWizardVertOffset is added.
                this.toolbar.Location = new Point(pnlCommandBar.DpiWizardRightOffset, Convert.ToInt32((this.bottomPanel.Height - this.toolbar.BarHeight) / 2) + pnlCommandBar.DpiWizardVertOffset);
                {
                    // The thread info lives only for this call. toolbar is already assigned here,
                    // so UpdateState also refreshes it.
                    using (AdxThreadInfo ti = new AdxThreadInfo(ObroVik.AddIns.XLMergeTables.Consts.GetThreadInfoProperties())) {
                        this.UpdateState(ti);
                    }                        
                }
            }
            return this.toolbar;
        }

        /// <summary>
        /// Until the toolbar exists, the getter returns the stored field. After that it reads the
        /// live button. The setter always updates the field, and updates the button when there is
        /// one. The other three Show...Button properties follow the same pattern.
        /// </summary>
        public BarItemVisibility ShowOptionsButton {
            get {
                if (this.toolbar != null) {
                    return this.toolbar.btnOptions.Visibility;
                } else {
                    return this.showOptionsButton;
                }
            }
            set {
                this.showOptionsButton = value;
                if (this.toolbar != null) {
                    this.toolbar.btnOptions.Visibility = value;
                }
            }
        }

        public BarItemVisibility ShowHelpButton {
            get {
                if (this.toolbar != null) {
                    return this.toolbar.btnHelp.Visibility;
                } else {
                    return this.showHelpButton;
                }
            }
            set {
                this.showHelpButton = value;
                if (this.toolbar != null) {
                    this.toolbar.btnHelp.Visibility = value;
                }
            }
        }

        public BarItemVisibility ShowActivateButton {
            get {
                if (this.toolbar != null) {
                    return this.toolbar.btnReg.Visibility;
                } else {
                    return this.showActivateButton;
                }
            }
            set {
                this.showActivateButton = value;
                if (this.toolbar != null) {
                    this.toolbar.btnReg.Visibility = value;
                }
            }
        }

        public BarItemVisibility ShowNoticeButton {
            get {
                if (this.toolbar != null) {
                    return this.toolbar.btnShowNotice.Visibility;
                } else {
                    return this.showNoticeButton;
                }
            }
            set {
                this.showNoticeButton = value;
                if (this.toolbar != null) {
                    this.toolbar.btnShowNotice.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Activate is hidden only when the version is both registered and activated. The notice
        /// button starts hidden and is shown only if the marketing check reports a notice. The
        /// handler is attached before the check starts, and onCheckComplete detaches it once it
        /// runs on the UI thread.
        /// </summary>
        internal void UpdateState(AdxThreadInfo info) {
            if (info.RegisteredVersion && info.ActivatedVersion) {
                this.ShowActivateButton = BarItemVisibility.Never;
            } else {
                this.ShowActivateButton = BarItemVisibility.Always;
            }
            this.ShowNoticeButton = BarItemVisibility.Never;
            MarketingUtils.CheckComplete += onCheckComplete;
            MarketingUtils.IsNoticeAvailable(info.ActivatedVersion);
            if (this.toolbar != null) {
                this.toolbar.UpdateState();
            }
        }

        /// <summary>
        /// The event can arrive on another thread, so the handler re-invokes itself on the form's
        /// thread. It unsubscribes and changes the notice button only on that thread.
        /// </summary>
        private void onCheckComplete(object sender, CheckCompleteEventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new Action<object, CheckCompleteEventArgs>(this.onCheckComplete), new object[] { sender, e });
            } else {
                MarketingUtils.CheckComplete -= onCheckComplete;
                if (e.Available) {
                    this.ShowNoticeButton = BarItemVisibility.Always;
                    this.toolbar.UpdateState();
                }
            }
        }

        /// <summary>
        /// State is refreshed whenever the About form returns anything other than Abort. The
        /// Activate button reuses this handler.
        /// </summary>
        private void onAboutClicked(object sender, ItemClickEventArgs e) {
            using (AdxThreadInfo ti = new AdxThreadInfo(ObroVik.AddIns.XLMergeTables.Consts.GetThreadInfoProperties())) {
                if (ti.ShowAboutForm(false) != DialogResult.Abort) {
                    this.UpdateState(ti);
                }
            }
        }

        private void onHelpClicked(object sender, ItemClickEventArgs e) {
            adxHtmlHelp.ShowHelpWithHostVersion(strings.ProductHelpLink, string.Empty);
        }

        private void onSupportClicked(object sender, ItemClickEventArgs e) {
            using (AdxThreadInfo ti = new AdxThreadInfo(ObroVik.AddIns.XLMergeTables.Consts.GetThreadInfoProperties())) {
                // The generated support mail string is passed to Process.Start, which hands it to
                // the shell's default handler.
                System.Diagnostics.Process.Start(ti.GenerateSupportMail(null));
            }
        }


        private void onOptionsClicked(object sender, ItemClickEventArgs e) {
        }

        private void onActivateClicked(object sender, ItemClickEventArgs e) {
            this.onAboutClicked(sender, e);
        }

        private void TimerProc(Object state) {
            WinAPI.ChildWindowTopMost("#32770");
        }

        private void onShowNoticeClicked(object sender, ItemClickEventArgs e) {
            MarketingUtils.ShowMarketingNotice();
        }


        #endregion

        #region "Event"
        private void OnExcelWorkbookActivate(Excel.Workbook Wb) {
            this.SetOwner();
        }

        private void OnExcelWindowActivate(Excel.Workbook Wb, Excel.Window Wn) {
            this.SetOwner();
        }        

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
        }

        /// <summary>
        /// KeyPreview is set, so the form sees keys before the focused control does. Escape cancels
        /// only when the active tab reports no open popup, so closing a dropdown with Escape does
        /// not also close the wizard. Ctrl+Right and Ctrl+Left act as Next and Back, with null
        /// event args, which those handlers do not read.
        /// </summary>
        private void OnFormKeyDown(object sender, KeyEventArgs e) {
            var isPopupActive = this.ActiveTab != null ? this.ActiveTab.IsPopupActive() : false; 
            if (e.KeyCode == Keys.Escape && !isPopupActive) {
                this.DialogResult = DialogResult.Cancel;
            }
            if (e.Control) {
                if (e.KeyCode == Keys.Right) {
                    this.OnButtonNextClick(this, null);
                } else if (e.KeyCode == Keys.Left) {
                    this.OnButtonBackClick(this, null);
                }
            }
        }

        /// <summary>
        /// Does nothing when the active tab has no PrevTab, so Back cannot leave the first step.
        /// </summary>
        private void OnButtonBackClick(object sender, EventArgs e) {
            if (this.ActiveTab.PrevTab != null) {
                this.ActiveTab = this.ActiveTab.PrevTab;
            }
        }

        /// <summary>
        /// Every step validates the current tab first. A failed Validate leaves the active tab
        /// unchanged. Step 6 ends the dialog with OK instead of moving on.
        /// </summary>
        private void OnButtonNextClick(object sender, EventArgs e) {
            prevTab = this.ActiveTab;
            switch (this.activeTab.ID) {
                case 1:
                    if (this.ActiveTab.Validate()) {
                        this.ActiveTab = this.GetSelectSecondRangeTab();
                    }
                    break;
                case 2:
                    if (this.ActiveTab.Validate()) {
                        this.ActiveTab = this.GetKeyColumnsTab();
                    }
                    break;
                case 3:
                    if (this.ActiveTab.Validate()) {
                        // The callback's argument says whether the update step can be skipped.
                        // When it can, the wizard jumps to options. Otherwise it shows update
                        // columns, or moves straight to add columns when that tab's Skip returns
                        // true.
                        ActionProcess.Instance.CheckNeedUpdateAction((skip) => {
                            if (skip) {
                                this.ActiveTab = this.GetOptionsTab();
                            }
                            else {
                                var tab = this.GetUpdateColumnsTab();
                                if (tab.Skip()) {
                                    this.ActiveTab = this.GetAddColumnsTab();
                                }
                                else {
                                    this.ActiveTab = tab;
                                }
                            }
                        });
                    }
                    break;
                case 4:
                    if (this.ActiveTab.Validate()) {
                        var tab = this.GetAddColumnsTab();
                        // Skip on the add-columns tab sends the user directly to options.
                        if (tab.Skip()) {
                            this.ActiveTab = this.GetOptionsTab();
                        } else {
                            this.ActiveTab = tab;
                        }
                    }
                    break;
                case 5:
                    if (this.ActiveTab.Validate()) {
                        this.ActiveTab = this.GetOptionsTab();
                    }
                    break;
                case 6:
                    if (this.ActiveTab.Validate()) {
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    break;
            }
            // The link is set only on an actual change, so a failed validation never makes a tab
            // its own PrevTab. Skipped steps are bypassed on the way back: going from step 4
            // straight to options makes Back return to step 4.
            if (this.ActiveTab != this.prevTab) {
                this.ActiveTab.PrevTab = this.prevTab;
            }
        }

        /// <summary>
        /// Posted with a delay of 120. The size the form has at that point becomes the minimum, so
        /// the user can enlarge the wizard but not shrink it below that size.
        /// </summary>
        private void OnShown(object sender, EventArgs e) {
            this.AsyncDispatcher.PostCallback("MtwWizard.SetMinimumSize", (param) => {
                this.MinimumSize = this.Size;
            }, null, 120);
        }

        private void OnBottomPanelPaint(object sender, PaintEventArgs e) {
            Image source = DPIImages.Grip;
            // The grip is drawn one pixel in from the bottom-right corner. For example, a 16×16
            // image on a 604×49 panel is drawn at (587, 32).
            Point dest = new Point(this.bottomPanel.Width - source.Width - 1, this.bottomPanel.Height - source.Height - 1);
            e.Graphics.DrawImage(source, dest);
        }

        /// <summary>
        /// btnCancel also carries DialogResult.Cancel from the designer. Here the result is set
        /// explicitly and the form is closed.
        /// </summary>
        private void OnCancelClick(object sender, EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region "design code"
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MtwWizard));
            this.bottomPanel = new DevExpress.XtraEditors.PanelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.tabPanel = new DevExpress.XtraEditors.PanelControl();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).BeginInit();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabPanel)).BeginInit();
            this.SuspendLayout();
            //
            // bottomPanel
            //
            this.bottomPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.bottomPanel.Appearance.Options.UseBackColor = true;
            this.bottomPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.bottomPanel.Controls.Add(this.btnCancel);
            this.bottomPanel.Controls.Add(this.btnNext);
            this.bottomPanel.Controls.Add(this.btnBack);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 438);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(604, 49);
            this.bottomPanel.TabIndex = 1;
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnCancel.Appearance.Options.UseFont = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(508, 14);
            this.btnCancel.LookAndFeel.SkinName = "White_buttons";
            this.btnCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);
            //
            // btnNext
            //
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnNext.Appearance.Options.UseFont = true;
            this.btnNext.Location = new System.Drawing.Point(424, 14);
            this.btnNext.LookAndFeel.SkinName = "Blue_buttons";
            this.btnNext.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(78, 24);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.OnButtonNextClick);
            //
            // btnBack
            //
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnBack.Appearance.Options.UseFont = true;
            this.btnBack.Location = new System.Drawing.Point(340, 14);
            this.btnBack.LookAndFeel.SkinName = "White_buttons";
            this.btnBack.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(78, 24);
            this.btnBack.TabIndex = 0;
            this.btnBack.Text = "< Back";
            this.btnBack.Click += new System.EventHandler(this.OnButtonBackClick);
            //
            // tabPanel
            //
            this.tabPanel.Appearance.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.tabPanel.Appearance.Options.UseBackColor = true;
            this.tabPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanel.Location = new System.Drawing.Point(0, 0);
            this.tabPanel.Name = "tabPanel";
            this.tabPanel.Size = new System.Drawing.Size(604, 438);
            this.tabPanel.TabIndex = 2;
            //
            // toolTipController
            //
            this.toolTipController.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolTipController.Appearance.Options.UseFont = true;
            this.toolTipController.AppearanceTitle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.toolTipController.AppearanceTitle.Options.UseFont = true;
            this.toolTipController.AutoPopDelay = 30000;
            this.toolTipController.InitialDelay = 100;
            this.toolTipController.ReshowDelay = 200;
            //
            // MtwWizard
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(604, 487);
            this.Controls.Add(this.tabPanel);
            this.Controls.Add(this.bottomPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "MtwWizard";
            this.ShowInTaskbar = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Wizard";
            this.Shown += new System.EventHandler(this.OnShown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFormKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.bottomPanel)).EndInit();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabPanel)).EndInit();
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private SimpleButton btnCancel;
        private SimpleButton btnBack;
        internal ToolTipController toolTipController;
        internal PanelControl tabPanel;
        internal PanelControl bottomPanel;
        internal SimpleButton btnNext;
        #endregion
    }

    /// <summary>
    /// A borderless, fully transparent, zero-size form with no taskbar entry. Execute shows it just
    /// before the wizard's modal session and disposes it right after.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ShadowForm : System.Windows.Forms.Form {
        public ShadowForm(){
            base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            base.ShowInTaskbar = false;
            base.Opacity = 0;
            base.Size = new System.Drawing.Size(0, 0);
        }

        protected override System.Windows.Forms.CreateParams CreateParams {
            get {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x80;
                return (cp);
            }
        }
    }
}
