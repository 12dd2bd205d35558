/*
 * A wizard page that lets the user pair each column of the first (master) range with a column of
 * the second (lookup) range as match keys. An unbound TreeList holds one row per first-range
 * column: a checkbox, the column item, the text of that column's first data cell, and a lookup
 * column picked from a combo box. The owning mtwWizard supplies ActionProcess, sameNameColumns and
 * Options. AfterFillColumnNames and FillSecondRange build the rows and combo items,
 * OnSelectedChange syncs the page with the current ranges, and OnSelectedChanging validates the
 * rows and writes the KeyColumns lists of both sources. Every check or uncheck goes through
 * tblKeyColumns_SetChecked, which keeps the IsKeyColumn flags and the lookup cell in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Popup;

using Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.XLMergeTables.Actions;
using ObroVik.AddIns.Common.Windows;


namespace ObroVik.AddIns.XLMergeTables.Forms
{
  #region tsKeyColumns

  public class tsKeyColumns : DevExpress.XtraEditors.XtraUserControl
  {
    #region Private members

    /// <summary>
    /// Set only when the constructor receives an mtwWizard. Every method below reads ActionProcess,
    /// sameNameColumns or Options through it.
    /// </summary>
    private mtwWizard owner;
    private System.ComponentModel.IContainer components;
    private Panel KeyColumnsTitlePanel;
    private PictureBox KeyColumnsTitleImage;
    private LabelControl KeyColumnsTitleLabel;
    private DevExpress.Utils.ToolTipController toolTipController2;
    private PanelControl KeyColumnsMainPanel;
    private SimpleButton btnAutoDetectKeyColumns;
    private CheckEdit cbSecondRangeHasHeader;
    private CheckEdit cbFirstRangeHasHeader;
    private LabelControl lblRange1SelectedColumnsCount;
    private LabelControl Range1SelectedColumnsCountCaption;
    private SimpleButton btnUnselectAllKeyColumns;
    private PanelControl KeyColumnsTablePanel;
    /// <summary>
    /// Node values, by column: bool checkbox, first-range xlColumnListItem, first-row text, and the
    /// lookup cell holding an xlColumnListItem, the "- None -" string or null.
    /// </summary>
    private TreeList tblKeyColumns;
    private TreeListColumn colCheckboxColumnCTR;
    private RepositoryItemCheckEdit repositoryItemCheckEdit2;
    private TreeListColumn colFirstRangeColumnCTR;
    private TreeListColumn colFirstRangeRowContentCTR;
    private TreeListColumn colSecondRangeColumnCTR;
    /// <summary>
    /// FillSecondRange replaces the items set in InitializeComponent with "- None -" followed by
    /// the second range's columns.
    /// </summary>
    private RepositoryItemComboBox secondRangeColumnsComboBox;

    #endregion

    #region Constructors

    /// <summary>
    /// Initialize must run after InitializeComponent because it positions and decorates the
    /// designer-created controls. Layout stays suspended while it and the skin styling run.
    /// </summary>
    public tsKeyColumns(object wizard)
    {
      InitializeComponent();
      if (wizard is mtwWizard)
        this.owner = (mtwWizard)wizard;

      // The title image is set only when the wizard resource is an Icon.
      System.Drawing.Icon ico = owner.GetResource("$this.Icon") as System.Drawing.Icon;
      if (ico != null)
      {
        KeyColumnsTitleImage.Image = ico.ToBitmap();
      }
      SuspendLayout();

      Initialize();
      this.Dock = DockStyle.Fill;
      ApplyDefaultSkinStyle();
      ResumeLayout();
    }

    #endregion

    #region Public properties (internal access)

    internal DevExpress.XtraTreeList.TreeList KeyColumns
    {
      get { return tblKeyColumns; }
    }

    #endregion

    #region internal methods

    /// <summary>
    /// Picks the info image by system DPI: 144 or more uses 16x23, 120 to 143 uses 16x20, anything
    /// lower uses 16x16. It then right-aligns the lookup header checkbox with the table panel. With
    /// the designer sizes the panel's right edge is 13+400=413 and the box is 145 wide, so it lands
    /// at x=268, on the same top (12) as the master checkbox.
    /// </summary>
    internal void Initialize()
    {
      // tooltip for "matching columns"

      var superToolTip1 = new DevExpress.Utils.SuperToolTip();
      var toolTipItem1 = new DevExpress.Utils.ToolTipItem();

      if (WinAPI.GetSystemDpi >= 144)
      {
        KeyColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x23;
      }
      else if (WinAPI.GetSystemDpi >= 120)
      {
        KeyColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x20;
      }
      else
      {
        KeyColumnsTitleLabel.Appearance.Image = TooltipRes.Tooltip_Info_16x16;
      }

      toolTipItem1.Appearance.Image = TooltipRes.Matching_columns;
      toolTipItem1.Appearance.Options.UseImage = true;

      toolTipItem1.Image = TooltipRes.Matching_columns;
      superToolTip1.Items.Add(toolTipItem1);

      KeyColumnsTitleLabel.SuperTip = superToolTip1;
      // The controller shows the super tip only while ShowToolTips is true, which the MouseMove
      // handler limits to the image area.
      KeyColumnsTitleLabel.ToolTipController = this.toolTipController2;

      this.cbSecondRangeHasHeader.Location =
        new System.Drawing.Point(this.KeyColumnsTablePanel.Right
          - this.cbSecondRangeHasHeader.Width, 
          this.cbFirstRangeHasHeader.Top);

    }

    internal void OnSelectedChange()
    {
      ActionProcess ap = owner.ActionProcess;

      if (AppOptions.TemporaryOptions.SecondRangeSave != null)
      {
        cbSecondRangeHasHeader.Enabled = 
          !(ap.SecondSource.BaseRange.Areas.Count == 1 && ap.SecondSource.BaseRange.Rows.Count == 1);
      }

      // A data range that contains a ListObject cannot have its header box toggled.
      cbFirstRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(ap.FirstSource.DataRange);
      // The lookup box is also disabled for a single-area range of one row, e.g. A1:D1.
      cbSecondRangeHasHeader.Enabled = !adxRangeUtils.HasListObject(ap.SecondSource.DataRange) 
        && !(ap.SecondSource.BaseRange.Areas.Count == 1 && ap.SecondSource.BaseRange.Rows.Count == 1);
            
      // RangeChanged is consumed here. A new lookup range unchecks every row, because the chosen
      // lookup columns belong to the old range. Setting Checked runs
      // cbRangeHasHeader_CheckedChanged only when the box changes, so it is run below for the
      // same-name pairs of the new columns.
      bool rangeChanged = ap.SecondSource.RangeChanged || ap.FirstSource.RangeChanged;
      if (ap.SecondSource.RangeChanged)
      {
        ap.SecondSource.RangeChanged = false;
        // Assigning Checked raises CheckedChanged only when the value differs.
        this.cbSecondRangeHasHeader.Checked = ap.SecondSource.HasHeaderRow;
        this.tblKeyColumns_SetAllColumnsChecked(false);
      }

      // Rows are not unchecked here; only the count label and the Auto Detect state are refreshed.
      if (ap.FirstSource.RangeChanged)
      {
        ap.FirstSource.RangeChanged = false;
        this.cbFirstRangeHasHeader.Checked = ap.FirstSource.HasHeaderRow;
        this.RefreshRange1CountLabels();
        this.RefreshAutoDetectButtonState();
      }
      // With a null sender neither header flag is written, so this only rebuilds the same-name
      // pairs, repaints and refreshes Auto Detect.
      if (rangeChanged)
        this.cbRangeHasHeader_CheckedChanged(null, EventArgs.Empty);

      // Focuses and selects the first row when nothing is focused, so the keyboard works at once.
      if (this.tblKeyColumns.FocusedNode == null 
        && this.tblKeyColumns.Nodes.Count > 0)
      {
        TreeListNode node = tblKeyColumns.Nodes.FirstNode;
        node.TreeList.MakeNodeVisible(node);
        node.Selected = true;
        node.TreeList.FocusedNode = node;
      }

      this.ActiveControl = tblKeyColumns;
    }

    /// <summary>
    /// Any EAdxExcelAddinWarning from validation propagates to the caller.
    /// </summary>
    internal void OnSelectedChanging()
    {
      this.tblKeyColumns_Validate();
    }

    internal void ApplyDefaultSkinStyle()
    {
      // Metro styling applies only when this named skin is the default look and feel.
      if (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
        ApplyMetroSkinStyle();
    }
    
    private void ApplyMetroSkinStyle()
    {
      // apply Metro skin styles for controls on this page
      adxSkinXL.MetroSkin.ApplyWizardPageAppearance(this, 10, this.Width - 20);
      // tables
      adxSkinXL.MetroSkin.ApplyTreelistAppearance(this.tblKeyColumns);

      // page panel
      this.BackColor = KeyColumnsMainPanel.BackColor;
      // Removes the left and right padding and keeps the top and bottom values.
      KeyColumnsTablePanel.Padding = new System.Windows.Forms.Padding(0,
        KeyColumnsTablePanel.Padding.Top, 0, KeyColumnsTablePanel.Padding.Bottom);
      
      // Focused rows keep the normal row text colour under this skin.
      tblKeyColumns.Appearance.FocusedRow.ForeColor = tblKeyColumns.Appearance.Row.ForeColor;
      tblKeyColumns.Appearance.FocusedRow.Options.UseForeColor = false;
      tblKeyColumns.Appearance.FocusedCell.ForeColor = tblKeyColumns.Appearance.Row.ForeColor;
      tblKeyColumns.Appearance.FocusedCell.Options.UseForeColor = false;
    }



    /// <summary>
    /// "- None -" is added first. CloseUp compares against this exact string, so the two must stay
    /// identical. The column entries are the xlColumnListItem objects themselves, so a picked value
    /// can be stored directly in the lookup cell.
    /// </summary>
    internal void FillSecondRange()
    {
      DevExpress.XtraEditors.Controls.ComboBoxItemCollection items = this.secondRangeColumnsComboBox.Items;
      ActionProcess actionProcess = owner.ActionProcess;

      items.BeginUpdate();
      try
      {
        items.Clear();

        items.Add("- None -");
        foreach (xlColumnListItem col in actionProcess.SecondSource.RangeColumns)
        {
          items.Add(col);
        }
      }
      finally
      {
        items.EndUpdate();
      }
    }

    /// <summary>
    /// Compares by reference, since GetValue returns object. It returns the first-range column of
    /// the first checked row whose lookup cell is that exact item, or null when no checked row uses
    /// it.
    /// </summary>
    internal xlColumnListItem GetMatchedMasterColumn(xlColumnListItem lookupColumn)
    {
      xlColumnListItem masterColumn = null;

      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumns.Nodes)
      {
        if (node.GetValue(colSecondRangeColumnCTR) == lookupColumn && (bool)node.GetValue(colCheckboxColumnCTR))
        {
          masterColumn = (xlColumnListItem)node.GetValue(colFirstRangeColumnCTR);
          break;
        }
      }

      return masterColumn;
    }

    /// <summary>
    /// When AOnlyRefreshText is true and rows exist, the rows and their checks are kept and only
    /// the first-row text is rewritten. Otherwise every row is rebuilt unchecked, with an empty
    /// text and no lookup column.
    /// </summary>
    internal void AfterFillColumnNames(bool AOnlyRefreshText)
    {
      ActionProcess actionProcess = owner.ActionProcess;

      tblKeyColumns.BeginUnboundLoad();
      try
      {
        if (!AOnlyRefreshText || tblKeyColumns.Nodes.Count <= 0)
        {
          tblKeyColumns.Nodes.Clear();

          for (int colIndex = 0; colIndex < actionProcess.FirstSource.RangeColumns.Count; colIndex++)
          {
            tblKeyColumns.AppendNode(new object[] { false, actionProcess.FirstSource.RangeColumns[colIndex], string.Empty }, -1, null);
          }
        }

        Microsoft.Office.Interop.Excel.Range cell = null;
        // rowIndex is the 0-based node index and colIndex the 1-based Excel column, so row 0 reads
        // DataRange.Cells[1,1]. Nodes[rowIndex] requires at least as many rows as range columns.
        for (int rowIndex = 0, colIndex = 1; rowIndex < actionProcess.FirstSource.RangeColumns.Count; rowIndex++, colIndex++)
        {
          DevExpress.XtraTreeList.Nodes.TreeListNode item = this.tblKeyColumns.Nodes[rowIndex];
          cell = (Range)actionProcess.FirstSource.DataRange.Cells[1, colIndex];
          item.SetValue(colFirstRangeRowContentCTR, cell.Text);
          // Each COM cell is released right after its Text is read.
          adxUtils.ReleaseComObject(cell);
        }
      }
      finally
      {
        tblKeyColumns.EndUnboundLoad();
      }
    }

    #endregion

    #region Events

    #region MainMergeWizard --> First Page (KeyColumns)

    /// <summary>
    /// Serves both header boxes, and the sender decides which source's HasHeaderRow is written. The
    /// master box also selects the master data range in Excel. Same-name pairs exist only when both
    /// ranges have headers; otherwise the map is emptied. Refresh repaints so the bold marking in
    /// NodeCellStyle follows.
    /// </summary>
    private void cbRangeHasHeader_CheckedChanged(object sender, EventArgs e)
    {
      ActionProcess actionProcess = owner.ActionProcess;
      if (sender == cbFirstRangeHasHeader)
      {
        actionProcess.FirstSource.HasHeaderRow = this.cbFirstRangeHasHeader.Checked;
        adxRangeUtils.RangeSelect(actionProcess.FirstSource.DataRange);
      }

      if (sender == cbSecondRangeHasHeader)
      {
        actionProcess.SecondSource.HasHeaderRow = this.cbSecondRangeHasHeader.Checked;
      }


      if (actionProcess.FirstSource.HasHeaderRow && actionProcess.SecondSource.HasHeaderRow)
      {
        owner.sameNameColumns.UpdateNames(actionProcess.FirstSource.RangeColumns, actionProcess.SecondSource.RangeColumns);
      }
      else
      {
        owner.sameNameColumns.Columns.Clear();
      }

      this.tblKeyColumns.Refresh();
      this.RefreshAutoDetectButtonState();
    }

    private void btnUnselectAllKeyColumns_Click(object sender, EventArgs e)
    {
      this.tblKeyColumns_SetAllColumnsChecked(false);
    }

    /// <summary>
    /// Toggles by storing the opposite of the row's stored checkbox value. Reached from a checkbox
    /// edit and from a mouse-down on the master column cell. When a row becomes checked and its
    /// master column has no same-name partner, the lookup combo popup opens so the user picks one.
    /// </summary>
    private void OnCheckBoxColumnChecked(DevExpress.XtraTreeList.Nodes.TreeListNode node)
    {
      if (node != null)
      {
        bool nodeChecked = !(bool)node.GetValue(colCheckboxColumnCTR);
        tblKeyColumns_SetChecked(node, nodeChecked);
        
        RefreshRange1CountLabels();

        if (nodeChecked &&
            !owner.sameNameColumns.NameExists(((xlColumnListItem)node.GetValue(colFirstRangeColumnCTR)).ColumnName))
        {
          owner.ShowColumnComboboxPopup(this.colSecondRangeColumnCTR);
        }
      }
    }

    private void tblKeyColumns_CellValueChanging(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
    {
      if (e.Node == null)
        return;

      // check/uncheck key column
      if (e.Column == colCheckboxColumnCTR)
      {
        OnCheckBoxColumnChecked(e.Node);
      }
      else if (e.Column == colSecondRangeColumnCTR)
      {
        // "- None -"
        if (!(e.Value is xlColumnListItem))
        {
          // Writing the cell directly leaves IsKeyColumn and the lookup cell untouched; validation
          // later rebuilds the flags.
          e.Node[colCheckboxColumnCTR] = false;
        }
      }
    }

    /// <summary>
    /// Cancel discards the pick. An accepted value is written to the focused row at once. "- None
    /// -" unchecks the row, and tblKeyColumns_SetChecked then clears the lookup cell to null. A
    /// column item checks the row. Focus returns to the tree in every case.
    /// </summary>
    private void secondRangeColumnsComboBox_CloseUp(object sender, CloseUpEventArgs e)
    {
      e.AcceptValue = (e.CloseMode != PopupCloseMode.Cancel);

      if (e.AcceptValue)
      {
      if (tblKeyColumns.FocusedColumn == colSecondRangeColumnCTR)
      {
        DevExpress.XtraTreeList.Nodes.TreeListNode node = tblKeyColumns.FocusedNode;
        node.SetValue(tblKeyColumns.FocusedColumn, e.Value);

        if (e.Value is string && (string)e.Value == "- None -")
        {
          e.Value = null;
          tblKeyColumns_SetChecked(node, false);
          RefreshRange1CountLabels();
        }
        else if (e.Value is xlColumnListItem)
        {
          tblKeyColumns_SetChecked(node, true);
          RefreshRange1CountLabels();
        }
      }
      }
      WinAPI.SetFocus(tblKeyColumns.Handle);
    }

    private void secondRangeColumnsComboBox_DrawItem(object sender, DevExpress.XtraEditors.ListBoxDrawItemEventArgs e)
    {
      // Only the selected item is custom-drawn; the rest use default drawing.
      if (e.State != DrawItemState.Selected)
        return;

      mtwWizard.DrawSelectedComboboxItem(e, this.tblKeyColumns);

      return;
    }

    private void btnAutoDetectKeyColumns_Click(object sender, EventArgs e)
    {
      tblKeyColumns_SelectAllSameColumns();
    }

    private void KeyColumnsTitleLabel_MouseEnter(object sender, System.EventArgs e)
    {
      // Tooltips are switched off on enter and leave, and MouseMove turns them on only over the
      // info image.
      this.KeyColumnsTitleLabel.ShowToolTips = false;
    }      

    private void KeyColumnsTitleLabel_MouseLeave(object sender, System.EventArgs e)
    {
      this.KeyColumnsTitleLabel.ShowToolTips = false;
    }

    private void KeyColumnsTitleLabel_MouseMove(object sender, MouseEventArgs e)
    {
      MouseEventArgs args = e as MouseEventArgs;
      DevExpress.XtraEditors.ViewInfo.LabelControlViewInfo vi = 
        KeyColumnsTitleLabel.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.LabelControlViewInfo;
      KeyColumnsTitleLabel.ShowToolTips = vi.ImageBounds.Contains(args.Location);
    }


    #endregion

    #region KeyColumns TreeList

    /// <summary>
    /// The cast requires every row's checkbox value to be a bool, which AfterFillColumnNames
    /// ensures for the rows it appends.
    /// </summary>
    private int tblKeyColumns_GetCheckedCount()
    {
      int checkCount = 0;
      
      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in tblKeyColumns.Nodes)
      {
        if ((bool)item.GetValue(colCheckboxColumnCTR))
          checkCount++;
      }
      
      return checkCount;
    }

    /// <summary>
    /// Writes the checkbox, mirrors it in the master item's IsKeyColumn, and sets
    /// owner.KeyColumnsChanged. Checking a row with an empty lookup cell uses the same-name match:
    /// master "ID" with "ID" in sameNameColumns gets the lookup "ID" item. Failing that, when both
    /// ranges have one column each, the lookup's only column is used. Otherwise the cell is left as
    /// it is and may stay null, which validation later unchecks. Unchecking closes any open editor
    /// and then clears the lookup cell.
    /// </summary>
    private void tblKeyColumns_SetChecked(DevExpress.XtraTreeList.Nodes.TreeListNode AItem, bool AChecked)
    {
      AItem.SetValue(colCheckboxColumnCTR, AChecked);
      xlColumnListItem item = (xlColumnListItem)AItem.GetValue(colFirstRangeColumnCTR);
      item.IsKeyColumn = AChecked;

      if (AChecked)
      {
        ActionProcess actionProcess = owner.ActionProcess;

        xlColumnListItem col = AItem.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
        xlColumnListItem matchingColumn = null;
        owner.sameNameColumns.Columns.TryGetValue(item.ColumnName, out matchingColumn);

        if (col == null && matchingColumn != null)
        {
         AItem.SetValue(colSecondRangeColumnCTR, matchingColumn);
        }
        else if (actionProcess.FirstSource.RangeColumns.Count == 1 && actionProcess.SecondSource.RangeColumns.Count == 1)
        {
          AItem.SetValue(colSecondRangeColumnCTR, actionProcess.SecondSource.RangeColumns[0]);
        }
      }
      else
      {
        AItem.TreeList.HideEditor();
        AItem.SetValue(colSecondRangeColumnCTR, null);
      }
      owner.KeyColumnsChanged = true;
    }

    /// <summary>
    /// The row updates are batched, and the count label is refreshed once at the end.
    /// </summary>
    private void tblKeyColumns_SetAllColumnsChecked(bool AChecked)
    {
      tblKeyColumns.BeginUnboundLoad();

      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in tblKeyColumns.Nodes)
      {
        tblKeyColumns_SetChecked(item, AChecked);
      }
      tblKeyColumns.EndUnboundLoad();

      RefreshRange1CountLabels();
    }

    /// <summary>
    /// Clearing the lookup cell before checking forces tblKeyColumns_SetChecked to fill it from a
    /// same-name match. Rows left without one are unchecked again. For example, master A,B,C and
    /// lookup B,C,D (both with headers) end with rows B and C checked and paired, and A unchecked.
    /// Earlier manual picks are replaced. With one column on each side, the single row is paired
    /// with the only lookup column.
    /// </summary>
    private void tblKeyColumns_SelectAllSameColumns()
    {
      tblKeyColumns.BeginUnboundLoad();

      ActionProcess actionProcess = owner.ActionProcess;
      if (actionProcess.FirstSource.RangeColumns.Count == 1 && actionProcess.SecondSource.RangeColumns.Count == 1)
      {
        tblKeyColumns.Nodes.FirstNode.SetValue(colSecondRangeColumnCTR, null);
        this.tblKeyColumns_SetChecked(tblKeyColumns.Nodes.FirstNode, true);
      }
      else
      {
        foreach (DevExpress.XtraTreeList.Nodes.TreeListNode item in tblKeyColumns.Nodes)
        {
          item.SetValue(colSecondRangeColumnCTR, null);
          this.tblKeyColumns_SetChecked(item, true);

          xlColumnListItem lookupTableColumn = item.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
          if (lookupTableColumn == null)
          {
            tblKeyColumns_SetChecked(item, false);
          }
        }
      }

      tblKeyColumns.EndUnboundLoad();

      RefreshRange1CountLabels();
    }

    private void RefreshRange1CountLabels()
    {
      // CTR
      int count = tblKeyColumns_GetCheckedCount();
      this.lblRange1SelectedColumnsCount.Text = count.ToString();
      // Unselect All is enabled only while at least one row is checked.
      this.btnUnselectAllKeyColumns.Enabled = count > 0;
    }

    private void RefreshAutoDetectButtonState()
    {
      this.btnAutoDetectKeyColumns.Enabled = tblKeyColumns_CanAutoDetectSameColumns();
    }

    private bool tblKeyColumns_CanAutoDetectSameColumns()
    {
      ActionProcess actionProcess = owner.ActionProcess;
      // Auto Detect is usable when both ranges have headers with at least one same-name pair, or
      // when each range has exactly one column.
      return ((actionProcess.FirstSource.HasHeaderRow && actionProcess.SecondSource.HasHeaderRow && !owner.sameNameColumns.IsEmpty)
          || (actionProcess.FirstSource.RangeColumns.Count == 1 && actionProcess.SecondSource.RangeColumns.Count == 1));
    }

    private void tblKeyColumns_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
    {
      if (e.Column == colFirstRangeColumnCTR)
      {
        xlColumnListItem firstRangeColumn = (xlColumnListItem)e.Node.GetValue(colFirstRangeColumnCTR);
        if (owner.sameNameColumns.NameExists(firstRangeColumn.ColumnName))
        {
          // Bold marks master columns that have a same-name lookup column, which Auto Detect would
          // pair.
          e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, FontStyle.Bold);
        }
      }
    }

    /// <summary>
    /// First unchecks checked rows that have no lookup column. It then clears IsKeyColumn on all
    /// columns of both ranges and empties both KeyColumns lists, and rebuilds them from the checked
    /// rows in row order, so index i of the first list pairs with index i of the second. The lists
    /// are written before the count checks throw.
    /// </summary>
    private void tblKeyColumns_Validate()
    {
      int checkCount = 0;
      int maxCheckCount = 0;
      int maxCheckCountNoExtraSpaces = 0;
      int limitMaxCount = 0;
      string text = string.Empty;

      // check if all checked rows contains non-null value
      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumns.Nodes)
      {
        if ((bool)node.GetValue(colCheckboxColumnCTR) && 
          node.GetValue(colSecondRangeColumnCTR) == null)
        {
          tblKeyColumns_SetChecked(node, false);
          RefreshRange1CountLabels();
        }
      }

      // reset states
      ActionProcess actionProcess = owner.ActionProcess;
      foreach (xlColumnListItem source in actionProcess.FirstSource.RangeColumns)
      {
        source.IsKeyColumn = false;
      }
      foreach (xlColumnListItem lookup in actionProcess.SecondSource.RangeColumns)
      {
        lookup.IsKeyColumn = false;
      }
      actionProcess.SecondSource.RangeColumns.KeyColumns.Clear();
      actionProcess.FirstSource.RangeColumns.KeyColumns.Clear();


      xlColumnListItem masterCol = null;
      xlColumnListItem lookupCol = null;

      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in tblKeyColumns.Nodes)
      {
        if ((bool)node.GetValue(colCheckboxColumnCTR))
        {
          masterCol = (xlColumnListItem)node.GetValue(colFirstRangeColumnCTR);
          if (masterCol != null) 
            masterCol.IsKeyColumn = true;

          lookupCol = (xlColumnListItem)node.GetValue(colSecondRangeColumnCTR);
          if (lookupCol != null) 
            lookupCol.IsKeyColumn = true;

          if (masterCol != null && lookupCol != null)
          {
            actionProcess.FirstSource.RangeColumns.KeyColumns.Add(masterCol);
            actionProcess.SecondSource.RangeColumns.KeyColumns.Add(lookupCol);
          }
        }
      }

      // validation
      checkCount = tblKeyColumns_GetCheckedCount();

      // check for selected columns
      if (checkCount < 1)
      {
        throw new EAdxExcelAddinWarning("Please select at least one column for comparison.");
      }

      // Versions 12 and above allow 400 key columns, others 80. IgnoreExtraSpaces halves the limit
      // to 200 or 40.
      if ((int)adxExcelUtils.Application.appVersion >= 12)
      {
        maxCheckCount = 400;
        maxCheckCountNoExtraSpaces = 200;
      }
      else
      {
        maxCheckCount = 80;
        maxCheckCountNoExtraSpaces = 40;
      }

      if (owner.Options.IgnoreExtraSpaces)
      {
        limitMaxCount = maxCheckCountNoExtraSpaces;
      }
      else
      {
        limitMaxCount = maxCheckCount;
      }

      // check for maximum columns limit
      if (checkCount > limitMaxCount)
      {
        // Example: a limit of 200 and 205 checked rows ask the user to uncheck at least 5. The
        // markup tags format the warning text.
        text = string.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Merge Tables Wizard can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck at least <b><font color=clHighlight>{2}</font></b> columns.",
          checkCount, limitMaxCount, checkCount - limitMaxCount);
        throw new EAdxExcelAddinWarning(text);
      }
    }

    private void tblKeyColumns_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
    {
      DevExpress.XtraTreeList.TreeList s = sender as DevExpress.XtraTreeList.TreeList;
      // Only the focused row of a focused tree is drawn by the wizard helper; Handled suppresses
      // the default drawing.
      if (s.FocusedNode == e.Node && s.Focused)
      {
        mtwWizard.DrawRowFocusRecatngle(s, e);
        e.Handled = true;
      }
    }

    private void tblKeyColumns_MouseClick(object sender, MouseEventArgs e)
    {
      (sender as System.Windows.Forms.Control).Focus();
    }

    private void tblKeyColumns_MouseDown(object sender, MouseEventArgs e)
    {
      TreeListHitInfo hit = tblKeyColumns.CalcHitInfo(e.Location);
      // The master column cannot take focus, so a click on it toggles the row the way its checkbox
      // does. A null hit node is ignored by OnCheckBoxColumnChecked.
      if (hit != null && hit.Column == colFirstRangeColumnCTR)
      {
        this.OnCheckBoxColumnChecked(hit.Node);
      }
    }

    #endregion

    #endregion

    #region Form generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Only the checkbox and lookup columns are editable; the master and first-row columns are
    /// read-only and cannot take focus. The lookup combo disables typing, so values come from the
    /// list alone.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(tsKeyColumns));
      this.KeyColumnsTitlePanel = new System.Windows.Forms.Panel();
      this.KeyColumnsTitleImage = new System.Windows.Forms.PictureBox();
      this.KeyColumnsTitleLabel = new DevExpress.XtraEditors.LabelControl();
      this.KeyColumnsMainPanel = new DevExpress.XtraEditors.PanelControl();
      this.btnAutoDetectKeyColumns = new DevExpress.XtraEditors.SimpleButton();
      this.cbSecondRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
      this.cbFirstRangeHasHeader = new DevExpress.XtraEditors.CheckEdit();
      this.lblRange1SelectedColumnsCount = new DevExpress.XtraEditors.LabelControl();
      this.Range1SelectedColumnsCountCaption = new DevExpress.XtraEditors.LabelControl();
      this.btnUnselectAllKeyColumns = new DevExpress.XtraEditors.SimpleButton();
      this.KeyColumnsTablePanel = new DevExpress.XtraEditors.PanelControl();
      this.tblKeyColumns = new DevExpress.XtraTreeList.TreeList();
      this.colCheckboxColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.colFirstRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.colFirstRangeRowContentCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.colSecondRangeColumnCTR = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.secondRangeColumnsComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.toolTipController2 = new DevExpress.Utils.ToolTipController(this.components);
      this.KeyColumnsTitlePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).BeginInit();
      this.KeyColumnsMainPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbSecondRangeHasHeader.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbFirstRangeHasHeader.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTablePanel)).BeginInit();
      this.KeyColumnsTablePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.secondRangeColumnsComboBox)).BeginInit();
      this.SuspendLayout();
      // 
      // KeyColumnsTitlePanel
      // 
      this.KeyColumnsTitlePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("KeyColumnsTitlePanel.BackgroundImage")));
      this.KeyColumnsTitlePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleImage);
      this.KeyColumnsTitlePanel.Controls.Add(this.KeyColumnsTitleLabel);
      this.KeyColumnsTitlePanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.KeyColumnsTitlePanel.Location = new System.Drawing.Point(0, 0);
      this.KeyColumnsTitlePanel.Name = "KeyColumnsTitlePanel";
      this.KeyColumnsTitlePanel.Size = new System.Drawing.Size(427, 60);
      this.KeyColumnsTitlePanel.TabIndex = 42;
      // 
      // KeyColumnsTitleImage
      // 
      this.KeyColumnsTitleImage.BackColor = System.Drawing.Color.Transparent;
      this.KeyColumnsTitleImage.Dock = System.Windows.Forms.DockStyle.Right;
      this.KeyColumnsTitleImage.Location = new System.Drawing.Point(367, 0);
      this.KeyColumnsTitleImage.Margin = new System.Windows.Forms.Padding(0);
      this.KeyColumnsTitleImage.Name = "KeyColumnsTitleImage";
      this.KeyColumnsTitleImage.Padding = new System.Windows.Forms.Padding(15, 0, 15, 0);
      this.KeyColumnsTitleImage.Size = new System.Drawing.Size(60, 60);
      this.KeyColumnsTitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.KeyColumnsTitleImage.TabIndex = 5;
      this.KeyColumnsTitleImage.TabStop = false;
      // 
      // KeyColumnsTitleLabel
      // 
      this.KeyColumnsTitleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.KeyColumnsTitleLabel.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.KeyColumnsTitleLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 12F);
      this.KeyColumnsTitleLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.TopRight;
      this.KeyColumnsTitleLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.KeyColumnsTitleLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.KeyColumnsTitleLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
      this.KeyColumnsTitleLabel.Location = new System.Drawing.Point(0, 0);
      this.KeyColumnsTitleLabel.Name = "KeyColumnsTitleLabel";
      this.KeyColumnsTitleLabel.Padding = new System.Windows.Forms.Padding(15, 10, 0, 0);
      this.KeyColumnsTitleLabel.Size = new System.Drawing.Size(218, 38);
      this.KeyColumnsTitleLabel.TabIndex = 1;
      this.KeyColumnsTitleLabel.Text = "Select matching columns";
      this.KeyColumnsTitleLabel.MouseEnter += new System.EventHandler(this.KeyColumnsTitleLabel_MouseEnter);
      this.KeyColumnsTitleLabel.MouseLeave += new System.EventHandler(this.KeyColumnsTitleLabel_MouseLeave);
      this.KeyColumnsTitleLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.KeyColumnsTitleLabel_MouseMove);
      // 
      // toolTipController2
      // 
      this.toolTipController2.AutoPopDelay = 30000;
      this.toolTipController2.InitialDelay = 50;
      this.toolTipController2.ReshowDelay = 50;
      this.toolTipController2.ToolTipStyle = DevExpress.Utils.ToolTipStyle.WindowsXP;
      this.toolTipController2.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
      // 
      // KeyColumnsMainPanel
      // 
      this.KeyColumnsMainPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.KeyColumnsMainPanel.Controls.Add(this.btnAutoDetectKeyColumns);
      this.KeyColumnsMainPanel.Controls.Add(this.cbSecondRangeHasHeader);
      this.KeyColumnsMainPanel.Controls.Add(this.cbFirstRangeHasHeader);
      this.KeyColumnsMainPanel.Controls.Add(this.lblRange1SelectedColumnsCount);
      this.KeyColumnsMainPanel.Controls.Add(this.Range1SelectedColumnsCountCaption);
      this.KeyColumnsMainPanel.Controls.Add(this.btnUnselectAllKeyColumns);
      this.KeyColumnsMainPanel.Controls.Add(this.KeyColumnsTablePanel);
      this.KeyColumnsMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.KeyColumnsMainPanel.Location = new System.Drawing.Point(0, 60);
      this.KeyColumnsMainPanel.Name = "KeyColumnsMainPanel";
      this.KeyColumnsMainPanel.Size = new System.Drawing.Size(427, 307);
      this.KeyColumnsMainPanel.TabIndex = 43;
      // 
      // btnAutoDetectKeyColumns
      // 
      this.btnAutoDetectKeyColumns.Location = new System.Drawing.Point(13, 274);
      this.btnAutoDetectKeyColumns.Name = "btnAutoDetectKeyColumns";
      this.btnAutoDetectKeyColumns.Size = new System.Drawing.Size(75, 25);
      this.btnAutoDetectKeyColumns.TabIndex = 53;
      this.btnAutoDetectKeyColumns.Text = "Auto Detect";
      this.btnAutoDetectKeyColumns.ToolTip = "Automatically select columns that have the same headers in two tables (marked with bold).";
      this.btnAutoDetectKeyColumns.Click += new System.EventHandler(this.btnAutoDetectKeyColumns_Click);
      // 
      // cbSecondRangeHasHeader
      // 
      this.cbSecondRangeHasHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cbSecondRangeHasHeader.Location = new System.Drawing.Point(264, 12);
      this.cbSecondRangeHasHeader.Name = "cbSecondRangeHasHeader";
      this.cbSecondRangeHasHeader.Properties.AutoWidth = true;
      this.cbSecondRangeHasHeader.Properties.Caption = "Lookup Table has headers";
      this.cbSecondRangeHasHeader.Size = new System.Drawing.Size(145, 18);
      this.cbSecondRangeHasHeader.TabIndex = 51;
      this.cbSecondRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
      // 
      // cbFirstRangeHasHeader
      // 
      this.cbFirstRangeHasHeader.Location = new System.Drawing.Point(13, 12);
      this.cbFirstRangeHasHeader.Name = "cbFirstRangeHasHeader";
      this.cbFirstRangeHasHeader.Properties.AutoWidth = true;
      this.cbFirstRangeHasHeader.Properties.Caption = "Master Table has headers";
      this.cbFirstRangeHasHeader.Size = new System.Drawing.Size(144, 18);
      this.cbFirstRangeHasHeader.TabIndex = 50;
      this.cbFirstRangeHasHeader.CheckedChanged += new System.EventHandler(this.cbRangeHasHeader_CheckedChanged);
      // 
      // lblRange1SelectedColumnsCount
      // 
      this.lblRange1SelectedColumnsCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.lblRange1SelectedColumnsCount.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.lblRange1SelectedColumnsCount.Location = new System.Drawing.Point(390, 280);
      this.lblRange1SelectedColumnsCount.MinimumSize = new System.Drawing.Size(19, 0);
      this.lblRange1SelectedColumnsCount.Name = "lblRange1SelectedColumnsCount";
      this.lblRange1SelectedColumnsCount.Size = new System.Drawing.Size(19, 13);
      this.lblRange1SelectedColumnsCount.TabIndex = 56;
      this.lblRange1SelectedColumnsCount.Text = "0";
      // 
      // Range1SelectedColumnsCountCaption
      // 
      this.Range1SelectedColumnsCountCaption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.Range1SelectedColumnsCountCaption.Location = new System.Drawing.Point(301, 280);
      this.Range1SelectedColumnsCountCaption.Name = "Range1SelectedColumnsCountCaption";
      this.Range1SelectedColumnsCountCaption.Size = new System.Drawing.Size(86, 13);
      this.Range1SelectedColumnsCountCaption.TabIndex = 55;
      this.Range1SelectedColumnsCountCaption.Text = "Selected columns:";
      // 
      // btnUnselectAllKeyColumns
      // 
      this.btnUnselectAllKeyColumns.Location = new System.Drawing.Point(98, 274);
      this.btnUnselectAllKeyColumns.Name = "btnUnselectAllKeyColumns";
      this.btnUnselectAllKeyColumns.Size = new System.Drawing.Size(75, 25);
      this.btnUnselectAllKeyColumns.TabIndex = 54;
      this.btnUnselectAllKeyColumns.Text = "&Unselect All";
      this.btnUnselectAllKeyColumns.Click += new System.EventHandler(this.btnUnselectAllKeyColumns_Click);
      // 
      // KeyColumnsTablePanel
      // 
      this.KeyColumnsTablePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.KeyColumnsTablePanel.Appearance.BackColor = System.Drawing.Color.White;
      this.KeyColumnsTablePanel.Appearance.Options.UseBackColor = true;
      this.KeyColumnsTablePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.KeyColumnsTablePanel.Controls.Add(this.tblKeyColumns);
      this.KeyColumnsTablePanel.Location = new System.Drawing.Point(13, 42);
      this.KeyColumnsTablePanel.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
      this.KeyColumnsTablePanel.LookAndFeel.UseDefaultLookAndFeel = false;
      this.KeyColumnsTablePanel.Name = "KeyColumnsTablePanel";
      this.KeyColumnsTablePanel.Padding = new System.Windows.Forms.Padding(2);
      this.KeyColumnsTablePanel.Size = new System.Drawing.Size(400, 226);
      this.KeyColumnsTablePanel.TabIndex = 52;
      // 
      // tblKeyColumns
      // 
      this.tblKeyColumns.Appearance.FocusedCell.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
      this.tblKeyColumns.Appearance.FocusedCell.ForeColor = System.Drawing.Color.White;
      this.tblKeyColumns.Appearance.FocusedCell.Options.UseBackColor = true;
      this.tblKeyColumns.Appearance.FocusedCell.Options.UseForeColor = true;
      this.tblKeyColumns.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
      this.tblKeyColumns.Appearance.FocusedRow.ForeColor = System.Drawing.Color.White;
      this.tblKeyColumns.Appearance.FocusedRow.Options.UseBackColor = true;
      this.tblKeyColumns.Appearance.FocusedRow.Options.UseForeColor = true;
      this.tblKeyColumns.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(145)))), ((int)(((byte)(191)))));
      this.tblKeyColumns.Appearance.HideSelectionRow.Options.UseBackColor = true;
      this.tblKeyColumns.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(195)))), ((int)(((byte)(234)))));
      this.tblKeyColumns.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
      this.tblKeyColumns.Appearance.SelectedRow.Options.UseBackColor = true;
      this.tblKeyColumns.Appearance.SelectedRow.Options.UseForeColor = true;
      this.tblKeyColumns.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.tblKeyColumns.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colCheckboxColumnCTR,
            this.colFirstRangeColumnCTR,
            this.colFirstRangeRowContentCTR,
            this.colSecondRangeColumnCTR});
      this.tblKeyColumns.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tblKeyColumns.Location = new System.Drawing.Point(2, 2);
      this.tblKeyColumns.Name = "tblKeyColumns";
      this.tblKeyColumns.OptionsBehavior.PopulateServiceColumns = true;
      this.tblKeyColumns.OptionsMenu.EnableColumnMenu = false;
      this.tblKeyColumns.OptionsMenu.EnableFooterMenu = false;
      this.tblKeyColumns.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.tblKeyColumns.OptionsView.EnableAppearanceEvenRow = true;
      this.tblKeyColumns.OptionsView.ShowButtons = false;
      this.tblKeyColumns.OptionsView.ShowFocusedFrame = false;
      this.tblKeyColumns.OptionsView.ShowIndentAsRowStyle = true;
      this.tblKeyColumns.OptionsView.ShowIndicator = false;
      this.tblKeyColumns.OptionsView.ShowRoot = false;
      this.tblKeyColumns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2,
            this.secondRangeColumnsComboBox});
      this.tblKeyColumns.ShowButtonMode = DevExpress.XtraTreeList.ShowButtonModeEnum.ShowAlways;
      this.tblKeyColumns.Size = new System.Drawing.Size(396, 222);
      this.tblKeyColumns.TabIndex = 0;
      this.tblKeyColumns.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.tblKeyColumns_NodeCellStyle);
      this.tblKeyColumns.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.tblKeyColumns_CustomDrawNodeCell);
      this.tblKeyColumns.CellValueChanging += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.tblKeyColumns_CellValueChanging);
      this.tblKeyColumns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseClick);
      this.tblKeyColumns.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tblKeyColumns_MouseDown);
      // 
      // colCheckboxColumnCTR
      // 
      this.colCheckboxColumnCTR.AllowIncrementalSearch = false;
      this.colCheckboxColumnCTR.ColumnEdit = this.repositoryItemCheckEdit2;
      this.colCheckboxColumnCTR.Name = "colCheckboxColumnCTR";
      this.colCheckboxColumnCTR.OptionsColumn.AllowMove = false;
      this.colCheckboxColumnCTR.OptionsColumn.AllowSize = false;
      this.colCheckboxColumnCTR.OptionsColumn.AllowSort = false;
      this.colCheckboxColumnCTR.OptionsColumn.FixedWidth = true;
      this.colCheckboxColumnCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
      this.colCheckboxColumnCTR.Visible = true;
      this.colCheckboxColumnCTR.VisibleIndex = 0;
      this.colCheckboxColumnCTR.Width = 20;
      // 
      // repositoryItemCheckEdit2
      // 
      this.repositoryItemCheckEdit2.AutoHeight = false;
      this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
      // 
      // colFirstRangeColumnCTR
      // 
      this.colFirstRangeColumnCTR.Caption = "Master Table columns";
      this.colFirstRangeColumnCTR.FieldName = "Master Table columns";
      this.colFirstRangeColumnCTR.MinWidth = 90;
      this.colFirstRangeColumnCTR.Name = "colFirstRangeColumnCTR";
      this.colFirstRangeColumnCTR.OptionsColumn.AllowFocus = false;
      this.colFirstRangeColumnCTR.OptionsColumn.AllowMove = false;
      this.colFirstRangeColumnCTR.OptionsColumn.AllowSort = false;
      this.colFirstRangeColumnCTR.OptionsColumn.ReadOnly = true;
      this.colFirstRangeColumnCTR.Visible = true;
      this.colFirstRangeColumnCTR.VisibleIndex = 1;
      this.colFirstRangeColumnCTR.Width = 130;
      // 
      // colFirstRangeRowContentCTR
      // 
      this.colFirstRangeRowContentCTR.Caption = "1st row content";
      this.colFirstRangeRowContentCTR.FieldName = "1st row content";
      this.colFirstRangeRowContentCTR.ImageIndex = 0;
      this.colFirstRangeRowContentCTR.MinWidth = 90;
      this.colFirstRangeRowContentCTR.Name = "colFirstRangeRowContentCTR";
      this.colFirstRangeRowContentCTR.OptionsColumn.AllowFocus = false;
      this.colFirstRangeRowContentCTR.OptionsColumn.AllowMove = false;
      this.colFirstRangeRowContentCTR.OptionsColumn.AllowSort = false;
      this.colFirstRangeRowContentCTR.OptionsColumn.ReadOnly = true;
      this.colFirstRangeRowContentCTR.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
      this.colFirstRangeRowContentCTR.Visible = true;
      this.colFirstRangeRowContentCTR.VisibleIndex = 2;
      this.colFirstRangeRowContentCTR.Width = 110;
      // 
      // colSecondRangeColumnCTR
      // 
      this.colSecondRangeColumnCTR.Caption = "Lookup Table columns";
      this.colSecondRangeColumnCTR.ColumnEdit = this.secondRangeColumnsComboBox;
      this.colSecondRangeColumnCTR.FieldName = "Lookup Table columns";
      this.colSecondRangeColumnCTR.MinWidth = 90;
      this.colSecondRangeColumnCTR.Name = "colSecondRangeColumnCTR";
      this.colSecondRangeColumnCTR.OptionsColumn.AllowMove = false;
      this.colSecondRangeColumnCTR.OptionsColumn.AllowSort = false;
      this.colSecondRangeColumnCTR.Visible = true;
      this.colSecondRangeColumnCTR.VisibleIndex = 3;
      this.colSecondRangeColumnCTR.Width = 140;
      // 
      // secondRangeColumnsComboBox
      // 
      this.secondRangeColumnsComboBox.AutoHeight = false;
      this.secondRangeColumnsComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.secondRangeColumnsComboBox.ImmediatePopup = true;
      this.secondRangeColumnsComboBox.Items.AddRange(new object[] {
            "Test 1",
            "Test 2",
            "Test 3",
            "Test 4"});
      this.secondRangeColumnsComboBox.Name = "secondRangeColumnsComboBox";
      this.secondRangeColumnsComboBox.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.secondRangeColumnsComboBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.secondRangeColumnsComboBox_DrawItem);
      this.secondRangeColumnsComboBox.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.secondRangeColumnsComboBox_CloseUp);
      // 
      // tsKeyColumns
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.KeyColumnsMainPanel);
      this.Controls.Add(this.KeyColumnsTitlePanel);
      this.Name = "tsKeyColumns";
      this.Size = new System.Drawing.Size(427, 367);
      this.KeyColumnsTitlePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTitleImage)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsMainPanel)).EndInit();
      this.KeyColumnsMainPanel.ResumeLayout(false);
      this.KeyColumnsMainPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbSecondRangeHasHeader.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbFirstRangeHasHeader.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.KeyColumnsTablePanel)).EndInit();
      this.KeyColumnsTablePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tblKeyColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.secondRangeColumnsComboBox)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

  }

  #endregion

}
