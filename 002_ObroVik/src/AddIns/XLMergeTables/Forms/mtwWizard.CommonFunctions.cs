/*
 * Runs the Excel merge wizard from start to finish. The static Execute entry point checks the
 * Excel state, licence and input, then shows the form modally and, on OK, reports the final
 * message. Inside the form, two TreeLists hold the user's choices. The key-column grid pairs
 * first-range columns with second-range columns. The display-column grid gives each second-range
 * column an action: match, update or append. The Validate methods copy those choices into
 * ActionProcess's source collections and throw warning exceptions that callers turn into message
 * boxes, while Processdata asks about a backup, switches to the finish page and runs
 * ActionProcess.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.MSO;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using XL = ObroVik.AddIns.Common.XL;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using ObroVik.AddIns.XLMergeTables.Actions;
using ObroVik.AddIns.Common.Windows;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Templates;
using DevExpress.LookAndFeel;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLMergeTables.Forms {
	internal partial class mtwWizard : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Leaves silently when the copy is neither registered and activated nor has trial days
		/// left; otherwise continues to the backup question and the merge run.
		/// </summary>
		private void Processdata() 
		{
			using (AdxThreadInfo thr = new AdxThreadInfo()) 
			{
				if (! (thr.RegisteredVersion && thr.ActivatedVersion))
					if (thr.TrialDays < 1)
					{
						return;
					}
			}

			try
			{
				// The prompt appears only when backup is off in Options and asking is still
				// allowed; a Yes answer turns backup on for this run only, and the dialog's
				// don't-ask box is stored inverted into AlwaysAskAboutBackup.
				bool isCreateBackupSelected = Options.WorkseetBackupCopy;
				if (!isCreateBackupSelected && Options.AlwaysAskAboutBackup)
				{
					bool dontAskOption = false;
					DialogResult res = XL.adxExcelWarnings.ShowBackupWarning(this, "Merge Tables Wizard", ref dontAskOption);
					if (res == DialogResult.Cancel)
					{
                        // Saving before the early return keeps the option changes even when the
                        // user cancels.
                        Options.Save();
						return;
					}

                    Options.AlwaysAskAboutBackup = !dontAskOption;
                    isCreateBackupSelected = (res == DialogResult.Yes);
				}
                Options.Save();

				if (isCreateBackupSelected)
				{
					Excel.Worksheet backupWorksheet = null;
					// The backup is a copy of the worksheet holding the first source's base range;
					// both COM references are released at once because only the copy's existence
					// is needed.
					Excel.Worksheet currentWksht = ActionProcess.FirstSource.BaseRange.Worksheet;
					backupWorksheet = BackupWorksheet(currentWksht);
					adxUtils.ReleaseComObject(currentWksht);
					adxUtils.ReleaseComObject(backupWorksheet);
				}
				// The merge runs only after the finish page is actually selected; if the page
				// change does not take effect, Run is skipped.
				pcMain.SelectedTabPage = tsFinish;
				if (pcMain.SelectedTabPage != tsFinish)
					return;

				ActionProcess.Run();
                
            }
			catch (XL.EAdxExcelAddinAbortException)
			{
				// Abort is raised when the user declines to continue without a backup; it ends
				// quietly and leaves DialogResult unchanged.
				return;
			} 
			catch (XL.EAdxExcelAddinWarning ex1) 
			{
                // Warnings are shown to the user and the dialog then closes with Cancel.
                MessageBoxHtml.Show(ex1.Message, "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
			catch (Exception)
			{
				// Other errors still close the dialog with Cancel, but are rethrown to the caller.
				base.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				throw;
			}
		}

		private Excel.Worksheet BackupWorksheet(Excel._Worksheet worksheet)
		{
			try
			{
				// Copy with the After argument places the copy directly after the original, which
				// is why Next returns the new sheet.
				worksheet.Copy(Type.Missing, worksheet);
				Excel.Worksheet backupWorksheet = (Excel.Worksheet)worksheet.Next;
				return backupWorksheet;
			}
			catch (Exception _ex)
			{
				// If copying fails, OK continues without a backup and null is returned; any other
				// answer throws the abort exception that Processdata swallows.
				if (MessageBox.Show(string.Format("Sorry, it is not possible to create a backup copy of the current worksheet.\n\r( {0} )\n\rDo you want to continue anyway?", _ex.Message),
					"Merge Tables Wizard", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) != DialogResult.OK)
				{
					throw new XL.EAdxExcelAddinAbortException();
				}
				return null;
			}
		}

		private void GotoNextPage() 
		{
			
			XtraTabPage nextPage = null;
			// The selected page's TabIndex serves as its position in TabPages; hidden pages are
			// skipped, and if no later page is visible the selection stays put.
			for (int i = pcMain.SelectedTabPage.TabIndex + 1; i < pcMain.TabPages.Count; i++) 
			{
				if (pcMain.TabPages[i].PageVisible) {
					nextPage = pcMain.TabPages[i];
					break;
				}
			}
			if (nextPage != null) 
			{
				if (nextPage.TabIndex > pcMain.SelectedTabPage.TabIndex)
					pcMain.SelectedTabPage = nextPage;
			}
		}

		private void GotoPrevPage() 
		{
			XtraTabPage prevPage = null;
			// Mirror of GotoNextPage, searching backwards for the nearest visible page.
			for (int i = pcMain.SelectedTabPage.TabIndex - 1; i >= 0; i--) 
			{
				if (pcMain.TabPages[i].PageVisible) 
				{
					prevPage = pcMain.TabPages[i];
					break;
				}
			}
			if (prevPage != null) 
			{
				if (prevPage.TabIndex < pcMain.SelectedTabPage.TabIndex)
					pcMain.SelectedTabPage = prevPage;
			}
		}

		/// <summary>
		/// Starts every call from the default button layout and then adjusts it for the current
		/// page, so no state carries over from the previous page.
		/// </summary>
		private void RefreshButtons() {
			btnBack.Visible = true;
			btnBack.Enabled = true;
			btnNext.Visible = true;
			btnNext.Enabled = true;
			btnFinish.Visible = false;
			btnCancel.Visible = true;
			bar1.Visible = true;
			btnStop.Visible = false;

			if (pcMain.SelectedTabPage == tsWelcome) 
			{
				btnBack.Enabled = false;
				ActiveControl = btnNext;
			} 
			else 
			{
				if (pcMain.SelectedTabPage == tsResultOptions) 
				{
					// The result options page is the last input page, so Next is replaced by
					// Finish.
					btnNext.Enabled = false;
					btnNext.Visible = false;
					btnFinish.Enabled = true;
					btnFinish.Visible = true;
				} 
				else 
				{
					if (pcMain.SelectedTabPage == tsFinish) 
					{
						btnBack.Visible = false;
						btnNext.Visible = false;
						btnFinish.Visible = false;
						btnCancel.Visible = false;
						bar1.Visible = false;
						btnStop.Text = "Stop";
						// With DialogResult None, clicking Stop or pressing Esc, which
						// CancelButton maps to Stop, does not close the dialog by itself while the
						// merge runs.
						btnStop.DialogResult = System.Windows.Forms.DialogResult.None;
						CancelButton = btnStop;
						btnStop.Visible = true;

					}
				}
			}
		}

		/// <summary>
		/// Returns the first-range column paired with the given second-range column in a checked
		/// key row, or null when that column is not a checked key. The comparison is by object
		/// reference.
		/// </summary>
		private xlColumnListItem GetMatchedMasterColumn(xlColumnListItem lookupColumn) 
		{

			xlColumnListItem result = null;

			foreach (TreeListNode node in tblKeyColumns.Nodes) 
			{
				if (node.GetValue(colSecondRangeColumnCTR) == lookupColumn && (bool) node.GetValue(colCheckboxColumnCTR)) 
				{
					result = (xlColumnListItem) node.GetValue(colFirstRangeColumnCTR);
					break;
				}
			}

			return result;

		}


		/// <summary>
		/// A column already used as a key is forced to MatchWith with its master column and left
		/// unchecked, whatever AChecked says.
		/// </summary>
		private void tblDisplayColumns_SetChecked(TreeListNode AItem, bool AChecked, bool AAutoDetectUpdateAction) 
		{

			xlColumnListItem masterColumn = GetMatchedMasterColumn((xlColumnListItem) AItem.GetValue(colActionLookupColumn));

			if (masterColumn != null) 
			{
				AItem.SetValue(colActionChecked, false);
				AItem.SetValue(colActionActionType, ColumnActionType.MatchWith);
				AItem.SetValue(colActionMasterColumn, masterColumn);
			} 
			else 
			{
				AItem.SetValue(colActionChecked, AChecked);

				if (AChecked) {

					xlColumnListItem currentMasterColumn = AItem.GetValue(colActionMasterColumn) as xlColumnListItem;
					// This looks up a first-source column with the same name, used as a default
					// update target.
					xlColumnListItem sameNameLookupColumn = ActionProcess.FirstSource.RangeColumns[((xlColumnListItem) AItem.GetValue(colActionLookupColumn)).ColumnName];

					ColumnActionType actionType = (ColumnActionType) AItem.GetValue(colActionActionType);

					// A MatchWith left over from an earlier key pairing is discarded, so the
					// column gets a fresh action.
					if (actionType == ColumnActionType.MatchWith)
					{
						actionType = null;
						currentMasterColumn = null;
					}

					// UpdateValuesIn is chosen when it is already set, when there is no action but
					// a master column exists, or when there is neither but a same-named first
					// column exists. For example, an unassigned "Price" column, with "Price" in
					// the first source, becomes an update of Price. Every other case appends the
					// column at the end with no master.
					if (actionType == ColumnActionType.UpdateValuesIn || ((actionType == null || actionType == ColumnActionType.None) && currentMasterColumn != null || 
						((actionType == null || actionType == ColumnActionType.None) && currentMasterColumn == null && sameNameLookupColumn != null)))
					{
						AItem.SetValue(colActionActionType, ColumnActionType.UpdateValuesIn);
						if (currentMasterColumn == null && sameNameLookupColumn != null) {
							AItem.SetValue(colActionMasterColumn, sameNameLookupColumn);
						}
					} 
					else {

						AItem.SetValue(colActionActionType, ColumnActionType.AddToTheEnd);
						AItem.SetValue(colActionMasterColumn, null);
					}
					
				} 
				else 
				{
					// Unchecking closes any open in-place editor, then clears both the action and
					// the master column.
					AItem.TreeList.HideEditor();
					AItem.SetValue(colActionActionType, null);
					AItem.SetValue(colActionMasterColumn, null);
				}
			}
		}

		private void tblDisplayColumns_Validate()
		{
			// Both lists are rebuilt from scratch, so validating twice does not duplicate entries.
			ActionProcess.FirstSource.InsertedRange2Columns.Clear();
			ActionProcess.FirstSource.UpdatedColumns.Clear();

			foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
			{
				if ((bool)node[colActionChecked])
				{
					if ((ColumnActionType)node[colActionActionType] == ColumnActionType.UpdateValuesIn)
					{
						ActionProcess.FirstSource.UpdatedColumns.Add(new xlUpdatedColumnsItem((xlColumnListItem) node[colActionMasterColumn], (xlColumnListItem) node[colActionLookupColumn]));
					}
					else if ((ColumnActionType)node[colActionActionType] == ColumnActionType.AddToTheEnd)
					{
						ActionProcess.FirstSource.InsertedRange2Columns.Add((xlColumnListItem) node[colActionLookupColumn]);
					}
				}
			}

			// The check runs after the lists are filled. The first update row with no master
			// column is focused and scrolled into view before the warning is thrown.
			foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes)
			{
				if ((bool)node[colActionChecked] && (ColumnActionType)node[colActionActionType] == ColumnActionType.UpdateValuesIn && node[colActionMasterColumn] == null)
				{
					node.Selected = true;
					node.TreeList.FocusedNode = node;
					node.TreeList.MakeNodeVisible(node);
					throw new XL.EAdxExcelAddinWarning("You must select a column name from the Master Table for each \"Update values in\" action.");
				}
			}

		}

		/// <summary>
		/// TotalColumns counts every row. The other counts go by action type alone, so MatchWith
		/// rows, which are unchecked, still count as matching, and rows with no action count
		/// nowhere.
		/// </summary>
		private ColumnsCountInfo tblDisplayColumns_GetColumnsCountData() 
		{

			ColumnsCountInfo result = new ColumnsCountInfo();

			result.TotalColumns = tblDisplayColumnsRange2.Nodes.Count;

			 ColumnActionType actionType;
			foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes) 
			{
				actionType = (ColumnActionType) node.GetValue(colActionActionType);

				if (actionType == ColumnActionType.UpdateValuesIn) 
				{
					result.UpdatedColumns++;
				} 
				else if (actionType == ColumnActionType.AddToTheEnd) {
					result.AddedColumns++;
				} 
				else if (actionType == ColumnActionType.MatchWith) {
					result.MatchingColumns++;
				}
			}


			return result;
		}

		/// <summary>
		/// Only the updated and added counts have labels; matching and total are not shown here.
		/// </summary>
		private void RefreshRange2CountLabels() {

			ColumnsCountInfo ci = tblDisplayColumns_GetColumnsCountData();

			lblRange2UpdatedColumnsCount.Text = ci.UpdatedColumns.ToString();
			lblRange2AddedColumnsCount.Text = ci.AddedColumns.ToString();

		}

		private bool tblDisplayColumns_GetRange2HasUpdatedColumns() {
		
			bool result = false;

			foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes) 
			{
				if ((bool)node.GetValue(colActionChecked) && (ColumnActionType) node.GetValue(colActionActionType) == ColumnActionType.UpdateValuesIn) 
				{
					result = true;
					break;
				}
			}

			return result;

		}

		/// <summary>
		/// Only visible rows are changed, and the changes are batched inside Begin/EndUnboundLoad.
		/// Afterwards the first visible row is focused and the count labels are refreshed.
		/// </summary>
		private void tblDisplayColumns_SetAllColumnsChecked(bool AChecked) 
		{
			TreeListNode firstVisibleNode = null;

			tblDisplayColumnsRange2.BeginUnboundLoad();
			foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes) 
			{
				if (node.Visible)
				{
					tblDisplayColumns_SetChecked(node, AChecked, true);
				}
			}
			tblDisplayColumnsRange2.EndUnboundLoad();
			
			foreach (TreeListNode node in tblDisplayColumnsRange2.Nodes) 
			{
				if (node.Visible) 
				{
					firstVisibleNode = node;
					break;
				}
			}

			if (firstVisibleNode != null) 
			{
				firstVisibleNode.Selected = true;
				firstVisibleNode.TreeList.FocusedNode = firstVisibleNode;
				firstVisibleNode.TreeList.MakeNodeVisible(firstVisibleNode);
			}

			RefreshRange2CountLabels();

		}

		/// <summary>
		/// Counts checked key rows whether or not a second-range partner has been chosen.
		/// </summary>
		private int tblKeyColumns_GetCheckedCount() 
		{
			int result = 0;

			foreach (TreeListNode node in tblKeyColumns.Nodes) 
			{
				if ((bool) node.GetValue(colCheckboxColumnCTR)) 
				{
					result++;
				}
			}

			return result;
		}

		/// <summary>
		/// Checking a row fills in its partner. If no partner is set, the same-named column from
		/// sameNameColumns is used. Otherwise, when each source has exactly one column, the only
		/// second column is used, even if a partner was set. Example: with first columns ID and
		/// Name and second columns ID and Qty, checking Name with no same-name entry leaves its
		/// partner empty. Unchecking clears the partner, and every call sets KeyColumnsChanged.
		/// </summary>
		private void tblKeyColumns_SetChecked(TreeListNode AItem, bool AChecked) 
		{
			AItem.SetValue(colCheckboxColumnCTR, AChecked);

			xlColumnListItem column1 = (xlColumnListItem)AItem.GetValue(colFirstRangeColumnCTR);
			column1.IsKeyColumn = AChecked;

			if (AChecked) 
			{
				xlColumnListItem column2 = AItem.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
				xlColumnListItem sameNameColumn = null;
				sameNameColumns.Columns.TryGetValue(column1.ColumnName, out sameNameColumn);
				if (column2 == null && sameNameColumn != null) 
				{
					AItem.SetValue(colSecondRangeColumnCTR, sameNameColumn);
				} 
				else if (ActionProcess.FirstSource.RangeColumns.Count == 1 && ActionProcess.SecondSource.RangeColumns.Count == 1)
				{
					AItem.SetValue(colSecondRangeColumnCTR, ActionProcess.SecondSource.RangeColumns[0]);
				}
			} 
			else 
			{
				AItem.TreeList.HideEditor();
				AItem.SetValue(colSecondRangeColumnCTR, null);
			}
			KeyColumnsChanged = true;
		}

		private void tblKeyColumns_SetAllColumnsChecked(bool AChecked) {
			tblKeyColumns.BeginUnboundLoad();
			foreach (TreeListNode node in tblKeyColumns.Nodes) 
			{
				tblKeyColumns_SetChecked(node, AChecked);	
			}
			tblKeyColumns.EndUnboundLoad();
			RefreshRange1CountLabels();
		}

		/// <summary>
		/// Set on each key checkbox change by tblKeyColumns_SetChecked.
		/// </summary>
		private bool KeyColumnsChanged { get; set; }

		/// <summary>
		/// With a single column on both sides, the two are paired directly. Otherwise every row is
		/// cleared and re-checked so the same-name lookup runs, and rows still without a partner
		/// are unchecked again. Only same-name pairs stay checked.
		/// </summary>
		private void tblKeyColumns_SelectAllSameColumns() 
		{
			tblKeyColumns.BeginUnboundLoad();
			if (ActionProcess.FirstSource.RangeColumns.Count == 1 && ActionProcess.SecondSource.RangeColumns.Count == 1) 
			{
				tblKeyColumns.Nodes.FirstNode.SetValue(colSecondRangeColumnCTR, null);
				tblKeyColumns_SetChecked(tblKeyColumns.Nodes.FirstNode, true);
			} 
			else 
			{
				foreach (TreeListNode node in tblKeyColumns.Nodes) 
				{
					node.SetValue(colSecondRangeColumnCTR, null);
					tblKeyColumns_SetChecked(node, true);	
					
					xlColumnListItem col2 = node.GetValue(colSecondRangeColumnCTR) as xlColumnListItem;
					if (col2 == null) 
					{
						tblKeyColumns_SetChecked(node, false);
					}
				}
			}
			tblKeyColumns.EndUnboundLoad();
			RefreshRange1CountLabels();
		}

		/// <summary>
		/// Unselect All is enabled only while at least one key row is checked.
		/// </summary>
		private void RefreshRange1CountLabels() {
			int checkedCount = tblKeyColumns_GetCheckedCount();
			lblRange1SelectedColumnsCount.Text = checkedCount.ToString();
			btnUnselectAllKeyColumns.Enabled = (checkedCount > 0);
		}

		/// <summary>
		/// The Auto Detect button follows tblKeyColumns_CanAutoDetectSameColumns.
		/// </summary>
		private void RefreshAutoDetectButtonState() 
		{
			btnAutoDetectKeyColumns.Enabled = tblKeyColumns_CanAutoDetectSameColumns();
		}

		private void tblKeyColumns_Validate() 
		{

			int count = 0;
			int MAX_KEY_COLUMNS = 0;
			int MAX_KEY_COLUMNS_RF = 0;
			int MAX_KEY_COLUMNS_R = 0;
			string s = string.Empty;

			// Checked rows without a partner are unchecked first, so they neither count nor reach
			// the key lists.
			foreach (TreeListNode node in tblKeyColumns.Nodes) 
			{
				if ((bool) node.GetValue(colCheckboxColumnCTR) && node.GetValue(colSecondRangeColumnCTR) == null) {
					tblKeyColumns_SetChecked(node, false);
					RefreshRange1CountLabels();
				}
			}

			// IsKeyColumn is reset on every column of both sources before it is set again from the
			// grid, so stale marks from earlier passes vanish.
			foreach (xlColumnListItem col in ActionProcess.FirstSource.RangeColumns) 
			{
				col.IsKeyColumn = false;
			}

			foreach (xlColumnListItem col in ActionProcess.SecondSource.RangeColumns) 
			{
				col.IsKeyColumn = false;
			}

			ActionProcess.SecondSource.RangeColumns.KeyColumns.Clear();
			ActionProcess.FirstSource.RangeColumns.KeyColumns.Clear();

			xlColumnListItem column1 = null;
			xlColumnListItem column2 = null;

			// Pairs are added to both KeyColumns lists together in grid order, so the same index
			// in each list forms one pair.
			foreach (TreeListNode node in tblKeyColumns.Nodes) 
			{
				if ((bool) node.GetValue(colCheckboxColumnCTR)) 
				{
					column1 = (xlColumnListItem) node.GetValue(colFirstRangeColumnCTR);
					if (column1 != null) column1.IsKeyColumn = true;

					column2 = (xlColumnListItem) node.GetValue(colSecondRangeColumnCTR);
					if (column2 != null) column2.IsKeyColumn = true;

					if (column1 != null && column2 != null) 
					{
						ActionProcess.FirstSource.RangeColumns.KeyColumns.Add(column1);
						ActionProcess.SecondSource.RangeColumns.KeyColumns.Add(column2);
					}
				}
			}

			count = tblKeyColumns_GetCheckedCount();

			if (count < 1)
				throw new XL.EAdxExcelAddinWarning("Please select at least one column for comparison.");

			// The key-column limits depend on how Excel's application version compares with
			// MAX_SHOWED_KEY_COLUMNS_COUNT.
			if ((int)XL.adxExcelUtils.Application.appVersion >= MAX_SHOWED_KEY_COLUMNS_COUNT)
			{
				MAX_KEY_COLUMNS = 400;
				MAX_KEY_COLUMNS_RF = 200;
			}
			else
			{
				MAX_KEY_COLUMNS = 80;
				MAX_KEY_COLUMNS_RF = 40;
			}
			
			// With IgnoreExtraSpaces on, the lower limit applies. Example: on the higher branch,
			// 230 checked rows against a limit of 200 ask the user to uncheck 30.
			if (Options.IgnoreExtraSpaces)
			{
				MAX_KEY_COLUMNS_R = MAX_KEY_COLUMNS_RF;
			}
			else
			{
				MAX_KEY_COLUMNS_R = MAX_KEY_COLUMNS;
			}

			if (count > MAX_KEY_COLUMNS_R)
			{
				s = string.Format("You have selected <b><font color=clHighlight>{0}</font></b> columns for comparison, while Merge Tables Wizard can process only <b><font color=clHighlight>{1}</font></b>.<br>Please click OK and uncheck " + 
					"at least <b><font color=clHighlight>{2}</font></b> columns.", count, MAX_KEY_COLUMNS_R, count - MAX_KEY_COLUMNS_R);

				throw new XL.EAdxExcelAddinWarning(s);

			}

		}

		#region Common functions

		/// <summary>
		/// Calls Method2 on the thread info's AppObject with the product name, help file path and
		/// "Excel", then refreshes the info panels and the wizard buttons.
		/// </summary>
		private void ActivateProduct() 
		{
			using (AdxThreadInfo thr = new AdxThreadInfo())
			{
				thr.AppObject.Method2("Merge Tables Wizard for Microsoft Excel", Consts.ProductHelpFilePath, "Excel");
				UpdateInfoPanelsState(thr);
			}
			RefreshButtons();
		}

		/// <summary>
		/// Handlers are disconnected first, so each branch connects them at most once. An expired
		/// trial leaves them disconnected and hides the navigation buttons.
		/// </summary>
		private void UpdateInfoPanelsState(AdxThreadInfo thr) 
		{
			DisconnectButtonHandlers();

			if (thr.RegisteredVersion && thr.ActivatedVersion) 
			{
				lblRegInfo2.Text = thr.InfRec;
				lblRegInfo4.Text = thr.DataPtr;
				ConnectButtonHandlers();
				btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
				pnlRegistrationInfo.Visible = true;
				pnlTrialInfo.Visible = false;
			} 
			else 
			{
				if (thr.TrialDays >= 1) 
				{
					WelcomeTrialInfoLabel.Text = string.Format("Fully functional trial version: {0} days left", thr.TrialDays);
					// With five or fewer days left, the remaining-days text turns red.
					if (thr.TrialDays <= 5) {
						WelcomeTrialInfoLabel.ForeColor = Color.Red;
					}
					ConnectButtonHandlers();
				} 
				else 
				{
					WelcomeTrialInfoLabel.Text = "Your trial period has expired.";
					WelcomeTrialInfoLabel.Font = new Font(WelcomeTrialInfoLabel.Font, FontStyle.Bold);
					WelcomeTrialInfoLabel.ForeColor = Color.Red;
					DisconnectButtonHandlers();
					btnNext.Visible = false;
					btnBack.Visible = false;
					btnFinish.Visible = false;
				}
				btnReg.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
				pnlRegistrationInfo.Visible = false;
				pnlTrialInfo.Visible = true;
			}
		}

		/// <summary>
		/// Executes the main procedure
		/// </summary>
		/// <returns>true if user has clicked the OK button on the last wizard screen, false otherwise</returns>
		public static bool Execute(ADXAddinModule addinModule) {

		// Registers the skin assembly on every call, before any form is created.
		DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.AblebitsSP).Assembly);

			mtwWizard mtw = null;
			try
			{
				bool result = false;

				// The static activeForm allows only one wizard at a time; a second call returns
				// false while one is open.
				if (activeForm != null)
					return false;

				// Outside the debugger, the wizard starts only when the foreground window's class
				// is XLMAIN, Excel's main window.
				if (!Debugger.IsAttached && !String.Equals(WinAPI.GetClassName(WinAPI.GetForegroundWindow()), "XLMAIN", StringComparison.InvariantCultureIgnoreCase)) {
					return false;
				}

				// Check if supported office version
				if (!adxOfficeUtils.CheckSupportedOfficeVersion(addinModule, "Merge Tables Wizard", Consts.msgNotSupportedVersion))
					return false;
				
				// The active sheet must be a worksheet, and sheets must not be grouped.
				if (!adxWorksheetUtils.IsWorksheet(XL.adxExcelUtils.Application.ActiveSheet))
					return false;
					
				if (XL.adxExcelUtils.Application.ActiveWindow != null && XL.adxExcelUtils.Application.ActiveWindow.SelectedSheets.Count > 1)
				{
					throw new XL.EAdxExcelAddinWarning(string.Format("Multiple sheets are selected in workbook \"{0}\".\nFor correct work of the Merge Tables Wizard please ungroup sheets and run the add-in again.", 
						((Excel._Workbook) XL.adxExcelUtils.Application.ActiveWorkbook).Name));
				}
					
				// CheckSharedWorkbook and CheckInputData may throw the warning or abort exceptions
				// handled below.
				ActionProcess.CheckSharedWorkbook(XL.adxExcelUtils.Application.ActiveWorkbook);

				CheckInputData();
				using (AdxThreadInfo thr = new AdxThreadInfo())
				{
					// An activated copy opens directly. An expired trial opens only if the trial
					// form returns OK. A running trial opens directly.
					if (thr.ActivatedVersion)
						activeForm = new mtwWizard(thr);
					else if (thr.TrialDays < 1)
					{
						if (thr.ShowTrialForm() == DialogResult.OK)
							activeForm = new mtwWizard(thr);
						else
						{
							activeForm = null;
							return false;
						}
					}
					else
						activeForm = new mtwWizard(thr);
					// mtw keeps its own reference, so the outer finally can dispose the form after
					// activeForm is cleared.
					mtw = activeForm;
				}
				try
				{
					result = (activeForm.ShowDialog() == DialogResult.OK);
					if (result)
					{
						// The final message is HTML, converted to plain text for the standard
						// MessageBox.
						MessageBox.Show(MessageBoxHtml.GetTextFromHTML(mtw.ActionProcess.GetFinalMessage()), "Merge Tables Wizard for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);

						using (AdxThreadInfo thr = new AdxThreadInfo())
						{
							// After a successful run, an unregistered user sees the trial form
							// when 15 minus TrialDays exceeds 5. For example, 8 days left gives 7
							// and shows it; 12 days gives 3 and does not.
							if (!(thr.RegisteredVersion && thr.ActivatedVersion))
								if ((15 - thr.TrialDays) > 5)
									thr.ShowTrialForm();
						}
					}
					return result;
				}
				finally
				{
					// Whatever the run left behind is restored: the static guard, Find options,
					// screen updating, interactivity and the cursor.
					activeForm = null;
					XL.adxWorksheetUtils.ResetFindOptions(XL.adxExcelUtils.Application.ActiveSheet as Excel.Worksheet);
					XL.adxExcelUtils.Application.ScreenUpdating = true;
					if (!XL.adxExcelUtils.Application.Interactive)
						XL.adxExcelUtils.Application.Interactive = true;
					XL.adxExcelUtils.Application.Cursor = Excel.XlMousePointer.xlDefault;
				}
			}
			catch (XL.EAdxExcelAddinAbortException)
			{
				// Aborts return false quietly, and warnings are shown before returning false.
				// Other exceptions propagate after both finally blocks run.
				return false;
			}
			catch (XL.EAdxExcelAddinWarning ex1)
			{
                MessageBoxHtml.Show(ex1.Message, "Merge Tables Wizard", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
			}
			finally
			{
				if (mtw != null) 
				{
					mtw.Dispose();
					mtw = null;
				}
			}
		}

		private static bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, RegistryKey key) {
			// With a registry key and days remaining, the branch depends on the days left: 3 or
			// fewer shows the special offer, 6 to 10 uses a start counter, 4 or 5 returns the
			// trial form's result, and more than 10 compares dates. Without a key, or with no days
			// left, the trial form decides.
			if ((key != null) && (thr.TrialDays > 0)) {
				if (thr.TrialDays <= 10) 
				{
					if (thr.TrialDays <= 3) 
					{
						specialOffer.Execute();
					} 
					else if (thr.TrialDays > 5) 
					{
						// The counter grows by one per call until it reaches 5, which shows the
						// offer and resets it to 0. A stored 5 shows the offer and stores 0; a
						// stored 2 stores 3.
						int startsCount = Convert.ToInt32(key.GetValue("StartsCount", 0));
						if ((startsCount >= 5)) {
							specialOffer.Execute();
							startsCount = 0;
						} else 
						{
							startsCount += 1;
						}
						key.SetValue("StartsCount", startsCount, RegistryValueKind.DWord);
					} 
					else 
					{
						return (thr.ShowTrialForm() == DialogResult.OK);
					}
				}                 
				else if (Convert.ToDateTime(key.GetValue("StartedDate", DateTime.Today), CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today)
				{
					if (thr.ShowTrialForm() == DialogResult.OK)
					{
						key.SetValue("StartedDate", DateTime.Today.ToString(CultureInfo.InvariantCulture.DateTimeFormat), RegistryValueKind.String);
						return true;
					}
					
					return false;
				}

				return true;
			} 
			else 
			{
				return (thr.ShowTrialForm() == DialogResult.OK);
			}
		}

		/// <summary>
		/// Expands the range and takes its used data block, falling back to the original range when
		/// none is found. If the result lies in a list object, that object's data body is used when
		/// it has rows, and its first cell otherwise.
		/// </summary>
		private Excel.Range AutoExpandRange(Excel.Range ARange) 
		{
			Excel.Range result = null;

			result = XL.adxRangeUtils.GetUsedDataRange(XL.adxRangeUtils.ExpandRange(ARange, false));
			if (result == null) 
			{
				result = ARange;
			}
            if (XL.adxRangeUtils.HasListObject(result))
                {
                object lo = XL.adxRangeUtils.GetListObject(result);
				if (XL.adxListObjectUtils.GetListRowsCount(lo) > 0) 
				{
					result = XL.adxListObjectUtils.Get_DataBodyRange(lo);
				} 
				else 
				{
					result = result.Cells[1, 1] as Excel.Range;
				}
			}

			return result;

		}

		#endregion



	}
}
