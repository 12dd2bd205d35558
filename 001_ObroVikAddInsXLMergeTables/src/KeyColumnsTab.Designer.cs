namespace ObroVik.AddIns.XLMergeTables
{
	partial class KeyColumnsTab
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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

		private void InitializeComponent()
		{
			this.trKeyColumns = new DevExpress.XtraTreeList.TreeList();
			this.trColumnCheckBox = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.trColumnMaster = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.trColumnContent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.trColumnMasterAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.trColumnLookup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
			this.trLookupColumnCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.cbMasterHasHeader = new DevExpress.XtraEditors.CheckEdit();
			this.cbLookupHasHeader = new DevExpress.XtraEditors.CheckEdit();
			this.cbCaseSensitive = new DevExpress.XtraEditors.CheckEdit();
			this.btnAutoSelect = new DevExpress.XtraEditors.SimpleButton();
			this.btnUnselectAll = new DevExpress.XtraEditors.SimpleButton();
			this.labelMatchCount = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trKeyColumns)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trLookupColumnCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMasterHasHeader.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbLookupHasHeader.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCaseSensitive.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// headerToolTip
			// 
			this.headerToolTip.Appearance.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
			this.headerToolTip.Appearance.Options.UseForeColor = true;
			this.headerToolTip.CaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.headerToolTip.CaptionForeColor = System.Drawing.SystemColors.WindowText;
			this.headerToolTip.CaptionSuperToolTipImage = AddinImages.select_matching_columns;
			this.headerToolTip.CaptionToolTipVisible = true;
			this.headerToolTip.LookAndFeel.SkinName = "Blue_buttons";
			this.headerToolTip.LookAndFeel.UseDefaultLookAndFeel = false;
			this.headerToolTip.StepText = " ";
			this.headerToolTip.TabIndex = 0;
			// 
			// trKeyColumns
			// 
			this.trKeyColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.trKeyColumns.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.trKeyColumns.Appearance.HeaderPanel.Options.UseFont = true;
			this.trKeyColumns.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.trKeyColumns.Appearance.Row.Options.UseFont = true;
			this.trKeyColumns.ColumnPanelRowHeight = 23;
			this.trKeyColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
			this.trColumnCheckBox,
			this.trColumnMaster,
			this.trColumnContent,
			this.trColumnMasterAction,
			this.trColumnLookup});
			this.trKeyColumns.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.trKeyColumns.Location = new System.Drawing.Point(18, 132);
			this.trKeyColumns.Name = "trKeyColumns";
			this.trKeyColumns.BeginUnboundLoad();
			this.trKeyColumns.AppendNode(new object[] {
			null,
			null,
			null,
			null,
			null}, -1);
			this.trKeyColumns.AppendNode(new object[] {
			null,
			null,
			null,
			null,
			null}, -1);
			this.trKeyColumns.AppendNode(new object[] {
			null,
			null,
			null,
			null,
			null}, -1);
			this.trKeyColumns.EndUnboundLoad();
			this.trKeyColumns.OptionsBehavior.PopulateServiceColumns = true;
			this.trKeyColumns.OptionsMenu.EnableColumnMenu = false;
			this.trKeyColumns.OptionsMenu.EnableFooterMenu = false;
			this.trKeyColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.trKeyColumns.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
			this.trKeyColumns.OptionsView.ShowButtons = false;
			this.trKeyColumns.OptionsView.ShowIndentAsRowStyle = true;
			this.trKeyColumns.OptionsView.ShowIndicator = false;
			this.trKeyColumns.OptionsView.ShowRoot = false;
			this.trKeyColumns.OptionsView.ShowVertLines = false;
			this.trKeyColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
			this.repositoryItemCheckEdit,
			this.trLookupColumnCombo});
			this.trKeyColumns.RowHeight = 23;
			this.trKeyColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
			this.trKeyColumns.Size = new System.Drawing.Size(568, 204);
			this.trKeyColumns.TabIndex = 4;
			this.trKeyColumns.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.OnTreeListNodeCellStyle);
			this.trKeyColumns.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.OnTrKeyColumnsFocusedNodeChanged);
			this.trKeyColumns.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.OnTreeListCustomDrawColumnHeader);
			this.trKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.OnTreeListCustomDrawNodeCell);
			this.trKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.OnTreeListCellValueChanging);
			this.trKeyColumns.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTreeListPaint);
			this.trKeyColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeListMouseDown);
			// 
			// trColumnCheckBox
			// 
			this.trColumnCheckBox.AllowIncrementalSearch = false;
			this.trColumnCheckBox.ColumnEdit = this.repositoryItemCheckEdit;
			this.trColumnCheckBox.Name = "trColumnCheckBox";
			this.trColumnCheckBox.OptionsColumn.AllowMove = false;
			this.trColumnCheckBox.OptionsColumn.AllowSize = false;
			this.trColumnCheckBox.OptionsColumn.AllowSort = false;
			this.trColumnCheckBox.OptionsColumn.FixedWidth = true;
			this.trColumnCheckBox.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
			this.trColumnCheckBox.Visible = true;
			this.trColumnCheckBox.VisibleIndex = 0;
			this.trColumnCheckBox.Width = 23;
			// 
			// repositoryItemCheckEdit
			// 
			this.repositoryItemCheckEdit.AutoHeight = false;
			this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
			// 
			// trColumnMaster
			// 
			this.trColumnMaster.Caption = "Main table columns";
			this.trColumnMaster.FieldName = "Master Table columns";
			this.trColumnMaster.MinWidth = 60;
			this.trColumnMaster.Name = "trColumnMaster";
			this.trColumnMaster.OptionsColumn.AllowFocus = false;
			this.trColumnMaster.OptionsColumn.AllowMove = false;
			this.trColumnMaster.OptionsColumn.ReadOnly = true;
			this.trColumnMaster.Visible = true;
			this.trColumnMaster.VisibleIndex = 1;
			this.trColumnMaster.Width = 164;
			// 
			// trColumnContent
			// 
			this.trColumnContent.Caption = "1st row content";
			this.trColumnContent.FieldName = "Master 1st row";
			this.trColumnContent.MinWidth = 60;
			this.trColumnContent.Name = "trColumnContent";
			this.trColumnContent.OptionsColumn.AllowFocus = false;
			this.trColumnContent.OptionsColumn.AllowMove = false;
			this.trColumnContent.OptionsColumn.AllowSort = false;
			this.trColumnContent.OptionsColumn.ReadOnly = true;
			this.trColumnContent.Visible = true;
			this.trColumnContent.VisibleIndex = 2;
			this.trColumnContent.Width = 152;
			// 
			// trColumnMasterAction
			// 
			this.trColumnMasterAction.Caption = "Action";
			this.trColumnMasterAction.FieldName = "Action";
			this.trColumnMasterAction.ImageIndex = 0;
			this.trColumnMasterAction.MinWidth = 16;
			this.trColumnMasterAction.Name = "trColumnMasterAction";
			this.trColumnMasterAction.OptionsColumn.AllowFocus = false;
			this.trColumnMasterAction.OptionsColumn.AllowMove = false;
			this.trColumnMasterAction.OptionsColumn.AllowSize = false;
			this.trColumnMasterAction.OptionsColumn.AllowSort = false;
			this.trColumnMasterAction.OptionsColumn.FixedWidth = true;
			this.trColumnMasterAction.OptionsColumn.ReadOnly = true;
			this.trColumnMasterAction.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
			this.trColumnMasterAction.Visible = true;
			this.trColumnMasterAction.VisibleIndex = 3;
			this.trColumnMasterAction.Width = 50;
			// 
			// trColumnLookup
			// 
			this.trColumnLookup.AppearanceCell.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.trColumnLookup.AppearanceCell.Options.UseFont = true;
			this.trColumnLookup.Caption = "Lookup table columns";
			this.trColumnLookup.ColumnEdit = this.trLookupColumnCombo;
			this.trColumnLookup.FieldName = "Lookup Table columns";
			this.trColumnLookup.MinWidth = 60;
			this.trColumnLookup.Name = "trColumnLookup";
			this.trColumnLookup.OptionsColumn.AllowMove = false;
			this.trColumnLookup.OptionsColumn.AllowSize = false;
			this.trColumnLookup.OptionsColumn.AllowSort = false;
			this.trColumnLookup.Visible = true;
			this.trColumnLookup.VisibleIndex = 4;
			this.trColumnLookup.Width = 164;
			// 
			// trLookupColumnCombo
			// 
			this.trLookupColumnCombo.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.trLookupColumnCombo.Appearance.Options.UseFont = true;
			this.trLookupColumnCombo.AppearanceDropDown.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.trLookupColumnCombo.AppearanceDropDown.Options.UseFont = true;
			this.trLookupColumnCombo.AutoHeight = false;
			this.trLookupColumnCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.trLookupColumnCombo.DropDownItemHeight = 24;
			this.trLookupColumnCombo.ImmediatePopup = true;
			this.trLookupColumnCombo.Items.AddRange(new object[] {
			"Test 1",
			"Test 2",
			"Test 3",
			"Test 4"});
			this.trLookupColumnCombo.Name = "trLookupColumnCombo";
			this.trLookupColumnCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.trLookupColumnCombo.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.OnLookupColumnComboCloseUp);
			this.trLookupColumnCombo.Popup += new System.EventHandler(this.OnLookupColumnComboPopup);
			this.trLookupColumnCombo.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnLookupColumnComboMouseWheel);
			// 
			// cbMasterHasHeader
			// 
			this.cbMasterHasHeader.Location = new System.Drawing.Point(17, 88);
			this.cbMasterHasHeader.Name = "cbMasterHasHeader";
			this.cbMasterHasHeader.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbMasterHasHeader.Properties.Appearance.Options.UseFont = true;
			this.cbMasterHasHeader.Properties.AutoWidth = true;
			this.cbMasterHasHeader.Properties.Caption = "Main table has headers";
			this.cbMasterHasHeader.Size = new System.Drawing.Size(143, 19);
			this.cbMasterHasHeader.TabIndex = 1;
			// 
			// cbLookupHasHeader
			// 
			this.cbLookupHasHeader.Location = new System.Drawing.Point(184, 88);
			this.cbLookupHasHeader.Name = "cbLookupHasHeader";
			this.cbLookupHasHeader.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbLookupHasHeader.Properties.Appearance.Options.UseFont = true;
			this.cbLookupHasHeader.Properties.AutoWidth = true;
			this.cbLookupHasHeader.Properties.Caption = "Lookup table has headers";
			this.cbLookupHasHeader.Size = new System.Drawing.Size(156, 19);
			this.cbLookupHasHeader.TabIndex = 2;
			// 
			// cbCaseSensitive
			// 
			this.cbCaseSensitive.Location = new System.Drawing.Point(356, 88);
			this.cbCaseSensitive.Name = "cbCaseSensitive";
			this.cbCaseSensitive.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cbCaseSensitive.Properties.Appearance.Options.UseFont = true;
			this.cbCaseSensitive.Properties.AutoWidth = true;
			this.cbCaseSensitive.Properties.Caption = "Case-sensitive matching";
			this.cbCaseSensitive.Size = new System.Drawing.Size(151, 19);
			this.cbCaseSensitive.TabIndex = 3;
			this.cbCaseSensitive.CheckedChanged += new System.EventHandler(this.OnCaseSensitiveCheckedChanged);
			// 
			// btnAutoSelect
			// 
			this.btnAutoSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAutoSelect.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnAutoSelect.Appearance.Options.UseFont = true;
			this.btnAutoSelect.Enabled = false;
			this.btnAutoSelect.Location = new System.Drawing.Point(18, 390);
			this.btnAutoSelect.LookAndFeel.SkinName = "White_buttons";
			this.btnAutoSelect.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnAutoSelect.Name = "btnAutoSelect";
			this.btnAutoSelect.Size = new System.Drawing.Size(100, 24);
			this.btnAutoSelect.TabIndex = 5;
			this.btnAutoSelect.Text = "Auto Select";
			this.btnAutoSelect.Click += new System.EventHandler(this.OnBtnAutoSelectClick);
			// 
			// btnUnselectAll
			// 
			this.btnUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnUnselectAll.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.btnUnselectAll.Appearance.Options.UseFont = true;
			this.btnUnselectAll.Enabled = false;
			this.btnUnselectAll.Location = new System.Drawing.Point(124, 390);
			this.btnUnselectAll.LookAndFeel.SkinName = "White_buttons";
			this.btnUnselectAll.LookAndFeel.UseDefaultLookAndFeel = false;
			this.btnUnselectAll.Name = "btnUnselectAll";
			this.btnUnselectAll.Size = new System.Drawing.Size(100, 24);
			this.btnUnselectAll.TabIndex = 6;
			this.btnUnselectAll.Text = "Unselect All";
			this.btnUnselectAll.Click += new System.EventHandler(this.OnBtnUnselectAllClick);
			// 
			// labelMatchCount
			// 
			this.labelMatchCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelMatchCount.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelMatchCount.Appearance.Options.UseFont = true;
			this.labelMatchCount.Appearance.Options.UseTextOptions = true;
			this.labelMatchCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.labelMatchCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelMatchCount.Location = new System.Drawing.Point(372, 392);
			this.labelMatchCount.Name = "labelMatchCount";
			this.labelMatchCount.Size = new System.Drawing.Size(214, 19);
			this.labelMatchCount.TabIndex = 7;
			this.labelMatchCount.Text = "Matching columns:";
			// 
			// KeyColumnsTab
			// 
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.labelMatchCount);
			this.Controls.Add(this.btnUnselectAll);
			this.Controls.Add(this.btnAutoSelect);
			this.Controls.Add(this.cbCaseSensitive);
			this.Controls.Add(this.cbLookupHasHeader);
			this.Controls.Add(this.cbMasterHasHeader);
			this.Controls.Add(this.trKeyColumns);
			this.LookAndFeel.SkinName = "Blue_buttons";
			this.Name = "KeyColumnsTab";
			this.Resize += new System.EventHandler(this.OnResize);
			this.Controls.SetChildIndex(this.headerToolTip, 0);
			this.Controls.SetChildIndex(this.trKeyColumns, 0);
			this.Controls.SetChildIndex(this.cbMasterHasHeader, 0);
			this.Controls.SetChildIndex(this.cbLookupHasHeader, 0);
			this.Controls.SetChildIndex(this.cbCaseSensitive, 0);
			this.Controls.SetChildIndex(this.btnAutoSelect, 0);
			this.Controls.SetChildIndex(this.btnUnselectAll, 0);
			this.Controls.SetChildIndex(this.labelMatchCount, 0);
			((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trKeyColumns)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trLookupColumnCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbMasterHasHeader.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbLookupHasHeader.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCaseSensitive.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraTreeList.TreeList trKeyColumns;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnCheckBox;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnMaster;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnMasterAction;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnLookup;
		private DevExpress.XtraEditors.Repository.RepositoryItemComboBox trLookupColumnCombo;
		private DevExpress.XtraEditors.CheckEdit cbMasterHasHeader;
		private DevExpress.XtraEditors.CheckEdit cbLookupHasHeader;
		private DevExpress.XtraEditors.CheckEdit cbCaseSensitive;
		private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnContent;
		private DevExpress.XtraEditors.SimpleButton btnAutoSelect;
		private DevExpress.XtraEditors.SimpleButton btnUnselectAll;
		private DevExpress.XtraEditors.LabelControl labelMatchCount;
	}
}
