/*
 * Shows each column of the second source (the lookup table) as a row in a flat tree list, with a
 * check box, an action and a target master-table column, and turns the user's choices into the
 * lists that ActionProcess.FirstSource consumes. The owning wizard calls AfterFillColumnNames to
 * build the rows and OnSelectedChange when the page is entered, which refills the combobox item
 * lists and, after key columns change, resets every row. OnSelectedChanging rebuilds
 * InsertedRange2Columns and UpdatedColumns from the checked rows and throws a warning for an
 * incomplete update row. Every check-box, combobox and button path goes through
 * tblDisplayColumns_SetChecked, so rows matched to key columns always end up as read-only
 * MatchWith rows. A filter combobox, sorting and count labels are all driven by the action cell
 * value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections.Generic;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Internal;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using ObroVik.AddIns.XLMergeTables.Actions;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes;

namespace ObroVik.AddIns.XLMergeTables.Forms
{
    public class tsDisplayColumns : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// These are indices into the cmbShowRowsByType items: 1 is "add to the end only", 2 is
        /// "update values in only" and 3 is "matching columns". Index 0, "all columns", has no
        /// constant because it turns filtering off.
        /// </summary>
        private const int ACTION_FILTER_SHOW_ADDED_COLUMNS = 1;
        private const int ACTION_FILTER_SHOW_UPDATED_COLUMNS = 2;
        private const int ACTION_FILTER_SHOW_MATCHING_COLUMNS = 3;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel DisplayColumnsTitlePanel;
        private System.Windows.Forms.PictureBox DisplayColumnsTitleImage;
        private DevExpress.XtraEditors.LabelControl DisplayColumnsTitleLabel;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PanelControl DisplayColumnsMainPanel;
        private DevExpress.XtraEditors.LabelControl ActionSuperTip;
        private DevExpress.XtraEditors.PanelControl DisplayColumnsTablePanel;
        private DevExpress.XtraTreeList.TreeList tblDisplayColumnsRange2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionChecked;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionLookupColumn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionActionType;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ActionTypeRepositoryItemComboBox;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colActionMasterColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox firstRangeRepositoryItemComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox DisabledRepositoryItemComboBox;
        private DevExpress.XtraEditors.ComboBoxEdit cmbShowRowsByType;
        private DevExpress.XtraEditors.LabelControl lblShowRowsByType;
        private DevExpress.XtraEditors.LabelControl lblRange2AddedColumnsCount;
        private DevExpress.XtraEditors.LabelControl Range2AddedColumnsCountCaption;
        private DevExpress.XtraEditors.LabelControl lblRange2UpdatedColumnsCount;
        private DevExpress.XtraEditors.LabelControl Range2UpdatedColumnsCountCaption;
        private DevExpress.XtraEditors.SimpleButton btnClearAllRange2;
        private DevExpress.XtraEditors.SimpleButton btnSelectAllRange2;
        /// <summary>
        /// The hosting wizard. It supplies ActionProcess, the key-columns panel, resources and the
        /// helper that pops up a column's combobox.
        /// </summary>
        private mtwWizard owner;

        /// <summary>
        /// components owns the tooltip controller, so disposing it here releases that controller as
        /// well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each row is an unbound node whose four cell values follow the column order: checked
        /// flag, lookup column, action, master column. The action and master cells swap editors per
        /// row in CustomNodeCellEdit. Both buttons share one click handler, and both editable
        /// comboboxes share one CloseUp handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tsDisplayColumns));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.DisplayColumnsTitlePanel = new System.Windows.Forms.Panel();
            this.DisplayColumnsTitleImage = new System.Windows.Forms.PictureBox();
            this.DisplayColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.DisplayColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
            this.ActionSuperTip = new DevExpress.XtraEditors.LabelControl();
            this.DisplayColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
            this.tblDisplayColumnsRange2 = new DevExpress.XtraTreeList.TreeList();
            this.colActionChecked = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.colActionLookupColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colActionActionType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ActionTypeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.colActionMasterColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.firstRangeRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.DisabledRepositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.cmbShowRowsByType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblShowRowsByType = new DevExpress.XtraEditors.LabelControl();
            this.lblRange2AddedColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.Range2AddedColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblRange2UpdatedColumnsCount = new DevExpress.XtraEditors.LabelControl();
            this.Range2UpdatedColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
            this.btnClearAllRange2 = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAllRange2 = new DevExpress.XtraEditors.SimpleButton();
            this.DisplayColumnsTitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTitleImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsMainPanel)).BeginInit();
            this.DisplayColumnsMainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTablePanel)).BeginInit();
            this.DisplayColumnsTablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tblDisplayColumnsRange2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionTypeRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisabledRepositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShowRowsByType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // DisplayColumnsTitlePanel
            // 
            this.DisplayColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DisplayColumnsTitlePanel.BackgroundImage")));
            this.DisplayColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DisplayColumnsTitlePanel.Controls.Add(this.DisplayColumnsTitleImage);
            this.DisplayColumnsTitlePanel.Controls.Add(this.DisplayColumnsTitleLabel);
            this.DisplayColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.DisplayColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
            this.DisplayColumnsTitlePanel.Name = "DisplayColumnsTitlePanel";
            this.DisplayColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
            this.DisplayColumnsTitlePanel.TabIndex = 41;
            // 
            // DisplayColumnsTitleImage
            // 
            this.DisplayColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
            this.DisplayColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.DisplayColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
            this.DisplayColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
            this.DisplayColumnsTitleImage.Name = "DisplayColumnsTitleImage";
            this.DisplayColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
            this.DisplayColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
            this.DisplayColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.DisplayColumnsTitleImage.TabIndex = 5;
            this.DisplayColumnsTitleImage.TabStop = false;
            // 
            // DisplayColumnsTitleLabel
            // 
            this.DisplayColumnsTitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DisplayColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.DisplayColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
            this.DisplayColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.DisplayColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.DisplayColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.DisplayColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
            this.DisplayColumnsTitleLabel.Name = "DisplayColumnsTitleLabel";
            this.DisplayColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
            this.DisplayColumnsTitleLabel.Size = new System.Drawing.Size(367, 60);
            this.DisplayColumnsTitleLabel.TabIndex = 1;
            this.DisplayColumnsTitleLabel.Text = "Select columns that will be updated in or added to the Master Table";
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 30000;
            this.toolTipController1.InitialDelay = 50;
            this.toolTipController1.ReshowDelay = 50;
            this.toolTipController1.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            this.toolTipController1.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.toolTipController1_BeforeShow);
            // 
            // DisplayColumnsMainPanel
            // 
            this.DisplayColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DisplayColumnsMainPanel.Controls.Add(this.ActionSuperTip);
            this.DisplayColumnsMainPanel.Controls.Add(this.DisplayColumnsTablePanel);
            this.DisplayColumnsMainPanel.Controls.Add(this.cmbShowRowsByType);
            this.DisplayColumnsMainPanel.Controls.Add(this.lblShowRowsByType);
            this.DisplayColumnsMainPanel.Controls.Add(this.lblRange2AddedColumnsCount);
            this.DisplayColumnsMainPanel.Controls.Add(this.Range2AddedColumnsCountCaption);
            this.DisplayColumnsMainPanel.Controls.Add(this.lblRange2UpdatedColumnsCount);
            this.DisplayColumnsMainPanel.Controls.Add(this.Range2UpdatedColumnsCountCaption);
            this.DisplayColumnsMainPanel.Controls.Add(this.btnClearAllRange2);
            this.DisplayColumnsMainPanel.Controls.Add(this.btnSelectAllRange2);
            this.DisplayColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DisplayColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
            this.DisplayColumnsMainPanel.Name = "DisplayColumnsMainPanel";
            this.DisplayColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
            this.DisplayColumnsMainPanel.TabIndex = 42;
            // 
            // ActionSuperTip
            // 
            this.ActionSuperTip.Location = new System.Drawing.Point(313, 11);
            this.ActionSuperTip.Name = "ActionSuperTip";
            this.ActionSuperTip.Size = new System.Drawing.Size(75, 13);
            toolTipItem1.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            toolTipItem1.Appearance.Options.UseImage = true;
            toolTipItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolTipItem1.Image")));
            superToolTip1.Items.Add(toolTipItem1);
            this.ActionSuperTip.SuperTip = superToolTip1;
            this.ActionSuperTip.TabIndex = 61;
            this.ActionSuperTip.Text = "Action SuperTip";
            this.ActionSuperTip.Visible = false;
            // 
            // DisplayColumnsTablePanel
            // 
            this.DisplayColumnsTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DisplayColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
            this.DisplayColumnsTablePanel.Appearance.Options.UseBackColor = true;
            this.DisplayColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.DisplayColumnsTablePanel.Controls.Add(this.tblDisplayColumnsRange2);
            this.DisplayColumnsTablePanel.Location = new System.Drawing.Point(13, 35);
            this.DisplayColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.DisplayColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.DisplayColumnsTablePanel.Name = "DisplayColumnsTablePanel";
            this.DisplayColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
            this.DisplayColumnsTablePanel.Size = new System.Drawing.Size(400, 233);
            this.DisplayColumnsTablePanel.TabIndex = 53;
            // 
            // tblDisplayColumnsRange2
            // 
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseForeColor = true;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseForeColor = true;
            this.tblDisplayColumnsRange2.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
            this.tblDisplayColumnsRange2.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.Options.UseBackColor = true;
            this.tblDisplayColumnsRange2.Appearance.SelectedRow.Options.UseForeColor = true;
            this.tblDisplayColumnsRange2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.tblDisplayColumnsRange2.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colActionChecked,
            this.colActionLookupColumn,
            this.colActionActionType,
            this.colActionMasterColumn});
            this.tblDisplayColumnsRange2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblDisplayColumnsRange2.Location = new System.Drawing.Point(2, 2);
            this.tblDisplayColumnsRange2.Name = "tblDisplayColumnsRange2";
            this.tblDisplayColumnsRange2.OptionsBehavior.PopulateServiceColumns = true;
            this.tblDisplayColumnsRange2.OptionsMenu.EnableColumnMenu = false;
            this.tblDisplayColumnsRange2.OptionsMenu.EnableFooterMenu = false;
            this.tblDisplayColumnsRange2.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.tblDisplayColumnsRange2.OptionsView.EnableAppearanceEvenRow = true;
            this.tblDisplayColumnsRange2.OptionsView.ShowButtons = false;
            this.tblDisplayColumnsRange2.OptionsView.ShowFocusedFrame = false;
            this.tblDisplayColumnsRange2.OptionsView.ShowIndentAsRowStyle = true;
            this.tblDisplayColumnsRange2.OptionsView.ShowIndicator = false;
            this.tblDisplayColumnsRange2.OptionsView.ShowRoot = false;
            this.tblDisplayColumnsRange2.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.firstRangeRepositoryItemComboBox,
            this.ActionTypeRepositoryItemComboBox,
            this.DisabledRepositoryItemComboBox});
            this.tblDisplayColumnsRange2.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
            this.tblDisplayColumnsRange2.Size = new System.Drawing.Size(396, 229);
            this.tblDisplayColumnsRange2.TabIndex = 0;
            this.tblDisplayColumnsRange2.CustomNodeCellEdit += new DevExpress.XtraTreeList.GetCustomNodeCellEditEventHandler(this.tblDisplayColumnsRange2_CustomNodeCellEdit);
            this.tblDisplayColumnsRange2.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tblDisplayColumnsRange2_NodeCellStyle);
            this.tblDisplayColumnsRange2.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.tblDisplayColumnsRange2_FocusedNodeChanged);
            this.tblDisplayColumnsRange2.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.tblDisplayColumnsRange2_CompareNodeValues);
            this.tblDisplayColumnsRange2.CustomDrawColumnHeader += new DevExpress.XtraTreeList.CustomDrawColumnHeaderEventHandler(this.tblDisplayColumnsRange2_CustomDrawColumnHeader);
            this.tblDisplayColumnsRange2.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblDisplayColumnsRange2_CustomDrawNodeCell);
            this.tblDisplayColumnsRange2.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblDisplayColumnsRange2_CellValueChanging);
            this.tblDisplayColumnsRange2.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.tblDisplayColumnsRange2_ShowingEditor);
            this.tblDisplayColumnsRange2.FilterNode += new DevExpress.XtraTreeList.FilterNodeEventHandler(this.tblDisplayColumnsRange2_FilterNode);
            this.tblDisplayColumnsRange2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tblDisplayColumnsRange2_MouseDown);
            // 
            // colActionChecked
            // 
            this.colActionChecked.AllowIncrementalSearch = false;
            this.colActionChecked.ColumnEdit = this.repositoryItemCheckEdit1;
            this.colActionChecked.Name = "colActionChecked";
            this.colActionChecked.OptionsColumn.AllowMove = false;
            this.colActionChecked.OptionsColumn.AllowSize = false;
            this.colActionChecked.OptionsColumn.AllowSort = false;
            this.colActionChecked.OptionsColumn.FixedWidth = true;
            this.colActionChecked.OptionsFilter.AllowAutoFilter = false;
            this.colActionChecked.OptionsFilter.AllowFilter = false;
            this.colActionChecked.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
            this.colActionChecked.Visible = true;
            this.colActionChecked.VisibleIndex = 0;
            this.colActionChecked.Width = 20;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // colActionLookupColumn
            // 
            this.colActionLookupColumn.Caption = "Lookup Table columns";
            this.colActionLookupColumn.FieldName = "Lookup Table columns";
            this.colActionLookupColumn.MinWidth = 90;
            this.colActionLookupColumn.Name = "colActionLookupColumn";
            this.colActionLookupColumn.OptionsColumn.AllowFocus = false;
            this.colActionLookupColumn.OptionsColumn.AllowMove = false;
            this.colActionLookupColumn.OptionsColumn.AllowSort = false;
            this.colActionLookupColumn.OptionsColumn.ReadOnly = true;
            this.colActionLookupColumn.OptionsFilter.AllowAutoFilter = false;
            this.colActionLookupColumn.OptionsFilter.AllowFilter = false;
            this.colActionLookupColumn.Visible = true;
            this.colActionLookupColumn.VisibleIndex = 1;
            this.colActionLookupColumn.Width = 155;
            // 
            // colActionActionType
            // 
            this.colActionActionType.Caption = "Action";
            this.colActionActionType.ColumnEdit = this.ActionTypeRepositoryItemComboBox;
            this.colActionActionType.FieldName = "Action";
            this.colActionActionType.ImageAlignment = System.Drawing.StringAlignment.Far;
            this.colActionActionType.ImageIndex = 1;
            this.colActionActionType.MinWidth = 90;
            this.colActionActionType.Name = "colActionActionType";
            this.colActionActionType.OptionsColumn.AllowMove = false;
            this.colActionActionType.OptionsColumn.AllowSort = false;
            this.colActionActionType.OptionsFilter.AllowAutoFilter = false;
            this.colActionActionType.OptionsFilter.AllowFilter = false;
            this.colActionActionType.Visible = true;
            this.colActionActionType.VisibleIndex = 2;
            this.colActionActionType.Width = 132;
            // 
            // ActionTypeRepositoryItemComboBox
            // 
            this.ActionTypeRepositoryItemComboBox.AutoHeight = false;
            this.ActionTypeRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ActionTypeRepositoryItemComboBox.ImmediatePopup = true;
            this.ActionTypeRepositoryItemComboBox.Name = "ActionTypeRepositoryItemComboBox";
            this.ActionTypeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ActionTypeRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.ActionTypeRepositoryItemComboBox_CloseUp);
            // 
            // colActionMasterColumn
            // 
            this.colActionMasterColumn.Caption = "Master Table columns";
            this.colActionMasterColumn.ColumnEdit = this.firstRangeRepositoryItemComboBox;
            this.colActionMasterColumn.FieldName = "Master Table columns";
            this.colActionMasterColumn.MinWidth = 90;
            this.colActionMasterColumn.Name = "colActionMasterColumn";
            this.colActionMasterColumn.OptionsColumn.AllowMove = false;
            this.colActionMasterColumn.OptionsColumn.AllowSort = false;
            this.colActionMasterColumn.OptionsFilter.AllowAutoFilter = false;
            this.colActionMasterColumn.OptionsFilter.AllowFilter = false;
            this.colActionMasterColumn.Visible = true;
            this.colActionMasterColumn.VisibleIndex = 3;
            this.colActionMasterColumn.Width = 155;
            // 
            // firstRangeRepositoryItemComboBox
            // 
            this.firstRangeRepositoryItemComboBox.AutoHeight = false;
            this.firstRangeRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.firstRangeRepositoryItemComboBox.ImmediatePopup = true;
            this.firstRangeRepositoryItemComboBox.Name = "firstRangeRepositoryItemComboBox";
            this.firstRangeRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.firstRangeRepositoryItemComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.ActionTypeRepositoryItemComboBox_CloseUp);
            // 
            // DisabledRepositoryItemComboBox
            // 
            this.DisabledRepositoryItemComboBox.AppearanceReadOnly.ForeColor = System.Drawing.SystemColors.GrayText;
            this.DisabledRepositoryItemComboBox.AppearanceReadOnly.Options.UseForeColor = true;
            this.DisabledRepositoryItemComboBox.AutoHeight = false;
            this.DisabledRepositoryItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, false, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false)});
            this.DisabledRepositoryItemComboBox.Name = "DisabledRepositoryItemComboBox";
            this.DisabledRepositoryItemComboBox.ReadOnly = true;
            this.DisabledRepositoryItemComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // cmbShowRowsByType
            // 
            this.cmbShowRowsByType.EditValue = "all columns";
            this.cmbShowRowsByType.Location = new System.Drawing.Point(90, 8);
            this.cmbShowRowsByType.Name = "cmbShowRowsByType";
            this.cmbShowRowsByType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbShowRowsByType.Properties.Items.AddRange(new object[] {
            "all columns",
            "add to the end only",
            "update values in only",
            "matching columns"});
            this.cmbShowRowsByType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbShowRowsByType.Size = new System.Drawing.Size(152, 20);
            this.cmbShowRowsByType.TabIndex = 52;
            this.cmbShowRowsByType.EditValueChanged += new System.EventHandler(this.cmbShowRowsByType_EditValueChanged);
            // 
            // lblShowRowsByType
            // 
            this.lblShowRowsByType.Location = new System.Drawing.Point(14, 12);
            this.lblShowRowsByType.Name = "lblShowRowsByType";
            this.lblShowRowsByType.Size = new System.Drawing.Size(71, 13);
            this.lblShowRowsByType.TabIndex = 60;
            this.lblShowRowsByType.Text = "Show columns:";
            // 
            // lblRange2AddedColumnsCount
            // 
            this.lblRange2AddedColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRange2AddedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange2AddedColumnsCount.Location = new System.Drawing.Point(394, 280);
            this.lblRange2AddedColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblRange2AddedColumnsCount.Name = "lblRange2AddedColumnsCount";
            this.lblRange2AddedColumnsCount.Size = new System.Drawing.Size(19, 13);
            this.lblRange2AddedColumnsCount.TabIndex = 59;
            this.lblRange2AddedColumnsCount.Text = "0";
            // 
            // Range2AddedColumnsCountCaption
            // 
            this.Range2AddedColumnsCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Range2AddedColumnsCountCaption.Location = new System.Drawing.Point(365, 280);
            this.Range2AddedColumnsCountCaption.Name = "Range2AddedColumnsCountCaption";
            this.Range2AddedColumnsCountCaption.Size = new System.Drawing.Size(23, 13);
            this.Range2AddedColumnsCountCaption.TabIndex = 58;
            this.Range2AddedColumnsCountCaption.Text = "Add:";
            // 
            // lblRange2UpdatedColumnsCount
            // 
            this.lblRange2UpdatedColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRange2UpdatedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRange2UpdatedColumnsCount.Location = new System.Drawing.Point(319, 280);
            this.lblRange2UpdatedColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
            this.lblRange2UpdatedColumnsCount.Name = "lblRange2UpdatedColumnsCount";
            this.lblRange2UpdatedColumnsCount.Size = new System.Drawing.Size(19, 13);
            this.lblRange2UpdatedColumnsCount.TabIndex = 57;
            this.lblRange2UpdatedColumnsCount.Text = "0";
            // 
            // Range2UpdatedColumnsCountCaption
            // 
            this.Range2UpdatedColumnsCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Range2UpdatedColumnsCountCaption.Location = new System.Drawing.Point(276, 280);
            this.Range2UpdatedColumnsCountCaption.Name = "Range2UpdatedColumnsCountCaption";
            this.Range2UpdatedColumnsCountCaption.Size = new System.Drawing.Size(39, 13);
            this.Range2UpdatedColumnsCountCaption.TabIndex = 56;
            this.Range2UpdatedColumnsCountCaption.Text = "Update:";
            // 
            // btnClearAllRange2
            // 
            this.btnClearAllRange2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClearAllRange2.Location = new System.Drawing.Point(98, 274);
            this.btnClearAllRange2.Name = "btnClearAllRange2";
            this.btnClearAllRange2.Size = new System.Drawing.Size(75, 25);
            this.btnClearAllRange2.TabIndex = 55;
            this.btnClearAllRange2.Text = "&Unselect All";
            this.btnClearAllRange2.Click += new System.EventHandler(this.btnSelectAllRange2_Click);
            // 
            // btnSelectAllRange2
            // 
            this.btnSelectAllRange2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSelectAllRange2.Location = new System.Drawing.Point(13, 274);
            this.btnSelectAllRange2.Name = "btnSelectAllRange2";
            this.btnSelectAllRange2.Size = new System.Drawing.Size(75, 25);
            this.btnSelectAllRange2.TabIndex = 54;
            this.btnSelectAllRange2.Text = "Select &All";
            this.btnSelectAllRange2.Click += new System.EventHandler(this.btnSelectAllRange2_Click);
            // 
            // tsDisplayColumns
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DisplayColumnsMainPanel);
            this.Controls.Add(this.DisplayColumnsTitlePanel);
            this.Name = "tsDisplayColumns";
            this.Size = new System.Drawing.Size(427, 367);
            this.DisplayColumnsTitlePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTitleImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsMainPanel)).EndInit();
            this.DisplayColumnsMainPanel.ResumeLayout(false);
            this.DisplayColumnsMainPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DisplayColumnsTablePanel)).EndInit();
            this.DisplayColumnsTablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tblDisplayColumnsRange2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ActionTypeRepositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstRangeRepositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DisabledRepositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShowRowsByType.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Grey text for disabled (MatchWith) rows. The lighter shade is used on the focused row,
        /// whose background is the dark blue set in the designer.
        /// </summary>
        private readonly Color disabledCellTextForeColor = Color.FromArgb(135, 135, 135);
        private readonly Color disabledSelectedCellTextForeColor = Color.FromArgb(185, 193, 202);

        /// <summary>
        /// The wizard arrives typed as object and is stored only when it is an mtwWizard. Its
        /// "$this.Icon" resource, if present, becomes the title image.
        /// </summary>
        public tsDisplayColumns(object wizard)
        {
            InitializeComponent();

            if (wizard is mtwWizard)
                owner = (mtwWizard)wizard;

            System.Drawing.Icon icon = owner.GetResource("$this.Icon") as System.Drawing.Icon;
            if (icon != null)
                DisplayColumnsTitleImage.Image = icon.ToBitmap();

            SuspendLayout();
            this.Dock = DockStyle.Fill;
            ApplyDefaultSkinStyle();
            ResumeLayout();
        }

        /// <summary>
        /// The item lists are refilled first so that the comboboxes reflect the current key
        /// columns. On a key change, selecting index 0 switches filtering off so the visible-only
        /// reset reaches every row. Clearing and then reapplying the ascending sort re-sorts the
        /// rows after their actions are reset, so MatchWith rows move to the top.
        /// </summary>
        internal void OnSelectedChange()
        {
            this.FillUpdatedMasterColumns();
            this.FillActionType();

            // The flag is cleared right away, so later visits keep the user's edits until the key
            // columns change again.
            if (owner.KeyColumnsChanged)
            {
                owner.KeyColumnsChanged = false;
                this.colActionActionType.SortOrder = SortOrder.None;
                this.cmbShowRowsByType.SelectedIndex = 0;
                tblDisplayColumns_SetAllColumnsChecked(true);
                this.colActionActionType.SortOrder = SortOrder.Ascending;
                tblDisplayColumnsRange2_FocusFirstNode();
            }
            this.ActiveControl = tblDisplayColumnsRange2;
        }

        /// <summary>
        /// Any EAdxExcelAddinWarning thrown by validation propagates to the caller.
        /// </summary>
        internal void OnSelectedChanging()
        {
            tblDisplayColumns_Validate();
        }

        /// <summary>
        /// The action column header uses image 1 under the "Ablebits_Blue1" skin and image 0
        /// otherwise. The tooltip handler looks for that image at the header's right edge.
        /// </summary>
        internal void ApplyDefaultSkinStyle()
        {
            colActionActionType.ImageIndex = DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_Blue1" ? 1 : 0;
            if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ablebits_MetroXL")
                ApplyMetroSkinStyle();
        }
        
        /// <summary>
        /// The Metro skin drops the horizontal padding. It also stops the focused row and cell from
        /// using the white designer foreground, so they take the normal row text colour.
        /// </summary>
        private void ApplyMetroSkinStyle()
        {
            Common.XL.adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
            Common.XL.adxSkinXL.MetroSkin.ApplyTreelistAppearance(tblDisplayColumnsRange2);

            this.BackColor = DisplayColumnsMainPanel.BackColor;

            DisplayColumnsTablePanel.Padding = new Padding(0, DisplayColumnsTablePanel.Padding.Top, 0, DisplayColumnsTablePanel.Padding.Bottom);
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.ForeColor = this.tblDisplayColumnsRange2.Appearance.Row.ForeColor;
            this.tblDisplayColumnsRange2.Appearance.FocusedRow.Options.UseForeColor = false;
            tblDisplayColumnsRange2.Appearance.FocusedCell.ForeColor = tblDisplayColumnsRange2.Appearance.Row.ForeColor;
            tblDisplayColumnsRange2.Appearance.FocusedCell.Options.UseForeColor = false;
        }

        /// <summary>
        /// None and AddToTheEnd are always offered. MatchWith is never offered because only
        /// SetChecked assigns it.
        /// </summary>
        internal void FillActionType()
        {
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection items = this.ActionTypeRepositoryItemComboBox.Items;
            items.BeginUpdate();
            try
            {
                items.Clear();
                items.Add(ColumnActionType.None);
                items.Add(ColumnActionType.AddToTheEnd);

                ActionProcess actionProcess = owner.ActionProcess;
                // "Update values in" needs at least one non-key master column. For example, with 3
                // master columns of which 3 are keys, it is left out; with 2 keys it is offered.
                if (actionProcess.FirstSource.RangeColumns.KeyColumns.Count < actionProcess.FirstSource.RangeColumns.Count)
                    items.Add(ColumnActionType.UpdateValuesIn);
            }
            finally
            {
                items.EndUpdate();
            }
        }

        /// <summary>
        /// The first entry is the string "- None -", which the CloseUp handler treats as unchecking
        /// the row. The entries after it are the non-key master columns as xlColumnListItem
        /// objects, so the selected value can be stored directly in the master cell.
        /// </summary>
        internal void FillUpdatedMasterColumns()
        {
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection items = this.firstRangeRepositoryItemComboBox.Items;
            items.BeginUpdate();
            try
            {
                items.Clear();
                items.Add("- None -");

                ActionProcess actionProcess = owner.ActionProcess;
                foreach (xlColumnListItem columnListItem in actionProcess.FirstSource.RangeColumns)
                {
                    if (!columnListItem.IsKeyColumn)
                        items.Add(columnListItem);
                }
            }
            finally
            {
                items.EndUpdate();
            }
        }

        /// <summary>
        /// When only a text refresh is requested and rows already exist, the early return keeps the
        /// rows and their choices; EndUnboundLoad still runs in the finally block. Otherwise one
        /// unchecked root row is built per second-source column, with empty action and master
        /// cells.
        /// </summary>
        internal void AfterFillColumnNames(bool AOnlyRefreshText)
        {
            tblDisplayColumnsRange2.BeginUnboundLoad();
            try
            {
                if (AOnlyRefreshText && tblDisplayColumnsRange2.Nodes.Count > 0)
                    return;

                tblDisplayColumnsRange2.Nodes.Clear();
                ActionProcess actionProcess = owner.ActionProcess;
                for (int i = 0; i < actionProcess.SecondSource.RangeColumns.Count; i++)
                    tblDisplayColumnsRange2.AppendNode(new object[] { false, 
                        actionProcess.SecondSource.RangeColumns[i], null, null }, -1, null);
            }
            finally
            {
                tblDisplayColumnsRange2.EndUnboundLoad();
            }
        }

        /// <summary>
        /// This is true only when a checked row has the UpdateValuesIn action.
        /// </summary>
        internal bool HasUpdatedColumn
        {
            get
            {
                return tblDisplayColumns_GetRange2HasUpdatedColumns();
            }
        }

        internal TreeList DisplayColumns
        {
            get
            {
                return tblDisplayColumnsRange2;
            }
        }

        /// <summary>
        /// Holds the rules for a single row. A lookup column that the key-columns panel matches to
        /// a master column always becomes unchecked MatchWith with that master column, whatever
        /// AChecked says. Checking keeps UpdateValuesIn if already chosen. An empty or None action
        /// becomes UpdateValuesIn when a master column is already set or one has the same name; any
        /// other case becomes AddToTheEnd with no master.
        /// </summary>
        private void tblDisplayColumns_SetChecked(TreeListNode AItem, bool AChecked, bool AAutoDetectUpdateAction)
        {
            xlColumnListItem matchedMasterColumn = owner.GetKeyColumnsPanel()
                    .GetMatchedMasterColumn((xlColumnListItem)AItem.GetValue(colActionLookupColumn));
            if (matchedMasterColumn != null)
            {
                AItem.SetValue(colActionChecked, false);
                AItem.SetValue(colActionActionType, ColumnActionType.MatchWith);
                AItem.SetValue(colActionMasterColumn, matchedMasterColumn);
                return;
            }
            AItem.SetValue(colActionChecked, AChecked);
            if (AChecked)
            {
                ActionProcess actionProcess = owner.ActionProcess;
                xlColumnListItem xlColumnListItem1 = AItem.GetValue(colActionMasterColumn) as xlColumnListItem;
                // This looks up a master column with the lookup column's name; a non-null result
                // counts as a same-name match. Example: with lookup "Price", a master "Price"
                // column and action None, the row becomes UpdateValuesIn targeting "Price".
                xlColumnListItem xlColumnListItem2 = actionProcess.FirstSource.RangeColumns[((xlColumnListItem)AItem.GetValue(colActionLookupColumn)).ColumnName];
                ColumnActionType columnActionType = (ColumnActionType)AItem.GetValue(colActionActionType);
                // A previous MatchWith state no longer applies once the column is not matched, so
                // its action and master are discarded before the rules run.
                if (columnActionType == ColumnActionType.MatchWith)
                {
                    columnActionType = null;
                    xlColumnListItem1 = null;
                }
                if (columnActionType == ColumnActionType.UpdateValuesIn || 
                    (((columnActionType == null) || columnActionType == ColumnActionType.None) && 
                    xlColumnListItem1 != null || (((columnActionType == null) || columnActionType == ColumnActionType.None) && 
                    (xlColumnListItem1 == null && xlColumnListItem2 != null))))
                {
                    AItem.SetValue(colActionActionType, ColumnActionType.UpdateValuesIn);
                    if (xlColumnListItem1 == null && xlColumnListItem2 != null)
                        AItem.SetValue(colActionMasterColumn, xlColumnListItem2);
                    return;
                }
                else
                {
                    AItem.SetValue(colActionActionType, ColumnActionType.AddToTheEnd);
                    AItem.SetValue(colActionMasterColumn, null);
                    return;
                }
            }
            // Any open cell editor is closed before the action and master values it may show are
            // cleared.
            AItem.TreeList.HideEditor();
            AItem.SetValue(colActionActionType, null);
            AItem.SetValue(colActionMasterColumn, null);
        }

        /// <summary>
        /// Both target lists are rebuilt from scratch on each call, from checked rows only. Update
        /// rows need both a master and a lookup column; add rows need a lookup column.
        /// </summary>
        private void tblDisplayColumns_Validate()
        {
            ActionProcess actionProcess = owner.ActionProcess;
            actionProcess.FirstSource.InsertedRange2Columns.Clear();
            actionProcess.FirstSource.UpdatedColumns.Clear();
            foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)node[colActionChecked])
                {
                    if (node[colActionActionType] == ColumnActionType.UpdateValuesIn)
                    {
                        xlColumnListItem columnListItem1 = node[colActionMasterColumn] as xlColumnListItem;
                        xlColumnListItem columnListItem2 = node[colActionLookupColumn] as xlColumnListItem;
                        if (columnListItem1 != null && columnListItem2 != null)
                            actionProcess.FirstSource.UpdatedColumns.Add(new xlUpdatedColumnsItem(columnListItem1, columnListItem2));
                    }
                    else if (node[colActionActionType] == ColumnActionType.AddToTheEnd)
                    {
                        xlColumnListItem columnListItem = node[colActionLookupColumn] as xlColumnListItem;
                        if (columnListItem != null)
                            actionProcess.FirstSource.InsertedRange2Columns.Add(columnListItem);
                    }
                }
            }
            // The second pass runs after the lists are rebuilt. It selects, focuses and scrolls to
            // the first checked update row that has no master column, then throws the warning that
            // stops processing.
            foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)node[colActionChecked] && node[colActionActionType] == ColumnActionType.UpdateValuesIn && node[colActionMasterColumn] == null)
                {
                    node.Selected = true;
                    node.TreeList.FocusedNode = node;
                    node.TreeList.MakeNodeVisible(node);
                    throw new Common.XL.EAdxExcelAddinWarning("You must select a column name from the Master Table for each \"Update values in\" action.");
                }
            }
        }

        /// <summary>
        /// Counts go by action value only. Unchecked rows have a null action and count nowhere,
        /// while MatchWith rows are unchecked yet still counted as matching. TotalColumns includes
        /// rows hidden by the filter.
        /// </summary>
        private ColumnsCountInfo tblDisplayColumns_GetColumnsCountData()
        {
            ColumnsCountInfo AColumnsCount = new ColumnsCountInfo();
            AColumnsCount.TotalColumns = tblDisplayColumnsRange2.Nodes.Count;

            ColumnActionType actionType;
            foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
            {
                actionType = (ColumnActionType)node.GetValue(colActionActionType);
                if (actionType == ColumnActionType.UpdateValuesIn)
                    AColumnsCount.UpdatedColumns = AColumnsCount.UpdatedColumns + 1;
                else if (actionType == ColumnActionType.AddToTheEnd)
                    AColumnsCount.AddedColumns = AColumnsCount.AddedColumns + 1;
                else if (actionType == ColumnActionType.MatchWith)
                    AColumnsCount.MatchingColumns = AColumnsCount.MatchingColumns + 1;
            }

            return AColumnsCount;
        }

        /// <summary>
        /// Only the update and add counts are shown. The matching count is used for positioning
        /// focus.
        /// </summary>
        private void RefreshRange2CountLabels()
        {
            ColumnsCountInfo countData = tblDisplayColumns_GetColumnsCountData();
            lblRange2UpdatedColumnsCount.Text = countData.UpdatedColumns.ToString();
            lblRange2AddedColumnsCount.Text = countData.AddedColumns.ToString();
        }

        private bool tblDisplayColumns_GetRange2HasUpdatedColumns()
        {
            bool result = false;
            foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
            {
                if ((bool)node.GetValue(colActionChecked) &&
                    node.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Only rows that pass the current filter are changed. For example, under "add to the end
        /// only", Unselect All clears just the AddToTheEnd rows. The batch update is followed by
        /// focusing the first visible row and refreshing the counts.
        /// </summary>
        private void tblDisplayColumns_SetAllColumnsChecked(bool AChecked)
        {
            TreeListNode node = null;

            tblDisplayColumnsRange2.BeginUnboundLoad();
            foreach (TreeListNode filteredNode in tblDisplayColumnsRange2.Nodes)
            {
                if (filteredNode.Visible)
                    tblDisplayColumns_SetChecked(filteredNode, AChecked, true);
            }
            tblDisplayColumnsRange2.EndUnboundLoad();

            node = null;
            foreach (TreeListNode filteredNode in tblDisplayColumnsRange2.Nodes)
            {
                if (filteredNode.Visible)
                {
                    node = filteredNode;
                    break;
                }
            }
            if (node != null)
            {
                node.Selected = true;
                node.TreeList.FocusedNode = node;
                node.TreeList.MakeNodeVisible(node);
            }

            RefreshRange2CountLabels();

        }

        /// <summary>
        /// Index 0 disables filtering so every row shows. Any other index enables filtering and
        /// reruns FilterNode on each row.
        /// </summary>
        private void cmbShowRowsByType_EditValueChanged(object sender, EventArgs e)
        {
            if (cmbShowRowsByType.SelectedIndex == 0) //all columns
                tblDisplayColumnsRange2.OptionsBehavior.EnableFiltering = false;
            else
            {
                tblDisplayColumnsRange2.OptionsBehavior.EnableFiltering = true;
                tblDisplayColumnsRange2.FilterNodes();
            }
            tblDisplayColumnsRange2_FocusFirstNode();
        }


        /// <summary>
        /// With all rows shown, MatchWith rows are sorted first, so the matching count is the
        /// visible index of the first editable row. Example: 2 matches among 5 rows focuses index
        /// 2. If all 3 rows match, Min(3, 2) clamps to the last row.
        /// </summary>
        private void tblDisplayColumnsRange2_FocusFirstNode()
		{
            TreeListNode node = null;
            if (cmbShowRowsByType.SelectedIndex == 0)
            {
                int index = Math.Min(tblDisplayColumns_GetColumnsCountData().MatchingColumns, tblDisplayColumnsRange2.VisibleNodesCount - 1);
                node = tblDisplayColumnsRange2.GetNodeByVisibleIndex(index);
            }
            else
            {
                if (tblDisplayColumnsRange2.VisibleNodesCount > 0)
                    node = tblDisplayColumnsRange2.GetNodeByVisibleIndex(0);
            }
            if (node != null)
            {
                node.TreeList.MakeNodeVisible(node);
                node.Selected = true;
                node.TreeList.FocusedNode = node;
                // The handler is called directly so the editability settings are applied even if
                // setting FocusedNode raised no event.
                tblDisplayColumnsRange2_FocusedNodeChanged(tblDisplayColumnsRange2, new DevExpress.XtraTreeList.FocusedNodeChangedEventArgs(null, tblDisplayColumnsRange2.FocusedNode));
            }
		}

        /// <summary>
        /// Editable and ShowButtonMode apply to the whole tree list, so they are switched each time
        /// focus moves. A MatchWith row makes the list read-only and shows buttons only on the
        /// focused row.
        /// </summary>
        private void tblDisplayColumnsRange2_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null)
                return;
            if (!tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
            {
                e.Node.TreeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowForFocusedRow;
                e.Node.TreeList.OptionsBehavior.Editable = false;
            }
            else
            {
                e.Node.TreeList.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
                e.Node.TreeList.OptionsBehavior.Editable = true;
            }
        }

        /// <summary>
        /// Only MatchWith rows count as disabled; rows with an empty action stay editable.
        /// </summary>
        private bool tblDisplayColumnsRange2_IsNodeEnabled(TreeListNode node)
        {
            return node.GetValue(colActionActionType) != ColumnActionType.MatchWith;
        }

        /// <summary>
        /// The new state is the negation of the stored value, not the editor's value. On checking,
        /// the action combobox is opened for the user. For a MatchWith row, SetChecked leaves it
        /// unchecked anyway.
        /// </summary>
        private void OnCheckBoxColumnChecked(TreeListNode node)
        {
            if (node != null)
            {
                bool newChecked = !(bool)node.GetValue(colActionChecked);
                tblDisplayColumns_SetChecked(node, newChecked, false);
                RefreshRange2CountLabels();
                if (newChecked)
                    owner.ShowColumnComboboxPopup(colActionActionType);
            }
        }

        private void tblDisplayColumnsRange2_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            if (e.Node == null)
                return;
            if (e.Column == colActionChecked)
                OnCheckBoxColumnChecked(e.Node);
        }

        /// <summary>
        /// Index 3 keeps only MatchWith rows, 1 only AddToTheEnd rows and 2 only UpdateValuesIn
        /// rows; index 0 keeps all. The checked flag is not considered. Handled tells the tree list
        /// to use this visibility instead of its own filter.
        /// </summary>
        private void tblDisplayColumnsRange2_FilterNode(object sender, DevExpress.XtraTreeList.FilterNodeEventArgs e)
        {
            TreeListNode nodeValue = e.Node;
            bool visible;
            if (cmbShowRowsByType.SelectedIndex == ACTION_FILTER_SHOW_MATCHING_COLUMNS && e.Node.GetValue(colActionActionType) != ColumnActionType.MatchWith ||
                cmbShowRowsByType.SelectedIndex == ACTION_FILTER_SHOW_ADDED_COLUMNS && e.Node.GetValue(colActionActionType) != ColumnActionType.AddToTheEnd)
                visible = false;
            else
                visible = cmbShowRowsByType.SelectedIndex == ACTION_FILTER_SHOW_UPDATED_COLUMNS ? e.Node.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn : true;
            nodeValue.Visible = visible;
            e.Handled = true;
        }

        /// <summary>
        /// One handler serves both buttons and tells them apart by sender.
        /// </summary>
        private void btnSelectAllRange2_Click(object sender, EventArgs e)
        {
            if (sender == btnSelectAllRange2)
                tblDisplayColumns_SetAllColumnsChecked(true);
            else if (sender == btnClearAllRange2)
                tblDisplayColumns_SetAllColumnsChecked(false);
        }

        private void tblDisplayColumnsRange2_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node != null && !tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
            {
                if (e.Node.Focused)
                    e.Appearance.ForeColor = disabledSelectedCellTextForeColor;
                else
                    e.Appearance.ForeColor = disabledCellTextForeColor;
            }
        }

        /// <summary>
        /// MatchWith rows get a disabled-looking check box. The focused row of a focused list is
        /// drawn entirely by the wizard helper, and Handled suppresses the default drawing of that
        /// cell.
        /// </summary>
        private void tblDisplayColumnsRange2_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            if (e.Column == colActionChecked && !tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
            {
                CheckEditViewInfo editInfo = e.EditViewInfo as CheckEditViewInfo;
                if (editInfo != null)
                    editInfo.CheckInfo.State = DevExpress.Utils.Drawing.ObjectState.Disabled;
            }

            TreeList list = sender as TreeList;
            if (list.FocusedNode == e.Node && list.Focused) {
                mtwWizard.DrawRowFocusRecatngle(list, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// The master cell is a read-only combobox for AddToTheEnd and MatchWith rows. It is the
        /// editable master list for every other action, including an empty one. The action cell is
        /// read-only only for MatchWith rows.
        /// </summary>
        private void tblDisplayColumnsRange2_CustomNodeCellEdit(object sender, DevExpress.XtraTreeList.GetCustomNodeCellEditEventArgs e)
        {
            if (e.Column == colActionMasterColumn)
            {
                if (e.Node.GetValue(colActionActionType) == ColumnActionType.AddToTheEnd)
                    e.RepositoryItem = DisabledRepositoryItemComboBox;
                else if (e.Node.GetValue(colActionActionType) == ColumnActionType.MatchWith)
                    e.RepositoryItem = DisabledRepositoryItemComboBox;
                else e.RepositoryItem = firstRangeRepositoryItemComboBox;
            }
            else if (e.Column == colActionActionType)
            {
                if (tblDisplayColumnsRange2_IsNodeEnabled(e.Node))
                    e.RepositoryItem = ActionTypeRepositoryItemComboBox;
                else
                    e.RepositoryItem = DisabledRepositoryItemComboBox;
            }
        }

        /// <summary>
        /// This serves both comboboxes and branches on the focused column; a cancelled popup
        /// changes nothing. After a new action is stored, SetChecked normalises the row. For
        /// example, UpdateValuesIn on a lookup column whose name exists in the master table fills
        /// the master automatically before the master popup opens.
        /// </summary>
        private void ActionTypeRepositoryItemComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            e.AcceptValue = e.CloseMode != DevExpress.XtraEditors.PopupCloseMode.Cancel;
            if (e.AcceptValue)
            {
                if (tblDisplayColumnsRange2.FocusedColumn == colActionActionType)
                {
                    TreeListNode node = tblDisplayColumnsRange2.FocusedNode;
                    ColumnActionType actionType = (ColumnActionType)e.Value; 

                    node.SetValue(colActionActionType, actionType );
                    tblDisplayColumns_SetChecked(node, true, true);
                    RefreshRange2CountLabels();
                    if (actionType == ColumnActionType.UpdateValuesIn)
                        owner.ShowColumnComboboxPopup(colActionMasterColumn);
                    else if (actionType == ColumnActionType.AddToTheEnd)
                        node.SetValue(colActionMasterColumn, null);
                    else if (actionType == ColumnActionType.None)
                    {
                        e.Value = null; // clear editor text
                        tblDisplayColumns_SetChecked(node, false, false);
                        RefreshRange2CountLabels();
                    }
                }
                else if (tblDisplayColumnsRange2.FocusedColumn == colActionMasterColumn)
                {
                    TreeListNode node = tblDisplayColumnsRange2.FocusedNode;
                    node.SetValue(colActionMasterColumn, e.Value);
                    if (e.Value is string && ((string)e.Value) == "- None -")
                    {
                        e.Value = null; // clear editor text
                        node.SetValue(colActionMasterColumn, null);
                        tblDisplayColumns_SetChecked(node, false, false);
                        RefreshRange2CountLabels();
                    }
                    else if (node.GetValue(colActionActionType) == null && !(bool)node.GetValue(colActionChecked))
                    {
                        tblDisplayColumns_SetChecked(node, true,true);
                        RefreshRange2CountLabels();
                    }
                }
            }
            // Focus is handed back to the tree list window after every popup close.
            Common.Windows.WinAPI.SetFocus(tblDisplayColumnsRange2.Handle);
        }

        /// <summary>
        /// Only MatchWith is ordered: it sorts before any other action, and all other pairs compare
        /// as equal. Under the ascending sort this lifts matched rows to the top and leaves the
        /// remaining order to the tree list.
        /// </summary>
        private void tblDisplayColumnsRange2_CompareNodeValues(object sender, DevExpress.XtraTreeList.CompareNodeValuesEventArgs e)
        {
            if (e.Column == colActionActionType)
            {
                ColumnActionType type1 = (ColumnActionType)e.NodeValue1;
                ColumnActionType type2 = (ColumnActionType)e.NodeValue2;
                if (type1 == ColumnActionType.MatchWith)
                    e.Result = type2 == ColumnActionType.MatchWith ? 0 : -1;
                else if (type2 == ColumnActionType.MatchWith)
                    e.Result = type1 == ColumnActionType.MatchWith ? 0 : 1;
                else 
                    e.Result = 0;
            }
        }

        /// <summary>
        /// The sort glyph's bounds are emptied so the ascending sort set on the action column shows
        /// no arrow in the header.
        /// </summary>
        private void tblDisplayColumnsRange2_CustomDrawColumnHeader(object sender, DevExpress.XtraTreeList.CustomDrawColumnHeaderEventArgs e)
        {
            ColumnInfo colInfo = e.ObjectArgs as ColumnInfo;
            foreach (DrawElementInfo drawInfo in colInfo.InnerElements)
            {
                if (drawInfo.ElementInfo is SortedShapeObjectInfoArgs)
                    drawInfo.ElementInfo.Bounds = Rectangle.Empty;
            }
        }

        private void tblDisplayColumnsRange2_ShowingEditor(object sender, CancelEventArgs e)
        {
        }

        private void toolTipController1_BeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            e.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            e.Appearance.BackColor = Color.White;
        }

        /// <summary>
        /// The tooltip appears only over a 13×13 square inset 15 px from the action header's right
        /// edge and 3 px below its top, where the far-aligned header image sits. For example, a
        /// header ending at x=300 reacts for x from 285 to 297. The single-space text leaves the
        /// image as the content.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != tblDisplayColumnsRange2)
                return;

            TreeListHitInfo hitTestInfo = tblDisplayColumnsRange2.CalcHitInfo(e.ControlMousePosition);
            if (hitTestInfo.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Column && hitTestInfo.Column == colActionActionType) {
                ColumnInfo columnData = tblDisplayColumnsRange2.ViewInfo.ColumnsInfo[hitTestInfo.Column];
                Rectangle columnBounds = ((GraphicsInfoArgs)columnData).Bounds;
                Rectangle imageBounds = new Rectangle(columnBounds.Right - 15, ((GraphicsInfoArgs)columnData).Bounds.Top + 3, 13, 13);
                if (imageBounds.Contains(e.ControlMousePosition)) {
                    ComponentResourceManager resources = new ComponentResourceManager(typeof(mtwWizard));
                    Image superTooltipTipImage = TooltipRes.Add_Or_Update_Columns;

                    string sValue = " ";
                    DevExpress.Utils.ToolTipControlInfo info = new DevExpress.Utils.ToolTipControlInfo(hitTestInfo.Column, sValue);
                    info.ToolTipImage = superTooltipTipImage;
                    e.Info = info;
                }
            }
        }

        /// <summary>
        /// Clicking a lookup column name toggles the row just like its check box. Header hits carry
        /// no node, and OnCheckBoxColumnChecked ignores a null node.
        /// </summary>
        private void tblDisplayColumnsRange2_MouseDown(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = tblDisplayColumnsRange2.CalcHitInfo(e.Location);
            if (hitInfo != null)
            {
                if (hitInfo.Column == colActionLookupColumn)
                {
                    OnCheckBoxColumnChecked(hitInfo.Node);
                }
            }
        }

        #region ColumnsCountInfo
        /// <summary>
        /// Holds the per-action row tallies filled by tblDisplayColumns_GetColumnsCountData.
        /// </summary>
        private struct ColumnsCountInfo
        {
            public int TotalColumns;
            public int UpdatedColumns;
            public int AddedColumns;
            public int MatchingColumns;
        }
        #endregion
    }
}
