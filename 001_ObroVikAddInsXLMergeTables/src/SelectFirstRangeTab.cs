/*
 * A wizard step where the user picks the master table range in Excel, either by typing an address
 * or with the range-picker button, and sets the backup option. Typed addresses are checked after a
 * delay of 300: each edit increments callbackID and posts a callback, and only the callback
 * carrying the latest ID runs the selection update. When the tab gets a parent, it subscribes to
 * the shared ActionProcess selection event and posts a short-delayed callback that shows and
 * activates the master table; losing the parent unsubscribes. Validate rejects multi-area, empty
 * or header-only selections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
#region Namespaces
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns;
using ObroVik.AddIns.XLMergeTables;
using ObroVik.AddIns.XLMergeTables.Interop;
using Templates = ObroVik.AddIns.Templates;

#endregion namespaces
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables
{
    /// <summary>
    /// Step ID 1 of MtwWizard; it reads and writes ActionProcess.Instance.MasterTable and
    /// Options.Instance.CreateBackup.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SelectFirstRangeTab : CustomTab
    {
        #region Component Designer
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.CheckEdit cbCreateBackup;
        private DevExpress.XtraEditors.LabelControl lblInvalidRange;
        private System.Windows.Forms.GroupBox groupBox;
        private DevExpress.XtraEditors.LabelControl labelProcessFilteredOnly;
        public MtwSelectRangeButtonEdit ebSelection;
        private ObroVik.AddIns.Templates.CustomControls.InfoTip infoTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; applyLanguage later replaces the hard-coded English texts with
        /// localized resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFirstRangeTab));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.ebSelection = new MtwSelectRangeButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbCreateBackup = new DevExpress.XtraEditors.CheckEdit();
            this.lblInvalidRange = new DevExpress.XtraEditors.LabelControl();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.labelProcessFilteredOnly = new DevExpress.XtraEditors.LabelControl();
            this.infoTip1 = new ObroVik.AddIns.Templates.CustomControls.InfoTip();
            ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ebSelection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateBackup.Properties)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoTip1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // headerToolTip
            // 
            this.headerToolTip.Appearance.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            this.headerToolTip.Appearance.Options.UseForeColor = true;
            this.headerToolTip.CaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.headerToolTip.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            this.headerToolTip.CaptionSuperToolTipImage = AddinImages.main_mockup;
            this.headerToolTip.CaptionToolTipVisible = true;
            this.headerToolTip.LookAndFeel.SkinName = "Blue_buttons";
            this.headerToolTip.StepText = " ";
            // 
            // ebSelection
            // 
            this.ebSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ebSelection.EditValue = "";
            this.ebSelection.ErrorFrame = false;
            this.ebSelection.Location = new System.Drawing.Point(127, 184);
            this.ebSelection.Name = "ebSelection";
            this.ebSelection.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.ebSelection.Properties.Appearance.Options.UseFont = true;
            this.ebSelection.Properties.AutoHeight = false;
            this.ebSelection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "https://www.shop.example/purchase/index.php?r1=purchase&r2=mtw&r3={0}", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, ((System.Drawing.Image)(resources.GetObject("ebSelection.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "https://www.shop.example/purchase/index.php?r1=purchase&r2=mtw&r3={0}", null, null, true)});
            this.ebSelection.RangeAddress = "";
            this.ebSelection.Size = new System.Drawing.Size(336, 24);
            this.ebSelection.TabIndex = 3;
            this.ebSelection.AddressChanged += new System.Action<object, string>(this.OnEditboxAddressChanged);
            this.ebSelection.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnButtonClick);
            this.ebSelection.Leave += new System.EventHandler(this.OnEditboxSelectionLeave);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelControl1.Location = new System.Drawing.Point(127, 158);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(123, 15);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Select your Main Table:";
            // 
            // cbCreateBackup
            // 
            this.cbCreateBackup.Location = new System.Drawing.Point(126, 222);
            this.cbCreateBackup.Name = "cbCreateBackup";
            this.cbCreateBackup.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbCreateBackup.Properties.Appearance.Options.UseFont = true;
            this.cbCreateBackup.Properties.AutoWidth = true;
            this.cbCreateBackup.Properties.Caption = "Create a backup copy of the worksheet";
            this.cbCreateBackup.Size = new System.Drawing.Size(227, 19);
            this.cbCreateBackup.TabIndex = 5;
            this.cbCreateBackup.CheckedChanged += new System.EventHandler(this.OnCreateBackupCheckedChanged);
            // 
            // lblInvalidRange
            // 
            this.lblInvalidRange.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInvalidRange.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblInvalidRange.Appearance.ForeColor = System.Drawing.Color.FromArgb(207, 0, 0);
            this.lblInvalidRange.Location = new System.Drawing.Point(470, 188);
            this.lblInvalidRange.Name = "lblInvalidRange";
            this.lblInvalidRange.Size = new System.Drawing.Size(71, 15);
            this.lblInvalidRange.TabIndex = 4;
            this.lblInvalidRange.Text = "Invalid range.";
            this.lblInvalidRange.Visible = false;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox.Controls.Add(this.labelProcessFilteredOnly);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox.ForeColor = System.Drawing.Color.Gray;
            this.groupBox.Location = new System.Drawing.Point(127, 266);
            this.groupBox.Name = "groupBox";
            this.groupBox.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox.Size = new System.Drawing.Size(336, 77);
            this.groupBox.TabIndex = 6;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "Only visible rows will be processed";
            this.groupBox.Visible = false;
            // 
            // labelProcessFilteredOnly
            // 
            this.labelProcessFilteredOnly.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelProcessFilteredOnly.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelProcessFilteredOnly.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelProcessFilteredOnly.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.labelProcessFilteredOnly.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelProcessFilteredOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProcessFilteredOnly.Location = new System.Drawing.Point(6, 22);
            this.labelProcessFilteredOnly.Name = "labelProcessFilteredOnly";
            this.labelProcessFilteredOnly.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.labelProcessFilteredOnly.Size = new System.Drawing.Size(324, 49);
            this.labelProcessFilteredOnly.TabIndex = 0;
            this.labelProcessFilteredOnly.Text = "Only visible rows of your Master Table will be processed. If you want to have all rows processed, please close this wizard, clear the filter in your table and try again.";
            // 
            // infoTip1
            // 
            this.infoTip1.BindControl = this.cbCreateBackup;
            this.infoTip1.EditValue = resources.GetObject("infoTip1.EditValue");
            this.infoTip1.Location = new System.Drawing.Point(353, 224);
            this.infoTip1.Name = "infoTip1";
            this.infoTip1.Properties.AllowFocused = false;
            this.infoTip1.Properties.AllowScrollOnMouseWheel = DevExpress.Utils.DefaultBoolean.False;
            this.infoTip1.Properties.AllowZoomOnMouseWheel = DevExpress.Utils.DefaultBoolean.False;
            this.infoTip1.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.infoTip1.Properties.Appearance.Options.UseBackColor = true;
            this.infoTip1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.infoTip1.Properties.ReadOnly = true;
            this.infoTip1.Properties.ShowMenu = false;
            this.infoTip1.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.infoTip1.Size = new System.Drawing.Size(16, 16);
            toolTipItem1.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            toolTipItem1.Appearance.Options.UseFont = true;
            toolTipItem1.Text = "Please note that you will not be able to undo the changes.";
            superToolTip1.Items.Add(toolTipItem1);
            this.infoTip1.SuperTip = superToolTip1;
            this.infoTip1.TabIndex = 148;
            this.infoTip1.TipStyle = ObroVik.AddIns.Templates.CustomControls.InfoTipStyle.Warning;
            // 
            // SelectFirstRangeTab
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.infoTip1);
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.lblInvalidRange);
            this.Controls.Add(this.cbCreateBackup);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.ebSelection);
            this.Name = "SelectFirstRangeTab";
            this.Controls.SetChildIndex(this.headerToolTip, 0);
            this.Controls.SetChildIndex(this.ebSelection, 0);
            this.Controls.SetChildIndex(this.labelControl1, 0);
            this.Controls.SetChildIndex(this.cbCreateBackup, 0);
            this.Controls.SetChildIndex(this.lblInvalidRange, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.Controls.SetChildIndex(this.infoTip1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ebSelection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCreateBackup.Properties)).EndInit();
            this.groupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoTip1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer

        #region Fields
        /// <summary>
        /// Parent window for this tab
        /// </summary>
        private MtwWizard owner = null;
        /// <summary>
        /// Starts at 96 and is replaced by Utils.DPI in UpdateDPI.
        /// </summary>
        private int dpi = 96;
        /// <summary>
        /// True while SetRangeAddress writes the edit box, so OnEditboxAddressChanged ignores that
        /// change.
        /// </summary>
        bool addressChanging = false;
        /// <summary>
        /// False from a user edit until UpdateSelection runs; UpdateSelection copies it into the
        /// error frame and the invalid-range label.
        /// </summary>
        bool addressChecked = true;
        /// <summary>
        /// Debounce counter. Three quick edits post IDs 1, 2 and 3; callbacks 1 and 2 find
        /// callbackID is 3 and return, and callback 3 runs and resets it to 0.
        /// </summary>
        int callbackID = 0;
        #endregion Fields

        #region Constructor
        public SelectFirstRangeTab(MtwWizard wizard)
        {
            this.owner = wizard;
            // ID must be set before stepsPainter.LineStep copies it.
            ID = 1;

            stepsPainter.LineStep = ID;
            InitializeComponent();
            this.SuspendLayout();
            // The CheckedChanged handler is already wired by InitializeComponent, so this
            // assignment also writes the same value back to Options.
            cbCreateBackup.Checked = Options.Instance.CreateBackup;
            //
            ebSelection.Properties.Buttons[0].Image = DPIImages.SelectRange;

            this.headerToolTip.CaptionSuperToolTipImage = AddinImages.main_mockup;
            this.headerToolTip.CaptionToolTipVisible = true;
            
            this.ResumeLayout();
            applyLanguage();

            this.UpdateDPI();

            DPIUtils.RelocateDPIManually(this, false, false);
            
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Overwrites the designer texts with localized strings and clears the header step text.
        /// </summary>
        private void applyLanguage()
        {
            ebSelection.Properties.Buttons[0].ToolTip = Templates.Localization.ui.buttonSelectRangeTooltip;
            labelControl1.Text = Localization.ui.labelControl1Text;
            cbCreateBackup.Properties.Caption = Localization.ui.cbCreateBackup;
            lblInvalidRange.Text = Localization.ui.lblInvalidRangeText;
            groupBox.Text = Localization.ui.groupBoxText1;
            this.labelProcessFilteredOnly.Text = Localization.ui.labelProcessVisibleOnlyText1;

            // smart tip
            DevExpress.Utils.SuperToolTip st = new SuperToolTip();
            DevExpress.Utils.ToolTipItem ti = new ToolTipItem();
            ti.Text = Localization.ui.toolTipItem1Text;
            st.Items.Add(ti);

            this.headerToolTip.CaptionText = Localization.ui.txtSelectFirstRangeTab;
            this.headerToolTip.StepText = String.Empty;
        }

        private void UpdateToolTips()
        {

        }


        /// <summary>
        /// Nudges two controls by one pixel for some DPI bands. At 144 the invalid-range label
        /// moves up 1 and the checkbox left 1; at 120 both move the other way. DPI of 96 or less,
        /// 97 to 119, and 192 or more leave them unchanged.
        /// </summary>
        internal void UpdateDPI()
        {
            dpi = Utils.DPI;

            if (dpi > 96)
            {
                if (dpi >= 192)
                {

                }
                else if (dpi >= 144)
                {
                    lblInvalidRange.Location = new System.Drawing.Point(lblInvalidRange.Location.X, lblInvalidRange.Location.Y - 1);
                    cbCreateBackup.Location = new System.Drawing.Point(cbCreateBackup.Location.X - 1, cbCreateBackup.Location.Y);
                }
                else if (dpi >= 120)
                {
                    lblInvalidRange.Location = new System.Drawing.Point(lblInvalidRange.Location.X, lblInvalidRange.Location.Y + 1);
                    cbCreateBackup.Location = new System.Drawing.Point(cbCreateBackup.Location.X + 1, cbCreateBackup.Location.Y);
                }
            }
        }

        /// <summary>
        /// updates hidden rows notice and subscribes to parent changes
        /// </summary>
        internal override void Initialize()
        {
            this.UpdateToolTips();
            this.groupBox.Visible = this.CheckHiddenRows();

            this.ParentChanged += OnParentChanged;
            // Called once directly so the current parent state applies now, because ParentChanged
            // only fires on later changes.
            this.OnParentChanged(null, null);
        }
        /// <summary>
        /// validates the selection
        /// </summary>
        internal override bool Validate()
        {
            // Checks run in order, and only the first failing one shows its message; an empty
            // range gets a warning, the others an information box.
            bool result = false;

            MergeTable masterTable = ActionProcess.Instance.MasterTable;
            if (masterTable.CheckMultiAreas())
            {
                Messages.ShowInformation(this, Localization.messages.msgMoreAreasSelected, Localization.strings.ProductNameShort);
            }
            else if (ExcelHelper.IsEmptyRange(masterTable.Selection))
            {
                Messages.ShowWarning(this, Templates.Localization.messages.HasNoData, Localization.strings.ProductNameShort);
            }
            else if (!masterTable.CheckTableSize())
            {
                Messages.ShowInformation(this, Localization.messages.msgRangeContainsOnlyHeader, Localization.strings.ProductNameShort);
            }
            else
            {
                result = true;
            }
            return result;
        }

        internal override void SetRangeAddress(string address)
        {
            MergeTable table = ActionProcess.Instance.MasterTable;
            // Keeps the text change made by this method from starting a delayed check.
            addressChanging = true;
            // No error callback is passed; the box then shows whatever address the master table
            // holds after the attempt.
            ActionProcess.Instance.TryUpdateSelection(address, true, null, false);
            ebSelection.Text = table.AddressLocal;
            ebSelection.ErrorFrame = lblInvalidRange.Visible = false;
            addressChanging = false;
        }

        /// <summary>
        /// Stale callbacks return once param no longer equals callbackID. On an invalid address the
        /// error callback may show a warning, then either restores the old address or leaves
        /// addressChecked false. A typed edit passes false and false, so a bad address only raises
        /// the red frame and label; the Leave path uses the defaults, so it warns and restores.
        /// </summary>
        private void UpdateSelection(int param, bool showErrorMessage = true, bool backold = true)
        {
            addressChecked = true;
            if (param != callbackID) { return; }
            callbackID = 0;
            ActionProcess.Instance.TryUpdateSelection(ebSelection.RangeAddress, true, (err, oldAddress) =>
            {
                if (showErrorMessage)
                {
                    Messages.ShowWarning(Localization.messages.msgSelectValidRange, Localization.strings.ProductNameShort);
                }
                if (backold)
                {
                    ebSelection.RangeAddress = oldAddress;
                }
                else
                {
                    addressChecked = false;
                }
            }, showErrorMessage);
            // The frame and label follow addressChecked as it stands after TryUpdateSelection
            // returns.
            ebSelection.ErrorFrame = lblInvalidRange.Visible = !addressChecked;
            ebSelection.Focus();
        }
        
        /// <summary>
        /// returns true if the master table has hidden rows
        /// </summary>
        private bool CheckHiddenRows()
        {
            MergeTable table = ActionProcess.Instance.MasterTable;
            // With no master table yet, the hidden-rows notice stays hidden.
            if (table == null) { return false; }
            return table.CheckHiddenRows();
        }

        #endregion Methods

        #region Handlers
        private void OnButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Selection tracking stays off while the picker runs and is turned back on in finally,
            // even if SelectRange throws.
            owner.SelectionManager.Enabled = false;
            try
            {
                ActionProcess process = ActionProcess.Instance;
                process.SelectRange(process.MasterTable, Localization.messages.msgSelectMasterTable, IntPtr.Zero);
                // After picking, the box shows the table's local address and any error state is
                // cleared.
                ebSelection.RangeAddress = process.MasterTable.AddressLocal;
                ebSelection.ErrorFrame = lblInvalidRange.Visible = false;
                ebSelection.Focus();
            }
            finally
            {
                owner.SelectionManager.Enabled = true;
            }
        }
        #endregion Handlers

        private void OnParentChanged(object sender, EventArgs e)
        {
            ActionProcess process = ActionProcess.Instance;
            if (Parent != null)
            {
                process.SelectionChanged += OnTableSelectionChanged;
                // After a delay of 20 the box is filled with the master table address, then the
                // sheet and the table are activated, in that order.
                this.owner.AsyncDispatcher.PostCallback("SelectFirstRangeTab.OnParentChanged", delegate(object param)
                {
                    MergeTable table = ActionProcess.Instance.MasterTable;
                    ebSelection.RangeAddress = table.AddressLocal;
                    table.SheetInfo.Activate();
                    table.Activate();
                }, null, 20);
            }
            else
            {
                process.SelectionChanged -= OnTableSelectionChanged;
            }
        }

        private void OnTableSelectionChanged(MergeTable table)
        {
            // Shows or hides the hidden-rows notice each time the master selection changes.
            groupBox.Visible = CheckHiddenRows();
        }

        private void OnCreateBackupCheckedChanged(object sender, EventArgs e)
        {
            Options.Instance.CreateBackup = cbCreateBackup.Checked;
        }

        private void OnEditboxSelectionLeave(object sender, EventArgs e)
        {
            // An edit still unchecked is validated now with the defaults. Because this also resets
            // callbackID to 0, the pending posted check returns early.
            if (!addressChecked)
            {
                UpdateSelection(this.callbackID);
            }
            ActionProcess process = ActionProcess.Instance;
            // Whatever the outcome, the box ends up showing the master table's current local
            // address.
            ebSelection.RangeAddress = process.MasterTable.AddressLocal;
        }

        private void OnEditboxAddressChanged(object sender, string address)
        {
            if (addressChanging) { return; }
            addressChecked = false;
            // While SelectionManager is active no check is posted, so addressChecked stays false
            // until the box loses focus. The incremented callbackID is passed as the callback's
            // parameter.
            if (!owner.SelectionManager.Active)
            {
                owner.AsyncDispatcher.PostCallback("AsyncUpdateSelection", param => UpdateSelection((int)param, false, false), ++callbackID, 300);
            }
        }
    }
}
