namespace ObroVik.AddIns.XLMergeTables.Forms {
    /// <summary>
    /// The Merge Tables Wizard for Microsoft Excel - select second range frame.
    /// </summary>
    public partial class tsSelectSecondRange : DevExpress.XtraEditors.XtraUserControl {

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObroVik.AddIns.XLMergeTables.Forms.tsSelectSecondRange));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.SelectSecondRangeTitlePanel = new System.Windows.Forms.Panel();
            this.SelectSecondRangeTitleImage = new System.Windows.Forms.PictureBox();
            this.SelectSecondRangeTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.SelectSecondRangeMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.trSecondRange = new DevExpress.XtraTreeList.TreeList();
            this.sheetsTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imlWorksheetsTree16x16 = new System.Windows.Forms.ImageList(this.components);
            this.lblSelectSecondRange = new DevExpress.XtraEditors.LabelControl();
            this.edSecondRange = new DevExpress.XtraEditors.ButtonEdit();
            this.SelectSecondRangeTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeTitleImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeMainPanel)).BeginInit();
            this.SelectSecondRangeMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // SelectSecondRangeTitlePanel
            // 
            this.SelectSecondRangeTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("SelectSecondRangeTitlePanel.BackgroundImage")));
            this.SelectSecondRangeTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.SelectSecondRangeTitlePanel.Controls.Add(this.SelectSecondRangeTitleImage);
            this.SelectSecondRangeTitlePanel.Controls.Add(this.SelectSecondRangeTitleLabel);
            this.SelectSecondRangeTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SelectSecondRangeTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectSecondRangeTitlePanel.Name = "SelectSecondRangeTitlePanel";
            this.SelectSecondRangeTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.SelectSecondRangeTitlePanel.TabIndex = 8;
            // 
            // SelectSecondRangeTitleImage
            // 
            this.SelectSecondRangeTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.SelectSecondRangeTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.SelectSecondRangeTitleImage.Location = new System.Drawing.Point(367, 0);
            this.SelectSecondRangeTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.SelectSecondRangeTitleImage.Name = "SelectSecondRangeTitleImage";
            this.SelectSecondRangeTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.SelectSecondRangeTitleImage.Size = new System.Drawing.Size(60, 60);
            this.SelectSecondRangeTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.SelectSecondRangeTitleImage.TabIndex = 3;
            this.SelectSecondRangeTitleImage.TabStop = false;
            // 
            // SelectSecondRangeTitleLabel
            // 
            this.SelectSecondRangeTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectSecondRangeTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.SelectSecondRangeTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.SelectSecondRangeTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.SelectSecondRangeTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.SelectSecondRangeTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.SelectSecondRangeTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.SelectSecondRangeTitleLabel.Name = "SelectSecondRangeTitleLabel";
            this.SelectSecondRangeTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.SelectSecondRangeTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.SelectSecondRangeTitleLabel.TabIndex = 1;
            this.SelectSecondRangeTitleLabel.Text = "Select the Lookup Table (Second Table)";
            // 
            // SelectSecondRangeMainPanel
            // 
            this.SelectSecondRangeMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.SelectSecondRangeMainPanel.Controls.Add(this.trSecondRange);
            this.SelectSecondRangeMainPanel.Controls.Add(this.lblSelectSecondRange);
            this.SelectSecondRangeMainPanel.Controls.Add(this.edSecondRange);
            this.SelectSecondRangeMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SelectSecondRangeMainPanel.Location = new System.Drawing.Point(0, 60);
            this.SelectSecondRangeMainPanel.Name = "SelectSecondRangeMainPanel";
            this.SelectSecondRangeMainPanel.Size = new System.Drawing.Size(427, 307);
            this.SelectSecondRangeMainPanel.TabIndex = 9;
            // 
            // trSecondRange
            // 
            this.trSecondRange.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.trSecondRange.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.trSecondRange.Appearance.FocusedCell.Options.UseBackColor = true;
            this.trSecondRange.Appearance.FocusedCell.Options.UseForeColor = true;
            this.trSecondRange.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.trSecondRange.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.trSecondRange.Appearance.FocusedRow.Options.UseBackColor = true;
            this.trSecondRange.Appearance.FocusedRow.Options.UseForeColor = true;
            this.trSecondRange.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.trSecondRange.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.trSecondRange.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.trSecondRange.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.trSecondRange.Appearance.SelectedRow.Options.UseBackColor = true;
            this.trSecondRange.Appearance.SelectedRow.Options.UseForeColor = true;
            this.trSecondRange.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.sheetsTreeColumn});
            this.trSecondRange.Location = new System.Drawing.Point(78, 68);
            this.trSecondRange.Name = "trSecondRange";
            this.trSecondRange.BeginUnboundLoad();
            this.trSecondRange.AppendNode(new object[] {
            "WorkBook1"}, -1);
            this.trSecondRange.AppendNode(new object[] {
            "Sheet1"}, 0);
            this.trSecondRange.AppendNode(new object[] {
            "Sheet2"}, 0);
            this.trSecondRange.AppendNode(new object[] {
            "WorkBook2"}, -1);
            this.trSecondRange.AppendNode(new object[] {
            "Sheet1"}, 3);
            this.trSecondRange.AppendNode(new object[] {
            "Sheet2"}, 3);
            this.trSecondRange.EndUnboundLoad();
            this.trSecondRange.OptionsBehavior.Editable = false;
            this.trSecondRange.OptionsBehavior.ImmediateEditor = false;
            this.trSecondRange.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.trSecondRange.OptionsView.ShowColumns = false;
            this.trSecondRange.OptionsView.ShowHorzLines = false;
            this.trSecondRange.OptionsView.ShowIndicator = false;
            this.trSecondRange.OptionsView.ShowVertLines = false;
            this.trSecondRange.SelectImageList = this.imlWorksheetsTree16x16;
            this.trSecondRange.Size = new System.Drawing.Size(270, 160);
            this.trSecondRange.TabIndex = 12;
            this.trSecondRange.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.trSecondRange_NodeCellStyle);
            this.trSecondRange.MouseClick += new System.Windows.Forms.MouseEventHandler(this.trSecondRange_MouseClick);
            // 
            // sheetsTreeColumn
            // 
            this.sheetsTreeColumn.Caption = "Select worksheet";
            this.sheetsTreeColumn.FieldName = "treeListColumn2";
            this.sheetsTreeColumn.MinWidth = 69;
            this.sheetsTreeColumn.Name = "sheetsTreeColumn";
            this.sheetsTreeColumn.OptionsColumn.AllowMove = false;
            this.sheetsTreeColumn.OptionsColumn.AllowSort = false;
            this.sheetsTreeColumn.OptionsColumn.ReadOnly = true;
            this.sheetsTreeColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.sheetsTreeColumn.Visible = true;
            this.sheetsTreeColumn.VisibleIndex = 0;
            this.sheetsTreeColumn.Width = 93;
            // 
            // imlWorksheetsTree16x16
            // 
            this.imlWorksheetsTree16x16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlWorksheetsTree16x16.ImageStream")));
            this.imlWorksheetsTree16x16.TransparentColor = System.Drawing.Color.Transparent;
            this.imlWorksheetsTree16x16.Images.SetKeyName(0, "Icon1.ico");
            this.imlWorksheetsTree16x16.Images.SetKeyName(1, "Icon2.ico");
            // 
            // lblSelectSecondRange
            // 
            this.lblSelectSecondRange.Location = new System.Drawing.Point(78, 48);
            this.lblSelectSecondRange.Name = "lblSelectSecondRange";
            this.lblSelectSecondRange.Size = new System.Drawing.Size(193, 13);
            this.lblSelectSecondRange.TabIndex = 14;
            this.lblSelectSecondRange.Text = "Select the Lookup Table (Second Table):";
            // 
            // edSecondRange
            // 
            this.edSecondRange.EditValue = "";
            this.edSecondRange.Location = new System.Drawing.Point(78, 236);
            this.edSecondRange.Name = "edSecondRange";
            this.edSecondRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("edSecondRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject1, "Click to display a simple dialog box that will help you select the needed range.", 
            null, null, false)});
            this.edSecondRange.Size = new System.Drawing.Size(270, 22);
            this.edSecondRange.TabIndex = 13;
            // 
            // tsSelectSecondRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SelectSecondRangeMainPanel);
            this.Controls.Add(this.SelectSecondRangeTitlePanel);
            this.LookAndFeel.SkinName = "Ixnenex_MetroXL";
            this.Name = "tsSelectSecondRange";
            this.Size = new System.Drawing.Size(427, 367);
            this.SelectSecondRangeTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeTitleImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectSecondRangeMainPanel)).EndInit();
            this.SelectSecondRangeMainPanel.ResumeLayout(false);
            this.SelectSecondRangeMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edSecondRange.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel SelectSecondRangeTitlePanel;
        private System.Windows.Forms.PictureBox SelectSecondRangeTitleImage;
        private DevExpress.XtraEditors.LabelControl SelectSecondRangeTitleLabel;
        private DevExpress.XtraEditors.PanelControl SelectSecondRangeMainPanel;
        private DevExpress.XtraTreeList.TreeList trSecondRange;
        private DevExpress.XtraTreeList.Columns.TreeListColumn sheetsTreeColumn;
        private DevExpress.XtraEditors.LabelControl lblSelectSecondRange;
        private DevExpress.XtraEditors.ButtonEdit edSecondRange;
        private System.Windows.Forms.ImageList imlWorksheetsTree16x16;
    }
}
