/*
 * Drives the wizard step where the user pairs main-table columns with lookup-table columns as
 * matching keys. Each tree node carries a MergeSettingsItem in its Tag. Clicks, check box edits
 * and combo choices change that item's lookup, then UpdateNode rewrites the row's cells from the
 * item, and UpdateState recounts the selections and refreshes the buttons, the header check box
 * and the count label. The header check boxes write HasHeader to the shared ActionProcess tables
 * and may rebuild the match items. Setup is deferred: the constructor posts Initialize through the
 * wizard's dispatcher, and each later attachment to a parent reloads the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XLMergeTables.Localization;
using ObroVik.AddIns.Common.CommonGraphics;


namespace ObroVik.AddIns.XLMergeTables
{
	public partial class KeyColumnsTab : CustomTab
	{

		private IntPtr thisHandle = IntPtr.Zero;
		#region Element initialization
		/// <summary>
		/// The hosting wizard; its AsyncDispatcher runs every deferred callback in this tab, and
		/// its Next button gets focus when the tab is shown.
		/// </summary>
		private MtwWizard owner;
		/// <summary>
		/// True while the lookup combo dropdown is open; IsPopupActive reports it, and the wheel
		/// handler uses it to tell an open combo from a closed one.
		/// </summary>
		private bool isPopup = false;
		/// <summary>
		/// Check box painted inside the check column header; unchecking it clears the lookup on
		/// every row.
		/// </summary>
		private PaintCheckBox cbUncheckAll;
		/// <summary>
		/// While true, the mouse-down and cell-change handlers return at once; moving focus to
		/// another node sets it back to false.
		/// </summary>
		private bool isComboboxChanging = false;
		public KeyColumnsTab(MtwWizard wizard)
		{
			owner = wizard;

			InitializeComponent();

			// The tab ID and the step the painter highlights are kept equal.
			ID = 3;
			stepsPainter.LineStep = ID;
			UpdateDPI();
			this.SuspendLayout();
			// The designer's placeholder nodes are dropped; real rows are built by InitControls
			// from the merge settings.
			trKeyColumns.Nodes.Clear();

			this.headerToolTip.CaptionSuperToolTipImage = AddinImages.select_matching_columns;
			this.headerToolTip.CaptionToolTipVisible = true;

			// Initialize runs 50 ms later through the dispatcher, so the handlers it attaches are
			// not live during construction.
			owner.AsyncDispatcher.PostCallback("KeyColumnsTab.Initialize", (param) =>
			{
				Initialize();
			}, null, 50);

			cbUncheckAll = new PaintCheckBox(trKeyColumns);
			
			// The header box is custom painted, so the check column header must be invalidated for
			// the box's change to show.
			cbUncheckAll.ControlUpdated += (sender, e) =>
			{
				trKeyColumns.InvalidateColumnHeader(trColumnCheckBox);
			};

			// Only the unchecked transition acts; checking the header box selects nothing.
			cbUncheckAll.CheckedChanged += (bool checkState) =>
			{
				if (!checkState)
					UncheckAll();
			};

			cbUncheckAll.Visible = true;
			// The tree stays hidden until InitControls finds a changed table and fills it.
			trKeyColumns.Visible = false;
			this.ResumeLayout();
			// Localized captions replace the designer texts; the count label is left empty until
			// UpdateState posts its first count.
			applyLanguage();
		}

		private void applyLanguage()
		{
			this.trColumnMaster.Caption = ui.trColumnMasterCaption;
			this.trColumnLookup.Caption = ui.trColumnLookupCaption;
			this.trColumnMasterAction.Caption = ui.trColumnMasterAction;
			this.trColumnContent.Caption = ui.trColumnContent;
			this.cbMasterHasHeader.Properties.Caption = ui.cbMasterHasHeaderPropertiesCaption;
			this.cbLookupHasHeader.Properties.Caption = ui.cbLookupHasHeaderPropertiesCaption;
			this.cbCaseSensitive.Properties.Caption = ui.cbCaseSensitivePropertiesCaption;

			var superTip = new DevExpress.Utils.SuperToolTip();
			var toolTipItem2 = new DevExpress.Utils.ToolTipItem();
			toolTipItem2.Text = ui.toolTipItem2Text;
			superTip.Items.Add(toolTipItem2);

			this.labelMatchCount.Text = string.Empty;

			this.headerToolTip.CaptionText = ui.txtKeyColumnsTab;
			this.headerToolTip.StepText = string.Empty;
			this.btnAutoSelect.Text = ui.btnAutoSelect;
			this.btnUnselectAll.Text = ui.btnUnselectAll;

		}

		/// <summary>
		/// Handlers are attached after InitControls, so setting the header check boxes in the first
		/// InitControls call does not run their handlers.
		/// </summary>
		internal override void Initialize()
		{
			// Check settings and stage
			InitControls();

			// Add event handlers
			this.ParentChanged += new EventHandler(OnParentChanged);
			this.cbMasterHasHeader.CheckedChanged += new EventHandler(OnMasterHasHeaderCheckedChanged);
			this.cbLookupHasHeader.CheckedChanged += new EventHandler(OnLookupHasHeaderCheckedChanged);
			thisHandle = this.Handle;
		}

		/// <summary>
		/// Copies the saved options into the check boxes and disables a header box when its table
		/// has a list object. The tree is rebuilt only when either table reports a change;
		/// otherwise the existing rows are kept.
		/// </summary>
		private void InitControls()
		{
			var action = ActionProcess.Instance;
			SuspendLayout();
			cbMasterHasHeader.Checked = Options.Instance.MasterTableHasHeader;
			cbLookupHasHeader.Checked = Options.Instance.LookupTableHasHeader;
			cbMasterHasHeader.Enabled = !action.MasterTable.HasListObject;
			cbLookupHasHeader.Enabled = !action.LookupTable.HasListObject;
			cbCaseSensitive.Checked = Options.Instance.CaseSensitiveMatch;

			var tablesChanged = action.MasterTable.TableChanged;
			// Either table changing is enough: master unchanged and lookup changed still gives
			// true.
			tablesChanged = action.LookupTable.TableChanged ? true : tablesChanged;
			if (tablesChanged)
			{
				trKeyColumns.BeginUpdate();
				var settings = action.MergeSettings;
				trKeyColumns.BeginUnboundLoad();
				trKeyColumns.Nodes.Clear();
				if (settings.MatchingItems != null)
				{
					// Every later handler reads the item back from node.Tag, so a node without an
					// item is skipped by them.
					settings.MatchingItems.ForEach((item) =>
					{
						TreeListNode node = trKeyColumns.Nodes.Add(string.Empty);
						// showList is false so a rebuild does not open the dropdown for rows that
						// have no lookup yet.
						UpdateNode(node, item, false);
						node.Tag = item;
					});
				}
				trKeyColumns.EndUnboundLoad();
				ResizeTree(trKeyColumns);
				trKeyColumns.EndUpdate();
				trKeyColumns.Visible = true;
			}
			ResumeLayout();

			UpdateState();
			// After the state refresh, the master table's data range is selected in the workbook.
			UpdateSelection(action.MasterTable);
		}

		/// <summary>
		/// For each row, scans the lookup fields for visible ones whose trimmed name compares equal
		/// to the trimmed master column name through Utils.CompareInsensitive, and calls SetLookup
		/// with each one found; " Code " and "Code" both trim to "Code".
		/// </summary>
		private void AutoCheck()
		{
			var settings = ActionProcess.Instance.MergeSettings;


			var fields = settings.LookupFields;

			trKeyColumns.BeginUnboundLoad();

			foreach (TreeListNode node in trKeyColumns.Nodes)
			{
				Action<MergeDataColumn> search = null;

				{
					var item = (node.Tag as MergeSettingsItem);
					if (item != null)
					{
						fields.ForEach(search = (f) =>
						{

							if (!f.Hidden && Utils.CompareInsensitive(item.Master.Name.Trim(), f.Name.Trim()))
							{
								item.SetLookup(f.Name);
								// The check box reflects whether the item really holds a lookup
								// after SetLookup, not merely that a name was found.
								node.SetValue(trColumnCheckBox, item.Lookup != null);
							}
						}
						);
					}
				}
			}
			trKeyColumns.EndUnboundLoad();
			UpdateState();
		}


		/// <summary>
		/// Clears the lookup on every row that has an item and unchecks it, then refreshes the
		/// counts and buttons.
		/// </summary>
		private void UncheckAll()
		{
			trKeyColumns.BeginUnboundLoad();
			foreach (TreeListNode node in trKeyColumns.Nodes)
			{
				var item = (node.Tag as MergeSettingsItem);
				if(item!=null)
				{
					item.SetLookup(null);
					node.SetValue(trColumnCheckBox, item.Lookup != null);
				}
			}
			trKeyColumns.EndUnboundLoad();
			UpdateState();
		}

		/// <summary>
		/// Above 96 DPI the combo buttons and dropdown rows scale from the tree row height, and
		/// only fixed-width columns (the check and action columns) are widened; the others keep
		/// their designer widths.
		/// </summary>
		private void UpdateDPI()
		{
			if (ObroVik.AddIns.Common.DPIUtils.DPI > 96)
			{
				DPIUtils.RelocateDPIButtons(DPIUtils.GetSizeFromDpiInt(trKeyColumns.RowHeight), trLookupColumnCombo.Buttons, trLookupColumnCombo.GetType().FullName);

				trLookupColumnCombo.DropDownItemHeight = DPIUtils.GetSizeFromDpiInt(trKeyColumns.RowHeight);
				foreach (var item in trKeyColumns.Columns)
				{
					var column = (TreeListColumn)item;
					if (column.OptionsColumn.FixedWidth)
						column.Width = DPIUtils.GetSizeFromDpiInt(column.Width);
				}
			}
		}
		#endregion

		#region Parent call methods
		/// <summary>
		/// Validate input data
		/// </summary>
		internal override bool Validate()
		{

			// Counts rows with a lookup assigned; at least one such key pair is required to pass.
			var count = 0;

			foreach (TreeListNode node in trKeyColumns.Nodes)
			{
				var item = (node.Tag as MergeSettingsItem);
				if (item != null && item.Lookup!=null)
				{
					count++;
				}
			}

			var valid = false;
			var masterTable = ActionProcess.Instance.MasterTable;
			var lookupTable = ActionProcess.Instance.LookupTable;

			// Checks run in order (no keys, then a header-only master table, then a header-only
			// lookup table); only the first failure shows a message, and valid stays false.
			if (count <= 0)
			{
				Messages.ShowInformation(
					this,
					messages.msgNoMatchFieldsSelected,
					strings.ProductNameShort);
			}
			else if (
				masterTable.HasHeader &&
				!masterTable.CheckTableSize())
			{
				Messages.ShowInformation(
					this,
					string.Format(
						messages.msgTableContainsOnlyHeader,
						messages.msgTableContainsOnlyHeaderMaster),
						strings.ProductNameShort);
			}
			else if (
				lookupTable.HasHeader &&
				!lookupTable.CheckTableSize())
			{
				Messages.ShowInformation(
					this,
					string.Format(
						messages.msgTableContainsOnlyHeader,
						messages.msgTableContainsOnlyHeaderLookup),
						strings.ProductNameShort);
			}
			else
				valid = true;
			return valid;
		}
		#endregion

		#region Utils
		private void RefreshTree(bool setFocus = true)
		{
			// An empty tree is left alone; otherwise the tree redraws, the combo's dropdown rows
			// are reset and, unless told not to, the tree takes focus.
			if (trKeyColumns.Nodes != null && trKeyColumns.Nodes.Count > 0)
			{
				trKeyColumns.Refresh();
				trLookupColumnCombo.InvokeMethod("ResetDropDownRows", null);
				if (setFocus)
					trKeyColumns.Focus();
			}
		}

		private void ResizeTree(TreeList treeList)
		{
			adxUtils.ResizeTree(treeList, adxUtils.TreeListBottomOffset64);
		}

		/// <summary>
		/// Rebuilds the dropdown with the none entry first, then each visible lookup field not
		/// already used as the lookup of any match item. MatchingItems is read for every visible
		/// field, so it is expected to be set whenever LookupFields is.
		/// </summary>
		private void UpdateComboItems()
		{
			var settings = ActionProcess.Instance.MergeSettings;
			var fields = settings.LookupFields;
			var matchItems = settings.MatchingItems;

			trLookupColumnCombo.Items.Clear();
			trLookupColumnCombo.Items.Add(ui.NoneColumnValue);

			if (fields!=null)
			{
				fields.ForEach((f) =>
				{
					if(!f.Hidden)
					{
						if (matchItems.FirstOrDefault((item) => item.Lookup == f) == null)
							trLookupColumnCombo.Items.Add(f);
					}
				});
			}
		}

		private void UpdateNode(TreeListNode node, bool showList)
		{
			UpdateNode(node, (node.Tag as MergeSettingsItem), showList);
		}

		private void UpdateNode(TreeListNode node, MergeSettingsItem item, bool showList)
		{
			if (item != null)
			{
				node.SetValue(trColumnCheckBox, item.Lookup!=null);
				node.SetValue(trColumnMaster, item.Master);
				// The content cell gets a wrapper around a lambda, so Master.Content is read when
				// the cell is shown rather than when the node is filled.
				node.SetValue(trColumnContent, (item.Master == null) ? null : new StringWrapper(() => item.Master.Content));
				node.SetValue(trColumnLookup, new LookupFieldView(item));
				// For a row still without a lookup, and only when showList is true, the dropdown
				// opens 20 ms later so the user can pick a field at once.
				if (item.Lookup == null)
				{
					if(showList)
						owner.AsyncDispatcher.PostCallback("ShowLookupList", (param) =>
						{
							ShowLookupList();
						}, null, 20);
				}
			}
		}

		/// <summary>
		/// Combo items are rebuilt at once; counts and control states are computed in a callback 50
		/// ms later from the tree as it is then. With 5 rows, 2 of them with lookups, the label
		/// gets "2" and "5", the header box is checked and enabled and Unselect All is enabled;
		/// Auto Select is enabled only if some row's Matching() returns true.
		/// </summary>
		private void UpdateState()
		{
			UpdateComboItems();
			owner.AsyncDispatcher.PostCallback("UpdateInfo", (param) =>
			{
				var itemsCount = 0;
				var autoMatchingCount = 0;
				var nodes = trKeyColumns.Nodes;

				foreach (TreeListNode node in nodes)
				{
					MergeSettingsItem item = (node.Tag as MergeSettingsItem);
					if (item != null)
					{
						if (item.Lookup != null)
							itemsCount++;

						autoMatchingCount += item.Matching() ? 1 : 0;
					}
				}

				cbUncheckAll.Checked = itemsCount > 0;
				cbUncheckAll.Enabled = itemsCount > 0;
				
				btnAutoSelect.Enabled = autoMatchingCount > 0;
				btnUnselectAll.Enabled = itemsCount > 0;
				labelMatchCount.Text = string.Format(ui.labelMatchCount, itemsCount.ToString(), nodes.Count.ToString());

			},null, 50);
		}

		/// <summary>
		/// With async true it reposts itself after 100 ms with async false. Otherwise, when the
		/// table has header rows, it activates the range ExcelHelper.GetResizeBottom derives from
		/// the selection and the header row count; if that callback never runs, the whole table is
		/// activated.
		/// </summary>
		private void UpdateSelection(MergeTable table, bool async = false)
		{
			if (async)
			{
				owner.AsyncDispatcher.PostCallback("KeyColumnsTab.UpdateSelection", (param) =>
				{
					UpdateSelection(param as MergeTable);
				},table,100);
			}
			else
			{
				bool result = false;
				var headerOffset = (table.HasHeader) ? table.HeaderRowsCount : 0;
				if (headerOffset > 0)
					ExcelHelper.GetResizeBottom(
						table.Selection,
						headerOffset,
						(resizeRange) =>
						{
							result = true;
							ExcelHelper.ActivateRange(resizeRange);
							return false;
						});
				if (!result)
					table.Activate();
			}
		}

		private void SetLookup(MergeSettingsItem item, string name)
		{
			item.SetLookup(name);
		}

		/// <summary>
		/// Focuses the lookup column on the focused row, opens its editor and drops the list down
		/// when the editor is a ComboBoxEdit.
		/// </summary>
		private void ShowLookupList()
		{
			var tree = trColumnLookup.TreeList;
			tree.FocusedColumn = trColumnLookup;
			tree.ShowEditor();
			var editor = tree.ActiveEditor as ComboBoxEdit;
			if (editor != null)
				editor.ShowPopup();
		}

		/// <summary>
		/// Asynchronous control focus
		/// </summary>
		/// <param name="control">Control object</param>
		private void SetAsyncFocus(Control control)
		{
			// Focus is posted 20 ms later, so it lands after the current event has finished.
			owner.AsyncDispatcher.PostCallback("SetAsyncFocus", (param) =>
			{
				var c = (param as Control);
				c.Focus();
			}, control, 20);
		}
		#endregion

		#region Overriden
		internal override bool IsPopupActive()
		{
			return isPopup;
		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Each time the tab is placed in a parent it reloads from the shared state and focuses
		/// Next; removal, which leaves Parent null, does nothing.
		/// </summary>
		private void OnParentChanged(object sender, EventArgs e)
		{
			if (this.Parent != null)
			{
				InitControls();
				SetAsyncFocus(owner.btnNext);
			}
		}

		/// <summary>
		/// Master sheet has header event handler
		/// </summary>
		private void OnMasterHasHeaderCheckedChanged(object sender, EventArgs e)
		{
			var action = ActionProcess.Instance;
			// The assignment stores the box's value in HasHeader and its result drives the test:
			// match items are rebuilt only when headers are turned on; turning them off leaves the
			// items unchanged.
			if (action.MasterTable.HasHeader = cbMasterHasHeader.Checked)
				action.MergeSettings.UpdateMatchItems();
			RefreshTree(false);
			UpdateSelection(action.MasterTable, true);
			UpdateState();
		}

		/// <summary>
		/// Look up sheet has header event handler
		/// </summary>
		private void OnLookupHasHeaderCheckedChanged(object sender, EventArgs e)
		{
			var action = ActionProcess.Instance;
			if (action.LookupTable.HasHeader =cbLookupHasHeader.Checked)
				action.MergeSettings.UpdateMatchItems();
			RefreshTree(false); 
			UpdateSelection(action.LookupTable, true);
			UpdateState();
		}
	
		/// <summary>
		/// List control mouse down event handler
		/// </summary>
		private void OnTreeListMouseDown(object sender, MouseEventArgs e)
		{
			if (isComboboxChanging)
				return;
			var hitInfo = trKeyColumns.CalcHitInfo(e.Location);
			if(hitInfo!=null)
			{
				// Clicking the master, content or action cell toggles the row; check is the
				// inverse of the current check box value.
				if(hitInfo.Column== trColumnMaster || hitInfo.Column==trColumnMasterAction || hitInfo.Column==trColumnContent)
				{
					if(hitInfo.Node!=null)
					{
						var check = !(bool)hitInfo.Node.GetValue(trColumnCheckBox);
						var item = hitInfo.Node.Tag as MergeSettingsItem;
						if( item!= null)
						{

							// When both saved options say the tables have headers, checking takes
							// the master column's own name as the lookup; otherwise checking
							// assigns nothing and UpdateNode opens the dropdown instead.
							// Unchecking always clears the lookup.
							if (Options.Instance.MasterTableHasHeader && Options.Instance.LookupTableHasHeader)
								SetLookup(item, check? item.Master.Name : null);
							else if (!check)
								SetLookup(item, null);

							UpdateNode(hitInfo.Node, item, check);
							UpdateState();
						}
					}
				}
			}
			trKeyColumns.Focus();
		}

		/// <summary>
		/// List control value changed event handler
		/// </summary>
		private void OnTreeListCellValueChanging(object sender, CellValueChangedEventArgs e)
		{
			if (e.Node == null || isComboboxChanging)
				return;
			var item = e.Node.Tag as MergeSettingsItem;
			if (item != null)
			{
				bool isChecked = false;

				if (e.Column == trColumnCheckBox)
				{
					// Checking looks up a field by the master column's name; unchecking clears it
					// and sends focus back to the tree. isChecked lets UpdateNode open the
					// dropdown when a checked row is still without a lookup.
					var check = isChecked = (bool)e.Value;
					SetLookup(item, check ? item.Master.Name : null);
					if(!check)
						SetAsyncFocus(trKeyColumns);
				}
				else if (e.Column == trColumnLookup) // ComboBox
				{
					// The combo holds MergeDataColumn values plus the none entry; any value that
					// is not a column clears the lookup and the cell value becomes null.
					var info = e.Value as MergeDataColumn;
					SetLookup(item, info==null ? null : info.Name);
					e.Value = info;
				}
				UpdateNode(e.Node, item, isChecked);
				UpdateState();
			}
		}

		/// <summary>
		/// Combobox control close up event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnLookupColumnComboCloseUp(object sender, CloseUpEventArgs e)
		{
			isPopup = false;
			if (e.Value != null)
			{
				// Choosing the none entry, or the prompt text itself, shows the prompt text and
				// unchecks the focused row.
				if (e.Value.ToString() == ui.NoneColumnValue || e.Value.ToString() == ui.SelectColumn)
				{
					e.Value = ui.SelectColumn;
					if(trKeyColumns.FocusedNode != null)
						trKeyColumns.FocusedNode.SetValue(trColumnCheckBox, false);
				}
			}
			SetAsyncFocus(trKeyColumns);
		}

		/// <summary>
		/// Combobox control popup event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnLookupColumnComboPopup(object sender, EventArgs e)
		{
			isPopup = true;
		}

		/// <summary>
		/// List control cell custom draw event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnTreeListCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			// Mode 0 leaves default drawing, mode 1 draws the full icon for a row with a lookup,
			// and mode 2 a faded icon for an unmatched row that Matching() reports.
			const int match = 1;
			const int fade = 2;
			var item = e.Node.Tag as MergeSettingsItem;
			if (e.Column == trColumnMasterAction && item != null)   // Action icon
			{
				int actionMode = (item.Lookup == null) ? 0 : match;
				if (actionMode <= 0)
					actionMode = (item.Matching()) ? fade : actionMode;
				if (actionMode > 0)
				{
					e.DefaultDraw();
					var actionImage = DPIImages.Match;
					var r = e.Bounds;
					// Calculate for center
					var rect = new Rectangle(
						r.Left + (r.Width - actionImage.Width) / 2,
						r.Top + (r.Height - actionImage.Height) / 2,
						actionImage.Width, actionImage.Height);
					ImageAttributes attr = new ImageAttributes();
					if (actionMode == fade)
					{
						// Fade out
						ColorMatrix matrix = new ColorMatrix();
						// Matrix33 scales the alpha channel, so the icon draws at 30% opacity.
						matrix.Matrix33 = 0.3F;
						attr.SetColorMatrix(matrix);
					}
					e.Graphics.DrawImage(actionImage, rect,
						0, 0, actionImage.Width, actionImage.Height, GraphicsUnit.Pixel, attr);
					attr.Dispose();
					e.Handled = true;
				}
			}
		}

		/// <summary>
		/// Combobox control Mouse wheel event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnLookupColumnComboMouseWheel(object sender, MouseEventArgs e)
		{
			// A wheel turn over a closed combo is marked handled, so scrolling the tree does not
			// change the row's lookup.
			if (!isPopup && e is HandledMouseEventArgs)
				((HandledMouseEventArgs)e).Handled = true;
		}

		/// <summary>
		/// List control appearance event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnTreeListNodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
		{
			// Rows with a lookup get a tinted background, except the focused row, which keeps the
			// focus style.
			if (e.Node.Tag is MergeSettingsItem item && e.Node != trKeyColumns.FocusedNode)
			{
				if (item.Lookup != null)
					e.Appearance.BackColor = Color.FromArgb(223, 235, 244);
			}
		}

		/// <summary>
		/// List control header custom draw event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnTreeListCustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
		{
			var info = e.Appearance;

			// Master column separator
			if (e.Column == trColumnCheckBox)
			{
				Rectangle r = e.Bounds;
				Pen pen = new Pen(Color.FromArgb(173, 173, 173));
				e.Graphics.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
				pen.Dispose();

				// The header box is re-centered in the check column header on every header paint,
				// so its bounds follow the column's position.
				var checkSize = cbUncheckAll.Bounds.Size;
				int xOffset = 0;
				cbUncheckAll.Bounds = new Rectangle(
					e.Bounds.Left + (e.Bounds.Width - checkSize.Width) / 2 + xOffset,
					e.Bounds.Top + (e.Bounds.Height - checkSize.Height) / 2,
					checkSize.Width, checkSize.Height);

				cbUncheckAll.Paint(e.Graphics);
				e.Handled = true;
			}
			else if(e.Column == trColumnMaster)
			{
				e.DefaultDraw();
				var r = e.Bounds;
				// The master header border is inset one pixel at the sides and shifted up one
				// pixel.
				var corrBounds = Rectangle.FromLTRB(r.Left + 1, r.Top - 1, r.Right - 1, r.Bottom - 1);
				Pen borderPen = new Pen(Color.FromArgb(173, 173, 173));
				e.Graphics.DrawRectangle(borderPen, corrBounds);
				borderPen.Dispose();
				e.Handled = true;
			}
		}

		/// <summary>
		/// List control painting event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnTreeListPaint(object sender, PaintEventArgs e)
		{
			// When the tree has a border, a white line is drawn two pixels above its bottom edge.
			if (trKeyColumns.BorderStyle != BorderStyles.NoBorder)
			{
				var p1 = new Pen(Color.White);
				e.Graphics.DrawLine(p1,
					1,
					trKeyColumns.Height - 2,
					trKeyColumns.Width - 2,
					trKeyColumns.Height - 2);
				p1.Dispose();
			}
		}

		/// <summary>
		/// Control resize event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnResize(object sender, EventArgs e)
		{
			ResizeTree(trKeyColumns);
		}

		/// <summary>
		/// 'Case-sensitive matching' checkbox state changed event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnCaseSensitiveCheckedChanged(object sender, EventArgs e)
		{
			// Only stores the option; no matching is recomputed here.
			Options.Instance.CaseSensitiveMatch = cbCaseSensitive.Checked;
		}

		/// <summary>
		/// Button auto select click event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnBtnAutoSelectClick(object sender, EventArgs e)
		{
			AutoCheck();
		}

		/// <summary>
		/// Button unselect all click event handler
		/// </summary>
		/// <param name="sender">event source object</param>
		/// <param name="e">event data</param>
		private void OnBtnUnselectAllClick(object sender, EventArgs e)
		{
			UncheckAll();
		}

		private void OnTrKeyColumnsFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
		{
			isComboboxChanging = false;
		}
		#endregion
	}
}
