namespace ObroVik.AddIns.XLMergeTables
{
    partial class AddColumnsTab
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
            trAddColumns = new DevExpress.XtraTreeList.TreeList();
            trColumnCheckBox = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            trColumnMaster = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            trColumnAction = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            trColumnLookup = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            trLookupColumnCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            btnUnselectAll = new DevExpress.XtraEditors.SimpleButton();
            btnAutoSelect = new DevExpress.XtraEditors.SimpleButton();
            labelAddCount = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)headerToolTip).BeginInit();
            ((System.ComponentModel.ISupportInitialize)trAddColumns).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)trLookupColumnCombo).BeginInit();
            SuspendLayout();
            // 
            // headerToolTip
            // 
            headerToolTip.Appearance.ForeColor = System.Drawing.Color.FromArgb(51, 51, 51);
            headerToolTip.Appearance.Options.UseForeColor = true;
            headerToolTip.CaptionFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            headerToolTip.CaptionForeColor = System.Drawing.SystemColors.WindowText;
            headerToolTip.CaptionSuperToolTipImage = AddinImages.select_columns_to_add;
            headerToolTip.CaptionToolTipVisible = true;
            headerToolTip.StepText = " ";
            headerToolTip.TabIndex = 0;
            // 
            // trAddColumns
            // 
            trAddColumns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            trAddColumns.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            trAddColumns.Appearance.HeaderPanel.Options.UseFont = true;
            trAddColumns.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            trAddColumns.Appearance.Row.Options.UseFont = true;
            trAddColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            trAddColumns.Appearance.SelectedRow.Options.UseForeColor = true;
            trAddColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            trAddColumns.ColumnPanelRowHeight = 23;
            trAddColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { trColumnCheckBox, trColumnMaster, trColumnAction, trColumnLookup });
            trAddColumns.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            trAddColumns.Location = new System.Drawing.Point(18, 86);
            trAddColumns.Name = "trAddColumns";
            trAddColumns.BeginUnboundLoad();
            trAddColumns.AppendNode(new object[] { null, null, null, null }, -1);
            trAddColumns.AppendNode(new object[] { null, null, null, null }, -1);
            trAddColumns.EndUnboundLoad();
            trAddColumns.OptionsBehavior.AutoSelectAllInEditor = false;
            trAddColumns.OptionsBehavior.PopulateServiceColumns = true;
            trAddColumns.OptionsMenu.EnableColumnMenu = false;
            trAddColumns.OptionsMenu.EnableFooterMenu = false;
            trAddColumns.OptionsNavigation.MoveOnEdit = false;
            trAddColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
            trAddColumns.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFocus;
            trAddColumns.OptionsView.ShowButtons = false;
            trAddColumns.OptionsView.ShowIndentAsRowStyle = true;
            trAddColumns.OptionsView.ShowIndicator = false;
            trAddColumns.OptionsView.ShowRoot = false;
            trAddColumns.OptionsView.ShowVertLines = false;
            trAddColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemCheckEdit, trLookupColumnCombo, repositoryItemTextEdit1 });
            trAddColumns.RowHeight = 23;
            trAddColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedCell;
            trAddColumns.Size = new System.Drawing.Size(568, 250);
            trAddColumns.TabIndex = 1;
            trAddColumns.NodeCellStyle += OnTrAddColumnsNodeCellStyle;
            trAddColumns.HiddenEditor += OnTrAddColumnsHiddenEditor;
            trAddColumns.CustomDrawColumnHeader += OnTrAddColumnsCustomDrawColumnHeader;
            trAddColumns.CustomDrawNodeCell += OnTrAddColumnsCustomDrawNodeCell;
            trAddColumns.CellValueChanging += OnTrAddColumnsCellValueChanging;
            trAddColumns.Paint += OnTrAddColumnsPaint;
            trAddColumns.DoubleClick += OnTrAddColumnsDoubleClick;
            trAddColumns.KeyDown += OnTrAddColumnsKeyDown;
            trAddColumns.MouseDown += OnTrAddColumnsMouseDown;
            // 
            // trColumnCheckBox
            // 
            trColumnCheckBox.AllowIncrementalSearch = false;
            trColumnCheckBox.ColumnEdit = repositoryItemCheckEdit;
            trColumnCheckBox.Name = "trColumnCheckBox";
            trColumnCheckBox.OptionsColumn.AllowMove = false;
            trColumnCheckBox.OptionsColumn.AllowSize = false;
            trColumnCheckBox.OptionsColumn.AllowSort = false;
            trColumnCheckBox.OptionsColumn.FixedWidth = true;
            trColumnCheckBox.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            trColumnCheckBox.Visible = true;
            trColumnCheckBox.VisibleIndex = 0;
            trColumnCheckBox.Width = 23;
            // 
            // repositoryItemCheckEdit
            // 
            repositoryItemCheckEdit.AutoHeight = false;
            repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // trColumnMaster
            // 
            trColumnMaster.AppearanceHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            trColumnMaster.AppearanceHeader.Options.UseFont = true;
            trColumnMaster.Caption = "Main table columns";
            trColumnMaster.ColumnEdit = repositoryItemTextEdit1;
            trColumnMaster.FieldName = "Master columns";
            trColumnMaster.MinWidth = 50;
            trColumnMaster.Name = "trColumnMaster";
            trColumnMaster.OptionsColumn.AllowEdit = false;
            trColumnMaster.OptionsColumn.AllowFocus = false;
            trColumnMaster.OptionsColumn.AllowMove = false;
            trColumnMaster.OptionsColumn.AllowSort = false;
            trColumnMaster.OptionsFilter.AllowAutoFilter = false;
            trColumnMaster.OptionsFilter.AllowFilter = false;
            trColumnMaster.Visible = true;
            trColumnMaster.VisibleIndex = 1;
            trColumnMaster.Width = 129;
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // trColumnAction
            // 
            trColumnAction.Caption = "Action";
            trColumnAction.FieldName = "Action";
            trColumnAction.ImageIndex = 0;
            trColumnAction.MinWidth = 16;
            trColumnAction.Name = "trColumnAction";
            trColumnAction.OptionsColumn.AllowEdit = false;
            trColumnAction.OptionsColumn.AllowFocus = false;
            trColumnAction.OptionsColumn.AllowMove = false;
            trColumnAction.OptionsColumn.AllowSize = false;
            trColumnAction.OptionsColumn.AllowSort = false;
            trColumnAction.OptionsColumn.FixedWidth = true;
            trColumnAction.OptionsColumn.ReadOnly = true;
            trColumnAction.OptionsFilter.AllowAutoFilter = false;
            trColumnAction.OptionsFilter.AllowFilter = false;
            trColumnAction.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            trColumnAction.Visible = true;
            trColumnAction.VisibleIndex = 2;
            trColumnAction.Width = 50;
            // 
            // trColumnLookup
            // 
            trColumnLookup.Caption = "Lookup table columns";
            trColumnLookup.FieldName = "Lookup columns";
            trColumnLookup.MinWidth = 50;
            trColumnLookup.Name = "trColumnLookup";
            trColumnLookup.OptionsColumn.AllowEdit = false;
            trColumnLookup.OptionsColumn.AllowFocus = false;
            trColumnLookup.OptionsColumn.AllowMove = false;
            trColumnLookup.OptionsColumn.AllowSize = false;
            trColumnLookup.OptionsColumn.AllowSort = false;
            trColumnLookup.OptionsFilter.AllowAutoFilter = false;
            trColumnLookup.OptionsFilter.AllowFilter = false;
            trColumnLookup.Visible = true;
            trColumnLookup.VisibleIndex = 3;
            trColumnLookup.Width = 138;
            // 
            // trLookupColumnCombo
            // 
            trLookupColumnCombo.AutoHeight = false;
            trLookupColumnCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            trLookupColumnCombo.ImmediatePopup = true;
            trLookupColumnCombo.Items.AddRange(new object[] { "Test 1", "Test 2", "Test 3", "Test 4" });
            trLookupColumnCombo.Name = "trLookupColumnCombo";
            trLookupColumnCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnUnselectAll
            // 
            btnUnselectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnUnselectAll.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnUnselectAll.Appearance.Options.UseFont = true;
            btnUnselectAll.Location = new System.Drawing.Point(124, 390);
            btnUnselectAll.LookAndFeel.SkinName = "White_buttons";
            btnUnselectAll.LookAndFeel.UseDefaultLookAndFeel = false;
            btnUnselectAll.Name = "btnUnselectAll";
            btnUnselectAll.Size = new System.Drawing.Size(100, 24);
            btnUnselectAll.TabIndex = 3;
            btnUnselectAll.Text = "Unselect All";
            btnUnselectAll.Click += OnBtnUnselectAllClick;
            // 
            // btnAutoSelect
            // 
            btnAutoSelect.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnAutoSelect.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            btnAutoSelect.Appearance.Options.UseFont = true;
            btnAutoSelect.Location = new System.Drawing.Point(18, 390);
            btnAutoSelect.LookAndFeel.SkinName = "White_buttons";
            btnAutoSelect.LookAndFeel.UseDefaultLookAndFeel = false;
            btnAutoSelect.Name = "btnAutoSelect";
            btnAutoSelect.Size = new System.Drawing.Size(100, 24);
            btnAutoSelect.TabIndex = 2;
            btnAutoSelect.Text = "Select All";
            btnAutoSelect.Click += OnBtnSelectAllClick;
            // 
            // labelAddCount
            // 
            labelAddCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            labelAddCount.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            labelAddCount.Appearance.Options.UseFont = true;
            labelAddCount.Appearance.Options.UseTextOptions = true;
            labelAddCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            labelAddCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            labelAddCount.Location = new System.Drawing.Point(372, 390);
            labelAddCount.Name = "labelAddCount";
            labelAddCount.Size = new System.Drawing.Size(214, 19);
            labelAddCount.TabIndex = 8;
            labelAddCount.Text = "Add:";
            // 
            // AddColumnsTab
            // 
            Appearance.BackColor = System.Drawing.Color.Transparent;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(labelAddCount);
            Controls.Add(btnUnselectAll);
            Controls.Add(btnAutoSelect);
            Controls.Add(trAddColumns);
            Name = "AddColumnsTab";
            Resize += OnResize;
            Controls.SetChildIndex(headerToolTip, 0);
            Controls.SetChildIndex(trAddColumns, 0);
            Controls.SetChildIndex(btnAutoSelect, 0);
            Controls.SetChildIndex(btnUnselectAll, 0);
            Controls.SetChildIndex(labelAddCount, 0);
            ((System.ComponentModel.ISupportInitialize)headerToolTip).EndInit();
            ((System.ComponentModel.ISupportInitialize)trAddColumns).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemCheckEdit).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)trLookupColumnCombo).EndInit();
            ResumeLayout(false);
        }

        private DevExpress.XtraTreeList.TreeList trAddColumns;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnCheckBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnMaster;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnAction;
        private DevExpress.XtraTreeList.Columns.TreeListColumn trColumnLookup;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox trLookupColumnCombo;
        private DevExpress.XtraEditors.SimpleButton btnUnselectAll;
        private DevExpress.XtraEditors.SimpleButton btnAutoSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.LabelControl labelAddCount;
        #endregion
    }
}
