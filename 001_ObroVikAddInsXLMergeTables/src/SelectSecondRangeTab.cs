/*
 * Wizard step 2 lets the user pick the lookup table from a tree of visible workbooks and sheets,
 * or by typing or picking a range in an address box. When a tree node gains focus, a deferred
 * callback activates that workbook or sheet in Excel and makes it the lookup table. The address
 * box then shows that table's local address. Typed addresses are parsed after a delay, and a
 * counter makes sure only the newest edit takes effect. While the tab has a parent, it listens to
 * ActionProcess.SelectionChanged to keep the tree and the hidden-rows notice in step. Validate
 * checks the lookup table's shape and its position against the master table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.MSO;

namespace ObroVik.AddIns.XLMergeTables {
  public class SelectSecondRangeTab : CustomTab {
    /// <summary>
    /// These constants are compared with TreeListNode.Level in ActivateNode: level 0 holds workbook
    /// nodes and level 1 holds sheet nodes, matching the state image indexes that InitTree assigns.
    /// </summary>
    private const int WorkbookImageIndex = 0;
    private const int WorksheetImageIndex = 1;
    #region Fields

    /// <summary>
    /// False while a typed address is unparsed or failed to parse; it drives the error frame and
    /// the check run when the box loses focus.
    /// </summary>
    private bool addressChecked = true;
    private float dpiFrac = 1.0f;
    private MtwWizard owner;
    private Rectangle SelectBounds = new Rectangle(0, 0, 16, 16);
    /// <summary>
    /// Set by SetRangeAddress so that writing the box programmatically does not schedule a re-parse
    /// in OnEditboxAddressChanged.
    /// </summary>
    bool addressChanging;
    /// <summary>
    /// Incremented on every edit and passed to the delayed callback, which runs only if its value
    /// still matches; reset to 0 once a parse runs.
    /// </summary>
    int callbackID;
    #endregion

    public SelectSecondRangeTab(MtwWizard wizard) : base() {
      this.owner = wizard;
      this.ID = 2;
      this.stepsPainter.LineStep = this.ID;

      InitializeComponent();
      UpdateDPI();
      // Removes the designer's sample nodes so that only InitTree's real workbooks appear.
      this.trSecondRange.Nodes.Clear();
      this.trSecondRange.StateImageList = this.imageList;
      // Tree building and the parent subscription are posted with a delay rather than run inside
      // the constructor.
      owner.AsyncDispatcher.PostCallback("SelectSecondRangeTab.Initialize", delegate(object param) {
        this.Initialize();
      }, null, 50);
      ebSelection.Properties.Buttons[0].Image = DPIImages.SelectRange;

      this.applyLanguage();

      DPIUtils.RelocateDPIManually(this, false, false);
    }

    internal override void Initialize() {
      this.InitTree();
      // Calling the handler once right after hooking it covers a tab that already has a parent,
      // since no ParentChanged would fire for it.
      this.ParentChanged += new EventHandler(OnParentChanged);
      this.OnParentChanged(new EventArgs());
    }

    private void applyLanguage() {
      this.sheetsTreeColumn.Caption = ui.sheetsTreeColumnCaption;
      this.lblSelectSecondRange.Text = ui.lblSelectSecondRangeText;
      this.groupBox.Text = ui.groupBoxText2;
      this.labelProcessFilteredOnly.Text = ui.labelProcessVisibleOnlyText2;
      this.ebSelection.Properties.Buttons[0].ToolTip = Templates.Localization.ui.buttonSelectRangeTooltip;
      this.lblInvalidRange.Text = ui.lblInvalidRangeText;
      headerToolTip.CaptionText = ui.txtSelectSecondRangeTab;
      headerToolTip.StepText = string.Empty;
    }

    #region Methods

    /// <summary>
    /// Each visible workbook becomes a node tagged with its WorkbookInfo, and each visible sheet
    /// becomes a child tagged with its SheetInfo. The Begin/End pairs batch the changes into one
    /// refresh.
    /// </summary>
    internal void InitTree() {
      MergeTable masterTable = ActionProcess.Instance.MasterTable;
      SheetInfo masterSheet = masterTable.SheetInfo;
      WorkbookInfo masterSheetBookInfo = masterSheet.BookInfo;
      trSecondRange.BeginUnboundLoad();
      trSecondRange.BeginUpdate();
      trSecondRange.Nodes.Clear();
      ActionProcess.Instance.Workbooks.ForEach(bi => {
        if (ExcelHelper.IsWorkbookVisible(bi.Workbook)) {
          var bookNode = trSecondRange.Nodes.Add();
          bookNode.SetValue(0, bi.Workbook.Name);
          bookNode.StateImageIndex = 0;
          bookNode.Tag = bi;
          bi.WorkSheets.ForEach(si => {
            if (ExcelHelper.IsWorksheetVisible(si.WorkSheet)) {
              var sheetNode = bookNode.Nodes.Add();
              sheetNode.SetValue(0, si.WorkSheet.Name);
              sheetNode.StateImageIndex = 1;
              sheetNode.Tag = si;
            }
          });
          // A workbook whose sheets are all hidden would be an empty branch, so its node is
          // dropped.
          if (bookNode.Nodes.Count <= 0) {
            trSecondRange.Nodes.Remove(bookNode);
          }
        }
      });

      this.SetSelectedSheetNode(masterSheet);
      trSecondRange.EndUpdate();
      trSecondRange.EndUnboundLoad();
    }

    /// <summary>
    /// Chooses the icon size from DPI thresholds: 120 gives 20 px, 144 gives 24, 192 gives 32,
    /// anything lower stays 16. The invalid-range label is nudged up 1 or 2 px. Icons are added
    /// only after the size is final.
    /// </summary>
    private void UpdateDPI() {
      int dpi = Utils.DPI;
      if (dpi > 96) {
        // Example: at 144 DPI, 144 / 1.1 / 96 ≈ 1.36.
        this.dpiFrac = (dpi / 1.1f) / 96;
        this.imageList.ImageSize = new Size(16, 16);
      }

      if (DPIUtils.DPI >= 192) {
        this.lblInvalidRange.Location = new Point(this.lblInvalidRange.Location.X, this.lblInvalidRange.Location.Y - 2);

        this.SelectBounds = new Rectangle(0, 0, 32, 32);
        this.imageList.ImageSize = new Size(32, 32);
      } else if (DPIUtils.DPI >= 144) {
        this.lblInvalidRange.Location = new Point(this.lblInvalidRange.Location.X, this.lblInvalidRange.Location.Y - 2);

        this.SelectBounds = new Rectangle(0, 0, 24, 24);
        this.imageList.ImageSize = new Size(24, 24);
      } else if (DPIUtils.DPI >= 120) {
        this.lblInvalidRange.Location = new Point(this.lblInvalidRange.Location.X, this.lblInvalidRange.Location.Y - 1);

        this.SelectBounds = new Rectangle(0, 0, 20, 20);
        this.imageList.ImageSize = new Size(20, 20);
      }

      this.imageList.Images.Add(DPIImages.workbook);
      this.imageList.Images.Add(DPIImages.worksheet);
    }

    Bitmap selectImages = null;
    /// <summary>
    /// Lazily copies the workbook image once and returns the cached bitmap afterwards.
    /// </summary>
    public Bitmap SelectImages {
      get {
        if (this.selectImages == null) {
          this.selectImages = new Bitmap(ObroVik.AddIns.Common.DPIImages.workbook);
        }

        return this.selectImages;
      }
    }

    /// <summary>
    /// Checks run in order, and only the first failure shows its message. The result is true only
    /// when all checks pass. With no lookup table it returns false silently. The local named
    /// masterTable actually holds the lookup table.
    /// </summary>
    internal override bool Validate() {
      bool result = false;
      MergeTable masterTable = ActionProcess.Instance.LookupTable;

      if (masterTable != null) {
        if (masterTable.CheckMultiAreas()) {
          Messages.ShowInformation(this, messages.msgMoreAreasSelected, strings.ProductNameShort);
        } else {
          if (ExcelHelper.IsEmptyRange(masterTable.Selection)) {
            Messages.ShowWarning(this, ObroVik.AddIns.Templates.Localization.messages.HasNoData, strings.ProductNameShort);
          } else {
            if (!masterTable.CheckTableSize()) {
              Messages.ShowInformation(this, messages.msgRangeContainsOnlyHeader, strings.ProductNameShort);
            } else {
              if (this.ValidateIntersect()) {
                result = true;
              }
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// After TryUpdateSelection, the box shows the lookup table's normalized local address rather
    /// than the raw input, and any error state is cleared.
    /// </summary>
    internal override void SetRangeAddress(string address) {
      MergeTable lookupTable = ActionProcess.Instance.LookupTable;
      addressChanging = true;
      ActionProcess.Instance.TryUpdateSelection(address, false, null, false);
      ebSelection.Text = lookupTable.AddressLocal;
      this.ebSelection.ErrorFrame = this.lblInvalidRange.Visible = false;
      addressChanging = false;
    }

    /// <summary>
    /// Runs only when both tables are on the same sheet; otherwise the result stays true. An
    /// overlap rejects outright, while the "touch" case asks OK/Cancel and fails only on Cancel.
    /// </summary>
    private bool ValidateIntersect() {
      bool result = true;

      MergeTable lookupTable = ActionProcess.Instance.LookupTable;
      MergeTable masterTable = ActionProcess.Instance.MasterTable;
      if (lookupTable.SheetInfo == masterTable.SheetInfo) {
        Microsoft.Office.Interop.Excel.Range masterRange = masterTable.Selection;

        // GetMetric supplies the top row, left column, row count and column count of each range.
        ExcelHelper.GetMetric(masterRange, (row1, col1, rowCount1, colCount1) => {
          ExcelHelper.GetMetric(lookupTable.Selection, (row2, col2, rowCount2, colCount2) => {
            // Standard rectangle-overlap test with exclusive ends. Example: master rows 1–10
            // (row1=1, rowCount1=10) and lookup starting at row 5 gives 5 < 11 and 1 < lookup end;
            // overlap also needs the column spans to cross.
            if (row2 < row1 + rowCount1 && row1 < row2 + rowCount2 && col2 < col1 + colCount1 && col1 < col2 + colCount2) {
              Messages.ShowInformation(this, messages.msgMasterIntersectsWithLookup, strings.ProductNameShort);
              result = false;

              return;
            }

            int col1End = col1 + colCount1;
            int row1End = row1 + rowCount1;

            int col2End = col2 + colCount2;
            int row2End = row2 + rowCount2;

            // Example: master A1:C10 and lookup E1:F10 share rows (row2=1 < row1End=11 and
            // row2End=11 > row1=1), so the prompt appears even though the tables do not overlap.
            if (col2 < col1End && col2End > col1End ||
                row2 < row1End && row2End > row1) {

              if (Messages.ShowInformation(this, messages.msgLookupTouchWithMaster, strings.ProductNameShort, MessageBoxButtons.OKCancel) != DialogResult.OK) {
                result = false;
              }
            }
          });
        });
      }

      return result;
    }

    /// <summary>
    /// Stale callbacks are ignored. On a parse error it either restores the previous address
    /// (backold) or leaves the address flagged as unchecked, which shows the error frame and label.
    /// </summary>
    private void UpdateSelection(int param, bool showErrorMessage = true, bool backold = true) {
      // Assumed valid until the error callback says otherwise.
      addressChecked = true;
      if (param == callbackID) {
        callbackID = 0;
        ActionProcess.Instance.TryUpdateSelection(this.ebSelection.RangeAddress, false, (err, oldAddress) => {
          if (showErrorMessage) Messages.ShowError(messages.msgSelectValidRange, strings.ProductNameShort);
          if (backold) {
            this.ebSelection.RangeAddress = oldAddress;
          } else {
            addressChecked = false;
          }
        }, showErrorMessage);

        this.ebSelection.ErrorFrame = this.lblInvalidRange.Visible = !addressChecked;
        this.ebSelection.Focus();
      }
    }

    /// <summary>
    /// Returns false when there is no lookup table; the result decides whether the
    /// visible-rows-only notice is shown.
    /// </summary>
    private bool CheckHiddenRows() {
      MergeTable tableMaster = ActionProcess.Instance.LookupTable;
      if (tableMaster == null)
        return false;

      return tableMaster.CheckHiddenRows();
    }

    /// <summary>
    /// Prefers another sheet in the master's workbook. If that workbook has at most one sheet and
    /// other workbooks exist, it uses the first sheet of the first other workbook. It falls back to
    /// the master sheet. Example: master in Book1 with only Sheet1 while Book2 is open selects
    /// Book2's first sheet.
    /// </summary>
    private void SetSelectedSheetNode(SheetInfo masterSheet) {
      SheetInfo foundSheet = null;
      var bookInfo = masterSheet.BookInfo;

      if (bookInfo.WorkSheets.Count <= 1) {
        var bookInfos = ActionProcess.Instance.Workbooks;
        if (bookInfos.Count > 1) {
          bookInfo = bookInfos.FirstOrDefault(bi => bi != bookInfo);
        }
      }

      if (bookInfo != null) {
        foundSheet = bookInfo.WorkSheets.FirstOrDefault(si => si != masterSheet);
      }

      this.SelectSheetNode(foundSheet ?? masterSheet);
    }

    /// <summary>
    /// If no workbook node matches, the loop leaves bookNode on the last node. If the sheet is not
    /// found under it, the first sheet node of that book is selected instead.
    /// </summary>
    private void SelectSheetNode(SheetInfo sheetInfo) {
      DevExpress.XtraTreeList.Nodes.TreeListNode bookNode = null;
      var bookInfo = sheetInfo.BookInfo;
      foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nbook in this.trSecondRange.Nodes) {
        bookNode = nbook;

        if (bookInfo != null && bookInfo == nbook.Tag)
          break;
      }

      if (bookNode != null) {
        DevExpress.XtraTreeList.Nodes.TreeListNode sheetNode = bookNode.FirstNode;
        if (sheetInfo != null) {
          foreach (DevExpress.XtraTreeList.Nodes.TreeListNode nsheet in bookNode.Nodes) {
            if (nsheet.Tag == sheetInfo) {
              sheetNode = nsheet;
              break;
            }
          }
        }

        if (sheetNode != null) {
          sheetNode.Selected = true;
        }
      }
    }

    /// <summary>
    /// Screen updating is off during the switch and is restored in finally even if activation
    /// throws.
    /// </summary>
    private void ActivateTable(WorkbookInfo bi) {
      ActionProcess.Instance.ExcelApp.ScreenUpdating = false;
      try {
        bi.Activate();
        this.ActivateTable(bi.GetSelectedSheet());
      } finally {
        ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
      }
    }

    private void ActivateTable(SheetInfo si) {
      if (si != null) {
        ActionProcess.Instance.ExcelApp.ScreenUpdating = false;
        try {
          si.Activate();
          this.trSecondRange.Focus();
          // Making this sheet the lookup table is what lets the address box show its range on the
          // next line.
          ActionProcess.Instance.SetLookupTable(si);

          if (ActionProcess.Instance.LookupTable != null) {
            this.ebSelection.RangeAddress = ActionProcess.Instance.LookupTable.AddressLocal;
          }
        } finally {
          ActionProcess.Instance.ExcelApp.ScreenUpdating = true;
        }
      }
    }

    /// <summary>
    /// Activation is posted with a delay of 20 rather than run inside the focus-change event.
    /// </summary>
    private void ActivateNode(DevExpress.XtraTreeList.Nodes.TreeListNode node) {
      if (node == null) {
        return;
      }

      switch (node.Level) {
        case WorkbookImageIndex: {
            WorkbookInfo wbi = node.Tag as WorkbookInfo;
            if (wbi != null) {
              owner.AsyncDispatcher.PostCallback("WorkbookInfo.Activate", (bi) => {
                this.ActivateTable(bi as WorkbookInfo);
              }, wbi, 20);
            }

            break;
          }

        case WorksheetImageIndex: {
            SheetInfo wsi = node.Tag as SheetInfo;
            if (wsi != null) {
              owner.AsyncDispatcher.PostCallback("WorksheetInfo.Activate", (si) => {
                this.ActivateTable(si as SheetInfo);
              }, wsi, 20);
            }

            break;
          }
      }
    }
    #endregion

    #region Event handlers

    private void OnTreeNodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e) {
    }

    private void OnTreeFocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e) {
      this.ActivateNode(e.Node);
    }

    /// <summary>
    /// When attached, a callback posted with delay 100 subscribes to selection changes and
    /// reactivates the current lookup table, or the focused node if there is none. When detached,
    /// it unsubscribes; a new delegate for the same method and target compares equal, so the
    /// removal matches.
    /// </summary>
    private void OnParentChanged(object sender, System.EventArgs e) {
      if (this.Parent != null) {
        owner.AsyncDispatcher.PostCallback(string.Empty, delegate(object p) {
          ActionProcess actionProcess = ActionProcess.Instance;

          // Captured before subscribing, so the nested callback acts on the table as it was at
          // attach time.
          MergeTable tableSelection = actionProcess.LookupTable;

          actionProcess.SelectionChanged += new Action<MergeTable>(this.OnTableSelectionChanged);
          owner.AsyncDispatcher.PostCallback(string.Empty, delegate(object param) {
            if (tableSelection != null) {
              tableSelection.Activate();

              this.groupBox.Visible = this.CheckHiddenRows();
            } else {
              this.ActivateNode(this.trSecondRange.FocusedNode);
            }
          }, null, 20);

          owner.btnNext.Focus();
        }, null, 100);
        return;
      }

      ActionProcess.Instance.SelectionChanged -= new Action<MergeTable>(this.OnTableSelectionChanged);
    }

    /// <summary>
    /// Keeps the tree, the hidden-rows notice and sheet selection in step when the lookup table
    /// changes elsewhere.
    /// </summary>
    private void OnTableSelectionChanged(MergeTable table) {
      this.SelectSheetNode(table.SheetInfo);
      this.groupBox.Visible = this.CheckHiddenRows();
      table.SheetInfo.EnableSelection();
    }

    private void OnSelectionButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
      // The selection manager stays disabled during the interactive pick and is re-enabled in
      // finally.
      owner.SelectionManager.Enabled = false;
      try {
        ActionProcess actionProcess = ActionProcess.Instance;
        actionProcess.SelectRange(actionProcess.LookupTable, messages.msgSelectLookupTable, new IntPtr(0));
        this.ebSelection.RangeAddress = actionProcess.LookupTable.AddressLocal;
        this.ebSelection.ErrorFrame = this.lblInvalidRange.Visible = false;
        this.ebSelection.Focus();
      } finally {
        owner.SelectionManager.Enabled = true;
      }
    }

    /// <summary>
    /// On leaving the box with an unverified address, it parses it now, shows the error and
    /// restores the old address if parsing fails.
    /// </summary>
    private void OnEditboxSelectionLeave(object sender, EventArgs e) {
      if (!addressChecked) {
        UpdateSelection(this.callbackID, true, true);
      }
    }

    /// <summary>
    /// Each edit posts a parse with delay 300 and a fresh id. Example: three quick keystrokes post
    /// ids 1, 2 and 3; callbacks 1 and 2 find callbackID = 3 and do nothing. Nothing is posted
    /// while the selection manager is active.
    /// </summary>
    private void OnEditboxAddressChanged(object sender, string address) {
      if (addressChanging) return;
      addressChecked = false;
      if (!owner.SelectionManager.Active) {
        owner.AsyncDispatcher.PostCallback("AsyncUpdateSelection", (param) => {
          this.UpdateSelection((int)param, false, false);
        }, ++callbackID, 300);
      }
    }

    #endregion

    #region Component Designer generated code

    private System.ComponentModel.IContainer components;
    private CustomDXTreeList trSecondRange;
    private DevExpress.XtraTreeList.Columns.TreeListColumn sheetsTreeColumn;
    private DevExpress.XtraEditors.LabelControl lblSelectSecondRange;
    private DevExpress.XtraEditors.LabelControl lblInvalidRange;
    public MtwSelectRangeButtonEdit ebSelection;
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.GroupBox groupBox;
    private DevExpress.XtraEditors.LabelControl labelProcessFilteredOnly;

    /// <summary>
    /// Disposes the designer's component container, which owns imageList.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The sample tree nodes created here are cleared in the constructor and rebuilt by InitTree.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSecondRangeTab));
      DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
      this.trSecondRange = new CustomDXTreeList();
      this.sheetsTreeColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.lblSelectSecondRange = new DevExpress.XtraEditors.LabelControl();
      this.ebSelection = new MtwSelectRangeButtonEdit();
      this.lblInvalidRange = new DevExpress.XtraEditors.LabelControl();
      this.imageList = new System.Windows.Forms.ImageList(this.components);
      this.groupBox = new System.Windows.Forms.GroupBox();
      this.labelProcessFilteredOnly = new DevExpress.XtraEditors.LabelControl();
      ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ebSelection.Properties)).BeginInit();
      this.groupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // headerToolTip
      // 
      this.headerToolTip.Appearance.ForeColor = Color.FromArgb(51, 51, 51);
      this.headerToolTip.Appearance.Options.UseForeColor = true;
      this.headerToolTip.CaptionFont = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.headerToolTip.CaptionForeColor = SystemColors.WindowText;
      this.headerToolTip.CaptionSuperToolTipImage = AddinImages.select_second_table;
      this.headerToolTip.CaptionToolTipVisible = true;
      this.headerToolTip.LookAndFeel.SkinName = "Blue_buttons";
      this.headerToolTip.LookAndFeel.UseDefaultLookAndFeel = false;
      this.headerToolTip.StepText = " ";
      // 
      // trSecondRange
      // 
      this.trSecondRange.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.trSecondRange.Appearance.Row.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.trSecondRange.Appearance.Row.Options.UseFont = true;
      this.trSecondRange.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
        this.sheetsTreeColumn});
      this.trSecondRange.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.trSecondRange.Location = new Point(137, 116);
      this.trSecondRange.Name = "trSecondRange";
      this.trSecondRange.BeginUnboundLoad();
      this.trSecondRange.AppendNode(new object[] { "WorkBook1" }, -1);
      this.trSecondRange.AppendNode(new object[] { "Sheet1" }, 0);
      this.trSecondRange.AppendNode(new object[] { "Sheet2" }, 0);
      this.trSecondRange.AppendNode(new object[] { "WorkBook2" }, -1);
      this.trSecondRange.AppendNode(new object[] { "Sheet1" }, 3);
      this.trSecondRange.AppendNode(new object[] { "Sheet2" }, 3);
      this.trSecondRange.EndUnboundLoad();
      this.trSecondRange.OptionsBehavior.Editable = false;
      this.trSecondRange.OptionsBehavior.ImmediateEditor = false;
      this.trSecondRange.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.trSecondRange.OptionsView.ShowColumns = false;
      this.trSecondRange.OptionsView.ShowIndicator = false;
      this.trSecondRange.OptionsView.ShowVertLines = false;
      this.trSecondRange.RowHeight = 23;
      this.trSecondRange.Size = new Size(329, 167);
      this.trSecondRange.TabIndex = 15;
      this.trSecondRange.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.OnTreeNodeCellStyle);
      this.trSecondRange.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.OnTreeFocusedNodeChanged);
      // 
      // sheetsTreeColumn
      // 
      this.sheetsTreeColumn.AppearanceCell.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.sheetsTreeColumn.AppearanceCell.Options.UseFont = true;
      this.sheetsTreeColumn.AppearanceHeader.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.sheetsTreeColumn.AppearanceHeader.Options.UseFont = true;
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
      // lblSelectSecondRange
      // 
      this.lblSelectSecondRange.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.lblSelectSecondRange.Appearance.Options.UseFont = true;
      this.lblSelectSecondRange.Location = new Point(137, 90);
      this.lblSelectSecondRange.Name = "lblSelectSecondRange";
      this.lblSelectSecondRange.Size = new Size(130, 15);
      this.lblSelectSecondRange.TabIndex = 16;
      this.lblSelectSecondRange.Text = "Select your lookup table:";
      // 
      // ebSelection
      // 
      this.ebSelection.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.ebSelection.EditValue = "";
      this.ebSelection.ErrorFrame = false;
      this.ebSelection.Location = new Point(137, 301);
      this.ebSelection.Name = "ebSelection";
      this.ebSelection.Properties.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.ebSelection.Properties.Appearance.Options.UseFont = true;
      this.ebSelection.Properties.AutoHeight = false;
      this.ebSelection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
        new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((Image)(resources.GetObject("ebSelection.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(Keys.None), serializableAppearanceObject1, "", null, null, true)});
      this.ebSelection.RangeAddress = "";
      this.ebSelection.Size = new Size(329, 24);
      this.ebSelection.TabIndex = 17;
      this.ebSelection.AddressChanged += new Action<object, string>(this.OnEditboxAddressChanged);
      this.ebSelection.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnSelectionButtonClick);
      this.ebSelection.Leave += new EventHandler(this.OnEditboxSelectionLeave);
      // 
      // lblInvalidRange
      // 
      this.lblInvalidRange.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.lblInvalidRange.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.lblInvalidRange.Appearance.ForeColor = Color.FromArgb(207, 0, 0);
      this.lblInvalidRange.Appearance.Options.UseFont = true;
      this.lblInvalidRange.Appearance.Options.UseForeColor = true;
      this.lblInvalidRange.Location = new Point(472, 305);
      this.lblInvalidRange.Name = "lblInvalidRange";
      this.lblInvalidRange.Size = new Size(71, 15);
      this.lblInvalidRange.TabIndex = 19;
      this.lblInvalidRange.Text = "Invalid range.";
      this.lblInvalidRange.Visible = false;
      // 
      // imageList
      // 
      this.imageList.ColorDepth = ColorDepth.Depth32Bit;
      this.imageList.ImageSize = new Size(16, 16);
      this.imageList.TransparentColor = Color.Transparent;
      // 
      // groupBox
      // 
      this.groupBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.groupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.groupBox.Controls.Add(this.labelProcessFilteredOnly);
      this.groupBox.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.groupBox.ForeColor = Color.Gray;
      this.groupBox.Location = new Point(137, 346);
      this.groupBox.Name = "groupBox";
      this.groupBox.Padding = new Padding(6);
      this.groupBox.Size = new Size(329, 67);
      this.groupBox.TabIndex = 23;
      this.groupBox.TabStop = false;
      this.groupBox.Text = "Only visible rows will be checked for updates";
      this.groupBox.Visible = false;
      // 
      // labelProcessFilteredOnly
      // 
      this.labelProcessFilteredOnly.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
      this.labelProcessFilteredOnly.Appearance.ForeColor = SystemColors.WindowText;
      this.labelProcessFilteredOnly.Appearance.Options.UseFont = true;
      this.labelProcessFilteredOnly.Appearance.Options.UseForeColor = true;
      this.labelProcessFilteredOnly.Appearance.Options.UseTextOptions = true;
      this.labelProcessFilteredOnly.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
      this.labelProcessFilteredOnly.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
      this.labelProcessFilteredOnly.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
      this.labelProcessFilteredOnly.Dock = DockStyle.Fill;
      this.labelProcessFilteredOnly.Location = new Point(6, 22);
      this.labelProcessFilteredOnly.Name = "labelProcessFilteredOnly";
      this.labelProcessFilteredOnly.Padding = new Padding(3, 0, 3, 0);
      this.labelProcessFilteredOnly.Size = new Size(317, 39);
      this.labelProcessFilteredOnly.TabIndex = 0;
      this.labelProcessFilteredOnly.Text = "Please note that the add-in will check only the visible rows of the lookup table.";
      // 
      // SelectSecondRangeTab
      // 
      this.Appearance.BackColor = Color.Transparent;
      this.Appearance.Options.UseBackColor = true;
      this.AutoScaleDimensions = new SizeF(96F, 96F);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.Controls.Add(this.groupBox);
      this.Controls.Add(this.lblInvalidRange);
      this.Controls.Add(this.ebSelection);
      this.Controls.Add(this.trSecondRange);
      this.Controls.Add(this.lblSelectSecondRange);
      this.Name = "SelectSecondRangeTab";
      this.Controls.SetChildIndex(this.headerToolTip, 0);
      this.Controls.SetChildIndex(this.lblSelectSecondRange, 0);
      this.Controls.SetChildIndex(this.trSecondRange, 0);
      this.Controls.SetChildIndex(this.ebSelection, 0);
      this.Controls.SetChildIndex(this.lblInvalidRange, 0);
      this.Controls.SetChildIndex(this.groupBox, 0);
      ((System.ComponentModel.ISupportInitialize)(this.headerToolTip)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.trSecondRange)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ebSelection.Properties)).EndInit();
      this.groupBox.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
