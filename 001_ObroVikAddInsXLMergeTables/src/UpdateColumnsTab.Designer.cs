namespace ObroVik.AddIns.XLMergeTables
{
    partial class UpdateColumnsTab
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.btnAutoSelect = new DevExpress.XtraEditors.SimpleButton();
            this.trUpdateColumns = new DevExpress.XtraTreeList.TreeList();
            this.trColumnCheckBox = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.trColumnMaster = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.trColumnAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.trColumnLookup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.trLookupColumnCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnUnselectAll = new DevExpress.XtraEditors.SimpleButton();
            this.labelUpdateCount = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trUpdateColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trLookupColumnCombo)).BeginInit();
            this.SuspendLayout();
            // 
            // headerToolTip
            // 
            this.headerToolTip.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.headerToolTip.Appearance.Options.UseForeColor = true;
            this.headerToolTip.CaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.headerToolTip.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            this.headerToolTip.CaptionSuperToolTipImage = global::ObroVik.AddIns.XLMergeTables.AddinImages.select_columns_to_update;
            this.headerToolTip.CaptionToolTipVisible = true;
            this.headerToolTip.StepText = " ";
            this.headerToolTip.TabIndex = 0;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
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
            this.btnAutoSelect.TabIndex = 6;
            this.btnAutoSelect.Text = "Auto Select";
            this.btnAutoSelect.Click += new System.EventHandler(this.OnAutoSelectClick);
            // 
            // trUpdateColumns
            // 
            this.trUpdateColumns.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trUpdateColumns.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.trUpdateColumns.Appearance.HeaderPanel.Options.UseFont = true;
            this.trUpdateColumns.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.trUpdateColumns.Appearance.Row.Options.UseFont = true;
            this.trUpdateColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.trUpdateColumns.Appearance.SelectedRow.Options.UseForeColor = true;
            this.trUpdateColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.trUpdateColumns.ColumnPanelRowHeight = 23;
            this.trUpdateColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.trColumnCheckBox,
            this.trColumnMaster,
            this.trColumnAction,
            this.trColumnLookup});
            this.trUpdateColumns.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.trUpdateColumns.Location = new System.Drawing.Point(18, 86);
            this.trUpdateColumns.Name = "trUpdateColumns";
            this.trUpdateColumns.BeginUnboundLoad();
            this.trUpdateColumns.AppendNode(new object[] {
            null,
            null,
            null,
            null}, -1);
            this.trUpdateColumns.AppendNode(new object[] {
            null,
            null,
            null,
            null}, -1);
            this.trUpdateColumns.EndUnboundLoad();
            this.trUpdateColumns.OptionsBehavior.PopulateServiceColumns = true;
            this.trUpdateColumns.OptionsMenu.EnableColumnMenu = false;
            this.trUpdateColumns.OptionsMenu.EnableFooterMenu = false;
            this.trUpdateColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.trUpdateColumns.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
            this.trUpdateColumns.OptionsView.ShowButtons = false;
            this.trUpdateColumns.OptionsView.ShowIndentAsRowStyle = true;
            this.trUpdateColumns.OptionsView.ShowIndicator = false;
            this.trUpdateColumns.OptionsView.ShowRoot = false;
            this.trUpdateColumns.OptionsView.ShowVertLines = false;
            this.trUpdateColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit,
            this.trLookupColumnCombo});
            this.trUpdateColumns.RowHeight = 23;
            this.trUpdateColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
            this.trUpdateColumns.Size = new System.Drawing.Size(568, 250);
            this.trUpdateColumns.TabIndex = 5;
            this.trUpdateColumns.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.OnTrUpdateColumnsNodeCellStyle);
            this.trUpdateColumns.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.OnTrUpdateColumnsFocusedNodeChanged);
            this.trUpdateColumns.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.OnTrUpdateColumnsCustomDrawColumnHeader);
            this.trUpdateColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.OnTrUpdateColumnsCustomDrawNodeCell);
            this.trUpdateColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.OnTrUpdateColumnsCellValueChanging);
            this.trUpdateColumns.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.OnTrUpdateColumnsShowingEditor);
            this.trUpdateColumns.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.OnTrUpdateColumnsFilterNode);
            this.trUpdateColumns.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTrUpdateColumns_Paint);
            this.trUpdateColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTrUpdateColumnsMouseDown);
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
            this.trColumnMaster.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.trColumnMaster.AppearanceHeader.Options.UseFont = true;
            this.trColumnMaster.Caption = "Main table columns";
            this.trColumnMaster.FieldName = "Master columns";
            this.trColumnMaster.MinWidth = 50;
            this.trColumnMaster.Name = "trColumnMaster";
            this.trColumnMaster.OptionsColumn.AllowFocus = false;
            this.trColumnMaster.OptionsColumn.AllowMove = false;
            this.trColumnMaster.OptionsColumn.AllowSort = false;
            this.trColumnMaster.OptionsColumn.ReadOnly = true;
            this.trColumnMaster.OptionsFilter.AllowAutoFilter = false;
            this.trColumnMaster.OptionsFilter.AllowFilter = false;
            this.trColumnMaster.Visible = true;
            this.trColumnMaster.VisibleIndex = 1;
            this.trColumnMaster.Width = 129;
            // 
            // trColumnAction
            // 
            this.trColumnAction.Caption = "Action";
            this.trColumnAction.FieldName = "Action";
            this.trColumnAction.ImageIndex = 0;
            this.trColumnAction.MinWidth = 16;
            this.trColumnAction.Name = "trColumnAction";
            this.trColumnAction.OptionsColumn.AllowFocus = false;
            this.trColumnAction.OptionsColumn.AllowMove = false;
            this.trColumnAction.OptionsColumn.AllowSize = false;
            this.trColumnAction.OptionsColumn.AllowSort = false;
            this.trColumnAction.OptionsColumn.FixedWidth = true;
            this.trColumnAction.OptionsColumn.ReadOnly = true;
            this.trColumnAction.OptionsFilter.AllowAutoFilter = false;
            this.trColumnAction.OptionsFilter.AllowFilter = false;
            this.trColumnAction.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.trColumnAction.Visible = true;
            this.trColumnAction.VisibleIndex = 2;
            this.trColumnAction.Width = 50;
            // 
            // trColumnLookup
            // 
            this.trColumnLookup.Caption = "Lookup table columns";
            this.trColumnLookup.ColumnEdit = this.trLookupColumnCombo;
            this.trColumnLookup.FieldName = "Lookup columns";
            this.trColumnLookup.MinWidth = 50;
            this.trColumnLookup.Name = "trColumnLookup";
            this.trColumnLookup.OptionsColumn.AllowMove = false;
            this.trColumnLookup.OptionsColumn.AllowSize = false;
            this.trColumnLookup.OptionsColumn.AllowSort = false;
            this.trColumnLookup.OptionsFilter.AllowAutoFilter = false;
            this.trColumnLookup.OptionsFilter.AllowFilter = false;
            this.trColumnLookup.Visible = true;
            this.trColumnLookup.VisibleIndex = 3;
            this.trColumnLookup.Width = 138;
            // 
            // trLookupColumnCombo
            // 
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
            this.btnUnselectAll.TabIndex = 7;
            this.btnUnselectAll.Text = "Unselect All";
            this.btnUnselectAll.Click += new System.EventHandler(this.OnUnselectAllClick);
            // 
            // labelUpdateCount
            // 
            this.labelUpdateCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelUpdateCount.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelUpdateCount.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.labelUpdateCount.Appearance.Options.UseFont = true;
            this.labelUpdateCount.Appearance.Options.UseForeColor = true;
            this.labelUpdateCount.Appearance.Options.UseTextOptions = true;
            this.labelUpdateCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelUpdateCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelUpdateCount.Location = new System.Drawing.Point(372, 390);
            this.labelUpdateCount.Name = "labelUpdateCount";
            this.labelUpdateCount.Size = new System.Drawing.Size(214, 19);
            this.labelUpdateCount.TabIndex = 8;
            this.labelUpdateCount.Text = "Update:";
            // 
            // UpdateColumnsTab
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelUpdateCount);
            this.Controls.Add(this.btnUnselectAll);
            this.Controls.Add(this.trUpdateColumns);
            this.Controls.Add(this.btnAutoSelect);
            this.Name = "UpdateColumnsTab";
            this.Resize += new System.EventHandler(this.OnResize);
            this.Controls.SetChildIndex(this.headerToolTip, 0);
            this.Controls.SetChildIndex(this.btnAutoSelect, 0);
            this.Controls.SetChildIndex(this.trUpdateColumns, 0);
            this.Controls.SetChildIndex(this.btnUnselectAll, 0);
            this.Controls.SetChildIndex(this.labelUpdateCount, 0);
            ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trUpdateColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trLookupColumnCombo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraEditors.SimpleButton btnAutoSelect;
        private DevExpress.XtraTreeList.TreeList trUpdateColumns;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnCheckBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnMaster;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnAction;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnLookup;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox trLookupColumnCombo;
        private DevExpress.XtraEditors.SimpleButton btnUnselectAll;
        private DevExpress.XtraEditors.LabelControl labelUpdateCount;
    }
}
